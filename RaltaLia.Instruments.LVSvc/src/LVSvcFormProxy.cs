/*
 * Lets the host drive a service module form through a proxy, forwarding each call to the wrapped
 * LVSvcModuleForm or to its settings. Calls that change the language, packages, AC network or
 * range are posted to the form's UI thread with BeginInvoke when made from another thread. They
 * therefore return before the work runs. Once on the UI thread, these calls reapply the language
 * stored in the app's first setting before forwarding. The remaining calls go straight to the form
 * on the caller's thread.
 */
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvcFormProxy : LVAppFormProxy, IEmsOpcSvcProxy, IEmsOpcProxy
	{
		public LVSvcFormProxy(Form f) : base(f)
		{
		}

		#region IEmsProxy Members
		public override void Close()
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).releaseParent();
			this.mInstrumentMainForm.Close();
		}

		public override void SetLanguage(string language)
		{
			if (this.mInstrumentMainForm.InvokeRequired)
			{ 
				// Reposts this method to the UI thread; the posted call reenters it and takes one
				// of the other branches there.
				mInstrumentMainForm.BeginInvoke(new SetLanguageGoodThread(SetLanguage), new object[] {language});	
			}
			else if (!this.mInstrumentIsClosing)
			{
				// Skipped while the instrument is closing. Otherwise the new language is applied,
				// stored in the app's first setting, and read back from there for the proxy.
				LVLanguage.SetLanguage(language);
				LVSvc.GetApp().Settings[0].Value = language;
				this.SetCurrentLanguage((string)LVSvc.GetApp().Settings[0].Value);
			}
		}

		public override IEmsSerializable GetSettings() 
		{
			// A fresh serializable is filled by the form through a ref parameter and then
			// returned.
			LVSvcSerializable serialInstrument = new LVSvcSerializable();
			((LVSvcModuleForm)this.mInstrumentMainForm).GetSettings(ref serialInstrument);
			return serialInstrument;
		}
		/// <summary>
		/// The argument must be an LVSvcSerializable, or the cast throws InvalidCastException.
		/// </summary>
		public override void SetSettings(IEmsSerializable serializedInstrument, string daiVersion)
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).SetSettings((LVSvcSerializable)serializedInstrument, daiVersion);
		}
		#endregion
		#region IEmsSvcProxy Members
		public override void AvailablePackages(int[] packages9063, int packages8960)
		{
			if(this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.BeginInvoke(new AvailablePackagesThreadSafe(AvailablePackages), new object[] {packages9063, packages8960});
			}
			else
			{
				// Reapplies the stored language before the form handles the new packages.
				this.SetCurrentLanguage((string)LVSvc.GetApp().Settings[0].Value);
				((LVSvcModuleForm)this.mInstrumentMainForm).AvailablePackages(packages9063, packages8960);
			}
		}

		/// <summary>
		/// Unlike the marshalled calls above, this call and the direct calls below run on the
		/// caller's thread.
		/// </summary>
		public override void StopSvc()
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).StopSvc();
		}

		public override int GetSvcLastError()
		{
			return ((LVSvcModuleForm)this.mInstrumentMainForm).GetSvcLastError();
		}

		public override void ReconnectSvc()
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).ReconnectSvc();
		}

		public override void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			if(this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.BeginInvoke(new SetACNetworkThreadSafe(SetACNetwork), new object[] {network});
			}
			else
			{
				this.SetCurrentLanguage((string)LVSvc.GetApp().Settings[0].Value);
				((LVSvcModuleForm)this.mInstrumentMainForm).SetACNetwork(network);
			}
		}

		public override void RangeChanged(int[] range, int index)
		{
			if(this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.BeginInvoke(new RangeChangedThreadSafe(RangeChanged), new object[] {range, index});
			}
			else
			{
				// Example: a call from a worker thread with index 2 is posted first, and the form
				// later receives SetInputRange(range, 2) on its own thread.
				this.SetCurrentLanguage((string)LVSvc.GetApp().Settings[0].Value);
				((LVSvcModuleForm)this.mInstrumentMainForm).SetInputRange(range, index);
			}
		}
		public override void SetDAIOpened(int moduleIndex)
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).SettingsSvc.SetDAIOpened(moduleIndex);
		}
		public override void SetDAIClosed()
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).SettingsSvc.SetDAIClosed();
		}
		public override void SetConnectionState(string serialNumber, BraviBexGlobal.ConnectionState state)
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).SetConnectionState(serialNumber, state);
		}
		public override BraviBexGlobal.ConnectionState GetConnectionState()
		{
			return ((LVSvcModuleForm)this.mInstrumentMainForm).GetConnectionState();
		}

		public override void EnableApp(bool value)
		{
			((LVSvcModuleForm)this.mInstrumentMainForm).EnableApp(value);
		}
		#endregion
	}
}
