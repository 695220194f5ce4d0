/*
 * Shows a grid of Meter controls, 3 rows by 6 columns, in a dockable window and keeps the
 * MeteringLayout setting in step with where each meter sits. That setting is a jagged int array
 * indexed [row][column], holding meter tags. The constructor builds the grid with one meter per
 * cell. OnLoad then subscribes to changes of that setting, so each change rebuilds the grid
 * through ReorganizeMeters, and after that it calls the InitializeMeters hook. Dragging one meter
 * onto another swaps their cells and writes the swap back to the setting. Right-clicking a meter
 * records its cell and opens either a mode menu or the main menu, whose items open the layout
 * dialog or the settings for that cell. PrintData draws all 18 meters as a text table, and many
 * virtual methods are left empty for subclasses to fill.
 */
using System;
using System.Windows.Forms;
using RaltaLia;
using System.Drawing;
using RaltaLia.Windows.Forms;
using RaltaLia.Acq;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Localization;
using System.Resources;
using RaltaLia.Instruments.VelleNo.Resources.Translation;
using System.Collections;

namespace RaltaLia.Instruments.VelleNo
{
    public partial class VelleNoGraphicPanel : DockContent, ITranslatableContainer
    {
        #region Attributs

        #region Controls
        /// <summary>
        /// Grid created by InitializeComponent and filled by InitializeGraphic; cells are addressed
        /// by column first, then row.
        /// </summary>
        TableLayoutPanel tableLayout;
        /// <summary>
        /// Row and column counts used by InitializeGraphic to create nbRow × nbColumn meters; they
        /// match the designer's RowCount and ColumnCount, and PrintData hard-codes cells of a
        /// 6-column, 3-row grid.
        /// </summary>
        private int nbRow = 3;
        private int nbColumn = 6;
        #endregion

        #region Variables
        /// <summary>
        /// Stored by SetModule9063Index and kept protected so subclasses can read it.
        /// </summary>
        protected int module9063Index;
        /// <summary>
        /// Cell of the last right-clicked meter, with X holding the column and Y the row; it stays
        /// (0,0) until the first right-click.
        /// </summary>
        private Point selectedMeterPosition;
        #endregion

        #region Menus
        /// <summary>
        /// Both items carry Tag strings that OnMainContextMenuItemClick switches on.
        /// </summary>
        private ToolStripMenuItem layoutContextMenuItem;
        private ToolStripMenuItem meterSettingsContextMenuItem;
        /// <summary>
        /// Shown instead of the main menu when the click lands on a meter child tagged
        /// "Meter.Mode"; its items are filled by the InitModeContextMenu override.
        /// </summary>
        protected ContextMenuStrip modeContextMenuStrip;
        #endregion

        /// <summary>
        /// Protected slot for subclasses; no code in this class assigns it.
        /// </summary>
        protected LVAcqData lastAcquisition;

        #region Menu
        /// <summary>
        /// Holds the Layout and Meter Settings items, and its ItemClicked event is wired to
        /// OnMainContextMenuItemClick in the designer code.
        /// </summary>
        private ContextMenuStrip mainContextMenuStrip;
        #endregion

        #endregion

        #region Implements ITranslatableContainer

        /// <summary>
        /// Method of the ITranslatableContainer interface.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            // Looks up the translation resources belonging to the assembly that contains this
            // panel.
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #endregion

        #region Getters/Setters
        /// <summary>
        /// Read-only: the grid size is fixed once InitializeGraphic has run.
        /// </summary>
        public int NbRow
        {
            get { return nbRow; }
        }

        public int NbColumn
        {
            get { return nbColumn; }
        }

        /// <summary>
        /// Gives subclasses and callers access to the grid so they can look up meters with
        /// GetControlFromPosition.
        /// </summary>
        public TableLayoutPanel TableLayout
        {
            get { return tableLayout; }
        }

