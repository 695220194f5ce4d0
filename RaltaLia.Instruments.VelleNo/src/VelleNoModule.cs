/*
 * Abstract base for the module. It keeps the given settings and the parent window handle, and
 * Initialize adds a VelleNoModuleForm built with that handle to Controls. SettingsForm reaches the
 * meter settings form through ModuleForm. Subclasses must supply StartInstrument and
 * InitializeAcq, and the other virtual and override members here have empty bodies.
 */
using RaltaLia.Instruments.VelleNo;
using RaltaLia.GarmeTec;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Windows.GuiComponents;
using System;
using System.Windows.Forms;
using System.Resources;
using RaltaLia;
using RaltaLia.Instruments;
using RaltaLia.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Remoting.Messaging;


namespace RaltaLia.Instruments.VelleNo
{
    /// <summary>
    /// This class is the main control for VelleNo.
    /// </summary>
    public abstract class VelleNoModule : LVModule, IInitializable
    {
        /// <summary>
        /// Handle given to the constructor and passed to the module form that Initialize creates.
        /// </summary>
        protected IntPtr mParentWindow;

        public abstract override void StartInstrument(Type instrument);

        protected abstract override void InitializeAcq();

        /// <summary>
        /// Only stores the settings and the handle; no form exists until Initialize runs.
        /// </summary>
        public VelleNoModule(IntPtr hParent, VelleNoSettings setting)
            : base()
        {
            mSettings = setting;
            mParentWindow = hParent;
        }


        public VelleNoMeterSettingsForm SettingsForm
        {
            get
            {
                // Throws when ModuleForm is not an VelleNoModuleForm, including before
                // Initialize has added one.
                return (ModuleForm as VelleNoModuleForm).MeterSettingsForm;
            }
        }


        public override void Dispose()
        {
           
        }

        public virtual void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        public virtual void GetSettings(ref VelleNoEmsSerializable meteringSerialize)
        {

        }

        public virtual void SetSettings(VelleNoEmsSerializable meteringDeserialize, String daiVersion)
        {

        }

        /// <summary>
        /// Returns 0 after adding the form, so an override that calls this first can rely on the
        /// form being present.
        /// </summary>
        public virtual int Initialize()
        {
            Controls.Add(new VelleNoModuleForm(mParentWindow));

            return 0;
        }

        public virtual void SetMWGain(int port, int gain)
        {
            
        }


        public virtual void SetRemoting()
        {

        }

        protected override void InitRemotingRelationship (Type[] types, string knownInstrumentName, string channelUri)
		{

        }

        protected override void OnInstrumentClosing (LVInstrumentEventArgs e)
        {
            
        }

        protected override void OnInstrumentLoaded (LVInstrumentEventArgs e)
        {
            
        }
    }
}
