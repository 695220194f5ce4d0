/*
 * Context menu whose item texts are retranslated on every LVLanguage.Translate, subscribed from
 * both constructors and removed on Dispose. Translation depends on ParentForm: its entry in the
 * event's provider table gives each MenuItem's translation ID, and the form's container and
 * herited resource managers supply the string, with the event's global manager as last resort.
 * Submenus are handled by recursion over each item's MenuItems.
 */
namespace RaltaLia.Windows.Forms {
    using RaltaLia.Localization;
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    //Composant traduisible dynamiquement à l'exécution.
    [ToolboxBitmap(typeof(LVContextMenu), "Resources.LVContextMenu.bmp")]
    internal class LVContextMenu : ContextMenu, ITranslatable {
        /// <summary>
        /// Must be assigned before a Translate event for anything to be translated.
        /// </summary>
        private Form mParentForm;
        //Accesseur de la Form parent.
        public Form ParentForm {
            get {
                return mParentForm;
            }
            set {
                mParentForm = value;
            }
        }

        //Constructeur d'un LVContextMenu
        public LVContextMenu() {
            LVLanguage.Translate += new EventHandler(this.OnTranslate);
        }

        //Constructeur d'un LVContextMenu avec des MenuItems.
        public LVContextMenu(MenuItem[] paramMenuItems) {
            this.MenuItems.AddRange(paramMenuItems);
            LVLanguage.Translate += new EventHandler(this.OnTranslate);
        }

        //OnTranslate, méthode permettant d'effectuer la mise-a-jour des textes.
        public void OnTranslate(object paramSender, System.EventArgs paramEvent) {
            TranslateMenuItems(this.MenuItems, paramEvent);
        }

        //TranlateMenuItems, permet de traduire les items du menu.
        private void TranslateMenuItems(Menu.MenuItemCollection paramMenuItemCollection, System.EventArgs paramEvent) {
            LVLanguagePropertyProvider mLVLanguagePropertyProvider = null;
            if (mParentForm != null) {
                // A form with no provider entry yields null from the Hashtable, which leaves every
                // item in this collection untranslated.
                mLVLanguagePropertyProvider = (LVLanguagePropertyProvider)(((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[mParentForm]);
            }
            else {
                System.Console.WriteLine("TRADUCTION : Le parent de LVContextMenu est null)");
            }
            for (int i = 0; i < paramMenuItemCollection.Count; i++) {

                // A parent item's children are translated before the item itself; each recursive
                // call looks the provider up again.
                if (paramMenuItemCollection[i].IsParent)
                    TranslateMenuItems(paramMenuItemCollection[i].MenuItems, paramEvent);

                if (paramMenuItemCollection[i].Text != "-") {  //Pas de traduction pour les séparateurs.

                    string translationID = "";
                    if (mLVLanguagePropertyProvider != null) {
                        translationID = mLVLanguagePropertyProvider.GetTranslationID(paramMenuItemCollection[i]);
                    }
                    if (translationID != "") {
                        // Reached only when a provider was found, so ParentForm is non-null here
                        // as GetRessManager requires.
                        ResourceManager ressMgr = this.GetRessManager(this.ParentForm);
                        ResourceManager heritedRessMgr = this.GetHeritedRessManager(this.ParentForm);

                        if (ressMgr != null || heritedRessMgr != null) {
                            if (ressMgr != null) {
                                paramMenuItemCollection[i].Text = ressMgr.GetString(translationID);

                                // The herited manager is consulted only when the container's
                                // manager returned an empty string.
                                if (paramMenuItemCollection[i].Text == "" && heritedRessMgr != null) {
                                    paramMenuItemCollection[i].Text = heritedRessMgr.GetString(translationID);
                                }
                            }
                            else if (heritedRessMgr != null) {
                                paramMenuItemCollection[i].Text = heritedRessMgr.GetString(translationID);
                            }
                        }
                        else {
                            // Without any container manager, the event's ResourceManager supplies
                            // the text and a notice is written to the console.
                            paramMenuItemCollection[i].Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(translationID);
                            Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet MenuItem");
                        }
                    }
                }
            }
        }

        //méthode Dispose.
        protected override void Dispose(bool disposing) {
            // Delegate equality on instance and method lets this new delegate remove the one added
            // in the constructor.
            LVLanguage.Translate -= new EventHandler(this.OnTranslate);
            base.Dispose(disposing);
        }

        //GetRessManager, methode permettant d'obtenir le ResourceManager du conteur parent
        protected ResourceManager GetRessManager(Control c) {
            
            // Recurses through Parent until an ITranslatableContainer is found, returning null at
            // the top of the chain; a null argument throws on c.Parent.
            if (c is RaltaLia.Localization.ITranslatableContainer) {
                return ((RaltaLia.Localization.ITranslatableContainer)c).GetRessMgr();
            }
            else if (c.Parent != null) {
                return this.GetRessManager(c.Parent);
            }
            else {
                return null;
            }
        }

        //GetHeritedRessManager, methode permettant d'obtenir le heritedResourceManager du conteur parent
        protected ResourceManager GetHeritedRessManager(Control c) {
            // Checks the given control only, without walking its parents.
            if (c is RaltaLia.Localization.ITranslatableHeritedContainer){
                return ((RaltaLia.Localization.ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            }
            
            return null;
        }
    }   
}
