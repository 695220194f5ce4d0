/*
 * Extender provider that gives each MenuItem on a designer surface a string "Code" property,
 * stored in a Hashtable keyed by the menu item; CanExtend limits the property to MenuItem
 * instances.
 */
namespace RaltaLia.Windows.Forms {
    using RaltaLia.Localization;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(LVCodePropertyProvider), "Resources.LVCodePropertyProvider.bmp"), ProvideProperty("Code", typeof(Component))]
    internal class LVCodePropertyProvider : Component, IExtenderProvider {
        public LVCodePropertyProvider(IContainer paramContainer) {
            // Adding itself to the container ties this provider's disposal to the container's.
            paramContainer.Add(this);
        }

        public LVCodePropertyProvider() {
        }

        [DefaultValue(""), Category("Visibility"), Description("String qui specifie dans quel etat cet item va s'afficher dans le menu.")]
        public string GetCode(object paramObject) {
            // Hashtable indexing yields null for a missing key, so unknown items and items
            // explicitly set to null both read as the empty default.
            if (!mComponentsTable.ContainsKey(paramObject) || mComponentsTable[paramObject] == null) {
                return "";
            }
            return (string)mComponentsTable[paramObject];
        }

        public void SetCode(object paramObject, string paramString) {
            mComponentsTable[paramObject] = paramString;
        }

        bool IExtenderProvider.CanExtend(object paramTarget) {
            return paramTarget is MenuItem;
        }

        private const string DEFAULT_TEXT = "";

        private Hashtable mComponentsTable = new Hashtable();
    }
}
