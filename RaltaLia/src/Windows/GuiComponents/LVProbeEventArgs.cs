using System;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Event used for dispatching probe click information.
	/// </summary>
	internal class LVProbeEventArgs : System.EventArgs
	{
		/// <summary>
		/// LVProbeToolBar always passes 0 for the test point and LVInstruments.None, so only the ID
		/// is meaningful from there.
		/// </summary>
		protected int mId;
		protected int mTp;
		protected LVInstruments mInstrument;

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="id">probe ID.</param>
		/// <param name="tp">Test point ID.</param>
		/// <param name="instrument">Intrument category.</param>
		public LVProbeEventArgs(int id, int tp, LVInstruments instrument)
		{
			mId = id;
			mTp = tp;
			mInstrument = instrument;
		}

		/// <summary>
		/// Probe ID.
		/// </summary>
		public int ID
		{
			get {return mId;}
			set {mId = value;}
		}

		/// <summary>
		/// Test point ID.
		/// </summary>
		public int TP
		{
			get {return mTp;}
			set {mTp = value;}
		}

		/// <summary>
		/// Instrument category.
		/// </summary>
		public LVInstruments Instrument
		{
			get {return mInstrument;}
			set {mInstrument = value;}
		}
	}
}
