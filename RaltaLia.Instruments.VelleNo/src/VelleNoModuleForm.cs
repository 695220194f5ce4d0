/*
 * Hosts the metering window of a 9063 module. It owns the VelleNoEmsGraphicPanel inside a dock
 * panel, the acquisition, layout and meter-settings dialogs, and a print document. The host
 * attaches an IEmsDaiController through SetModule9063Index. A refresh calls the module's
 * StartInstrument to start an acquisition; the controller's TransferMeteringEvent arrives on
 * another thread, and OnTransferMetering posts the samples to UpdateMeters. UpdateMeters feeds the
 * panel and, in continuous mode, starts the next acquisition. Menu commands reach ProcessCommand
 * by string id. The form also answers the host's table queries, listing the meters in tag order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// Main form of the metering instrument: the 18 meters, the dialogs that set them up, and the
	/// single or continuous refresh of their readings from the 9063.
	/// </summary>
	public class VelleNoModuleForm : InstrumentModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Targets of the Help menu's home page and technical support commands.
		/// </summary>
		private const string HomePage = "http://www.raltalia.com";
		private const string TechSupportAddress = "support@raltalia.com";

		private VelleNoEmsGraphicPanel meteringGraphicPanel;
		private VelleNoEmsAcqSettingsForm acqSettingsForm;
		private VelleNoLayoutForm meteringLayoutForm;
		private VelleNoMeterSettingsForm meterSettingsForm;
		private PrintDocument printDocument;

		/// <summary>
		/// Null until SetModule9063Index runs; InitializeAcq in the module returns early while it
		/// is null.
		/// </summary>
		private IEmsDaiController controller;
		private int module9063Index;
		/// <summary>
		/// While true, each completed transfer starts the next acquisition. It is cleared by the
		/// menu toggle, by ShowError and by closing the form.
		/// </summary>
		private bool continuousRefresh;

		private System.ComponentModel.IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		private LVIdPropertyProvider idProvider;
		private LVModuleMenu mainMenu;
		private MenuItem fileMenu;
		private MenuItem filePrintMenu;
		private MenuItem filePrintPreviewMenu;
		private MenuItem filePrintSetupMenu;
		private MenuItem fileSeparatorMenu;
		private MenuItem fileCloseMenu;
		private MenuItem optionsMenu;
		private MenuItem optionsAcqSettingsMenu;
		private MenuItem optionsLayoutMenu;
		private MenuItem optionsMeterSettingsMenu;
		private MenuItem optionsSeparatorMenu;
		private MenuItem optionsSingleRefreshMenu;
		private MenuItem optionsContinuousRefreshMenu;
		private MenuItem helpMenu;
		private MenuItem helpContentsMenu;
		private MenuItem helpTechSupportMenu;
		private MenuItem helpHomePageMenu;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel acqStatusLabel;
		private DockPanel dockPanel;

		public VelleNoModuleForm(IntPtr hParent)
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			this.mainMenu.EnableItemEvents();
			// base.Initialize calls the inherited version directly. The override below, which
			// docks the panel, does not run here; it runs from OnLoad, after meteringGraphicPanel
			// has been created.
			base.Initialize();

			// The host window owns this form until releaseParent.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

			// The dialogs are created once and reused for the life of the form; Dispose releases
			// them.
			this.meteringGraphicPanel = new VelleNoEmsGraphicPanel();
			this.acqSettingsForm = new VelleNoEmsAcqSettingsForm();
			this.meteringLayoutForm = new VelleNoLayoutForm();
			this.meterSettingsForm = new VelleNoMeterSettingsForm();
			// These two dialogs end by hiding themselves, after which Mono leaves this form and the
			// panel disabled.
			this.acqSettingsForm.VisibleChanged += new EventHandler(this.OnDialogVisibleChanged);
			this.meteringLayoutForm.VisibleChanged += new EventHandler(this.OnDialogVisibleChanged);

			// One document is shared by print, preview and page setup, so the page settings chosen
			// in setup carry over to printing.
			this.printDocument = new PrintDocument();
			this.printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
		}

		#region Members called by the proxy, the module and the panels

		public VelleNoGraphicPanel MeteringGraphicPanel
		{
			get { return this.meteringGraphicPanel; }
		}

		public VelleNoAcqSettingsForm AcqSettingsForm
		{
			get { return this.acqSettingsForm; }
		}

		public VelleNoLayoutForm MeteringLayoutForm
		{
			get { return this.meteringLayoutForm; }
		}

		public VelleNoMeterSettingsForm MeterSettingsForm
		{
			get { return this.meterSettingsForm; }
		}

		/// <summary>
		/// The 9063 the meters read, null until the host joins it (SetModule9063Index).
		/// </summary>
		public IEmsDaiController Controller
		{
			get { return this.controller; }
		}

		public void SetModule9063Index(int index, IEmsDaiController controller)
		{
			// Every call adds a subscription to the transfer event; OnClosed removes one. The
			// controller must be non-null, since it is used at once.
			this.module9063Index = index;
			this.controller = controller;
			this.controller.TransferMeteringEvent += new BraviBexGlobal.TransferMeteringHandler(this.OnTransferMetering);
			// The index is passed on to the panel and the acquisition dialog, which keep their own
			// copies.
			this.meteringGraphicPanel.SetModule9063Index(index);
			this.acqSettingsForm.SetModule9063Index(index);
		}

		public void releaseParent()
		{
			// Clears the owner that the constructor set to the host window.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
		}

		/// <summary>
		/// The data table lists each meter, in tag order, as "name description (unit)".
		/// </summary>
		public override void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			// Reports the application's runtime class name, not this form's.
			instrument = VelleNo.GetApp().GetType().Name;
			instrumentName = Strings.Metering;
			setting.Clear();
			// GetMetersByTag places each meter at the index of its tag, so heading i here and
			// value i from GetTableData describe the same meter.
			foreach (Meter meter in this.GetMetersByTag())
				setting.Add(meter.MeterName + " " + meter.Description + " (" + meter.Modes.CurrentUnits.CurrentUnit + ")");
		}

		public override void GetTableData(ref ArrayList data)
		{
			data.Clear();
			// Values are formatted with ToString in the current culture, in the same tag order as
			// the headings.
			foreach (Meter meter in this.GetMetersByTag())
				data.Add(meter.Value.ToString());
		}

		public void AIChanged(int[] types)
		{
			this.meteringGraphicPanel.AIChanged(types);
		}

		/// <summary>
		/// The meters read volts, amperes, watts and hertz in every system of units.
		/// </summary>
		public void UnitsChanged(int unitsType)
		{
		}

		/// <summary>
		/// The network sets the fundamental frequency of the acquisition.
		/// </summary>
		public void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			// Network kinds not listed in the switch leave the frequency as it was, and the status
			// bar is refreshed either way. The value is read by InitializeAcq at the next
			// acquisition; for example, Net230_50 makes the next acquisition use 50 Hz.
			LVSetting frequency = ((VelleNoSettings)VelleNo.GetApp().Module.Settings)[VelleNoSettings.Setting.FundamentalFrequency];
			switch (network)
			{
				case BraviBexGlobal.ACNetwork.Net120_60:
				case BraviBexGlobal.ACNetwork.Net220_60:
					frequency.Value = 60f;
					break;
				case BraviBexGlobal.ACNetwork.Net220_50:
				case BraviBexGlobal.ACNetwork.Net230_50:
				case BraviBexGlobal.ACNetwork.Net240_50:
					frequency.Value = 50f;
					break;
			}
			this.UpdateStatusBar();
		}

		/// <summary>
		/// Shows the sampling window and the fundamental frequency.
		/// </summary>
		public void UpdateStatusBar()
		{
			// Returns early while no application object exists, because the settings come from it.
			if (VelleNo.GetApp() == null)
				return;
			VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
			// The sampling-window enum value is used as an index into the acquisition dialog's
			// combo box, so the item order must follow the enum values. For example, a window
			// value of 2 shows the third item, and a frequency of 60 shows as 60.00 followed by
			// the Hz string.
			int window = (int)(BraviBexGlobal.SamplingWindow)settings[VelleNoSettings.Setting.SamplingWindow].Value;
			this.acqStatusLabel.Text = Strings.SamplingWindow + ": " + this.acqSettingsForm.SamplingWindowComboBox.Items[window] + "   " +
				((float)settings[VelleNoSettings.Setting.FundamentalFrequency].Value).ToString("F2") + " " + Strings.AcqSettingHz;
		}

		/// <summary>
		/// Opens the settings of the meter at position (X column, Y row).
		/// </summary>
		public void ShowMeterSettingsForm(Point position)
		{
			// Expects a meter in that cell, since SetMeter reads its type at once.
			Meter meter = (Meter)this.meteringGraphicPanel.TableLayout.GetControlFromPosition(position.X, position.Y);
			this.meterSettingsForm.SetMeter(meter, this.meteringGraphicPanel);
			// Modal; the meter is redrawn by the dialog's close handler, not here.
			this.meterSettingsForm.ShowDialog(this);
		}

		/// <summary>
		/// Tells the user why the 9063 refused the acquisition (SetStartMeteringAcq), and stops a
		/// continuous refresh.
		/// </summary>
		public void ShowError(BraviBexGlobal.ErrorType error)
		{
			// NO_ERROR returns before the refresh flag is touched, so a running continuous refresh
			// goes on.
			if (error == BraviBexGlobal.ErrorType.NO_ERROR)
				return;
			// Any other error stops continuous refresh. A code with no text in GetErrorText stops
			// it without showing a message.
			this.SetContinuousRefresh(false);
			string text = GetErrorText(error);
			if (text != null)
				MessageBox.Show(this, text, Strings.Metering, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public void Translate(string language)
		{
			LVLanguage.SetLanguage(language);
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);
			// The status bar text is built from translated strings rather than through a
			// translation ID, so it is rebuilt here.
			LVThreadSafe.SetPropertyFromResKey(this, typeof(Strings), "Metering", "Text");
			this.UpdateStatusBar();
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		#endregion

		#region Refresh

		private void StartRefresh(bool continuous)
		{
			// The flag is set before the acquisition starts, so the first transfer already knows
			// whether to start another.
			this.SetContinuousRefresh(continuous);
			// The module's StartInstrument does not use the type; it only calls InitializeAcq,
			// which reads the current meters and settings.
			VelleNo.GetApp().Module.StartInstrument(typeof(VelleNo));
		}

		private void SetContinuousRefresh(bool continuous)
		{
			this.continuousRefresh = continuous;
			this.optionsContinuousRefreshMenu.Checked = continuous;
		}

		/// <summary>
		/// Comes on the 9063 thread; the meters are updated on the form's.
		/// </summary>
		private void OnTransferMetering(float[] data)
		{
			// BeginInvoke needs a live window handle, so transfers that arrive before the handle
			// exists or after disposal are dropped. The array is passed as the delegate's single
			// argument.
			if (this.IsHandleCreated && !this.IsDisposed)
				this.BeginInvoke(new BraviBexGlobal.TransferMeteringHandler(this.UpdateMeters), new object[] { data });
		}

		private void UpdateMeters(float[] data)
		{
			if (VelleNo.GetApp() == null)
				return;
			// The sample time of the module's clock, which differs from the nominal one of the settings.
			double sampleTime = 1.0 / this.controller.GetSampleFrequency((int)BraviBexGlobal.InstrumentEnum.METER_ID);
			this.meteringGraphicPanel.UpdateData(new VelleNoEmsAcqData(data, VelleNoSettings.NbSamplePerInput, sampleTime));
			// Continuous mode chains acquisitions with no timer: each completed transfer starts
			// the next, until the flag is cleared.
			if (this.continuousRefresh)
				VelleNo.GetApp().Module.StartInstrument(typeof(VelleNo));
		}

		private static string GetErrorText(BraviBexGlobal.ErrorType error)
		{
			// Maps refusal codes to translated messages, and some codes share one message, as
			// CHOPPER_AI1 and CHOPPER_AI2 do. Any other code, including NO_ERROR, gives null.
			switch (error)
			{
				case BraviBexGlobal.ErrorType.METERING_TOO_MANY_INPUTS: return Strings.ErrorTooManyInputs;
				case BraviBexGlobal.ErrorType.CHOPPER_AI1: return Strings.ErrorChopperAI1AI2AI3;
				case BraviBexGlobal.ErrorType.CHOPPER_AI2: return Strings.ErrorChopperAI1AI2AI3;
				case BraviBexGlobal.ErrorType.CHOPPER_E4: return Strings.ErrorChopperE4;
				case BraviBexGlobal.ErrorType.CHOPPER_I4: return Strings.ErrorChopperI4;
				case BraviBexGlobal.ErrorType.CHOPPER_REFINPUT_AI1: return Strings.ErrorRefInputAI1;
				case BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_AI2: return Strings.ErrorFeedbackAI2;
				case BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4: return Strings.ErrorFeedbackE4;
				case BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_I4: return Strings.ErrorFeedbackI4;
				case BraviBexGlobal.ErrorType.CHOPPER_FEEDBACK_E4I4: return Strings.ErrorFeedbackE4I4;
				case BraviBexGlobal.ErrorType.PMSM_AI1: return Strings.ErrorPmsmAI1;
				case BraviBexGlobal.ErrorType.PMSM_AI2: return Strings.ErrorPmsmAI2;
				case BraviBexGlobal.ErrorType.PMSM_AI3: return Strings.ErrorPmsmAI3;
				case BraviBexGlobal.ErrorType.PMSM_AI4: return Strings.ErrorPmsmAI4;
				case BraviBexGlobal.ErrorType.PMSM_E4: return Strings.ErrorPmsmE4;
				case BraviBexGlobal.ErrorType.PMSM_I3: return Strings.ErrorPmsmI3;
				case BraviBexGlobal.ErrorType.PMSM_I4: return Strings.ErrorPmsmI4;
				case BraviBexGlobal.ErrorType.THYRISTOR_AI1: return Strings.ErrorThyristorAI1;
				case BraviBexGlobal.ErrorType.THYRISTOR_AI2: return Strings.ErrorThyristorAI2;
				case BraviBexGlobal.ErrorType.THYRISTOR_E3: return Strings.ErrorThyristorE3;
				case BraviBexGlobal.ErrorType.THYRISTOR_E4: return Strings.ErrorThyristorE4;
				case BraviBexGlobal.ErrorType.THYRISTOR_I4: return Strings.ErrorThyristorI4;
				case BraviBexGlobal.ErrorType.THYRISTOR_E3I4: return Strings.ErrorThyristorE3I4;
				case BraviBexGlobal.ErrorType.SVC_E3: return Strings.ErrorSvcE3;
				case BraviBexGlobal.ErrorType.SVC_E4: return Strings.ErrorSvcE4;
				case BraviBexGlobal.ErrorType.SVC_I3: return Strings.ErrorSvcI3;
				case BraviBexGlobal.ErrorType.SVC_I4: return Strings.ErrorSvcI4;
				case BraviBexGlobal.ErrorType.PWMRECT_E1: return Strings.ErrorPWMRectE1;
				case BraviBexGlobal.ErrorType.PWMRECT_E2: return Strings.ErrorPWMRectE2;
				case BraviBexGlobal.ErrorType.PWMRECT_E3: return Strings.ErrorPWMRectE3;
				case BraviBexGlobal.ErrorType.PWMRECT_E4: return Strings.ErrorPWMRectE4;
				case BraviBexGlobal.ErrorType.PWMRECT_I1: return Strings.ErrorPWMRectI1;
				case BraviBexGlobal.ErrorType.PWMRECT_I2: return Strings.ErrorPWMRectI2;
				case BraviBexGlobal.ErrorType.PWMRECT_I3: return Strings.ErrorPWMRectI3;
				case BraviBexGlobal.ErrorType.PWMRECT_I4: return Strings.ErrorPWMRectI4;
				case BraviBexGlobal.ErrorType.STATCOM_E1: return Strings.ErrorStatComE1;
				case BraviBexGlobal.ErrorType.STATCOM_E2: return Strings.ErrorStatComE2;
				case BraviBexGlobal.ErrorType.STATCOM_E3: return Strings.ErrorStatComE3;
				case BraviBexGlobal.ErrorType.STATCOM_E4: return Strings.ErrorStatComE4;
				case BraviBexGlobal.ErrorType.STATCOM_I1: return Strings.ErrorStatComI1;
				case BraviBexGlobal.ErrorType.STATCOM_I2: return Strings.ErrorStatComI2;
				case BraviBexGlobal.ErrorType.STATCOM_I3: return Strings.ErrorStatComI3;
				case BraviBexGlobal.ErrorType.STATCOM_I4: return Strings.ErrorStatComI4;
				case BraviBexGlobal.ErrorType.SYNC_E2: return Strings.ErrorSyncE2;
				case BraviBexGlobal.ErrorType.SYNC_E3: return Strings.ErrorSyncE3;
				case BraviBexGlobal.ErrorType.SYNC_E4: return Strings.ErrorSyncE4;
				case BraviBexGlobal.ErrorType.SYNC_I3: return Strings.ErrorSyncI3;
				case BraviBexGlobal.ErrorType.SYNC_I4: return Strings.ErrorSyncI4;
				case BraviBexGlobal.ErrorType.HOME_E2: return Strings.ErrorHomeE2;
				case BraviBexGlobal.ErrorType.HOME_E3: return Strings.ErrorHomeE3;
				case BraviBexGlobal.ErrorType.HOME_E4: return Strings.ErrorHomeE4;
				case BraviBexGlobal.ErrorType.HOME_I2: return Strings.ErrorHomeI2;
				case BraviBexGlobal.ErrorType.HOME_I3: return Strings.ErrorHomeI3;
				case BraviBexGlobal.ErrorType.HOME_I4: return Strings.ErrorHomeI4;
				case BraviBexGlobal.ErrorType.GENERATOR_E1: return Strings.ErrorGeneratorE1;
				case BraviBexGlobal.ErrorType.GENERATOR_E2: return Strings.ErrorGeneratorE2;
				case BraviBexGlobal.ErrorType.GENERATOR_E3: return Strings.ErrorGeneratorE3;
				case BraviBexGlobal.ErrorType.GENERATOR_E4: return Strings.ErrorGeneratorE4;
				case BraviBexGlobal.ErrorType.GENERATOR_I1: return Strings.ErrorGeneratorI1;
				case BraviBexGlobal.ErrorType.GENERATOR_I2: return Strings.ErrorGeneratorI2;
				case BraviBexGlobal.ErrorType.GENERATOR_I3: return Strings.ErrorGeneratorI3;
				case BraviBexGlobal.ErrorType.GENERATOR_I4: return Strings.ErrorGeneratorI4;
				default: return null;
			}
		}

		#endregion

		#region Menus

		/// <summary>
		/// Any exception from a command is shown with the window title as caption, as the Graph
		/// does, so a failing print or dialog does not close the form.
		/// </summary>
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			try
			{
				// The id is the one idProvider assigned to the menu item in InitializeComponent;
				// the cast expects the module menu's event args.
				this.ProcessCommand(((LVModuleMenuEventArgs)e).Id);
			}
			catch (Exception ee)
			{
				MessageBox.Show(this, ee.Message, Strings.Metering);
			}
		}

		private void ProcessCommand(string id)
		{
			switch (id)
			{
				case "File.Print":
					PrintDialog printDialog = new PrintDialog();
					printDialog.Document = this.printDocument;
					// Prints only when the dialog returns OK; the printer chosen there stays with
					// the shared document.
					if (printDialog.ShowDialog(this) == DialogResult.OK)
						this.printDocument.Print();
					break;
				case "File.PrintPreview":
					PrintPreviewDialog preview = new PrintPreviewDialog();
					preview.Document = this.printDocument;
					// The preview is as large as this form and placed 20 pixels from the screen's
					// top-left corner.
					preview.SetBounds(20, 20, this.Width, this.Height);
					preview.ShowDialog(this);
					break;
				case "File.PrintSetup":
					PageSetupDialog pageSetup = new PageSetupDialog();
					pageSetup.Document = this.printDocument;
					pageSetup.ShowDialog(this);
					break;
				case "File.Close":
					this.Close();
					break;
				case "Options.AcqSettings":
					// This dialog and the layout dialog end by hiding; OnDialogVisibleChanged then
					// re-enables this form and the panel.
					this.acqSettingsForm.ShowDialog(this);
					break;
				case "Options.Layout":
					this.meteringLayoutForm.ShowDialog(this);
					break;
				case "Options.MeterSettings":
					// Acts on the meter the panel reports as selected.
					this.ShowMeterSettingsForm(this.meteringGraphicPanel.SelectedMeterPosition);
					break;
				case "Options.SingleRefresh":
					this.StartRefresh(false);
					break;
				case "Options.ContinuousRefresh":
					if (this.continuousRefresh)
						this.SetContinuousRefresh(false);
					else
						this.StartRefresh(true);
					break;
				case "Help.Contents":
					// The help file is chosen by the current UI culture; if it does not exist, a
					// message is shown instead.
					string helpFile = LVLanguage.GetHelpFileName(this.HelpNamespace, Thread.CurrentThread.CurrentUICulture.Name);
					if (File.Exists(helpFile))
						Help.ShowHelp(this, helpFile);
					else
						MessageBox.Show(this, Strings.MsgHelpNotAvailable, Strings.Metering);
					break;
				case "Help.TechSupport":
					VelleNo.GetApp().OpenEmailClient(TechSupportAddress, null, null, Strings.MailTechSupSubject, Strings.MailTechSupBody);
					break;
				case "Help.HomePage":
					VelleNo.GetApp().OpenBrowser(HomePage);
					break;
				default:
					// Unknown ids are only written to the trace output.
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		#endregion

		#region Print

		/// <summary>
		/// One page: the title, then the table of the 18 readings.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			// The font is disposed right after the title is drawn.
			using (Font font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold))
				e.Graphics.DrawString(Strings.Metering, font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top);
			// PrintData receives the top-left corner of the margins and draws the readings with
			// the given Graphics.
			this.meteringGraphicPanel.PrintData(e.Graphics, new Point(e.MarginBounds.Left, e.MarginBounds.Top));
			// The content always fits on a single page.
			e.HasMorePages = false;
		}

		#endregion

		private ArrayList GetMetersByTag()
		{
			// The array is sized by the control count and indexed by tag, so tags must run from 0
			// to count-1 without gaps or repeats. With 18 meters, tags 0 to 17 fill slots 0 to 17;
			// a tag of 18 or more would throw.
			Meter[] meters = new Meter[this.meteringGraphicPanel.TableLayout.Controls.Count];
			foreach (Meter meter in this.meteringGraphicPanel.TableLayout.Controls)
				meters[(int)meter.Tag] = meter;
			return new ArrayList(meters);
		}

		protected override void Initialize()
		{
			// The panel becomes the single document of the dock panel; this runs from OnLoad.
			this.meteringGraphicPanel.DockAreas = DockAreas.Document;
			this.meteringGraphicPanel.Show(this.dockPanel, DockState.Document);
		}

		private void OnDialogVisibleChanged(object sender, EventArgs e)
		{
			// Acts only when a dialog hides; showing a dialog changes nothing here.
			if (!((Form)sender).Visible)
			{
				this.Enabled = true;
				this.meteringGraphicPanel.Enabled = true;
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The panel is docked before the status bar is filled, and the application is told
			// last that the main form has loaded.
			this.Initialize();
			this.UpdateStatusBar();
			VelleNo.GetApp().OnMainFormLoaded();
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// Clearing the flag first means a transfer still queued through BeginInvoke updates
			// the meters but starts no further acquisition.
			this.continuousRefresh = false;
			if (this.controller != null)
				this.controller.TransferMeteringEvent -= new BraviBexGlobal.TransferMeteringHandler(this.OnTransferMetering);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The dialogs and the menu follow the language until they are disposed.
				this.mainMenu.Dispose();
				// The dialogs are not in components, so they are disposed explicitly here.
				this.acqSettingsForm.Dispose();
				this.meteringLayoutForm.Dispose();
				this.meterSettingsForm.Dispose();
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each menu item gets an id through idProvider, which ProcessCommand switches on, and a
		/// translation key. F5 runs a single refresh and F6 toggles continuous refresh. The help
		/// file path is built under the 32-bit Program Files folder.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelleNoModuleForm));
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.idProvider = new LVIdPropertyProvider(this.components);
			this.mainMenu = new LVModuleMenu();
			this.fileMenu = new MenuItem();
			this.filePrintMenu = new MenuItem();
			this.filePrintPreviewMenu = new MenuItem();
			this.filePrintSetupMenu = new MenuItem();
			this.fileSeparatorMenu = new MenuItem();
			this.fileCloseMenu = new MenuItem();
			this.optionsMenu = new MenuItem();
			this.optionsAcqSettingsMenu = new MenuItem();
			this.optionsLayoutMenu = new MenuItem();
			this.optionsMeterSettingsMenu = new MenuItem();
			this.optionsSeparatorMenu = new MenuItem();
			this.optionsSingleRefreshMenu = new MenuItem();
			this.optionsContinuousRefreshMenu = new MenuItem();
			this.helpMenu = new MenuItem();
			this.helpContentsMenu = new MenuItem();
			this.helpTechSupportMenu = new MenuItem();
			this.helpHomePageMenu = new MenuItem();
			this.statusStrip = new StatusStrip();
			this.acqStatusLabel = new ToolStripStatusLabel();
			this.dockPanel = new DockPanel();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new MenuItem[] { this.fileMenu, this.optionsMenu, this.helpMenu });
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new MenuItem[] { this.filePrintMenu, this.filePrintPreviewMenu, this.filePrintSetupMenu, this.fileSeparatorMenu, this.fileCloseMenu });
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "MenuFile");
			this.idProvider.SetId(this.filePrintMenu, "File.Print");
			this.filePrintMenu.Index = 0;
			this.filePrintMenu.Shortcut = Shortcut.CtrlP;
			this.filePrintMenu.Text = "&Print...";
			this.languageProvider.SetTranslationID(this.filePrintMenu, "MenuPrint");
			this.idProvider.SetId(this.filePrintPreviewMenu, "File.PrintPreview");
			this.filePrintPreviewMenu.Index = 1;
			this.filePrintPreviewMenu.Text = "Print Pre&view";
			this.languageProvider.SetTranslationID(this.filePrintPreviewMenu, "MenuPrintPreview");
			this.idProvider.SetId(this.filePrintSetupMenu, "File.PrintSetup");
			this.filePrintSetupMenu.Index = 2;
			this.filePrintSetupMenu.Text = "Print &Setup...";
			this.languageProvider.SetTranslationID(this.filePrintSetupMenu, "MenuPrintSetup");
			this.fileSeparatorMenu.Index = 3;
			this.fileSeparatorMenu.Text = "-";
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 4;
			this.fileCloseMenu.Text = "&Close";
			this.languageProvider.SetTranslationID(this.fileCloseMenu, "MenuClose");
			// 
			// optionsMenu
			// 
			this.optionsMenu.Index = 1;
			this.optionsMenu.MenuItems.AddRange(new MenuItem[] { this.optionsAcqSettingsMenu, this.optionsLayoutMenu, this.optionsMeterSettingsMenu, this.optionsSeparatorMenu, this.optionsSingleRefreshMenu, this.optionsContinuousRefreshMenu });
			this.optionsMenu.Text = "&Options";
			this.languageProvider.SetTranslationID(this.optionsMenu, "MenuOptions");
			this.idProvider.SetId(this.optionsAcqSettingsMenu, "Options.AcqSettings");
			this.optionsAcqSettingsMenu.Index = 0;
			this.optionsAcqSettingsMenu.Text = "&Acquisition Settings...";
			this.languageProvider.SetTranslationID(this.optionsAcqSettingsMenu, "MenuAcqSettings");
			this.idProvider.SetId(this.optionsLayoutMenu, "Options.Layout");
			this.optionsLayoutMenu.Index = 1;
			this.optionsLayoutMenu.Text = "&Layout...";
			this.languageProvider.SetTranslationID(this.optionsLayoutMenu, "MenuLayout");
			this.idProvider.SetId(this.optionsMeterSettingsMenu, "Options.MeterSettings");
			this.optionsMeterSettingsMenu.Index = 2;
			this.optionsMeterSettingsMenu.Text = "&Meter Settings...";
			this.languageProvider.SetTranslationID(this.optionsMeterSettingsMenu, "MenuMeterSettings");
			this.optionsSeparatorMenu.Index = 3;
			this.optionsSeparatorMenu.Text = "-";
			this.idProvider.SetId(this.optionsSingleRefreshMenu, "Options.SingleRefresh");
			this.optionsSingleRefreshMenu.Index = 4;
			this.optionsSingleRefreshMenu.Shortcut = Shortcut.F5;
			this.optionsSingleRefreshMenu.Text = "&Single Refresh";
			this.languageProvider.SetTranslationID(this.optionsSingleRefreshMenu, "MenuSingleRefresh");
			this.idProvider.SetId(this.optionsContinuousRefreshMenu, "Options.ContinuousRefresh");
			this.optionsContinuousRefreshMenu.Index = 5;
			this.optionsContinuousRefreshMenu.Shortcut = Shortcut.F6;
			this.optionsContinuousRefreshMenu.Text = "&Continuous Refresh";
			this.languageProvider.SetTranslationID(this.optionsContinuousRefreshMenu, "MenuContinuousRefresh");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new MenuItem[] { this.helpContentsMenu, this.helpTechSupportMenu, this.helpHomePageMenu });
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "MenuHelp");
			this.idProvider.SetId(this.helpContentsMenu, "Help.Contents");
			this.helpContentsMenu.Index = 0;
			this.helpContentsMenu.Text = "&Contents and Index...";
			this.languageProvider.SetTranslationID(this.helpContentsMenu, "MenuContentsAndIndex");
			this.idProvider.SetId(this.helpTechSupportMenu, "Help.TechSupport");
			this.helpTechSupportMenu.Index = 1;
			this.helpTechSupportMenu.Text = "Contact &Technical Support...";
			this.languageProvider.SetTranslationID(this.helpTechSupportMenu, "MenuContactTechSupport");
			this.idProvider.SetId(this.helpHomePageMenu, "Help.HomePage");
			this.helpHomePageMenu.Index = 2;
			this.helpHomePageMenu.Text = "Home &Page";
			this.languageProvider.SetTranslationID(this.helpHomePageMenu, "MenuRaltaliaHomePage");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] { this.acqStatusLabel });
			this.statusStrip.Name = "statusStrip";
			this.acqStatusLabel.Name = "acqStatusLabel";
			// 
			// dockPanel
			// 
			this.dockPanel.Dock = DockStyle.Fill;
			this.dockPanel.DockBackColor = SystemColors.Control;
			this.dockPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this.dockPanel.Name = "dockPanel";
			// 
			// VelleNoModuleForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(700, 380);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVDacEmsMetering0.chm";
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.Menu = this.mainMenu;
			this.Name = "VelleNoModuleForm";
			this.ShowInTaskbar = true;
			this.Text = "Metering";
			this.languageProvider.SetTranslationID(this, "Metering");
			this.Load += new EventHandler(this.OnLoad);
			this.Closed += new EventHandler(this.OnClosed);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
