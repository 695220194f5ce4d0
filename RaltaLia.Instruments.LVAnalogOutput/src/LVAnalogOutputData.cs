using System;
using System.Collections.Generic;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVAnalogOutput
{
	/// <summary>
	/// Class encapsulating specifics data of an analog output.
	/// </summary>
	[Serializable]
	class LVAnalogOutputData : LVAcqData
	{
		/// <summary>
		/// Byte size of the data.
		/// </summary>
		private const int NB_BYTES = 4;

		/// <summary>
		/// Constructor.
		/// </summary>
		public LVAnalogOutputData()
			: base(LVAcqDataType.EmsAnalogOutput, NB_BYTES)
		{
		}

		/// <summary>
		/// Used to clone the object.
		/// </summary>
		/// <returns>Cloned instance.</returns>
		public override object Clone()
		{
			// The new instance's buffer already has NB_BYTES bytes, so the copy fills it rather
			// than resizing it.
			LVAnalogOutputData cloned = new LVAnalogOutputData();
			// CopyTo throws if the source buffer is longer than the clone's buffer.
			this.mData.CopyTo(cloned.mData, 0);
			return cloned;
		}
	}
}
