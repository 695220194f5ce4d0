/*
 * Maps an integer key, taken from each buffer's GetAcqKey, to the list of buffers that share that
 * key, so one incoming block can be written to several readers.
 */
using System;
using System.Collections;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Summary description for LVAcqDataVirtualBuffer.
	/// </summary>
	/// <remarks></remarks>
	internal class LVAcqDataVirtualBuffer
	{
		protected Hashtable mBufferList;
		
		public LVAcqDataVirtualBuffer()
		{
			mBufferList = new Hashtable(25);
		}

		public void AddBuffer(LVAcqDataBuffer dataBuffer)
		{
			ArrayList buffers;
			if(mBufferList.ContainsKey(dataBuffer.GetAcqKey()))
				buffers = (ArrayList)mBufferList[dataBuffer.GetAcqKey()];
			else
			{
				buffers = new ArrayList(3);
				mBufferList[dataBuffer.GetAcqKey()] = buffers;
			}
			buffers.Add(dataBuffer);
            mBufferList[dataBuffer.GetAcqKey()] = buffers;
		}
		/// <summary>
		/// Returns null for a key with no buffers, which callers must check.
		/// </summary>
		public ArrayList FindBuffers(int HashCode)
		{
			return (ArrayList)mBufferList[HashCode];
		}

		/// <summary>
		/// Removes only the first entry that Equals the buffer and deletes the key once its list is
		/// empty; a buffer that was never added is ignored.
		/// </summary>
		public void RemoveBuffer(LVAcqDataBuffer dataBuffer)
		{
			if(mBufferList.ContainsKey(dataBuffer.GetAcqKey()))
			{
				ArrayList buffers = (ArrayList)mBufferList[dataBuffer.GetAcqKey()];
				for(int i = 0; i < buffers.Count; i++)
				{
					if(buffers[i].Equals(dataBuffer))
					{
						buffers.RemoveAt(i);
						if (buffers.Count == 0)
						{
                            mBufferList.Remove(dataBuffer.GetAcqKey());
							return;
						}
						mBufferList[dataBuffer.GetAcqKey()] = buffers;
								
						return;
					}
				}

			}
		}
	}
}
