using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.LVAnalogOutput
{
    /// <summary>
    /// This class is used to simulate the form functions when working
	/// with the OPC Server
    /// </summary>
    public class LVAnalogOutputFormProxy : LVAppFormProxy, IEmsOpcAnalogOutputProxy
    {

        /// <summary>
        /// Index used to look up the matching static instrument instance for settings access.
        /// </summary>
        private int analogOutputIndex;
        
        public LVAnalogOutputFormProxy(Form f, int index) :
                base(f)
        {
            analogOutputIndex = index;
        }

        /// <summary>
        /// Executes a close command on the instrument's form.
        /// </summary>
        public override void Close()
        {
            // The index is cached before closing so GetIndex can still answer once the form is
            // gone.
            this.instrumentIndex = ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).AnalogOutputIndex;
            ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).releaseParent();
            this.mInstrumentMainForm.Close();
        }

        /// <summary>
        /// Sets the external setting of the language.
        /// </summary>
        /// <param name="language">Current language used.</param>
        public override void SetLanguage(string language)
        {
            // Calls from the OPC thread are re-posted asynchronously to the form's UI thread, and
            // the method runs again there.
            if (this.mInstrumentMainForm.InvokeRequired)
                this.mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetLanguageGoodThread(this.SetLanguage), new object[] { language });
            else
            {
                // Language changes are ignored while the instrument is closing, since the form and
                // settings may already be released.
                if (!this.mInstrumentIsClosing)
                {
                    LVLanguage.SetLanguage(language);
                    // Settings[0] holds the language, and the other handlers read it back from
                    // there.
                    LVAnalogOutput.GetApp(analogOutputIndex).Settings[0].Value = language;
                    SetCurrentLanguage((string)LVAnalogOutput.GetApp(analogOutputIndex).Settings[0].Value);
                    ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).SettingsAnalogOutput.UpdateCommandName();
                }
            }
        }

        /// <summary>
        /// Sets the external setting for the ac network.
        /// </summary>
        /// <param name="network">Network type used.</param>
        public override void SetACNetwork(BraviBexGlobal.ACNetwork network)
        {
			if (this.mInstrumentMainForm.InvokeRequired)
				this.mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetACNetworkThreadSafe(this.SetACNetwork), new object[] { network });
			else
			{
				// Each UI-thread handler first reapplies this instrument's stored language, so
				// that any text it produces uses that language.
				SetCurrentLanguage((string)LVAnalogOutput.GetApp(analogOutputIndex).Settings[0].Value);
				((LVAnalogOutputModuleForm)this.mInstrumentMainForm).SetACNetwork(network);
			}  
        }

        /// <summary>
        /// Returns the serialized object for this instrument.
        /// </summary>
        /// <returns>Serialized instrument.</returns>
        public override IEmsSerializable GetSettings()
        {
            // A new object is filled from the form on every call, so callers each get a separate
            // snapshot.
            LVAnalogOutputSerializable SerializableInstrument = new LVAnalogOutputSerializable();
            ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).GetSettings(ref SerializableInstrument);

            return SerializableInstrument;
        }

		/// <summary>
		/// Set the current values of the Analog Output user interface
		/// </summary>
		/// <param name="serializedInstrument"></param>
        public override void SetSettings(IEmsSerializable serializedInstrument, string daiVersion)
        {
            ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).SetSettings((LVAnalogOutputSerializable)serializedInstrument, daiVersion);
        }

        /// <summary>
        /// Gets the index of the instrument,
        /// which corresponds to its address in the communication table.
        /// </summary>
        /// <returns>Instrument index.</returns>
        public override int GetIndex()
        {
            // -1 means Close has not cached an index yet, so the live form's index is used.
            if (this.instrumentIndex == -1)
                return ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).AnalogOutputIndex;
            else
                return this.instrumentIndex;
        }

        /// <summary>
        /// Sets the unit type to be used for calculating data.
        /// </summary>
        /// <param name="unitsType">0=English, 1=Metric</param>
		public override void UnitsChanged(int unitsType)
        {
			// The integer is cast directly to UnitsEnum, so its values must match that enum (0 =
			// English, 1 = Metric).
			if (this.mInstrumentMainForm.InvokeRequired)
				this.mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.UnitsChangedThreadSafe(this.UnitsChanged), new object[] { unitsType });
			else
			{
				SetCurrentLanguage((string)LVAnalogOutput.GetApp(analogOutputIndex).Settings[0].Value);
				((LVAnalogOutputModuleForm)mInstrumentMainForm).UnitsChanged((BraviBexGlobal.UnitsEnum)unitsType);
			}
				
        }

        /// <summary>
        /// Activates the instrument form.
        /// </summary>
        /// <param name="instrument">Instrument name.</param>
        public override void ActivateInstrument(string instrument)
        {
            // The name must match this form's own index, so a proxy activates only its own window
            // and ignores the other instrument's name.
            if ((instrument == "LVAnalogOutput1" && ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).AnalogOutputIndex == 0) || (instrument == "LVAnalogOutput2" && ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).AnalogOutputIndex == 1))
                ((Form)this.mInstrumentMainForm).Activate();

        }

        /// <summary>
        /// Sets the LVDAC Bus connection state.
        /// </summary>
        /// <param name="serialNumber">Serial number for which the connections state is to be set.</param>
        /// <param name="state">Connecion state.</param>
		public override void SetConnectionState(string serialNumber, BraviBexGlobal.ConnectionState state)
        {
			// Both arguments are boxed into the invoke array in the same order as the delegate's
			// parameters.
			if (this.mInstrumentMainForm.InvokeRequired)
				this.mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetConnectionStateThreadSafe(this.SetConnectionState), new object[] { serialNumber, state });
			else
			{
				SetCurrentLanguage((string)LVAnalogOutput.GetApp(analogOutputIndex).Settings[0].Value);
				((LVAnalogOutputModuleForm)this.mInstrumentMainForm).SetConnectionState(serialNumber, state);
			}
				
        }

        /// <summary>
        /// Gets the LVDAC Bus connection state.
        /// </summary>
        /// <returns>The state of the LVDAC bus.</returns>
        public override BraviBexGlobal.ConnectionState GetConnectionState()
        {
            // This runs without marshalling to the UI thread, unlike the setters.
            return ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).GetConnectionState();
        }

        /// <summary>
        /// Executes an Enable command on the instrument's form.
        /// </summary>
        public override void EnableApp(bool value)
        {
            ((LVAnalogOutputModuleForm)this.mInstrumentMainForm).EnableApp(value);
        }
    }
}
