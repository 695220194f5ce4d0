namespace RaltaLia.Instruments.VelleNo
{
	using System;
	using System.Windows.Forms;
	using RaltaLia;
	using RaltaLia.GarmeTec.PrivoTia;
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;
	using System.IO.Ports;
	using WeifenLuo.WinFormsUI.Docking;

	public class VelleNo : LVApp, IInstrument, IDataTableEms, IMetering, ISavingStateInstrument
	{
		#region Fields
		//the current main module 
		protected VelleNoModule module;

		protected static Type MeteringType = typeof(VelleNo);

		protected VelleNoAppSettings appSettings = null;
		private int instance;

		#endregion


		#region Events

		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;
		public event InstrumentAskingAI AskingAI;
		public event InstrumentNotifyingOpcServer NotifyingOpcServer;
		public event InstrumentSavingStateHandler SavingState;
		public event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;

		#endregion



		#region Core methods

		/// <summary>
		/// The app is built on a module whose Initialize has created the form; the form raises
		/// Loaded (OnMainFormLoaded) once its panels are up, and its closing saves the state.
		/// </summary>
		public VelleNo(VelleNoModule meteringModule) : base()
		{
			this.module = meteringModule;
			this.mMainForm = meteringModule.ModuleForm;
			this.appSettings = new VelleNoAppSettings();
			this.mSettings = this.appSettings;
			this.mMainForm.Closed += new EventHandler(this.OnMainFormClosing);
		}


		/// <summary>
		/// Called whenever the main form is closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMainFormClosing(object sender, EventArgs e)
		{
			// State is saved first, while the module still exists; Dispose below disposes the
			// module.
			this.SaveState();
			if (this.Closing != null)
			{
				// The closing handler receives this instance before Dispose runs, so it can still
				// read state from it.
				this.Closing(new LVInstrumentEventArgs(this, this.instance));
			}

			// After this call the instance and its module must not be used again.
			this.Dispose();
		}


		/// <summary>
		/// save the actual settings from the module (with serializable)
		/// </summary>
		private void SaveState()
		{
			if (this.SavingState != null)
			{
				// The module comes from the registered app instance, not from this object's field.
				VelleNoModule module = VelleNo.GetApp().Module;

				VelleNoEmsSerializable instrument = new VelleNoEmsSerializable();

				// The module fills the empty serializable object, which is then raised with its
				// runtime type so a handler can deserialize it later.
				module.GetSettings(ref instrument);
				this.SavingState(new LVSavedStateEventArgs(instrument, instrument.GetType()));
			}
		}

		public override void Dispose()
		{
			// Unhooking first keeps a second Closed notification from re-entering this handler on
			// a disposed instance.
			this.mMainForm.Closed -= new EventHandler(this.OnMainFormClosing);
			this.Module.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Get the Current main module (ie GUI dockable modules)
		/// </summary>
		public VelleNoModule Module
		{
			get { return this.module; }
		}


		/// <summary>
		/// Called when there are setting changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnSettingsChanged(object sender, EventArgs e)
		{

		}



		/// <summary>
		/// Called in a localised instance of this class, to start it and run it as a singular instance. 
		/// Full start up of main form of module must happen in here, and only in here.
		/// </summary>
		public void run()
		{
			// Blocks this thread with a message loop until the main form closes.
			Application.Run(this.mMainForm);
		}

		#endregion Core methods


		/// <summary>
		/// Called by exterior modules (DAI), etc to get the current instance of this application
		/// </summary>
		/// <returns></returns>
		public static VelleNo GetApp()
		{
			// Returns null if no instance of this type is registered, and fails with a cast error
			// if the registered object is not this type.
			return (VelleNo)VelleNo.GetApp(VelleNo.MeteringType);
		}


		/// <summary>
		/// Gets a list of AI types from datatable (instrument interface)
		/// </summary>
		public void AskAI()
		{
			if (this.AskingAI != null)
			{
				this.AskingAI(new LVInstrumentEventArgs(this));
			}
		}


		/// <summary>
		/// Sends Settings for Data Table Changed event (instrument interface)
		/// </summary>
		public void SendSettingsForDataTableChanged()
		{
			if (this.SettingsForDataTableChanged != null)
			{
				this.SettingsForDataTableChanged();
			}
		}


		/// <summary>
		/// Sends Loaded event (instrument interface)
		/// </summary>
		public void OnMainFormLoaded()
		{
			//Wait here until form is up and initialized.
			for (int i = 0; this.Loaded == null && i < 10; i++) //Loop 10
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}

			// If no handler subscribed within that time, no Loaded signal is sent.
			if (this.Loaded != null)
			{
				this.Loaded(new LVInstrumentEventArgs(this, instance));
			}
		}
		#region IEmsInstrument Members
		#endregion


		#region IMetering Members

		#endregion
	}
}
