using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Thread based acquisition client.
	/// </summary>		
    internal class LVAcqClient : IAcqClient
	{
		/// <summary>
		///  Object that provides raw data to the client
		/// </summary> 
		protected IAcqDataProvider mDataProvider;

		/// <summary>
		/// Acquisition thread
		/// </summary>
		protected Thread mThreadAcq;
	
        /// <summary>
        /// Thread running condition
        /// </summary>         
        private bool mThreadRun=true;
                
        /// <summary>
        /// Thread state manual reset event.
        /// </summary>		
        private ManualResetEvent mThreadState;
        
        /// <summary>
		/// Consumer delegates
		/// </summary>		
		private InitializeAcq mInitializeAcq;
        private UpdateData mUpdateData;
        

        /// <summary>
        /// The name defaults to empty with this overload.
        /// </summary>
        public LVAcqClient(LVAcqClientDelagates acd) 
            : this(string.Empty, acd.InitializeAcq, acd.UpdateData){} 
		
        public LVAcqClient(string name, LVAcqClientDelagates acd)
            : this(name, acd.InitializeAcq, acd.UpdateData){} 
		
		public LVAcqClient(
			InitializeAcq ia, 
			UpdateData ud)
            : this("Undefined", ia, ud){} 
        
        /// <summary>
        /// Acquisition instrument constructor.
		/// </summary>	
        /// <param name="name">The Thread name per instrument</param>
		/// <param name="ia">Instrument initialization delegate.</param>
        /// <param name="ud">Main thread update delegate.</param>
        ///                  
        public LVAcqClient(
            string name, 
            InitializeAcq ia, 
            UpdateData ud) 
        {
            mInitializeAcq = ia;
            mUpdateData = ud;

            // The thread starts at once but blocks before its first read until ResumeThread sets
            // the event.
            mThreadAcq = new Thread(new ThreadStart(this.AcqLoop));
            mThreadAcq.Name = name;
            mThreadState = new ManualResetEvent(false);
            StartThread();
        }
        /// <summary>
        /// Exit the thread and clean up.
        /// </summary>
        /// <remarks></remarks>
        public void Exit()
        {            
            StopThread();
            mThreadAcq.Join();
        }
		
        /// <summary>
        /// Resume the acq thread.
        /// </summary>
        /// <remarks></remarks>
        public void ResumeThread()
        {
            mThreadState.Set();
        }
		
        /// <summary>
        /// Stop the acq thread.
        /// </summary>
        /// <remarks></remarks>
        public void StopThread()
        {
            // The flag is cleared before the event is set, so a waiting loop wakes, sees false and
            // leaves.
            mThreadRun = false;
            //to make sure the thread is not suspended when we attempt to stop it
            mThreadState.Set();
            // Stopping the provider also unblocks a GetData call still in progress.
            StopAcq();
        }
		
        /// <summary>
        /// Suspend the thread execution at its next data fetch.
        /// </summary>
        /// <remarks></remarks>
        public void SuspendThread()
        {
            // The loop waits only after its current fetch finishes; stopping the provider makes
            // that fetch return.
            mThreadState.Reset();
            mDataProvider.Stop();            
        }
        
        
		#region protected

        protected void StartThread()
        {
            mThreadAcq.Start();
        }

        
        /// <summary>
        /// Stop the networking task
        /// </summary>
        protected virtual void StopAcq()
        {
            // Disposal failures are ignored because the provider may already be gone.
            try
            {
                // stop the acq for this instrument
                mDataProvider.Stop();
                ((IDisposable)mDataProvider).Dispose();
            }
            catch (System.Exception)
            {
                // most likely the instrument has already been removed from the list of device instruments
            }
        }
		#endregion protected

		#region private

		/// <summary>
		/// Client thread loop.
		/// </summary>
		/// <remarks></remarks>
		private void AcqLoop()
		{
			// Any exception, including a failed initialization, silently ends the thread.
			try
			{
                //Initialize the thread
                mDataProvider = mInitializeAcq();
                
                //'IO Loop
                mThreadState.WaitOne(); //wait for handle to come availlable.
                // mThreadRun is not volatile; the loop relies on the WaitOne barrier to see the
                // change.
                while (mThreadRun)
				{
					//*******************************************************
					//All the IO for the thread is done here.
					//*******************************************************
					
					//Acquire the data from the driver.							
					LVAcqData[] data = mDataProvider.GetData();

					//Process the data.
					if(data != null && data.Length != 0 )
						mUpdateData(data);
					
					//check and see if we need to wait
                    mThreadState.WaitOne(); //wait for handle to come availlable.
				}
			}
			catch(Exception)
			{
            }
        }
        #endregion private
	
	}
}
