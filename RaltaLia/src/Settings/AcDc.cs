namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for AC/DC
    /// </summary>
    internal enum AcDc
    {
        /// <summary>
        /// "AC"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "AC")]
        AC=0,
        /// <summary>
        /// "DC"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "DC")]
        DC=1,
    }
}
