/*
 * Groups a meter's selected indexes, device type, position, name, active flag and analog range
 * into one serializable value.
 */
using System;
using System.Drawing;
using RaltaLia.Windows.Forms;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Renaming these fields can break deserialization of data saved earlier.
	/// </summary>
	[Serializable]
	internal struct FunctionSerializable
	{
		public int MeterType;

		public int CurrentFunctionIndex;

		public int CurrentModeIndex;

		public int CurrentUnitIndex;

		public DeviceType DeviceType;

		public Point Position;

		public string Name;

		public bool Active;

		public int AnalogRange;
	}
}
