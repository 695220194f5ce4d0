/*
 * Holds a piece of text that is either fixed or retranslated from a resource id, with an optional
 * array of child items forming a tree. Each instance subscribes to LVLanguage.Translate on
 * construction. OnTranslate then resolves the id through the ResourceManager of the nearest
 * container above Parent, or through the event's manager if there is none, and stores the result
 * as the text that ToString returns. Parent must be assigned, as LVTreeView.SetParents does, for
 * the container lookup to work.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVTranslatableContent.
	/// </summary>
	public class LVTranslatableContent : ITranslatable
	{

		public string mText;
		public string mId;
		public LVTranslatableContent[] mLVTranslatableContent; 
		protected Control mParent = null;

		public string Text									{get {return mText;} set {mText=value;}}         
		public string Id									{get {return mId;} set {mId=value;}}         
		public LVTranslatableContent[] TranslatableContent	{get {return mLVTranslatableContent;}set {mLVTranslatableContent=value;}}       
		public Control Parent								{get {return mParent;} set {mParent=value;}}       
        

		public LVTranslatableContent(string paramId )
		{
			mId=            paramId;
			mLVTranslatableContent=     null;
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}
		/// <summary>
		/// With paramTranslatable true the string is an id and the text stays null until a
		/// translation event. With false it is literal text, and a null id keeps OnTranslate from
		/// touching it.
		/// </summary>
		public LVTranslatableContent(string paramString, bool paramTranslatable )
		{
			if(paramTranslatable)
				mId = paramString;
			else
			{
				mText = paramString;
				mId= null;
			}
			mLVTranslatableContent = null;
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}
		public LVTranslatableContent(string paramId ,LVTranslatableContent[] paramLVTranslatableContent )
		{
			mId=            paramId;
			mLVTranslatableContent=     paramLVTranslatableContent;
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}
		public LVTranslatableContent(string paramString,LVTranslatableContent[] paramLVTranslatableContent, bool paramTranslatable)
		{
			if(paramTranslatable)
				mId = paramString;
			else
			{
				mText = paramString;
				mId= null;
			}
			mLVTranslatableContent=     paramLVTranslatableContent;
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}
		#region methodes
		/// <summary>
		/// Returns the current text, so controls that display an object through ToString show the
		/// translated value.
		/// </summary>
		public override string ToString() 
		{
			return mText;
		}
		
		#endregion methodes
		#region Evenement
		/// <summary>
		/// This method does not come from IDisposable; callers must invoke it to drop the Translate
		/// subscription, which otherwise keeps a reference to this object.
		/// </summary>
		public void Dispose()
		{
			LVLanguage.Translate -=new EventHandler(this.OnTranslate);
		}

		public virtual void OnTranslate(object paramSender,EventArgs paramEvent)
		{
			if(mId!= null)
			{
				ResourceManager lResourceManager = null;
				if(mParent != null)
					lResourceManager = GetRessManager(mParent);
				else
					Console.WriteLine("TRADUCTION : Le parent de LVTranslatableContent est null)");

				if(lResourceManager != null)
					mText = lResourceManager.GetString(mId);
				else
				{
					mText = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(mId);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet (LVTranslatableContent)");
				}
			}
		}

		#endregion Evenement


		/// <summary>
		/// Permet de recuperer le Ressourcemanager dans l'arbre des contg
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
}
