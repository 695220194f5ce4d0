/*
 * Holds settings for a BraviBex8540 control window: a load function, an operating status, speed
 * and torque, plus window placement, splitter and docking. [System.Serializable] makes the private
 * fields serializable, and the properties are plain accessors. Equals compares every property
 * except WindowState.
 */
using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
    [System.Serializable()]
    public class LV8540CtrlSerializable : IEmsSerializable
    {

		/// <summary>
		/// New instances start with CSPrimeMoverCW.
		/// </summary>
		private BraviBex8540.Function ldType= BraviBex8540.Function.CSPrimeMoverCW;
        private int opStatus;
        private float speed;
        private float torque;
        private Point windowLocation;
        /// <summary>
        /// New instances start at 637 x 443.
        /// </summary>
        private Size windowSize = new Size(637, 443);
        private FormWindowState windowState;
        private double dockRightPortion;
        private int splitter;

        public LV8540CtrlSerializable()
        {
        }

        /// <summary>
        /// Speed and Torque are floats compared exactly, so any change makes the snapshots differ.
        /// A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(LV8540CtrlSerializable compare)
        {
			if(
				this.LdType != compare.LdType
                || this.OpStatus != compare.OpStatus
                || this.Speed != compare.Speed
                || this.Torque !=compare.Torque
                || this.WindowLocation!=compare.WindowLocation
                || this.WindowSize != compare.WindowSize
                || this.DockRightPortion != compare.DockRightPortion
                || this.Splitter != compare.Splitter)
                return false;
            else return true;
        }

		public BraviBex8540.Function LdType
		{
			get{ return ldType; }
			set{ ldType = value; }
		} // end of property LdType

        public int OpStatus
        {
            get{ return opStatus; }
            set{ opStatus = value; }
        } // end of property OpStatus

        public float Speed
        {
            get{ return speed; }
            set{ speed = value; }
        } // end of property Speed

        public float Torque
        {
            get{ return torque; }
            set{ torque = value; }
        } // end of property Torque

        public Point WindowLocation
        {
            get{ return windowLocation; }
            set{ windowLocation = value; }
        } // end of property WindowLocation

        public Size WindowSize
        {
            get{ return windowSize; }
            set{ windowSize = value; }
        } // end of property WindowSize

        public FormWindowState WindowState
        {
            get{ return windowState; }
            set{ windowState = value; }
        } // end of property WindowState


        public double DockRightPortion
        {
            get{ return dockRightPortion; }
            set{ dockRightPortion = value; }
        } // end of property DockRightPortion

        public int Splitter
        {
            get{ return splitter; }
            set{ splitter = value; }
        } // end of property Splitter

    } // end of class LV8540CtrlSerializable
}
