using RaltaLia.Settings;
using System.Windows.Forms;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// The Off and On labels use generic LKEY resource keys rather than the named keys used by the
    /// other enums.
    /// </summary>
    internal class BraviBexPhasor
    {
        //Data structure
        public enum OnOffEnumPhasor
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LKEY_31")]
            Off,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LKEY_11")]
            On

        };

        /// <summary>
        /// Phasor inputs, as indexes of the phasor input table (E1-4, then I1-4).
        /// </summary>
        public static class PhasorInput
        {
            public const int Eab1 = 0, Eab2 = 1, Eab3 = 2, Eab4 = 3, Ia1 = 4, Ia2 = 5, Ia3 = 6, Ib4 = 7;
        }

        /// <summary>
        /// The same inputs as references, in the acquisition order that GetPhasorRef returns
        /// (E1, I1, E2, I2...).
        /// </summary>
        public static class RefType
        {
            public const int Eab1 = 0, Ia1 = 1, Eab2 = 2, Ia2 = 3, Eab3 = 4, Ia3 = 5, Eab4 = 6, Ib4 = 7;
        }
    }
}
