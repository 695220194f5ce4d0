/*
 * Combo box whose items are LVTranslatableContent objects given this control as parent, and whose
 * own text can be retranslated when LVLanguage.Translate fires, which it only hears after
 * ActivateOnTranslate. On each Translate, a box with no selection looks up its translation ID
 * through the form's LVLanguagePropertyProvider and reads the string from the nearest
 * ITranslatableContainer's manager, then the form's herited manager, then the event's global
 * manager. Every item is then refreshed so the list shows its current text.
 */
namespace RaltaLia.Windows.Forms {
    using RaltaLia.Localization;
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    //Ce composant est un ComboBox traduisible dynamiquement a l'exécution.
    [ToolboxBitmap(typeof(LVComboBox), "Resources.LVComboBox.bmp")]
    public class LVComboBox : ComboBox, ITranslatable {
        //Constructeur d'un LVComboBox.
        public LVComboBox() {
        }

        //Constructeur d'un LVComboBox, prenant en paramètre une liste de LVTranslatableContent.
        public LVComboBox(LVTranslatableContent[] paramLVTranslatableContent) {
            this.SetParents(paramLVTranslatableContent);
            this.Items.AddRange(paramLVTranslatableContent);
        }

        //AddItems, permettant d'ajouter des objets traductibles dans un LVComboBox.
        public void AddItems(LVTranslatableContent[] paramLVTranslatableContent) {
            this.SetParents(paramLVTranslatableContent);
            this.Items.AddRange(paramLVTranslatableContent);
        }

        //ActivateOnTranslate, méthode qui doit être appelée pour que le LVComboBox se met à jour dans les langues.
        public void ActivateOnTranslate() {
            // Neither constructor calls this; until it is called, Translate events leave the box
            // untouched, and calling it twice subscribes twice so OnTranslate runs twice per
            // event.
            LVLanguage.Translate += new EventHandler(this.OnTranslate);
        }

        //OnTranslate, méthode utilisée pour mettre à jour le LVComboBox.
        public void OnTranslate(object paramSender, System.EventArgs paramEvent) {

            // With an item selected the box's text is left alone; only the items below are
            // refreshed.
            if (this.SelectedIndex == -1) {
                LVLanguagePropertyProvider mLVLanguagePropertyProvider = null;
                if (this.TopLevelControl != null) {
                    // The event's table maps each top-level control to its provider; a form
                    // without an entry yields null, and an argument that is not
                    // LVTranslateEventArgs throws on the cast.
                    mLVLanguagePropertyProvider = (LVLanguagePropertyProvider)(((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl]);
                }
                else {
                    System.Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
                }
                string translationID = "";
                if (mLVLanguagePropertyProvider != null) {
                    translationID = mLVLanguagePropertyProvider.GetTranslationID(this);
                }
                // An empty ID means no provider or no ID for this box, and the text is kept as it
                // is.
                if (translationID != "") {
                    ResourceManager ressMgr = this.GetRessManager(this);
                    // Only the form itself is checked for a herited manager; FindForm returning
                    // null also gives null.
                    ResourceManager heritedRessMgr = this.GetHeritedRessManager(this.FindForm());

                    if (ressMgr != null || heritedRessMgr != null) {
                        if (ressMgr != null) {
                            this.Text = ressMgr.GetString(translationID);

                            // An empty string from the container's manager falls back to the
                            // herited one.
                            if (this.Text == "" && heritedRessMgr != null)
                                this.Text = heritedRessMgr.GetString(translationID);
                        }
                        else if (heritedRessMgr != null) {
                            this.Text = heritedRessMgr.GetString(translationID);
                        }
                    }
                    else {
                        this.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(translationID);
                        Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                    }
                }
            }
            for (int numItem=0; numItem < this.Items.Count; numItem ++) {
                // RefreshItem makes the list fetch each item's text again, so whatever the items
                // now produce is displayed.
                this.RefreshItem(numItem);
            }
        }

        //Méthode Dispose.
        protected override void Dispose(bool disposing) {
            // A new delegate over the same instance and method compares equal, so this removes the
            // subscription made by ActivateOnTranslate; with none it does nothing.
            LVLanguage.Translate -= new EventHandler(this.OnTranslate);
            for (int i = 0; i < this.Items.Count; i++) {
                // Only LVTranslatableContent items are disposed here; other objects in Items are
                // not.
                if (this.Items[i] is LVTranslatableContent) //Dispose des composant traduisibles
                    ((LVTranslatableContent)this.Items[i]).Dispose();
            }
            base.Dispose(disposing);
        }

        //GetRessManager, methode permettant d'obtenir le ResourceManager du conteur parent
        protected ResourceManager GetRessManager(Control c) {

            // Walks up the Parent chain until a control implements ITranslatableContainer; a
            // control with no parent ends the walk with null.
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
            if (c is RaltaLia.Localization.ITranslatableHeritedContainer) {
                return ((RaltaLia.Localization.ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            }

            return null;
        }

        //SetParents(), affecte this comme parent pour le contenu des LVTranslatableContent[] (utilisé à l'affichage).
        protected void SetParents(LVTranslatableContent[] aContents) {
            // A null array is ignored; otherwise every content and, recursively, every nested
            // TranslatableContent gets this box as Parent.
            if (aContents != null) {
                foreach (LVTranslatableContent lvTransContent in aContents) {
                    lvTransContent.Parent = this;
                    if (lvTransContent.TranslatableContent != null && lvTransContent.TranslatableContent.Length > 0) {
                        this.SetParents(lvTransContent.TranslatableContent);
                    }
                }
            }
        }
    }
}
