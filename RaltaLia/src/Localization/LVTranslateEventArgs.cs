using System;
using System.Resources;
using System.Collections;

namespace RaltaLia.Localization
{
	#region Class LVTranslateEventArgs
	/// <summary>
	/// A class that contains data about the event Translate of the object LVLanguage and the ResourceManager.
	/// </summary>
	class LVTranslateEventArgs : EventArgs
	{
		#region Fields
		private ResourceManager mResourceManager;
		private Hashtable mLanguagePropertyProviderHashtable;
		#endregion

		#region Properties
		#region ResourceManager
		/// <summary>
		/// ResourceManager.
		/// </summary>
		public ResourceManager ResourceManager
		{
			get { return mResourceManager; }
		}
		#endregion

		#region LanguagePropertyProviderHashtable
		/// <summary>
		/// Hashtable.
		/// </summary>
		public Hashtable LanguagePropertyProviderHashtable
		{
			get { return mLanguagePropertyProviderHashtable; }
		}
		#endregion
		#endregion

		#region Constructor
		/// <summary>
		/// Create an instance of the LVTranslateEventArgs class.
		/// </summary>
		/// <param name="paramResourceManager">ResourceManager.</param>
		/// <param name="paramLanguagePropertyProviderHashtable">Hashtable.</param>
		public LVTranslateEventArgs(ResourceManager paramResourceManager, Hashtable paramLanguagePropertyProviderHashtable)
		{
			// The fields hold the same instances LVLanguage passes in, so handlers see the live
			// provider table rather than a snapshot. The manager may be null.
			mResourceManager = paramResourceManager;
			mLanguagePropertyProviderHashtable = paramLanguagePropertyProviderHashtable;
		}
		#endregion
	}
	#endregion
}
