/*
 * Lets the user arrange 18 meter labels on a fixed 3-by-6 grid by drag and drop, and choose how
 * many columns and rows count as visible, for each of four layouts picked in a combo box. Each
 * layout has a committed entry (meterPositionLayout, nbColsLayout, nbRowsLayout) and an edit entry
 * (the temp arrays). Dialog edits write only the edit entry. OK moves the edit entries into the
 * committed ones and writes the shown grid and counts to the module settings, and Cancel copies
 * the committed entries back. meterPosition mirrors the grid on screen, and SwitchLabels also
 * swaps meters on the module form's metering panel during a drag. Labels in the visible block are
 * red and all others black.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Collections;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.VelleNo
{
    public class VelleNoLayoutForm : LVForm
    {
        const int nbRow = 3;
        const int nbColumn = 6;
        /// <summary>
        /// Committed visible column count per layout, where slot 0..3 belongs to combo item
        /// "1".."4"; OK fills it from tempNbColsLayout.
        /// </summary>
        int[] nbColsLayout = new int[4];
        /// <summary>
        /// Edit copy of the column counts, written by the column up-down and the Default button
        /// while the dialog is open.
        /// </summary>
        int[] tempNbColsLayout = new int[4];
        int[] nbRowsLayout = new int[4];
        int[] tempNbRowsLayout = new int[4];
        /// <summary>
        /// Layout number (1..4, as in the combo box) last confirmed with OK; the arrays use it
        /// minus one, so the starting value 1 means slot 0.
        /// </summary>
        int lastLayoutOK = 1;

        /// <summary>
        /// meterPosition[row][col] holds the tag of the meter shown in that cell; the default is
        /// row-major, so row 1, column 2 holds 1 * 6 + 2 = 8.
        /// </summary>
        int[][] meterPosition;  //contains meter position in the grid (position ordering is defined here (because this class is the only one initializing it))
        /// <summary>
        /// Committed grid per layout slot, in the same [row][col] = tag shape as meterPosition.
        /// </summary>
        int[][][] meterPositionLayout;
        int[][][] tempMeterPositionLayout; //temporary table used for modification used in positioning form before applying changes to meterPosition

        public VelleNoLayoutForm()
        {
            // The table arrays must be filled before the combo index is set below, because that
            // raises OnLayoutChanged, which reads the temp arrays and moves the labels that
            // InitializeGrid has created.
            InitializeComponent();

            //Creates and initialize meter position array
            meterPosition = new int[nbRow][];
            meterPositionLayout = new int[4][][];
            tempMeterPositionLayout = new int[4][][];
            for (int i = 0; i < meterPosition.Length; i++)
            {
                meterPosition[i] = new int[nbColumn];
                for (int j = 0; j < meterPosition[i].Length; j++)
                    meterPosition[i][j] = i * nbColumn + j;
            }
            //default Layout values
            for (int i = 0; i < 4; i++)
            {
                nbColsLayout[i] = nbColumn;
                nbRowsLayout[i] = nbRow;
                meterPositionLayout[i] = CloneTwoDimensionalArray(meterPosition);
                //copy on temp to have default things set if forms is not managed to be shown.
                tempNbColsLayout[i] =  nbColumn;
                tempNbRowsLayout[i] = nbRow;
                tempMeterPositionLayout[i] = CloneTwoDimensionalArray(meterPositionLayout[i]);
            }
            InitializeGrid();
            layoutComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets the resource maanger for the form (for language functions)
        /// </summary>
        /// <returns></returns>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Translates the form in the specified language.
        /// </summary>
        /// <param name="language"></param>
        public void Translate(string language)
        {
            LVLanguage.SetLanguage( language );
        }

        public override void OnTranslate(object sender, EventArgs e)
        {
            // The resource keys match the translation IDs set on the same controls in
            // InitializeComponent, and each text is set through LVThreadSafe.
            base.OnTranslate (sender, e);

            Type m_rs = typeof(RaltaLia.Instruments.VelleNo.Resources.Translation.Strings);

            LVThreadSafe.SetPropertyFromResKey(nbRowLabel, m_rs, "LayoutNbrRow", "Text");
            LVThreadSafe.SetPropertyFromResKey(label1, m_rs, "LayoutNbrCol", "Text");
            LVThreadSafe.SetPropertyFromResKey(label2, m_rs, "Layout", "Text");
            LVThreadSafe.SetPropertyFromResKey(defaultButton, m_rs, "LayoutDefault", "Text");
            LVThreadSafe.SetPropertyFromResKey(okButton, m_rs, "Ok", "Text");
            LVThreadSafe.SetPropertyFromResKey(cancelButton, m_rs, "Cancel", "Text");
            LVThreadSafe.SetPropertyFromResKey(this, m_rs, "Layout", "Text");
        }

        //Methods
        public int[][][] MeterPositionLayout
        {
            // Returns the committed array itself, not a copy, so a caller that changes an entry
            // changes the form's committed state.
            get
            {
                return meterPositionLayout;
            }
        }

        //sets and copy the corresponding matrices (changes effective)
        public void SetMeterPositionLayout(int index, int[][] value)
        {
            // Stores separate clones in the committed slot and the edit slot, so the two slots
            // share no row array with value or with each other; index is the 0-based slot.
            meterPositionLayout[index] = CloneTwoDimensionalArray(value);
            tempMeterPositionLayout[index] = CloneTwoDimensionalArray(value);
        }

        public int[] NbColsLayout
        {
            get
            {
                return nbColsLayout;
            }
        }
        //sets and copy the corresponding matrices (changes effective)
        public void SetNbColsLayoutLayout(int index, int value)
        {
            // Writes both copies, so a later edit session and a later Cancel both start from this
            // value.
            nbColsLayout[index] = value;
            tempNbColsLayout[index] = value;
        }

        public int[] NbRowsLayout
        {
            get
            {
                return nbRowsLayout;
            }
        }
        //sets and copy the corresponding matrices (changes effective)
        public void SetNbRowsLayoutLayout(int index, int value)
        {
            nbRowsLayout[index] = value;
            tempNbRowsLayout[index] = value;
        }

        /// <summary>
        /// OnLoad selects this layout in the combo box and loads the stored metering layout into
        /// its slot.
        /// </summary>
        public int LastLayoutOK
        {
            get
            {
                return lastLayoutOK;
            }
            set
            {
                lastLayoutOK = value;
            }
        }

        #region Methods
        //Initializes grid and puts the labels on the grid (used at Constructor level)
        protected void InitializeGrid()
        {   
            DragAndDropLabel lbl;
             for (int i = 0; i < nbRow; i++)
            {
                for (int j = 0; j < nbColumn; j++)
                {
                    // Each label's tag is its row-major index: row 2, column 3 gives tag 15, name
                    // "Label15" and text "M16". Tags link labels to meterPosition values, and the
                    // unique names let label_DragOver detect a drop onto the dragged label itself.
                    lbl = new DragAndDropLabel();
                    lbl.Name = "Label" + (i * nbColumn + j).ToString();
                    lbl.Text = "M" + (i * nbColumn + j + 1).ToString();
                    lbl.Tag = i * nbColumn + j;
                    lbl.ForeColor = Color.Red;
                    lbl.DragDrop += new DragEventHandler(this.label_DragDrop);
                    lbl.DragOver += new DragEventHandler(this.label_DragOver);
                    lbl.MouseDown += new MouseEventHandler(this.label_MouseDown);
                    tableLayoutPanel.Controls.Add(lbl, j, i);
                }
            }
        }
        //Switches position of labels (used in drag and drop method)
        protected void SwitchLabels(Control control1, Control control2)
        {
            VelleNoModuleForm mf = (VelleNoModuleForm) VelleNo.GetApp().Module.ModuleForm;
            int indexParam1 = -1, indexParam2 = -1, xParam1 = -1, xParam2 = -1;
            tableLayoutPanel.SuspendLayout();
            // Both labels are taken out of the panel and added back at each other's cell;
            // SuspendLayout holds the relayout until both are placed.
            tableLayoutPanel.Controls.RemoveAt(tableLayoutPanel.Controls.IndexOf(control1));
            tableLayoutPanel.Controls.RemoveAt(tableLayoutPanel.Controls.IndexOf(control2));
            int colIndex1 = tableLayoutPanel.GetColumn(control1);
            int rowIndex1 = tableLayoutPanel.GetRow(control1);
            int colIndex2 = tableLayoutPanel.GetColumn(control2);
            int rowIndex2 = tableLayoutPanel.GetRow(control2);
            tableLayoutPanel.Controls.Add(control1, colIndex2, rowIndex2); //switches controls on the grid
            tableLayoutPanel.Controls.Add(control2, colIndex1, rowIndex1);
            // Swaps the meters at the same (column, row) cells on the live metering panel. These
            // swaps change no setting, which is why cancelButton_Click hands the stored layout to
            // the panel again.
            mf.MeteringGraphicPanel.ModifyMeterPosition(colIndex1, rowIndex1, colIndex2, rowIndex2); //switches corresponding meters in meterPanel
            tableLayoutPanel.ResumeLayout();
            //inverts positions in array
            for (int i = 0; i < meterPosition.Length; i++)
            {
                for (int j = 0; j < meterPosition[i].Length; j++)
                {
                    if (meterPosition[i][j] == (int)control1.Tag)
                    {
                        indexParam1 = i;
                        xParam1 = j;
                    }
                    if (meterPosition[i][j] == (int)control2.Tag)
                    {
                        indexParam2 = i;
                        xParam2 = j;
                    }
                }

            }
            // Swaps only when both tags were found. Example: dropping M3 (tag 2 at row 0, column
            // 2) on M9 (tag 8 at row 1, column 2) leaves meterPosition[0][2] = 8 and
            // meterPosition[1][2] = 2.
            if (indexParam1 >= 0 && xParam1 >= 0 && indexParam2 >= 0 && xParam2 >= 0)
            {
                int temp = meterPosition[indexParam1][xParam1];
                meterPosition[indexParam1][xParam1] = meterPosition[indexParam2][xParam2];
                meterPosition[indexParam2][xParam2] = temp;
            }
            // Colors depend on the cell, so the two moved labels are recolored for their new
            // cells.
            AssignLabelColors();
            //Update temp cache
            int key = Convert.ToInt32(layoutComboBox.SelectedItem);
            tempMeterPositionLayout[key - 1] = CloneTwoDimensionalArray(meterPosition);
        }

        //Reorganizes meter position on grid (used at Load event)
        protected void ReorganizeMeters(int[][] layoutToReorganize)
        {
            // meterPosition gets its own clone, because SwitchLabels and the Default button write
            // into meterPosition in place and must not alter the cached layout passed in.
            meterPosition = CloneTwoDimensionalArray(layoutToReorganize);
            //makes and array from controls collection (moves and disposes controls in tableLayout)
            ArrayList arrayLabels = new ArrayList();
            // Removes from the end so that RemoveAt(i) never shifts a control that has not been
            // visited yet.
            for (int i = tableLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                arrayLabels.Add(tableLayoutPanel.Controls[i]);
                tableLayoutPanel.Controls.RemoveAt(i);
            }
            Point meterGridIndex;
            for (int i = 0; i < arrayLabels.Count; i++)
            {
                // GetSpecificMeter returns the row in X and the column in Y, so Add receives (Y,
                // X) as (column, row). Example: tag 8 at row 1, column 2 gives Point(1, 2) and
                // Add(label, 2, 1).
                meterGridIndex = this.GetSpecificMeter(meterPosition, (int)((DragAndDropLabel)arrayLabels[i]).Tag);
                tableLayoutPanel.Controls.Add((DragAndDropLabel)arrayLabels[i], meterGridIndex.Y, meterGridIndex.X);
            }
        }

        //Finds indexes of specific meter in a array
        protected Point GetSpecificMeter(int[][] table, int tag)
        {
            // Scans row by row and returns the first cell that holds the tag, as (row, column).
            for (int i = 0; i < table.Length; i++)
                for (int j = 0; j < table[i].Length; j++)
                    if (table[i][j] == tag)
                        return new Point(i, j);
            // (-1, -1) marks a tag that is not in the table.
            return new Point(-1, -1);
        }

        /// <summary>
        /// Init tableLayout on load (overrides event)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
            // Setting SelectedItem can raise OnLayoutChanged, which arranges the grid from the
            // edit cache. The next lines then replace that slot with the stored MeteringLayout
            // setting, so the stored grid is what is shown.
            layoutComboBox.SelectedItem = lastLayoutOK.ToString();
            //loads positions
            meterPositionLayout[lastLayoutOK - 1] = CloneTwoDimensionalArray(((int[][])settings[VelleNoSettings.Setting.MeteringLayout].Value));
            tempMeterPositionLayout[lastLayoutOK - 1] = CloneTwoDimensionalArray(meterPositionLayout[lastLayoutOK - 1]);
            ReorganizeMeters(meterPositionLayout[lastLayoutOK - 1]);
            //loads nb cols, rows
            nbColumnUpDown.Value = nbColsLayout[lastLayoutOK - 1];
            nbRowUpDown.Value = nbRowsLayout[lastLayoutOK - 1];
            // Counts equal to the shown ones raise no ValueChanged, so the moved labels are
            // recolored here.
            AssignLabelColors();
            base.OnLoad(e);
        }

        /// <summary>
        /// assign red or black labels according to the nb of Rows and cols
        /// </summary>
        protected void AssignLabelColors()
        {
            // Clamping keeps the bounds inside the 6-by-3 grid. The up-downs already limit values
            // to 1..6 and 1..3.
            int x = (int)nbColumnUpDown.Value;
            int y = (int)nbRowUpDown.Value;
            if (x < 0)
                x = 0;
            else if (x > nbColumn)
                x = nbColumn;
            if (y < 0)
                y = 0;
            else if (y > nbRow)
                y = nbRow;
            // Cells with row < y and col < x form the visible top-left block. Example: 4 columns
            // and 2 rows make 8 labels red and the other 10 black.
            for (int row = 0; row < nbRow; row++)
            {
                for (int col = 0; col < nbColumn; col++)
                {
                    Control control = tableLayoutPanel.GetControlFromPosition(col, row);
                    if (control != null)
                        if (row < y && col < x)
                            control.ForeColor = Color.Red;
                        else
                            control.ForeColor = Color.Black;
                }
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// The label itself is the drag data, which label_DragOver and label_DragDrop read back by
        /// its type.
        /// </summary>
        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).DoDragDrop(sender, DragDropEffects.Move);
        }

        private void label_DragOver(object sender, DragEventArgs e)
        {
            DragAndDropLabel lbl = (DragAndDropLabel)e.Data.GetData(typeof(DragAndDropLabel));
            // Refuses the drop when the pointer is over the dragged label itself, so a label is
            // never swapped with itself.
            if (((Control)sender).Name == lbl.Name)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void label_DragDrop(object sender, DragEventArgs e)
        {
            // sender is the label under the pointer, and the dragged label trades cells with it.
            DragAndDropLabel lbl = (DragAndDropLabel)e.Data.GetData(typeof(DragAndDropLabel));
            SwitchLabels(lbl, (Control)sender); 
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            // These assignments raise ValueChanged only when the value changes, so the edit counts
            // are also written directly below.
            nbRowUpDown.Value = nbRow;
            nbColumnUpDown.Value = nbColumn;
           //copies default setupto temp layout
            for (int i = 0; i < meterPosition.Length; i++)
                for (int j = 0; j < meterPosition[i].Length; j++)
                    meterPosition[i][j] = i * nbColumn + j;
            int key = Convert.ToInt32(layoutComboBox.SelectedItem);
            // The grid is first reset in place to row-major order (tag = row * 6 + column), then
            // cloned into the edit cache and shown.
            tempNbColsLayout[key - 1] = nbColumn;
            tempNbRowsLayout[key - 1] = nbRow;
            tempMeterPositionLayout[key - 1] = CloneTwoDimensionalArray(meterPosition);
            ReorganizeMeters(meterPosition);    //makes the modifications visible
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
            // The settings get the values on screen and a clone of the shown grid, so later swaps
            // in meterPosition do not alter the stored setting.
            settings[VelleNoSettings.Setting.NbVisibleRow].Value = (int)nbRowUpDown.Value;
            settings[VelleNoSettings.Setting.NbVisibleColumn].Value = (int)nbColumnUpDown.Value;
            settings[VelleNoSettings.Setting.MeteringLayout].Value = CloneTwoDimensionalArray(meterPosition);
            lastLayoutOK = Convert.ToInt32(layoutComboBox.SelectedItem);
            //Commits values back to layouts cache
            for (int i = 0; i < 4; i++)
            {
                // Plain assignment, so after this loop the committed slot and the edit slot of
                // each layout refer to the same arrays.
                meterPositionLayout[i] = tempMeterPositionLayout[i];
                nbColsLayout[i] = tempNbColsLayout[i];
                nbRowsLayout[i] = tempNbRowsLayout[i];
            }
            // The form is hidden, not closed, so the instance and its caches are reused the next
            // time it is shown.
            this.Hide();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
            //reverts back cache to its state before edit
            for (int i = 0; i < 4; i++)
            {
                // The next edit session then starts from the values confirmed by the last OK.
                tempMeterPositionLayout[i] = meterPositionLayout[i];
                tempNbColsLayout[i] = nbColsLayout[i];
                tempNbRowsLayout[i] = nbRowsLayout[i];
            }
            // Reloads stored settings to undo live changes. The meter panel swaps done while
            // dragging changed no setting, so the stored layout is handed to the panel again.
            settings.ReloadSettings();
            settings[VelleNoSettings.Setting.MeteringLayout].Value = CloneTwoDimensionalArray((int[][])settings[VelleNoSettings.Setting.MeteringLayout].Value);
            this.Hide();
        }

        private void OnColumnValueChanged(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(layoutComboBox.SelectedItem);
            // Only the edit copy of the selected layout changes; OK commits it.
            tempNbColsLayout[index - 1] = (int)nbColumnUpDown.Value;
            AssignLabelColors();
        }

        private void OnRowValuedChanged(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(layoutComboBox.SelectedItem);
            tempNbRowsLayout[index - 1] = (int)nbRowUpDown.Value;
            AssignLabelColors();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            // Combo item "1".."4" maps to slot 0..3. The grid is rearranged only when that slot
            // holds a cached layout.
            int index = Convert.ToInt32(layoutComboBox.SelectedItem);
            if (tempMeterPositionLayout[index - 1] != null)
                ReorganizeMeters(tempMeterPositionLayout[index - 1]);
            // These assignments raise ValueChanged only when a value differs, so the labels are
            // recolored here as well.
            nbColumnUpDown.Value = tempNbColsLayout[index - 1];
            nbRowUpDown.Value = tempNbRowsLayout[index - 1];
            AssignLabelColors();
        }

        /// <summary>
        /// Tow dimensional array cloner (.net doesn't have this)
        /// </summary>
        /// <param name="sourceArray"></param>
        /// <returns></returns>
        private int[][] CloneTwoDimensionalArray(int[][] sourceArray)
        {
            // Each row is copied into a new array of its own length, so the clone shares no row
            // with sourceArray and later writes to one do not show in the other.
            int[][] clonedArray = new int[sourceArray.Length][];
            for (int i = 0; i < sourceArray.Length; i++)
            {
                clonedArray[i] = new int[sourceArray[i].Length];
                for (int j = 0; j < sourceArray[i].Length; j++)
                    clonedArray[i][j] = sourceArray[i][j];
            }
            return clonedArray;
        }

        private void OnClose(object sender, FormClosingEventArgs e)
        {
            // Closing by the title bar counts as Cancel; the form is hidden there, so the instance
            // stays usable. Mono also raises a UserClosing when OK hides the dialog, once it is
            // no longer visible: that one is no Cancel.
            if (e.CloseReason == CloseReason.UserClosing && this.Visible)
            {
                this.cancelButton_Click(sender, e);
            }
        }

        //saves settings on visibility true
        private void OnShow(object sender, EventArgs e)
        {
            VelleNoSettings settings = (VelleNoSettings)VelleNo.GetApp().Module.Settings;
            // Settings are saved each time the dialog becomes visible. The ReloadSettings call in
            // cancelButton_Click then returns to the values as they were when the dialog opened.
            if (Visible)
                settings.SaveSettings();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.nbRowLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.defaultButton = new RaltaLia.Windows.Forms.LVButton();
            this.okButton = new RaltaLia.Windows.Forms.LVButton();
            this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.nbColumnUpDown = new System.Windows.Forms.NumericUpDown();
            this.layoutComboBox = new System.Windows.Forms.ComboBox();
            this.nbRowUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nbColumnUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRowUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nbRowLabel
            // 
            this.nbRowLabel.Location = new System.Drawing.Point(12, 66);
            this.nbRowLabel.Name = "nbRowLabel";
            this.nbRowLabel.Size = new System.Drawing.Size(125, 23);
            this.nbRowLabel.TabIndex = 4;
            this.nbRowLabel.Text = "Number of Rows:";
            this.languageProvider.SetTranslationID(this.nbRowLabel, "LayoutNbrRow");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Number of Columns:";
            this.languageProvider.SetTranslationID(this.label1, "LayoutNbrCol");
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Layout:";
            this.languageProvider.SetTranslationID(this.label2, "Layout");
            // 
            // defaultButton
            // 
            this.defaultButton.Location = new System.Drawing.Point(12, 241);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(75, 23);
            this.defaultButton.TabIndex = 7;
            this.defaultButton.Text = "Default";
            this.languageProvider.SetTranslationID(this.defaultButton, "LayoutDefault");
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(93, 241);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.languageProvider.SetTranslationID(this.okButton, "Ok");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(174, 241);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.cancelButton, "Cancel");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel.ColumnCount = 6;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel.Location = new System.Drawing.Point(15, 104);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(234, 117);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // nbColumnUpDown
            // 
            this.nbColumnUpDown.Location = new System.Drawing.Point(147, 38);
            this.nbColumnUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nbColumnUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbColumnUpDown.Name = "nbColumnUpDown";
            this.nbColumnUpDown.ReadOnly = true;
            this.nbColumnUpDown.Size = new System.Drawing.Size(38, 20);
            this.nbColumnUpDown.TabIndex = 1;
            this.nbColumnUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nbColumnUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nbColumnUpDown.ValueChanged += new System.EventHandler(this.OnColumnValueChanged);
            // 
            // layoutComboBox
            // 
            this.layoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.layoutComboBox.FormattingEnabled = true;
            this.layoutComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.layoutComboBox.Location = new System.Drawing.Point(137, 11);
            this.layoutComboBox.Name = "layoutComboBox";
            this.layoutComboBox.Size = new System.Drawing.Size(48, 21);
            this.layoutComboBox.TabIndex = 2;
            this.layoutComboBox.SelectedValueChanged += new System.EventHandler(this.OnLayoutChanged);
            // 
            // nbRowUpDown
            // 
            this.nbRowUpDown.Location = new System.Drawing.Point(147, 66);
            this.nbRowUpDown.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nbRowUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbRowUpDown.Name = "nbRowUpDown";
            this.nbRowUpDown.ReadOnly = true;
            this.nbRowUpDown.Size = new System.Drawing.Size(38, 20);
            this.nbRowUpDown.TabIndex = 3;
            this.nbRowUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nbRowUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nbRowUpDown.ValueChanged += new System.EventHandler(this.OnRowValuedChanged);
            // 
            // VelleNoLayoutForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(261, 276);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nbRowLabel);
            this.Controls.Add(this.nbRowUpDown);
            this.Controls.Add(this.layoutComboBox);
            this.Controls.Add(this.nbColumnUpDown);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VelleNoLayoutForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Layout";
            this.languageProvider.SetTranslationID(this, "Layout");
            this.VisibleChanged += new System.EventHandler(this.OnShow);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClose);
            ((System.ComponentModel.ISupportInitialize)(this.nbColumnUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRowUpDown)).EndInit();
            this.ResumeLayout(false);

        }		
        #endregion

        private System.ComponentModel.IContainer components;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        /// <summary>
        /// Holds the 18 drag-and-drop labels in 6 columns and 3 rows.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;
        /// <summary>
        /// Limited to 1..6 and read-only for typing, so only the spin buttons change it.
        /// </summary>
        private NumericUpDown nbColumnUpDown;
        private ComboBox layoutComboBox;
        /// <summary>
        /// Limited to 1..3 and read-only for typing.
        /// </summary>
        private NumericUpDown nbRowUpDown;
        private Label nbRowLabel;
        private Label label1;
        private Label label2;
        private LVButton defaultButton;
        private LVButton okButton;
        private LVButton cancelButton;
    }
}
