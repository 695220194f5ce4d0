/*
 * Event data carrying an array of object identifiers and a probe number; the array is kept by
 * reference, so changes made to it through either side are shared.
 */
using System;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LVContextMenuPopEventArgs.
	/// </summary>
	internal class LVContextMenuPopEventArgs :EventArgs
	{
		protected string[] mObjectId;
		protected int mProbeId;
		public LVContextMenuPopEventArgs(string[] objectId, int probeId)
		{
			mObjectId = objectId;
			mProbeId = probeId;
		}

		public string[] ObjectId
		{
			get{return mObjectId;}
			set{mObjectId = value;}
		}

		public int ProbeId
		{
			get{return mProbeId;}
			set{mProbeId = value;}
		}
	}
}
