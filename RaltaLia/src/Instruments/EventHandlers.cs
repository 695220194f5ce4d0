/*
 * Delegate signatures for instrument events. Most pass LVInstrumentEventArgs, while the rest carry
 * plain values or no arguments at all.
 */
namespace RaltaLia.Instruments
{
	#region Public Delegates
	public delegate void InstrumentOpeningGraphHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);

	/// <summary>
	/// Besides the event arguments, the handler receives the RF power state being set.
	/// </summary>
	public delegate void InstrumentSettingRFPowerHandler(LVInstrumentEventArgs e,bool rfPowerState);

	public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentModifyingHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentModifyingSettingsHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentAskingHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentNotifyingOpcServer(OpcServerEventArgs e);

	public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);

	public delegate void Instrument8960CtrlOpModeChangedHandler();

	/// <summary>
	/// Gives the new value together with the index of the 9063 module it concerns.
	/// </summary>
	public delegate void InstrumentRangeUpdateNeededHandler(int value, int module9063Index);

	public delegate void InstrumentSettingsForDataTableChangedHandler();

	/// <summary>
	/// IPmsmAskMeVf in the Acq namespace declares its AskMeVfChanged event with this type, so Acq
	/// depends on this namespace.
	/// </summary>
	public delegate void InstrumentPmsmAskMeVfChangedHandler();

	public delegate void InstrumentAskingAI(LVInstrumentEventArgs e);

	/// <summary>
	/// Has the same signature as UpdateSettingPanelVisibilityThreadSafe in the RaltaLia namespace.
	/// </summary>
	public delegate void UpdateSettingPanelVisibilityHandler(string app, bool show);
	#endregion Public Delegates
}
