/*
 * Lets the host drive an instrument's main form through a reference-passed object: the constructor
 * binds the form and watches its FormClosed event, and the IWindowsFormProxy members forward
 * straight to the form. SetLanguage and UpdateFromOpc check InvokeRequired; from another thread
 * they queue a call to themselves on the form's thread with BeginInvoke, and that queued call
 * leaves the form alone once mInstrumentIsClosing is set. Every other IEmsProxy, settings and
 * table member does nothing or returns a fixed default until a derived proxy overrides it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;

namespace RaltaLia.Instruments
{
	/// <summary>
	/// Base of the instruments' form proxies: the host reaches an instrument's main form through
	/// it. The IEmsProxy members do nothing unless an instrument overrides them; the form calls
	/// that may come from another thread are moved to the form's thread with the nested delegates.
	/// </summary>
	public class LVAppFormProxy : MarshalByRefObject, IWindowsFormProxy, IEmsProxy, ISerializableProxy, IEmsOpcProxy
	{
		/// <summary>
		/// Each delegate matches the signature of a proxy method, so that method can be queued back
		/// onto the form's thread; SetLanguageGoodThread and UpdateFromOpcThreadSafe are the two
		/// this class queues.
		/// </summary>
		public delegate void SetLanguageGoodThread(string language);
		public delegate void SetACNetworkThreadSafe(ACNetwork network);
		public delegate void UnitsChangedThreadSafe(int unitsType);
		public delegate void SetConnectionStateThreadSafe(string serialNumber, ConnectionState state);
		public delegate void AvailablePackagesThreadSafe(int[] packages9063, int packages8960);
		public delegate void RangeChangedThreadSafe(int[] range, int index);
		public delegate void AIChangedThreadSafe(int[] types);
		public delegate void GetTableSettingThreadSafe(ref string instrument, ref string instrumentName, ref ArrayList setting);
		public delegate void GetTableDataThreadSafe(ref ArrayList data);
		private delegate void UpdateFromOpcThreadSafe(IDataInstrument data);

		/// <summary>
		/// The one form every forwarding member acts on; the constructor sets it and nothing here
		/// checks it for null, so a null form throws at the event subscription.
		/// </summary>
		protected Form mInstrumentMainForm;

		/// <summary>
		/// Set once the form has closed; calls posted after that leave the form alone.
		/// </summary>
		protected bool mInstrumentIsClosing;

		/// <summary>
		/// The instrument's index, kept by a proxy when its form closes (-1 until then).
		/// </summary>
		protected int instrumentIndex = -1;

		/// <summary>
		/// The handler added here gives the form a reference to this proxy for as long as the form
		/// lives.
		/// </summary>
		public LVAppFormProxy(Form f)
		{
			mInstrumentMainForm = f;
			f.FormClosed += new FormClosedEventHandler(OnInstrumentClosed);
		}

		/// <summary>
		/// Runs on the form's thread when the form closes; calls already queued with BeginInvoke
		/// run after it and then skip the form.
		/// </summary>
		private void OnInstrumentClosed(object sender, FormClosedEventArgs e)
		{
			mInstrumentIsClosing = true;
		}

		/// <summary>
		/// Makes the given language the current one before a call reaches the form, so that the
		/// text the form builds is in the instrument's language.
		/// </summary>
		protected void SetCurrentLanguage(string language)
		{
			// A null language leaves the current one unchanged, and an equal one is not set again.
			if (language != null && language != LVLanguage.GetLanguage())
				LVLanguage.SetLanguage(language);
		}

		#region IWindowsFormProxy

		/// <summary>
		/// Write-only; it sets Form.Owner, so in WinForms the form stays above its owner and is
		/// minimized and closed with it.
		/// </summary>
		public Form Owner
		{
			set { mInstrumentMainForm.Owner = value; }
		}

		/// <summary>
		/// Hands out the form itself, so a caller can reach it without the thread checks of
		/// SetLanguage and UpdateFromOpc.
		/// </summary>
		public object GetRealObject()
		{
			return mInstrumentMainForm;
		}

		/// <summary>
		/// Show, Activate and Close have no InvokeRequired check and must be called on the form's
		/// thread.
		/// </summary>
		public virtual void Show()
		{
			mInstrumentMainForm.Show();
		}

		public virtual void Activate()
		{
			mInstrumentMainForm.Activate();
		}

		/// <summary>
		/// Closing the form raises FormClosed, which sets mInstrumentIsClosing.
		/// </summary>
		public virtual void Close()
		{
			mInstrumentMainForm.Close();
		}

		public virtual void ResetSettings() { }

		/// <summary>
		/// Off the form's thread it queues this same method and returns at once without waiting.
		/// The queued call finds InvokeRequired false and sets the language unless the form has
		/// closed.
		/// </summary>
		public virtual void SetLanguage(string language)
		{
			if (mInstrumentMainForm.InvokeRequired)
				mInstrumentMainForm.BeginInvoke(new SetLanguageGoodThread(SetLanguage), new object[] { language });
			else if (!mInstrumentIsClosing)
				LVLanguage.SetLanguage(language);
		}

		#endregion

		#region ISerializableProxy

		/// <summary>
		/// The base has nothing to save and returns null; the SetSettings overloads ignore what
		/// they are given.
		/// </summary>
		public virtual IEmsSerializable GetSettings() { return null; }
		public virtual void SetSettings(IEmsSerializable serializedInstrument) { }
		public virtual void SetSettings(IEmsSerializable serializedInstrument, string daiVersion) { }

		#endregion

		#region IEmsOpcProxy

		/// <summary>
		/// Hands the OPC server's data to the form, on the form's thread.
		/// </summary>
		public virtual void UpdateFromOpc(IDataInstrument data)
		{
			// Same queue-and-reenter pattern as SetLanguage. On the form's thread, only a form
			// that is an OpcInstrumentModuleForm and has not closed receives the data.
			if (mInstrumentMainForm.InvokeRequired)
				mInstrumentMainForm.BeginInvoke(new UpdateFromOpcThreadSafe(UpdateFromOpc), new object[] { data });
			else if (!mInstrumentIsClosing && mInstrumentMainForm is OpcInstrumentModuleForm)
				((OpcInstrumentModuleForm)mInstrumentMainForm).UpdateFromOpc(data);
		}

		#endregion

		#region Data table

		/// <summary>
		/// The ref arguments come back exactly as they were passed in.
		/// </summary>
		public virtual void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting) { }
		public virtual void GetTableData(ref ArrayList data) { }

		#endregion

		#region IEmsProxy

		/// <summary>
		/// Every IEmsProxy member below is a no-op until a derived proxy overrides it.
		/// </summary>
		public virtual void AIChanged(int[] types) { }
		public virtual void AIMaxChanged(float[] max) { }
		public virtual void AIMinChanged(float[] min) { }
		public virtual void EncoderChanged(EncoderEnum encoder, int index) { }
		public virtual void RangeChanged(int[] range, int index) { }
		public virtual void UnitsChanged(int unitsType) { }
		public virtual void AvailablePackages(int[] packages9063, int packages8960) { }
		public virtual void SetACNetwork(ACNetwork networkFreq) { }
		public virtual void SetFormFactor(FormFactor formfactor) { }
		public virtual void SetRevisionBoard(int revisionBoard) { }

		public virtual void ActivateInstrument(string instrument) { }

		/// <summary>
		/// Each Get...LastError returns 0 unless overridden.
		/// </summary>
		public virtual int GetSynchroscopeLastError() { return 0; }
		public virtual int GetChopperLastError() { return 0; }
		public virtual int GetThyristorLastError() { return 0; }
		public virtual int GetHomeEnergyLastError() { return 0; }
		public virtual int GetPwmRectifierLastError() { return 0; }
		public virtual int GetPmsmLastError() { return 0; }
		public virtual int GetGeneratorLastError() { return 0; }
		public virtual int GetSvcLastError() { return 0; }
		public virtual int GetStatComLastError() { return 0; }
		public virtual int GetDfigLastError() { return 0; }

		public virtual void StopChopper() { }
		public virtual void StopPmsm() { }
		public virtual void StopVelo() { }
		public virtual void StopGeneratorCtrl() { }
		public virtual void StopHomeEnergy() { }
		public virtual void StopThyristor() { }
		public virtual void StopSvc() { }
		public virtual void StopHvdc() { }
		public virtual void StopPWMRectifier() { }
		public virtual void StopSynchroscope() { }
		public virtual void StopStatCom() { }
		public virtual void StopDfig() { }
		public virtual void Stop8960() { }
		public virtual void Stop8540() { }

		public virtual void Reconnect8960() { }
		public virtual void ReconnectChopper() { }
		public virtual void ReconnectThyristor() { }
		public virtual void ReconnectHomeEnergy() { }
		public virtual void ReconnectPWMRectifier() { }
		public virtual void ReconnectPmsm() { }
		public virtual void ReconnectGeneratorCtrl() { }
		public virtual void ReconnectHvdc() { }
		public virtual void ReconnectSvc() { }
		public virtual void ReconnectStatCom() { }
		public virtual void ReconnectDfig() { }

		public virtual void SetConnectionState(string serialNumber, ConnectionState state) { }
		/// <summary>
		/// Reports Disconnected unless overridden.
		/// </summary>
		public virtual ConnectionState GetConnectionState() { return ConnectionState.Disconnected; }
		public virtual void Set8960NotAvailable() { }
		public virtual void Set8960Available() { }
		public virtual void SetDAIOpened(int moduleIndex) { }
		public virtual void SetDAIClosed() { }
		public virtual void DAISlaveAvailable(bool value) { }
		public virtual void SetModuleIndexForScadaStatCom(int index, IEmsDaiController controller) { }
		public virtual void SetModuleIndexForPMSG(int index, IEmsDaiController controller) { }
		public virtual void SetModuleIndexForDFIGDual(int index, IEmsDaiController controller) { }

		public virtual void EnablePmsg(bool value) { }
		public virtual void EnableSolarInverter(bool value) { }
		public virtual void EnableBess(bool value) { }
		public virtual bool IsSolarInverter() { return false; }
		public virtual bool IsBess() { return false; }

		public virtual void EnableDfigDual(bool value) { }
		public virtual void EnableApp(bool value) { }

		public virtual void SetContRefAtOpening() { }
		/// <summary>
		/// Returns -1 unless a derived proxy has stored an index.
		/// </summary>
		public virtual int GetIndex() { return instrumentIndex; }

		public virtual void PauseInstruments() { }
		public virtual void ResumeInstruments() { }

		#endregion
	}
}
