/*
 * Shows a wiring picture of the service in an embedded browser. The picture is chosen from the
 * SvcType and CtrlModeSVC settings and the SCADA view flag. The constructor reads the settings
 * from the running app's module form and subscribes to changes of both settings. A setting change,
 * a new ScadaView value or a retranslation reloads the picture. Once a picture finishes loading,
 * its SVG text is translated into the current language, using the AC network from the settings.
 * When the user closes the form it is only hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.GarmeTec.SVG;
using RaltaLia.Instruments.LVSvc.Resources.Translation;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSvc
{
	public class LVSvcConnectionsForm : SVGForm
	{
		#region Constructor

		public LVSvcConnectionsForm()
		{
			InitializeComponent();
			
			// Disabled so the user cannot click or navigate inside the picture; the code still
			// loads documents into it.
			this.WebBrowser.Enabled = false;
			
			// LVSvc.GetApp must already return the running app with its module form, so this form
			// can only be built after that app exists.
			settings = ((LVSvcModuleForm)LVSvc.GetApp().MainForm).SettingsSvc;
			settings["SvcType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			settings["CtrlModeSVC"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

			SelectImageFromSvcType();
		}

		#endregion

		#region Attributes

		private LVSvcSettings settings;
		private bool scadaView;

		#endregion

		#region Properties

		public bool ScadaView
		{
			set
			{
				this.scadaView = value;
				SelectImageFromSvcType();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Runs after every document load, so each picture set by SelectImageFromSvcType is
		/// prepared and translated afresh.
		/// </summary>
		protected override void OnWebBrowserDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) 
		{
			SvgTranslate.PrepareVisioSVG(this.WebBrowser);
			SvgTranslate.Translate(this.WebBrowser, LVLanguage.GetLanguage(), ((LVSvcSettings)settings).GetACNetwork());
		}

		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVThreadSafe.SetText(this, Strings.FormConnections);
			// Reloading the picture makes the document-completed handler translate it again into
			// the new language.
			SelectImageFromSvcType();
			base.OnTranslate(paramSender, paramEvent);
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// When the user closes it, the form is hidden instead of closed, so it can be shown again with its settings
			// subscriptions kept.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}

		private void OnSettingsChanged(Object obj,SettingEventArgs args)
		{
			string name = args.Setting.Name;
			// Only these two settings affect the picture; other names are ignored.
			if (name == "SvcType" || name == "CtrlModeSVC")
			{
				SelectImageFromSvcType();
			}
		}

		private void SelectImageFromSvcType()
		{
			// Stops a load that is still in progress; a browser that is idle or finished is left
			// alone.
			if (this.WebBrowser.ReadyState != WebBrowserReadyState.Uninitialized && this.WebBrowser.ReadyState != WebBrowserReadyState.Complete)
			{
				this.WebBrowser.Stop();
			}
			// Only a StaticVarCompensator gets a picture; for any other type, or an unmatched
			// control mode, the browser keeps its current document. Example: AutomaticVoltage with
			// scadaView true loads SVC_Voltage_Scada_Facade, and with false loads
			// SVC_Voltage_Facade. Manual ignores scadaView.
			if((BraviBexSvc.FunctionType)settings["SvcType"].Value == BraviBexSvc.FunctionType.StaticVarCompensator)
			{
				if((BraviBexSvc.CtrlModeSVC)settings["CtrlModeSVC"].Value == BraviBexSvc.CtrlModeSVC.Manual)
				{
					this.WebBrowser.SetDocument(Images.SVC_Manual_Facade);
				}
				else if((BraviBexSvc.CtrlModeSVC)settings["CtrlModeSVC"].Value == BraviBexSvc.CtrlModeSVC.AutomaticVoltage)
				{
					if(scadaView)
					{
						this.WebBrowser.SetDocument(Images.SVC_Voltage_Scada_Facade);
					}
					else
					{
						this.WebBrowser.SetDocument(Images.SVC_Voltage_Facade);
					}
				}
				else if((BraviBexSvc.CtrlModeSVC)settings["CtrlModeSVC"].Value == BraviBexSvc.CtrlModeSVC.AutomaticReactivePower)
				{
					if(scadaView)
					{
						this.WebBrowser.SetDocument(Images.SVC_Reactive_Power_Scada_Facade);
					}
					else
					{
						this.WebBrowser.SetDocument(Images.SVC_Reactive_Power_Facade);
					}
				}
			}
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are disposed only on an explicit Dispose call, not from the
			// finalizer path.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LVSvcConnectionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 340);
			this.Name = "LVSvcConnectionsForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "LVSvcConnectionsForm";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
