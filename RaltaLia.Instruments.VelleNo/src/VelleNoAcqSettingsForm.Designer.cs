using RaltaLia.Localization;
using System.Reflection;
namespace RaltaLia.Instruments.VelleNo
{
	partial class VelleNoAcqSettingsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.unitsLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.fundamentalFTextBox = new RaltaLia.Windows.Forms.LVTextBox();
			this.fundamentalFLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.samplingWindowComboBox = new RaltaLia.Windows.Forms.LVComboBox();
			this.samplingWindowLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.okButton = new RaltaLia.Windows.Forms.LVButton();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.unitsLabel);
			this.groupBox.Controls.Add(this.fundamentalFTextBox);
			this.groupBox.Controls.Add(this.fundamentalFLabel);
			this.groupBox.Controls.Add(this.samplingWindowComboBox);
			this.groupBox.Controls.Add(this.samplingWindowLabel);
			this.groupBox.Location = new System.Drawing.Point(12, 4);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(268, 115);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			// 
			// unitsLabel
			// 
			this.unitsLabel.AutoSize = true;
			this.unitsLabel.Location = new System.Drawing.Point(115, 86);
			this.unitsLabel.Name = "unitsLabel";
			this.unitsLabel.Size = new System.Drawing.Size(20, 13);
			this.unitsLabel.TabIndex = 4;
			this.unitsLabel.Text = "Hz";
			this.languageProvider.SetTranslationID(this.unitsLabel, "AcqSettingHz");
			// 
			// fundamentalFTextBox
			// 
			this.fundamentalFTextBox.Location = new System.Drawing.Point(9, 83);
			this.fundamentalFTextBox.Name = "fundamentalFTextBox";
			this.fundamentalFTextBox.Size = new System.Drawing.Size(100, 20);
			this.fundamentalFTextBox.TabIndex = 3;
			this.fundamentalFTextBox.Text = "60.00";
			// 
			// fundamentalFLabel
			// 
			this.fundamentalFLabel.AutoSize = true;
			this.fundamentalFLabel.Location = new System.Drawing.Point(6, 67);
			this.fundamentalFLabel.Name = "fundamentalFLabel";
			this.fundamentalFLabel.Size = new System.Drawing.Size(209, 13);
			this.fundamentalFLabel.TabIndex = 2;
			this.fundamentalFLabel.Text = "Fundamental Frequency (9.77 - 175.00 Hz)";
			this.languageProvider.SetTranslationID(this.fundamentalFLabel, "AcqSettingFundFreq");
			// 
			// samplingWindowComboBox
			// 
			this.samplingWindowComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.samplingWindowComboBox.FormattingEnabled = true;
			this.samplingWindowComboBox.Items.AddRange(new object[] { RaltaLia.Localization.LVLanguage.GetText("AcqSettingExtended", Assembly.GetExecutingAssembly()), RaltaLia.Localization.LVLanguage.GetText("AcqSetting2Cycles", Assembly.GetExecutingAssembly()), RaltaLia.Localization.LVLanguage.GetText("AcqSetting8Cycles", Assembly.GetExecutingAssembly()) });
			this.samplingWindowComboBox.Location = new System.Drawing.Point(9, 32);
			this.samplingWindowComboBox.Name = "samplingWindowComboBox";
			this.samplingWindowComboBox.Size = new System.Drawing.Size(121, 21);
			this.samplingWindowComboBox.TabIndex = 1;
			this.samplingWindowComboBox.SelectedIndexChanged += new System.EventHandler(this.samplingWindowComboBox_SelectedIndexChanged);
			// 
			// samplingWindowLabel
			// 
			this.samplingWindowLabel.AutoSize = true;
			this.samplingWindowLabel.Location = new System.Drawing.Point(6, 16);
			this.samplingWindowLabel.Name = "samplingWindowLabel";
			this.samplingWindowLabel.Size = new System.Drawing.Size(92, 13);
			this.samplingWindowLabel.TabIndex = 0;
			this.samplingWindowLabel.Text = "Sampling Window";
			this.languageProvider.SetTranslationID(this.samplingWindowLabel, "SamplingWindow");
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(205, 125);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.cancelButton, "Cancel");
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancel);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(124, 125);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.languageProvider.SetTranslationID(this.okButton, "Ok");
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OnOK);
			// 
			// VelleNoAcqSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 159);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VelleNoAcqSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Acquisition Settings";
			this.languageProvider.SetTranslationID(this, "AcquisitionSettings");
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private RaltaLia.Windows.Forms.LVGroupBox groupBox;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVLabel samplingWindowLabel;
		private RaltaLia.Windows.Forms.LVComboBox samplingWindowComboBox;
		private Windows.Forms.LVLabel unitsLabel;
		private Windows.Forms.LVTextBox fundamentalFTextBox;
		private Windows.Forms.LVLabel fundamentalFLabel;
		protected Windows.Forms.LVButton cancelButton;
		protected Windows.Forms.LVButton okButton;
	}
}
