/*
 * Builds one ResourceManager on first use, for the "WeifenLuo.WinFormsUI.Docking.Strings"
 * resources in this assembly, and looks strings up in it by name.
 */
using System.Resources;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal static class ResourceHelper
    {
        private static ResourceManager _resourceManager = null;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("WeifenLuo.WinFormsUI.Docking.Strings",
						typeof(ResourceHelper).Assembly);
                }

                return _resourceManager;
            }
        }


        /// <summary>
        /// A name missing from the resources gives null, which LocalizedDescriptionAttribute turns
        /// into an empty string.
        /// </summary>
        public static string GetString(string name)
        {
            return ResourceManager.GetString(name);
        }
    }
}
