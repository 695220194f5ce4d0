using System;
using RaltaLia;
using RaltaLia.GarmeTec.PrivoTia;
using System.Windows.Forms;
using RaltaLia.Localization;
using System.Threading;

namespace RaltaLia.Instruments.LVAnalogOutput
{
	/// <summary>
	/// Class managing EMS interface functions for an Analog Output instrument.
	/// </summary>
	public class LVAnalogOutput : LVApp, IInstrument, ISavingStateInstrument, IOpcInstrument
	{
		/// <summary>
		/// This instrument's settings
		/// </summary>
		protected LVAppSettings appSettings;

		/// <summary>
		/// Used to get the type of this instance.
		/// </summary>
		protected static Type analogOutputType;

		/// <summary>
		/// Contains the application instance for Analog Output number 1
		/// </summary>
		protected static LVAnalogOutput analogOutput1;

		/// <summary>
		/// Contains the application instance for Analog Output number 2
		/// </summary>
		protected static LVAnalogOutput analogOutput2;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="form">EMS module's main form for the instance being instanciated.</param>
		/// <param name="no">Application instance number (0 = first analog output, 1 = second analog output).</param>
		public LVAnalogOutput(LVAnalogOutputModuleForm form, int no)
		{
			// Any index other than 0 is stored as the second instance, so a later constructor with
			// the same index replaces the earlier static reference.
			if (no == 0)
				LVAnalogOutput.analogOutput1 = this;
			else
				LVAnalogOutput.analogOutput2 = this;
			this.mMainForm = form;
			((LVAnalogOutputModuleForm)this.mMainForm).AnalogOutputIndex = no;

			// Every instance writes the same static field, so it always holds the type of the most
			// recently constructed instance.
			LVAnalogOutput.analogOutputType = this.GetType();
			this.mSettings = new LVAppSettings();
			// The form's Closed event saves state and then disposes this object, so the handlers
			// must be attached before the form is shown.
			this.mMainForm.Closed += new EventHandler(OnMainFormClosing);
			this.mMainForm.Load += new EventHandler(OnMainFormLoading);
		}

		/// <summary>
		/// Release object's resources.
		/// </summary>
		public override void Dispose()
		{
			// Closing is raised before the handlers are detached, so the host still gets the index
			// while the form reference is valid.
			if (this.Closing != null)
				this.Closing(new LVInstrumentEventArgs(this, ((LVAnalogOutputModuleForm)this.mMainForm).AnalogOutputIndex));
			// Removing a newly created delegate works because delegate equality compares target
			// and method, not the delegate instance.
			this.mMainForm.Closed -= new EventHandler(OnMainFormClosing);
			this.mMainForm.Load -= new EventHandler(OnMainFormLoading);
			base.Dispose();
		}

		/// <summary>
		/// Get the Analog Output instance's reference.
		/// </summary>
		/// <param name="index">Application instance number (0 = first analog output, 1 = second analog output).</param>
		/// <returns >Application instance's reference.</returns>
		public static LVAnalogOutput GetApp(int index)
		{
			// Any index other than 0 returns the second instance, which is null until that
			// instance has been constructed.
			if (index == 0)
				return LVAnalogOutput.analogOutput1;
			return LVAnalogOutput.analogOutput2;
		}

		/// <summary>
		/// EMS interface event fired when an instrument must be closed.
		/// </summary>
		#region Event InstrumentClosingEvent

		public event InstrumentClosingHandler Closing;

		#endregion

		/// <summary>
		/// EMS interface event fired when an instrument is loaded and ready to be used.
		/// </summary>
		#region Event InstrumentLoadedEvent

		public event InstrumentLoadedHandler Loaded;

		#endregion

		/// <summary>
		/// EMS interface event fired to ask an instrument to return measurement(s) data.
		/// </summary>
		#region Event InstrumentAskingEvent

		public event InstrumentAskingHandler AskingData;

		#endregion

		/// <summary>
		/// EMS interface event fired to notify an instrument of an OPC Server event.
		/// </summary>
		public event InstrumentNotifyingOpcServer NotifyingOpcServer;

		/// <summary>
		/// EMS interface event fired when an instrument process will need to save its state.
		/// </summary>
		public event InstrumentSavingStateHandler SavingState;

		/// <summary>
		/// Used to notify the VI that the value of a setting must be updated.
		/// </summary>
		/// <param name="sender">Setting reference.</param>
		/// <param name="e">Event parameters.</param>
		public void OnSettingsChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Used to show the module's main form.
		/// </summary>
		public void run()
		{
			// This blocks the calling thread until the form closes, and the form's events run on
			// that thread.
			Application.Run(this.mMainForm);
		}

		/// <summary>
		/// Notify acquisition framework 
		/// </summary>
		public void AskData()
		{
			if (this.AskingData != null)
				this.AskingData(new LVInstrumentEventArgs(this));
		}

		/// <summary>
		/// Notify instrument module 
		/// </summary>
		/// <param name="args"></param>
		public void NotifyOpcServer(OpcServerEventArgs args)
		{
			if (this.NotifyingOpcServer != null)
				this.NotifyingOpcServer(args);
		}

		/// <summary>
		/// Called right before an instrument is ready to be used.
		/// </summary>
		/// <param name="sender">Form reference.</param>
		/// <param name="e">Event parameters.</param>
		private void OnMainFormLoading(object sender, EventArgs e)
		{
			// The host may subscribe to Loaded after the form starts loading, so this waits up to
			// 10 x 100 ms = 1 s, pumping messages, before giving up.
			for (int i = 0; this.Loaded == null && i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			// If no subscriber appeared within the wait, the loaded notification is silently
			// skipped.
			if (this.Loaded != null)
				this.Loaded(new LVInstrumentEventArgs(this, ((LVAnalogOutputModuleForm)this.mMainForm).AnalogOutputIndex));
		}

		/// <summary>
		/// Closing of this instrument's main form.
		/// </summary>
		/// <param name="sender">Form reference.</param>
		/// <param name="e">Event parameters.</param>
		private void OnMainFormClosing(object sender, EventArgs e)
		{
			// State must be read from the form before Dispose detaches handlers and raises
			// Closing.
			this.SaveState();

			this.Dispose();
		}

		/// <summary>
		/// Save the window layout.
		/// </summary>
		private void SaveState()
		{
			// Nothing is built or saved when the host has not subscribed.
			if (this.SavingState != null)
			{
				LVAnalogOutputSerializable serializableInstrument = new LVAnalogOutputSerializable();
				((LVAnalogOutputModuleForm)this.mMainForm).GetSettings(ref serializableInstrument);

				// The runtime type is passed with the object so the host can deserialize it back
				// as the same class.
				this.SavingState(new LVSavedStateEventArgs(serializableInstrument, serializableInstrument.GetType(), ((LVAnalogOutputModuleForm)this.mMainForm).AnalogOutputIndex));
			}
		}
	}
}
