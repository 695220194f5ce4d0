namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for ON/OFF
    /// </summary>
    internal enum OnOff
    {
        /// <summary>
        /// "Off"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Off")]
        Off=0,
        /// <summary>
        /// "On"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "On")]
        On=1,
    }
}
