/////////////////////////////////////////////////////////////////////////////////

using System;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Summary description for LVGroupBox.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(LVGroupBox), "Resources.LVGroupBox.bmp")]
    public class LVGroupBox:
        System.Windows.Forms.GroupBox,
        ITranslatable
    {
        /// <summary>
        /// The static Translate event keeps a reference to this box until Dispose unsubscribes it.
        /// </summary>
        public LVGroupBox()
        {
            // Abonnement a l'evenement de BroadCasting
            LVLanguage.Translate += new System.EventHandler(this.OnTranslate);
        }

        public void OnTranslate(
            object paramSender,
            System.EventArgs paramEvent)
        {
            LVLanguagePropertyProvider provider = null;

            // The provider table is keyed by the top-level form, so a box not yet placed on a form
            // cannot be translated.
            if (this.TopLevelControl != null)
            {
                //Recupere le provider du Formulaire qui contient l'objet
                provider = (LVLanguagePropertyProvider)(
                    (LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
            }
            else
            {
                System.Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
            }

            String strId = "";

            // Si le provider a ete trouve
            if (provider != null)
            {
                // Chercher l'ID (string de traduction) dans le provider
                strId = provider.GetTranslationID(this);
            }

            // Si on a trouve un ID
            if (strId != "")
            {
                // The container's resource manager is tried first. An empty result falls back to
                // the inherited manager, if there is one.
                System.Resources.ResourceManager ressMngr = GetRessManager(this);
                System.Resources.ResourceManager ressMngrHeri = GetHeritedRessManager(this);

                // Si un TranslatableContainer avec un Ressource Manager est parent de ce controle
                if (ressMngr != null
                    || ressMngrHeri != null)
                {
                    if (ressMngr != null)
                    {
                        this.Text = ressMngr.GetString(strId);
                        if (this.Text == "" && ressMngrHeri != null)
                        {
                            this.Text = ressMngrHeri.GetString(strId);
                            return;
                        }
                    }
                    else if (ressMngrHeri != null)
                    {
                        this.Text = ressMngrHeri.GetString(strId);
                        return;
                    }
                }
                else // Sinon
                {
                    // Trouver la string dans les ressources de LVLanguage
                    this.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(strId);
                    System.Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                }
            }
        }

        //overload dispose to remove events made during constructor...
        protected override void Dispose(bool disposing)
        {
            // Annuler les abonnements a l'evenement de BroadCasting
            LVLanguage.Translate -= new EventHandler(this.OnTranslate);
            base.Dispose(disposing);
        }

        // Retourne un resource manager la premiere instance d'un control transalatable container OU transalatable heritied container
        protected System.Resources.ResourceManager GetRessManager(System.Windows.Forms.Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else if (c.Parent != null)
                return GetRessManager(c.Parent);
            else
                return null;
        }
        protected System.Resources.ResourceManager GetHeritedRessManager(System.Windows.Forms.Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            else if (c.Parent != null)
                return GetHeritedRessManager(c.Parent);
            else
                return null;
        }
    }
}
