using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace RaltaLia.Localization
{
    #region Class LVLanguage
    /// <summary>
    /// Classe which represents the render langage.
    /// </summary>
	class LVLanguage
	{
		#region Constants
		/// <summary>
		/// String that represets the culture info English-United Kingdom.
		/// </summary>
		public const string EN_EUROPE = "en-gb";

		/// <summary>
		/// German-Germany culture. GetHelpFileName maps it to the "GEur" help file.
		/// </summary>
		public const string DE_EUROPE = "de-de";

		/// <summary>
		/// String that represets the culture info English-United State.
		/// </summary>
		public const string EN_AMERICA = "en-us";

		/// <summary>
		/// String that represets the culture info Spanish-Mexico.
		/// </summary>
		public const string ES_AMERICA = "es-mx";

		/// <summary>
		/// String that represets the culture info Spanish-Spain.
		/// </summary>
		public const string ES_EUROPE = "es-es";

		/// <summary>
		/// String that represets the culture info French-Canada.
		/// </summary>
		public const string FR_AMERICA = "fr-ca";

		/// <summary>
		/// String that represets the culture info French-France.
		/// </summary>
		public const string FR_EUROPE = "fr-fr";
		#endregion
	
		#region Methods
		#region Public Methods

		#region GetLanguage
		/// <summary>
		/// Gets the culture info.
		/// </summary>
		/// <returns>String that represents the culture info.</returns>
		public static string GetLanguage()
		{
			// Returns "en" until SetLanguage is called.
			return mCurrentLanguage;
		}
		#endregion
		
		#region SetLanguage
		/// <summary>
		/// Sets the culture info.
		/// </summary>
		/// <param name="asLanguage">String that represents the CultureInfo.</param>
		public static void SetLanguage(string asLanguage)
		{
			// Both thread cultures are set before mCurrentLanguage. A name that
			// CreateSpecificCulture rejects therefore throws and leaves the stored language
			// unchanged. A neutral name such as "fr" becomes a specific culture.
			Thread.CurrentThread.CurrentCulture   = CultureInfo.CreateSpecificCulture(asLanguage);
			Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(asLanguage);
            mCurrentLanguage = asLanguage;

            // Translate fires only while at least one provider is registered, and it passes a null
            // sender. The manager passed is null until InitializeResourceManager has run.
            if (mLanguagePropertyProviderHashtable.Count > 0)
            {
                // Fire the Translate event
                if (Translate != null)
                    Translate(null, new LVTranslateEventArgs(mResourceManager, mLanguagePropertyProviderHashtable));
            }
		}
		#endregion

		#endregion
		#region Internal Methods
		#region GetAssemblyNamespace
		/// <summary>
		/// Get the assembly namespace.
		/// </summary>
		/// <param name="aAssembly">Assembly.</param>
		/// <returns>Namespace of the assembly's NAMESPACE type, or an empty string.</returns>
		public static string GetAssemblyNamespace(Assembly aAssembly)
		{
			// Returns the namespace of the first type named NAMESPACE. Without one, the resource
			// base names built from the result start with ".Resources".
			Type[] lTypes = aAssembly.GetTypes();
			for (int i = 0; i < lTypes.Length; i++)
				if (lTypes[i].Name == "NAMESPACE")
					return lTypes[i].Namespace;
			return "";
		}
		#endregion
		
		#region GetText
		/// <summary>
		/// Gets the translated string.
		/// </summary>
		/// <param name="resKey">String that represents the resource key.</param>
		/// <param name="t">Type.</param>
		/// <returns>String</returns>
		public static string GetText(string resKey, Type t)
		{
			return GetText(resKey, t.Assembly);
		}
        /// <summary>
		/// Gets the translated string.
		/// </summary>
		/// <param name="resKey">String that represents the resource key.</param>
		/// <param name="a">Assembly.</param>
		/// <returns>String</returns>
		public static string GetText(string resKey, Assembly a)
		{
			//Sets culture dynamically
			if (Thread.CurrentThread.CurrentUICulture.Name != CultureInfo.CreateSpecificCulture(mCurrentLanguage).Name)
				Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(mCurrentLanguage);
			// GetString without a culture uses the thread's UI culture, which is reset from
			// mCurrentLanguage just above.
			string lsText;
			// Managers are cached per assembly full name and shared with GetTranslateResManager.
			ResourceManager manager = (ResourceManager)mResMgrHashtable[a.FullName];
			if (manager == null)
			{
				manager = new ResourceManager (GetAssemblyNamespace(a) + ".Resources.Translation.Strings", a);
				mResMgrHashtable.Add(a.FullName, manager);
			}

			try
			{
				// A missing key gives null. An exception, such as no resources found for the base
				// name, gives "".
				lsText = manager.GetString(resKey);
			}
			catch(Exception e)
			{
				lsText = "";
			}
		
			return lsText;
		}
		/// <summary>
		/// Gets the translated string for the specified culture info.
		/// </summary>
		/// <param name="resKey">String that represents the resource key.</param>
		/// <param name="a">Assembly.</param>
		/// <param name="culture">CultureInfo.</param>
		/// <returns>String.</returns>
		public static string GetText(string resKey, Assembly a, CultureInfo culture)
		{
			//Sets culture dynamically
			if (Thread.CurrentThread.CurrentUICulture.Name != CultureInfo.CreateSpecificCulture(mCurrentLanguage).Name)
				Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(mCurrentLanguage);
			string lsText;

			ResourceManager manager = (ResourceManager)mResMgrHashtable[a.FullName];
			if (manager == null)
			{
				manager = new ResourceManager(GetAssemblyNamespace(a) + ".Resources.Translation.Strings", a);
				mResMgrHashtable.Add(a.FullName, manager);
			}

			try
			{
				// The lookup uses the culture argument, yet the thread UI culture is still reset
				// above.
				lsText = manager.GetString(resKey, culture);
			}
			catch(Exception e)
			{
				// On failure this returns a fixed marker text instead of the "" the two-argument
				// overload gives.
				lsText = "!/$%?&*";
			}
		
			return lsText;
		}
		/// <summary>
		/// Gets the translated string.
		/// </summary>
		/// <param name="resKey">The resource key.</param>
		/// <param name="doc">The document.</param>
		/// <returns>Translated string.</returns>
		public static string GetText(string resKey, Assembly a, string doc)
		{
			//Sets culture dynamically
			if (Thread.CurrentThread.CurrentUICulture != CultureInfo.CreateSpecificCulture(mCurrentLanguage))
				Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(mCurrentLanguage);
			string lsText;

			// Managers are cached per assembly full name and document name.
			string lsDocKey = a.FullName + "|" + doc;
			ResourceManager manager = (ResourceManager)mResMgrHashtableDoc[lsDocKey];

			if (manager == null)
			{
				manager = new ResourceManager (GetAssemblyNamespace(a) + ".Resources.Translation." + doc, a);
				mResMgrHashtableDoc.Add(lsDocKey, manager);
			}

			try
			{
				lsText = manager.GetString(resKey);
			}
			catch(Exception e)
			{
				lsText = "!/$%?&*";
			}
		
			return lsText;
		}
		#endregion

		#region GetTranslateResManager
		/// <summary>
		/// Shares the cache with GetText(string, Assembly), so both use one manager per assembly.
		/// </summary>
		public static ResourceManager GetTranslateResManager(Assembly a)
		{
			ResourceManager manager = (ResourceManager)mResMgrHashtable[a.FullName];
			if (manager == null)
			{
				manager = new ResourceManager (GetAssemblyNamespace(a) + ".Resources.Translation.Strings", a);
				mResMgrHashtable.Add(a.FullName, manager);
			}

			return manager;
		}
		#endregion

		#region GetByteLanguage
		/// <summary>
		/// Gets the byte language from current framework language.
		/// </summary>
		/// <returns>Byte that represents the language.</returns>
		public static byte GetByteLanguage()
		{
			// Anything unlisted, including "", keeps '0', the same byte as English.
			byte lByteLanguage = (byte)'0';
			string lsLanguage = GetLanguage();

			// Text shorter than two characters is switched on as a whole. For example, "fr-ca"
			// becomes "fr" and yields the byte of the character '1'.
			if (lsLanguage.Length >= 2)
				lsLanguage = lsLanguage.Substring(0,2).ToLower();
		
			switch (lsLanguage)
			{
				case "en":
					lByteLanguage = (byte)'0';
					break;
				case "fr":
					lByteLanguage = (byte)'1';
					break;
				case "es":
					lByteLanguage = (byte)'2';
					break;
				case "pt":
					lByteLanguage = (byte)'4';
					break;
                case "it":
                    lByteLanguage = (byte)'d';
                    break;
                case "id":
                    lByteLanguage = (byte)'b';
                    break;
                case "de":
                    lByteLanguage = (byte)'G';
                    break;
			}

			return lByteLanguage;
		}
		#endregion

        #region GetHelpFileName
        /// <summary>
        /// Get help file from current culture info.
        /// </summary>
        /// <param name="originalName">Original name.</param>
        /// <param name="culture">String that represents culture info.</param>
        /// <returns>String.</returns>
        public static string GetHelpFileName(string originalName, string culture)
        {
            // The culture match ignores case. "Eur" is inserted before ".chm" after the culture's
            // suffix character, e.g. "Help1.chm" with "fr-FR" gives "Help1Eur.chm". Replace is
            // case-sensitive and affects every occurrence. A name without that exact text, or any
            // other culture, comes back unchanged.
            if (string.Equals(culture, EN_EUROPE, StringComparison.OrdinalIgnoreCase))
            {
                return originalName.Replace("0.chm", "0Eur.chm");
            }
            else if (string.Equals(culture, FR_EUROPE, StringComparison.OrdinalIgnoreCase))
            {
                return originalName.Replace("1.chm", "1Eur.chm");
            }
            else if (string.Equals(culture, ES_EUROPE, StringComparison.OrdinalIgnoreCase))
            {
                return originalName.Replace("2.chm", "2Eur.chm");
            }
            else if (string.Equals(culture, DE_EUROPE, StringComparison.OrdinalIgnoreCase))
            {
                return originalName.Replace("G.chm", "GEur.chm");
            }
            return originalName;
            
        }
#endregion

		#endregion
		#endregion
		
		#region Fields
		#region Private Fields
		/// <summary>
		/// Hashtable that contains Component and TranslateComponent.
		/// </summary>
        private static Hashtable mLanguagePropertyProviderHashtable = new Hashtable();

		/// <summary>
		/// Hashtable that contains assembly full name with document name, and ResourceManager.
		/// </summary>
        private static Hashtable mResMgrHashtableDoc = new Hashtable();

		/// <summary>
		/// Hashtable that contains Assembly fullname and ResourceManager.
		/// </summary>
		private static Hashtable mResMgrHashtable = new Hashtable();

		/// <summary>
		/// String that represents the culture info.
		/// </summary>
		private static string mCurrentLanguage = "en";
		#endregion
		#endregion

		#region Properties
		#region LanguagePropertyProviderHashtable
		/// <summary>
		/// Hashtable.
		/// </summary>
		public static Hashtable LanguagePropertyProviderHashtable
		{
			// This is the live table. Entries added through it are what allow SetLanguage to fire
			// Translate.
			get
			{
				return mLanguagePropertyProviderHashtable;
			}
		}
		#endregion

        #region ResourceManager
        private static ResourceManager mResourceManager;
        public static ResourceManager ResourceManager
        {
            get { return mResourceManager; }
        }
        /// <summary>
        /// Must run before SetLanguage for Translate handlers to receive a non-null manager. The
        /// base name comes from the entry assembly's NAMESPACE type.
        /// </summary>
        public static void InitializeResourceManager()
        {
             Assembly entryAssembly = Assembly.GetEntryAssembly();
             mResourceManager = new ResourceManager(GetAssemblyNamespace(entryAssembly) + ".Resources.Translation.Strings", entryAssembly);
        }
        #endregion
		#endregion

        #region Events

        #region Tralslate static event

        /// <summary>
        /// Raised only by SetLanguage, with null as sender and LVTranslateEventArgs as arguments.
        /// </summary>
        public static event EventHandler Translate;
        #endregion

        #endregion
    }
	#endregion
}
