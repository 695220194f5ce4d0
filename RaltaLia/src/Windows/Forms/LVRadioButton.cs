/*
 * A radio button that translates its own Text whenever LVLanguage raises Translate. It subscribes
 * in the constructor and unsubscribes in Dispose. On each event it finds its translation ID
 * through the provider registered for its top-level control. It then reads the string from the
 * nearest ancestor container's resource manager, falls back to the form's inherited manager, and
 * uses the event's own manager when neither exists.
 */
using System;
using System.Drawing;

using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary for LVRadioButton
	///
	///</summary>
    [System.Drawing.ToolboxBitmap(typeof(LVRadioButton), "Resources.LVRadioButton.bmp")]
    internal class LVRadioButton : System.Windows.Forms.RadioButton, ITranslatable
    {
        #region Constructors

        /// <summary>
        /// RaltaLia.Windows.Forms.LVRadioButton
        /// 
        /// Constructor
        /// 
        /// </summary>
        public LVRadioButton()
        {
            LVLanguage.Translate += new System.EventHandler(this.OnTranslate);
        }
        #endregion Constructors

        #region Translation
        #region Implementation

        /// <summary>
        /// The handler casts paramEvent to LVTranslateEventArgs, so it needs that type of event
        /// args.
        /// </summary>
        public void OnTranslate(object paramSender, System.EventArgs paramEvent)
        {
            LVLanguagePropertyProvider aProvider = null;

            if (this.TopLevelControl != null)
            {
                // Providers are stored in a hashtable keyed by top-level control, so each window
                // has its own provider.
                aProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
            }
            else
            {
                System.Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
            }

            //get the translation property
            string translationID = "";

            // Without a provider the ID stays empty and the Text is left untouched.
            if (aProvider != null)
            {
                translationID = aProvider.GetTranslationID(this);
            }

            //translate!
            if (translationID != "")
            {
                System.Resources.ResourceManager aResManager = null;
                System.Resources.ResourceManager heritedResManager = null;

                // The container manager is found by walking up the parents from this button. The
                // inherited manager is checked only on the form itself, and FindForm returns null
                // when the button is on no form, which makes it null too.
                aResManager = GetRessManager(this);
                heritedResManager = GetHeritedRessManager(FindForm());

                if (aResManager != null || heritedResManager != null)
                {
                    if (aResManager != null)
                    {
                        this.Text = aResManager.GetString(translationID);

                        // An empty string from the container manager means no entry there, so the
                        // inherited manager gets a chance.
                        if (this.Text == "")
                            if (heritedResManager != null)
                                this.Text = heritedResManager.GetString(translationID);
                    }
                    else
                    {
                        if (heritedResManager != null)
                        {
                            this.Text = heritedResManager.GetString(translationID);
                        }
                    }
                }
                else
                {
                    // This path is used only when neither manager exists, and the result
                    // overwrites Text even if it is empty.
                    this.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(translationID);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                }
            }
        }

        #endregion Implementation
        #endregion Translation

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in the constructor, and the static event no longer keeps the button
            // alive.
            LVLanguage.Translate -= new EventHandler(OnTranslate);

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Finder

        /// <summary>
        /// Recursive walk up Parent until an ITranslatableContainer is found; it returns null at
        /// the top with none found.
        /// </summary>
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
            // Unlike GetRessManager, only the control itself is checked, so the caller passes the
            // form.
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            else
                return null;
        }

        #endregion Finder
    }
}
