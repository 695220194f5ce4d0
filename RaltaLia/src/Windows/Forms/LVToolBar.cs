/*
 * Translates toolbar button captions on each LVLanguage.Translate event, subscribing in the
 * constructors and unsubscribing in Dispose. Unlike the other controls it does not search for
 * container managers: every button with a translation id is looked up directly in the event's
 * ResourceManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	#region LVToolBar

	/// <summary>
	/// ToolBar RaltaLia
	/// </summary>
	[ToolboxBitmap( typeof( LVToolBar ), "Resources.LVToolBar.bmp")]
	internal class LVToolBar : ToolBar, ITranslatable
	{
		#region Constructeurs

		/// <summary>
		/// Constructor
		/// </summary>
		public LVToolBar() : base()
		{
			//Translation message
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}

		/// <summary>
		/// The given buttons are added before subscribing, so they are in place for the first
		/// translation.
		/// </summary>
		public LVToolBar( ToolBarButton[] paramToolBarButton ) 
		{
			Buttons.AddRange( paramToolBarButton );
            
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
			
		}
		#endregion Constructeurs

		#region evenement

		public void OnTranslate(object paramSender,EventArgs paramEvent)
		{
			LVLanguagePropertyProvider lLVLanguagePropertyProvider= null;
			if(this.TopLevelControl != null)
				lLVLanguagePropertyProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
			else
				Console.WriteLine("TRADUCTION : Le parent de " + Name + " est null)");
			// Each button is looked up by its own translation id in the provider found for the
			// top-level control; buttons with an empty id keep their caption.
			for(int i=0; i< Buttons.Count; i++)			
			{
				string lTranslationId = "";
				if(lLVLanguagePropertyProvider != null)
					lTranslationId = lLVLanguagePropertyProvider.GetTranslationID(this.Buttons[i]);

				if(lTranslationId != "")
				{
					Buttons[i].Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(lTranslationId);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
				}
			}
		}
		#endregion evenement

		protected override void Dispose( bool disposing )
		{
			LVLanguage.Translate -=new EventHandler( this.OnTranslate );
			base.Dispose( disposing );
		}
		
	}

	#endregion LVToolBar


}
