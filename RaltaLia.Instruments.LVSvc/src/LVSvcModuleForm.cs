/*
 * Hosts the static VAR compensator's settings panel and graphic panel in a dock panel, and shows
 * the bound module's serial number and connection state in the status bar. The constructor creates
 * the components, the settings and the graphic panel; the Load event then runs Initialize, which
 * shows both panels. SetModule9063Index binds the form to a module controller and subscribes to
 * its SVC status event; OnTransferSvc moves each frame onto the UI thread and hands on only frames
 * for this module's index. Closing stops the refresh timer, unsubscribes and sets StartStop to
 * Stopped. Menu clicks and toolbar buttons both go through ProcessCommand.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using OpcUtil.LVDacEms;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using Translation = RaltaLia.Instruments.LVSvc.Resources.Translation;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVSvc
{
	/// <summary>
	/// Main form of the static VAR compensator: the settings panel on the right, the graphic
	/// panel (knob, TSC buttons and LEDs, Start/Stop, firing angle meter) as the document.
	/// </summary>
	public class LVSvcModuleForm : OpcInstrumentModuleForm, ITranslatableContainer
	{
		protected LVSvcSettingsPanel settingsPanel;
		protected LVSvcGraphicPanel svcGraphic;
		protected LVSvcConnectionsForm connectionsForm;

		private LVSvcSettings settings;

		/// <summary>
		/// Index of the bound module; OnTransferSvc compares it with data[3] to drop frames that
		/// belong to other modules.
		/// </summary>
		private int module9063Index;
		/// <summary>
		/// Null until SetModule9063Index runs; OnClosing unsubscribes and stops the SVC only once
		/// this is set.
		/// </summary>
		private IEmsDaiController moduleEms;
		/// <summary>
		/// SetConnectionState updates the state only when its serial number equals this one.
		/// </summary>
		private string serialNumber = "";
		private BraviBexGlobal.ConnectionState connectionState;
		private int svcLastError;

		/// <summary>
		/// The last size and location seen in the Normal window state, so a maximized or minimized
		/// window does not overwrite them.
		/// </summary>
		private Size windowSize;
		private Point position;

		private System.Windows.Forms.Timer refreshTimer;

		private System.ComponentModel.IContainer components;
		private LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem fileCloseMenu;
		private System.Windows.Forms.MenuItem viewMenu;
		private System.Windows.Forms.MenuItem settingsMenu;
		private System.Windows.Forms.MenuItem connectionsMenu;
		private System.Windows.Forms.MenuItem defaultSettingsMenu;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem contentsMenu;
		private LVLanguagePropertyProvider languageProvider;
		private LVIdPropertyProvider idProvider;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectState;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;

		/// <summary>
		/// Used with Invoke so that connection state is read and written only on the UI thread.
		/// </summary>
		public delegate void SetConnectionStateThreadSafe(string sn, BraviBexGlobal.ConnectionState state);
		public delegate BraviBexGlobal.ConnectionState GetConnectionStateThreadSafe();

		// Init
		protected override void Initialize()
		{
			this.settingsPanel = new LVSvcSettingsPanel();
			this.languageProvider.SetTranslationID(this.settingsPanel, "LKEY_126");
			settingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
			// The grid binds to the settings object, which the constructor creates before Load
			// runs this method.
			this.settingsPanel.InitGrid(this.settings);
			this.settingsPanel.Show(this.dockPanel, DockState.DockRight);

			// Sets the width of the right dock area, where the settings panel was just docked.
			this.dockPanel.DockRightPortion = 380;

			svcGraphic.DockAreas = DockAreas.Document;
			this.svcGraphic.Show(this.dockPanel, DockState.Document);
			this.svcGraphic.Activate();

			// Seeds the saved bounds, because OnResize and OnMove update them only after a later
			// change.
			this.windowSize = this.Size;
			this.position = this.Location;
		}

		public LVSvcModuleForm(IntPtr hParent)
		{
			// Converts 11 pixels to points at the screen DPI: at 96 DPI, 11 * 72 / 96 = 8.25 pt;
			// at 120 DPI it gives 6.6 pt.
			this.Font = new Font(this.Font.Name, 11 * 72 / this.CreateGraphics().DpiX, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);

			InitializeComponent();

			// The settings and the graphic panel must exist before Load runs Initialize.
			this.settings = new LVSvcSettings(this);
			this.svcGraphic = new LVSvcGraphicPanel(this);

			// Registers this form's language provider in the shared table so that language changes
			// can find it.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			this.mainMenu.EnableItemEvents();
			base.Initialize();

			// Makes hParent the owner window; reading Handle creates the window handle here.
			// releaseParent sets the owner back to zero.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

			// Refresh and Continuous Refresh read the SVC status; the timer repeats the read.
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			// Ticks every 500 ms, but only while View.ContinuousRefresh has enabled the timer.
			this.refreshTimer.Interval = 500;
			this.refreshTimer.Tick += new EventHandler(OnRefreshTimer);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new LVModuleMenu();
			this.idProvider = new LVIdPropertyProvider(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.fileCloseMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.settingsMenu = new System.Windows.Forms.MenuItem();
			this.connectionsMenu = new System.Windows.Forms.MenuItem();
			this.defaultSettingsMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.contentsMenu = new System.Windows.Forms.MenuItem();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelConnectState = new System.Windows.Forms.ToolStripStatusLabel();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileMenu,
				this.viewMenu,
				this.helpMenu});
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVDacEmsSvc0.chm";
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileCloseMenu});
			this.fileMenu.Text = "&File";
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 0;
			this.fileCloseMenu.Text = "&Close";
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.settingsMenu,
				this.connectionsMenu,
				this.defaultSettingsMenu});
			this.viewMenu.Text = "&View";
			this.settingsMenu.Checked = true;
			this.idProvider.SetId(this.settingsMenu, "View.Settings");
			this.settingsMenu.Index = 0;
			this.settingsMenu.Text = "&Settings";
			this.idProvider.SetId(this.connectionsMenu, "View.Connections");
			this.connectionsMenu.Index = 1;
			this.connectionsMenu.Text = "Connections";
			this.languageProvider.SetTranslationID(this.connectionsMenu, "ShowConnections");
			this.idProvider.SetId(this.defaultSettingsMenu, "View.DefaultSettings");
			this.defaultSettingsMenu.Index = 2;
			this.defaultSettingsMenu.Text = "Default Settings";
			this.languageProvider.SetTranslationID(this.defaultSettingsMenu, "MenuDefaultSettings");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.contentsMenu});
			this.helpMenu.Text = "&Help";
			this.idProvider.SetId(this.contentsMenu, "Help.Contents");
			this.contentsMenu.Index = 0;
			this.contentsMenu.Text = "&Contents and Index...";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabelSerialNumber,
				this.toolStripStatusLabelConnectState});
			this.statusStrip.Location = new System.Drawing.Point(0, 542);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(1024, 22);
			this.statusStrip.TabIndex = 3;
			this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
			this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel.Location = new System.Drawing.Point(0, 0);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(1024, 542);
			this.dockPanel.TabIndex = 4;
			// 
			// LVSvcModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 564);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = Properties.Resources.LVSvc;
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(16, 415);
			this.Name = "LVSvcModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = true;
			this.Text = "Static Var Compensation";
			this.languageProvider.SetTranslationID(this, "TitleStaticVarCompensation");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Move += new System.EventHandler(this.OnMove);
			this.Resize += new System.EventHandler(this.OnResize);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Properties

		public LVSvcSettings SettingsSvc
		{
			get { return settings; }
		}

		public LVSvcGraphicPanel SvcGraphicPanel
		{
			get { return svcGraphic; }
		}

		/// <summary>
		/// The connections diagram, made on first use: it reads the settings of the running app.
		/// </summary>
		public LVSvcConnectionsForm ConnectionsForm
		{
			get
			{
				// Created on first access and reused on every later access.
				if (this.connectionsForm == null)
					this.connectionsForm = new LVSvcConnectionsForm();
				return this.connectionsForm;
			}
		}

		public Size WindowSize
		{
			get { return this.windowSize; }
		}

		public Point Position
		{
			get { return this.position; }
		}

		public double DockRightPortion
		{
			get { return this.dockPanel.DockRightPortion; }
			set { this.dockPanel.DockRightPortion = value; }
		}

		public int Splitter
		{
			get { return this.settingsPanel.Splitter; }
			set { this.settingsPanel.Splitter = value; }
		}

		#endregion

		#region Methods

		private void OnLoad(object sender, System.EventArgs e)
		{
			this.Initialize();
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
				this.windowSize = this.Size;
		}

		private void OnMove(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
				this.position = this.Location;
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The SVC stops with its window; the module sends no more status here.
			this.refreshTimer.Stop();
			// The event handler is removed before StartStop is set, so no status frame arrives
			// during the stop.
			if (this.moduleEms != null)
			{
				this.moduleEms.TransferSvcEvent -= new BraviBexGlobal.TransferSvcHandler(OnTransferSvc);
				settings["StartStop"].Value = StartStopStatus.Stopped;
			}
		}

		public override void OnTranslate(object sender, System.EventArgs e)
		{
			base.OnTranslate(sender, e);
			this.TranslateStatusBar();
			this.settings.UpdateHelp();
			LVThreadSafe.SetText(this, Translation.Strings.TitleStaticVarCompensation);
		}

		public void TranslateStatusBar()
		{
			this.toolStripStatusLabelSerialNumber.Text = Translation.Strings.SerialNumberPrefix + this.serialNumber;
			// Any state other than Connected is shown in red as unconnected.
			if (this.connectionState == BraviBexGlobal.ConnectionState.Connected)
			{
				this.toolStripStatusLabelConnectState.Text = Translation.Strings.StateConnected;
				this.toolStripStatusLabelConnectState.ForeColor = System.Drawing.Color.Black;
			}
			else
			{
				this.toolStripStatusLabelConnectState.Text = Translation.Strings.StateUnconnected;
				this.toolStripStatusLabelConnectState.ForeColor = System.Drawing.Color.Red;
			}
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public void releaseParent()
		{
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
		}

		public void SetModule9063Index(int index, IEmsDaiController controller)
		{
			this.module9063Index = index;
			this.moduleEms = controller;
			// The status bar shows Connected as soon as the controller is bound, without waiting
			// for a status frame.
			this.serialNumber = controller.GetModuleSerialNumber();
			this.settingsPanel.SetSerialNumber(this.serialNumber);
			this.connectionState = BraviBexGlobal.ConnectionState.Connected;
			this.TranslateStatusBar();

			// The settings get the index and controller before the event subscription, so they are
			// in place by the time status frames arrive.
			settings.SetModule9063Index(this.module9063Index, controller);
			// The module sends the SVC status on its own thread.
			controller.TransferSvcEvent += new BraviBexGlobal.TransferSvcHandler(OnTransferSvc);
		}

		/// <summary>
		/// The SVC status of the module: [0] the fault code, [1] TSC1, [2] TSC2, [3] the module.
		/// </summary>
		private void OnTransferSvc(float[] data)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the call and returns at once, so the module's thread does not
				// wait; the same frame then re-enters this method on the UI thread.
				this.BeginInvoke(new BraviBexGlobal.TransferSvcHandler(OnTransferSvc), new object[] { data });
				return;
			}
			// A queued call can run after the form has been disposed. The float in data[3] is
			// truncated to an int, so 2.0 matches index 2.
			if (!this.IsDisposed && (int)data[3] == this.module9063Index)
				this.svcGraphic.SetMeterData(data);
		}

		private void OnRefreshTimer(object sender, EventArgs e)
		{
			// Sends the same command as View.Refresh.
			settings.WriteSetting("Refresh");
		}

		public void OnMeterToolbarButton(string id)
		{
			this.ProcessCommand(id);
		}

		public void AvailablePackages(int[] packages9063, int packages8960)
		{
			settings.SetPackages(packages9063);
		}

		public void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			settings.SetACNetwork(network);
			settings.UpdateHelp();
		}

		public void SetInputRange(int[] inputRange, int index)
		{
			settings.SetInputRange(inputRange, index);
		}

		public void StopSvc()
		{
			settings["StartStop"].Value = StartStopStatus.Stopped;
		}

		/// <summary>
		/// The module is back: it gets all the settings again.
		/// </summary>
		public void ReconnectSvc()
		{
			settings.WriteAllSettings();
		}

		public void RaiseError(BraviBexGlobal.ErrorType error)
		{
			// Keeps only the most recent error, as its integer value, for GetSvcLastError.
			this.svcLastError = (int)error;
		}

		public int GetSvcLastError()
		{
			return this.svcLastError;
		}

		public override void UpdateFromOpc(IDataInstrument data)
		{
			// Copies the knob positions as floats and maps the switch to Started or Stopped in the
			// settings.
			DataInstSvc d = (DataInstSvc)data;
			settings["FiringAngle"].Value = (float)d.FiringAngleKnob.Value;
			settings["SVCReference"].Value = (float)d.CommandKnob.Value;
			settings["StartStop"].Value = d.StartStopSwitch.Value ? StartStopStatus.Started : StartStopStatus.Stopped;
		}

		public void SetConnectionState(string sn, BraviBexGlobal.ConnectionState state)
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks until the UI thread has run the call. States that name a different
				// serial number are ignored.
				this.Invoke(new SetConnectionStateThreadSafe(SetConnectionState), new object[] { sn, state });
				return;
			}
			if (this.serialNumber == sn)
			{
				this.connectionState = state;
				this.TranslateStatusBar();
			}
		}

		public BraviBexGlobal.ConnectionState GetConnectionState()
		{
			if (this.InvokeRequired)
			{
				// Runs the getter on the UI thread and returns its boxed result, cast back to the
				// enum.
				return (BraviBexGlobal.ConnectionState)this.Invoke(new GetConnectionStateThreadSafe(GetConnectionState), new object[] { });
			}
			return this.connectionState;
		}

		public void EnableApp(bool value)
		{
			this.Enabled = value;
		}

		public void GetSettings(ref LVSvcSerializable serializedInstrument)
		{
			// The caller's reference is replaced with a newly serialized object.
			serializedInstrument = (LVSvcSerializable)new LVSvcHelper().Serialize();
		}

		public void SetSettings(LVSvcSerializable serializedInstrument, string daiVersion)
		{
			new LVSvcHelper().Deserialize(serializedInstrument, daiVersion);
		}

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			this.ProcessCommand(((LVModuleMenuEventArgs)e).Id);
		}

		protected override void OnMenuPopUp(object sender, System.EventArgs e)
		{
			// Keeps the Settings check mark in step with the panel's visibility each time the View
			// menu opens; View.Settings toggles based on that mark.
			if (((LVModuleMenuEventArgs)e).Id == "View")
				settingsMenu.Checked = !settingsPanel.IsHidden;
		}

		private void ProcessCommand(string id)
		{
			switch (id)
			{
				case "File.Close":
					this.Close();
					break;
				case "View.Settings":
					// A checked item means the panel is visible, so this command hides it; an
					// unchecked item shows it.
					if (this.settingsMenu.Checked)
						this.settingsPanel.Hide();
					else
						this.settingsPanel.Show();
					break;
				case "View.Connections":
					this.ConnectionsForm.Show();
					break;
				case "View.DefaultSettings":
					settings.SetSettingsAsDefault();
					break;
				case "View.Refresh":
					settings.WriteSetting("Refresh");
					break;
				case "View.ContinuousRefresh":
					// The timer follows the continuous refresh button: it runs while the button is
					// checked and stops when it is not.
					this.refreshTimer.Enabled = this.svcGraphic.ContRefreshButton.Checked;
					break;
				case "Help.Contents":
					// Picks the help file for the current UI culture, starting from the help
					// namespace set at construction.
					Help.ShowHelp(this, LVLanguage.GetHelpFileName(this.mHelpProvider.HelpNamespace, Thread.CurrentThread.CurrentUICulture.Name));
					break;
				default:
					// Unknown ids are only traced and do nothing else.
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		#endregion
	}
}
