/*
 * Dialog for choosing a sampling window and a fundamental frequency, with virtual hooks that
 * subclasses override to store and reset the values. OK calls StoreSettings and hides the form
 * only when that returns true. Cancel calls ResetForm and then hides the form. In the base class
 * these hooks store and reset nothing. OnTranslate applies localized strings to the labels, the
 * buttons, the three combo items and the title, then refreshes the module form's status bar.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.VelleNo
{
	public partial class VelleNoAcqSettingsForm : LVForm
	{
		/// <summary>
		/// Protected so that subclasses can read the index passed to SetModule9063Index.
		/// </summary>
		protected int module9063Index;

		public VelleNoAcqSettingsForm()
		{
			InitializeComponent();
		}

		public TextBox FundamentalFTextBox
		{
			get { return this.fundamentalFTextBox; }
		}

		public string FundamentalFreqText
		{
			get { return this.fundamentalFTextBox.Text; }
			set { this.fundamentalFTextBox.Text = value; }
		}

		public LVComboBox SamplingWindowComboBox
		{
			get { return this.samplingWindowComboBox; }
		}

		public void Translate(string language)
		{
			LVLanguage.SetLanguage(language);
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);

			Type stringType = typeof(Strings);

			LVThreadSafe.SetPropertyFromResKey(this.unitsLabel, stringType, "AcqSettingHz", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.fundamentalFLabel, stringType, "AcqSettingFundFreq", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.samplingWindowLabel, stringType, "SamplingWindow", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.okButton, stringType, "Ok", "Text");
			LVThreadSafe.SetPropertyFromResKey(this.cancelButton, stringType, "Cancel", "Text");
			// The last argument picks one entry of Items, so the order 0, 1, 2 must match the
			// order in which the designer added the extended, 2-cycle and 8-cycle entries.
			LVThreadSafe.SetPropertyFromResKey(this.samplingWindowComboBox, stringType, "AcqSettingExtended", "Items", 0);
			LVThreadSafe.SetPropertyFromResKey(this.samplingWindowComboBox, stringType, "AcqSetting2Cycles", "Items", 1);
			LVThreadSafe.SetPropertyFromResKey(this.samplingWindowComboBox, stringType, "AcqSetting8Cycles", "Items", 2);
			LVThreadSafe.SetPropertyFromResKey(this, stringType, "AcquisitionSettings", "Text");

			// Runs after the texts are replaced, so the status bar is refreshed in the same
			// translation pass.
			this.UpdateStatusBarModuleForm();
		}

		public void SetModule9063Index(int index)
		{
			module9063Index = index;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the application's module form is not an
		/// VelleNoModuleForm.
		/// </summary>
		protected virtual void UpdateStatusBarModuleForm()
		{
			((VelleNoModuleForm)VelleNo.GetApp().Module.ModuleForm).UpdateStatusBar();
		}

		protected virtual void Initialize()
		{
			this.ResetForm();
		}

		protected virtual bool StoreSettings()
		{
			return true;
		}

		protected virtual void ResetForm()
		{
		}

		protected virtual void samplingWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void OnOK(object sender, EventArgs e)
		{
			if (this.StoreSettings() == true)
			{
				// Hide rather than Close keeps the form instance for reuse, and a false result
				// leaves the dialog open so the input can be corrected.
				this.Hide();
			}
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.ResetForm();
			this.Hide();
		}
	}
}
