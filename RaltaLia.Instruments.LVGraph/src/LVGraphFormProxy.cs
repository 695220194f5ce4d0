/*
 * Remotable wrapper that lets callers on other threads set the owner of the instrument's main
 * form, show, activate or close it, change its language, and feed it graph settings and data.
 * Calls made off the form's thread are re-sent onto it: language changes wait there through
 * Invoke, while settings and data are queued with BeginInvoke. A flag set from the form's Closing
 * event turns later language changes into no-ops. The graph and close calls cast the form to
 * LVGraphModuleForm, so the wrapped form must be of that type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Drawing;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVGraph
{
	public class LVGraphFormProxy : MarshalByRefObject, IWindowsFormProxy, IGraphProxy
	{
		/// <summary>
		/// Becomes true once the form starts closing, and nothing here sets it back.
		/// </summary>
		private bool mInstrumentIsClosing=false;
		private Form mInstrumentMainForm;
		
		public LVGraphFormProxy(Form f)
		{
			mInstrumentMainForm=f;
			f.Closing +=new CancelEventHandler(f_Closing);
			mInstrumentIsClosing=false;
		}

		
		#region Implementation de l'interface IWindowsFormProxy
		
		// Description & Propriétés ------------------
		// Parent de l'instrument
		public Form Owner
		{
			set
			{
				mInstrumentMainForm.Owner=value;
			}
		}
		#endregion



		#region Implementation de l'interface IGraphProxy
		
		
		// Méthodes ------------------
		public void Close()
		{
			((LVGraphModuleForm)mInstrumentMainForm).releaseParent();
			//desassocier le parent pour fermer l'application
			mInstrumentMainForm.Close();
		}
		
		
		public object GetRealObject()
		{
			return mInstrumentMainForm;
		}
		
		
		// Définit la langue de l'application
		public void SetLanguage(string language)
		{
			// Invoke blocks the caller until the UI thread has re-entered this method, where the
			// else branch runs.
			if(mInstrumentMainForm.InvokeRequired)
				mInstrumentMainForm.Invoke(new SetLanguageGoodThread(SetLanguage), new object[] {language});
			else
			{
				if(!mInstrumentIsClosing)
				{
					LVLanguage.SetLanguage(language);
					// Keeps the app's Language setting in step with the language just applied.
					LVGraph.GetApp().Settings[(int)(LVGraphAppSettings.Setting.Language)].Value=language;
				}
			}
		}
		
		
		public void ResetSettings()
		{
		}
		
		public void Show()
		{
			mInstrumentMainForm.Show();
		}
		
		
		// Active la fenêtre
		public void Activate()
		{
			mInstrumentMainForm.Activate();
		} 

		// ajout des paramètres au parser
		public void AddGraphSetting(ArrayList setting, ArrayList units)
		{
			// BeginInvoke returns without waiting, so the form reads the lists after this call has
			// already returned.
			if(mInstrumentMainForm.InvokeRequired)
				mInstrumentMainForm.BeginInvoke(new AddGraphSettingThreadSafe(AddGraphSetting),new object[] {setting,units});
			else
				((LVGraphModuleForm)mInstrumentMainForm).AddGraphSetting(setting, units); 
		}

		// inscription des résultats au training machine
		public void AddGraphData(ArrayList data)
		{
			// Same pattern as AddGraphSetting: the data is queued for the UI thread, which handles
			// it later.
			if(mInstrumentMainForm.InvokeRequired)
				mInstrumentMainForm.BeginInvoke(new AddGraphDataThreadSafe(AddGraphData),new object[] {data});
			else
				((LVGraphModuleForm)mInstrumentMainForm).AddGraphData(data);
		}

		
		#endregion


		#region ICtrlProxy Members        

		public override object InitializeLifetimeService()
		{
			return null; // L'objet ne "vit" que par les références du Client.
		}
		#endregion
	
		
		//Ecouteurs de mainForm
		private void f_Closing(object sender, CancelEventArgs e)
		{
			// Raised before the form closes; only SetLanguage checks this flag.
			mInstrumentIsClosing=true;
		}
		
		#region Delegate

		public delegate void SetLanguageGoodThread(string language);
	
		public delegate void AddGraphSettingThreadSafe(ArrayList settings, ArrayList units);
		
		public delegate void AddGraphDataThreadSafe(ArrayList data);
		#endregion

		internal void KeepInstrumentOnTop(object sender, EventArgs e)
		{	
			RaltaLia.Win32.SetWindowPos((uint)(int)mInstrumentMainForm.Handle, -2,
				mInstrumentMainForm.Location.X,mInstrumentMainForm.Location.Y,
				mInstrumentMainForm.Width,mInstrumentMainForm.Height,0x43u);
		}
	
	}
}
