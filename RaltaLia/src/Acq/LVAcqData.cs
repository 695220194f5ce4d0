/*
 * Base for fixed-size acquisition records: the byte array is allocated once by the constructor and
 * then overwritten in place by Assign, while subclasses supply Clone.
 */
using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Data object used for an acquisition instrument.
    /// </summary>    
    [Serializable]
    public abstract class LVAcqData : IRawByteAssignable,
        ICloneable
    {
        protected byte[] mData;
        protected LVAcqDataType mDataType;

        public abstract object Clone();
        public LVAcqData(LVAcqDataType dataType, int size)
        {
            mData = new byte[size];
            mDataType = dataType;
        }
        public LVAcqDataType DataType { get { return mDataType; } }
        /// <summary>
        /// Copies from offset 0; input longer than the array is ignored without error, and shorter
        /// input leaves the old trailing bytes in place.
        /// </summary>
        public virtual void Assign(byte[] rawData)
        {
            if (rawData.Length <= mData.Length)
            {
                rawData.CopyTo(mData, 0);
            }
        }
        /// <summary>
        /// Only length is checked against the array: with size 8, length 10 does nothing, while
        /// length 4 overwrites bytes 0 to 3.
        /// </summary>
        public virtual void Assign(byte[] rawData, int sourceIndex, int length)
        {
            if (length <= mData.Length)
            {
                System.Array.Copy(rawData, sourceIndex, mData, 0, length);
            }
        }
    }
}
