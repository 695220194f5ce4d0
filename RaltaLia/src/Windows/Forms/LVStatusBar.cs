/*
 * A status bar whose own text and panel texts follow the application's current language.
 * Construction subscribes to the static LVLanguage.Translate event, and Dispose removes that
 * subscription. On each Translate it takes the language property provider registered for its
 * top-level control from the event arguments. It asks that provider for translation IDs for itself
 * and for each panel. It then looks up each ID in the nearest ITranslatableContainer's resource
 * manager, or in one of the fallbacks.
 */
using System;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVStatusBar.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(RaltaLia.Windows.Forms.LVStatusBar), "Resources.LVStatusBar.bmp")]
	internal class LVStatusBar : System.Windows.Forms.StatusBar, ITranslatable
	{
		public LVStatusBar()
		{
			// A new delegate for the same instance method compares equal, so the -= in Dispose
			// removes this subscription.
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		public LVStatusBar(System.Windows.Forms.StatusBarPanel[] paramStatusBarPanel)
		{
			this.Panels.AddRange(paramStatusBarPanel);
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		/// <summary>
		/// Handles the translation of the text of each status bar panel
		/// </summary>
		public void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			LVLanguagePropertyProvider LLangPropProvider = null;

			if (TopLevelControl!=null)
			{
				// The provider table is keyed by the top-level control, so a bar not yet placed on
				// a form gets no provider and no ID, and its texts stay as they are.
				LLangPropProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[TopLevelControl];
			}
			else
			{
				Console.WriteLine("TRADUCTION : Le parent de " + Name + " est null)");
			}

			string LTranslationID ="";
			if (LLangPropProvider!=null)
			{
				LTranslationID = LLangPropProvider.GetTranslationID(this);
			}
			if (LTranslationID!="")
			{
				System.Resources.ResourceManager LRessourceManager = GetRessManager(this);
				System.Resources.ResourceManager LHeritedRessourceManager = GetHeritedRessManager(FindForm());
				if(LRessourceManager!=null || LHeritedRessourceManager!=null)
				{
					if (LRessourceManager != null)
					{
						Text = LRessourceManager.GetString(LTranslationID);
						// An empty string from the nearest container's manager falls through to
						// the form's inherited manager, if there is one.
						if (Text=="" && LHeritedRessourceManager!=null)
						{
							Text = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
					else
					{
						if(LHeritedRessourceManager != null)
						{
							Text = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
				}
				else
				{
					// This is used only when neither a container nor an inherited manager was
					// found.
					Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(LTranslationID);
				}
			}
			// Each panel uses its own translation ID.
			for(int i=0; i<Panels.Count; i++)
			{
				LTranslationID = "";
				if (LLangPropProvider!=null)
				{
					LTranslationID = LLangPropProvider.GetTranslationID(Panels[i]);
				}
				if (LTranslationID!="")
				{
					// Panels use only the nearest container's manager or the event's manager,
					// never the inherited one.
					System.Resources.ResourceManager LRessourceManager = GetRessManager(this);
					if(LRessourceManager!=null) 
					{
						Panels[i].Text = LRessourceManager.GetString(LTranslationID);
					}
					else
					{
						Panels[i].Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(LTranslationID);
						Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
					}
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate); 
			base.Dispose(disposing);
		}

		/// <summary>
		/// Get the resource manager of the panel contain
		/// </summary>
		protected System.Resources.ResourceManager GetRessManager(System.Windows.Forms.Control c)
		{
			if (c is ITranslatableContainer)
			{
				return ((ITranslatableContainer)c).GetRessMgr();
			}
			else
			{
				// The search climbs the Parent chain and returns null at the root when no
				// container implements the interface.
				if (c.Parent != null)
				{
					return GetRessManager(c.Parent);
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Get the parent inherited resource manager if a heritated resource manager is more important than the resource manager of the panel
		/// </summary>
		protected System.Resources.ResourceManager GetHeritedRessManager(System.Windows.Forms.Control c)
		{
			// Only the given control itself is tested, not its parents; FindForm can pass null
			// here, which yields null.
			if (c is ITranslatableHeritedContainer)
			{
				return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
			}
			else
			{
				return null;
			}
		}
	}
}
