/*
 * Docking document base with no border that anchors itself to all four edges, starting with a
 * 512x512 client area and 2-pixel dock padding.
 */
using System.Drawing;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;


namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LVDocument.
	/// </summary>
	internal class LVDocument : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		private System.ComponentModel.Container components;

		public LVDocument()
		{
			InitializeComponent();
            // Set after InitializeComponent so the document stretches with its container and shows
            // no window frame.
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 512);
			this.DockPadding.All = 2;
			this.Name = "LVDocument";
			this.Text = "Document";
		}
		#endregion
	}
}
