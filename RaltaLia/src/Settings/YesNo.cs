namespace RaltaLia.Settings
{
    /// <summary>
    /// Represent an enumeration with string for Yes/No
    /// </summary>
    internal enum YesNo
    {
        /// <summary>
        /// "No"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "No")]
        No=0,
        /// <summary>
        /// "Yes"
        /// </summary>
        [Translation("RaltaLia.Settings.Resources.Translation.Strings", "Yes")]
        Yes=1,
    }
}
