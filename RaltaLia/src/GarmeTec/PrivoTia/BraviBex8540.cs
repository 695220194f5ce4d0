namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Types of the drive (module 8540), used by its controller and its saved settings.
	/// </summary>
	public static class BraviBex8540
	{
		/// <summary>
		/// Stored in the saved settings; the values are those of the same functions in
		/// BraviBex8960.LoadType.
		/// </summary>
		public enum Function
		{
			CSPrimeMoverCW = 5,
			CSPrimeMoverCCW = 6,
			Torque = 7
		}

		public enum Power
		{
			Stop = 0,
			Start = 1
		}
	}
}
