namespace RaltaLia.Instruments.VelleNo
{
	partial class DragAndDropLabel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label textLabel;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textLabel
			// 
			this.textLabel.AllowDrop = true;
			this.textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textLabel.Location = new System.Drawing.Point(0, 0);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new System.Drawing.Size(36, 36);
			this.textLabel.TabIndex = 0;
			this.textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textLabel.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnLabelDragEnter);
			this.textLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.OnLabelDragOver);
			this.textLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnLabelDragAndDrop);
			this.textLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown);
			this.textLabel.DragLeave += new System.EventHandler(this.OnLabelDragLeave);
			// 
			// DragAndDropLabel
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textLabel);
			this.Name = "DragAndDropLabel";
			this.Size = new System.Drawing.Size(36, 36);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
