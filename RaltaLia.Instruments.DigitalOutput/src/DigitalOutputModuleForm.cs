/*
 * Main window of an instrument that sets the 24 lines of a USB digital I/O board. The constructor
 * finds the board, wraps it in the settings object and subscribes to the Function and Output1 to
 * Output24 settings. Each change then snapshots the settings into dataInstDO and sends it to the
 * OPC server. OPC data flows the other way through UpdateFromOpc, which writes each switch back
 * into its OutputN setting. The constructor must create the graphic panel before the Load event
 * runs Initialize, which docks the panels, and closing the window writes every setting.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using MccDaq_DIO24;
using OpcUtil.LVDacEms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using Translation = RaltaLia.Instruments.DigitalOutputModule.Resources.Translation;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.DigitalOutputModule
{
	/// <summary>
	/// Main window of the Digital Output instrument: the 24 outputs of the USB digital I/O board
	/// (DIO24), switched from the graphic panel or the settings grid.
	/// </summary>
	public class DigitalOutputModuleForm : OpcInstrumentModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Created only in Initialize, so this field and DigitalOutputSettingsPanel are null until
		/// the form has loaded.
		/// </summary>
		protected DigitalOutputModuleSettingsPanel settingsPanel;
		protected DigitalOutputModuleGraphicPanel digitalOutputGraphic;

		private DigitalOutputModuleSettings settings;
		private DIO24 dio24;

		/// <summary>
		/// Empty until the first SetConnectionState, so the status bar shows the serial-number
		/// prefix alone.
		/// </summary>
		private string serialNumber = "";
		/// <summary>
		/// Set only in the constructor, from the board search; nothing afterwards changes it.
		/// </summary>
		private BraviBexGlobal.ConnectionState connectionState;

		/// <summary>
		/// windowSize and position keep the last normal-state bounds and are returned by WindowSize
		/// and Position.
		/// </summary>
		private Size windowSize;
		private Point position;

		/// <summary>
		/// One snapshot object that is reused: GetOpcData receives it and returns the one to send.
		/// </summary>
		private DataInstDigitalOutputModule dataInstDO = new DataInstDigitalOutputModule();

		private System.ComponentModel.IContainer components;
		private LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem fileCloseMenu;
		private System.Windows.Forms.MenuItem viewMenu;
		private System.Windows.Forms.MenuItem settingsMenu;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem contentsMenu;
		private LVLanguagePropertyProvider languageProvider;
		private LVIdPropertyProvider idProvider;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBoardName;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectState;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;

		public delegate void SetConnectionStateThreadSafe(string sn, BraviBexGlobal.ConnectionState state);

		// Init
		protected override void Initialize()
		{
			// Override run from OnLoad. It relies on settings and digitalOutputGraphic, which the
			// constructor has created.
			this.settingsPanel = new DigitalOutputModuleSettingsPanel();
			this.languageProvider.SetTranslationID(this.settingsPanel, "LKEY_126");
			settingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;

			// The grid is filled before the panel is first shown.
			this.settingsPanel.InitGrid(this.settings);
			this.settingsPanel.Show(this.dockPanel, DockState.DockRight);

			// width
			this.dockPanel.DockRightPortion = 380;

			// Document is the only dock area, so the graphic can be neither floated nor docked to
			// a side.
			digitalOutputGraphic.DockAreas = DockAreas.Document;
			this.digitalOutputGraphic.Show(this.dockPanel, DockState.Document);
			this.digitalOutputGraphic.Activate();

			// Starting values for WindowSize and Position, before any later move or resize.
			this.windowSize = this.Size;
			this.position = this.Location;
		}

		// Constructeur
		public DigitalOutputModuleForm(IntPtr hParent)
		{
			// Adapts fonts for window size at 96 dpi (15 inch) display...
			this.Font = new Font(this.Font.Name, 11 * 72 / this.CreateGraphics().DpiX, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);

			// Must run first, because the menu, language provider and dock panel used below are
			// created here.
			InitializeComponent();

			// The board is found and its 24 lines made outputs, all low, once, here: the settings
			// write to it only when it was found.
			this.dio24 = new DIO24();
			// A false result leaves connectionState Disconnected, shown in red on the status bar.
			bool connected = this.dio24.initialiseMccDaq();
			this.connectionState = connected ? BraviBexGlobal.ConnectionState.Connected : BraviBexGlobal.ConnectionState.Disconnected;
			this.settings = new DigitalOutputModuleSettings(this.dio24, connected);

			// Translation
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			this.mainMenu.EnableItemEvents();
			// Calls the base class's Initialize; this class's override runs later, on Load.
			base.Initialize();

			// hParent becomes the owner window; releaseParent undoes it.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

			// The subscriptions come after settings exist. From here on, every change of these 25
			// settings reaches OnSettingsChanged.
			this.settings["Function"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			// i runs from 1 to 24 inclusive, giving keys Output1 to Output24.
			for (int i = 1; i <= 24; i++)
				this.settings["Output" + i].SettingsChanged += new SettingsHandler(OnSettingsChanged);

			// Created here but shown only by Initialize. UnitsChanged also uses it, so it must
			// exist before either runs.
			this.digitalOutputGraphic = new DigitalOutputModuleGraphicPanel();
			// The first status text: the board state is known, but the serial number is still
			// empty.
			this.TranslateStatusBar();
		}

		/// <summary>
		/// components owns the id and language providers that InitializeComponent created with it.
		/// </summary>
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

		/// <summary>
		/// Gives the menu items the ids that ProcessCommand and OnMenuPopUp switch on, and hooks
		/// the Closing, Load, Move and Resize handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalOutputModuleForm));
			this.mainMenu = new LVModuleMenu();
			this.idProvider = new LVIdPropertyProvider(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.fileCloseMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.settingsMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.contentsMenu = new System.Windows.Forms.MenuItem();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelBoardName = new System.Windows.Forms.ToolStripStatusLabel();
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
			// 
			// mHelpProvider
			// 
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVDacEmsDigitalOutput0.chm";
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileCloseMenu});
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_110");
			// 
			// fileCloseMenu
			// 
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 0;
			this.fileCloseMenu.Text = "&Close";
			this.languageProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.settingsMenu});
			this.viewMenu.Text = "&View";
			this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_112");
			// 
			// settingsMenu
			// 
			this.settingsMenu.Checked = true;
			this.idProvider.SetId(this.settingsMenu, "View.Settings");
			this.settingsMenu.Index = 0;
			this.settingsMenu.Text = "&Settings";
			this.languageProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.contentsMenu});
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_114");
			// 
			// contentsMenu
			// 
			this.idProvider.SetId(this.contentsMenu, "Help.Contents");
			this.contentsMenu.Index = 0;
			this.contentsMenu.Text = "&Contents and Index...";
			this.languageProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabelBoardName,
				this.toolStripStatusLabelSerialNumber,
				this.toolStripStatusLabelConnectState});
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.TabIndex = 3;
			// 
			// toolStripStatusLabelBoardName
			// 
			this.toolStripStatusLabelBoardName.Name = "toolStripStatusLabelBoardName";
			// 
			// toolStripStatusLabelSerialNumber
			// 
			this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
			// 
			// toolStripStatusLabelConnectState
			// 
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
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.TabIndex = 4;
			// 
			// DigitalOutputModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(789, 581);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.statusStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "DigitalOutputModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "Digital Output";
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

		// load
		private void OnLoad(object sender, System.EventArgs e)
		{
			this.Initialize();
		}

		// resize
		private void OnResize(object sender, System.EventArgs e)
		{
			// Only the normal-state size is kept, the size to restore to.
			if (WindowState == FormWindowState.Normal)
				this.windowSize = this.Size;
		}

		// move
		private void OnMove(object sender, System.EventArgs e)
		{
			// As with size, only normal-state locations are kept, so a minimized or maximized
			// position never replaces the restore position.
			if (WindowState == FormWindowState.Normal)
				this.position = this.Location;
		}

		/// <summary>
		/// Every change of the function or of an output is sent to the OPC server.
		/// </summary>
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			// When GetApp returns null, the change is dropped, not queued.
			DigitalOutputModule app = DigitalOutputModule.GetApp();

			if (app != null)
			{
				this.dataInstDO = this.settings.GetOpcData(this.dataInstDO);
				// Sends with false, where the last snapshot in EnableApp sends true.
				app.NotifyOpcServer(new OpcServerEventArgs(this.dataInstDO, false));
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

		public void SetACNetwork(BraviBexGlobal.ACNetwork network)
		{
			this.settings.SetACNetwork(network);
		}

		// Translate
		public override void OnTranslate(object sender, System.EventArgs e)
		{
			// The status labels have no translation id, so they are set again here after the base
			// translation.
			base.OnTranslate(sender, e);
			this.TranslateStatusBar();
		}

		public void TranslateStatusBar()
		{
			this.toolStripStatusLabelBoardName.Text = Translation.Strings.BoardName;
			this.toolStripStatusLabelSerialNumber.Text = Translation.Strings.SerialNumberPrefix + this.serialNumber;

			// Only Connected gives black text; any other state shows the unconnected text in red.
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

		public DigitalOutputModuleSettingsPanel DigitalOutputSettingsPanel
		{
			get { return settingsPanel; }
		}

		public DigitalOutputModuleSettings SettingsDigitalOutputModule
		{
			get { return settings; }
		}

		public DigitalOutputModuleGraphicPanel DigitalOutputGraphicPanel
		{
			get { return digitalOutputGraphic; }
		}

		// Portion DockSize
		public double DockRightPortion
		{
			get { return this.dockPanel.DockRightPortion; }
			set { this.dockPanel.DockRightPortion = value; }
		}

		// Lorsque la fenêtre est fermée, on libère le parent préalablement associé
		public void releaseParent()
		{
			// A zero handle removes the owner that the constructor set.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
		}

		public void UnitsChanged(BraviBexGlobal.UnitsEnum units)
		{
			// Settings first, then the graphic panel; the panel must already exist.
			this.settings.UnitsChanged(units);
			this.digitalOutputGraphic.UnitsChanged(units);
		}

		// Mise à jour de la source à partir du serveur OPC
		public override void UpdateFromOpc(IDataInstrument data)
		{
			// The cast throws InvalidCastException if the data is of another instrument type.
			DataInstDigitalOutputModule d = (DataInstDigitalOutputModule)data;
			// Index i of this array is the switch for setting Output(i+1).
			OpcBool[] switches = {
				d.Output1StartSwitch, d.Output2StartSwitch, d.Output3StartSwitch, d.Output4StartSwitch,
				d.Output5StartSwitch, d.Output6StartSwitch, d.Output7StartSwitch, d.Output8StartSwitch,
				d.Output9StartSwitch, d.Output10StartSwitch, d.Output11StartSwitch, d.Output12StartSwitch,
				d.Output13StartSwitch, d.Output14StartSwitch, d.Output15StartSwitch, d.Output16StartSwitch,
				d.Output17StartSwitch, d.Output18StartSwitch, d.Output19StartSwitch, d.Output20StartSwitch,
				d.Output21StartSwitch, d.Output22StartSwitch, d.Output23StartSwitch, d.Output24StartSwitch };

			// Each output is set On or Off from its switch, whether or not it changed.
			for (int i = 0; i < switches.Length; i++)
				this.settings["Output" + (i + 1)].Value = switches[i].Value ? BraviBexDigitalOutputModule.OnOffEnum.On : BraviBexDigitalOutputModule.OnOffEnum.Off;
		}

		/// <summary>
		/// The outputs go to the USB board, not through the 9063: the state shown and returned is
		/// the board's, found when the window was made; the host's report gives the serial number.
		/// </summary>
		public void SetConnectionState(string sn, BraviBexGlobal.ConnectionState state)
		{
			if (this.InvokeRequired)
			{
				// Unlike the proxy's BeginInvoke, Invoke waits until the status bar has been
				// updated.
				this.Invoke(new SetConnectionStateThreadSafe(SetConnectionState), new object[] { sn, state });
				return;
			}

			// The state argument is not used; only the serial number is kept.
			this.serialNumber = sn;
			this.TranslateStatusBar();
		}

		public BraviBexGlobal.ConnectionState GetConnectionState()
		{
			return this.connectionState;
		}

		public void EnableApp(bool value)
		{
			// A disabled form takes no input in any of its controls.
			this.Enabled = value;

			// Disabling the window sends one last snapshot of the outputs to the server.
			if (!value)
			{
				// When GetApp returns null, no snapshot is sent.
				DigitalOutputModule application = DigitalOutputModule.GetApp();

				if (application != null)
				{
					this.dataInstDO = this.settings.GetOpcData(this.dataInstDO);
					application.NotifyOpcServer(new OpcServerEventArgs(this.dataInstDO, true));
				}
			}
		}

		public void GetSettings(ref DigitalOutputModuleSerializable serializedInstrument)
		{
			// A new helper builds a new serializable, and the ref argument is replaced, whatever
			// it held before.
			DigitalOutputModuleHelper settingsHelper = new DigitalOutputModuleHelper();
			serializedInstrument = (DigitalOutputModuleSerializable)settingsHelper.Serialize();
		}

		public void SetSettings(DigitalOutputModuleSerializable serializedInstrument, string daiVersion)
		{
			DigitalOutputModuleHelper settingsHelper = new DigitalOutputModuleHelper();
			settingsHelper.Deserialize(serializedInstrument, daiVersion);
		}

		#region Methods

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			// Assumes the event arguments are LVModuleMenuEventArgs; any other type throws.
			string id = ((LVModuleMenuEventArgs)e).Id;
			this.ProcessCommand(id);
		}

		protected override void OnMenuPopUp(object sender, System.EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs)e).Id;

			// Only the View popup refreshes the check, so the check matches the panel's visibility
			// before ProcessCommand reads it.
			if (id == "View")
			{
				settingsMenu.Checked = !DigitalOutputSettingsPanel.IsHidden;
			}
		}

		/// <summary>
		/// Runs before the window closes, so the settings are written even when the File.Close menu
		/// closes it.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//save settings in registry
			this.settings.WriteAllSettings();
		}

		private void ProcessCommand(string id)
		{
			switch (id)
			{
				case "File.Close":
					this.Close();
					break;

				case "View.Settings":
					// A checked item means the panel is visible, so the click hides it.
					if (!this.settingsMenu.Checked)
						this.settingsPanel.Show();
					else
						this.settingsPanel.Hide();
					break;

				case "Help.Contents":
					// Help picks its file from HelpNamespace and the current UI culture name.
					Help.ShowHelp(this, LVLanguage.GetHelpFileName(
									this.mHelpProvider.HelpNamespace,
									Thread.CurrentThread.CurrentUICulture.Name));
					break;

				default:
					// Unknown ids are only traced; nothing else happens.
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		#endregion Methods
	}
	// end class
}
// end namespace
