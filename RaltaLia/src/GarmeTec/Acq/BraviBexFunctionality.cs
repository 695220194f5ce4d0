namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// What one module reports: its index, serial number, stored keys, and the feature numbers
	/// those keys unlock (-1 for an unused slot).
	/// </summary>
	internal class BraviBexFunctionality
	{
		public int memberIndex;
		public string serialNumber = "";
		public uint[] keys = new uint[32];
		public int[] functionality = new int[32];

		/// <summary>
		/// The serial number as the module stores it, without padding.
		/// </summary>
		public string ExtractSerialNumber()
		{
			return (serialNumber ?? "").Trim('\0', ' ');
		}
	}
}
