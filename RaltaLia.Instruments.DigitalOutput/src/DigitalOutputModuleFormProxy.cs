/*
 * Lets other code drive the digital output form. Calls that touch the form from a non-UI thread
 * are re-posted with BeginInvoke to the form's thread and return at once, so the caller does not
 * wait for the work. Each of these re-posted calls re-applies the language stored in the app's
 * first setting before forwarding to the form. Settings reads and writes, connection-state reads
 * and EnableApp call the form on the caller's thread.
 */
using System;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.DigitalOutputModule
{
    public class DigitalOutputModuleFormProxy : LVAppFormProxy, IEmsOpcDigitalOutputModuleProxy, IEmsOpcProxy
    {
        public DigitalOutputModuleFormProxy(Form f) : base(f) { }

        public override void Close()
        {
            ((DigitalOutputModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        public override void SetLanguage(string language)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                // Re-posts this same method with its argument to the UI thread; the return keeps
                // the body from also running on the calling thread.
                mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetLanguageGoodThread(SetLanguage), new object[] { language });
                return;
            }

            // Once the instrument is closing, language changes are dropped rather than stored or
            // applied.
            if (!mInstrumentIsClosing)
            {
                LVLanguage.SetLanguage(language);
                // The language is stored in Settings[0] first and SetCurrentLanguage reads it
                // back, so the stored value and the shown language match.
                DigitalOutputModule.GetApp().Settings[0].Value = language;
                SetCurrentLanguage((String)DigitalOutputModule.GetApp().Settings[0].Value);
            }
        }

        public override void SetACNetwork(BraviBexGlobal.ACNetwork network)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetACNetworkThreadSafe(SetACNetwork), new object[] { network });
                return;
            }
            // Reapplies the stored language before forwarding, as the other re-posted calls do.
            SetCurrentLanguage((String)DigitalOutputModule.GetApp().Settings[0].Value);
            ((DigitalOutputModuleForm)mInstrumentMainForm).SetACNetwork(network);
        }

        public override IEmsSerializable GetSettings()
        {
            // The form fills a new serializable object through the ref parameter, and that object
            // is returned as the IEmsSerializable.
            DigitalOutputModuleSerializable serialDigitalOutputModule = new DigitalOutputModuleSerializable();
            ((DigitalOutputModuleForm)mInstrumentMainForm).GetSettings(ref serialDigitalOutputModule);
            return serialDigitalOutputModule;
        }

        public override void SetSettings(IEmsSerializable serializedInstrument, string daiVersion)
        {
            ((DigitalOutputModuleForm)mInstrumentMainForm).SetSettings((DigitalOutputModuleSerializable)serializedInstrument, daiVersion);
        }

        /// <summary>
        /// The units arrive as an int and are cast to UnitsEnum only on the UI thread, just before
        /// they reach the form.
        /// </summary>
        public override void UnitsChanged(int unitsType)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.UnitsChangedThreadSafe(UnitsChanged), new object[] { unitsType });
                return;
            }
            SetCurrentLanguage((String)DigitalOutputModule.GetApp().Settings[0].Value);
            ((DigitalOutputModuleForm)mInstrumentMainForm).UnitsChanged((BraviBexGlobal.UnitsEnum)unitsType);
        }

        public override void SetConnectionState(String serialNumber, BraviBexGlobal.ConnectionState state)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetConnectionStateThreadSafe(SetConnectionState), new object[] { serialNumber, state });
                return;
            }
            SetCurrentLanguage((String)DigitalOutputModule.GetApp().Settings[0].Value);
            ((DigitalOutputModuleForm)mInstrumentMainForm).SetConnectionState(serialNumber, state);
        }

        public override BraviBexGlobal.ConnectionState GetConnectionState()
        {
            return ((DigitalOutputModuleForm)mInstrumentMainForm).GetConnectionState();
        }

	    public override void EnableApp(bool value)
	    {
	        ((DigitalOutputModuleForm) mInstrumentMainForm).EnableApp(value);
	    }
    }
}
