/*
 * Hosts a graph panel and a settings panel inside a docking panel, and attaches itself as an owned
 * window of a native handle passed in by the caller. The constructor builds the designer controls,
 * registers the translation provider, sets the owner window and creates the graph panel, dialogs
 * and print document. The settings panel is built only later, when OnLoad runs Initialize. Menu
 * items, context-menu items and the toolbar print button all carry string ids that feed one
 * dispatcher, ProcessCommand. Printing goes BeginPrint → PrintPage → PrintGraph through a delegate
 * that lives for the length of one print job.
 */
namespace RaltaLia.Instruments.LVGraph
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Diagnostics;
    using System.Resources;
    using System.Windows.Forms;

    using WeifenLuo.WinFormsUI.Docking;

    using RaltaLia;
    using RaltaLia.Drawing;
    using RaltaLia.Localization;
    using RaltaLia.Windows.Forms;
    using RaltaLia.Windows.GuiComponents;
    using RaltaLia.Instruments.LVGraph.Resources.Translation;
    using RaltaLia.Instruments.LVGraph;
    using System.Reflection;
    using RaltaLia.Instruments.LVGraph.Properties;

    /// <summary>
    /// Module graphique de l'appareil LVGraph. Il affiche les données reçues
    /// dans un panneau graphique et la liste des variables dans un panneau
    /// de réglages.
    /// 
    /// Le menu et la barre d'outils donnent accès à l'impression, à l'aperçu
    /// avant impression, à la mise en page, à l'affichage de la barre d'outils
    /// et du panneau de réglages, ainsi qu'aux options du graphique.
    /// </summary>
    public class LVGraphModuleForm : InstrumentModuleForm, ITranslatableContainer
    {
        /// <summary>
        /// Maps controls to translation keys. The constructor registers it in the shared LVLanguage
        /// table, keyed by this form.
        /// </summary>
        private LVLanguagePropertyProvider languageProvider;
        private LVModuleMenu mainMenu;
        private MenuItem fileMenu;
        private MenuItem fileMenuPrint;
        private MenuItem fileMenuPrintPreview;
        private MenuItem fileMenuPrintSetup;
        private MenuItem menuItem11;
        private MenuItem fileMenuClose;
        private MenuItem viewMenu;
        private MenuItem viewMenuToolbar;
        private MenuItem viewMenuSettings;
        private MenuItem helpMenu;
        private MenuItem helpMenucontentandIndex;
        private System.ComponentModel.IContainer components;
        private PrintDocument printDocument;
        /// <summary>
        /// Print work for the current job. OnBeginPrint sets it and OnPrintPage clears it once a
        /// page reports no more pages. While it is null, a page gets only the logo.
        /// </summary>
        private PrintInvoker printMethods;

        protected LVAboutForm aboutForm;
        private LVContextMenu contextMenu;
        /// <summary>
        /// Gives menu items the string ids that ProcessCommand matches, such as "File.Print".
        /// </summary>
        protected LVIdPropertyProvider idProvider;
        private ImageList tbBtnImageList;
        protected LVGraphSettingsPanel settingsPanel;
        private LVToolStrip lvToolStrip;
        private System.Windows.Forms.ToolStripButton tsBtnPrint;
        private DockPanel dockPanel;
        private System.Windows.Forms.MenuItem optionsMenuItem;
        private MenuItem graphOptionsMenuItem;
        protected LVGraphGraphicPanel graphGraphicPanel;
        private System.Windows.Forms.MenuItem mMenuItemLogoZallevia;

        /// <summary>
        /// Created in the constructor and shown modally by the "Options.Graph" command.
        /// </summary>
        LVGraphOptionsForm graphOptionsForm;
        private delegate void PrintInvoker(PrintPageEventArgs e);
        /// <summary>
        /// hParent is a native window handle that becomes this form's owner. InitializeComponent
        /// must run first, because the language provider and main menu registered next are created
        /// there.
        /// </summary>
        public LVGraphModuleForm(IntPtr hParent)
            : base()
        {
            InitializeComponent();
            // Hashtable.Add throws if this form is already a key, so each instance registers once.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
            this.mainMenu.EnableItemEvents();
            base.Initialize();

            // Reading Handle creates the window if it does not exist yet, so the owner can be
            // written before the form is shown.
            RaltaLia.Win32.SetWindowLong(this.Handle, RaltaLia.Win32.GWW_HWNDPARENT, hParent);

            //Create Panel
            this.graphGraphicPanel = new LVGraphGraphicPanel();

            this.aboutForm = new LVAboutForm();
            this.graphOptionsForm = new LVGraphOptionsForm();

            this.printDocument = new PrintDocument();
            // Zero margins here stay in force because the page setup dialog disables margin
            // editing.
            this.printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            this.printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
            this.printDocument.BeginPrint += new PrintEventHandler(this.OnBeginPrint);

            // Applies the thread's UI culture name, for example "fr-FR", right after construction.
            this.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        public LVGraphGraphicPanel GraphGraphicPanel
        {
            get { return graphGraphicPanel; }
        }

        /// <summary>
        /// Does not touch controls directly; it hands the language to the shared LVLanguage, which
        /// drives the translation of registered containers.
        /// </summary>
        public void Translate(string language)
        {
            LVLanguage.SetLanguage(language);
        }

        /// <summary>
        /// Refreshes the caption, the print button tooltip and the settings panel caption. The null
        /// check covers translation arriving before OnLoad has created the settings panel.
        /// </summary>
        public override void OnTranslate(object sender, EventArgs e)
        {
            base.OnTranslate(sender, e);
            this.TranslateAboutDialog();
            Type tLang = typeof(Strings);
            LVThreadSafe.SetPropertyFromResKey(this, tLang, "LKEY_155");
            // Translate the print button
            this.tsBtnPrint.ToolTipText = Strings.LKEY_144;
            if (this.settingsPanel != null)
            {
                LVThreadSafe.SetPropertyFromResKey(this.settingsPanel, tLang, "LKEY_175");
            }

        }

        /// <summary>
        /// Looks up the translation resource manager for the assembly that contains this form.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            ResourceManager ressMgr = LVLanguage.GetTranslateResManager(thisAssembly);
            return ressMgr;
        }

        public LVGraphSettingsPanel GraphSettingsPanel
        {
            get { return settingsPanel; }
        }

        /// <summary>
        /// Writing a zero handle removes the owner window set by the constructor.
        /// </summary>
        public void releaseParent()
        {
            RaltaLia.Win32.SetWindowLong(this.Handle, RaltaLia.Win32.GWW_HWNDPARENT, (System.IntPtr)0);
        }

        /// <summary>
        /// Relies on settingsPanel, which exists only after OnLoad, so a call before the form loads
        /// throws NullReferenceException. The variable list goes to the settings panel; the units
        /// go to the graph panel.
        /// </summary>
        public void AddGraphSetting(ArrayList setting, ArrayList units)
        {
            //Passes the setting array to the settings panel
            this.settingsPanel.SetVariableList(setting);
            this.graphGraphicPanel.AddGraphSetting();
            this.graphGraphicPanel.AddGraphUnits(units);
        }

        /// <summary>
        /// Forwards the data list unchanged to the graph panel.
        /// </summary>
        public void AddGraphData(ArrayList data)
        {
            this.graphGraphicPanel.AddGraphData(data);
        }

        /// <summary>
        /// Redéfinit la méthode Dispose() pour disposer des objets non gérés.
        /// </summary>	
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (aboutForm != null)
            {
                aboutForm.Dispose();
            }
            // components owns the language provider, id provider and image list created with it in
            // InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method is called when an item in the menubar is clicked
        /// Each id indicate where the click has been executed
        /// </summary>
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            // Any event args other than LVModuleMenuEventArgs make this cast throw
            // InvalidCastException.
            string id = ((LVModuleMenuEventArgs)e).Id;
            this.ProcessCommand(id);
        }

        protected override void OnMenuPopUp(object sender, EventArgs e)
        {
            // When the View menu opens, its check mark is taken from the panel's actual state, so
            // it stays correct even if the panel was hidden outside the menu.
            if (((LVModuleMenuEventArgs)e).Id == "View")
            {
                this.viewMenuSettings.Checked = !this.settingsPanel.IsHidden;
            }
        }

        protected void OnSettingsChanged(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Run from OnLoad. It creates a new settings panel on each call and docks it on the right.
        /// </summary>
        protected override void Initialize()
        {
            Type tLang = typeof(Strings);
            #region Init the settings panel
            this.settingsPanel = new LVGraphSettingsPanel();
            this.languageProvider.SetTranslationID(this.settingsPanel, "LKEY_175");
            LVThreadSafe.SetPropertyFromResKey(this.settingsPanel, tLang, "LKEY_175");
            // Document is left out, so the settings panel cannot take the graph panel's document
            // slot.
            settingsPanel.DockAreas = DockAreas.Float |
                DockAreas.DockTop |
                DockAreas.DockLeft |
                DockAreas.DockBottom |
                DockAreas.DockRight;
            settingsPanel.Show(this.dockPanel, DockState.DockRight);
            #endregion
            #region Init the context menu
            // Each context-menu item goes to ProcessCommand through its id.
            for (int i = 0; i < this.contextMenu.MenuItems.Count; i++)
            {
                this.contextMenu.MenuItems[i].Click += new EventHandler(this.OnContextMenuItemClick);
            }
            #endregion
            #region Init the panel
            this.graphGraphicPanel.DockAreas = DockAreas.Document;
            this.graphGraphicPanel.Show(this.dockPanel, DockState.Document);
            // Both check marks are set from real visibility once the panels are shown.
            this.viewMenuToolbar.Checked = this.lvToolStrip.Visible;
            this.viewMenuSettings.Checked = this.settingsPanel.Visible;
            #endregion
        }

        protected void TranslateAboutDialog()
        {
            // Returns early when the app object is not available, leaving the dialog's earlier
            // text in place.
            if (this.aboutForm == null || LVGraph.GetApp() == null)
            {
                return;
            }
            this.aboutForm.Title = Strings.LKEY_154;
            this.aboutForm.SoftName = Strings.LKEY_155;
            LVGraphAppSettings settings = (LVGraphAppSettings)LVGraph.GetApp().Settings;
            this.aboutForm.Version = (string)settings[LVGraphAppSettings.Setting.Version].Value;
            int fromYear = (int)settings[LVGraphAppSettings.Setting.FromYear].Value;
            int toYear = (int)settings[LVGraphAppSettings.Setting.ToYear].Value;
            // A negative FromYear shows only ToYear. Otherwise both years are joined with ", ".
            if (fromYear < 0)
            {
                this.aboutForm.Year = toYear.ToString();
            }
            else
            {
                this.aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
            }
        }

		/// <summary>
		/// The ids set here through idProvider, and the print button's Tag, are the strings matched
		/// in ProcessCommand. Translation keys set through languageProvider replace the default
		/// English texts at run time.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVGraphModuleForm));
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.fileMenu = new System.Windows.Forms.MenuItem();
            this.fileMenuPrint = new System.Windows.Forms.MenuItem();
            this.fileMenuPrintPreview = new System.Windows.Forms.MenuItem();
            this.fileMenuPrintSetup = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.fileMenuClose = new System.Windows.Forms.MenuItem();
            this.viewMenu = new System.Windows.Forms.MenuItem();
            this.viewMenuToolbar = new System.Windows.Forms.MenuItem();
            this.viewMenuSettings = new System.Windows.Forms.MenuItem();
            this.helpMenu = new System.Windows.Forms.MenuItem();
            this.helpMenucontentandIndex = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.graphOptionsMenuItem = new System.Windows.Forms.MenuItem();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.mMenuItemLogoZallevia = new System.Windows.Forms.MenuItem();
            this.tbBtnImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu = new RaltaLia.Windows.Forms.LVContextMenu();
            this.lvToolStrip = new RaltaLia.Windows.Forms.LVToolStrip();
            this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.lvToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\DataTableNET0.chm";
            // 
            // fileMenu
            // 
            this.fileMenu.Index = 0;
            this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuPrint,
            this.fileMenuPrintPreview,
            this.fileMenuPrintSetup,
            this.menuItem11,
            this.fileMenuClose});
            this.fileMenu.Text = "File";
            this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_130");
            // 
            // fileMenuPrint
            // 
            this.idProvider.SetId(this.fileMenuPrint, "File.Print");
            this.fileMenuPrint.Index = 0;
            this.fileMenuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.fileMenuPrint.Text = "Print";
            this.languageProvider.SetTranslationID(this.fileMenuPrint, "LKEY_131");
            // 
            // fileMenuPrintPreview
            // 
            this.idProvider.SetId(this.fileMenuPrintPreview, "File.PrintPreview");
            this.fileMenuPrintPreview.Index = 1;
            this.fileMenuPrintPreview.Text = "Print Preview";
            this.languageProvider.SetTranslationID(this.fileMenuPrintPreview, "LKEY_132");
            // 
            // fileMenuPrintSetup
            // 
            this.idProvider.SetId(this.fileMenuPrintSetup, "File.PrintSetup");
            this.fileMenuPrintSetup.Index = 2;
            this.fileMenuPrintSetup.Text = "Print Setup";
            this.languageProvider.SetTranslationID(this.fileMenuPrintSetup, "LKEY_133");
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 3;
            this.menuItem11.Text = "-";
            // 
            // fileMenuClose
            // 
            this.idProvider.SetId(this.fileMenuClose, "File.Close");
            this.fileMenuClose.Index = 4;
            this.fileMenuClose.Text = "Close";
            this.languageProvider.SetTranslationID(this.fileMenuClose, "LKEY_134");
            // 
            // viewMenu
            // 
            this.idProvider.SetId(this.viewMenu, "View");
            this.viewMenu.Index = 1;
            this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.viewMenuToolbar,
            this.viewMenuSettings});
            this.viewMenu.Text = "View";
            this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_135");
            // 
            // viewMenuToolbar
            // 
            this.idProvider.SetId(this.viewMenuToolbar, "View.Toolbar");
            this.viewMenuToolbar.Index = 0;
            this.viewMenuToolbar.Text = "Toolbar";
            this.languageProvider.SetTranslationID(this.viewMenuToolbar, "LKEY_136");
            // 
            // viewMenuSettings
            // 
            this.idProvider.SetId(this.viewMenuSettings, "View.Settings");
            this.viewMenuSettings.Index = 1;
            this.viewMenuSettings.Text = "Toolbar";
            this.languageProvider.SetTranslationID(this.viewMenuSettings, "LKEY_175");
            // 
            // helpMenu
            // 
            this.helpMenu.Index = 3;
            this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.helpMenucontentandIndex});
            this.helpMenu.Text = "Help";
            this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_138");
            // 
            // helpMenucontentandIndex
            // 
            this.idProvider.SetId(this.helpMenucontentandIndex, "Help.Contents");
            this.helpMenucontentandIndex.Index = 0;
            this.helpMenucontentandIndex.Text = "Content and Index";
            this.languageProvider.SetTranslationID(this.helpMenucontentandIndex, "LKEY_139");
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Index = 2;
            this.optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.graphOptionsMenuItem});
            this.optionsMenuItem.Text = "&Options";
            this.languageProvider.SetTranslationID(this.optionsMenuItem, "LKEY_167");
            // 
            // graphOptionsMenuItem
            // 
            this.idProvider.SetId(this.graphOptionsMenuItem, "Options.Graph");
            this.graphOptionsMenuItem.Index = 0;
            this.graphOptionsMenuItem.Text = "&Graph...";
            this.languageProvider.SetTranslationID(this.graphOptionsMenuItem, "LKEY_168");
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.AutoSize = true;
            this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockRightPortion = 0.3;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanel.Location = new System.Drawing.Point(0, 25);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(825, 475);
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
            this.dockPanel.TabIndex = 11;
            // 
            // mainMenu
            // 
            this.mainMenu.IdProvider = this.idProvider;
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.viewMenu,
            this.optionsMenuItem,
            this.helpMenu,
            this.mMenuItemLogoZallevia});
            // 
            // mMenuItemLogoZallevia
            // 
            this.idProvider.SetId(this.mMenuItemLogoZallevia, "LogoZallevia");
            this.mMenuItemLogoZallevia.Index = 4;
            this.mMenuItemLogoZallevia.OwnerDraw = true;
            this.mMenuItemLogoZallevia.Text = "A";
            // 
            // tbBtnImageList
            // 
            this.tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
            this.tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tbBtnImageList.Images.SetKeyName(0, "New.bmp");
            this.tbBtnImageList.Images.SetKeyName(1, "Open.bmp");
            this.tbBtnImageList.Images.SetKeyName(2, "Save.bmp");
            this.tbBtnImageList.Images.SetKeyName(3, "Print.bmp");
            this.tbBtnImageList.Images.SetKeyName(4, "record.bmp");
            this.tbBtnImageList.Images.SetKeyName(5, "insert.bmp");
            this.tbBtnImageList.Images.SetKeyName(6, "delete.bmp");
            this.tbBtnImageList.Images.SetKeyName(7, "clear.bmp");
            this.tbBtnImageList.Images.SetKeyName(8, "graph.bmp");
            // 
            // contextMenu
            // 
            this.contextMenu.ParentForm = null;
            // 
            // lvToolStrip
            // 
            this.lvToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.lvToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnPrint});
            this.lvToolStrip.Location = new System.Drawing.Point(0, 0);
            this.lvToolStrip.Name = "lvToolStrip";
            this.lvToolStrip.Size = new System.Drawing.Size(825, 25);
            this.lvToolStrip.TabIndex = 10;
            this.lvToolStrip.Text = "lvToolStrip1";
            // 
            // tsBtnPrint
            // 
            this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrint.Image = global::RaltaLia.Instruments.LVGraph.Properties.Resources.Print;
            this.tsBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrint.Name = "tsBtnPrint";
            this.tsBtnPrint.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPrint.Tag = "File.Print";
            this.tsBtnPrint.Text = "Print";
            this.tsBtnPrint.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // LVGraphModuleForm
            // 
            this.ClientSize = new System.Drawing.Size(825, 500);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.lvToolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpFileName = "DataTableNET0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "html/Graph.htm");
            this.HelpKeyword = "html/Graph.htm";
            this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\DataTableNET0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu;
            this.Name = "LVGraphModuleForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Graph";
            this.languageProvider.SetTranslationID(this, "LKEY_155");
            this.Load += new System.EventHandler(this.OnLoad);
            this.lvToolStrip.ResumeLayout(false);
            this.lvToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
        /// <summary>
        /// Builds the panels only after the window has loaded, then fills in the about dialog text.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            // Initialize the panels and the context menu
            this.Initialize();
            this.TranslateAboutDialog();
        }
		
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }	
        
		private void OnContextMenuItemClick(object sender, System.EventArgs e)
		{
            // sender must be a MenuItem; its id selects the command.
            this.ProcessCommand(this.idProvider.GetId((MenuItem)sender));
		}

        private void OnToolbarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
        }

        private void OnToolstripButtonClick(object sender, EventArgs e)
        {
            // Tag holds the same command id that the matching menu item uses, so the toolbar and
            // the menu share one code path.
            string id = (string)((System.Windows.Forms.ToolStripButton)sender).Tag;
            this.ProcessCommand(id);
        }

        /// <summary>
        /// Dispatches every UI command by id. An exception from any command is caught and shown in
        /// a message box instead of being passed to the caller.
        /// </summary>
        private void ProcessCommand(string id)
        {
            try
            {
                switch (id)
                {
                    #region File Menu Options
                    case "File.Print":
                        // Prints only when the user confirms. Print raises BeginPrint and then
                        // PrintPage for each page.
                        PrintDialog pd = new PrintDialog();
                        pd.Document = printDocument;
                        if (pd.ShowDialog() == DialogResult.OK)
                        {
                            printDocument.Print();
                        }
                        break;
                    case "File.PrintPreview":
                        PrintPreviewDialog form = new PrintPreviewDialog();
                        form.Document = printDocument;
                        // Shows one page at a time, in a window maximized like this form or sized
                        // to match it.
                        form.PrintPreviewControl.Columns = 1;
                        form.PrintPreviewControl.Rows = 1;
                        form.FormBorderStyle = FormBorderStyle.Sizable;
                        if (this.WindowState == FormWindowState.Maximized)
                        {
                            form.WindowState = FormWindowState.Maximized;
                        }
                        else
                        {
                            form.SetBounds(20, 20, this.Width, this.Height);
                        }
                        form.ShowDialog();
                        break;
                    case "File.PrintSetup":
                        PageSetupDialog psd = new PageSetupDialog();
                        // Keeps margins at zero, matching the print document defaults.
                        psd.MinMargins = new Margins(0, 0, 0, 0);
                        psd.AllowMargins = false;
                        psd.Document = printDocument;
                        psd.ShowDialog();
                        break;
                    case "File.Close":
                        this.Close();
                        break;
                    #endregion
                    #region View Menu Options
                    case "View.Toolbar":
                        this.lvToolStrip.Visible = !this.lvToolStrip.Visible;
                        this.viewMenuToolbar.Checked = this.lvToolStrip.Visible;
                        break;
                    case "View.Settings":
                        // Toggles the check mark first, then shows or hides the panel only when
                        // its current state disagrees.
                        this.viewMenuSettings.Checked = !this.viewMenuSettings.Checked;
                        if (this.viewMenuSettings.Checked && settingsPanel.IsHidden)
                        {
                            settingsPanel.Show();
                        }
                        else if (!this.viewMenuSettings.Checked && !settingsPanel.IsHidden)
                        {
                            settingsPanel.Hide();
                        }
                        break;
                    #endregion
                    case "Options.Graph":
                        if (this.graphOptionsForm != null)
                        {
                            graphOptionsForm.ShowDialog();
                        }
                        break;
                    #region Help Menu Options
                    case "Help.Contents":
                        System.Windows.Forms.MessageBox.Show(Strings.LKEY_186, Strings.LKEY_185,
                                                             MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    #endregion
                    default:
                        // Unknown ids are only written to the trace output.
                        Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                        break;
                }
            }
            catch (Exception ee)
            {
                System.Windows.Forms.MessageBox.Show(ee.Message, Strings.LKEY_155);
            }
        }

        /// <summary>
        /// Re-arms the print delegate at the start of every job, so a preview followed by a real
        /// print both draw the graph.
        /// </summary>
        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            this.printMethods = new PrintInvoker(PrintGraph);
            //Process pending messages so the graph is up to date when printed.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Draws one page: the logo at the top right, then the graph clipped and shifted into the
        /// area below it.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            //Create objects needed for the exercise description to display
            StringFormat stringFormat = new StringFormat();
            Font titleFont = new Font("Arial", 12, System.Drawing.FontStyle.Bold);
            SolidBrush fontBrush = new SolidBrush(Color.Black);

            //Compute correctly the size of the margins for the not hardMargin printer
            RectangleF aPrintRect;

            PrinterBounds bounds = new PrinterBounds(e);

            // If the visible clip is larger than the page in either direction, the margin size is
            // used; otherwise the visible clip size is used. Example with margins
            // (100,100,650,900), hard margins 20 and 15, and a clip of 800x1050 inside an 850x1100
            // page: the result is (120,115,760,1035).
            if ((e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width) || (e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height))
            {
                aPrintRect = new RectangleF(e.MarginBounds.Left + bounds.HardMarginLeft,
                                                    e.MarginBounds.Top + bounds.HardMarginTop,
                                                    (e.MarginBounds.Width - 2 * bounds.HardMarginLeft),
                                                    (e.MarginBounds.Height - bounds.HardMarginTop));
            }
            else
            {
                aPrintRect = new RectangleF(e.MarginBounds.Left + bounds.HardMarginLeft,
                                                    e.MarginBounds.Top + bounds.HardMarginTop,
                                                    (e.Graphics.VisibleClipBounds.Width - 2 * bounds.HardMarginLeft),
                                                    (e.Graphics.VisibleClipBounds.Height - bounds.HardMarginTop));
            }



            #region Ajout de l'image Zallevia
            Image logo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
            // Width over height, e.g. 1.5 for a 300x200 logo, which is then drawn 100 high.
            float ratio = (float)logo.Width/logo.Height;
            // The logo is drawn 150 wide, 25 from the top and 200 left of the right margin; its
            // height follows the aspect ratio.
            float heightDrawn = 150 / ratio;
            e.Graphics.DrawImage(logo, e.MarginBounds.Right - 200, 25, 150, heightDrawn);
            #endregion

            // compute image size to fit the page
            float height = aPrintRect.Height - heightDrawn;
            // The graph area loses the logo height, for example 1035 - 100 = 935, and starts 20
            // units below the logo.
            float width = aPrintRect.Width;

            // The container saves the graphics state, so the clip and translation set for the
            // graph are undone by EndContainer. The translation reads VisibleClipBounds after the
            // clip is set, so it starts from the clipped area's left edge.
            GraphicsContainer container = e.Graphics.BeginContainer();

            //Clip the drawing to the printable region below the logo
            e.Graphics.Clip = new Region(new RectangleF((int)aPrintRect.Left,
                (int)(aPrintRect.Top + heightDrawn + 20), (int)width, (int)height));

            //Adjust the translation and scale of the drawing so the picture
            //can be drawn anywhere during the print
            e.Graphics.TranslateTransform(e.Graphics.VisibleClipBounds.Left + 50, aPrintRect.Top + heightDrawn + 20);

            //Print the graph and check whether more pages are needed
            if (this.printMethods != null)
            {
                // Invoke runs the delegate synchronously on the thread that owns this form's
                // handle.
                this.Invoke(this.printMethods, new object[] { e });
                // PrintGraph always reports no more pages, so the delegate is cleared after the
                // first page and each job prints a single page.
                if (e.HasMorePages == false)
                {
                    this.printMethods = null;
                }
                if (this.printMethods != null)
                {
                    e.HasMorePages = true;
                }
            }

            //Reset parameters that has been modified earlier
            e.Graphics.ResetTransform();
            // Restores the state saved before clipping and translation.
            e.Graphics.EndContainer(container);
            e.Graphics.ResetClip();
        }

        /// <summary>
        /// Draws the graph panel onto printer graphics that are already clipped and translated,
        /// then ends the job.
        /// </summary>
        private void PrintGraph(PrintPageEventArgs e)
        {
            this.graphGraphicPanel.Print(e.Graphics);
            e.HasMorePages = false;
        }

    }
}
