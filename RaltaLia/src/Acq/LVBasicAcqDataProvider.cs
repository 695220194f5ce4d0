namespace RaltaLia.Acq
{
    using System;
    using System.Collections;

    /// <summary>
    /// Serves the data that subclasses write into mDataBuffer. Subclasses create the buffer when
    /// they set up reception. GetData waits for data and returns all that is buffered at that time.
    /// </summary>
    abstract class LVBasicAcqDataProvider : IAcqDataProvider, IDisposable
    {
        protected LVAcqDataBuffer mDataBuffer;
        private bool disposed = false;

        /// <summary>
        /// Waits without limit.
        /// </summary>
        public virtual LVAcqData[] GetData()
        {
            return GetData(-1);
        }

        /// <summary>
        /// A timeout of -1 waits without limit; when it runs out the buffer throws. The end of the
        /// acquisition gives an empty array.
        /// </summary>
        public virtual LVAcqData[] GetData(int timeOut)
        {
            ArrayList data = mDataBuffer.ReadAll(timeOut);
            return (LVAcqData[])data.ToArray(typeof(LVAcqData));
        }

        /// <summary>
        /// Wakes any reader and drops further data until the next read.
        /// </summary>
        public virtual void Stop()
        {
            if (mDataBuffer != null)
                mDataBuffer.Stop();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
                if (disposing)
                    Stop();
            }
        }
    }
}
