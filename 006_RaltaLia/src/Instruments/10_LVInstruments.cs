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
	internal interface IDataInstrument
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
	internal interface IEmsProxy
	{
		void AIChanged(int[] types);

		void AIMaxChanged(float[] max);

		void AIMinChanged(float[] min);

		void UnitsChanged(int unitsType);

		/// <param name="packages9063">0 = No package; 1 = absent module; 2 = present module; 3 = wrong revision module</param>
		/// <param name="packages8960">0 = No package; 1 = absent module; 2 = Communication OK</param>
		void AvailablePackages(int[] packages9063, int packages8960);

		/// <summary>
		/// Instrument must adapt to this value
        /// </summary>
		void SetACNetwork(BraviBexGlobal.ACNetwork networkFreq);

		void SetFormFactor(BraviBexGlobal.FormFactor formfactor);

		void SetRevisionBoard(int revisionBoard);

		/// <summary>
		/// Called after the creation of the new opened or opening instrument using OpenNewInstrument
		/// </summary>
		/// <param name="instrument">Type name to be activate</param>
		void ActivateInstrument(string instrument);

		/// <summary>
		/// StopVelo, StopSynchroscope and Stop8540 have no Reconnect method here; every other Stop
		/// method is matched by one.
		/// </summary>
		void StopChopper();

		void StopPmsm();

		void StopVelo();

		void StopGeneratorCtrl();

		/// <summary>
		/// Only the generator, synchroscope and PWM rectifier report errors, and they do so as int
		/// codes.
		/// </summary>
		int GetGeneratorLastError();
		int GetSynchroscopeLastError();

		void StopHomeEnergy();

		void StopThyristor();

		void StopSvc();

		void StopHvdc();

		void StopPWMRectifier();

		int GetPwmRectifierLastError();

		void StopSynchroscope();

		void StopStatCom();

		void StopDfig();

		/// <summary>
		/// Called when the problem can be fixed without changing instrument (background servers disconnected without a cause)
		/// </summary>
		void Stop8960();

		/// <summary>
		/// Called when Velo control (8540) is disconnected
		/// </summary>
		void Stop8540();

		/// <summary>
		/// Called when servers were temporary disconnected but user wants to use 
		/// the module again instead of changing the instrument
		/// </summary>
		void Reconnect8960();

		void ReconnectChopper();

		void ReconnectThyristor();

		void ReconnectHomeEnergy();

		void ReconnectPWMRectifier();

		void ReconnectPmsm();

		void ReconnectGeneratorCtrl();

		void ReconnectHvdc();

		void ReconnectSvc();

		void ReconnectStatCom();

		void ReconnectDfig();

        /// <summary>
        /// The setter also takes a serial number, while GetConnectionState takes none.
        /// </summary>
        void SetConnectionState(string serialNumber, BraviBexGlobal.ConnectionState state);

		BraviBexGlobal.ConnectionState GetConnectionState();

		/// <summary>
		/// Make an error message displayed if the visible EMS is an 8960
		/// </summary>
		void Set8960NotAvailable();
		/// <summary>
		/// Set8960NotAvailable and Set8960Available form a pair, as do SetDAIOpened and
		/// SetDAIClosed. Only the opening call takes a module index.
		/// </summary>
		void Set8960Available();
		void SetDAIOpened(int moduleIndex);
		void SetDAIClosed();
		void DAISlaveAvailable(bool value);
		/// <summary>
		/// Each of these passes the module index together with the IEmsDaiController to use for it.
		/// </summary>
		void SetModuleIndexForScadaStatCom(int index, IEmsDaiController controller);
		void SetModuleIndexForPMSG(int index, IEmsDaiController controller);
		void SetModuleIndexForDFIGDual(int index, IEmsDaiController controller);
		/// <summary>
		/// Only the solar inverter and BESS have a matching query, IsSolarInverter and IsBess.
		/// </summary>
		void EnablePmsg(bool value);
		void EnableSolarInverter(bool value);
		void EnableBess(bool value);
		bool IsSolarInverter();
		bool IsBess();
		void EnableDfigDual(bool value);
		void EnableApp(bool value);
		void SetContRefAtOpening();

		/// <summary>
		/// Theses 2 functions are received from instrument
		/// </summary>
		int GetIndex();
		void PauseInstruments();

		void ResumeInstruments();
	}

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
