/*
 * Provides a base form that retitles itself and repoints its help file when the application
 * language changes. The constructor builds the HelpProvider and subscribes to the static
 * LVLanguage.Translate event. SwitchThreadContext moves each notification onto the form's thread
 * before OnTranslate sets Text from the nearest resource manager. UpdateHelpName rebuilds the help
 * namespace from HelpFileName and the current language on construction, on load, after each
 * translation and whenever HelpFileName changes. Dispose removes the subscription, which would
 * otherwise keep the form reachable.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using RaltaLia.Localization;
using System.Drawing.Design;
using System.Runtime;
using System.ComponentModel.Design.Serialization;

namespace RaltaLia.Windows.Forms
{
	public class LVForm : System.Windows.Forms.Form, ITranslatable
	{
		protected HelpProvider mHelpProvider;
		protected string mHelpFileName = "";

		#region Constructeur
		
		public LVForm()
		{
			// Must run first, because it creates mHelpProvider, which the help properties and
			// UpdateHelpName dereference.
			InitializeComponent();
			// Every form is subscribed from construction, with no separate activation call.
			LVLanguage.Translate += new EventHandler(this.SwitchThreadContext);
			UpdateHelpName();
		}

		#endregion

		#region Attributs d'help
		/// <summary>
		/// A value set here is overwritten by UpdateHelpName whenever HelpFileName is not empty.
		/// </summary>
		public string HelpNamespace
		{
			get
			{
				return mHelpProvider.HelpNamespace;
			}
			set
			{
				mHelpProvider.HelpNamespace = value;
			}
		}

		public string HelpKeyword
		{
			get
			{
				return mHelpProvider.GetHelpKeyword(this);
			}
			set
			{
				mHelpProvider.SetHelpKeyword(this, value);
			}
		}
		public HelpNavigator HelpNavigator
		{
			get
			{
				return mHelpProvider.GetHelpNavigator(this);
			}
			set
			{
				mHelpProvider.SetHelpNavigator(this, value);
			}
		}

		public string HelpString
		{
			get
			{
				return mHelpProvider.GetHelpString(this);
			}
			set
			{
				mHelpProvider.SetHelpString(this, value);
			}
		}

		#endregion
		private delegate void SetTextDelegate(string newText);
		protected delegate void TranslateThreadSafeDelegate(Object sender, System.EventArgs e);

		private void SwitchThreadContext(object paramSender, EventArgs paramEvent)
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous: the raising thread waits until this method, re-entered on
				// the form's thread, has translated the form.
				this.Invoke(new TranslateThreadSafeDelegate(SwitchThreadContext), new object[] { paramSender, paramEvent });
				return;
			}

			OnTranslate(paramSender,paramEvent);
		}
		#region Membres
		/// <summary>
		/// <para>Le nom du fichier aide en anglais, sans path et avec l'extension </para>
		///	</summary>
		[Category("Help File"), 
			 Description("Le nom du fichier aide en anglais, sans path et avec l'extension")]
			 public string HelpFileName
		{
			get
			{
				return mHelpFileName;
			}
			set
			{
				mHelpFileName = value;
				// Setting the name reapplies the help path at once.
				UpdateHelpName();
			}
		}
		#endregion

		public void SetLanguage(string paramLanguage)
		{
			LVLanguage.SetLanguage(paramLanguage);
		}

		#region Interface ITranslate membre
		
		/// <summary>
		/// paramEvent must be an LVTranslateEventArgs. Unlike the controls, this form reads the
		/// inherited manager from itself.
		/// </summary>
		public virtual void OnTranslate(object paramSender, EventArgs paramEvent)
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
			// An empty ID skips only the text; the help path is still updated below.
			if (aTranslationID != "")
			{

				ResourceManager aRessMgr = GetRessManager(this);
				ResourceManager aRessMgrHeriter = GetHeritedRessManager(this);

				if ((aRessMgr != null) || (aRessMgrHeriter != null))
				{
					// Texte locally store
					if (aRessMgr != null)
					{
						SetTextThreadSafe(aRessMgr.GetString(aTranslationID));
					
						// Texte from inherited resource
						if ((this.Text == "") && (aRessMgrHeriter != null))
						{
							SetTextThreadSafe(aRessMgrHeriter.GetString(aTranslationID));
                            
						}
					}
					// texte from main resource (parent forrm)
					else if (aRessMgrHeriter != null)
					{
						SetTextThreadSafe(aRessMgrHeriter.GetString(aTranslationID));
                        
                    }

				}
				else
				{
					SetTextThreadSafe(((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(aTranslationID));
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);

                }



				
			}
			
			// Runs even without a translation ID, so the help file follows the new language.
			UpdateHelpName();
		}

		#endregion

		#region M閠hodes
		public static string GetProgramFilesX86Dir()
		{
			// A 64-bit system keeps 32-bit programs in a separate folder; a 32-bit system has only
			// the one Program Files folder.
			if (Environment.Is64BitOperatingSystem)
				return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
			else
				return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
		}
		#endregion

		#region Surcharge de m閠hode
		protected override void OnLoad(EventArgs e)
		{
			UpdateHelpName();

			base.OnLoad(e);

		}

		protected override void Dispose( bool disposing )
		{
			// Removal works with an equal new delegate; without it the static event would still
			// call this form after disposal.
			LVLanguage.Translate -= new EventHandler(this.SwitchThreadContext);
			// The .NET Framework disposes the main menu of a form with the form, Mono does not: the
			// menu would stay on the static Translate event and translate a closed window.
			if (disposing && this.Menu != null && Type.GetType("Mono.Runtime") != null)
				this.Menu.Dispose();

			base.Dispose( disposing );


		}
		#endregion

		#region M閠hodes prot閠?s
		protected void UpdateHelpName()
		{
			string helpNamespace = "";
			// An empty HelpFileName leaves HelpNamespace untouched.
			if (mHelpFileName != "")
			{
				string prgFilesPath = GetProgramFilesX86Dir();
				helpNamespace = mHelpFileName;
				// Every "0." in the name becomes the character whose code is the language byte,
				// followed by "."; e.g. "Help0.chm" with byte 69 becomes "HelpE.chm".
				helpNamespace = helpNamespace.Replace("0.", ((char)LVLanguage.GetByteLanguage()).ToString() + ".");
				// The full path is the folder from GetProgramFilesX86Dir plus a fixed help
				// subfolder and the adjusted name.
				mHelpProvider.HelpNamespace = prgFilesPath + @"\Festo Didactic\Helps\" + helpNamespace;
			}
		}
		protected void DisposeControls(Control c)
		{
			
			if (c.Controls.Count > 0)
			{
				// Counts down because disposing a child removes it from c.Controls; counting up
				// would skip the next child after each removal.
				for (int i = c.Controls.Count - 1; i >= 0; i--)
				{
					// Nested LVForm subclasses are disposed but not walked, which leaves their
					// children to their own disposal.
					if (!c.Controls[i].GetType().IsSubclassOf(typeof(LVForm)))
					{
						DisposeControls(c.Controls[i]);
					}
					c.Controls[i].Dispose();
				}

            }
            else
            {
                return;
            }
		}
		// Retrouve le ressourceManager le plus proche dans la hi閞archie
		protected ResourceManager GetRessManager(Control c)
		{
            // Walks up from c itself to the first ITranslatableContainer and returns its manager;
            // returns null at the root.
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

		#endregion

		#region Code g閚閞?par le concepteur Windows Form
        private void InitializeComponent()
        {
            this.mHelpProvider = new System.Windows.Forms.HelpProvider();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 267);
            this.Name = "LVForm";
            this.mHelpProvider.SetShowHelp(this, true);
        }
		#endregion

		private void SetTextThreadSafe(string newText)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke only queues the assignment and returns, so Text can still hold the
				// old value right after this call.
				this.BeginInvoke(new SetTextDelegate(SetTextThreadSafe), new object[] { newText });
				return;
			}
			
			this.Text = newText;
		}
	}
}
