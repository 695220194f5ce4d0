namespace RaltaLia.Instruments
{
	#region Public Delegates
	/// <summary>
	/// These handlers take only event data, without the usual sender argument.
	/// </summary>
	internal delegate void InstrumentOpeningGraphHandler(LVInstrumentEventArgs e);

	internal delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);

	/// <summary>
	/// The RF power state is passed next to the event arguments.
	/// </summary>
	internal delegate void InstrumentSettingRFPowerHandler(LVInstrumentEventArgs e,bool rfPowerState);

	internal delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);

	internal delegate void InstrumentModifyingHandler(LVInstrumentEventArgs e);

	internal delegate void InstrumentModifyingSettingsHandler(LVInstrumentEventArgs e);

	internal delegate void InstrumentAskingHandler(LVInstrumentEventArgs e);

	internal delegate void InstrumentNotifyingOpcServer(OpcServerEventArgs e);

	internal delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);

	/// <summary>
	/// Carries no data.
	/// </summary>
	internal delegate void Instrument8960CtrlOpModeChangedHandler();

	/// <summary>
	/// Gives a value together with the index of the 9063 module it applies to.
	/// </summary>
	internal delegate void InstrumentRangeUpdateNeededHandler(int value, int module9063Index);

	internal delegate void InstrumentSettingsForDataTableChangedHandler();

	internal delegate void InstrumentPmsmAskMeVfChangedHandler();

	internal delegate void InstrumentAskingAI(LVInstrumentEventArgs e);

	internal delegate void UpdateSettingPanelVisibilityHandler(string app, bool show);
	#endregion Public Delegates
}
