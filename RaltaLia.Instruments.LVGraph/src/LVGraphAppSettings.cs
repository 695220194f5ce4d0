/*
 * Builds the default settings for the graph instrument: language, the product version read from
 * the executing assembly's file, and a year range, each added under an integer taken from the
 * Setting enum.
 */
using System;
using System.Reflection;
using RaltaLia;

namespace RaltaLia.Instruments.LVGraph
{
	public class LVGraphAppSettings : RaltaLia.LVCommonSettings
	{

	/// <summary>
	/// Each member, cast to int, is the key given to LVSetting and to the base indexer, so
	/// reordering members changes which setting a key finds.
	/// </summary>
	public enum Setting{Language,Version,FromYear,ToYear};
	
		public LVGraphAppSettings()
		{
//			Langue par défaut
			mSettings.Add(new LVSetting("en",(int)Setting.Language,typeof(String),null));
			//Version du programme
			System.Diagnostics.FileVersionInfo ofchVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			mSettings.Add(new LVSetting(ofchVersion.ProductVersion,(int)Setting.Version,typeof(String)));
			//Dates mini et maxi
			mSettings.Add(new LVSetting(2008,(int)Setting.FromYear,typeof(int)));
			// Taken when the object is built, so the default range runs from 2008 to the current
			// year.
			mSettings.Add(new LVSetting(DateTime.Now.Year,(int)Setting.ToYear,typeof(int)));
		}


		/// <summary>
		/// Typed lookup that casts the enum to int and reads through the base indexer.
		/// </summary>
		public LVSetting this [LVGraphAppSettings.Setting s]
		{
			get
			{
				return base [(int)s];
			}
		}


		protected override void OnSettingsChanged(object sender, EventArgs args)
		{
		}
	}
}
