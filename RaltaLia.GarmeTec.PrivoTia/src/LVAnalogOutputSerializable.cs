using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// These are the saved window and output settings of an analog output (LVAnalogOutputHelper
	/// writes and reads them). The enumerations are kept as their integer values.
	/// </summary>
	[System.Serializable()]
	public class LVAnalogOutputSerializable : IEmsSerializable
	{
		public int FunctionType { get; set; }
		public int ButtonType { get; set; }
		public int CommandName { get; set; }
		public int CommandNameImp { get; set; }
		public float MaxCommand { get; set; }
		public float VoltageForMaxCommand { get; set; }
		public float MinCommand { get; set; }
		public float VoltageForMinCommand { get; set; }
		public float CommandStep { get; set; }
		public float CommandValue { get; set; }
		public int Waveform { get; set; }
		public float Frequency { get; set; }
		public float Amplitude { get; set; }
		public int Status { get; set; }
		public int Units { get; set; }
		public Point WindowLocation { get; set; }
		public Size WindowSize { get; set; }
		public FormWindowState WindowState { get; set; }
		public double DockRightPortion { get; set; }
		public int Splitter { get; set; }
	}
}
