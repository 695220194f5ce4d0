using System;
using System.Collections;

namespace RaltaLia.Collections
{
	/// <summary>
	/// A LVRing Buffer is a circular fixed-size structure, designed as a FIFO buffer.
	/// It contains circular pointers (passing to zero when reaching size-1)
	/// to the next item to be read, and to the next item to be write.
	/// The buffer is filling with new value at each write command, and a value
	/// is provided by the Read function at the opposite of the Write pointer.
	/// </summary>
	/// <remarks>
	/// All buffer functions (Write, Read, Resize, etc.) are not Thread safe in this
	/// version of the class.
	/// </remarks>
	internal class LVRingBuffer
	{
		#region Protected Members
		/// <summary>
		/// The PHYSICAL size of the buffer. This changes with successive fill.
		/// Allow the buffer not to be resized on each write or read, which should improve speed
		/// </summary>
		protected int mSize;

		/// <summary>
		/// The ALLOCATED size of the buffer. Should remain constant
		/// </summary>
		protected int mAllocatedSize;

		/// <summary>
		/// The READ pointer.
		/// </summary>
		protected int mReadPtr;

		/// <summary>
		/// The Write pointer.
		/// </summary>
		protected int mWritePtr;

		/// <summary>
		/// An ArrayList implementing the buffer itself.
		/// </summary>
		protected ArrayList mDataList;

		/// <summary>
		/// The list type
		/// </summary>
		protected Type mType;

		/// <summary>
		/// Lock protecting the size
		/// </summary>
		protected object mSizeLock = new object();

		/// <summary>
		/// Lock protecting the read pointer
		/// </summary>
		protected object mReadPtrLock = new object();

		/// <summary>
		/// Lock protecting the write pointer
		/// </summary>
		protected object mWritePtrLock = new object();


		/// <summary>
		/// Construcotr
		/// </summary>
		/// <param name="aType">Type of the buffer elements</param>
		/// <param name="aSize">Size of the buffer</param>
		public LVRingBuffer(Type aType, int aSize)
		{
			// Initialize variables
			mReadPtr = 0;
			mWritePtr = 0;
			mAllocatedSize = aSize;
			mType = aType;
	
			// Resize the ring buffer
			Resize(mAllocatedSize);
			// Resize fills the list with element instances, but the logical size starts at zero,
			// so those placeholders are never returned by Read.
			mSize = 0;
		}
		#endregion

		#region Public Methods and Properties

		/// <summary>
		/// Actual number of filled elements of the ring buffer
		/// </summary>
		public int Size
		{
			get
			{
                int lRead;
				lock(mSizeLock)
				{
					lRead = mSize;
				}
                return lRead;
			}
			// There is no 'set' size, only the 'resize'
		}

		
		/// <summary>
		/// Returns true if the buffer is empty, otherwise false
		/// </summary>
		/// <returns>Wether the buffer is empty</returns>
	    public bool IsEmpty()
		{
			return Size == 0;
		}

		
		/// <summary>
		/// Returns true if the buffer is full, otherwise false
		/// </summary>
		/// <returns>Wether the buffer is full</returns>
		public bool IsFull()
		{
            bool lRead;
            lock(mSizeLock)
			{
				// Size takes mSizeLock again inside this lock. That works because Monitor locks
				// are re-entrant on the same thread.
				lRead = Size == mAllocatedSize;
			}
			return lRead;
		}

		
		/// <summary>
		/// Reads the top element of the buffer and returns its value
		/// </summary>
		/// <returns>The red object from the buffer or null</returns>
		public virtual object Read()
		{
			object obj = null;
			// The outer lock on mDataList serialises Read with Write. The inner locks guard only
			// the single fields.
			lock(mDataList) // lock the buffer
			{
				if(!IsEmpty()) // if the buffer is not empty
				{
					// Read
					obj = mDataList[mReadPtr];

					// Update pointers capacities
					lock(mReadPtrLock) 
					{
						mReadPtr = ComputeNextValue(mReadPtr);
					}

					// Update size
					lock(mSizeLock)
					{
						mSize--;
					}
				}
			}	
			return obj;
		}


		/// <summary>
		/// Writes a new element into the buffer
		/// </summary>
		/// <param name="Data">The data to write in the buffer</param>
		public virtual void Write(object Data)
		{
			lock(mDataList) // lock the buffer
			{
				// Key challenge: make sure we don't OVERWRITE old data
				lock(mSizeLock)
				{
					// When the buffer is full, the oldest element is dropped so the new one fits.
					// Write never fails, and Size stays at capacity.
					if(mSize == mAllocatedSize)
					{
						// The buffer is full!
						// This will result in cutting off one value at the end
						lock(mReadPtrLock)
						{
							mReadPtr = ComputeNextValue(mReadPtr);
						}
						mSize--;
					}
				}

				// Write the new element in the list
				lock(mWritePtrLock)
				{
					mDataList[mWritePtr] = Data;
					mWritePtr = ComputeNextValue(mWritePtr);
				}
				lock(mSizeLock)
				{
					// Increment the size
					if(mSize < mAllocatedSize)
					{
						mSize++;
					}
				}
			}
		}


		/// <summary>
		/// Make sure all pointers are correct
		/// </summary>
		/// <param name="Value">Value to be incrememnted</param>
		/// <returns>The incremented value if in the range, or 0</returns>
		protected int ComputeNextValue(int Value)
		{
			// Note: Assume that Value is valid from the beginning
			Value++;
			// Wraps the index back to 0 at capacity. For example, with capacity 4 the sequence is
			// 3 then 0. A capacity of 0 would never wrap.
			if(Value == mAllocatedSize) 
				Value = 0;
			return Value;
		}

		
		/// <summary>
		/// Prepares the new buffer by filling it with new instances of the element type.
		/// </summary>
		/// <param name="newSize">Size of the new buffe.</param>
		private void Resize(int newSize)
		{
            if (mDataList == null)
            {
                mDataList = new ArrayList(newSize);
            }

			
			lock (mDataList)
			{
				// Flush if resizing
				mDataList.Clear();
														
				for(int i=0; i<newSize;i++)
				{
                    // Each element type needs a public parameterless constructor, or
                    // CreateInstance fails. The instances are placeholders only.
                    object obj = mType.Assembly.CreateInstance(mType.FullName, 
						false,
						System.Reflection.BindingFlags.CreateInstance,
						null,
						null,
						null,
						null);
					
					mDataList.Add(obj);
				}
			} // End of lock(mDataList)
		}

		#endregion
	}// end of class
}
