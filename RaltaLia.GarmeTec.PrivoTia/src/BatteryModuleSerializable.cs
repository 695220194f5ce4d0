/*
 * Holds settings for a battery-module window: battery type and configuration, one int per cell for
 * 13 cells, two temperature limits, a start/stop value, and window placement, splitter and docking
 * values. [System.Serializable] marks the private fields for runtime serialization, and each
 * property only reads or writes its field. Equals compares a subset of the properties so callers
 * can tell whether two snapshots differ.
 */
using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
    [System.Serializable()]
    public class BatteryModuleSerializable : IEmsSerializable
    {

        private int batteryType;
        private int batteryConfiguration;
        private int cell1;
        private int cell2;
        private int cell3;
        private int cell4;
        private int cell5;
        private int cell6;
        private int cell7;
        private int cell8;
        private int cell9;
        private int cell10;
        private int cell11;
        private int cell12;
        private int cell13;
        /// <summary>
        /// New instances default to 60 for charge and 80 for discharge; Equals ignores both limits,
        /// so changing only them counts as equal.
        /// </summary>
        private double tempLimitCharge = 60;
        private double tempLimitDischarge = 80;
        private int startStop;
        private Point windowLocation;
        /// <summary>
        /// New instances start at 805 x 619; Point and Size are value types, so Equals compares
        /// their coordinates.
        /// </summary>
        private Size windowSize = new Size(805, 619);
        private FormWindowState windowState;
        private double dockRightPortion;
        private int splitter;
        /// <summary>
        /// Serialized, but not compared by Equals.
        /// </summary>
        private int settingsAutoHide;


        public BatteryModuleSerializable()
        {
        }

        /// <summary>
        /// Compares type, configuration, window location and size, all 13 cells, StartStop,
        /// DockRightPortion and Splitter. It ignores both temperature limits, WindowState and
        /// SettingsAutoHide. It is an overload rather than an override of object.Equals, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Equals(BatteryModuleSerializable compare)
        {
            if (this.BatteryType != compare.BatteryType
                || this.BatteryConfiguration != compare.BatteryConfiguration
                || this.WindowLocation != compare.WindowLocation
                || this.WindowSize != compare.WindowSize
                || this.Cell1 != compare.Cell1
                || this.Cell2 != compare.Cell2
                || this.Cell3 != compare.Cell3
                || this.Cell4 != compare.Cell4
                || this.Cell5 != compare.Cell5
                || this.Cell6 != compare.Cell6
                || this.Cell7 != compare.Cell7
                || this.Cell8 != compare.Cell8
                || this.Cell9 != compare.Cell9
                || this.Cell10 != compare.Cell10
                || this.Cell11 != compare.Cell11
                || this.Cell12 != compare.Cell12
                || this.Cell13 != compare.Cell13
                || this.StartStop != compare.StartStop
                || this.DockRightPortion != compare.DockRightPortion
                || this.Splitter != compare.Splitter)
                return false;
            else
                return true;
        }

        public int BatteryType
        {
            get { return batteryType; }
            set { batteryType = value; }
        }

        public int BatteryConfiguration
        {
            get { return batteryConfiguration; }
            set { batteryConfiguration = value; }
        }

        public int Cell1
        {
            get { return cell1; }
            set { cell1 = value; }
        }

        public int Cell2
        {
            get { return cell2; }
            set { cell2 = value; }
        }

        public int Cell3
        {
            get { return cell3; }
            set { cell3 = value; }
        }

        public int Cell4
        {
            get { return cell4; }
            set { cell4 = value; }
        }
        public int Cell5
        {
            get { return cell5; }
            set { cell5 = value; }
        }

        public int Cell6
        {
            get { return cell6; }
            set { cell6 = value; }
        }

        public int Cell7
        {
            get { return cell7; }
            set { cell7 = value; }
        }

        public int Cell8
        {
            get { return cell8; }
            set { cell8 = value; }
        }

        public int Cell9
        {
            get { return cell9; }
            set { cell9 = value; }
        }

        public int Cell10
        {
            get { return cell10; }
            set { cell10 = value; }
        }

        public int Cell11
        {
            get { return cell11; }
            set { cell11 = value; }
        }

        public int Cell12
        {
            get { return cell12; }
            set { cell12 = value; }
        }

        public int Cell13
        {
            get { return cell13; }
            set { cell13 = value; }
        }

        public double TempLimitCharge
        {
            get { return tempLimitCharge; }
            set { tempLimitCharge = value; }
        }

        public double TempLimitDischarge
        {
            get { return tempLimitDischarge; }
            set { tempLimitDischarge = value; }
        }

        public int StartStop
        {
            get { return startStop; }
            set { startStop = value; }
        }

        public Point WindowLocation
        {
            get { return windowLocation; }
            set { windowLocation = value; }
        }

        public Size WindowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }

        /// <summary>
        /// WindowState is serialized but left out of Equals, so changing only the window state does
        /// not make two snapshots differ.
        /// </summary>
        public FormWindowState WindowState { get => windowState; set => windowState = value; }

        public double DockRightPortion { get => dockRightPortion; set => dockRightPortion = value; }
        public int Splitter { get => splitter; set => splitter = value; }
        public int SettingsAutoHide { get => settingsAutoHide; set => settingsAutoHide = value; }

    }
}
