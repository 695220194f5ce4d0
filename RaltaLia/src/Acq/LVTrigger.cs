/*
 * Describes a trigger condition as a slope direction and a float level, each readable and writable
 * through a property. The parameterless constructor leaves the slope at Positive, the first enum
 * value, and the level at 0.
 */
namespace RaltaLia.Acq
{
    using System;

    class LVTrigger
    {
        // Type propres
        public enum SlopeType
        {
            Positive,
            Negative
        }

        // Membres protégés
        protected float        mLevel;
        protected SlopeType    mSlope;

        public LVTrigger ()
        {
        }

        public LVTrigger (SlopeType slope, float level)
        {
            mSlope = slope;
            // Goes through the Level setter, which only stores the value, so both constructors
            // give the same result as setting the properties directly.
            this.Level = level;
        }

        // Accesseurs
        public SlopeType Slope
        {
            get
            { 
                return mSlope; 
            }
            set
            {
                mSlope = value;
            }
        }

        public float Level
        {
            get
            { 
                return mLevel; 
            }
            set 
            { 
                mLevel = value; 
            }
        }
    }
}
