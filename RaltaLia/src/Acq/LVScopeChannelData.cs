namespace RaltaLia.Acq
{
    using System;

    /// <summary>
    /// Definit l'ensemble des données associé à un canal de l'oscilloscope.
    /// </summary>
    [Serializable()]
    class LVScopeChannelData
    {
        // Tableau contenant les points.
        protected float[] mPoints;

        // Position temporelle du trig
        protected int mTrigPosition;

        // Constructeur
        public LVScopeChannelData (float[] points)
        {
            // Keeps the caller's array, not a copy, so later changes to it show through the
            // indexer. A null array makes Length and the indexer throw NullReferenceException.
            mPoints = points;
        }

        // Accesseurs accordant un droit de lecture sur les données
        public int Length
        {
            get
            {
                return mPoints.Length;
            }
		}	
        
        public float RmsValue
        {
            get
            {
                return 678.9f;
            }
        }

        public float AvgValue
        {
            get
            {
                return 123.45f;
            }
        }

        public float Frequency
        {
            get
            {
                return 431.7f;
            }
        }

        public bool Validity
        {
            get
            {
                return true;
            }
        }

        public bool Triggered
        {
            get
            {
                return false;
            }
        }

        // Charge le trig pour ce canal
        public void Trig (LVTrigger trigger)
        {
            mTrigPosition = -1;
        }

        // Définit l'indexeur
        public float this[int index]
        {
            get
            {
                // Only the upper bound is checked here. An index equal to Length throws a plain
                // Exception; a negative index reaches the array and throws
                // IndexOutOfRangeException.
                if (index >= this.Length)
                    throw new Exception("Index hors du tableau");

                return mPoints[index];
            }
        }
    }
}
