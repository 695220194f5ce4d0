/*
 * Holds a 4-byte acquisition record of the digital output module kind; Clone copies those bytes
 * into a new instance.
 */
using System;
using System.Collections.Generic;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.DigitalOutputModule {
	[Serializable()]
	class DigitalOutputModuleData : LVAcqData {
		private const int NB_BYTES = 4;

		public DigitalOutputModuleData() : base(LVAcqDataType.EmsDigitalOutputModule, NB_BYTES){}

		public override object Clone() {
			DigitalOutputModuleData data = new DigitalOutputModuleData();
			mData.CopyTo(data.mData, 0);
			return data;
		}
	}
}
