/*
 * Modal dialog for editing the graph title and the two axis titles. Pressing OK writes the three
 * text boxes into the application module's settings. Pressing Cancel leaves the settings as they
 * were. The constructor builds the controls, then applies the current thread's UI culture.
 * OnTranslate relabels the caption, labels and buttons from the Strings resource type, using the
 * same keys that InitializeComponent registers with the language provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Reflection;
using RaltaLia.Instruments.LVGraph.Resources.Translation;




namespace RaltaLia.Instruments.LVGraph
{
    /// <summary>
    /// Dialog for editing the graph title and the axis titles.
    /// </summary>
    public class LVGraphOptionsForm : LVForm
    {
        #region FormElements

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds each control's translation key. It is created inside components, so Dispose
        /// releases it along with the container.
        /// </summary>
        private LVLanguagePropertyProvider languageProvider;

        private LVLabel labelTitle;
        private LVLabel labelXAxis;
        private LVLabel labelYAxis;
        private LVTextBox textBoxTitle;
        private LVTextBox textBoxXAxis;
        private LVTextBox textBoxYAxis;
        private LVButton buttonOK;
        private LVButton buttonCancel;

        #endregion FormElements
        #region Constructors

        /// <summary>
        /// LVGraphOptionsForm constructor
        /// </summary>
        public LVGraphOptionsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //add this form to translation manager
            SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);

        }

        #endregion Constructors

        #region Form_Events

       
        /// <summary>
        /// OK button click event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {   
            // The indices are LVGraphSettings.Setting values cast to int. The settings constructor
            // adds its entries in enum order with these same values as ids, so GraphTitle is entry
            // 23.
            LVCommonSettings set = LVGraph.GetApp().Module.Settings;
            // Text is stored unchanged, so an empty box writes an empty string, the same as the
            // setting's default.
            set[(int)LVGraphSettings.Setting.GraphTitle].Value = textBoxTitle.Text;
            set[(int)LVGraphSettings.Setting.XAxisTitle].Value = textBoxXAxis.Text;
            set[(int)LVGraphSettings.Setting.YAxisTitle].Value = textBoxYAxis.Text;
            // Ends the modal dialog as Cancel does, through DialogResult: the dialog is hidden,
            // not disposed, so the instance and its controls survive for the next showing. Hide()
            // alone left the owner disabled under Mono.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Cancel button click event handler.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is Cancel, so a dialog shown with ShowDialog also returns
            // Cancel; the handler only hides the form, and no setting is written.
            Hide();
        }

        #endregion Form_Events
        #region Translation

        /// <summary>
        /// Looks up translations for the assembly that contains this form.
        /// </summary>
        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager( Assembly.GetExecutingAssembly() );
        }

        public void Translate(string language)
        {
            LVLanguage.SetLanguage(language);
        }

        /// <summary>
        /// Base elements are translated first, then this form's own controls.
        /// </summary>
        public override void OnTranslate(object sender, System.EventArgs e)
        {
            //translate base elements
            base.OnTranslate(sender, e);

            Type t = typeof(Strings);
       
            // Each key must match the one set with SetTranslationID in InitializeComponent;
            // renaming a key means changing both places.
            LVThreadSafe.SetPropertyFromResKey(labelXAxis, t, "LKEY_171", "Text");
            LVThreadSafe.SetPropertyFromResKey(labelYAxis, t, "LKEY_172", "Text");                        
            LVThreadSafe.SetPropertyFromResKey(labelTitle, t, "LKEY_170", "Text");
            LVThreadSafe.SetPropertyFromResKey(buttonOK, t, "LKEY_173", "Text");
            LVThreadSafe.SetPropertyFromResKey(buttonCancel, t, "LKEY_174", "Text");
            LVThreadSafe.SetPropertyFromResKey(this, t, "LKEY_169", "Text");
        }

        #endregion Translation
        #region Dispose

        /// <summary>
        /// The components container owns languageProvider, so disposing it releases the provider;
        /// this happens only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (  components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }

        #endregion Dispose
        #region GeneratedFormCode

        /// <summary>
        /// Tab order runs through the three text boxes (3–5), then OK and Cancel (6–7).
        /// AcceptButton makes Enter run buttonOK_Click, and CancelButton makes Escape click Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.labelTitle = new RaltaLia.Windows.Forms.LVLabel();
            this.labelXAxis = new RaltaLia.Windows.Forms.LVLabel();
            this.labelYAxis = new RaltaLia.Windows.Forms.LVLabel();
            this.buttonOK = new RaltaLia.Windows.Forms.LVButton();
            this.buttonCancel = new RaltaLia.Windows.Forms.LVButton();
            this.textBoxTitle = new RaltaLia.Windows.Forms.LVTextBox();
            this.textBoxXAxis = new RaltaLia.Windows.Forms.LVTextBox();
            this.textBoxYAxis = new RaltaLia.Windows.Forms.LVTextBox();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(11, 25);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(27, 13);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Title";
            this.languageProvider.SetTranslationID(this.labelTitle, "LKEY_170");
            // 
            // labelXAxis
            // 
            this.labelXAxis.AutoSize = true;
            this.labelXAxis.Location = new System.Drawing.Point(11, 54);
            this.labelXAxis.Name = "labelXAxis";
            this.labelXAxis.Size = new System.Drawing.Size(35, 13);
            this.labelXAxis.TabIndex = 1;
            this.labelXAxis.Text = "X-axis";
            this.languageProvider.SetTranslationID(this.labelXAxis, "LKEY_171");
            // 
            // labelYAxis
            // 
            this.labelYAxis.AutoSize = true;
            this.labelYAxis.Location = new System.Drawing.Point(11, 84);
            this.labelYAxis.Name = "labelYAxis";
            this.labelYAxis.Size = new System.Drawing.Size(35, 13);
            this.labelYAxis.TabIndex = 2;
            this.labelYAxis.Text = "Y-axis";
            this.languageProvider.SetTranslationID(this.labelYAxis, "LKEY_172");
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(318, 19);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.languageProvider.SetTranslationID(this.buttonOK, "LKEY_173");
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(318, 51);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.buttonCancel, "LKEY_174");
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(77, 22);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(224, 20);
            this.textBoxTitle.TabIndex = 3;
            // 
            // textBoxXAxis
            // 
            this.textBoxXAxis.Location = new System.Drawing.Point(77, 51);
            this.textBoxXAxis.Name = "textBoxXAxis";
            this.textBoxXAxis.Size = new System.Drawing.Size(224, 20);
            this.textBoxXAxis.TabIndex = 4;
            // 
            // textBoxYAxis
            // 
            this.textBoxYAxis.Location = new System.Drawing.Point(77, 81);
            this.textBoxYAxis.Name = "textBoxYAxis";
            this.textBoxYAxis.Size = new System.Drawing.Size(224, 20);
            this.textBoxYAxis.TabIndex = 5;
            // 
            // LVGraphOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(405, 119);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxYAxis);
            this.Controls.Add(this.textBoxXAxis);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelYAxis);
            this.Controls.Add(this.labelXAxis);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpFileName = "DataTableNET0.chm";
            this.HelpKeyword = "html/OptionsMenuGraph.htm";
            this.mHelpProvider.SetHelpKeyword(this, "html/OptionsMenuGraph.htm");
            this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVGraphOptionsForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Graph Options";
            this.languageProvider.SetTranslationID(this, "LKEY_169");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion GeneratedFormCode
    }
}
