namespace RaltaLia.Instruments.DigitalOutputModule
{
    using System;
    using System.Windows.Forms;
    
    
    public class DigitalOutputModuleGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent, RaltaLia.Localization.ITranslatableContainer
    {
        
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        
        private System.Windows.Forms.Panel panelDiagram;
        
        private System.Windows.Forms.Label labelTitle;
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label labelSmallTitle;
        
        private System.Windows.Forms.Label labelSchematic;
        
        private RaltaLia.Windows.Forms.LVLabel digitalOutputControlLabel;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput1;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput2;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput3;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput4;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput5;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput6;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput7;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput8;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput9;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput10;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput11;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput12;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput13;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput14;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput15;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput16;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput17;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput18;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput19;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput20;
        
        private RaltaLia.Windows.Forms.LVLabel labelOutput21;

        private RaltaLia.Windows.Forms.LVLabel labelOutput22;

        private RaltaLia.Windows.Forms.LVLabel labelOutput23;

        private RaltaLia.Windows.Forms.LVLabel labelOutput24;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput1;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput2;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput3;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput4;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput5;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput6;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput7;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput8;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput9;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput10;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput11;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput12;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput13;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput14;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput15;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput16;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput17;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput18;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput19;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput20;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput21;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput22;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput23;

        private RaltaLia.Windows.Forms.LVCheckBox buttonOutput24;

        private DigitalOutputModuleForm moduleForm;
        
        private RaltaLia.GarmeTec.SVG.SVGWebBrowser webBrowser;
        
        private WeifenLuo.WinFormsUI.Docking.DockPanel webBrowserPanel;
        
        private RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.UnitsEnum unitType;
        
        public DigitalOutputModuleGraphicPanel()
        {
            this.InitializeComponent();
            RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
            panelDiagram.Visible = false;
        }
        
        public System.Resources.ResourceManager GetRessMgr()
        {
            return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }
        
