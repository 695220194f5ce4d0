namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for Stopped/Started
    /// </summary>
    public enum StartStopStatus
    {
        /// <summary>
        /// "Stopped"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Stopped")]
        Stopped=0,
        /// <summary>
        /// "Started"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Started")]
        Started=1,
    }
}
