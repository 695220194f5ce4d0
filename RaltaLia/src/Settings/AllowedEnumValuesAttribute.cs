using System;

namespace RaltaLia.Settings
{
    #region Class AllowedEnumValuesAttribute
    /// <summary>
    /// Attribute to limit the allowed values of an enum.
    /// </summary>
    internal class AllowedEnumValuesAttribute : Attribute
    {
        /// <summary>
        /// Empty until the constructor runs. The constructor and setter store the given array as
        /// is, including null, and the getter hands back that same array.
        /// </summary>
        private object[] allowedValues = new object[0];

        /// <summary>
        /// Initilaizes a new instance of this class.
        /// </summary>
        /// <param name="allowedValues">Allowed values.</param>
        public AllowedEnumValuesAttribute(object[] allowedValues)
        {
            this.allowedValues = allowedValues;
        }

        /// <summary>
        /// Get/set allowed values.
        /// </summary>
        public object[] AllowedValues
        {
            get { return allowedValues; }
            set { allowedValues = value; }
        }

    }
    #endregion
}
