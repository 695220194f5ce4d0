using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Metering offers a single function type, AllMeters.
    /// </summary>
    internal class BraviBexMetering
    {
        //Data structure
        public enum FunctionType
        {
            [Translation("RaltaLia.LVDacEms.PrivoTia.Resources.Translation.Strings", "AllMeters")]
            AllMeters
        }
    }
}
