namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for Opened/Closed
    /// </summary>
    internal enum OpenedClosed
    {
        /// <summary>
        /// "Closed"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Closed")]
        Closed=0,
        /// <summary>
        /// "Opened"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Opened")]
        Opened=1,
    }
}
