using System;
using System.Resources;
using System.Collections;

using RaltaLia.GarmeTec;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments
{
	#region ProxyInstruments
	/// <summary>
	/// DataInstrument
	/// </summary>
	public interface IDataInstrument
	{
		/// <summary>
		/// Call it in OpenNewInstrument, the dataApp is of the same type as the Visible Instrument
        /// </summary>
		void CopyAllTo(IDataApp dataApp);

        /// <summary>
        /// Call it after calling OpenNewInstrument to set back the data in the newly opened instrument
        /// Do not copy the table setting, call the proxy.AddTableSetting instead
        /// </summary>
        void CopyValues(IDataApp dataApp);

		/// <summary>
		/// Convert the visible opc instrument in non-opc instrument
		/// </summary>
		IDataInstrument ConvertOpcToData();
		
        System.Type GetProxyType();

		/// <summary>
		/// Only called by OPC (vini) to release comport on old instrument before replacing with a new DTI
		/// </summary>
		void Disconnect();
	}

	/// <summary>
	/// DataInstrumentProxy
	/// </summary>
	internal interface IDataInstrumentProxy	
	{				
		/// <summary>
		/// Set the Metering Gain in the real instrument
		/// </summary>
		/// <param name="port">module</param>
		/// <param name="gain">value</param>
		void SetMWGain(int port, int gain);
		
		///<summary>
		///Set the 2241-2245 Rf Power state
		///</summary>
		///<param name="rfPower">state</param>
		void SetRFPower(bool rfPower);
		
		/// <summary>
		/// Get the settings data in the visible instrument and set the setting panel when opening over a new instrument
		/// </summary>
		/// <param name="instrument">Instrument Full Name</param>
		/// <param name="instrumentName">Instrument Name</param>
		void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
		/// <summary>
		/// Get the settings data in the visible instrument and set the setting panel when opening over a new instrument
		/// </summary>
		/// <param name="instrument">Instrument Full Name</param>
		/// <param name="instrumentName">Instrument Name</param>
		void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting);

		/// <summary>
		/// Get the table data in the visible instrument when open over a new instrument
		/// </summary>
		void GetTableData(ref ArrayList data);
		/// <summary>
		/// Get the table data in the visible instrument when open over a new instrument
		/// </summary>
		void GetTableDataPart2(ref ArrayList data);		
	}

	/// <summary>
	/// IDataTable
	/// </summary>
	internal interface IDataTable : IInstrument
	{				
		/// <summary>
		/// ModifyingSettings
		/// </summary>
		event InstrumentModifyingSettingsHandler ModifyingSettings;
	
		/// <summary>
		/// ModifyingData
		/// </summary>
		event InstrumentModifyingHandler ModifyingData;

		/// <summary>
		/// Like ModifyingData, AskingData takes LVInstrumentEventArgs and no sender.
		/// </summary>
		event InstrumentAskingHandler AskingData;
	}
	
	/// <summary>
	/// IDataTableProxy
	/// </summary>
	internal interface IDataTableProxy{
		/// <summary>
		/// RemoveTableSettings takes only the same instrument string that AddTableSetting receives.
		/// </summary>
		void AddTableSetting(string instrument, string instrumentName, ArrayList setting);

		void RemoveTableSettings(string instrument);

		/// <summary>
		/// Data is passed as an untyped ArrayList, so element types are set by the sender.
		/// </summary>
		void AddTableData(ArrayList data);

		void DataAdded();

		void GetGraphSetting(ref ArrayList setting, ref ArrayList units);

		void GetGraphData(ref ArrayList data);

		void RecordData();

		void EndOpening();
	}

	/// <summary>
	/// The arguments match the ones that IDataTableProxy.GetGraphSetting and GetGraphData fill by
	/// ref.
	/// </summary>
	internal interface IGraphProxy
	{
		void AddGraphSetting(ArrayList setting, ArrayList units);

		void AddGraphData(ArrayList data);
	}

	internal interface IMetering
    {
		event InstrumentAskingAI AskingAI;
	}

	/// <summary>
	/// The event and NotifyOpcServer carry the same OpcServerEventArgs type.
	/// </summary>
	internal interface IOpcInstrument
	{
		event InstrumentNotifyingOpcServer NotifyingOpcServer;

		void NotifyOpcServer(OpcServerEventArgs args);
	}
	#endregion ProxyInstruments

	#region EmsProxy
	/// <summary>
	/// GetSettings and SetSettings exchange the same IEmsSerializable type. One SetSettings
	/// overload also takes a version string.
	/// </summary>
	internal interface ISerializableProxy
	{
		IEmsSerializable GetSettings();
		void SetSettings(IEmsSerializable serializable);
		void SetSettings(IEmsSerializable serializable, string version);
	}
	#endregion EmsProxy

	#region PublicInterface
	/// <summary>
	/// Unlike the other event interfaces in this region, this one does not extend IDisposable.
	/// </summary>
	internal interface ISavingStateInstrument
	{
		event InstrumentSavingStateHandler SavingState;
	}

	/// <summary>
	/// The handler receives the RF power state as a separate bool argument.
	/// </summary>
	internal interface IRFPower : IDisposable
	{
		event InstrumentSettingRFPowerHandler SettingRFPower;
	}

	internal interface IAppUtility : IDisposable
	{
		event UpdateSettingPanelVisibilityHandler UpdateSettingPanelVisibility;
	}

	internal interface IRangeEI : IDisposable
	{
		event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;
	}

	/// <summary>
	/// Reuses InstrumentModifyingHandler, the same delegate as IDataTable.ModifyingData.
	/// </summary>
	internal interface IChangeUnits : IDisposable
	{
		event InstrumentModifyingHandler ChangeUnitsEvent;
	}

	internal interface I8960CtrlOperationMode : IDisposable
	{
		event Instrument8960CtrlOpModeChangedHandler OpModeChanged;
	}

	internal interface IDataTableEms : IDisposable
	{
		event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;
	}
	#endregion PublicInterface
}
