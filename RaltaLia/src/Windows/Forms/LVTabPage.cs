/*
 * Gives a tab page a caption that follows the active language. Each instance subscribes to
 * LVLanguage.Translate when built and unsubscribes in Dispose. On each event, OnTranslate reads
 * the page's translation id from the provider that the event's table keys by the top-level
 * control. It then looks that id up first in the nearest container's ResourceManager, found by
 * GetRessManager walking up Parent. If that is missing it uses the form's inherited manager, and
 * finally the manager carried by the event.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	#region LVTabpage

	internal class LVTabPage : TabPage, ITranslatable
	{
		public LVTabPage()
		{
			LVLanguage.Translate +=new EventHandler( this.OnTranslate );
		}

		/// <summary>
		/// Adds the given child controls before subscribing, so the page can be built with its
		/// content in one call.
		/// </summary>
		public LVTabPage( Control[] paramControls ) 
		{
			this.Controls.AddRange( paramControls );
			LVLanguage.Translate +=new EventHandler( this.OnTranslate );
		}

		public void OnTranslate(object paramSender,EventArgs paramEvent)
		{
			LVLanguagePropertyProvider lLVLanguagePropertyProvider = null;
			// Without a top-level control no provider is found, the id stays empty and the caption
			// is left unchanged.
			if(this.TopLevelControl != null)
				lLVLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
			else
				Console.WriteLine("TRADUCTION : Le parent de " + Name + " est null)");
			string lTranslationId = "";
			if(lLVLanguagePropertyProvider != null)
				lTranslationId = lLVLanguagePropertyProvider.GetTranslationID(this);

			if(lTranslationId != "")
			{
				ResourceManager lResourceManager = GetRessManager(this);
				// FindForm may return null; the is test then fails and GetHeritedRessManager
				// returns null, so only the container chain can supply a manager.
				ResourceManager lHeritedRessManager = GetHeritedRessManager(this.FindForm());
				if(lResourceManager != null || lHeritedRessManager != null)
				{
					if(lResourceManager != null)
					{
						this.Text = lResourceManager.GetString(lTranslationId);
						//si pas de ressource dans le ressourcemanager , on verifie dans le heritedressmanager
						if(this.Text == "" && lHeritedRessManager != null)
							this.Text = lHeritedRessManager.GetString(lTranslationId);
					}
					else
					{
						//si pas de ressource dans le resourcemanager , on verifie dans le heritedressmanager
						if(lHeritedRessManager != null)
							this.Text = lHeritedRessManager.GetString(lTranslationId);
					}
				}
				else
				{
					this.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(lTranslationId);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
				}
			}
		}
        

		protected override void Dispose( bool disposing )
		{
			LVLanguage.Translate -=new EventHandler( this.OnTranslate );
			base.Dispose( disposing );
		}

		/// <summary>
		/// Checks the control itself before its parents, so the nearest container wins: for page,
		/// then TabControl, then a container form, the form's GetRessMgr result is returned. The
		/// result is null once the chain ends without one.
		/// </summary>
		protected ResourceManager GetRessManager(Control c)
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

		protected ResourceManager GetHeritedRessManager(Control c)
		{
			if(c is RaltaLia.Localization.ITranslatableHeritedContainer)
			{
				return((RaltaLia.Localization.ITranslatableHeritedContainer)c).GetHeritedRessMgr();
			}
			return null;
		}

	}
	#endregion
}
