/*
 * Fixed-capacity circular queue whose slots are pre-filled with instances of one type; when it is
 * full, Write drops the oldest item by advancing the read pointer. Separate locks guard the count
 * and each pointer, and Read and Write take the list lock before any of them.
 */
using System;
using System.Collections;

namespace RaltaLia.Collections
{
	/// <summary>
	/// Summary description for RingBuffer.
	/// </summary>
	internal class LVRingBuffer
	{
		protected int mSize;
		protected int mAllocatedSize;
		protected int mReadPtr;
		protected int mWritePtr;

		protected ArrayList mDataList;

		protected Type mType;

		protected Object mSizeLock = new Object();
		protected Object mReadPtrLock = new Object();
		protected Object mWritePtrLock = new Object();


		/// <summary>
		/// Each slot is created by reflection with no constructor arguments, so the type must allow
		/// that.
		/// </summary>
		public LVRingBuffer(Type aType, int aSize)
		{
			mReadPtr = 0;
			mWritePtr = 0;
			mAllocatedSize=aSize;
			mType = aType;
			Resize(mAllocatedSize);
			mSize=0;
			
		}

		public int Size
		{
			get{
				lock(mSizeLock)
				{
					return mSize;
				}
			}
		}
		public bool IsEmpty()
		{
			return Size == 0;
		}
		public bool IsFull()
		{
			lock(mSizeLock)
			{
				return Size == mAllocatedSize;
			}
		}
		/// <summary>
		/// Returns null when the buffer is empty.
		/// </summary>
		public virtual object  Read()
		{
			object lData=null;
			lock(mDataList)
			{	
				if(!IsEmpty())
				{
					lData = mDataList[mReadPtr];
					lock(mReadPtrLock)
					{
						mReadPtr = ComputeNextValue(mReadPtr);
					}
					lock(mSizeLock)
					{
						mSize --;
					}
	
				}
			}
			return lData;
		}


		
		public virtual  void Write(Object Data)
		{
			lock(mDataList)
			{
				lock(mSizeLock)
				{					
					// Example with capacity 3, full, and read pointer 0: the read pointer moves to
					// 1 and the count drops to 2; then slot 0 is overwritten and the count returns
					// to 3.
					if (mSize == mAllocatedSize) 
					{
						lock(mReadPtrLock)
						{
							mReadPtr = ComputeNextValue(mReadPtr);
						}
						mSize --;
					}
				}

				lock(mWritePtrLock)
				{
					mDataList[mWritePtr]  = Data;
					mWritePtr = ComputeNextValue(mWritePtr);
				}
				

				lock(mSizeLock)
				{
					if (mSize < mAllocatedSize) 
					{
						mSize ++;
					}
				}

			}
		}

		/// <summary>
		/// Wraps to 0 at capacity; with capacity 4, 3 goes to 0.
		/// </summary>
		protected int ComputeNextValue(int Value)
		{
			Value ++;
			if (Value == mAllocatedSize) 
			{
				Value = 0;
			}
			return Value;
		}

		void Resize(int newSize)
		{
			if (mDataList == null)
			{
				mDataList = new ArrayList(newSize);
				
				
			}
			lock(mDataList)
			{
				mDataList.Clear();
				for (int i=0; i<newSize; i++)
				{
					object newElm = mType.Assembly.CreateInstance(mType.FullName, //The name of the type
						false,           //Ignore case
						System.Reflection.BindingFlags.CreateInstance, //Bind flags
						null,            //Use default binder
						null,            //No additional parameters
						null,            // <- no culture information
						null);           //Passing activation attributes.
				
					mDataList.Add(newElm);
				}	
			}
		}
	}
}
