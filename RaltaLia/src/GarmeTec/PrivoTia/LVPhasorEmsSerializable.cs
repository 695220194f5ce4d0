using System;

using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Phasor group of the profile saved to the device (ILVDacEmsSerializable.Phasor).
	/// </summary>
	[Serializable]
	internal class LVPhasorEmsSerializable : IEmsSerializable
	{
	}

	/// <summary>
	/// 8960 control group of the profile saved to the device (ILVDacEmsSerializable.LV8960Ctrl).
	/// </summary>
	[Serializable]
	internal class LV8960CtrlSerializable : IEmsSerializable
	{
	}
}
