using System;
using RaltaLia;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// Application settings of the metering instrument; the form proxy keeps the language in
	/// setting 0.
	/// </summary>
	public class VelleNoAppSettings : LVCommonSettings
	{
		public enum Setting { Language }

		public VelleNoAppSettings()
		{
			mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(String)));
		}
	}
}
