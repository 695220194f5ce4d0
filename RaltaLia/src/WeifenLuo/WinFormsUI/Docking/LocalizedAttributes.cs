/*
 * Designer attributes take a resource key and show the text that ResourceHelper finds for it.
 */
using System.ComponentModel;

namespace WeifenLuo.WinFormsUI.Docking
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string key)
            : base(key)
        {
        }

        /// <summary>
        /// On the first read, the key held in DescriptionValue is replaced by its looked-up text,
        /// or by an empty string when none is found. The flag then keeps later reads from treating
        /// that text as a key again.
        /// </summary>
        private bool m_initialized = false;
        public override string Description
        {
            get
            {
                if (!m_initialized)
                {
                    string key = DescriptionValue;
                    DescriptionValue = ResourceHelper.GetString(key);
                    if (DescriptionValue == null)
                        DescriptionValue = string.Empty;
                    m_initialized = true;
                }

                return DescriptionValue;
            }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string key)
            : base(key)
        {
        }

        /// <summary>
        /// CategoryAttribute hands the category key to this override and uses the returned text as
        /// the localized name.
        /// </summary>
        protected override string GetLocalizedString(string key)
        {
            return ResourceHelper.GetString(key);
        }
    }
}
