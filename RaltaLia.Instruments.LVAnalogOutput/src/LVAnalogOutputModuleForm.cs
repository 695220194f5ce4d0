/*
 * Hosts the window for one analog output instrument, selected by a zero-based index, and links its
 * settings, graphic panel and status bar to the application's OPC server. The constructor builds
 * the designer controls, creates the settings object, reparents the window and subscribes to
 * setting changes. The settings and graphic panels are docked later, at Load. When the form is
 * master, every subscribed setting change is packed into one reused DataInstAnalogOutput and sent
 * to the server. Data coming back through UpdateFromOpc is written into the settings, and
 * connection changes are marshalled to the UI thread before they update the status strip.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;
using OpcUtil.LVDacEms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.GarmeTec.PrivoTia;
using Translation = RaltaLia.Instruments.LVAnalogOutput.Resources.Translation;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVAnalogOutput
{
	public class LVAnalogOutputModuleForm : OpcInstrumentModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Created in Initialize rather than the constructor, so it is null until the form has
		/// loaded.
		/// </summary>
		protected LVAnalogOutputSettingsPanel settingsPanel;
		/// <summary>
		/// Created at the end of the constructor and only shown in Initialize.
		/// </summary>
		protected LVAnalogOutputGraphicPanel analogOutputGraphic;
		
		private LVAnalogOutputSettings settings;

		/// <summary>
		/// Zero-based: the title shows it plus one, and it is compared with the AoIndex of incoming
		/// OPC data.
		/// </summary>
		private int analogOutputIndex;
		private int module9063Index;
		/// <summary>
		/// Starts empty and is filled by SetModule9063Index. SetConnectionState acts only on calls
		/// whose serial number equals this value.
		/// </summary>
		private string serialNumber = "";
		private BraviBexGlobal.ConnectionState connectionState;
		
		/// <summary>
		/// Last size and location seen in the Normal window state, so a maximized or minimized
		/// geometry never overwrites them.
		/// </summary>
		private Size windowSize;
        private FormWindowState windowState;
        private Point position;

        /// <summary>
        /// One instance is reused: GetOpcData refreshes it before each notification, and SetMaster
        /// sets its ExternControl flag.
        /// </summary>
        private DataInstAnalogOutput dataInstAO = new DataInstAnalogOutput(AoIndex.AO1);

        /// <summary>
        /// Gates OnSettingsChanged, so setting changes go to the OPC server only while this form is
        /// master.
        /// </summary>
        private bool master;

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
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectState;
        private System.Windows.Forms.MenuItem mMenuItemLogoZallevia;

        /// <summary>
        /// Signatures used to re-enter SetConnectionState and GetConnectionState through
        /// Control.Invoke when called off the UI thread.
        /// </summary>
        public delegate void SetConnectionStateThreadSafe(string sn, BraviBexGlobal.ConnectionState state);
		public delegate BraviBexGlobal.ConnectionState GetConnectionStateThreadSafe();
		
		// Init
        protected override void Initialize()
		{
		    // Order matters: the panel must exist before it gets its translation id and grid, and
		    // InitGrid must run before Show so the grid is filled when it first appears.
		    this.settingsPanel = new LVAnalogOutputSettingsPanel(this.analogOutputIndex);
            this.languageProvider.SetTranslationID(this.settingsPanel, "LKEY_126");

            settingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight |DockAreas.DockTop | DockAreas.DockBottom;
            
			this.settingsPanel.InitGrid(this.settings);
			this.settingsPanel.Show(this.dockPanel, DockState.DockRight);

			// width  
			this.dockPanel.DockRightPortion = 380;
			
            // Relies on the constructor having created analogOutputGraphic, which is why this
            // override runs from Load and not during construction.
            analogOutputGraphic.DockAreas = DockAreas.Document;
            
			this.analogOutputGraphic.Show(this.dockPanel, DockState.Document);
			this.analogOutputGraphic.Activate();


            
            // Forces the CommandButton function on every load, whatever was stored, then persists
            // the settings with that value.
            this.SettingsAnalogOutput["Function"].Value = BraviBexAnalogOutput.FunctionType.CommandButton;
            this.SettingsAnalogOutput.WriteAllSettings();

            this.windowSize = this.Size;
            this.position = this.Location; 

		}


		// Constructeur
		public LVAnalogOutputModuleForm(IntPtr hParent, int index)
		{
			// Stored first because the settings object and the graphic panel below are built with
			// this index.
			this.analogOutputIndex = index;

            // Adapts fonts for window size at 96 dpi (15 inch) display...
            this.Font = new Font(this.Font.Name, 11 * 72 / this.CreateGraphics().DpiX, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
	
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			this.settings = new LVAnalogOutputSettings(this, this.analogOutputIndex);

			// Translation
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			this.mainMenu.EnableItemEvents();
            // Explicitly calls the base version. This form's override needs analogOutputGraphic,
            // which is only assigned further down, so the override waits for OnLoad.
            base.Initialize();

            // Sets the window's parent handle to hParent through the Win32 wrapper. releaseParent
            // clears it again with a zero handle.
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

            // Link control to settings
            this.settings["Function"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            // All seven keys share one handler, so any of them triggers a full OPC snapshot when
            // master.
            this.settings["MinCommand"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            this.settings["MaxCommand"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            this.settings["CommandValue"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            this.settings["Frequency"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            this.settings["Amplitude"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            this.settings["Status"].SettingsChanged   += new SettingsHandler(OnSettingsChanged);
            
            this.analogOutputGraphic = new LVAnalogOutputGraphicPanel(this, this.analogOutputIndex);

            this.Activated += new EventHandler(LVAnalogOutputModuleForm_Activated);
            this.Deactivate += new EventHandler(LVAnalogOutputModuleForm_Deactivate);
		
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: menu items get the ids ProcessCommand switches on, and the Closing,
		/// Load, Move and Resize handlers are wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVAnalogOutputModuleForm));
			this.mainMenu = new LVModuleMenu();
			this.idProvider = new LVIdPropertyProvider(this.components);
			this.fileCloseMenu = new System.Windows.Forms.MenuItem();
			this.settingsMenu = new System.Windows.Forms.MenuItem();
			this.contentsMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.mMenuItemLogoZallevia = new System.Windows.Forms.MenuItem();
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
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
				this.helpMenu,
				this.mMenuItemLogoZallevia});
			// 
			// mHelpProvider
			// 
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVDacEmsAnalogOutput0.chm";
			// 
			// fileCloseMenu
			// 
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 0;
			this.fileCloseMenu.Text = "&Close";
			this.languageProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
			// 
			// settingsMenu
			// 
			this.settingsMenu.Checked = true;
			this.idProvider.SetId(this.settingsMenu, "View.Settings");
			this.settingsMenu.Index = 0;
			this.settingsMenu.Text = "&Settings";
			this.languageProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
			// 
			// contentsMenu
			// 
			this.idProvider.SetId(this.contentsMenu, "Help.Contents");
			this.contentsMenu.Index = 0;
			this.contentsMenu.Text = "&Contents and Index...";
			this.languageProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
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
			// mMenuItemLogoZallevia
			// 
			this.idProvider.SetId(this.mMenuItemLogoZallevia, "LogoZallevia");
			this.mMenuItemLogoZallevia.Index = 3;
			this.mMenuItemLogoZallevia.OwnerDraw = true;
			this.mMenuItemLogoZallevia.Text = "A";
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileCloseMenu});
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_110");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.contentsMenu});
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_114");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabelSerialNumber,
				this.toolStripStatusLabelConnectState});
			this.statusStrip.Location = new System.Drawing.Point(0, 542);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(854, 22);
			this.statusStrip.TabIndex = 3;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabelSerialNumber
			// 
			this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
			this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelSerialNumber.Text = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabelConnectState
			// 
			this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
			this.toolStripStatusLabelConnectState.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelConnectState.Text = "toolStripStatusLabel1";
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel.Location = new System.Drawing.Point(0, 0);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(854, 542);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.dockPanel.Skin = dockPanelSkin1;
			this.dockPanel.TabIndex = 4;
			// 
			// LVAnalogOutputModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(854, 564);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(16, 415);
			this.Name = "LVAnalogOutputModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = true;
			this.Text = "Analog Output";
			this.languageProvider.SetTranslationID(this, "LKEY_120");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Move += new System.EventHandler(this.OnMove);
			this.Resize += new System.EventHandler(this.OnResize);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        // load
        private void OnLoad(object sender, System.EventArgs e)
		{
		    this.Initialize();
		}

		// resize
		private void OnResize(object sender, System.EventArgs e)
		{
			// Checks the state before storing the size, so restoring from maximized gives back the
			// last normal size. windowState itself is always updated.
			if (WindowState == FormWindowState.Normal)
				this.windowSize = this.Size;

			windowState = WindowState;
		}
		
		// move 
		private void OnMove(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
				this.position = this.Location;
		}

        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // Non-master forms ignore setting changes, so changes that are not master-driven are
            // not echoed back to the server.
            if (this.master)
            {
                LVAnalogOutput app = LVAnalogOutput.GetApp(this.analogOutputIndex);
                
                if(app != null)
                {
                    // Refreshes the shared data object from the current settings before it is
                    // wrapped. The false flag here differs from the true flag EnableApp passes.
                    this.dataInstAO = this.settings.GetOpcData(this.dataInstAO);
                    
                    OpcServerEventArgs data = new OpcServerEventArgs(this.dataInstAO, false);
                    app.NotifyOpcServer(data);
                }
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

        /// <summary>
        /// Strings.Culture is set before LVLanguage.SetLanguage, so text read from
        /// Translation.Strings afterwards resolves in the new culture.
        /// </summary>
        public void Translate(string language)
		{               
			Translation.Strings.Culture = System.Globalization.CultureInfo.CreateSpecificCulture(language);
            
			// Translation
			LVLanguage.SetLanguage(language);
		}

        public void SetACNetwork(BraviBexGlobal.ACNetwork network)
        {
            this.settings.SetACNetwork(network);
        }

        // Translate
		public override void OnTranslate(object sender, System.EventArgs e)
		{
			// Call the base class first
			base.OnTranslate (sender, e);

            // The status bar is rebuilt from the stored serial number and connectionState, so it
            // needs no live controller.
            this.TranslateStatusBar();

            if(this.analogOutputGraphic != null)
                this.analogOutputGraphic.UpdateDiagram();

			// The title is the translated prefix plus a one-based number: index 0 shows as 1.
			LVThreadSafe.SetText(this, Translation.Strings.LKEY_102 + " " + (this.analogOutputIndex+1));
		}

        public void TranslateStatusBar()
        {
            this.toolStripStatusLabelSerialNumber.Text = Translation.Strings.SerialNumberPrefix + this.serialNumber;
		
            // Any state other than Connected is shown as unconnected, in red.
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

        public LVAnalogOutputSettingsPanel AnalogOutputSettingsPanel
		{
			get { return settingsPanel; }
		}

		public LVAnalogOutputSettings SettingsAnalogOutput
		{
			get { return settings; }
		}

        public LVAnalogOutputGraphicPanel AnalogOutputGraphicPanel
		{
			get { return analogOutputGraphic; }
		}
		
		/// <summary>
		/// The setter changes only the field. The settings and panels built in the constructor keep
		/// the index they were given, while later GetApp lookups use the new value.
		/// </summary>
		public int AnalogOutputIndex
		{
			get { return analogOutputIndex;}
			set { analogOutputIndex = value; }
		}

//---------------------------------------------------------------------------
		// Paramètres pour la gestion des modules
		// Portion DockSize
		public double DockRightPortion
		{
			get { return this.dockPanel.DockRightPortion; }
			set { this.dockPanel.DockRightPortion = value;}
		}		

		// Width  
		public int Splitter
		{
			// Forwards to settingsPanel, so it needs Initialize to have run.
			get { return this.settingsPanel.Splitter;}
			set { this.settingsPanel.Splitter = value;}
		}	
//---------------------------------------------------------------------------





		// Lorsque la fenêtre est fermé, on libère le parent préalablement 
		// assossié pour libérer aussi if la fenêtre enfant
		public void releaseParent()
		{
			Win32.SetWindowLong(
				this.Handle, 
				Win32.GWW_HWNDPARENT, 
				(IntPtr)0);
		}

		public override void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			LVRecordSetting locRecSetting= new LVRecordSetting();
		}

        public override void GetTableData(ref ArrayList data)
		{
			string name = LVAnalogOutput.GetApp(this.analogOutputIndex).GetType().Name;
			LVRecordData r= new LVRecordData();
			// Clear list :
			data.Clear();
		}

		
		public void UpdateData(float[] data)
		{
		
		}
		
		public void OnMeterToolbarButton(string id)
		{
			this.ProcessCommand(id);
		}


        /// <summary>
        /// Forwards the new units to both the settings and the diagram so they stay consistent.
        /// </summary>
        public void UnitsChanged(BraviBexGlobal.UnitsEnum units)
        {
            this.settings.UnitsChanged(units);
            this.analogOutputGraphic.UnitsChanged(units);
        }

		// Mise à jour de la source à partir du serveur OPC
		//
		public override void UpdateFromOpc(IDataInstrument data)
		{
            DataInstAnalogOutput d = (DataInstAnalogOutput)data;

            // Only data for this form's output is applied. Messages for other indexes are ignored.
            if (d.IndexAO == (AoIndex)this.analogOutputIndex)
			{
                this.settings["CommandValue"].Value = (float)d.Command.Value;
                this.settings["Amplitude"].Value = (float)d.Amplitude.Value;
                this.settings["Frequency"].Value = (float)d.Frequency.Value;

                // The server's Started boolean is mapped to the StartStopStatus the Status setting
                // holds.
                StartStopStatus result = d.Started.Value ? StartStopStatus.Started : StartStopStatus.Stopped;
                this.settings["Status"].Value = result;
			}
        }
		
		public void SetModule9063Index(int index, IEmsDaiController controller)
		{
			// The settings updated at the end are those of the application's main form, found by
			// index, not necessarily this form's own field.
			LVAnalogOutput application = 
				LVAnalogOutput.GetApp(this.analogOutputIndex);
			LVAnalogOutputModuleForm moduleForm = 
				(LVAnalogOutputModuleForm)application.MainForm;

			LVAnalogOutputSettings settings = moduleForm.SettingsAnalogOutput;
            IEmsDaiController controller2 = controller;
			

			this.module9063Index = index;

            // Recording the serial number here is what lets later SetConnectionState calls match
            // this module.
            this.serialNumber = controller2.GetModuleSerialNumber();

            // The label shows connected immediately, while the connectionState field keeps its
            // value until SetConnectionState changes it.
            this.toolStripStatusLabelConnectState.Text = 
                Translation.Strings.StateConnected;
            this.toolStripStatusLabelConnectState.ForeColor = 
                System.Drawing.Color.Black;

			settings.SetModule9063Index(this.module9063Index, controller);
		}

        public void SetMaster(bool value)
        {
            this.master = value;
            // The flag is copied into the data object so every later OPC message carries the
            // current master state.
            this.dataInstAO.ExternControl = this.master;
        }

		public void SetConnectionState(string sn, BraviBexGlobal.ConnectionState state)
		{
			if (this.InvokeRequired)
			{
				// Re-enters this method on the UI thread through Invoke and returns, so the status
				// strip is only touched from its own thread.
				this.Invoke(new SetConnectionStateThreadSafe(SetConnectionState), new object[]{sn,state});
				return;
			}

            // Calls for any other serial number are dropped. Until SetModule9063Index has run,
            // only an empty sn matches.
            if (this.serialNumber == sn)
            {
                this.connectionState = state;

                if (this.connectionState == BraviBexGlobal.ConnectionState.Connected)
                {
                    this.toolStripStatusLabelConnectState.Text = 
                        Translation.Strings.StateConnected;
                    this.toolStripStatusLabelConnectState.ForeColor = 
                        System.Drawing.Color.Black;
                }
                else
                {
                    this.toolStripStatusLabelConnectState.Text = 
                        Translation.Strings.StateUnconnected;
                    this.toolStripStatusLabelConnectState.ForeColor = 
                        System.Drawing.Color.Red;
                }
            }
		}

        public BraviBexGlobal.ConnectionState GetConnectionState()
        {          
            if (this.InvokeRequired)
            {
                // Invoke returns the result boxed as object, hence the cast back to
                // ConnectionState.
                return (BraviBexGlobal.ConnectionState)this.Invoke(
                    new GetConnectionStateThreadSafe(GetConnectionState), 
                    new object[]{});
            }

            return this.connectionState;
        }

		public void EnableApp(bool value)
		{
			this.Enabled = value;

			// Disabling sends one last snapshot of the settings to the server, with the true flag.
			// Enabling sends nothing.
			if (!value)
			{
				LVAnalogOutput application = LVAnalogOutput.GetApp(this.analogOutputIndex);

				if(application != null)
				{
								
                    this.dataInstAO = this.settings.GetOpcData(this.dataInstAO);
                    
					OpcServerEventArgs data = new OpcServerEventArgs(this.dataInstAO, true);
					application.NotifyOpcServer(data);

		
				}
			}
		}

        public void GetSettings(ref LVAnalogOutputSerializable serializedInstrument)
		{
			// A new helper is built for each call from the current index. GetSettings replaces the
			// caller's reference with the serialized result.
			LVAnalogOutputHelper settingsHelper = new LVAnalogOutputHelper(analogOutputIndex);

			serializedInstrument = (LVAnalogOutputSerializable)settingsHelper.Serialize();
		}

        public void SetSettings(LVAnalogOutputSerializable serializedInstrument, string daiVersion)
		{
			LVAnalogOutputHelper settingsHelper = new LVAnalogOutputHelper(analogOutputIndex);
			
			settingsHelper.Deserialize(serializedInstrument, daiVersion);
		}
		

		#endregion Windows Form Designer generated code

		#region Methods

		
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            string id = ((LVModuleMenuEventArgs)e).Id;
            this.ProcessCommand(id);
        }

        protected override void OnMenuPopUp(object sender, System.EventArgs e)
        {
            string id = ((LVModuleMenuEventArgs)e).Id;

            // Syncs the check mark with the panel's real visibility each time View opens.
            // ShowAnalogOutputSettingsPanel decides from that mark.
            if (id == "View")
            {
                settingsMenu.Checked = !AnalogOutputSettingsPanel.IsHidden;
            }
        }
        
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{

			// save state of AnalogOutput, because Analog Output forget to reset 
			// this flag when Analog Output is closed without return to Real Instrument
			// when Real Instrument can't reset this flag
			LVAnalogOutput application = LVAnalogOutput.GetApp(this.analogOutputIndex);
			// Uses the main form of the application found by index, so Status is reset and saved
			// on that form's settings.
			LVAnalogOutputModuleForm moduleForm = 
				(LVAnalogOutputModuleForm)application.MainForm;

			LVAnalogOutputSettings settings = moduleForm.SettingsAnalogOutput;
			settings["Status"].Value = StartStopStatus.Stopped;

			//save settings in registry
			settings.WriteAllSettings();
		}

		private void ProcessCommand(string id)
        {
            // The ids match those the idProvider assigns in InitializeComponent.
            // OnMeterToolbarButton sends toolbar ids through the same switch.
            switch (id)
            {
                case "File.Close":
                    this.Close();
                    break;

                //
                // View
                //
                case "View.Settings":
                    ShowAnalogOutputSettingsPanel();
                    break;
				
				// 
				// Help
				//
                case "Help.Contents":
                        
                        // The help file name is derived from HelpNamespace and the current
                        // thread's UI culture name.
                        Help.ShowHelp(this, LVLanguage.GetHelpFileName(
                                        this.mHelpProvider.HelpNamespace,
                                        Thread.CurrentThread.CurrentUICulture.Name));	
                    
                    break;

                default:
                    // Unknown ids only produce a trace line and are otherwise ignored.
                    Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                    break;
            }
        }

		// Affiche le panel des settings
		private void ShowAnalogOutputSettingsPanel()
		{
			// A checked item means the panel is visible, so the click hides it. Otherwise the
			// panel is shown again, or created if none exists.
			if (!this.settingsMenu.Checked)
			{
				if (this.settingsPanel == null)
				{
					this.settingsPanel = new LVAnalogOutputSettingsPanel(this.analogOutputIndex);
				}
				else
				{
					this.settingsPanel.Show();
				}
			}
			else
			{
					this.settingsPanel.Hide();
			}
		}

		private void  LVAnalogOutputModuleForm_Activated(object sender, System.EventArgs e)
		{
			Win32.SetWindowPos((uint)this.Handle.ToInt32(), -2, 
	  50, 50, 0, 0, 67u);
		}

		private void LVAnalogOutputModuleForm_Deactivate(object sender, System.EventArgs e)
		{
			// Deactivate makes two SetWindowPos calls in a row with different second arguments.
			// Activated makes only the second one.
			Win32.SetWindowPos((uint)this.Handle.ToInt32(), -1, 
	50, 50, 0, 0, 67u);

			Win32.SetWindowPos((uint)this.Handle.ToInt32(), -2, 
	50, 50, 0, 0, 67u);
		}

		#endregion Methods
	}
	// end class
}
// end namespace
