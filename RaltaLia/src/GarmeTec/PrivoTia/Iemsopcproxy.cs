using System.Linq;
using RaltaLia.Instruments;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// This interface is used to Update Instrument from OPC serialization
    /// </summary>
    internal interface IEmsOpcProxy
    {

        /// <summary>
        /// Method to update an instrument from data grabbed from OPC
        /// </summary>
        /// <param name="data">The DataInstrument to be updated</param>

        void UpdateFromOpc(IDataInstrument data);
    }
}
