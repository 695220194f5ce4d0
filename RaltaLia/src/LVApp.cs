/*
 * Base class for application objects, with a per-type registry shared by all instances. The first
 * instance built for each concrete type is recorded, and a count of live instances per type goes
 * up in the constructor and down in Dispose, which removes both entries when the last one goes.
 * GetApp and GetDerivedApp find instances by type. Each object also carries its main form,
 * settings and executing mode. Helpers open a URL or a mail message through the shell, with a
 * fallback through the registry, and read or write the user's language in a per-application XML
 * settings file.
 */
namespace RaltaLia
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Diagnostics;
    using System.Text;
    using Microsoft.Win32;
    using System.IO;

    public abstract class LVApp : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Maps each concrete LVApp type to the first instance registered for it. The field is
        /// static, so every instance in the application domain shares it.
        /// </summary>
        private static Hashtable mAppInstances              = new Hashtable();
        /// <summary>
        /// Maps each concrete type to an InstanceCounter. Dispose removes the entry together with
        /// the mAppInstances entry when the count would fall below 1.
        /// </summary>
        private static Hashtable mAppInstancesCounts        = new Hashtable();
        protected ApplicationContext ApplicationContext     = null;
        protected IntPtr mhMainWnd                          = (IntPtr)0;
        protected Form mMainForm                            = null;
        protected LVCommonSettings mSettings                = null;
        protected LVApp.ExecutingMode programMode           = ExecutingMode.Normal;
        private bool disposed                               = false;
        public const string QCMODE_ARG                      = "-lvqcmode";
        public const string QCMODE_CALIB_ARG                = "-lvqcmodecalib";
        public const string QCMODE_DEBUG_FILE               = "-lvqcmodedbgfile";

        #region Type public ExecutingMode

        public enum ExecutingMode
        {
            Normal          = 0,
            QCMode          = 1,
            QCModeCalib     = 2,
            QCModeDbgFile   = 3
        }

        #endregion

        #region Classe private InstanceCounter

        /// <summary>
        /// A reference type whose + and - operators change the left operand in place and return it.
        /// So ic = ic + 1 updates the counter already stored in mAppInstancesCounts without storing
        /// it again.
        /// </summary>
        private sealed class InstanceCounter
        {
            private int mCount;

            public InstanceCounter()
            {
                // Starts at 1 because a counter is created together with the first instance of its
                // type.
                mCount = 1;
            }

            public int Count
            {
                get
                {
                    return mCount;
                }
            }

            public static InstanceCounter operator +(InstanceCounter c1, InstanceCounter c2)
            {
                c1.mCount = c1.mCount + c2.mCount;
                return c1;
            }

            public static InstanceCounter operator +(InstanceCounter c, int n)
            {
                c.mCount = c.mCount + n;
                return c;
            }

            public static InstanceCounter operator -(InstanceCounter c, int n)
            {
                c.mCount = c.mCount - n;
                return c;
            }
        }

        #endregion

        public LVApp() : this(null, null)
        {
        }

        public LVApp(Form mainForm) : this(mainForm, null)
        {
        }

        public LVApp(Form mainForm, LVCommonSettings settings)
        {
            mMainForm = mainForm;
            this.mSettings = settings;           
            // Only the first instance of a type is registered. Later instances of the same type
            // are counted, but GetApp keeps returning the first one.
            if ((LVApp)mAppInstances[this.GetType()] == null)
                mAppInstances.Add(this.GetType(), this);

            InstanceCounter ic = (InstanceCounter)mAppInstancesCounts[this.GetType()];
            // A later instance of a type that is already counted raises the stored counter in
            // place, for example from 1 to 2.
            if (mAppInstancesCounts[this.GetType()] != null)
            {
                ic = ic + 1;
            }
            else
                mAppInstancesCounts.Add(this.GetType(), new InstanceCounter());
        }

        //Destructeur
        ~LVApp()
        {
            // The finalizer passes false, so SuppressFinalize is skipped. The instance count is
            // still lowered if Dispose was never called.
            Dispose(false);
        }
        public virtual void Dispose()
        {
            Dispose(true);
        }

        public static LVApp GetApp(System.Type t)
        {
            IDictionaryEnumerator TableEnumerator = mAppInstances.GetEnumerator();

            // Returns the first registered instance whose type is t or derives from t, and null if
            // none matches. Hashtable order is not defined, so when several registered types
            // match, which one comes back is not fixed.
            while (TableEnumerator.MoveNext())
            {
                if ((((LVApp)TableEnumerator.Value).GetType()).IsSubclassOf(t))
                    return (LVApp)TableEnumerator.Value;
                if (((LVApp)TableEnumerator.Value).GetType() == t)
                    return (LVApp)TableEnumerator.Value;
            }

            return null;
        }

        public static LVApp GetDerivedApp(System.Type t)
        {
            // Does the same search as GetApp, but a null type returns null instead of being passed
            // to IsSubclassOf, which would throw.
            if (t != null)
            {
                IDictionaryEnumerator TableEnumerator = mAppInstances.GetEnumerator();
                while (TableEnumerator.MoveNext())
                {
                    if ((((LVApp)TableEnumerator.Value).GetType()).IsSubclassOf(t))
                        return (LVApp)TableEnumerator.Value;
                    if (((LVApp)TableEnumerator.Value).GetType() == t)
                        return (LVApp)TableEnumerator.Value;
                }
            }

            return null;
        }

        public static int InstanceCount(System.Type t)
        {
            // Looks up the exact type only, so instances of derived types are not included. A type
            // with no counter gives 0.
            InstanceCounter ic = (InstanceCounter)mAppInstancesCounts[t];
            if (ic != null)
                return ic.Count;
            return 0;
        }

        /// <summary>
		/// Obtient la plage des services de durée de vie. (InitializeLifetimeService)
		/// </summary>
		/// <returns>Une durée de vie de null qui indique que pour les liaisons .NET Remoting, l'objet n'expire jamais.</returns>
		public override object InitializeLifetimeService()
		{
			return null;   // La durée de vie de cette instance n'expire jamais.
		}

        public LVCommonSettings Settings
        {
            get
            {
                return mSettings;
            }
        }

        public Form MainForm
        {
            get
            {
                return mMainForm;
            }
            set
            {
                mMainForm = value;
            }
        }

        public LVApp.ExecutingMode ProgramMode
        {
            get
            {
                return programMode;
            }
            set
            {
                programMode = value;
            }
        }

        public void OpenBrowser(string url)
		{	
			bool retry = false;

			// Essai 1 : On recherche le browser par défaut
			try
			{ 
				// The first attempt hands the URL to the shell, which opens it with the registered
				// handler. Any exception switches to the registry fallback below.
				System.Diagnostics.Process.Start(url);
			}
			catch
			{
				retry = true;
			}

			if(retry)
			{
				// Essai 2 : Browser par défaut de HTML
				try
				{
					// Navigation HTML
					string navigate = Registry.ClassesRoot.OpenSubKey("htmlfile\\shell\\open\\command").GetValue("").ToString();

					// The stored open command is a program path, often quoted, followed by
					// arguments. Dropping the leading quote and everything after ".exe" leaves the
					// bare executable, so "C:\b\web.exe" -n "%1" becomes C:\b\web.exe. Any failure
					// in this fallback is ignored.
					if(navigate.Length > 1 && navigate[0] == '\"')
						navigate = navigate.Remove(0, 1);
					int i = navigate.IndexOf(".exe");
					navigate = navigate.Remove(i + 4, navigate.Length - i - 4);

					// Lance le navigateur avec url
					System.Diagnostics.Process.Start(navigate, url);
				}
				catch{}
			}
		}

		public void OpenEmailClient(string to, string cc, string bcc, string subject, string body)
		{
			// to: sparate emails with ;		ex. to = "moi;toi"
			// cc or bcc: separate emails with && charaters		ex. cc = "joe&&bob"

			// Essai 1 : On recherche le client mail par défaut
			StringBuilder sbURL = new StringBuilder();
			Process prConnect = new Process();
			
			// The first parameter appended gets "?" and each later one "&". For example, to "a@b"
			// with subject "Hi" gives "mailto:a@b?subject=Hi". Parameter values are escaped before
			// they are appended.
			bool paramFound=false;

			// Fill the email URL
			if(to!=null)
				sbURL.Append("mailto:" + to);

			if(cc!=null)
			{
				// "&&" separators become commas before escaping, so cc "joe&&bob" is appended as
				// cc=joe%2Cbob. The to value is appended without escaping.
				sbURL.Append((paramFound ? "&" : "?") + "cc=" + Uri.EscapeDataString(cc.Replace("&&", ",")));
				paramFound=true;
			}

			if(bcc!=null)
			{
				sbURL.Append((paramFound ? "&" : "?") + "bcc=" + Uri.EscapeDataString(bcc.Replace("&&", ",")));
				paramFound=true;
			}

			if(subject!=null)
			{
				sbURL.Append((paramFound ? "&" : "?") + "subject=" + Uri.EscapeDataString(subject));
				paramFound=true;
			}

			if(body!=null)
			{
				sbURL.Append((paramFound ? "&" : "?") + "body=" + Uri.EscapeDataString(body));
				paramFound=true;
			}

			bool retry=false;
			try
			{
				// With UseShellExecute, the mailto URL goes to the shell, which starts the default
				// mail handler. Dispose releases only the Process object, not the client it
				// started.
				prConnect.StartInfo.FileName = sbURL.ToString();
				prConnect.StartInfo.UseShellExecute = true;
				prConnect.Start();
				prConnect.Dispose();
			}
			catch
			{
				retry=true;
			}

			if(retry)
			{
				// Essai 2 : Client mail par d'fault
				try
				{
					// Récupérer le navigateur
					string navigate = Registry.ClassesRoot.OpenSubKey("mailto\\shell\\open\\command").GetValue("").ToString();

					// Epurer le navigateur
					if(navigate.Length > 1 && navigate[0] == '\"')
						navigate = navigate.Remove(0, 1);
					int i = navigate.IndexOf(".exe");
					// Uses the same path cleanup as OpenBrowser, then passes the whole mailto URL
					// as the program's argument. Any failure here is ignored.
					navigate = navigate.Remove(i + 4, navigate.Length - i - 4);

					// Lance le navigateur
					Process.Start(navigate, sbURL.ToString());
				}
				catch
				{
				}
			}
		}

		public IntPtr GetWndParent()
        {
            return mhMainWnd;
        }

		/// <summary>
		/// Retourne les settings d'administration XML ; null par défaut.
		/// </summary>
		public virtual LVXmlFileSettings GetXMLAdminSettings()
		{
			return null;
		}

		/// <summary>
		/// Récupération de la langue d'un utilisateur
		/// </summary>
		/// <param name="appName">Nom de l'application</param>
		/// <returns>La langue de l'uitlisateur, null s'il n'y en a pas</returns>
		public static string getLanguageFromFile(string appName)
		{
			string language = null;

			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// Reads Settings.xml in a per-application folder under the roaming application-data
			// folder. Every exception from the read is swallowed, so a missing or malformed file
			// also gives null.
			path = path + @"\Zallevia Didactic\" + appName + @"\Settings.xml";
			try
			{
				language = LVXmlFileSettings.GetAttribute(path, "LanguageSettings", "Language", "valeur");
			}
			catch (Exception)
			{}

			return language;
		}

		/// <summary>
		/// Attribution d'une langue à un utilisateur
		/// </summary>
		/// <param name="appName">Nom de l'application</param>
		/// <param name="langue">Langue de l'utilisateur</param>
		public static void setLanguageToFile(string appName, string langue)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			path = path + @"\Zallevia Didactic\" + appName + @"\Settings.xml";

			//Create the directory not exist
			if(! File.Exists(path))
			{
				// Creates the vendor folder, then the application folder inside it. It then writes
				// a skeleton file with a LanguageSettings root and a Language element that has a
				// valeur attribute for ChangeAttribute to fill.
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic"))
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic");

				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic\" + appName))
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Zallevia Didactic\" + appName);
					
				LVXmlFileSettings.CreateNode(path, "", "LanguageSettings", null);
				LVXmlFileSettings.CreateNode(path, "LanguageSettings", "Language", new string[]{"valeur"});
			}

			// If the attribute cannot be changed, the file is deleted and rebuilt as the same
			// skeleton. langue is not written again in this call.
			if(!LVXmlFileSettings.ChangeAttribute(path, "LanguageSettings", "Language" ,"valeur", langue))
			{
				File.Delete(path);
				LVXmlFileSettings.CreateNode(path, "", "LanguageSettings", null);
				LVXmlFileSettings.CreateNode(path, "LanguageSettings", "Language", new string[]{"valeur"});
			}
		}

        #region Implémentation IDisposable

        protected virtual void Dispose( bool disposing )
		{
			// The disposed flag stops the count from being lowered twice, for example when Dispose
			// is called twice, or when Dispose runs and the finalizer runs later.
			if(!disposed)
			{
                InstanceCounter ic = (InstanceCounter)mAppInstancesCounts[this.GetType()];

                // With a count of 2 or more, the counter goes down by 1 in place. With a count of
                // 1, both the count entry and the registered instance for the type are removed.
                if (ic.Count > 1)
                    ic = ic - 1;
                else
                {
                    mAppInstancesCounts.Remove(this.GetType());
                    mAppInstances.Remove(this.GetType());
                }
                // Empêche le double clean quand il y a aussi destructeur.
				disposed=true; 

				if(disposing)
				{
					// Runs only on an explicit Dispose. After it, the finalizer no longer runs for
					// this object.
					System.GC.SuppressFinalize(this);
				}
			}
		}
        
        #endregion
    }
}
