namespace RaltaLia.Settings
{
    /// <summary>
    /// Provide methods to validate a value
    /// </summary>
    internal interface IValidator
    {
        /// <summary>
        /// Make sure than val is in bounds between min and max and return the result
        /// </summary>
        /// <param name="obj">the value to verify</param>
        /// <param name="modifier">the modifier</param>
        /// <returns>the new value</returns>
        object Validate(object obj, SettingModifier modifier);
    }
    
}
