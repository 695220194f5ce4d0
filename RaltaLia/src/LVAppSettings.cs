namespace RaltaLia
{
	using System;

	/// <summary>
	/// Settings of an instrument application: setting 0 holds its language, which the form
	/// proxies read back before each call that reaches the form.
	/// </summary>
	public class LVAppSettings : LVCommonSettings
	{
		public enum Setting { Language };

		public LVAppSettings()
		{
			mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(String), null));
		}
	}
}
