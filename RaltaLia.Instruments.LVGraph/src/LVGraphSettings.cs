/*
 * Declares the graph instrument's settings and fills the inherited mSettings list with one entry
 * per Setting member, in declaration order, each given its enum value as id. Combo box entries
 * take their choices from the nested enums, whose Description attributes hold translation keys.
 * Color entries get a type validator. Float entries get a type validator, a domain validator
 * spanning the whole float range, and a converter named by string. The three title strings use a
 * short constructor and are the entries LVGraphOptionsForm writes on OK. Callers can append or
 * remove combo box settings later.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using RaltaLia;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Settings of the graph instrument.
	/// </summary>
	public class LVGraphSettings : LVCommonSettings
	{
		#region Enumerations
		#region Setting enumeration
		/// <summary>
		/// Values run from 0 (XAxis) to 25 (YAxisTitle), and the constructor adds entries in the
		/// same order, so list position and id agree. Any new member needs an Add call at the
		/// matching place.
		/// </summary>
		public enum Setting
		{
			#region Scale
			XAxis, 
			YAxis1, 
			YAxis2,
			YAxis3,
			GraphType,
			Scale,
			Display,
			FrameColor,
			GridColor,
			TextsColor,
			BackgroundColor,
			Trace1Color,
			Trace2Color,
			Trace3Color,
			XInversion,
			XScale,
			XScaleMin,
			XScaleMax,
			XInterval,
			YScale,
			YScaleMin,
			YScaleMax,
			YInterval,
			GraphTitle,
			XAxisTitle,
			YAxisTitle
			#endregion // Scale
		}
		#endregion // Setting enumeration

		#region Axis enumeration
		/// <summary>
		/// Has the single member None, which is the default for all four axis settings.
		/// </summary>
		public enum Axis
		{
			[Description("LKEY_152")]None, 
		}
		#endregion // Axis enumeration

		#region GraphType enumeration
		/// <summary>
		/// Each choice's Description holds a translation key for its combo box text rather than
		/// display text.
		/// </summary>
		public enum GraphType
		{
			[Description("LKEY_145")]LinLin, 
			[Description("LKEY_146")]LinLog, 
			[Description("LKEY_147")]LogLin,
			[Description("LKEY_148")]LogLog
		}
		#endregion // GraphType enumeration

		#region Scale enumeration
		public enum Scale
		{
			[Description("LKEY_149")]Trace1, 
			[Description("LKEY_150")]Trace2, 
			[Description("LKEY_151")]Trace3,
			[Description("LKEY_184")]AllTraces
		}
		#endregion // Scale enumeration

		#region Display enumeration
		public enum Display
		{
			[Description("LKEY_187")]Dots, 
			[Description("LKEY_188")]Curves, 
			[Description("LKEY_190")]CurvesAndDots
		}
		#endregion // Display enumeration
		#endregion // Enumerations
		#region Constructors
		/// <summary>
		/// The arguments are, in order: default value, id, three resource keys, value type and
		/// category. The second key is shared within a group: LKEY_100 for the four axes and
		/// LKEY_114 for all seven colors.
		/// </summary>
		public LVGraphSettings()
		{
			#region Scale settings
			mSettings.Add(new LVComboBoxSetting(Axis.None,				(int) Setting.XAxis,            "LKEY_101", "LKEY_100", "LKEY_102", typeof(Axis), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(Axis.None,				(int) Setting.YAxis1,           "LKEY_103", "LKEY_100", "LKEY_104", typeof(Axis), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(Axis.None,				(int) Setting.YAxis2,           "LKEY_105", "LKEY_100", "LKEY_106", typeof(Axis), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(Axis.None,				(int) Setting.YAxis3,           "LKEY_107", "LKEY_100", "LKEY_108", typeof(Axis), new LVSettingCategory("Graph")));
			// Defaults are LinLin for the graph type, AllTraces for the scale and CurvesAndDots
			// for the display.
			mSettings.Add(new LVComboBoxSetting(GraphType.LinLin,	    (int) Setting.GraphType,        "LKEY_110", "LKEY_109", "LKEY_111", typeof(GraphType), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(Scale.AllTraces,		(int) Setting.Scale,            "LKEY_112", "LKEY_109", "LKEY_113", typeof(Scale), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(Display.CurvesAndDots,  (int) Setting.Display,          "LKEY_189", "LKEY_109", "LKEY_109", typeof(Display), new LVSettingCategory("Graph")));
			// Color entries pass null in the slot after the category, followed by a validator that
			// checks the value is a Color.
			mSettings.Add(new LVSetting(Color.DarkKhaki,				(int) Setting.FrameColor,       "LKEY_115", "LKEY_114", "LKEY_116", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.DarkKhaki,				(int) Setting.GridColor,        "LKEY_119", "LKEY_114", "LKEY_120", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.Black,				    (int) Setting.TextsColor,       "LKEY_121", "LKEY_114", "LKEY_122", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.Ivory,					(int) Setting.BackgroundColor,  "LKEY_123", "LKEY_114", "LKEY_124", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.RoyalBlue,			    (int) Setting.Trace1Color,      "LKEY_125", "LKEY_114", "LKEY_126", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.OrangeRed,			    (int) Setting.Trace2Color,      "LKEY_127", "LKEY_114", "LKEY_128", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			mSettings.Add(new LVSetting(Color.Fuchsia,				    (int) Setting.Trace3Color,      "LKEY_151", "LKEY_114", "LKEY_129", typeof(Color), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(Color))));
			// OnOffEnumFullText and AutoManualEnum come from the RaltaLia namespace; inversion
			// starts Off and both scale modes start Auto.
			mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off,   (int) Setting.XInversion,       "LKEY_157", "LKEY_156", "LKEY_158",  typeof(OnOffEnumFullText), new LVSettingCategory("Graph")));
			mSettings.Add(new LVComboBoxSetting(AutoManualEnum.Auto, 
				                                                        (int) Setting.XScale,           "LKEY_159", "LKEY_112", "LKEY_162",  typeof(AutoManualEnum), new LVSettingCategory("Graph")));
			// The domain runs from float.MinValue to float.MaxValue, so it admits every finite
			// float. The converter is given as an assembly-qualified "type, assembly" string,
			// which is resolved when it is needed. Defaults are min 0, max 10 and interval 10, the
			// same on both axes.
			mSettings.Add(new LVSetting(0.0f,						    (int) Setting.XScaleMin,        "LKEY_160", "LKEY_112", "LKEY_163",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			mSettings.Add(new LVSetting((float)10.0 ,						    (int) Setting.XScaleMax,        "LKEY_161", "LKEY_112", "LKEY_164",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			mSettings.Add(new LVSetting((float)10.0,						    (int) Setting.XInterval,        "LKEY_165", "LKEY_112", "LKEY_166",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			mSettings.Add(new LVComboBoxSetting(AutoManualEnum.Auto,
				                                                        (int) Setting.YScale,           "LKEY_176", "LKEY_112", "LKEY_177", typeof(AutoManualEnum), new LVSettingCategory("Graph")));
			mSettings.Add(new LVSetting(0.0f,						    (int) Setting.YScaleMin,        "LKEY_178", "LKEY_112", "LKEY_179",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			mSettings.Add(new LVSetting((float)10.0 ,						    (int) Setting.YScaleMax,        "LKEY_180", "LKEY_112", "LKEY_181",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			mSettings.Add(new LVSetting((float)10.0,						    (int) Setting.YInterval,        "LKEY_182", "LKEY_112", "LKEY_183",    typeof(float), new LVSettingCategory("Graph"), null, new LVTypeValidater(typeof(float)),new LVDomainValidater((IComparable)float.MinValue, (IComparable)float.MaxValue), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
			// These entries carry no keys, category or validators, only the default empty string
			// and the string type.
			mSettings.Add(new LVSetting("",						        (int) Setting.GraphTitle,       typeof(string)));
			mSettings.Add(new LVSetting("",						        (int) Setting.XAxisTitle,       typeof(string)));
			mSettings.Add(new LVSetting("",						        (int) Setting.YAxisTitle,       typeof(string)));
			#endregion // Scale settings
		}
		#endregion // Constructors

        #region Add/Remove DisplayComboBoxes

        /// <summary>
        /// Appends after the 26 built-in entries, so the new setting's position is past YAxisTitle.
        /// </summary>
        public void Add(LVComboBoxSetting setting)
        {
            mSettings.Add(setting);
        }

        public void Remove(LVComboBoxSetting setting)
        {
            mSettings.Remove(setting);
        }

        #endregion // Add/Remove DisplayComboBoxes

        /// <summary>
        /// Read-only: it converts the enum to int and uses the base integer indexer. Callers change
        /// a value through the returned setting's Value property, as the options dialog does.
        /// </summary>
        public LVSetting this[LVGraphSettings.Setting s]
		{
			get
			{
				return this[(int) s];
			}
		}

        #region Events
        /// <summary>
        /// The empty body means a settings change triggers nothing in this class, and the base
        /// handler is not called.
        /// </summary>
        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
        }
        #endregion // Events
    }
}
