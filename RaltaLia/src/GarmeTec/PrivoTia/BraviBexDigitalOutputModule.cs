using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Digital Output instrument (24 lines of the USB digital I/O board): its function and the
    /// state of one output. The values are stored in the saved state in this order.
    /// </summary>
    public class BraviBexDigitalOutputModule
    {
        public enum FunctionType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "DOPassthrough")]
            Passthrough = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "DOOnOff")]
            OnOff = 1
        }

        public enum OnOffEnum
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LKEY_31")]
            Off = 0,
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "LKEY_11")]
            On = 1
        }
    }
}
