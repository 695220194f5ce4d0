/*
 * Holds settings for a digital-output module window: a function type, an int for each of 24
 * outputs, and window location, size, state and docking proportion. [System.Serializable] marks
 * the private fields for runtime serialization; each property is a plain field accessor. Equals
 * lets callers test whether two snapshots differ.
 */
using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
	[System.Serializable()]
	public class DigitalOutputModuleSerializable : IEmsSerializable
	{
		
		private int functionType;
		/// <summary>
		/// output1 to output24 each back one OutputN property, and all 24 take part in Equals.
		/// </summary>
		private int output1;
		private int output2;
		private int output3;
		private int output4;
		private int output5;
		private int output6;
		private int output7;
		private int output8;
		private int output9;
		private int output10;
		private int output11;
		private int output12;
		private int output13;
		private int output14;
		private int output15;
		private int output16;
		private int output17;
		private int output18;
		private int output19;
		private int output20;
		private int output21;
		private int output22;
		private int output23;
		private int output24;
		/// <summary>
		/// Point is a value type, so Equals compares coordinates, not references.
		/// </summary>
		private Point windowLocation;
		/// <summary>
		/// New instances start at 805 x 619, the same default as BatteryModuleSerializable.
		/// </summary>
		private Size windowSize = new Size(805,619);
		private FormWindowState windowState;
		private double dockRightPortion;
		private int splitter;


		/// <summary>
		/// Leaves FunctionType and every output at 0 and the location at the origin.
		/// </summary>
		public DigitalOutputModuleSerializable()
		{
		}

		/// <summary>
		/// FunctionType, the 24 outputs, the window position and size, and DockRightPortion are
		/// compared. WindowState and Splitter are ignored, so changing only those counts as equal.
		/// A null argument throws NullReferenceException.
		/// </summary>
		public bool Equals(DigitalOutputModuleSerializable compare)
		{
			if( this.FunctionType != compare.FunctionType
				|| this.WindowLocation != compare.WindowLocation
				|| this.WindowSize != compare.WindowSize
				|| this.Output1 != compare.Output1
				|| this.Output2 != compare.Output2 
				|| this.Output3 != compare.Output3
				|| this.Output4 != compare.Output4
				|| this.Output5 != compare.Output5
				|| this.Output6 != compare.Output6
				|| this.Output7 != compare.Output7
				|| this.Output8 != compare.Output8
				|| this.Output9 != compare.Output9
				|| this.Output10 != compare.Output10
				|| this.Output11 != compare.Output11
				|| this.Output12 != compare.Output12
				|| this.Output13 != compare.Output13
				|| this.Output14 != compare.Output14
				|| this.Output15 != compare.Output15
				|| this.Output16 != compare.Output16
				|| this.Output17 != compare.Output17
				|| this.Output18 != compare.Output18
				|| this.Output19 != compare.Output19
				|| this.Output20 != compare.Output20
				|| this.Output21 != compare.Output21
				|| this.Output22 != compare.Output22
				|| this.Output23 != compare.Output23
				|| this.Output24 != compare.Output24
				|| this.DockRightPortion != compare.DockRightPortion)
				return false;
			else return true;
		}

		public int FunctionType
		{
			get{ return functionType; }
			set{ functionType = value; }
		}

		public int Output1
		{
			get{ return output1; }
			set{ output1 = value; }
		}

		public int Output2
		{
			get{ return output2; }
			set{ output2 = value; }
		}

		public int Output3
		{
			get{ return output3; }
			set{ output3 = value; }
		}

		public int Output4
		{
			get{ return output4; }
			set{ output4 = value; }
		}

		public int Output5
		{
			get{ return output5; }
			set{ output5 = value; }
		}

		public int Output6
		{
			get{ return output6; }
			set{ output6 = value; }
		}

		public int Output7
		{
			get{ return output7; }
			set{ output7 = value; }
		}

		public int Output8
		{
			get{ return output8; }
			set{ output8 = value; }
		}

		public int Output9
		{
			get{ return output9; }
			set{ output9 = value; }
		}

		public int Output10
		{
			get{ return output10; }
			set{ output10 = value; }
		}

		public int Output11
		{
			get{ return output11; }
			set{ output11 = value; }
		}

		public int Output12
		{
			get{ return output12; }
			set{ output12 = value; }
		}

		public int Output13
		{
			get{ return output13; }
			set{ output13 = value; }
		}

		public int Output14
		{
			get{ return output14; }
			set{ output14 = value; }
		}

		public int Output15
		{
			get{ return output15; }
			set{ output15 = value; }
		}

		public int Output16
		{
			get{ return output16; }
			set{ output16 = value; }
		}

		public int Output17
		{
			get{ return output17; }
			set{ output17 = value; }
		}

		public int Output18
		{
			get{ return output18; }
			set{ output18 = value; }
		}

		public int Output19
		{
			get{ return output19; }
			set{ output19 = value; }
		}

		public int Output20
		{
			get{ return output20; }
			set{ output20 = value; }
		}

		public int Output21
		{
			get{ return output21; }
			set{ output21 = value; }
		}

		public int Output22
		{
			get{ return output22; }
			set{ output22 = value; }
		}

		public int Output23
		{
			get{ return output23; }
			set{ output23 = value; }
		}

		public int Output24
		{
			get{ return output24; }
			set{ output24 = value; }
		}

		public Point WindowLocation
		{
			get{ return windowLocation; }
			set{ windowLocation = value; }
		}

		public Size WindowSize
		{
			get{ return windowSize; }
			set{ windowSize = value; }
		}

		public FormWindowState WindowState { get => windowState; set => windowState = value; }

		/// <summary>
		/// Compared exactly as a double in Equals.
		/// </summary>
		public double DockRightPortion { get => dockRightPortion; set => dockRightPortion = value; }
	}
}