        /// <summary>
        /// Returned by value, so a caller gets a copy of the column/row pair and cannot change the
        /// stored one.
        /// </summary>
        public Point SelectedMeterPosition
        {
            get { return selectedMeterPosition; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public VelleNoGraphicPanel()
        {
            // InitializeComponent must run first because it creates tableLayout; InitializeGraphic
            // adds the meters to it and would fail on a null panel.
            InitializeComponent();
            // Each meter is created here, before OnLoad runs, so the layout handlers always find
            // all 18 controls.
            InitializeGraphic();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the meters
        /// </summary>
        public virtual void InitializeMeters()
        {
        }

        /// <summary>
        /// Update the meters reading
        /// </summary>
        /// <param name="inputData">Acqusition data</param>
        public virtual void UpdateData(LVAcqData inputData)
        {
        }

        /// <summary>
        /// Print the meters data on the printer
        /// </summary>
        /// <param name="g">Graphic</param>
        /// <param name="offset">Offset of printing</param>
        public void PrintData(Graphics g, Point offset)
        {
            // Printing geometry: sx and dx are 30, sy and dy are 33, so the table is 16×30 = 480
            // units wide. Horizontal rules sit at y + k×33 for k from 1 to 20, and text for band k
            // starts at offset.Y + 8 + k×33.
            int x = offset.X;
            int y = offset.Y;
            // x1 works out to offset.X + 9, so each text column starts 9 units right of its
            // vertical rule at the same multiple of 30. For example, with offset (100,50) the
            // description text starts at x 169 against the rule at 160.
            int x1 = offset.X + 64 - 55;
            int dx = 30;
            // The 8-unit drop places each text line inside its band. With offset.Y = 50, band 4
            // runs from 182 to 215 and its text starts at 190.
            int y1 = offset.Y + 8;
            int dy = 33;
            int sx = 30;
            int sy = 33;
            SolidBrush black = new SolidBrush(Color.Black);
            Pen blackPen = new Pen(Color.Black);
            Font font = new Font("Microsoft Sans Serif", (float)(12), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Font fontB = new Font("Microsoft Sans Serif", (float)(12), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

            // Dessin des lignes du tableau
            g.DrawLine(blackPen, x, y + sy, x + (16 * sx), y + sy);
            // Twenty horizontal rules produce 19 bands: one header band followed by 18 meter
            // bands.
            g.DrawLine(blackPen, x, y + (2 * sy), x + (16 * sx), y + 2 * sy);
            g.DrawLine(blackPen, x, y + (3 * sy), x + (16 * sx), y + 3 * sy);
            g.DrawLine(blackPen, x, y + (4 * sy), x + (16 * sx), y + 4 * sy);
            g.DrawLine(blackPen, x, y + (5 * sy), x + (16 * sx), y + 5 * sy);
            g.DrawLine(blackPen, x, y + (6 * sy), x + (16 * sx), y + 6 * sy);
            g.DrawLine(blackPen, x, y + (7 * sy), x + (16 * sx), y + 7 * sy);
            g.DrawLine(blackPen, x, y + (8 * sy), x + (16 * sx), y + 8 * sy);
            g.DrawLine(blackPen, x, y + (9 * sy), x + (16 * sx), y + 9 * sy);
            g.DrawLine(blackPen, x, y + (10 * sy), x + (16 * sx), y + 10 * sy);
            g.DrawLine(blackPen, x, y + (11 * sy), x + (16 * sx), y + 11 * sy);
            g.DrawLine(blackPen, x, y + (12 * sy), x + (16 * sx), y + 12 * sy);
            g.DrawLine(blackPen, x, y + (13 * sy), x + (16 * sx), y + 13 * sy);
            g.DrawLine(blackPen, x, y + (14 * sy), x + (16 * sx), y + 14 * sy);
            g.DrawLine(blackPen, x, y + (15 * sy), x + (16 * sx), y + 15 * sy);
            g.DrawLine(blackPen, x, y + (16 * sy), x + (16 * sx), y + 16 * sy);
            g.DrawLine(blackPen, x, y + (17 * sy), x + (16 * sx), y + 17 * sy);
            g.DrawLine(blackPen, x, y + (18 * sy), x + (16 * sx), y + 18 * sy);
            g.DrawLine(blackPen, x, y + (19 * sy), x + (16 * sx), y + 19 * sy);
            g.DrawLine(blackPen, x, y + (20 * sy), x + (16 * sx), y + 20 * sy);
            // Vertical rules at 0, 2, 6, 9, 13 and 16 times sx split the table into five columns
            // 60, 120, 90, 120 and 90 units wide, for name, description, mode, unit and value.
            g.DrawLine(blackPen, x, y + sy, x, y + (20 * sy));
            g.DrawLine(blackPen, x + 2 * sx, y + sy, x + 2 * sx, y + 20 * sy);
            g.DrawLine(blackPen, x + 6 * sx, y + sy, x + 6 * sx, y + 20 * sy);
            g.DrawLine(blackPen, x + 9 * sx, y + sy, x + 9 * sx, y + 20 * sy);
            g.DrawLine(blackPen, x + 13 * sx, y + sy, x + 13 * sx, y + 20 * sy);
            g.DrawLine(blackPen, x + 16 * sx, y + sy, x + 16 * sx, y + 20 * sy);

            //Entetes
            g.DrawString(Strings.Meter, fontB, black, x1 - 4, y1 + dy);
            // Headers go in band 1, which leaves bands 2 to 19 for meters. The first header is
            // nudged 4 units left of x1.
            g.DrawString(Strings.PrintDescription, fontB, black, x1 + 2 * dx, y1 + dy);
            g.DrawString(Strings.PrintMode, fontB, black, x1 + 6 * dx, y1 + dy);
            g.DrawString(Strings.PrintScale, fontB, black, x1 + 9 * dx, y1 + dy);
            g.DrawString(Strings.PrintValue, fontB, black, x1 + 13 * dx, y1 + dy);

            //Colonne 1 - Case 1
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 0)).MeterName, font, black, x1, y1 + (2 * dy));
            // Every meter line reads the control at a fixed cell, and each cell must hold a Meter.
            // An empty cell makes the cast yield null and the member access throw.
            // GetControlFromPosition takes the column first, so (0,0) is the top-left cell. The
            // value is printed with the "N3" format, meaning three decimals with group separators.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 0)).Description, font, black, x1 + (2 * dx), y1 + (2 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 2 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 2 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 2 * dy);
            //Colonne 1 - Case 2
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 0)).MeterName, font, black, x1, y1 + (3 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 0)).Description, font, black, x1 + (2 * dx), y1 + (3 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 3 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 3 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 3 * dy);
            //Colonne 1 - Case 3
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 0)).MeterName, font, black, x1, y1 + (4 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 0)).Description, font, black, x1 + (2 * dx), y1 + (4 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 4 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 4 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 4 * dy);
            //Colonne 1 - Case 5
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 0)).MeterName, font, black, x1, y1 + (5 * dy));
            // Within each grid row, only columns 0, 1, 2 and 4 are printed here. For example, cell
            // (4,0) goes to band 5, right after (2,0) in band 4.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 0)).Description, font, black, x1 + (2 * dx), y1 + (5 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 5 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 5 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 5 * dy);

            //Colonne 2 - Case 1
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 1)).MeterName, font, black, x1, y1 + (6 * dy));
            // Cell (0,1) is column 0 of grid row 1, whatever the section label says; grid row 1
            // fills bands 6 to 9.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 1)).Description, font, black, x1 + (2 * dx), y1 + (6 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 6 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 6 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 6 * dy);
            //Colonne 2 - Case 2
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 1)).MeterName, font, black, x1, y1 + (7 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 1)).Description, font, black, x1 + (2 * dx), y1 + (7 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 7 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 7 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 7 * dy);
            //Colonne 2 - Case 3
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 1)).MeterName, font, black, x1, y1 + (8 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 1)).Description, font, black, x1 + (2 * dx), y1 + (8 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 8 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 8 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 8 * dy);
            //Colonne 2 - Case 5
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 1)).MeterName, font, black, x1, y1 + (9 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 1)).Description, font, black, x1 + (2 * dx), y1 + (9 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 9 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 9 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 9 * dy);

            //Colonne 3 - Case 1
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 2)).MeterName, font, black, x1, y1 + (10 * dy));
            // Grid row 2, columns 0, 1, 2 and 4, fills bands 10 to 13.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 2)).Description, font, black, x1 + (2 * dx), y1 + (10 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 10 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 10 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(0, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 10 * dy);
            //Colonne 3 - Case 2
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 2)).MeterName, font, black, x1, y1 + (11 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 2)).Description, font, black, x1 + (2 * dx), y1 + (11 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 11 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 11 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(1, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 11 * dy);
            //Colonne 3 - Case 3
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 2)).MeterName, font, black, x1, y1 + (12 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 2)).Description, font, black, x1 + (2 * dx), y1 + (12 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 12 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 12 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(2, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 12 * dy);
            //Colonne 3 - Case 5
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 2)).MeterName, font, black, x1, y1 + (13 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 2)).Description, font, black, x1 + (2 * dx), y1 + (13 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 13 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 13 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(4, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 13 * dy);

            //Colonne 4 - Case 1
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 0)).MeterName, font, black, x1, y1 + (14 * dy));
            // Column 3 is printed after all rows, from top to bottom, in bands 14 to 16.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 0)).Description, font, black, x1 + (2 * dx), y1 + (14 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 14 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 14 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 14 * dy);
            //Colonne 4 - Case 2
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 1)).MeterName, font, black, x1, y1 + (15 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 1)).Description, font, black, x1 + (2 * dx), y1 + (15 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 15 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 15 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 15 * dy);
            //Colonne 4 - Case 3
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 2)).MeterName, font, black, x1, y1 + (16 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 2)).Description, font, black, x1 + (2 * dx), y1 + (16 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 16 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 16 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(3, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 16 * dy);

            //Colonne 5 - Case 1
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 0)).MeterName, font, black, x1, y1 + (17 * dy));
            // Column 5 comes last, in bands 17 to 19, which completes all 18 cells.
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 0)).Description, font, black, x1 + (2 * dx), y1 + (17 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 0)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 17 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 0)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 17 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 0)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 17 * dy);
            //Colonne 5 - Case 2
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 1)).MeterName, font, black, x1, y1 + (18 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 1)).Description, font, black, x1 + (2 * dx), y1 + (18 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 1)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 18 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 1)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 18 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 1)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 18 * dy);
            //Colonne 5 - Case 3
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 2)).MeterName, font, black, x1, y1 + (19 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 2)).Description, font, black, x1 + (2 * dx), y1 + (19 * dy));
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 2)).Modes.CurrentType.ToString(), font, black, x1 + (6 * dx), y1 + 19 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 2)).Modes.CurrentUnits.CurrentUnit, font, black, x1 + (9 * dx), y1 + 19 * dy);
            g.DrawString(((Meter)TableLayout.GetControlFromPosition(5, 2)).Value.ToString("N3"), font, black, x1 + (13 * dx), y1 + 19 * dy);

            // The pen and brush created at the top are released here once every string and line
            // has been drawn.
            blackPen.Dispose();
            black.Dispose();
            return;
        }

        /// <summary>
        /// Called when the form translate.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            // Keeps old behavior.
            base.OnTranslate(paramSender, paramEvent);

            (mainContextMenuStrip.Items["layoutContextMenuItem"] as ToolStripMenuItem).Text =
                Strings.MenuLayout;

            (mainContextMenuStrip.Items["meterSettingsContextMenuItem"] as ToolStripMenuItem).Text =
                Strings.MenuMeterSettings;
        }

        /// <summary>
        /// Change the meters positions
        /// </summary>
        /// <param name="c1">First meter column number</param>
        /// <param name="r1">First meter row number</param>
        /// <param name="c2">Second meter column number</param>
        /// <param name="r2">Second meter row number</param>
        public virtual void ModifyMeterPosition(int c1, int r1, int c2, int r2)
        {

        }

        /// <summary>
        /// Reponse on meter settings changed
        /// </summary>
        /// <param name="sender">Telling object</param>
        /// <param name="e">Event arguments</param>
        public virtual void OnMeterSettingChanged(object sender, MeterEventArgs e)
        {
        }

        /// <summary>
        /// Invalidate meters to redraw the units text.
        /// </summary>
        /// <param name="types">New hardware AI modes</param>
        public virtual void AIChanged(int[] types)
        {
        }

        /// <summary>
        /// Set the 9063 index in the hardware configurations
        /// </summary>
        /// <param name="index">Index</param>
        public void SetModule9063Index(int index)
        {
            // Only stores the index; nothing in this class reads it back.
            this.module9063Index = index;
        }

        #endregion

        #region Internal methodes
        /// <summary>
        /// Initialises Graphic meter elements
        /// </summary>
        protected void InitializeGraphic()
        {
            // Walks the cells in row-major order. Each meter gets the tag i×nbColumn + j (0 to
            // 17), the Name "M" followed by tag+1, and the tag as its MeterName. For example, i=1
            // and j=2 gives tag 8, Name "M9" and MeterName "8".
            for (int i = 0; i < nbRow; i++)
            {
                for (int j = 0; j < nbColumn; j++)
                {
                    Meter newMeter = new Meter();
                    newMeter.Name = "M" + ((i * nbColumn) + (j + 1)).ToString();
                    newMeter.Value = 0;
                    // The tag is the meter's fixed identity. It moves with the meter when cells
                    // change, and both the MeteringLayout table and the drag handlers match on it.
                    newMeter.Tag = (i * nbColumn) + j;
                    newMeter.MeterName = ((i * nbColumn) + j).ToString();

                    // Every meter gets the same drag, mouse and right-click handlers, so one set
                    // of handlers serves the whole grid through their sender argument.
                    newMeter.DragDrop += new DragEventHandler(meter_DragDrop);
                    newMeter.DragLeave += new EventHandler(meter_DragLeave);
                    newMeter.DragOver += new DragEventHandler(meter_DragOver);
                    newMeter.MouseDown += new MouseEventHandler(meter_MouseDown);
                    newMeter.MeterRightClick += new Meter.MeterRightClickHandler(meter_MeterRightClick);
                    // Meter setting changes are routed to the virtual OnMeterSettingChanged, which
                    // does nothing here.
                    newMeter.MeterSettingChanged += new Meter.MeterSettingChangedHandler(OnMeterSettingChanged);

                    // Controls.Add takes the column (j) before the row (i).
                    tableLayout.Controls.Add(newMeter, j, i);
                }
            }
        }

        /// <summary>
        /// Switch the position of two meters
        /// </summary>
        /// <param name="control1">First meter</param>
        /// <param name="control2">Second meter</param>
        protected void SwitchMeters(Control control1, Control control2)
        {
            // The -1 values mean "tag not found in the layout table", and the swap below is
            // skipped unless both tags are found.
            int p1x = -1, p1y = -1;
            int p2x = -1, p2y = -1;
            int temp;
            // Layout is suspended so the panel is not laid out between the removals and the
            // re-adds.
            tableLayout.SuspendLayout();

            // Both meters are removed before any re-adding, so that neither is added to a cell
            // still occupied by the other.
            tableLayout.Controls.RemoveAt(tableLayout.Controls.IndexOf(control1));
            tableLayout.Controls.RemoveAt(tableLayout.Controls.IndexOf(control2));

            // The cells are read after removal and then crossed over. Dragging the meter at column
            // 0, row 0 onto the one at column 2, row 1 puts the dragged meter at (2,1) and the
            // target at (0,0).
            int c1 = tableLayout.GetColumn(control1);
            int r1 = tableLayout.GetRow(control1);
            int c2 = tableLayout.GetColumn(control2);
            int r2 = tableLayout.GetRow(control2);
            tableLayout.Controls.Add(control1, c2, r2);
            tableLayout.Controls.Add(control2, c1, r1);

            // Hook called with the dragged meter's old cell (c1,r1) and the target's old cell
            // (c2,r2), before layout resumes.
            ModifyMeterPosition(c1, r1, c2, r2);
            tableLayout.ResumeLayout();

            // Works on a copy of the layout table. Array.Clone copies only the outer array, so the
            // inner row arrays are the same objects as in the setting's value.
            int[][] table = (int[][])(((int[][])(VelleNo.GetApp().Module.Settings[(int)VelleNoSettings.Setting.MeteringLayout].Value)).Clone());
            // Searches the [row][column] table for both tags; if a tag appears more than once, the
            // last match in row-major order is kept.
            for (int i = 0; i < table.Length; i++)
            {
                for (int j = 0; j < table[i].Length; j++)
                {
                    if (table[i][j] == (int)control1.Tag)
                    {
                        p1x = i; p1y = j;
                    }
                    if (table[i][j] == (int)control2.Tag)
                    {
                        p2x = i; p2y = j;
                    }
                }
            }

            // The two entries are swapped only when both tags are found; otherwise the table is
            // written back as it was.
            if ((p1x >= 0) && (p1y >= 0) && (p2x >= 0) && (p2y >= 0))
            {
                temp = table[p1x][p1y];
                table[p1x][p1y] = table[p2x][p2y];
                table[p2x][p2y] = temp;
            }
            // Stores a copy of the updated table as the new MeteringLayout value.
            VelleNo.GetApp().Module.Settings[(int)VelleNoSettings.Setting.MeteringLayout].Value = table.Clone();
        }

        /// <summary>
        /// Rebuilds the grid from the MeteringLayout setting by moving each meter, found by its
        /// tag, to the cell the table gives for it.
        /// </summary>
        protected void ReorganizeMeters()
        {
            int[][] table = (int[][])(((int[][])(VelleNo.GetApp().Module.Settings[(int)VelleNoSettings.Setting.MeteringLayout].Value)).Clone());
            ArrayList temp = new ArrayList();

            // Removes from the last index down so the remaining indices stay valid. The list
            // therefore holds the meters in reverse order, which does not matter because each one
            // is placed by its tag.
            for (int i = tableLayout.Controls.Count - 1; i >= 0; i--)
            {
                temp.Add(tableLayout.Controls[i]);
                tableLayout.Controls.RemoveAt(i);
            }

            for (int j = 0; j < temp.Count; j++)
            {
                // GetSpecificMeter returns (row, column), so pos.Y is passed as the column and
                // pos.X as the row. A tag missing from the table gives (-1, -1), which is passed
                // on unchanged.
                Point pos = GetSpecificMeter(table, (int)((temp[j] as Meter).Tag));
                tableLayout.Controls.Add(temp[j] as Meter, pos.Y, pos.X);
            }

            // Hook run after every meter has been re-added, receiving the same table that was used
            // for placement.
            SyncSettingsWithLayout(table);
        }

        protected virtual void SyncSettingsWithLayout(int[][] meterPositions)
        {
        }

        /// <summary>
        /// Returns the first match in row-major order as Point(row, column), which is the reverse
        /// of selectedMeterPosition. For example, a tag at table[1][2] gives Point(1,2), meaning
        /// row 1, column 2. A missing tag gives (-1,-1).
        /// </summary>
        protected Point GetSpecificMeter(int[][] table, int tag)
        {
            for (int i = 0; i < table.Length; i++)
            {
                for (int j = 0; j < table[i].Length; j++)
                {
                    if (table[i][j] == tag)
                    {
                        return new Point(i, j);
                    }
                }
            }
            return new Point(-1, -1);
        }

        protected virtual void InitModeContextMenu(Meter meter)
        {
        }

        /// <summary>
        /// By default the mode menu is allowed for every mode; subclasses can narrow this.
        /// </summary>
        protected virtual bool ValidateRightClickMode(MeterMode mode)
        {
            return true;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// A left-button press starts a move drag carrying the meter itself as data; meter_DragOver
        /// and meter_DragDrop read it back by type.
        /// </summary>
        private void meter_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                (sender as Control).DoDragDrop(sender, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// The right-click can come from the meter or from one of its child controls. A child's
        /// parent is taken as the meter, so the recorded cell is the meter's own.
        /// </summary>
        void meter_MeterRightClick(object sender, MouseEventArgs e)
        {
            bool enableModeResetMenu = false;
            Control s;

            if (!(sender is Meter))
            {
                s = ((sender as Control).Parent as Control);
            }
            else
            {
                s = sender as Control;
            }

            // X takes the column and Y the row; OnMainContextMenuItemClick later passes this pair
            // to the meter settings form.
            selectedMeterPosition.X = this.tableLayout.GetPositionFromControl(s).Column;
            selectedMeterPosition.Y = this.tableLayout.GetPositionFromControl(s).Row;

            enableModeResetMenu = ValidateRightClickMode((s as Meter).Modes);

            // The mode menu needs two things: the clicked control must be tagged "Meter.Mode", and
            // ValidateRightClickMode must allow it. Any other right-click opens the main menu.
            if ((((sender as Control).Tag != null && (sender as Control).Tag.ToString() == "Meter.Mode") &&
                    enableModeResetMenu))
            {
                InitModeContextMenu((s as Meter));
                // The menu is filled for this meter first and then shown at the click point, which
                // is given in the sender's coordinates.
                modeContextMenuStrip.Show((sender as Control), new Point(e.X, e.Y));
            }
            else
            {
                mainContextMenuStrip.Show((sender as Control), new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Allows a move onto any meter except the dragged one. It compares Names, which
        /// InitializeGraphic makes unique as "M1" to "M18".
        /// </summary>
        private void meter_DragOver(object sender, DragEventArgs e)
        {
            Meter ctrlSelect;
            //Lecture des données concernant le controle selectionné
            ctrlSelect = ((Meter)e.Data.GetData(typeof(Meter)));
            //Impossible de s'inserer a la place choisie
            if (((Control)sender).Name == ctrlSelect.Name)
            {
                e.Effect = DragDropEffects.None;
            }
            else //Positionnement possible
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void meter_DragLeave(object sender, EventArgs e)
        {
        }

        private void meter_DragDrop(object sender, DragEventArgs e)
        {
            // The dragged meter comes from the drag data and the drop target is the sender;
            // SwitchMeters gets them in that order, so c1/r1 is always the dragged meter's cell.
            Meter ctrlSelect = (Meter)e.Data.GetData(typeof(Meter));
            
            SwitchMeters(ctrlSelect, (Control)sender);
            
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Reacts only to the MeteringLayout setting and rebuilds the grid from it; other settings
        /// are ignored.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            if (((LVSetting)sender).Id == (int)VelleNoSettings.Setting.MeteringLayout)
            {
                ReorganizeMeters();
            }
        }
        #endregion

        /// <summary>
        /// Subscribes to the MeteringLayout setting, then runs the InitializeMeters hook, in that
        /// order.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Monitors settings to update the Graphic.
            ((VelleNoSettings)VelleNo.GetApp().Module.Settings)[(int)VelleNoSettings.Setting.MeteringLayout].SettingChanged +=
                new EventHandler(OnSettingsChanged);

            this.InitializeMeters();
        }

        private void OnMainContextMenuItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Assumes the application's module form is a VelleNoModuleForm; the cast throws
            // otherwise.
            VelleNoModuleForm form = (VelleNoModuleForm)VelleNo.GetApp().Module.ModuleForm;
            ToolStripItem mi = e.ClickedItem;
            // The switch uses the designer's Tag strings and not the item text, so translated
            // labels from OnTranslate do not affect it.
            string menuItemTag = (string)mi.Tag;
            // Under Mono the menu stays open over the dialog that the item opens, unless closed
            // first.
            mainContextMenuStrip.Close();

            // A tag that matches neither case does nothing.
            switch (menuItemTag)
            {
                case "Context.Layout":
                    form.MeteringLayoutForm.ShowDialog();
                    break;

                case "Context.MeterSettings":
                    // Uses the cell recorded by the right-click that opened this menu (X is the
                    // column, Y the row).
                    form.ShowMeterSettingsForm(selectedMeterPosition);
                    break;
            }
        }

        /// <summary>
        /// Hook for clicks on the mode menu; it does nothing unless a subclass overrides it.
        /// </summary>
        protected virtual void OnModeContextMenuItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
        }
    }
}
