namespace RaltaLia.Instruments.VelleNo
{
	using System.Collections;
	using System.IO.Ports;
	using System.Windows.Forms;
	using RaltaLia.GarmeTec.PrivoTia;
	using RaltaLia.Localization;

	/// <summary>
	/// This is the form proxy from which EMS calls all dockable forms
	/// </summary>
	public class VelleNoFormProxy : LVAppFormProxy
	{

		public VelleNoFormProxy(Form f) : base(f)
		{
		}


		/// <summary>
		/// Closes this instance of the app
		/// </summary>
		public override void Close()
		{
			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			// The form is released from its parent before it closes, so the close does not run
			// while the form is still attached to it.
			module.releaseParent();
			this.mInstrumentMainForm.Close();
		}


		/// <summary>
		/// Set the current language of this instance of the app
		/// </summary>
		/// <param name="language"></param>
		public override void SetLanguage(string language)		
		{
			if (this.mInstrumentMainForm.InvokeRequired)
			{
				// Re-enters this method on the form's thread and waits for it to finish.
				this.mInstrumentMainForm.Invoke(new LVAppFormProxy.SetLanguageGoodThread(this.SetLanguage), new object[] { language });
				return;
			}

			// Ignored once the instrument is closing, so a late call does not touch a form being
			// torn down.
			if (!this.mInstrumentIsClosing)
			{
				LVLanguage.SetLanguage(language);
				// Settings slot 0 holds the language; every other proxy call reads it back from
				// there before reaching the form.
				VelleNo.GetApp().Settings[0].Value = language;
				this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);
			}
		}

		/// <summary>
		/// Gets the tables to be loaded in the "output data" section of this meter app
		/// </summary>
		/// <param name="instrument"></param>
		/// <param name="instrumentName"></param>
		/// <param name="setting"></param>
		public override void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			if (this.mInstrumentMainForm.InvokeRequired)
			{
				// Invoke copies the ref arguments into this array, so the values written on the
				// form thread must be copied back out of it afterwards.
				object[] paramList = new object[] { instrument, instrumentName, setting };
				
				this.mInstrumentMainForm.Invoke(new LVAppFormProxy.GetTableSettingThreadSafe(this.GetTableSetting), paramList);
				
				instrument = (string)paramList[0];
				instrumentName = (string)paramList[1];
				setting = (ArrayList)paramList[2];

				return;
			}

			// Reapplies the stored language before the form builds its tables, so text comes out
			// in the current language.
			this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);

			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			module.GetTableSetting(ref instrument, ref instrumentName, ref setting);
		}


		/// <summary>
		/// Get the data from this meter app for the Output data section of teh app
		/// </summary>
		/// <param name="data"></param>
		public override void GetTableData(ref ArrayList data)
		{
			if (this.mInstrumentMainForm.InvokeRequired)
			{
				object[] paramList = new object[] { data };

				this.mInstrumentMainForm.Invoke(new LVAppFormProxy.GetTableDataThreadSafe(this.GetTableData), paramList);

				// Without this copy-back, the caller would never see the data filled in on the
				// form thread.
				data = (ArrayList)paramList[0];

				return;
			}

			this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);

			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			module.GetTableData(ref data);
		}



		/// <summary>
		/// Gets the serializable preferences for thie app
		/// This has to be implemented in each proxy of each instrument
		/// </summary>
		/// <returns></returns>
		public override IEmsSerializable GetSettings()
		{
			VelleNoModule module = VelleNo.GetApp().Module;
			VelleNoEmsSerializable instrument = new VelleNoEmsSerializable();

			var panel = ((VelleNoModuleForm)this.mInstrumentMainForm).MeteringGraphicPanel;

			module.GetSettings(ref instrument);
			return instrument;
		}


		/// <summary>
		/// Set the preferences for this instance of the app
		/// This has to be implemented in each proxy of each instrument
		/// </summary>
		/// <param name="serializedInstrument"></param>
		/// <param name="daiVersion"></param>
		public override void SetSettings(IEmsSerializable serializedInstrument, string daiVersion)
		{
			// The module settings are applied first; the sampling window combo box is then set
			// from the stored value used as an index, which must lie within the combo box's items.
			VelleNo.GetApp().Module.SetSettings((VelleNoEmsSerializable)serializedInstrument, daiVersion);
			((VelleNoModuleForm)this.mInstrumentMainForm).AcqSettingsForm.SamplingWindowComboBox.SelectedIndex = (int)((VelleNoEmsSerializable)serializedInstrument).SamplingWindow;
		}



		/// <summary>
		///  Informs form that AI/AO has/have changed. Ask only if change instrument asks it!
		/// This has to be implemented in each proxy of each instrument
		/// </summary>
		/// <param name="types"></param>
		public override void AIChanged(int[] types)
		{

			if (this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.Invoke(new LVAppFormProxy.AIChangedThreadSafe(this.AIChanged), new object[] { types });
				return;
			}

			this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);

			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			module.AIChanged(types);
		}


		/// <summary>
		/// Informs form that the units changed for this instrument (which happens when there is a change in voltage)
		/// This has to be implemented in each proxy of each instrument
		/// </summary>
		/// <param name="unitsType"></param>
		public override void UnitsChanged(int unitsType)
		{

			if (this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.Invoke(new LVAppFormProxy.UnitsChangedThreadSafe(this.UnitsChanged), new object[] { unitsType });
				return;
			}

			this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);

			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			module.UnitsChanged(unitsType);
		}





		/// <param name="network"></param>
		public override void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			if (this.mInstrumentMainForm.InvokeRequired)
			{
				// BeginInvoke queues the call without waiting, so the caller returns before the
				// form has applied the network; unlike the other calls, nothing is returned to the
				// caller.
				this.mInstrumentMainForm.BeginInvoke(new LVAppFormProxy.SetACNetworkThreadSafe(this.SetACNetwork), new object[] { network });
				return;
			}

			this.SetCurrentLanguage((string)VelleNo.GetApp().Settings[0].Value);

			VelleNoModuleForm module = (VelleNoModuleForm)this.mInstrumentMainForm;
			module.SetACNetwork(network);
		}
	}
}
