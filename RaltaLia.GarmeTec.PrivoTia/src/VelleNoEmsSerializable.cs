using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// The saved state of the metering instrument: its acquisition window, where its 18 meters sit
	/// and which rows and columns show, the four layouts of its layout dialog, and each meter's
	/// function, mode, unit, display, description and state, by meter tag. The enumerations are
	/// kept as their integer values.
	/// </summary>
	[System.Serializable()]
	public class VelleNoEmsSerializable : IEmsSerializable
	{
		public int SamplingWindow { get; set; }
		public float FundamentalFrequency { get; set; }
		public int[][] MeteringLayout { get; set; }
		public int NbVisibleRow { get; set; }
		public int NbVisibleColumn { get; set; }
		public int[][][] MeterPositionLayout { get; set; }
		public int[] NbRowsLayout { get; set; }
		public int[] NbColsLayout { get; set; }
		public int LastLayoutOK { get; set; }
		public int[] Functions { get; set; } = new int[18];
		public int[] Modes { get; set; } = new int[18];
		public int[] Units { get; set; } = new int[18];
		public int[] DisplayTypes { get; set; } = new int[18];
		public string[] Descriptions { get; set; } = new string[18];
		public bool[] Actives { get; set; } = new bool[18];
	}
}
