// Stand-in for the OPC data library (OpcUtil) that the OPC server and the instruments share,
// which is not available here: the value holders that carry an instrument's data to and from
// the OPC server, with only the members the instruments use.
using System;

namespace OpcUtil.LVDacEms
{
	/// <summary>
	/// A numeric OPC item: its value, its limits and its units.
	/// </summary>
	[Serializable]
	public class OpcDouble
	{
		public double Value { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
		public string Units { get; set; } = "";

		public void CopyTo(OpcDouble target)
		{
			target.Value = Value;
			target.Min = Min;
			target.Max = Max;
			target.Units = Units;
		}
	}

	/// <summary>
	/// A boolean OPC item (a switch, a started flag).
	/// </summary>
	[Serializable]
	public class OpcBool
	{
		public bool Value { get; set; }
	}
}
