namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// Scope channel sources, with the codes of BraviBexGlobal.ScopeSrc: E1-4 1-4, I1-4 5-8,
    /// the E x I sources 9-12 (they use both inputs, hence E*_Fast and I*_Fast share them),
    /// AI1-4 13-16, the external sync trigger 22.
    /// </summary>
    internal class BraviBexScope
    {
        /// <summary>
        /// Number of scope channels.
        /// </summary>
        public const int SCOPE_INPUT = 8;

        public enum SourceEnum
        {
            E1 = BraviBexGlobal.ScopeSrc.Ch1, E2, E3, E4, I1, I2, I3, I4,
            E1_Fast = BraviBexGlobal.ScopeSrc.LI1, E2_Fast, E3_Fast, E4_Fast,
            I1_Fast = BraviBexGlobal.ScopeSrc.LI1, I2_Fast, I3_Fast, I4_Fast,
            AI1 = BraviBexGlobal.ScopeSrc.CS1, AI2, AI3, AI4
        }

        public enum ConfigMapping
        {
            E4 = BraviBexGlobal.ScopeSrc.Ch4, I4 = BraviBexGlobal.ScopeSrc.Ch8, E4_I4 = BraviBexGlobal.ScopeSrc.LI4,
            AI1 = BraviBexGlobal.ScopeSrc.CS1, AI2 = BraviBexGlobal.ScopeSrc.CS2
        }

        public enum TrigSourceExtEnum { SYNC = BraviBexGlobal.ScopeSrc.Sync }
    }
}
