using System;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Byte packing for the module frames and the hashing of the feature keys.
	/// </summary>
	internal static class Utils
	{
		/// <summary>
		/// Rounds value to a 16-bit word, high byte first; a negative value is sent in two's
		/// complement.
		/// </summary>
		public static void ConvertFloatInTwoBytes(float value, ref byte msb, ref byte lsb)
		{
			int word = (int)Math.Round(value);
			msb = (byte)((word >> 8) & 0xff);
			lsb = (byte)(word & 0xff);
		}

		/// <summary>
		/// The number a feature key is made from: the digits of the serial number followed by the
		/// feature number (two digits), kept to 32 bits.
		/// </summary>
		public static uint formatSerialToUInt32(string serialNumber, int feature)
		{
			uint value = 0;
			foreach (char c in serialNumber)
			{
				if (c >= '0' && c <= '9')
					value = unchecked(value * 10 + (uint)(c - '0'));
			}
			return unchecked(value * 100 + (uint)feature);
		}

		/// <summary>
		/// Thomas Wang's 32-bit shift-multiply hash.
		/// </summary>
		public static uint hash32shiftmult(uint key)
		{
			unchecked
			{
				key = (key ^ 61) ^ (key >> 16);
				key = key + (key << 3);
				key = key ^ (key >> 4);
				key = key * 0x27d4eb2d;
				key = key ^ (key >> 15);
			}
			return key;
		}
	}
}
