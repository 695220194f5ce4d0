using System.Windows.Forms;
using System.Drawing;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// These are the saved window and SVC settings of the static VAR compensator (LVSvcHelper
	/// writes and reads them). The enumerations are kept as their integer values.
	/// </summary>
	[System.Serializable()]
	public class LVSvcSerializable : IEmsSerializable
	{
		public int SvcType { get; set; }
		public int FiringAngleControl { get; set; }
		public float FiringAngle { get; set; }
		public int StartStop { get; set; }
		public int CtrlModeSVC { get; set; }
		public int TscControl { get; set; }
		public int Tsc1 { get; set; }
		public int Tsc2 { get; set; }
		public float SVCReference { get; set; }
		public float Kp { get; set; }
		public float Ki { get; set; }
		public Point WindowLocation { get; set; }
		public Size WindowSize { get; set; }
		public FormWindowState WindowState { get; set; }
		public double DockRightPortion { get; set; }
		public int Splitter { get; set; }
	}
}
