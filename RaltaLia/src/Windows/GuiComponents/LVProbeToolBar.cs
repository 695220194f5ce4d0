using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Contains the list of all the availables instruments.
	/// </summary>
	internal class LVProbeToolBar : RaltaLia.Windows.Forms.LVForm, ITranslatableContainer
	{
		/// <summary>
		/// One group box per instrument category, with its probes laid out left to right inside it.
		/// </summary>
		protected class ProbeCategory
		{
			protected ArrayList mProbes;
			protected LVInstruments mCategoryName;
			protected GroupBox mGroupBox;

			/// <summary>
			/// Initializes a new instance of the ProbeCategory class.
			/// </summary>
			public ProbeCategory()
			{
				mProbes = new ArrayList();
				mCategoryName = LVInstruments.None;
				mGroupBox = new GroupBox();
				// A width of 8 is only a starting value; AddProbe widens the box.
				mGroupBox.Size = new Size(8,56);
				mGroupBox.Text = LVDescGetter.GetTranslateDesc(LVInstruments.None);
			}

			/// <summary>
			/// The category of the instrument.
			/// </summary>
			public LVInstruments CategoryName
			{
				get
				{
					return mCategoryName;
				}
				set
				{
					mCategoryName = value;
					mGroupBox.Text = LVDescGetter.GetTranslateDesc(value);
				}
			}

			/// <summary>
			/// Adds an instrument to the toolbar, and position it at the last position..
			/// </summary>
			/// <param name="probe">Probe to add to the toolbar.</param>
			public void AddProbe(Probe probe)
			{
				// Probes are 40 px apart from x=8 (a 32 px picture plus an 8 px gap), so the third
				// probe is at x=88.
				probe.PictureBox.Location = new Point(8 + mProbes.Count * 40 , 16);
				mProbes.Add(probe);
				mGroupBox.Controls.Add(probe.PictureBox);

				int newWidth;
				int width;

				// Three probes give 128. The caption's width wins when it is larger.
				width = 8 + mProbes.Count * 40;
				newWidth = this.GetGroupBoxMinWidth();
				if(newWidth > width)
				{
					mGroupBox.Size = new Size(newWidth,mGroupBox.Size.Height);
				}
				else
				{
					mGroupBox.Size = new Size(width,mGroupBox.Size.Height);
				}
			}

			/// <summary>
			/// Gets a probe from the Probe category.
			/// </summary>
			/// <param name="ID">ID of the probe to get.</param>
			/// <returns>The probe corresponding to the ID provided as a parameter.</returns>
			public Probe GetProbe(int ID)
			{
				for(int i=0;i<mProbes.Count;i++)
				{
					if(((Probe)mProbes[i]).ID == ID)
						return (Probe)mProbes[i];
				}
				
				return null;
			}

			/// <summary>
			/// Gets or sets the GroupBox of this probe category.
			/// </summary>
			public GroupBox GroupBox
			{
				get
				{
					return mGroupBox;
				}
				set
				{
					mGroupBox = value;
				}
			}

			/// <summary>
			/// Caption width rounded up, plus 16.
			/// </summary>
			protected int GetGroupBoxMinWidth()
			{
				Graphics g = mGroupBox.CreateGraphics();
				SizeF size = g.MeasureString(mGroupBox.Text,mGroupBox.Font);
				g.Dispose();
				int width = (int)Math.Ceiling(size.Width) + 16;
				
				return width;
			}
		}

		protected class Probe
		{
			protected bool mDocked;
			protected Bitmap mImage;
			protected Bitmap mDockedImage;
			protected PictureBox mPictureBox;
			protected int mID;

			/// <summary>
			/// Initializes a new instance of the Probe class.
			/// </summary>
			public Probe()
			{
				mPictureBox = new PictureBox();
				mPictureBox.Size = new Size(32,32);
				mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
				mPictureBox.Click+= new EventHandler(mPictureBox_Click);
				mPictureBox.DoubleClick += new EventHandler(mPictureBox_DoubleClick);
			}

			/// <summary>
			/// Gets if the probe is selected. 
			/// </summary>
			public bool Docked
			{
				get
				{
					return mDocked;
				}
				set
				{
					// Docking with no DockedImage set leaves the picture empty.
					if(value) // Select
					{
						mDocked = true;
						mPictureBox.Image = DockedImage;
					}
					else // Deselect
					{
						mDocked = false;
						mPictureBox.Image = Image;
					}
				}
			}

			/// <summary>
			/// Gets or sets the image of the probe.
			/// </summary>
			public Bitmap Image
			{
				get
				{
					return mImage;
				}
				set
				{
					mImage = value;
					// Shown at once, even while the probe is docked.
					mPictureBox.Image = mImage;
				}
			}


			/// <summary>
			/// Gets or sets the image of the probe when seclected.
			/// </summary>
			public Bitmap DockedImage
			{
				get
				{
					return mDockedImage;
				}
				set
				{
					mDockedImage = value;
				}
			}

			/// <summary>
			/// Gets or sets the PictureBox associated with this probe.
			/// </summary>
			public PictureBox PictureBox
			{
				get
				{
					return mPictureBox;
				}
				set
				{
					mPictureBox = value;
				}
			}

			/// <summary>
			/// Gets or sets the ID of the probe.
			/// </summary>
			public int ID
			{
				get
				{
					return mID;
				}
				set
				{
					mID = value;
				}	
			}

			/// <summary>
			/// Occurs when the probe is clicked and becomes docked.
			/// </summary>
			public event EventHandler ProbeClicked;
			public event EventHandler ProbeDoubleClicked;
				
			protected void mPictureBox_Click(object sender, EventArgs e)
			{
				// Docks only when ProbeClicked has a subscriber. A docked probe ignores clicks, so
				// the event fires once per docking.
				if(ProbeClicked != null)
				{
					if(!this.Docked)
					{
						this.Docked = true;
						ProbeClicked(this,e);
					}
				}
			}

			protected void mPictureBox_DoubleClick(object sender, EventArgs e)
			{
				// Only a docked probe undocks and raises ProbeDoubleClicked.
				if(ProbeDoubleClicked != null)
				{
					if(this.Docked)
					{
						this.Docked = false;
						ProbeDoubleClicked(this,e);
					}
				}
			}
		}

		#region Private Member
		protected System.Collections.ArrayList mCategory;
		#endregion

		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		protected int mIndice;
		public LVProbeToolBar()
		{
			this.InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this,mLanguageProvider);
			
			// Variable initialisation
			mCategory = new ArrayList();

			// Event setup
			LVLanguage.Translate +=new EventHandler(OnTranslate);

			// Language initialisation
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Adds a probe to the toolbar.
		/// </summary>
		/// <param name="image">Image used for the probe.</param>
		/// <param name="catergory">Category of the probe.</param>
		public void AddProbe(Bitmap image, LVInstruments catergory)
		{
			// Create Probe
			Probe probe = new Probe();
			probe.ProbeClicked +=new EventHandler(probe_ProbeClicked);
			probe.ProbeDoubleClicked += new EventHandler(probe_ProbeDoubleClicked);
			probe.Docked = false;
			probe.Image = image;
			// IDs count up from 0 in the order added and are unique across every category of this
			// toolbar.
			probe.ID = mIndice;
			mIndice++;
			
			// The docked image is a grayscale copy. R, G and B take their integer mean and alpha
			// is kept, so (200,100,30) becomes 110.
			Bitmap k = new Bitmap(image.Width,image.Height);
			int p;
			for(int i=0;i<k.Width;i++)
			{
				for(int j=0;j<k.Height;j++)
				{
					Color cp = image.GetPixel(i,j);
					p = (cp.R + cp.G + cp.B) / 3;
					
					k.SetPixel(i,j,Color.FromArgb(cp.A,p,p,p));
				}
			}

			probe.DockedImage = k;

			// Search probe category
			for(int i=0;i<mCategory.Count;i++)
			{
				if(((ProbeCategory)mCategory[i]).CategoryName == catergory)
				{
					((ProbeCategory)mCategory[i]).AddProbe(probe);

					// Sum of all category widths, each plus 8.
					int SizeWidth = 0;
					//Resize Width
					for(int j=0;j<this.mCategory.Count;j++)
					{
						SizeWidth += 8;
						SizeWidth += ((ProbeCategory)mCategory[j]).GroupBox.Size.Width;
					}
					
					this.Size = new Size(SizeWidth + 14,this.Size.Height);
					this.UpdateControlSize();
					return;
				}
			}

			// A new category is appended, so group boxes follow the order in which their category
			// first appears.
			ProbeCategory p2 = new ProbeCategory();
			p2.CategoryName = catergory;
			p2.AddProbe(probe);
			mCategory.Add(p2);
			this.Controls.Add(p2.GroupBox);
			this.UpdateControlSize();			
		}
		/// <summary>
		/// Undocks a probe according to the specified ID.
		/// </summary>
		/// <param name="id">ID to undock.</param>
		public void UnDockProbe(int id)
		{
			Probe undockProbe = null;
			
			// Search probe category
			for(int i=0;i<mCategory.Count;i++)
			{
				// Stops at the first category holding the ID. An unknown ID changes nothing.
				undockProbe = ((ProbeCategory)mCategory[i]).GetProbe(id);
				if(undockProbe != null)
					break;
			}

			if(undockProbe != null)
				undockProbe.Docked = false;
			
		}
		#region events
		public event EventHandler ProbeClicked;
		public event EventHandler ReleaseCurrentProbe;
		public event EventHandler ProbeDoubleClicked;

		/// <summary>
		/// The probe is already docked here. Releasing first lets listeners undock the previous
		/// probe before the new ID is reported.
		/// </summary>
		protected void probe_ProbeClicked(object sender, EventArgs e)
		{
			//Undock the current probe.
			if(this.ReleaseCurrentProbe != null)
				ReleaseCurrentProbe(this,new System.EventArgs());

			//Clicking on the toolbar.
			if(this.ProbeClicked != null)
				ProbeClicked(this,new LVProbeEventArgs(((Probe)sender).ID,0,LVInstruments.None));
		}

		protected void probe_ProbeDoubleClicked(object sender, EventArgs e)
		{
			//Double clicking on the toolbar.
			if(ProbeDoubleClicked != null)
				ProbeDoubleClicked(this, new LVProbeEventArgs(((Probe)sender).ID,0,LVInstruments.None));
		}

		#endregion
		#region Private Method
		/// <summary>
		/// Lays out the category group boxes and resizes the toolbar to fit them.
		/// </summary>
		protected void UpdateControlSize()
		{
			int x = 8;
			int maxheight = 0;
			int maxwidthx = 0;
			int y = 2;

			for(int i=0;i<this.mCategory.Count;i++)
			{
				// A box that would extend past x=400 starts a new row at x=8.
				if(x + ((ProbeCategory)mCategory[i]).GroupBox.Size.Width > 400)
				{
					if(x > maxwidthx)
						maxwidthx = x;
					x = 8;
					y += maxheight + 6;
					maxheight = 0;
				}
				((ProbeCategory)mCategory[i]).GroupBox.Location = new Point(x,y);

				if(((ProbeCategory)mCategory[i]).GroupBox.Height > maxheight)
					maxheight = ((ProbeCategory)mCategory[i]).GroupBox.Height;
			
				x += ((ProbeCategory)mCategory[i]).GroupBox.Size.Width + 8;
			}

			if(x > maxwidthx)
				maxwidthx = x;

			// Fits the widest row, which includes its trailing 8 px gap, and the last row, plus a
			// 6 px margin.
			ClientSize = new Size(maxwidthx + 6, y + maxheight + 6);
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			// Guards calls made before the constructor assigns mCategory.
			if(this.mCategory == null)
				return;

			for(int i=0;i<mCategory.Count;i++)
			{
				((ProbeCategory)mCategory[i]).CategoryName = ((ProbeCategory)mCategory[i]).CategoryName;
			}
			
			base.OnTranslate (sender, e);
		}
		#endregion

		protected void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hidden rather than closed, so probes and their docked state survive.
			e.Cancel = true;
			this.Hide();
		}

		private void On_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape and Delete only ask listeners to release; the toolbar undocks nothing itself.
			if(e.KeyData == Keys.Escape || e.KeyData == Keys.Delete)
				if(ReleaseCurrentProbe != null)
					ReleaseCurrentProbe(this,new System.EventArgs());
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 66);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVProbeToolBar";
			this.ShowInTaskbar = false;
			this.Text = "Instrument Probes";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_8");
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.On_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
		}
	}
}
