/*
 * Checks the settings framework through two small Setting subclasses whose properties carry
 * validation, conversion and step attributes. It also checks language lookups, a time converter, a
 * hex text box and the per-application language file. Values set through a setting's indexer are
 * expected to be held to the Validation range, and a saved slot is expected to restore them.
 */
using System;
using System.ComponentModel;
using System.IO;
using RaltaLia.Localization;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Tests
{
	public class SampleSetting : Setting
	{
		/// <summary>
		/// The Validation range is 0 to 10, with 5 as the starting value.
		/// </summary>
		private float level = 5f;

		[Reloadable(true)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), 0f, 10f, "0.0", false)]
		public float Level { get { return level; } set { level = value; } }
	}

	public class BinarySetting : Setting
	{
		private string bits = "0000";

		[TypeConverter(typeof(BinarySequenceConverter))]
		[Validation(typeof(string), "0000", "1111", "0000", false)]
		[Step(1, 1)]
		public string Bits { get { return bits; } set { bits = value; } }
	}

	public class SettingsTests
	{
		[Fact]
		public void SettingClampsReloadsAndRoundTripsThroughXml()
		{
			SampleSetting setting = new SampleSetting();
			// 20 is above the maximum of 10 and is expected to be clamped to it.
			setting["Level"].Value = 20f;
			Assert.Equal(10f, setting.Level);
			// Saved to slot 1 and loaded back, which overwrites the 3 written in between.
			setting.SaveSettings(1);
			setting["Level"].Value = 3f;
			setting.LoadSettings(1);
			Assert.Equal(10f, setting.Level);

			// Round trip through a temporary file, which is deleted before the check.
			string path = Path.GetTempFileName();
			Setting.SaveXml(path, setting);
			SampleSetting loaded = (SampleSetting)Setting.LoadXml(path, typeof(SampleSetting));
			File.Delete(path);
			Assert.Equal(10f, loaded.Level);
		}

		[Fact]
		public void LanguageTextComesFromTheAssemblyTable()
		{
			Assert.Equal("LKEY_17", LVLanguage.GetText("LKEY_17", typeof(Setting).Assembly));
			Assert.Null(LVLanguage.GetText("NoSuchKey", typeof(Setting).Assembly));
		}

		[Fact]
		public void LanguageDocumentComesFromEachAssemblysOwnTable()
		{
			// Only checks that this lookup in the Setting assembly's Strings table does not throw;
			// the VelleNo assembly is expected to give the key back.
			LVLanguage.GetText("MailTechSupBody", typeof(Setting).Assembly, "Strings");
			Assert.Equal("MailTechSupBody", LVLanguage.GetText("MailTechSupBody", typeof(RaltaLia.Instruments.VelleNo.VelleNoModuleForm).Assembly, "Strings"));
		}

		[Fact]
		public void TimeConverterFormatsWithoutAContext()
		{
			// The expected text reads 1.51 as hours: 0.51 h is 30.6 min, that is, 30 min 36 s.
			Assert.Equal("01:30:36", new TimeConverter().ConvertToString(1.51));
		}

		[Fact]
		public void BinaryWheelStopsAtTheBoundsOfTheWidthWithoutLooping()
		{
			BinarySetting setting = new BinarySetting();
			// A step down at 0000 and a step up at 1111 must both stay at the bound instead of
			// wrapping.
			new BinarySequenceConverter().MouseWheel(-1, 0, 0, false, setting["Bits"]);
			Assert.Equal("0000", setting.Bits);
			setting.Bits = "1111";
			new BinarySequenceConverter().MouseWheel(1, 0, 0, false, setting["Bits"]);
			Assert.Equal("1111", setting.Bits);
		}

		[Fact]
		public void HexTextBoxReadsNineDigits()
		{
			RaltaLia.Windows.Forms.LVNumericTextBox box = new RaltaLia.Windows.Forms.LVNumericTextBox();
			box.BaseMode = 16;
			box.Text = "123456789";
			// 0x123456789 is 4,886,718,345, more than 32 bits can hold.
			Assert.Equal(4886718345f, box.NumericValue);
		}

		[Fact]
		public void LanguageFileIsWrittenAndReadBack()
		{
			// The name is unique, so no language file exists yet and the first read gives null;
			// the second write must replace the first.
			string app = "LanguageTest" + Guid.NewGuid().ToString("N");
			Assert.Null(LVApp.getLanguageFromFile(app));
			LVApp.setLanguageToFile(app, "fr");
			LVApp.setLanguageToFile(app, "es");
			Assert.Equal("es", LVApp.getLanguageFromFile(app));
		}
	}
}
