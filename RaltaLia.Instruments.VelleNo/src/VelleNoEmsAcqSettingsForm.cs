using System;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments.VelleNo.Resources.Translation;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// The acquisition settings of the metering module: each time it shows it reads the sampling
	/// window and the fundamental frequency from the module's settings, and OK writes them back.
	/// </summary>
	public class VelleNoEmsAcqSettingsForm : VelleNoAcqSettingsForm
	{
		private const float MinFundamentalFrequency = 9.77f;
		private const float MaxFundamentalFrequency = 175f;

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
				this.Initialize();
			base.OnVisibleChanged(e);
		}

		protected override void ResetForm()
		{
			VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
			this.SamplingWindowComboBox.SelectedIndex = (int)(BraviBexGlobal.SamplingWindow)settings[VelleNoSettings.Setting.SamplingWindow].Value;
			this.FundamentalFreqText = ((float)settings[VelleNoSettings.Setting.FundamentalFrequency].Value).ToString("F2");
		}

		/// <summary>
		/// A frequency outside the range the dialog names keeps it open.
		/// </summary>
		protected override bool StoreSettings()
		{
			float frequency;
			if (!float.TryParse(this.FundamentalFreqText, out frequency) || frequency < MinFundamentalFrequency || frequency > MaxFundamentalFrequency)
			{
				MessageBox.Show(this, Strings.AcqSettingsMsgText, Strings.AcquisitionSettings);
				return false;
			}
			VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
			settings[VelleNoSettings.Setting.SamplingWindow].Value = (BraviBexGlobal.SamplingWindow)this.SamplingWindowComboBox.SelectedIndex;
			settings[VelleNoSettings.Setting.FundamentalFrequency].Value = frequency;
			this.UpdateStatusBarModuleForm();
			return true;
		}
	}
}
