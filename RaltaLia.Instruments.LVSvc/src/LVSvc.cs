/*
 * Wraps a service module form as an instrument. It hooks the form's Load and Closed events and
 * turns them into Loaded, SavingState and Closing events, and its request methods raise the other
 * events for whoever subscribed. The constructor must wire the form before run starts its message
 * loop. Closing the form saves state first, then disposes, which raises Closing and unhooks the
 * form handlers. The stored type and the module index are static, so all instances share them.
 */
using System;

using RaltaLia.Instruments;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvc : LVApp, IInstrument, IDisposable, IDataTableEms, ISavingStateInstrument, IRangeEI, IOpcInstrument
	{
		#region Attributes
		protected LVAppSettings appSettings;
		/// <summary>
		/// Each constructor overwrites this with its runtime type, so GetApp can look the app up by
		/// type.
		/// </summary>
		protected static System.Type svcType;
		/// <summary>
		/// Static, so a value set through Module9063Index on any instance is the one every instance
		/// passes with RangeUpdateNeeded.
		/// </summary>
		private static int module9063Index;
		private int instance;
		#endregion

		public LVSvc(LVSvcModuleForm form, int index)
		{
			instance = index;
			mMainForm = form;
			svcType = this.GetType();
			mSettings = new LVAppSettings();
			this.mMainForm.Closed += new EventHandler(OnMainFormClosing);
			this.mMainForm.Load += new EventHandler(OnMainFormLoading);
		}

		#region Methods
		public int Module9063Index {
			set { 
				module9063Index = value;
			}
		}

		public override void Dispose()
		{
			if(this.Closing != null)
				this.Closing(new LVInstrumentEventArgs(this));
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			this.mMainForm.Closed -= new EventHandler(OnMainFormClosing);
			this.mMainForm.Load -= new EventHandler(OnMainFormLoading);
			base.Dispose();
		}

		public static LVSvc GetApp()
		{
			return (LVSvc)LVApp.GetApp(svcType);
		}

		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;
		public event InstrumentAskingHandler AskingData;
		public event InstrumentNotifyingOpcServer NotifyingOpcServer;
		public event InstrumentSavingStateHandler SavingState;
		public event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;
		public event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;

		public void OnSettingsChanged(object sender, EventArgs e)
		{
		}

		public void run()
		{
			System.Windows.Forms.Application.Run(this.mMainForm);
		}

		// Interface methods
		public void AskData() 
		{
			if(this.AskingData != null)
				this.AskingData(new LVInstrumentEventArgs(this));
		}
		public void NotifyOpcServer(OpcServerEventArgs args) 
		{
			if(this.NotifyingOpcServer != null)
				this.NotifyingOpcServer(args);
		}
		public void SendSettingsForDataTableChanged() 
		{
			if(this.SettingsForDataTableChanged != null)
				this.SettingsForDataTableChanged();
		}

		public void SendRangeUpdateNeeded(BraviBexGlobal.RangeSelection value)
		{
			if(this.RangeUpdateNeeded != null)
				this.RangeUpdateNeeded((int)value, module9063Index);
		}

		private void OnMainFormLoading(object sender, EventArgs e)
		{
			// Waits for a Loaded subscriber for at most 10 rounds of 100 ms, about one second, and
			// pumps messages while it waits. If no subscriber appears by then, Loaded is not
			// raised at all.
			for(int x=0; Loaded == null && x<10; x++)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			if(this.Loaded != null)
				this.Loaded(new LVInstrumentEventArgs(this, this.instance));
		}
		private void OnMainFormClosing(object sender, EventArgs e)
		{
			// Saving first lets SavingState read the form's settings before Dispose raises Closing
			// and unhooks the form.
			this.SaveState();
			this.Dispose();
		}

		private void SaveState()
		{
			if(this.SavingState != null)
			{
				// The serializable copy is built only when someone listens. It is filled from the
				// form, which the constructor requires to be an LVSvcModuleForm.
				LVSvcSerializable svc = new LVSvcSerializable();
				((LVSvcModuleForm)this.mMainForm).GetSettings(ref svc);
				this.SavingState(new LVSavedStateEventArgs(svc, svc.GetType()));
			}
		}
		#endregion
	}
}
