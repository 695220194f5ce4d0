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
    }
}
