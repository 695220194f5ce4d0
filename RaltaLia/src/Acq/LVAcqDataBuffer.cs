/*
 * Ring buffer of pre-allocated LVAcqData records that a producer fills by copying raw bytes into
 * the next slot, while consumer threads drain it with blocking reads. Two manual-reset events wake
 * readers, one for new data and one for the end of acquisition. Writes are dropped until a reader
 * first calls Read or ReadAll, which turn reception on; Stop turns it off again.
 */
using System;
using System.Threading;
using RaltaLia.Collections;
using System.Collections;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Summary description for LVAcqDataBuffer.
	/// </summary>
	internal class LVAcqDataBuffer : LVRingBuffer
	{	
		protected ManualResetEvent mDataReceivedEvent;
		protected ManualResetEvent mAcquisitionEndEvent;
		protected ManualResetEvent[] mEvents;
		protected bool mAllowDataReception;
		protected Object mAllowDataReceptionLock = new Object();
		
		public LVAcqDataBuffer(Type type, int size) : this (type, size, false){}

		public LVAcqDataBuffer(Type type, int size, bool allowReception) : base (type, size)
		{
			mAllowDataReception = allowReception;
			mDataReceivedEvent = new ManualResetEvent(false);
			mAcquisitionEndEvent = new ManualResetEvent(false);
			// The order matters: WaitAny returns 0 for data and 1 for end, which both switch
			// statements rely on, and when both are set the lower index wins.
			mEvents = new ManualResetEvent[]{mDataReceivedEvent, mAcquisitionEndEvent};
		}
		
		public LVAcqDataType GetDataType()
		{
			// Reads slot 0, so the capacity must be at least 1.
			return ((LVAcqData)mDataList[0]).DataType;
		}

		public virtual int GetAcqKey()
		{
			return (int)GetDataType();
		}
		
		public override object Read()
		{
            // -1 means wait with no timeout.
            return Read(-1);
		}
        public  object Read(int timeOut)
		{
			object lData=null;
			AllowDataReception = true;
            int eventIndex;
            if (timeOut == -1)
                eventIndex = WaitHandle.WaitAny(mEvents);
            else
                eventIndex = WaitHandle.WaitAny(mEvents, timeOut, false);

			// Returns null on timeout or on acquisition end; on data it returns one record, and
			// the data event stays set until the buffer is empty.
			switch(eventIndex )
			{
				case WaitHandle.WaitTimeout:
					break;

				case 0:		// set by Write function, when data was received from the acq driver.
					//for LVAcqDataBuffer, only one object will be read : the next elt in the buffer.
					lock(mDataList)
					{
						lData = base.Read();
						if(this.Size == 0)
							mDataReceivedEvent.Reset();
					}
					break;

				case 1:		// set by a reset (powered down/ disconnected)
					mAcquisitionEndEvent.Reset();
					break;
			}
			return lData;
		}

        public ArrayList ReadAll()
        {
            return ReadAll(-1);
        }

        public virtual ArrayList ReadAll(int timeOut)
		{
			ArrayList lDataList = new ArrayList();
			int index;
        
			AllowDataReception = true;
            int eventIndex;
            if (timeOut == -1)
                eventIndex = WaitHandle.WaitAny(mEvents);
            else                 
                eventIndex = WaitHandle.WaitAny(mEvents, timeOut, false);

			switch(eventIndex)
			{

				case 0:		// set by Write function, when data was received from the acq driver.
					lock(mDataList)
					{
						// The reset happens under the list lock before draining, so a Write that
						// follows must wait for the lock and then sets the event again; that data
						// is not lost.
						mDataReceivedEvent.Reset();
						//we need to recover all the data waiting in the buffer.
						int count = this.Size;
						for(index = 0; index < count; index++ )
						{
							lDataList.Add(base.Read());
						}
					}
					break;

				case 1:		// set by a reset (powered down/ disconnected/ acquisition temrinated).
                    mAcquisitionEndEvent.Reset();
					break;
                
                // Unlike Read, a timeout throws an Exception instead of returning an empty list.
                case WaitHandle.WaitTimeout:
                    {
                        throw(new Exception("Le Time out de "+timeOut.ToString()+"ms a été atteint !"));
                    }

			}
			return lDataList;
		}


		/// <summary>
		/// Wakes a blocked reader with index 1; the first reader that sees it resets the end event.
		/// </summary>
		public virtual void Stop()
		{
			mAcquisitionEndEvent.Set();
			AllowDataReception = false;
			
		}

		public virtual void Write(byte[] rawData, int sourceIndex, int length)
		{
			// Bytes that arrive before a reader has enabled reception, or after Stop, are
			// discarded.
			if(!AllowDataReception) return;			
			lock(mDataList)
			{
				lock(mSizeLock)
				{					
					// When the buffer is full the oldest record is skipped, so that its slot, now
					// under the write pointer, can be overwritten.
					if (mSize == mAllocatedSize) 
					{						
						lock(mReadPtrLock)
						{
							mReadPtr = ComputeNextValue(mReadPtr);
						}
						mSize --;
					}
				}
				
				((LVAcqData)mDataList[mWritePtr]).Assign(rawData, sourceIndex, length);

				lock(mWritePtrLock)
				{
					mWritePtr = ComputeNextValue(mWritePtr);
				}
				lock(mSizeLock)
				{
					if (mSize < mAllocatedSize) 
					{
						mSize ++;
					}
				}
				mDataReceivedEvent.Set();
			}
		}

		protected bool AllowDataReception
		{
			get 
			{
				lock(mAllowDataReceptionLock) 
				{
					return mAllowDataReception;
				}
			}

			set 
			{
				lock(mAllowDataReceptionLock) 
				{
					mAllowDataReception = value;
				}
			}
		}
	}
}