        private void OnWebBrowserDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            RaltaLia.GarmeTec.SVG.SvgTranslate.PrepareVisioSVG(this.webBrowser);
            RaltaLia.GarmeTec.SVG.SvgTranslate.Translate(this.webBrowser, RaltaLia.Localization.LVLanguage.GetLanguage(), this.moduleForm.SettingsDigitalOutputModule.GetACNetwork());
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput1
        {
            get
            {
                return this.buttonOutput1;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput2
        {
            get
            {
                return this.buttonOutput2;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput3
        {
            get
            {
                return this.buttonOutput3;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput4
        {
            get
            {
                return this.buttonOutput4;
            }
        }

        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput5
        {
            get
            {
                return this.buttonOutput5;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput6
        {
            get
            {
                return this.buttonOutput6;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput7
        {
            get
            {
                return this.buttonOutput7;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput8
        {
            get
            {
                return this.buttonOutput8;
            }
        }

        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput9
        {
            get
            {
                return this.buttonOutput9;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput10
        {
            get
            {
                return this.buttonOutput10;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput11
        {
            get
            {
                return this.buttonOutput11;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput12
        {
            get
            {
                return this.buttonOutput12;
            }
        }

        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput13
        {
            get
            {
                return this.buttonOutput13;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput14
        {
            get
            {
                return this.buttonOutput14;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput15
        {
            get
            {
                return this.buttonOutput15;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput16
        {
            get
            {
                return this.buttonOutput16;
            }
        }

        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput17
        {
            get
            {
                return this.buttonOutput17;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput18
        {
            get
            {
                return this.buttonOutput18;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput19
        {
            get
            {
                return this.buttonOutput19;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput20
        {
            get
            {
                return this.buttonOutput20;
            }
        }

        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput21
        {
            get
            {
                return this.buttonOutput21;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput22
        {
            get
            {
                return this.buttonOutput22;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput23
        {
            get
            {
                return this.buttonOutput23;
            }
        }
        
        public RaltaLia.Windows.Forms.LVCheckBox ButtonOutput24
        {
            get
            {
                return this.buttonOutput24;
            }
        }

        public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            System.Type stringsType = typeof(RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings);
            this.UpdateDiagram();
            RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.digitalOutputControlLabel, stringsType, "DigitalControlOutputs", "Text", null);
        }
        
        public void UpdateDiagram()
        {
            if ((int)(this.webBrowser.ReadyState) != (int)(0) && (this.webBrowser.ReadyState != System.Windows.Forms.WebBrowserReadyState.Complete))
            {
                this.webBrowser.Stop();
            }
            DigitalOutputModuleSettings settings = ((DigitalOutputModuleForm)(DigitalOutputModule.GetApp().MainForm)).SettingsDigitalOutputModule;
            RaltaLia.Windows.Forms.LVThreadSafe.SetProperty(this.labelSchematic, "Text", "");
            System.Type stringsType = typeof(RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings);
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.FunctionType)(settings["Function"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.FunctionType)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.FunctionType.OnOff))
            {
                this.webBrowser.SetDocument(RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Images.OnOff);
                RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.labelTitle, stringsType, "TitleOnOff", "Text", null);
                RaltaLia.Windows.Forms.LVThreadSafe.SetProperty(this.labelSmallTitle, "Text", "");
            }
        }
        
        public virtual void UpdateData(RaltaLia.Acq.LVAcqData inputData)
        {
        }
        
        public void UnitsChanged(RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal.UnitsEnum units)
        {
            this.unitType = units;
        }
        
        private void OnLoad(object sender, System.EventArgs e)
        {
            this.moduleForm = ((DigitalOutputModuleForm)(DigitalOutputModule.GetApp().MainForm));
            
            this.moduleForm.SettingsDigitalOutputModule["Function"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output1"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output2"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output3"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output4"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output5"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output6"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output7"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output8"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output9"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output10"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output11"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output12"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output13"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output14"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output15"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output16"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output17"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output18"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output19"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output20"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output21"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output22"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output23"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsDigitalOutputModule["Output24"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

            webBrowser.Enabled = false;

            this.UpdateDiagram();
        }
        
        private void OnButtonOutput1Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output1"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output1"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output1"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput2Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output2"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output2"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output2"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput3Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output3"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output3"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output3"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput4Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output4"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output4"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output4"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput5Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output5"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output5"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output5"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput6Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output6"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output6"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output6"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }

        private void OnButtonOutput7Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output7"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output7"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output7"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput8Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output8"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output8"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output8"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput9Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output9"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output9"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output9"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput10Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output10"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output10"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output10"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput11Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output11"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output11"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output11"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput12Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output12"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output12"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output12"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput13Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output13"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output13"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output13"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput14Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output14"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output14"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output14"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput15Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output15"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output15"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output15"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput16Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output16"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output16"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output16"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput17Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output17"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output17"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output17"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput18Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output18"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output18"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output18"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput19Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output19"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output19"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output19"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput20Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output20"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output20"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output20"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput21Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output21"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output21"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output21"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }

        private void OnButtonOutput22Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output22"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output22"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output22"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput23Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output23"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output23"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output23"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnButtonOutput24Click(object sender, System.EventArgs e)
        {
            if ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output24"].Value) != (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off))
            {
                this.moduleForm.SettingsDigitalOutputModule["Output24"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.Off;
            }
            else
            {
                this.moduleForm.SettingsDigitalOutputModule["Output24"].Value = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On;
            }
        }
        
        private void OnSettingsChanged(Object obj, RaltaLia.Settings.SettingEventArgs args)
        {
            DigitalOutputModuleSettings settings = this.moduleForm.SettingsDigitalOutputModule;
            switch (args.Setting.Name) {
                case "Function":
                    this.UpdateDiagram();
                    break;
                
                case "Output1":
                    this.buttonOutput1.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output1"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output2":
                    this.buttonOutput2.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output2"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output3":
                    this.buttonOutput3.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output3"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output4":
                    this.buttonOutput4.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output4"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output5":
                    this.buttonOutput5.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output5"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output6":
                    this.buttonOutput6.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output6"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output7":
                    this.buttonOutput7.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output7"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output8":
                    this.buttonOutput8.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output8"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output9":
                    this.buttonOutput9.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output9"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output10":
                    this.buttonOutput10.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output10"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output11":
                    this.buttonOutput11.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output11"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output12":
                    this.buttonOutput12.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output12"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output13":
                    this.buttonOutput13.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output13"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output14":
                    this.buttonOutput14.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output14"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output15":
                    this.buttonOutput15.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output15"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output16":
                    this.buttonOutput16.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output16"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output17":
                    this.buttonOutput17.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output17"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output18":
                    this.buttonOutput18.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output18"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output19":
                    this.buttonOutput19.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output19"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output20":
                    this.buttonOutput20.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output20"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;

                case "Output21":
                    this.buttonOutput21.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output21"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output22":
                    this.buttonOutput22.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output22"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output23":
                    this.buttonOutput23.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output23"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                
                case "Output24":
                    this.buttonOutput24.Checked = ((RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(this.moduleForm.SettingsDigitalOutputModule["Output24"].Value) == (RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum)(RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum.On));
                    break;
                }
        }
        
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
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.panelDiagram = new System.Windows.Forms.Panel();
            this.labelSchematic = new System.Windows.Forms.Label();
            this.labelSmallTitle = new System.Windows.Forms.Label();
            this.webBrowser = new RaltaLia.GarmeTec.SVG.SVGWebBrowser();
            this.labelTitle = new System.Windows.Forms.Label();
            this.webBrowserPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.digitalOutputControlLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput1 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput2 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput3 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput4 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput5 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput6 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput7 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput8 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput9 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput10 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput11 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput12 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput13 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput14 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput15 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput16 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput17 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput18 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput19 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput20 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput21 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput22 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput23 = new RaltaLia.Windows.Forms.LVLabel();
            this.labelOutput24 = new RaltaLia.Windows.Forms.LVLabel();
            this.buttonOutput1 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput2 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput3 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput4 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput5 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput6 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput7 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput8 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput9 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput10 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput11 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput12 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput13 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput14 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput15 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput16 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput17 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput18 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput19 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput20 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput21 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput22 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput23 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.buttonOutput24 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.panelDiagram.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDiagram
            // 
            this.panelDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDiagram.BackColor = System.Drawing.Color.White;
            this.panelDiagram.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDiagram.Controls.Add(this.labelSchematic);
            this.panelDiagram.Controls.Add(this.labelSmallTitle);
            this.panelDiagram.Controls.Add(this.webBrowser);
            this.panelDiagram.Controls.Add(this.labelTitle);
            this.panelDiagram.Controls.Add(this.webBrowserPanel);
            this.panelDiagram.Location = new System.Drawing.Point(0, 0);
            this.panelDiagram.Name = "panelDiagram";
            this.panelDiagram.Size = new System.Drawing.Size(604, 297);
            this.panelDiagram.TabIndex = 9;
            // 
            // labelSchematic
            // 
            this.labelSchematic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSchematic.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSchematic.Location = new System.Drawing.Point(12, 57);
            this.labelSchematic.Name = "labelSchematic";
            this.labelSchematic.Size = new System.Drawing.Size(576, 18);
            this.labelSchematic.TabIndex = 4;
            this.labelSchematic.Text = "Schematic diagram";
            this.labelSchematic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSmallTitle
            // 
            this.labelSmallTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSmallTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSmallTitle.Location = new System.Drawing.Point(3, 35);
            this.labelSmallTitle.Name = "labelSmallTitle";
            this.labelSmallTitle.Size = new System.Drawing.Size(594, 20);
            this.labelSmallTitle.TabIndex = 3;
            this.labelSmallTitle.Text = "SMALL TITLE";
            this.labelSmallTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(7, 78);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(594, 179);
            this.webBrowser.TabIndex = 5;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.OnWebBrowserDocumentCompleted);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(3, 9);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(594, 26);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "TITLE";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // webBrowserPanel
            // 
            this.webBrowserPanel.ActiveAutoHideContent = null;
            this.webBrowserPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowserPanel.DockBackColor = System.Drawing.Color.White;
            this.webBrowserPanel.DockTabStatusDocument = false;
            this.webBrowserPanel.DockTabStatusToolWindow = false;
            this.webBrowserPanel.Location = new System.Drawing.Point(4, 78);
            this.webBrowserPanel.Name = "webBrowserPanel";
            this.webBrowserPanel.Size = new System.Drawing.Size(593, 179);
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
            this.webBrowserPanel.Skin = dockPanelSkin1;
            this.webBrowserPanel.TabIndex = 6;
            // 
            // digitalOutputControlLabel
            // 
            this.digitalOutputControlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.digitalOutputControlLabel.Location = new System.Drawing.Point(40, 15);
            this.digitalOutputControlLabel.Name = "digitalOutputControlLabel";
            this.digitalOutputControlLabel.Size = new System.Drawing.Size(152, 23);
            this.digitalOutputControlLabel.TabIndex = 15;
            this.digitalOutputControlLabel.Text = "Digital Output Control";
            this.digitalOutputControlLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput1
            // 
            this.labelOutput1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput1.Location = new System.Drawing.Point(39, 40);
            this.labelOutput1.Name = "labelOutput1";
            this.labelOutput1.Size = new System.Drawing.Size(21, 21);
            this.labelOutput1.TabIndex = 15;
            this.labelOutput1.Text = "1";
            this.labelOutput1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput2
            // 
            this.labelOutput2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput2.Location = new System.Drawing.Point(64, 40);
            this.labelOutput2.Name = "labelOutput2";
            this.labelOutput2.Size = new System.Drawing.Size(21, 21);
            this.labelOutput2.TabIndex = 15;
            this.labelOutput2.Text = "2";
            this.labelOutput2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput3
            // 
            this.labelOutput3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput3.Location = new System.Drawing.Point(89, 40);
            this.labelOutput3.Name = "labelOutput3";
            this.labelOutput3.Size = new System.Drawing.Size(21, 21);
            this.labelOutput3.TabIndex = 15;
            this.labelOutput3.Text = "3";
            this.labelOutput3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput4
            // 
            this.labelOutput4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput4.Location = new System.Drawing.Point(114, 40);
            this.labelOutput4.Name = "labelOutput4";
            this.labelOutput4.Size = new System.Drawing.Size(21, 21);
            this.labelOutput4.TabIndex = 15;
            this.labelOutput4.Text = "4";
            this.labelOutput4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput5
            // 
            this.labelOutput5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput5.Location = new System.Drawing.Point(139, 40);
            this.labelOutput5.Name = "labelOutput5";
            this.labelOutput5.Size = new System.Drawing.Size(21, 21);
            this.labelOutput5.TabIndex = 15;
            this.labelOutput5.Text = "5";
            this.labelOutput5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput6
            // 
            this.labelOutput6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput6.Location = new System.Drawing.Point(164, 40);
            this.labelOutput6.Name = "labelOutput6";
            this.labelOutput6.Size = new System.Drawing.Size(21, 21);
            this.labelOutput6.TabIndex = 15;
            this.labelOutput6.Text = "6";
            this.labelOutput6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput7
            // 
            this.labelOutput7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput7.Location = new System.Drawing.Point(189, 40);
            this.labelOutput7.Name = "labelOutput7";
            this.labelOutput7.Size = new System.Drawing.Size(21, 21);
            this.labelOutput7.TabIndex = 15;
            this.labelOutput7.Text = "7";
            this.labelOutput7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput8
            // 
            this.labelOutput8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput8.Location = new System.Drawing.Point(214, 40);
            this.labelOutput8.Name = "labelOutput8";
            this.labelOutput8.Size = new System.Drawing.Size(21, 21);
            this.labelOutput8.TabIndex = 15;
            this.labelOutput8.Text = "8";
            this.labelOutput8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput9
            // 
            this.labelOutput9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput9.Location = new System.Drawing.Point(239, 40);
            this.labelOutput9.Name = "labelOutput9";
            this.labelOutput9.Size = new System.Drawing.Size(21, 21);
            this.labelOutput9.TabIndex = 15;
            this.labelOutput9.Text = "9";
            this.labelOutput9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput10
            // 
            this.labelOutput10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput10.Location = new System.Drawing.Point(264, 40);
            this.labelOutput10.Name = "labelOutput10";
            this.labelOutput10.Size = new System.Drawing.Size(21, 21);
            this.labelOutput10.TabIndex = 15;
            this.labelOutput10.Text = "10";
            this.labelOutput10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput11
            // 
            this.labelOutput11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput11.Location = new System.Drawing.Point(289, 40);
            this.labelOutput11.Name = "labelOutput11";
            this.labelOutput11.Size = new System.Drawing.Size(21, 21);
            this.labelOutput11.TabIndex = 15;
            this.labelOutput11.Text = "11";
            this.labelOutput11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput12
            // 
            this.labelOutput12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput12.Location = new System.Drawing.Point(314, 40);
            this.labelOutput12.Name = "labelOutput12";
            this.labelOutput12.Size = new System.Drawing.Size(21, 21);
            this.labelOutput12.TabIndex = 15;
            this.labelOutput12.Text = "12";
            this.labelOutput12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput13
            // 
            this.labelOutput13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput13.Location = new System.Drawing.Point(39, 85);
            this.labelOutput13.Name = "labelOutput13";
            this.labelOutput13.Size = new System.Drawing.Size(21, 21);
            this.labelOutput13.TabIndex = 15;
            this.labelOutput13.Text = "13";
            this.labelOutput13.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput14
            // 
            this.labelOutput14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput14.Location = new System.Drawing.Point(64, 85);
            this.labelOutput14.Name = "labelOutput14";
            this.labelOutput14.Size = new System.Drawing.Size(21, 21);
            this.labelOutput14.TabIndex = 15;
            this.labelOutput14.Text = "14";
            this.labelOutput14.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput15
            // 
            this.labelOutput15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput15.Location = new System.Drawing.Point(89, 85);
            this.labelOutput15.Name = "labelOutput15";
            this.labelOutput15.Size = new System.Drawing.Size(21, 21);
            this.labelOutput15.TabIndex = 15;
            this.labelOutput15.Text = "15";
            this.labelOutput15.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput16
            // 
            this.labelOutput16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput16.Location = new System.Drawing.Point(114, 85);
            this.labelOutput16.Name = "labelOutput16";
            this.labelOutput16.Size = new System.Drawing.Size(21, 21);
            this.labelOutput16.TabIndex = 15;
            this.labelOutput16.Text = "16";
            this.labelOutput16.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput17
            // 
            this.labelOutput17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput17.Location = new System.Drawing.Point(139, 85);
            this.labelOutput17.Name = "labelOutput17";
            this.labelOutput17.Size = new System.Drawing.Size(21, 21);
            this.labelOutput17.TabIndex = 15;
            this.labelOutput17.Text = "17";
            this.labelOutput17.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput18
            // 
            this.labelOutput18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput18.Location = new System.Drawing.Point(164, 85);
            this.labelOutput18.Name = "labelOutput18";
            this.labelOutput18.Size = new System.Drawing.Size(21, 21);
            this.labelOutput18.TabIndex = 15;
            this.labelOutput18.Text = "18";
            this.labelOutput18.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput19
            // 
            this.labelOutput19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput19.Location = new System.Drawing.Point(189, 85);
            this.labelOutput19.Name = "labelOutput19";
            this.labelOutput19.Size = new System.Drawing.Size(21, 21);
            this.labelOutput19.TabIndex = 15;
            this.labelOutput19.Text = "19";
            this.labelOutput19.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput20
            // 
            this.labelOutput20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput20.Location = new System.Drawing.Point(214, 85);
            this.labelOutput20.Name = "labelOutput20";
            this.labelOutput20.Size = new System.Drawing.Size(21, 21);
            this.labelOutput20.TabIndex = 15;
            this.labelOutput20.Text = "20";
            this.labelOutput20.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput21
            // 
            this.labelOutput21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput21.Location = new System.Drawing.Point(239, 85);
            this.labelOutput21.Name = "labelOutput21";
            this.labelOutput21.Size = new System.Drawing.Size(21, 21);
            this.labelOutput21.TabIndex = 15;
            this.labelOutput21.Text = "21";
            this.labelOutput21.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput22
            // 
            this.labelOutput22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput22.Location = new System.Drawing.Point(264, 85);
            this.labelOutput22.Name = "labelOutput22";
            this.labelOutput22.Size = new System.Drawing.Size(21, 21);
            this.labelOutput22.TabIndex = 15;
            this.labelOutput22.Text = "22";
            this.labelOutput22.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput23
            // 
            this.labelOutput23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput23.Location = new System.Drawing.Point(289, 85);
            this.labelOutput23.Name = "labelOutput23";
            this.labelOutput23.Size = new System.Drawing.Size(21, 21);
            this.labelOutput23.TabIndex = 15;
            this.labelOutput23.Text = "23";
            this.labelOutput23.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // labelOutput24
            // 
            this.labelOutput24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOutput24.Location = new System.Drawing.Point(314, 85);
            this.labelOutput24.Name = "labelOutput24";
            this.labelOutput24.Size = new System.Drawing.Size(21, 21);
            this.labelOutput24.TabIndex = 15;
            this.labelOutput24.Text = "24";
            this.labelOutput24.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // buttonOutput1
            // 
            this.buttonOutput1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput1.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput1.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput1.Location = new System.Drawing.Point(40, 60);
            this.buttonOutput1.Name = "buttonOutput1";
            this.buttonOutput1.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput1.TabIndex = 11;
            this.buttonOutput1.UseVisualStyleBackColor = true;
            this.buttonOutput1.Click += new System.EventHandler(this.OnButtonOutput1Click);
            // 
            // buttonOutput2
            // 
            this.buttonOutput2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput2.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput2.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput2.Location = new System.Drawing.Point(65, 60);
            this.buttonOutput2.Name = "buttonOutput2";
            this.buttonOutput2.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput2.TabIndex = 13;
            this.buttonOutput2.UseVisualStyleBackColor = true;
            this.buttonOutput2.Click += new System.EventHandler(this.OnButtonOutput2Click);
            // 
            // buttonOutput3
            // 
            this.buttonOutput3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput3.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput3.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput3.Location = new System.Drawing.Point(90, 60);
            this.buttonOutput3.Name = "buttonOutput3";
            this.buttonOutput3.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput3.TabIndex = 13;
            this.buttonOutput3.UseVisualStyleBackColor = true;
            this.buttonOutput3.Click += new System.EventHandler(this.OnButtonOutput3Click);
            // 
            // buttonOutput4
            // 
            this.buttonOutput4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput4.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput4.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput4.Location = new System.Drawing.Point(115, 60);
            this.buttonOutput4.Name = "buttonOutput4";
            this.buttonOutput4.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput4.TabIndex = 13;
            this.buttonOutput4.UseVisualStyleBackColor = true;
            this.buttonOutput4.Click += new System.EventHandler(this.OnButtonOutput4Click);
            // 
            // buttonOutput5
            // 
            this.buttonOutput5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput5.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput5.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput5.Location = new System.Drawing.Point(140, 60);
            this.buttonOutput5.Name = "buttonOutput5";
            this.buttonOutput5.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput5.TabIndex = 13;
            this.buttonOutput5.UseVisualStyleBackColor = true;
            this.buttonOutput5.Click += new System.EventHandler(this.OnButtonOutput5Click);
            // 
            // buttonOutput6
            // 
            this.buttonOutput6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput6.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput6.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput6.Location = new System.Drawing.Point(165, 60);
            this.buttonOutput6.Name = "buttonOutput6";
            this.buttonOutput6.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput6.TabIndex = 13;
            this.buttonOutput6.UseVisualStyleBackColor = true;
            this.buttonOutput6.Click += new System.EventHandler(this.OnButtonOutput6Click);
            // 
            // buttonOutput7
            // 
            this.buttonOutput7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput7.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput7.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput7.Location = new System.Drawing.Point(190, 60);
            this.buttonOutput7.Name = "buttonOutput7";
            this.buttonOutput7.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput7.TabIndex = 13;
            this.buttonOutput7.UseVisualStyleBackColor = true;
            this.buttonOutput7.Click += new System.EventHandler(this.OnButtonOutput7Click);
            // 
            // buttonOutput8
            // 
            this.buttonOutput8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput8.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput8.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput8.Location = new System.Drawing.Point(215, 60);
            this.buttonOutput8.Name = "buttonOutput8";
            this.buttonOutput8.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput8.TabIndex = 13;
            this.buttonOutput8.UseVisualStyleBackColor = true;
            this.buttonOutput8.Click += new System.EventHandler(this.OnButtonOutput8Click);
            // 
            // buttonOutput9
            // 
            this.buttonOutput9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput9.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput9.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput9.Location = new System.Drawing.Point(240, 60);
            this.buttonOutput9.Name = "buttonOutput9";
            this.buttonOutput9.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput9.TabIndex = 13;
            this.buttonOutput9.UseVisualStyleBackColor = true;
            this.buttonOutput9.Click += new System.EventHandler(this.OnButtonOutput9Click);
            // 
            // buttonOutput10
            // 
            this.buttonOutput10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput10.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput10.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput10.Location = new System.Drawing.Point(265, 60);
            this.buttonOutput10.Name = "buttonOutput10";
            this.buttonOutput10.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput10.TabIndex = 13;
            this.buttonOutput10.UseVisualStyleBackColor = true;
            this.buttonOutput10.Click += new System.EventHandler(this.OnButtonOutput10Click);
            // 
            // buttonOutput11
            // 
            this.buttonOutput11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput11.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput11.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput11.Location = new System.Drawing.Point(290, 60);
            this.buttonOutput11.Name = "buttonOutput11";
            this.buttonOutput11.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput11.TabIndex = 13;
            this.buttonOutput11.UseVisualStyleBackColor = true;
            this.buttonOutput11.Click += new System.EventHandler(this.OnButtonOutput11Click);
            // 
            // buttonOutput12
            // 
            this.buttonOutput12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput12.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput12.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput12.Location = new System.Drawing.Point(315, 60);
            this.buttonOutput12.Name = "buttonOutput12";
            this.buttonOutput12.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput12.TabIndex = 13;
            this.buttonOutput12.UseVisualStyleBackColor = true;
            this.buttonOutput12.Click += new System.EventHandler(this.OnButtonOutput12Click);
            // 
            // buttonOutput13
            // 
            this.buttonOutput13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput13.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput13.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput13.Location = new System.Drawing.Point(40, 105);
            this.buttonOutput13.Name = "buttonOutput13";
            this.buttonOutput13.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput13.TabIndex = 13;
            this.buttonOutput13.UseVisualStyleBackColor = true;
            this.buttonOutput13.Click += new System.EventHandler(this.OnButtonOutput13Click);
            // 
            // buttonOutput14
            // 
            this.buttonOutput14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput14.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput14.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput14.Location = new System.Drawing.Point(65, 105);
            this.buttonOutput14.Name = "buttonOutput14";
            this.buttonOutput14.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput14.TabIndex = 13;
            this.buttonOutput14.UseVisualStyleBackColor = true;
            this.buttonOutput14.Click += new System.EventHandler(this.OnButtonOutput14Click);
            // 
            // buttonOutput15
            // 
            this.buttonOutput15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput15.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput15.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput15.Location = new System.Drawing.Point(90, 105);
            this.buttonOutput15.Name = "buttonOutput15";
            this.buttonOutput15.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput15.TabIndex = 13;
            this.buttonOutput15.UseVisualStyleBackColor = true;
            this.buttonOutput15.Click += new System.EventHandler(this.OnButtonOutput15Click);
            // 
            // buttonOutput16
            // 
            this.buttonOutput16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput16.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput16.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput16.Location = new System.Drawing.Point(115, 105);
            this.buttonOutput16.Name = "buttonOutput16";
            this.buttonOutput16.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput16.TabIndex = 13;
            this.buttonOutput16.UseVisualStyleBackColor = true;
            this.buttonOutput16.Click += new System.EventHandler(this.OnButtonOutput16Click);
            // 
            // buttonOutput17
            // 
            this.buttonOutput17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput17.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput17.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput17.Location = new System.Drawing.Point(140, 105);
            this.buttonOutput17.Name = "buttonOutput17";
            this.buttonOutput17.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput17.TabIndex = 13;
            this.buttonOutput17.UseVisualStyleBackColor = true;
            this.buttonOutput17.Click += new System.EventHandler(this.OnButtonOutput17Click);
            // 
            // buttonOutput18
            // 
            this.buttonOutput18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput18.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput18.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput18.Location = new System.Drawing.Point(165, 105);
            this.buttonOutput18.Name = "buttonOutput18";
            this.buttonOutput18.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput18.TabIndex = 13;
            this.buttonOutput18.UseVisualStyleBackColor = true;
            this.buttonOutput18.Click += new System.EventHandler(this.OnButtonOutput18Click);
            // 
            // buttonOutput19
            // 
            this.buttonOutput19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput19.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput19.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput19.Location = new System.Drawing.Point(190, 105);
            this.buttonOutput19.Name = "buttonOutput19";
            this.buttonOutput19.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput19.TabIndex = 13;
            this.buttonOutput19.UseVisualStyleBackColor = true;
            this.buttonOutput19.Click += new System.EventHandler(this.OnButtonOutput19Click);
            // 
            // buttonOutput20
            // 
            this.buttonOutput20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput20.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput20.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput20.Location = new System.Drawing.Point(215, 105);
            this.buttonOutput20.Name = "buttonOutput20";
            this.buttonOutput20.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput20.TabIndex = 13;
            this.buttonOutput20.UseVisualStyleBackColor = true;
            this.buttonOutput20.Click += new System.EventHandler(this.OnButtonOutput20Click);
            // 
            // buttonOutput21
            // 
            this.buttonOutput21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput21.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput21.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput21.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput21.Location = new System.Drawing.Point(240, 105);
            this.buttonOutput21.Name = "buttonOutput21";
            this.buttonOutput21.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput21.TabIndex = 13;
            this.buttonOutput21.UseVisualStyleBackColor = true;
            this.buttonOutput21.Click += new System.EventHandler(this.OnButtonOutput21Click);
            // 
            // buttonOutput22
            // 
            this.buttonOutput22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput22.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput22.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput22.Location = new System.Drawing.Point(265, 105);
            this.buttonOutput22.Name = "buttonOutput22";
            this.buttonOutput22.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput22.TabIndex = 13;
            this.buttonOutput22.UseVisualStyleBackColor = true;
            this.buttonOutput22.Click += new System.EventHandler(this.OnButtonOutput22Click);
            // 
            // buttonOutput23
            // 
            this.buttonOutput23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput23.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput23.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput23.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput23.Location = new System.Drawing.Point(290, 105);
            this.buttonOutput23.Name = "buttonOutput23";
            this.buttonOutput23.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput23.TabIndex = 13;
            this.buttonOutput23.UseVisualStyleBackColor = true;
            this.buttonOutput23.Click += new System.EventHandler(this.OnButtonOutput23Click);
            // 
            // buttonOutput24
            // 
            this.buttonOutput24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutput24.Appearance = System.Windows.Forms.Appearance.Normal;
            this.buttonOutput24.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOutput24.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutput24.Location = new System.Drawing.Point(315, 105);
            this.buttonOutput24.Name = "buttonOutput24";
            this.buttonOutput24.Size = new System.Drawing.Size(21, 21);
            this.buttonOutput24.TabIndex = 13;
            this.buttonOutput24.UseVisualStyleBackColor = true;
            this.buttonOutput24.Click += new System.EventHandler(this.OnButtonOutput24Click);
            // 
            // DigitalOutputModuleGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(604, 170);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.digitalOutputControlLabel);
            this.Controls.Add(this.labelOutput1);
            this.Controls.Add(this.labelOutput2);
            this.Controls.Add(this.labelOutput3);
            this.Controls.Add(this.labelOutput4);
            this.Controls.Add(this.labelOutput5);
            this.Controls.Add(this.labelOutput6);
            this.Controls.Add(this.labelOutput7);
            this.Controls.Add(this.labelOutput8);
            this.Controls.Add(this.labelOutput9);
            this.Controls.Add(this.labelOutput10);
            this.Controls.Add(this.labelOutput11);
            this.Controls.Add(this.labelOutput12);
            this.Controls.Add(this.labelOutput13);
            this.Controls.Add(this.labelOutput14);
            this.Controls.Add(this.labelOutput15);
            this.Controls.Add(this.labelOutput16);
            this.Controls.Add(this.labelOutput17);
            this.Controls.Add(this.labelOutput18);
            this.Controls.Add(this.labelOutput19);
            this.Controls.Add(this.labelOutput20);
            this.Controls.Add(this.labelOutput21);
            this.Controls.Add(this.labelOutput22);
            this.Controls.Add(this.labelOutput23);
            this.Controls.Add(this.labelOutput24);
            this.Controls.Add(this.buttonOutput1);
            this.Controls.Add(this.buttonOutput2);
            this.Controls.Add(this.buttonOutput3);
            this.Controls.Add(this.buttonOutput4);
            this.Controls.Add(this.buttonOutput5);
            this.Controls.Add(this.buttonOutput6);
            this.Controls.Add(this.buttonOutput7);
            this.Controls.Add(this.buttonOutput8);
            this.Controls.Add(this.buttonOutput9);
            this.Controls.Add(this.buttonOutput10);
            this.Controls.Add(this.buttonOutput11);
            this.Controls.Add(this.buttonOutput12);
            this.Controls.Add(this.buttonOutput13);
            this.Controls.Add(this.buttonOutput14);
            this.Controls.Add(this.buttonOutput15);
            this.Controls.Add(this.buttonOutput16);
            this.Controls.Add(this.buttonOutput17);
            this.Controls.Add(this.buttonOutput18);
            this.Controls.Add(this.buttonOutput19);
            this.Controls.Add(this.buttonOutput20);
            this.Controls.Add(this.buttonOutput21);
            this.Controls.Add(this.buttonOutput22);
            this.Controls.Add(this.buttonOutput23);
            this.Controls.Add(this.buttonOutput24);
            this.Controls.Add(this.panelDiagram);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DigitalOutputModuleGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.panelDiagram.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
