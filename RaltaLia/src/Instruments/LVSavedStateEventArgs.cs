/*
 * Carries an instrument's saved state, its Type and an index to InstrumentSavingState handlers; it
 * is marked serializable so that it can be raised through the event sink.
 */
using System;

namespace RaltaLia.Instruments
{
	/// <summary>
	/// Summary description for LVSavedStateEventArgs.
	/// </summary>
	[Serializable()]
    public class LVSavedStateEventArgs : EventArgs
	{
		private IEmsSerializable savedState;
		private Type instrumentType;
        private int index;

		/// <summary>
		/// Leaves Index at 0; all three values are read-only after construction.
		/// </summary>
		public LVSavedStateEventArgs(IEmsSerializable state, Type instrument)
		{
			savedState = state;
			instrumentType = instrument;
		}

        public LVSavedStateEventArgs(IEmsSerializable state, Type instrument, int index)
		{
			this.savedState = state;
			this.instrumentType = instrument;
            this.index = index;
		}

		public IEmsSerializable SavedState
		{
			get{return savedState;}
		}
		public Type InstrumentType
		{
			get{return instrumentType;}
		}
        public int Index
        {
            get { return index; }
        }
	}
}
