/*
 * Shows a Setting object in a dockable property-grid panel, keeps the panel caption and tab text
 * translated, and repaints the grid whenever the setting raises RefreshNotification. Turning the
 * mouse wheel over the panel or the grid steps the selected property's value through its
 * converter. This only happens when the converter implements IStepConverter and the setting is not
 * read-only. Closing the panel only hides it, so the same instance can be shown again. InitGrid
 * must be called with a setting before wheel stepping or refresh notifications have any effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Instruments.LVSvc.Resources.Translation;
using RaltaLia.GarmeTec;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVSvc
{
    /// <summary>
    /// Summary description for LVSvcSettingsPanel.
    /// </summary>
    public class LVSvcSettingsPanel : DockContent
    {
        private System.ComponentModel.IContainer components = null;
        private LVPropertyGrid propertyGrid;

        protected string strRes = "";
        protected string strKey = "";
        private RaltaLia.PropertyBag selectedBag = new RaltaLia.PropertyBag();
        private string serialNumber = "";
        #region Constructor
        /// <summary>
        /// Runs the parameterless constructor first so the grid exists. The caption is looked up
        /// only when both the resource name and the key are non-empty; otherwise Text keeps its
        /// designer value.
        /// </summary>
        public LVSvcSettingsPanel(Assembly assmbly, string ressources, string key)
            : this()
        {

            strRes = ressources;
            strKey = key;

            // Get dynamic translation
            if (strRes != "" && strKey != "")
                this.Text = Setting.GetText(assmbly, strRes, strKey);
        }

        public LVSvcSettingsPanel()
        {
            InitializeComponent();

            // Both the panel and the grid are hooked, so a wheel turn reaching either one goes to
            // OnMouseWheel.
            this.MouseWheel += new MouseEventHandler(OnMouseWheel);
            propertyGrid.MouseWheel += new MouseEventHandler(OnMouseWheel);
        }
        #endregion

        #region Initialization in terms of a new sender setting
        public void InitGrid(Setting setting)
        {
            // Subscribing before the grid shows the setting means any later change the setting
            // reports repaints the grid.
            setting.RefreshNotification += new EventHandler(OnRefreshNotification);
            setting.Translate();
            this.propertyGrid.SelectedObject = setting;
            RefreshGrid();
        }
        /// <summary>
        /// Setting the serial number does not touch TabText; it only appears after the next
        /// OnTranslate.
        /// </summary>
        public void SetSerialNumber(string value)
        {
            this.serialNumber = value;
        }
        #endregion

        #region Translation
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            // With serial "1234" the tab reads the LKEY_126 text followed by " - 1234"; with no
            // serial set, it ends in " - ".
            this.TabText = Strings.LKEY_126 + " - " + serialNumber;
            Translate();
        }
        public void Translate()
        {
            // Get dynamic translation
            if (strRes != "" && strKey != "")
                this.Text = Setting.GetText(this.GetType().Assembly, strRes, strKey);
            if (this.propertyGrid.SelectedObject is Setting)
                ((Setting)propertyGrid.SelectedObject).Translate();
        }
        #endregion

        #region Refreshment
        public void RefreshGrid()
        {
            LVThreadSafe.Refresh(this.propertyGrid);
        }
        #endregion

        #region Access to the settings
        public LVSvcSettings Settings
        {
            get
            {
                // This is a direct cast, so a main form of another type throws
                // InvalidCastException. Null is returned only when MainForm itself is null.
                LVSvcModuleForm svcApp = (LVSvcModuleForm)(LVSvc.GetApp().MainForm);
                if (svcApp != null)
                {
                    return svcApp.SettingsSvc;
                }

                return null;
            }
        }
        #endregion

        public int Splitter
        {
            get
            {
                return this.propertyGrid.GetSplitterPos();
            }
            set
            {
                propertyGrid.SetSplitterTo(value);
            }
        }

        #region Event based methods for handling form-related tasks

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Cancelling the close keeps the form and its selected setting alive, so showing it
            // again needs no new InitGrid.
            e.Cancel = true;


        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            int i = 0;
            int x = 0;
            int y = 0;
            bool bModifierDown = false;

            if (!IsDisposed)
            {
                if (propertyGrid.SelectedObject == null)
                    return;

                // Update only if the selected object is up-to-date
                if (propertyGrid.SelectedGridItem.PropertyDescriptor != null && typeof(RaltaLia.Settings.Setting).IsInstanceOfType(propertyGrid.SelectedObject))
                {
                    SettingModifier setMod = ((RaltaLia.Settings.Setting)propertyGrid.SelectedObject)[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];

                    // Only handle wheel if the converter supports stepping
                    if (setMod.TypeConverter.GetInterface("IStepConverter") != null)
                    {

                        // Divides by one wheel notch of 120. For example, Delta 240 gives 2 steps
                        // and -120 gives -1, while a partial delta under 120 truncates to 0 steps.
                        i = (int)(e.Delta / 120.0);
                        x = e.X;
                        y = e.Y;

                        // Do not scroll if the setting is read-only.
                        if (!setMod.ReadOnly)
                        {
                            // True only when Control is the sole modifier held, so Ctrl+Shift
                            // counts as false.
                            bModifierDown = ModifierKeys == Keys.Control;
                            ((IStepConverter)setMod.Converter).MouseWheel(i, x, y, bModifierDown, setMod);
                            RefreshGrid();
                        }
                    }
                }
            }
        }

        private void OnRefreshNotification(object sender, EventArgs e)
        {
            RefreshGrid();
        }
        #endregion

        private void OnShown(object sender, EventArgs e)
        {
            // Shown fires only on the first display, so this sets 190 once and overrides any value
            // set through Splitter before that.
            this.propertyGrid.SetSplitterTo(190);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The grid is anchored on all four sides so it resizes with the panel. It starts
        /// categorized with its toolbar hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVSvcSettingsPanel));
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // LVSvcSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVSvcSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.Shown += new System.EventHandler(this.OnShown);
            this.ResumeLayout(false);

        }
        #endregion
    }

    public class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
