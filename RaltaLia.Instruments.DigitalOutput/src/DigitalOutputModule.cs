/*
 * Wraps a form as a running instrument that reports its lifecycle through events. The constructor
 * hooks the form's Load and Closed events. On load, it waits briefly for a Loaded subscriber and
 * then raises Loaded with the instance index. On close, it raises SavingState with the form's
 * settings, and Dispose then raises Closing and unhooks both handlers. AskData and NotifyOpcServer
 * pass straight through to their subscribers.
 */
using System;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.DigitalOutputModule
{
    public class DigitalOutputModule : LVApp, IInstrument, IDisposable, ISavingStateInstrument, IOpcInstrument
    {
        /// <summary>
        /// Static and overwritten by every constructor, so it holds the runtime type of the most
        /// recently built instance; GetApp passes it to LVApp.GetApp to find the app.
        /// </summary>
        protected static Type digitalOutputType;
        protected LVAppSettings appSettings;
        private int instance;
        /// <summary>
        /// Static, so the setter changes one value shared by all instances rather than a
        /// per-instance value.
        /// </summary>
        private static int module9067Index = 0;
        public event InstrumentClosingHandler Closing;
        public event InstrumentLoadedHandler Loaded;
        public event InstrumentAskingHandler AskingData;
        public event InstrumentSavingStateHandler SavingState;
        public event InstrumentNotifyingOpcServer NotifyingOpcServer;

        public DigitalOutputModule(DigitalOutputModuleForm form, int index)
            : base()
        {
            instance = index;
            mMainForm = form;
            digitalOutputType = this.GetType();
            mSettings = new LVAppSettings();
            mMainForm.Closed += new EventHandler(OnMainFormClosing);
            mMainForm.Load += new EventHandler(OnMainFormLoading);
        }

        public override void Dispose()
        {
            if (Closing != null){
                Closing(new LVInstrumentEventArgs(this));
            }
            // Removing a newly built delegate works because C# delegates compare equal by target
            // and method.
            mMainForm.Closed -= new EventHandler(OnMainFormClosing);
            mMainForm.Load -= new EventHandler(OnMainFormLoading);
            base.Dispose();
        }

        public int Module9067Index
        {
            set { module9067Index = value; }
        }

        public void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        public void run()
        {
            Application.Run(mMainForm);
        }
        
        public void AskData()
        {
            if (AskingData != null){
                AskingData(new LVInstrumentEventArgs(this));
            }
        }

        public static DigitalOutputModule GetApp()
        {
            return (DigitalOutputModule)LVApp.GetApp(digitalOutputType);
        }

        private void OnMainFormLoading(object sender, EventArgs e)
        {
            // Each pass pumps messages and sleeps 100 ms, so subscribers get at most about one
            // second (10 passes) to attach; if none does, Loaded is never raised for this load.
            for (int i = 0; Loaded == null && i < 10; i++){
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            if (Loaded != null){
                Loaded(new LVInstrumentEventArgs(this, instance));
            }
        }

        private void OnMainFormClosing(object sender, EventArgs e)
        {
            // SaveState runs first, so SavingState fires before Dispose raises Closing.
            SaveState();
            Dispose();
        }

        private void SaveState()
        {
            if (SavingState != null){
                // The form fills the object only when someone listens; the object's runtime type
                // is sent with it so the receiver can tell how to store it.
                DigitalOutputModuleSerializable serialOutputModule = new DigitalOutputModuleSerializable();
                ((DigitalOutputModuleForm) mMainForm).GetSettings(ref serialOutputModule);
                SavingState(new LVSavedStateEventArgs(serialOutputModule, serialOutputModule.GetType()));
            }
        }

        public void NotifyOpcServer(OpcServerEventArgs args)
        {
            if (NotifyingOpcServer != null) NotifyingOpcServer(args);
        }
    }
}
