/*
 * Keeps a text box's Text in step with the active language: it subscribes to LVLanguage.Translate
 * on construction and unsubscribes in Dispose. When the event fires, OnTranslate asks the provider
 * stored in the event's table under the top-level control for this box's translation id. It
 * resolves that id against the nearest ancestor container's ResourceManager or the form's
 * inherited manager. When neither exists, it uses the manager carried by the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Textbox RaltaLia
	/// </summary>
	[ToolboxBitmap( typeof( LVTextBox ), "Resources.LVTextBox.bmp")]
	internal class LVTextBox : TextBox, ITranslatable
	{
		public LVTextBox() : base()
		{
			//Translation message
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}

		public void OnTranslate(object paramSender,EventArgs paramEvent)
		{
			LVLanguagePropertyProvider lLVLanguagePropertyProvider= null;
			if(this.TopLevelControl != null)
				lLVLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
			else
				Console.WriteLine("TRADUCTION : Le parent de " + Name + " est null)");
			string lTranslationId = "";
			if(lLVLanguagePropertyProvider != null)
				lTranslationId = lLVLanguagePropertyProvider.GetTranslationID(this);

			// An empty id means the box is not registered for translation, so its content is left
			// untouched.
			if(lTranslationId != "")
			{
				System.Resources.ResourceManager lResourceManager = GetRessManager(this);
				System.Resources.ResourceManager lHeritedRessManager = GetHeritedRessManager(this.FindForm());
				// Both managers are looked up before choosing; the event's manager is used only
				// when neither is found.
				if(lResourceManager != null || lHeritedRessManager != null)
				{
					if(lResourceManager != null)
					{
						// Any text the user typed is replaced whenever a translation event fires
						// for a box that has an id.
						Text = lResourceManager.GetString(lTranslationId);
						//si pas de ressource dans le ressourcemanager , on verifie dans le heritedressmanager
						if(Text == "" && lHeritedRessManager != null)
							Text = lHeritedRessManager.GetString(lTranslationId);
					}
					else
					{
						//si pas de ressource dans le resourcemanager , on verifie dans le heritedressmanager
						if(lHeritedRessManager != null)
							Text = lHeritedRessManager.GetString(lTranslationId);
					}
				}
				else
				{
					Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(lTranslationId);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
				}
			}
		}


		protected override void Dispose( bool disposing )
		{
			LVLanguage.Translate -=new EventHandler(this.OnTranslate);
			base.Dispose( disposing );
		}

		protected System.Resources.ResourceManager GetRessManager(Control c)
		{
			if(c is RaltaLia.Localization.ITranslatableContainer)
			{
				return((RaltaLia.Localization.ITranslatableContainer)c).GetRessMgr();
			}
            
			if(c.Parent != null)
			{
				return GetRessManager(c.Parent);
			}
            
			return null;
		}

		/// <summary>
		/// Only the control passed in is checked, not its parents, so the inherited manager comes
		/// from the form itself or not at all.
		/// </summary>
		protected System.Resources.ResourceManager GetHeritedRessManager(Control c)
		{
			if(c is RaltaLia.Localization.ITranslatableHeritedContainer)
			{
				return((RaltaLia.Localization.ITranslatableHeritedContainer)c).GetHeritedRessMgr();
			}
			return null;
		}

	}
}
