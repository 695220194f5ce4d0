/*
 * Provides a domain up-down whose items are translatable contents and whose own text follows
 * language changes. The array constructor first marks this control as Parent of every content in
 * the nested tree, then adds the top-level contents as items. After ActivateOnTranslate subscribes
 * the control to the static LVLanguage.Translate event, OnTranslate works in one of two ways. When
 * nothing is selected it reloads the free text from resources. When an item is selected it
 * reselects that item so its text is written again. Dispose unsubscribes the control and disposes
 * every translatable item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;


using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	[ToolboxBitmap(typeof(LVDomainUpDown), "Resources.LVDomainUpDown.bmp")]
	internal class LVDomainUpDown : DomainUpDown, ITranslatable
	{

		#region Constructeur
		public LVDomainUpDown() : base()
		{

		}

        public LVDomainUpDown(LVTranslatableContent[] paramLVTranslatableContent)
        {
            // Parents are set before the items are added, so every content, nested ones included,
            // already points at this control when the list holds it.
            SetParents(paramLVTranslatableContent);
            Items.AddRange((object[])paramLVTranslatableContent);
        }
        #endregion

        #region Interface ITranslatable membres
        public void ActivateOnTranslate()
        {
            // Neither constructor calls this, so until a caller runs it the control ignores
            // language changes; each call adds one more subscription.
            LVLanguage.Translate += new EventHandler(this.OnTranslate);

        }

        /// <summary>
        /// paramEvent must be an LVTranslateEventArgs, or the casts throw. The provider is looked
        /// up by the top-level control; with no provider, or an empty translation ID, Text stays as
        /// it is.
        /// </summary>
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            //Le tricks que l'on fait ici permet de recharger les URI des items de la combo box
            if (this.SelectedIndex == -1)
            {
                LVLanguagePropertyProvider aLPP = null;
                if (this.TopLevelControl != null)
                {
                    aLPP = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
                }
                else
                {
                    Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
                }
                String aTranslationID = "";
                if (aLPP != null)
                {
                    aTranslationID = aLPP.GetTranslationID(this);
                }
                if (aTranslationID != "")
                {
                    ResourceManager aRessMgr = this.GetRessManager(this);
                    // The inherited manager is read only from the containing form itself, not
                    // searched up the chain; with no form, or a form that is not an
                    // ITranslatableHeritedContainer, it is null.
                    ResourceManager aRessMgrHeriter = this.GetHeritedRessManager(this.FindForm());

                    if ((aRessMgr != null) || (aRessMgrHeriter != null))
                    {
                        // Texte locally store
                        if (aRessMgr != null)
                        {
                            this.Text = aRessMgr.GetString(aTranslationID);
                            // Texte from inherited resource
                            if ((this.Text == "") && (aRessMgrHeriter != null))
                            {
                                this.Text = aRessMgrHeriter.GetString(aTranslationID);
                            }
                        }
                        // texte from main resource (parent forrm)
                        else if (aRessMgrHeriter != null)
                        {
                            this.Text = aRessMgrHeriter.GetString(aTranslationID);
                        }

                    }
                    else
                    {
                        // With neither manager found, the ResourceManager carried by the event is
                        // the fallback.
                        this.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(aTranslationID);
                        Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
                    }



                }
            }
            else
            {
                // Passing through -1 makes both assignments real changes, so the control rewrites
                // Text from the item at the saved index, e.g. index 2 goes 2 to -1 to 2.
                int selection = SelectedIndex;
                SelectedIndex = -1;
                SelectedIndex = selection;
            }
        }
		#endregion

		#region C閞?
		protected override void Dispose(bool disposing)
		{
			// A new delegate over the same method and target equals the subscribed one, so this
			// removal works; without it the static event would keep the control reachable and call
			// it after disposal.
			LVLanguage.Translate -= new EventHandler(this.OnTranslate);
            // Items are disposed whatever the value of disposing; items that are not
            // LVTranslatableContent are left alone.
            for (int i = 0; i < Items.Count; i++)
            {
                if (this.Items[i] is LVTranslatableContent)
                {
                    ((LVTranslatableContent)this.Items[i]).Dispose();
                }
            }
			base.Dispose(disposing);
		}
		#endregion

		#region M閠hodes
		// Retrouve le ressourceManager le plus proche dans la hi閞archie
		protected ResourceManager GetRessManager(Control c)
		{
			// Walks up the Parent chain starting with c itself and returns the manager of the
			// first ITranslatableContainer; returns null when the root is reached without one.
			if (c is ITranslatableContainer)
			{
				return (((ITranslatableContainer) c).GetRessMgr());
			}
			else if (c.Parent != null)
			{
				return GetRessManager(c.Parent);
			}
			return null;
		}
		protected ResourceManager GetHeritedRessManager(Control c)
		{
			if (c is ITranslatableHeritedContainer)
			{
				return ((ITranslatableHeritedContainer) c).GetHeritedRessMgr();
			}
			return null;
		}
        protected void SetParents(LVTranslatableContent[] aContents)
        {
            for (int n = 0; n < aContents.Length; n++)
            {
                aContents[n].Parent = this;
                // Recurses only into non-empty nested arrays; every level gets this control as
                // Parent, not the content that holds it.
                if ((aContents[n].TranslatableContent != null) && (!aContents[n].TranslatableContent.Length.Equals(0)))
                {
                    SetParents(((LVTranslatableContent)aContents[n]).TranslatableContent);
                }

            }
        }
        #endregion
    }
}
