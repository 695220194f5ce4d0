/////////////////////////////////////////////////////////////////////////////////

using System;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVIndexEventArgs.
	/// </summary>
	internal class LVIndexEventArgs:EventArgs
	{
		/// <summary>
		/// Event data carrying one integer index that can be changed after construction; the
		/// parameterless constructor leaves it at 0.
		/// </summary>
		protected int mIndex;

		public LVIndexEventArgs()
		{
		}

		public LVIndexEventArgs(int aIndex)
		{
			mIndex = aIndex;
		}

		public int Index 
		{
			get
			{
				return mIndex;
			}
			set
			{
				mIndex = value;
			}
		}
	}
}
