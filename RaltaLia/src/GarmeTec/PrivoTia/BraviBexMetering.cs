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

        /// <summary>
        /// Index in the interleaved bool[16] of enabled metering inputs (E1, I1, E2, I2...).
        /// </summary>
        public enum ConfigMapping { E1_I1, I1, E2_I2, I2, E3_I3, I3, E4_I4, I4, AI1, AI2, AI3, AI4, AI5, AI6, AI7, AI8 }
    }
}
