/*
 * Defines an acquisition data subclass that sets its base through fixed constructor arguments and
 * adds no fields.
 */
namespace RaltaLia.GarmeTec.Acq.Data
{
    public class LVDacEmsAcqData : RaltaLia.Acq.LVAcqData
    {
        /// <summary>
        /// Hands the base -1 cast unchecked to the data type enum, plus zero.
        /// </summary>
        public LVDacEmsAcqData()
            : base(
                unchecked((RaltaLia.Acq.LVAcqDataType)(-1)),
                0)
        {
   
        }

        ~LVDacEmsAcqData()
        {
  
        }

        public
        override
        object Clone()
        {
            return null;
        }
    }
}
