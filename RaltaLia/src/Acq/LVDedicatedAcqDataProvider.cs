/*
 * Adds a request-and-retry step on top of the base acquisition provider. GetData asks the subclass
 * to fetch data from the controller whenever the shared buffer is empty, then lets the base class
 * read it within the timeout. Subclasses supply InitDataReception and RequestData. A timer created
 * in the constructor empties the buffer and stops itself when it elapses.
 */
namespace RaltaLia.Acq
{
    using System;
    using System.Timers;
    using RaltaLia;

    abstract class LVDedicatedAcqDataProvider : LVBasicAcqDataProvider
    {
        // I/O Object that pass data over communication adapter between controller and computer
        protected IIo mIIo;

        private Timer mTimer;

        public LVDedicatedAcqDataProvider()
        {
            mTimer = new Timer();
            mTimer.Elapsed += new ElapsedEventHandler(this.OnInvalidatePrefetchData);
        }

        public override LVAcqData[] GetData(int timeOut) // Handle first request which may not be ready yet (http://support.microsoft.com/default.aspx?scid=kb;en-us;Q235167)
        {
            int retryMaxNumber = 3;
            // Makes up to three attempts. Any exception from RequestData or base.GetData counts as
            // a failed attempt and is logged. The third failure is rethrown as a generic
            // exception.
            for (int i = 0; i < retryMaxNumber; i++)
            {
                try
                {
                    if (mDataBuffer.IsEmpty())
                        this.RequestData();
                    return base.GetData(timeOut);
                }
                catch
                {
                    if (i == retryMaxNumber - 1)
                    {
                        Console.WriteLine("Data Provider : Last chance timeout ! -> Exception thrown.");
                        throw new Exception("Timeout dépassé");
                    }
                    else
                        Console.WriteLine("Data Provider : Timeout #" + i + " !");
                    continue;
                }
            }

            // Reached only if retryMaxNumber is zero or less, because every pass either returns
            // or, on the last pass, throws.
            return null;
        }
        /// <summary>
        /// ReadAll takes everything out of the buffer, so the next GetData finds it empty and
        /// issues a fresh RequestData. Stopping the timer means the handler runs once per start.
        /// </summary>
        private void OnInvalidatePrefetchData(object sender, ElapsedEventArgs e)
        {
            mDataBuffer.ReadAll();
            mTimer.Stop();
        }

        protected abstract void InitDataReception (Type dataType, int bufferSize);

        protected abstract void RequestData();

    }
}
