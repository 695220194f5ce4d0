namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for Auto/Manual
    /// </summary>
    internal enum AutoManual
    {
        /// <summary>
        /// "Auto"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Auto")]
        Auto=0,
        /// <summary>
        /// "Manual"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Manual")]
        Manual=1,
    }
}
