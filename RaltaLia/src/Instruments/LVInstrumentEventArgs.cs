/*
 * Identifies an instrument to event handlers by its runtime Type and an instance number rather
 * than by reference, so the arguments stay serializable; the one-argument constructor leaves
 * Instance at 0.
 */
using System;
namespace RaltaLia.Instruments
{
	/// <summary>
	/// Summary description for LVInstrumentEventArgs.
	/// </summary>
    [Serializable]
    public class LVInstrumentEventArgs : EventArgs
	{
		private Type mInstrumentType;
		private int instance;

		public LVInstrumentEventArgs(IInstrument instrument)
		{
			this.mInstrumentType = instrument.GetType();
		}

		public LVInstrumentEventArgs(IInstrument instrument, int index)
		{
			this.mInstrumentType = instrument.GetType();
			this.instance = index;
		}

		public Type InstrumentType
		{
			get{return mInstrumentType;}
		}

		public int Instance 
		{
			get {
				return instance;
			}
			set 
			{
				instance = value;
			}
		}
	}
}
