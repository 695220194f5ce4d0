using System;
using RaltaLia.GarmeTec;
using RaltaLia.GarmeTec.Acq;

namespace RaltaLia.Instruments
{
	// Define the delegate methods required to create the single instrument events.

	/// <summary>
	/// A Delegate for the Instruments list
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);
	/// <summary>
	/// This delegate gets the Instrument that needs to be closed
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentClosingHandler( LVInstrumentEventArgs e );
    /// <summary>
    /// A Delegate for updating Curriculum settings
    /// </summary>
    /// <param name="moduleIndex">mdule instance</param>
    internal delegate void InstrumentRangeUpdateNeededHandler(int value, int moduleIndex);

    /// <summary>
    /// This delegate updates the setting panel visibility
    /// </summary>
    /// <param name="moduleIndex">module instance</param>
    ///  <param name="show">is it visible</param>
    internal delegate void UpdateSettingPanelVisibilityHandler(string app, bool show);
	
	/// <summary>
	/// A Delegate for the Instruments list that tells when the data are ready to be
	/// sent to the Host Application.
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentAskingHandler(LVInstrumentEventArgs e);
	
	/// <summary>
	/// A Delegate for the Instruments list that indicates when a new data is available
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentModifyingHandler(LVInstrumentEventArgs e);

	/// <summary>
	/// A Delegate for the Instruments list that indicates when a new data is available
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentModifyingSettingsHandler(LVInstrumentEventArgs e);

	/// <summary>
	/// A Delegate for the Instruments list that indicates when a click has been
	/// performed on the view Graph button
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentOpeningGraphHandler(LVInstrumentEventArgs e);

	/// <summary>
	/// A Delegate for the Instrument List that allows a call from the DataTable
	/// to set the RF power on the host controller
	/// </summary>
	internal delegate void InstrumentSettingRFPowerHandler(LVInstrumentEventArgs e, bool rfPowerState);

	/// <summary>
	/// A Delegate to notify all instruments that the LVSettingForDataTable has changed
	/// </summary>
	internal delegate void InstrumentSettingsForDataTableChangedHandler();

	/// <summary>
	/// A Delegate to notify the 8960 instrument that the control mode has changed either
	/// in the Host Application or in the settings panel
	/// </summary>
	internal delegate void Instrument8960CtrlOpModeChangedHandler();

	/// <summary>
	/// A Delegate to notify the PMSM instrument that the Ask Me V/f setting has changed either
	/// in the Host Application or in the settings panel
	/// </summary>
	internal delegate void InstrumentPmsmAskMeVfChangedHandler();

	/// <summary>
	/// A Delegate that indicates when data are asked and before refresh to adapt units
	/// </summary>
	/// <param name="e">event</param>
	internal delegate void InstrumentAskingAI(LVInstrumentEventArgs e);

	/// <summary>
	/// A Delegate that allows to operate Read/Write to an OPC Server
	/// </summary>
	/// <param name="e">OpcServerEventArgs class memory</param>
	internal delegate void InstrumentNotifyingOpcServer(OpcServerEventArgs e);

	/// <summary>
	/// A delegate for the saving of the state of an instrument
	/// </summary>
	/// <param name="e">the saved state</param>
	internal delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);


	/// <summary>
	/// This class declares the arguments passed to the instrument event raised
	/// in the instrunent
	/// </summary>
	[Serializable]
	internal class LVInstrumentEventArgs : EventArgs
	{
		/// <summary>
		/// Class constructor for instrument event
		/// </summary>
		/// <param name="instrument">instrument which launched the event</param>
		public LVInstrumentEventArgs(IInstrument instrument)
		{
			// Only the runtime type of the instrument is kept, so the serialized args do not carry
			// the instrument itself across domains.
			this.mInstrumentType = instrument.GetType();
		}

		/// <summary>
		/// Class constructor for instrument event with multiple instances
		/// </summary>
		/// <param name="instrument">instrument which launched the event</param>
		/// <param name="index">instance number</param>
		public LVInstrumentEventArgs(IInstrument instrument, int index)
		{
			this.mInstrumentType = instrument.GetType();
			this.instance = index;
		}


		private System.Type mInstrumentType;
		private int instance;
		
		/// <summary>
		/// Read only - return the instrument type
		/// </summary>
		public System.Type InstrumentType
		{
			get {return this.mInstrumentType;}
		}

		/// <summary>
		/// Read/Write - return the instance
		/// </summary>
		public int Instance
		{
			get {return instance;}
			set {instance=value;}
		}
	}

	/// <summary>
	/// This class is reporting events to the application
	/// </summary>
	internal class LVInstrumentEventSink : MarshalByRefObject
	{
		/// <summary>
		/// A null lease means the remoting infrastructure never collects this sink, so remote
		/// callers keep a valid reference for the life of the domain.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Override so that this object never dies while the AppDomain that created it remains
			// return null; to distroy the instance, or ILease to control when grabage collected
			return null;  
		}

		/// <summary>
		/// Occurs when an instrument's client request to close a panel
		/// </summary>
		public event InstrumentClosingHandler InstrumentClosing;

		/// <summary>
		/// Occurs when the files have been totally loaded
		/// </summary>		
		public event InstrumentLoadedHandler InstrumentLoaded;

		/// <summary>
		/// Occurs when the data table of the instrument is about
		/// to ask the data
		/// </summary>		
		public event InstrumentAskingHandler DataTableAskingData;

	    /// <summary>
		/// Occurs when the data table of the instrument is about
		/// to modify the settings (for connect/disconnect RS232 port)
		/// </summary>
		public event InstrumentModifyingSettingsHandler DataTableModifyingSettings;


		/// <summary>
		/// Occurs when instruments needs to be updated
		/// </summary>
		public event InstrumentModifyingHandler DataTableModifyingData;

		/// <summary>
		/// Occurs when a click has been performed on the view Graph button
		/// </summary>
		public event InstrumentOpeningGraphHandler DataTableOpeningGraph;

		/// <summary>
		/// Occurs when the instrument calls the set RF power battery
		/// </summary>
		public event InstrumentSettingRFPowerHandler SettingRFPower;

		/// <summary>
		/// Occurs when settings exclusive to the data table have changed
		/// </summary>
		public event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;

		/// <summary>
		/// Occrus when the 8960 control operating mode has changed
		/// </summary>
		public event Instrument8960CtrlOpModeChangedHandler OpModeChanged;

		/// <summary>
		/// Occrus when the PMSM Ask me V/f setting has changed
		/// </summary>
		public event InstrumentPmsmAskMeVfChangedHandler AskMeVfChanged;

		/// <summary>
		/// Occurs when the instrument needs to change units
		/// </summary>
		public event InstrumentModifyingHandler ChangeUnits;

		/// <summary>
		/// Occurs when data are asked and before refresh
		/// </summary>
		public event InstrumentAskingAI AskingAI;

		/// <summary>
		/// Occurs when the instrument needs to read or write on OPC server
		/// </summary>
		public event InstrumentNotifyingOpcServer NotifyingOpcServer;

        /// <summary>
        /// Occurs when the instrument settings need to be changed
        /// </summary>        
        public event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;

        /// <summary>
        /// Occurs when the instrument settings panel visibility need to be changed
        /// </summary>
        public event UpdateSettingPanelVisibilityHandler UpdateSettingPanelVisibility;

		/// <summary>
		/// Occurs when the instrument state needs to be saved to HD
		/// </summary>
		public event InstrumentSavingStateHandler InstrumentSavingState;
        #region Such Chatitudes!
		/// <summary>
		/// Deal with the event raised from the instrument about its
		/// close instruction
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
			// These handlers are marked OneWay, so remote callers do not wait for them and never
			// see exceptions thrown by handlers.
			if( InstrumentClosing != null)
				InstrumentClosing(e);
		}

		/// <summary>
		/// Deals with the event raised when the instrument has loaded
		/// all its files (i.e. after initialization)
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
			if( InstrumentLoaded != null)
				InstrumentLoaded(e);
		}

		/// <summary>
		/// Deals with the event raised when the data table has to ask
		/// data to the analog inputs
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnDataTableAskingData(LVInstrumentEventArgs e)
		{
			if( DataTableAskingData != null)
				DataTableAskingData(e);
		}

		/// <summary>
		/// Deals with the event raised when the data table has to modify
		/// the settings of the instruments (i.e for connect/disconnect RS232 port)
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnDataTableModifyingSettings(LVInstrumentEventArgs e)
		{
		    if (DataTableModifyingSettings != null)
				DataTableModifyingSettings(e);
		}

		/// <summary>
		/// Deals with the event raised when the data table has to modify
		/// the data
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnDataTableModifyingData(LVInstrumentEventArgs e)
		{
			if( DataTableModifyingData != null)
				DataTableModifyingData(e);
		}

		/// <summary>
		/// Deals with the event raised when the data table open the graph dialog box
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnDataTableOpeningGraph(LVInstrumentEventArgs e)
		{
			if( DataTableOpeningGraph != null)
				DataTableOpeningGraph(e);
		}

		/// <summary>
		/// Deals with the event raised when the data table / instruments requests
		/// the modification of the RF Power battery
		/// </summary>
		/// <param name="e">Additional e data</param>
		/// <param name="rfPowerState">State of the RF power battery</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnSettingRFPower(LVInstrumentEventArgs e, bool rfPowerState)
		{
			if(SettingRFPower != null)
				SettingRFPower(e, rfPowerState);
		}

		/// <summary>
		/// Deals with the event rasied when a setting exclusive to the data table
		/// was modified either from the host application or the settings panel
		/// </summary>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnSettingsForDataTableChanged()
		{
			if(SettingsForDataTableChanged != null)
				SettingsForDataTableChanged();
		}

		/// <summary>
		/// Deals with the event raised when the control operating mode
		/// was modified either from the host application or the settings panel
		/// </summary>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void On8960CtrlOpModeChanged()
		{
			if(OpModeChanged != null)
				OpModeChanged();
		}

		/// <summary>
		/// Deals with the event raised when the Ask me V/f setting was modified
		/// either by the host application or the settings panel
		/// </summary>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnPmsmAskMeVfChanged()
		{
			if(AskMeVfChanged != null)
				AskMeVfChanged();
		}

		/// <summary>
		/// Deal with the event raised from the instrument when
		/// the units modification is asked
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnChangeUnits(LVInstrumentEventArgs e)
		{
			if(ChangeUnits != null)
				ChangeUnits(e);
		}

		/// <summary>
		/// Deal with the event raised from the instrument when
		/// data are asked and before refresh
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnAskingAI(LVInstrumentEventArgs e)
		{
			if(AskingAI != null)
				AskingAI(e);
		}

		/// <summary>
		/// Deal with the event raised from the instrument when
		/// communication with OPC server is needed
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnNotifyingOpcServer(OpcServerEventArgs e)
		{
			if(NotifyingOpcServer != null)
				NotifyingOpcServer(e);
		}

		/// <summary>
		/// Deal with the event raised from the instrument and setting panel
		/// </summary>
		/// <param name="e">Additional e data</param>
		[System.Runtime.Remoting.Messaging.OneWay()]
		public void OnInstrumentSavingState(LVSavedStateEventArgs e)
		{
			if(InstrumentSavingState != null)
				InstrumentSavingState(e);
		}

        /// <summary>
        /// Deal with the event raised from the instrument and ask setting panels to refresh
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="moduleIndex">module instance</param>
        [System.Runtime.Remoting.Messaging.OneWay()]
		public void OnRangeUpdateNeeded(int value, int moduleIndex)
        {
            if( RangeUpdateNeeded != null)
                RangeUpdateNeeded(value, moduleIndex);
        }

        /// <summary>
        /// Deal with the event raised from the instrument, enable/disable the setting panel
        /// </summary>
        /// <param name="app">application</param>
        /// <param name="show">is it visible</param>
        [System.Runtime.Remoting.Messaging.OneWay()]
        public void OnUpdateSettingPanelVisibility(string app, bool show)
        {
            if (UpdateSettingPanelVisibility != null)
                UpdateSettingPanelVisibility(app, show);
        }
        #endregion
    }

	/// <summary>
	/// This class represents an instrument state that has to be object of serialization
	/// </summary>
	[Serializable]
	internal class LVSavedStateEventArgs : EventArgs
	{
		/// <summary>
		/// For the two-argument constructor, the index is 0.
		/// </summary>
		private IEmsSerializable savedState;			// The state that the instrument is saving
		private System.Type instrumentType;				// The type of the instrument saving its state
		private int index;								// Instance of the instrument (used only for multiple instances cases)
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="state">the state of the instrument</param>
		/// <param name="instrument">instrument type</param>
		public LVSavedStateEventArgs(IEmsSerializable state, Type instrument)
		{
			savedState = state;
			instrumentType = instrument;
			index = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="state">the state of the instrument</param>
		/// <param name="instrument">instrument type</param>
		/// <param name="index">instance to the instrument</param>
		public LVSavedStateEventArgs(IEmsSerializable state, Type instrument, int index)
		{
			savedState = state;
			instrumentType = instrument;
			this.index = index;
		}
		
		/// <summary>
		/// Return the state of the instrument
		/// </summary>
		public IEmsSerializable SavedState
		{
			get {return savedState;}
		}

		/// <summary>
		/// Return the type of the instrument
		/// </summary>
		public Type InstrumentType
		{
			get {return instrumentType;}
		}

		/// <summary>
		/// Return the instrument instance
		/// </summary>
		public int Index
		{
			get {return index;}
		}
	}
}
