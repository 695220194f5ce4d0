using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVStaticItem.
	/// </summary>
	internal class LVStaticItem : ITranslatable
	{
		// to set the text of a static item
		private delegate void SetTextCallback(string text);

		protected System.Windows.Forms.Control mControl;

		protected System.Windows.Forms.Form mParentForm;
		public System.Windows.Forms.Form ParentForm
		{
			get
			{
				return mParentForm;
			}
			set
			{
				mParentForm = value;
			}
		}

		/// <summary>Tell if the static item has to be shown or not</summary>
		protected bool mShowItem = true;

		/// <summary>
		/// The constructor of the static item.
		/// </summary>
		public LVStaticItem(System.Windows.Forms.Form paramParentForm)
		{
			// Cells are disabled labels, so they are read-only and do not take focus or mouse
			// input.
			mControl = new System.Windows.Forms.Label();
			// GraphicsUnit.World is kept when Bold and FontSize rebuild the font, so the size
			// stays in the same unit.
			Font LFontTemp = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
			mControl.Font = LFontTemp;
			mControl.Text = "";
			mControl.BackColor = Color.White;
			mControl.Enabled = false;
			mParentForm = paramParentForm;
			// Each item holds its own subscription to the static event, so Dispose must be called
			// to release it.
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		// constructor protected
		protected LVStaticItem()
		{
		}

		/// <summary>
		/// Property of the background color of the static item.
		/// </summary>
		/// <value>The background color of the item.</value>
		public Color BackColor
		{
			get{return mControl.BackColor;}
			set{mControl.BackColor = value;}
		}

		
		/// <summary>
		/// Property of the foreground color of the static item.
		/// </summary>
		/// <value>The foreground color of the static item.</value>
		public Color ForeColor
		{
			get{return mControl.ForeColor;}
			set{mControl.ForeColor = value;}
		}


		/// <summary>
		/// Property to say if the static item is enable or disable.
		/// </summary>
		/// <value>The enable value true or false.</value>
		public bool Enabled
		{
			get{return mControl.Enabled;}
			set{mControl.Enabled = value;}
		}


		/// <summary>
		/// Property of the focus of the static item.
		/// </summary>
		/// <value>The focus_status of the static item.</value>
		public bool Focused
		{
			get
			{
				return mControl.Focused;
			}
		}


		/// <summary>
		/// Property of the static item text align.
		/// </summary>
		/// <value>The text align of the static item.</value>
		public System.Drawing.ContentAlignment TextAlign
		{
			get
			{
				if(mControl is System.Windows.Forms.Label)
				{	
					return ((System.Windows.Forms.Label)mControl).TextAlign;
				}
				else
				{
					return System.Drawing.ContentAlignment.MiddleCenter;
				}
			}
			set
			{
				if(mControl is System.Windows.Forms.Label)
				{
					((System.Windows.Forms.Label)mControl).TextAlign = value;
				}
			}
		}


		/// <summary>
		/// Property of the text of the static item.
		/// </summary>
		/// <value>The text to give to the statitem.</value>
		public string Text
		{
			get
			{ 
				return mControl.Text;
			}
			set
			{ 
				SetTextThreadSafe(value);
			}
		}

		/// <summary>
		/// set the text of the current static item dependin on the thread that invoke the method
		/// </summary>
		/// <param name="text"></param>
		public void SetTextThreadSafe(string text)
		{
			try
			{
				// A call from another thread is queued to the UI thread with BeginInvoke and
				// returns before the text changes.
				if(mControl.InvokeRequired)
				{
					SetTextCallback d = new SetTextCallback(SetTextThreadSafe);
					mControl.BeginInvoke(d, new object[] { text });
				}
				else
				{
					mControl.Text = text;
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Property of the static item font format bold or not.
		/// </summary>
		/// <value>The value of bold format could be true or false here.</value>
		public bool Bold
		{
			get
			{
				return mControl.Font.Bold;
			}
			set
			{
				// Setting Bold replaces the whole style, so italic or underline is dropped.
				if(value == true)
				{
					mControl.Font = new System.Drawing.Font(mControl.Font.Name, mControl.Font.Size, FontStyle.Bold, GraphicsUnit.World);
				}
				else
				{
					mControl.Font = new System.Drawing.Font(mControl.Font.Name, mControl.Font.Size, FontStyle.Regular, GraphicsUnit.World);
				}
			}
		}


		/// <summary>
		/// Property of the static item font size.
		/// </summary>
		/// <value>The value of font size of the static item.</value>
		public float FontSize
		{
			get
			{
				return mControl.Font.Size;
			}
			set
			{
				mControl.Font = new System.Drawing.Font(mControl.Font.Name, value, mControl.Font.Style, GraphicsUnit.World);
			}
		}

		/// <summary>
		/// Destroy some item after to remove it
		/// </summary>
		public virtual void Dispose()
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate);
		}

		/// <summary>
		/// Property of the static item control
		/// </summary>
		/// <value>The different control of a static item</value>
		internal System.Windows.Forms.Control Control
		{
			get
			{
				return this.mControl;
			}
			set
			{
				this.mControl = value;
			}
		}


		/// <summary>
		/// Property of the static item location.
		/// </summary>
		/// <value>The static item location</value>
		internal virtual Point Location
		{
			get{return this.mControl.Location;}
			set{this.mControl.Location = value;}
		}


		/// <summary>
		/// Property of the static item size.
		/// </summary>
		/// <value>The static item size.</value>
		internal virtual System.Drawing.Size Size
		{
			get
			{
				return this.mControl.Size;
			}
			set
			{
				this.mControl.Size = value;
			}
		}


		/// <summary>
		/// Property if the static item have to be shown.
		/// </summary>
		/// <value>The two value of show item true or false.</value>
		internal bool ShowItem
		{
			get
			{
				return this.mShowItem;
			}
			set
			{
				this.mShowItem = value;
			}
		}


		/// <summary>
		/// Handles the translation of an item.
		/// </summary>
		public virtual void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			LVLanguagePropertyProvider LLangPropProvider = null;

			if (mParentForm!=null)
			{
				// Translation IDs are looked up per form, so the item needs ParentForm set; the
				// grid refreshes it when its parent changes.
				LLangPropProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[mParentForm];
			}
			else
			{
				Console.WriteLine("TRADUCTION : Le parent de (LVStaticItem) est null)");
			}

			string LTranslationID ="";
			if (LLangPropProvider!=null)
			{
				LTranslationID = LLangPropProvider.GetTranslationID(this);
			}
			if (LTranslationID!="")
			{
				System.Resources.ResourceManager LRessourceManager = GetRessManager(mParentForm);
				System.Resources.ResourceManager LHeritedRessourceManager = GetHeritedRessManager(mParentForm);
				if(LRessourceManager!=null || LHeritedRessourceManager!=null)
				{
					if (LRessourceManager != null)
					{
						mControl.Text = LRessourceManager.GetString(LTranslationID);
						// The inherited table is only a fallback for an empty result from the
						// nearest container's table.
						if (mControl.Text=="" && LHeritedRessourceManager!=null)
						{
							mControl.Text = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
					else
					{
						if(LHeritedRessourceManager != null)
						{
							mControl.Text = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
				}
				else
				{
					mControl.Text = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(LTranslationID);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet (LVStaticItem)");
				}
			}
		}


		/// <summary>
		/// Get the the resource manager of the translatable container
		/// </summary>
		protected System.Resources.ResourceManager GetRessManager(Control c)
		{
			if (c is ITranslatableContainer)
			{
				return ((ITranslatableContainer)c).GetRessMgr();
			}
			else
			{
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
		protected System.Resources.ResourceManager GetHeritedRessManager(Control c)
		{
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
