/*
 * Relays instrument notifications across application-domain boundaries. It derives from
 * MarshalByRefObject, so callers in another domain hold a proxy to it. Each On method raises the
 * matching event only when that event has subscribers. The argument classes it passes are marked
 * serializable so they can cross the boundary.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace RaltaLia.Instruments
{
 
    public class LVInstrumentEventSink:MarshalByRefObject
	{
		public event RaltaLia.Instruments.InstrumentClosingHandler InstrumentClosing;
		public event RaltaLia.Instruments.InstrumentLoadedHandler InstrumentLoaded; 
		//data table 
		public event RaltaLia.Instruments.InstrumentAskingHandler DataTableAskingData; 
		public event RaltaLia.Instruments.InstrumentModifyingSettingsHandler DataTableModifyingSettings;
		/// <summary>
		/// DataTableModifyingData and ChangeUnits share the InstrumentModifyingHandler delegate
		/// type, so one handler method can subscribe to both.
		/// </summary>
		public event RaltaLia.Instruments.InstrumentModifyingHandler DataTableModifyingData;
		public event RaltaLia.Instruments.InstrumentOpeningGraphHandler DataTableOpeningGraph;

		//601 control
		public event RaltaLia.Instruments.InstrumentSettingRFPowerHandler SettingRFPower;

		// settings for data table
		public event RaltaLia.Instruments.InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;

		// 8960 control
		public event RaltaLia.Instruments.Instrument8960CtrlOpModeChangedHandler OpModeChanged;

        // pmsm control
        public event RaltaLia.Instruments.InstrumentPmsmAskMeVfChangedHandler AskMeVfChanged;

		//unit usage 
		public event RaltaLia.Instruments.InstrumentModifyingHandler ChangeUnits;

        //AI Live            
        public event RaltaLia.Instruments.InstrumentAskingAI AskingAI;
        
        //OPCDataInterface
        public event RaltaLia.Instruments.InstrumentNotifyingOpcServer NotifyingOpcServer;

        public event RaltaLia.Instruments.InstrumentSavingStateHandler InstrumentSavingState;

		//Range update needed for Dmm
		public event RaltaLia.Instruments.InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;

        public event RaltaLia.Instruments.UpdateSettingPanelVisibilityHandler UpdateSettingPanelVisibility;

		/// <summary>
		/// Returning null gives the remoting object an unlimited lease, so the sink stays reachable
		/// through its proxies for the life of its domain.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		#region firing events
		
   		/// <summary>
   		/// OneWay lets a remote caller return without waiting for the handlers, and an exception
   		/// thrown by a handler is not sent back to that caller.
   		/// </summary>
   		[OneWay()]
		public void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
			if(InstrumentClosing != null) InstrumentClosing(e);
		}

		[OneWay()]
		public void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
			if(InstrumentLoaded != null) InstrumentLoaded(e);
		}
		//data table asking for data
		[OneWay()]
		public void OnDataTableAskingData(LVInstrumentEventArgs e)
		{
			if(DataTableAskingData != null) DataTableAskingData(e);
		}
		[OneWay()]
		public void OnDataTableModifyingSettings(LVInstrumentEventArgs e)
		{
			if(DataTableModifyingSettings != null) DataTableModifyingSettings(e);
		}
		[OneWay()]
		public void OnDataTableModifyingData(LVInstrumentEventArgs e)
		{
			if(DataTableModifyingData != null) DataTableModifyingData(e);
		}
		[OneWay()]
		public void OnDataTableOpeningGraph(LVInstrumentEventArgs e)
		{
			if(DataTableOpeningGraph != null) DataTableOpeningGraph(e);
		}

		//601
		[OneWay()]
		public void OnSettingRFPower(LVInstrumentEventArgs e, bool rfPowerState)
		{
			if(SettingRFPower != null) SettingRFPower(e, rfPowerState);
		}


		//All type of instrument displaying table of settings
		[OneWay()]
		public void OnSettingsForDataTableChanged()
		{
			// Parameterless notifications carry no arguments, so their handlers cannot tell which
			// instrument raised them.
			if(SettingsForDataTableChanged != null) SettingsForDataTableChanged();
		}
		//8960
		[OneWay()]
		public void On8960CtrlOpModeChanged()
		{
			if(OpModeChanged != null) OpModeChanged();
		}

        // pmsm control
        [OneWay()]
        public void OnPmsmAskMeVfChanged()
        {
            if (AskMeVfChanged != null) AskMeVfChanged();
        }

		//unit usage
		[OneWay()]
		public void OnChangeUnits(LVInstrumentEventArgs e)
		{
			if(ChangeUnits != null) ChangeUnits(e);
		}
        //AI
        [OneWay()]
        public void OnAskingAI(LVInstrumentEventArgs e)
        {
            if (AskingAI != null) AskingAI(e);
        }
        //Opc data Interface
        [OneWay()]
       public void OnNotifyingOpcServer(OpcServerEventArgs e)
        {
            // Handlers receive an OpcServerEventArgs, which holds the data instrument object
            // itself rather than only its Type.
            if (NotifyingOpcServer != null) NotifyingOpcServer(e);
        }
        [OneWay()]
        public void OnInstrumentSavingState(LVSavedStateEventArgs e)
        {
            // Handlers receive the saved state together with the instrument type and index.
            if (InstrumentSavingState != null) InstrumentSavingState(e);
        }

		[OneWay()]
		public void OnRangeUpdateNeeded(int value, int moduleIndex)
		{
			// Forwards the value and the module index as two plain integers, without an event-args
			// object.
			if (RangeUpdateNeeded != null) RangeUpdateNeeded(value, moduleIndex);
		}

        //Setting tabs visibility for Ai
        [OneWay()]
        public void OnUpdateSettingPanelVisibility(String app, bool show)
        {
            // The app string and the show flag are forwarded unchanged.
            if (UpdateSettingPanelVisibility != null) UpdateSettingPanelVisibility(app,show);
        }
        #endregion firing events
    }
}
