namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Types shared by the modules (9063, 8960, 8540), their controllers and the instruments.
	/// </summary>
	public static class BraviBexGlobal
	{
		/// <summary>
		/// The index is sent to the firmware as ((int)network + 1) * 0x20.
		/// </summary>
		public enum ACNetwork { Net120_60, Net220_50, Net220_60, Net230_50, Net240_50, Networkno }

		public enum FormFactor { A4, A5 }

		public enum ConnectionState { Disconnected, Connected }

		public enum EncoderEnum { Encoder360 }

		/// <summary>
		/// Instruments receive it as an int (IEmsProxy.UnitsChanged) and cast it back.
		/// </summary>
		public enum UnitsEnum { International, InternationalUS, ImperialUS, ImperialUK }

		public enum NbPhaseEnum { Full }

		/// <summary>
		/// In the order of the metering acquisition settings list.
		/// </summary>
		public enum SamplingWindow { Extended, TwoCycles, EightCycles }

		public enum MeterType { Metering }

		public enum Module { Module9063, Module8960, Module8540 }
	}
}
