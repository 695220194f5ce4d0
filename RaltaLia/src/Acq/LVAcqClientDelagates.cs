/*
 * Bundles the initialization and data-update delegates so one object can be handed to an
 * LVAcqClient constructor; both properties can be replaced at any time and accept null without
 * checks.
 */
namespace RaltaLia.Acq
{
    /// <summary>
    /// Class to hold the delegate for thread management.
    /// </summary>
    internal class LVAcqClientDelagates
    {
        private InitializeAcq mInitializeAcq;
        private UpdateData mUpdateData;

        public LVAcqClientDelagates(InitializeAcq ia, UpdateData ud)
        {
            mInitializeAcq = ia;
            mUpdateData    = ud;
        }

        /// <summary>
        /// LVAcqClient copies these values into its own fields when it is built, so changing them
        /// afterwards does not affect a client already created.
        /// </summary>
        public InitializeAcq InitializeAcq
        {
            get
            {
                return mInitializeAcq;
            }
            set
            {
                mInitializeAcq = value;
            }
        }

        public UpdateData UpdateData
        {
            get
            {
                return mUpdateData;
            }
            set
            {
                mUpdateData = value;
            }
        }

    }
}
