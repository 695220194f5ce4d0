namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for Disabled/Enabled
    /// </summary>
    internal enum EnabledDisabled
    {
        /// <summary>
        /// "Disabled"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Disabled")]
        Disabled=0,
        /// <summary>
        /// "Enabled"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Enabled")]
        Enabled=1,
    }
}
