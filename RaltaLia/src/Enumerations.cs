using System.ComponentModel;

namespace RaltaLia
{
	#region Enumerations
	/// <summary>
    /// Instruments available, used in venus_ei
	/// </summary>
	internal enum LVInstruments
	{
        /// <summary>
        /// Undefined
        /// </summary>
        [Description("LKEY_1")]
        None = 0,
		/// <summary>
		/// DCTS Oscilloscope
        /// </summary>
        [Description("LKEY_2")]
        Oscilloscope = 1,
		/// <summary>
		/// DCTS Spectrum Analyzer
        /// </summary>
        [Description("LKEY_3")]
        Spectrum = 2,
        /// <summary>
        /// Each member value is a separate bit (1, 2, 4 … 64) even without a Flags attribute. A new
        /// instrument keeps this only if it takes an unused power of two.
        /// </summary>
        [Description("LKEY_4")]
        DataMonitor = 4,
		/// <summary>
		/// DCTS Radar Display
        /// </summary>
        [Description("LKEY_5")]
        RadarDisplay = 8,
		/// <summary>
		/// DCTS Multimeter
        /// </summary>
        [Description("LKEY_6")]
        TRMS = 16,
		/// <summary>
		/// DCTS Logic Analyzer
        /// </summary>
        [Description("LKEY_7")]
        LogicAnalyser = 32,
        /// <summary>
        /// This description holds the member name itself instead of an LKEY_ key.
        /// </summary>
        [Description("DualDisplaySpectrum")]
        DualDisplaySpectrum = 64,
	}

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum AutoManualEnum
    {
        /// <summary>
        /// Auto
        /// </summary>
        [Description("LKEY_29")]
        Auto = 0,
        /// <summary>
        /// manual
        /// </summary>
        [Description("LKEY_30")]
        Manual = 1,
    }

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum OnOffEnum
    {
        /// <summary>
        /// Off
        /// </summary>
        [Description("LKEY_10")]
        Off = 0,
        /// <summary>
        /// On
        /// </summary>
        [Description("LKEY_11")]
        On = 1,
    }

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum OpenedClosedEnum
    {
        /// <summary>
        /// Closed
        /// </summary>
        [Description("LKEY_28")]
        Closed = 0,
        /// <summary>
        /// Open, short for opened 
        /// </summary>
        [Description("LKEY_27")]
        Opened = 1,
    }

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    public enum ModuleConnectionMode
    {
        /// <summary>
        /// displayed as "Stand Alone" or "Connect"
        /// </summary>
        [Description("LKEY_9")]
        StandAlone = 0,
        /// <summary>
        /// LKEY_10 is also the key of OnOffEnum.Off; keys in these enums are shared across types.
        /// </summary>
        [Description("LKEY_10")]
        Connect = 1,
        /// <summary>
        /// No module: the receivers take their data from the simulator.
        /// </summary>
        Simulation = 2,
    }

    /// <summary>
    /// No is 0, so an unset field of this type reads as No. Its keys, LKEY_6 and LKEY_7, also
    /// appear on LVInstruments.TRMS and LogicAnalyser.
    /// </summary>
    internal enum YesNoEnum
    {
        /// <summary>
        /// displayed as Yes or No
        /// </summary>
        [Description("LKEY_6")]
        No = 0,
        [Description("LKEY_7")]
        Yes = 1
    }

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum AcDcEnum
    {
        /// <summary>
        /// displayed as Ac or Dc
        /// </summary>
        [Description("LKEY_25")]
        AC = 0,
        /// <summary>
        /// AC is 0, so an unset field of this type reads as AC.
        /// </summary>
        [Description("LKEY_26")]
        DC = 1
    }

    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum EnabledDisabledEnum
    {
        /// <summary>
        /// displayed as Enabled or Disabled
        /// </summary>
        [Description("LKEY_8")]
        Disabled = 0,
        /// <summary>
        /// LKEY_9 is also the key of ModuleConnectionMode.StandAlone.
        /// </summary>
        [Description("LKEY_9")]
        Enabled = 1
    }
    /// <summary>
    /// used in venus_ei and other programs
    /// </summary>
    internal enum OnOffEnumFullText
    {
        /// <summary>
        /// Off
        /// </summary>
        [Description("LKEY_31")]
        Off = 0,
        /// <summary>
        /// On
        /// </summary>
        [Description("LKEY_11")]
        On = 1,
    }
    #endregion Enumerations
}
