/*
 * Shows a table of read-only cells arranged in columns. Each column has a title box above it, a
 * button below it, and a comment string that is shown in one shared multi-line box. BuildControl
 * creates, for each column, a title text box, an LVInfoTableColumn holding one LVStaticItem per
 * row, a button and an empty comment, and appends them to parallel lists so that one index names
 * one column everywhere. Changing ColumnCount or RowCount tears the controls down with
 * DestructControl and then rebuilds them. Column widths are kept as percentages; ResizeColumns and
 * the ColumnPanel Layout handler turn them into pixels, giving the pixels lost to truncation one
 * each to the leftmost columns. Focusing a title or button makes that column the selection,
 * recolours its cells and loads its comment, and leaving the comments box writes its text back to
 * the selected column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// The toolbox image is looked up as an embedded resource named relative to the namespace of
	/// LVStaticGrid.
	/// </summary>
	[ToolboxBitmap(typeof(LVStaticGrid), "Resources.LVInfoStaticTable.bmp")]
    internal class LVInfoStaticTable : UserControl,ITranslatable
	{
		#region events declare
		/// <summary>
		/// Occurs when a column is cleared.
		/// </summary>
		public event EventHandler ColumnCleared;
		#endregion

        #region private variables / constants / attributes
        private System.ComponentModel.Container components;
		/// <summary>
		/// Both counts start at 1, so the constructor's BuildControl call produces a 1 x 1 table.
		/// </summary>
		private int mRowCount = 1;
		private int mColumnCount = 1;
		/// <summary>
		/// mColumns, mTitles, mButtons and mComments are filled in step by BuildControl, so entry i
		/// of each belongs to column i; mComments holds plain strings.
		/// </summary>
		protected ArrayList mColumns;
		protected ArrayList mTitles;
		protected ArrayList mButtons;
		protected ArrayList mComments;
		
		/// <summary>
		/// Index into the parallel lists of the column whose cells are painted with mSelectedColor
		/// and whose comment is in mCommentsBox.
		/// </summary>
		protected int mSelectedColumn;

		protected Color mSelectedColor;
		protected Color mNonSelectedColor;

		private LVAntiFlickerPanel CommentsPanel;
		private LVAntiFlickerPanel TitlePanel;
		private LVAntiFlickerPanel ColumnPanel;
		private TextBox mCommentsBox;
		#endregion

		#region constructors

		/// <summary>
		/// The order matters: InitializeComponent must create the panels before BuildControl reads
		/// ColumnPanel's client width, and the lists must exist before BuildControl appends to
		/// them.
		/// </summary>
		public LVInfoStaticTable()
		{
			mSelectedColumn = 0;
			this.mSelectedColor = Color.FromArgb(240,245,255);
			this.mNonSelectedColor = Color.FromArgb(255,255,255);
						
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			mColumns = new ArrayList();
			mTitles = new ArrayList();
			mButtons = new ArrayList();
			mComments = new ArrayList();

			// The comments box starts locked; a double-click unlocks it and losing focus stores
			// the text and locks it again.
			mCommentsBox.ReadOnly = true;
			mCommentsBox.DoubleClick += new EventHandler(mCommentsBox_DoubleClick);
			mCommentsBox.LostFocus += new EventHandler(mCommentsBox_LostFocus);

			this.BuildControl();

			// Translate is a static event, so it holds a reference to this control until Dispose
			// removes the handler.
			RaltaLia.Localization.LVLanguage.Translate += new EventHandler(this.OnTranslate);

		}
		#endregion


		#region Methods
		#region public methods
		public int ColumnCount 
		{
			get { return mColumnCount; }
			// The setter always rebuilds, even when the value is unchanged; a value of 0 or less
			// leaves the table empty, because BuildControl then creates nothing.
			set 
			{
				mColumnCount = value;
				DestructControl();
				BuildControl();
			}
		}
		
		public int RowCount 
		{
			get { return mRowCount;	}
			set 
			{
				mRowCount = value;
				DestructControl();
				BuildControl();
			}
		}
		
		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it reach the control's
		/// own bookkeeping.
		/// </summary>
		public ArrayList Buttons 
		{
			get { return mButtons; }
		}

		public ArrayList Titles 
		{
			get { return mTitles; }
		}

		/// <summary>
		/// Only appends to the lists and panels, so it must run on empty lists (at construction or
		/// after DestructControl) or columns are duplicated. Each column is built at x = decal, and
		/// decal advances by that column's width.
		/// </summary>
		public void BuildControl()
		{
			if(mColumnCount > 0 && mRowCount > 0)
			{
				int index;
				LVInfoTableColumn column;
				LVButton lButton;
				LVTextBox lTextBox;
				int width;
				int modWidth = 0;
				//Modifed the width calculation in order to have only 1 object 
				//width displayed instead 2 width object displayes
				int decal = 1;
				// Usable width is client width minus 1. For example, width 233 and 3 columns gives
				// 232 / 3 = 77 with modWidth = 232 - 231 = 1, so the first column gets 78 and the
				// others 77, at x = 1, 79 and 156.
				width = (int)Math.Floor((Double)((ColumnPanel.ClientSize.Width - 1)/mColumnCount));
				modWidth = ColumnPanel.ClientSize.Width - 1 - width * mColumnCount;

				for(int i=0;i<mColumnCount;i++)
				{
					// While leftover pixels remain (modWidth > 0), the current column takes width
					// + 1 and uses up one pixel, so the extra pixels go to the leftmost columns.
					if(modWidth == 0)
					{
						lTextBox = new LVTextBox();
						lTextBox.ReadOnly = true;
						lTextBox.Text = "";
						lTextBox.Location = new Point(decal ,0);
						lTextBox.Size = new Size(width, 20);
						lTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
						lTextBox.TextAlign = HorizontalAlignment.Center;
						index = this.mTitles.Add(lTextBox);
						TitlePanel.Controls.Add((mTitles[index] as LVTextBox));
						(mTitles[index] as LVTextBox).DoubleClick += new EventHandler(mTitles_DoubleClick);
						(mTitles[index] as LVTextBox).KeyDown += new KeyEventHandler(mTitles_KeyDown);
						(mTitles[index] as LVTextBox).LostFocus += new EventHandler(mTitles_LostFocus);
						(mTitles[index] as LVTextBox).GotFocus += new EventHandler(Titles_GotFocus);

						// TopLevelControl is usually null while the constructor runs, before the
						// control has a parent; OnParentChanged later pushes the real form down to
						// the items.
						column = new LVInfoTableColumn(new Point(decal,0), mRowCount, width, TopLevelControl as Form);
						lButton = new LVButton();
						lButton.Location = new Point(decal,0);
						lButton.Size = new Size(width, 23);
						lButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			
						index = this.mButtons.Add(lButton);
						CommentsPanel.Controls.Add(mButtons[index] as LVButton);
						(mButtons[index] as LVButton).Click += new EventHandler(mButtons_Click);
						(mButtons[index] as LVButton).GotFocus += new EventHandler(Buttons_GotFocus);

						decal += width;
					}
					else
					{
						lTextBox = new LVTextBox();
						lTextBox.ReadOnly = true;
						lTextBox.Text = "";
						lTextBox.Location = new Point(decal ,0);
						lTextBox.Size = new Size(width+1, 20);
						lTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
						lTextBox.TextAlign = HorizontalAlignment.Center;
						index = this.mTitles.Add(lTextBox);
						TitlePanel.Controls.Add(mTitles[index] as LVTextBox);
						(mTitles[index] as LVTextBox).DoubleClick += new EventHandler(mTitles_DoubleClick);
						(mTitles[index] as LVTextBox).KeyDown += new KeyEventHandler(mTitles_KeyDown);
						(mTitles[index] as LVTextBox).LostFocus += new EventHandler(mTitles_LostFocus);
						(mTitles[index] as LVTextBox).GotFocus += new EventHandler(Titles_GotFocus);

						column = new LVInfoTableColumn(new Point(decal,0), mRowCount, width+1, TopLevelControl as Form);
						lButton = new LVButton();
						lButton.Text = "Clear";
						lButton.Location = new Point(decal,0);
						lButton.Size = new Size(width+1, 23);
						lButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			
						index = this.mButtons.Add(lButton);
						CommentsPanel.Controls.Add(mButtons[index] as LVButton);
						(mButtons[index] as LVButton).Click += new EventHandler(mButtons_Click);
						(mButtons[index] as LVButton).GotFocus += new EventHandler(Buttons_GotFocus);

						decal += (width+1);

						modWidth--;
					}
					// The starting share is equal, e.g. 100 / 3 = 33.33 for three columns, and
					// OnLayout reapplies it whenever ColumnPanel lays out.
					column.WidthPercentage = 100f/mColumnCount;
					index = mColumns.Add(column);

					// Only the column's panel goes into ColumnPanel; the title lives in TitlePanel
					// and the button in CommentsPanel.
					ColumnPanel.Controls.Add(((LVInfoTableColumn)mColumns[index]).Panel);
					mComments.Add("");
				}
			}
		}
		/*!
		\brief charge un tableau de valeurs pour les entêtes du tableau.
		\param aSizeTab tableau de float contenant les différentes valeurs de la taille de chaque colonne. La taille est en pourcentage. Le tableau fait la même taille que le nombre de colonnes.
		 
		*/
		public void ResizeColumns(float[] aSizeTab)
		{
			// Does nothing unless there is at least one column and aSizeTab has one entry per
			// column. The percentages are stored on each column, so later layout passes keep these
			// proportions.
			int totalwidth = 0;
			float totalwidthPercentage;
			int modwidth = 0;

			if(mColumns == null)
			{
				return;
			}

			if(aSizeTab.Length != mColumns.Count)
			{
				return;
			}

			if(mColumns.Count < 1)
			{
				return;
			}
			// Despite its name, this holds the usable width in pixels, not a percentage.
			totalwidthPercentage = (ColumnPanel.ClientSize.Width - 1);

			for(int i=0;i<mColumns.Count;i++)
			{
				totalwidth += (int)((aSizeTab[i]/100)*(ColumnPanel.ClientSize.Width - 1));
			}

			// Leftover pixels from truncation. For example, width 233 (232 usable) with 50, 30, 20
			// gives 116 + 69 + 46 = 231, so modwidth is 1 and the first column gets 117. If the
			// percentages sum to more than 100, modwidth is not positive and no column gets an
			// extra pixel.
			modwidth = (int)totalwidthPercentage - totalwidth;

			if(modwidth <= 0)
			{
				((LVInfoTableColumn)mColumns[0]).WidthPercentage = aSizeTab[0];
				((LVInfoTableColumn)mColumns[0]).Width = (int)((aSizeTab[0]/100)*totalwidthPercentage);
				((LVTextBox)mTitles[0]).Size = new Size((int)((aSizeTab[0]/100)*totalwidthPercentage),((LVTextBox)mTitles[0]).Size.Height);
				((LVButton)mButtons[0]).Size = new Size((int)((aSizeTab[0]/100)*totalwidthPercentage),((LVTextBox)mTitles[0]).Size.Height);
			}
			else
			{
				((LVInfoTableColumn)mColumns[0]).WidthPercentage = aSizeTab[0];
				((LVInfoTableColumn)mColumns[0]).Width = (int)((aSizeTab[0]/100)*totalwidthPercentage) + 1;
				((LVTextBox)mTitles[0]).Size = new Size((int)((aSizeTab[0]/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[0]).Size.Height);
				((LVButton)mButtons[0]).Size = new Size((int)((aSizeTab[0]/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[0]).Size.Height);
				modwidth--;
			}

			// Must run left to right: column i is placed at the right edge of column i-1, which
			// already has its new width. Column 0 keeps its existing x position.
			for(int i=1;i<mColumns.Count;i++)
			{
				((LVInfoTableColumn)mColumns[i]).WidthPercentage = aSizeTab[i];
				((LVInfoTableColumn)mColumns[i]).Location = new Point(((LVInfoTableColumn)mColumns[i-1]).Location.X + ((LVInfoTableColumn)mColumns[i-1]).Width,((LVInfoTableColumn)mColumns[i]).Location.Y);
				((LVTextBox)mTitles[i]).Location = new Point(((LVTextBox)mTitles[i-1]).Location.X + ((LVTextBox)mTitles[i-1]).Width,((LVTextBox)mTitles[i]).Location.Y);
				((LVButton)mButtons[i]).Location = new Point(((LVButton)mButtons[i-1]).Location.X + ((LVButton)mButtons[i-1]).Width,((LVButton)mButtons[i]).Location.Y);
				if(modwidth <= 0)
				{
					((LVInfoTableColumn)mColumns[i]).Width = (int)((aSizeTab[i]/100)*totalwidthPercentage);
					((LVTextBox)mTitles[i]).Size = new Size((int)((aSizeTab[i]/100)*totalwidthPercentage),((LVTextBox)mTitles[i]).Size.Height);
					((LVButton)mButtons[i]).Size = new Size((int)((aSizeTab[i]/100)*totalwidthPercentage),((LVButton)mButtons[i]).Size.Height);
				}
				else
				{
					((LVInfoTableColumn)mColumns[i]).Width = (int)((aSizeTab[i]/100)*totalwidthPercentage) + 1;
					((LVTextBox)mTitles[i]).Size = new Size((int)((aSizeTab[i]/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[i]).Size.Height);
					((LVButton)mButtons[i]).Size = new Size((int)((aSizeTab[i]/100)*totalwidthPercentage)+1,((LVButton)mButtons[i]).Size.Height);
					modwidth--;
				}
			}

		}
		/*!
		\brief change the visible property of the title and the button of the column
		\param aIndex the index of the title and button
		\param aType a boolean, false if the title and the button are not visible, true if they are visible.
		*/
		public void SetTypeColumn(int aIndex, bool aType)
		{
			// Out-of-range indexes are ignored. Only the title and button are hidden or shown; the
			// column's cells stay visible.
			if(aIndex < 0 || aIndex >= mTitles.Count)
				return;
			if(aIndex >= mButtons.Count)
				return;

			((Button)mButtons[aIndex]).Visible = aType;
			((TextBox)mTitles[aIndex]).Visible = aType;
		}

		/// <summary>
		/// The new colour is used only at the next focus change; cells already painted keep their
		/// colour.
		/// </summary>
		public Color SelectedColor 
		{
			get {return mSelectedColor;}
			set {mSelectedColor = value;}
		}

		public Color NonSelectedColor 
		{
			get {return mNonSelectedColor;}
			set {mNonSelectedColor = value;}
		}
		#endregion

		

		

		#endregion

        #region initialization
        private void InitializeComponent()
        {
			this.CommentsPanel = new LVAntiFlickerPanel();
			this.mCommentsBox = new TextBox();
			this.TitlePanel = new LVAntiFlickerPanel();
			this.ColumnPanel = new LVAntiFlickerPanel();
			this.CommentsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// CommentsPanel
			// 
			this.CommentsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.CommentsPanel.BackColor = System.Drawing.SystemColors.Control;
			this.CommentsPanel.Controls.Add(this.mCommentsBox);
			this.CommentsPanel.Location = new System.Drawing.Point(8, 96);
			this.CommentsPanel.Name = "CommentsPanel";
			this.CommentsPanel.Size = new System.Drawing.Size(232, 100);
			this.CommentsPanel.TabIndex = 0;
			// 
			// mCommentsBox
			// 
			this.mCommentsBox.AcceptsReturn = true;
			this.mCommentsBox.AcceptsTab = true;
			this.mCommentsBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mCommentsBox.Location = new System.Drawing.Point(0, 30);
			this.mCommentsBox.Multiline = true;
			this.mCommentsBox.Name = "mCommentsBox";
			this.mCommentsBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mCommentsBox.Size = new System.Drawing.Size(232, 68);
			this.mCommentsBox.TabIndex = 0;
			this.mCommentsBox.Text = "";
			// 
			// TitlePanel
			// 
			this.TitlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.TitlePanel.BackColor = System.Drawing.SystemColors.Control;
			this.TitlePanel.Location = new System.Drawing.Point(8, 8);
			this.TitlePanel.Name = "TitlePanel";
			this.TitlePanel.Size = new System.Drawing.Size(232, 20);
			this.TitlePanel.TabIndex = 1;
			// 
			// ColumnPanel
			// 
			this.ColumnPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ColumnPanel.AutoScroll = true;
			this.ColumnPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ColumnPanel.Location = new System.Drawing.Point(8, 24);
			this.ColumnPanel.Name = "ColumnPanel";
			this.ColumnPanel.Size = new System.Drawing.Size(232, 72);
			this.ColumnPanel.TabIndex = 2;
			this.ColumnPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
			// 
			// LVInfoStaticTable
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.ColumnPanel);
			this.Controls.Add(this.TitlePanel);
			this.Controls.Add(this.CommentsPanel);
			this.Name = "LVInfoStaticTable";
			this.Size = new System.Drawing.Size(248, 208);
			this.CommentsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion

        #region properties

        /// <summary>
        /// Returns null when index is past the end. The setter replaces only the list entry; the
        /// old column's panel stays in ColumnPanel.
        /// </summary>
        public LVInfoTableColumn this[int index]
        {
            get
            {
                if(this.mColumns.Count > index)
				{
					return this.mColumns[index] as LVInfoTableColumn;
				}
				else
					return null;
            }

            set
            {
                if(this.mColumns.Count > index)
                this.mColumns[index] = value;
            }
        }
        public void ClearColumn(int aIndex)
		{
			// Clears the cells, title and stored comment and blanks the comments box, then raises
			// ColumnCleared with an LVIndexEventArgs that carries the column index.
			if (this.mColumns.Count > aIndex && aIndex >= 0)
			{
				((LVInfoTableColumn)this.mColumns[aIndex]).ClearColumn();
				((LVTextBox)mTitles[aIndex]).Text = "";
				
				mComments[aIndex] = "";
				mCommentsBox.Text = (string)mComments[aIndex];

				if(ColumnCleared != null)
				{
					ColumnCleared.Invoke(this,new LVIndexEventArgs(aIndex));
				}
			}
		}
		/// <summary>
		/// Text set here is not length-checked and is shown as-is, centred, in the title box.
		/// </summary>
		public void SetColumnTitle(int aIndex, string aTitle)
		{
			if(this.mTitles.Count > aIndex)
			{
				((TextBox)mTitles[aIndex]).Text = aTitle;
			}
		}
        public void SetColumnComment(int aIndex, string aComment)
        {
            // Only stores the string; mCommentsBox shows it the next time that column's title or
            // button gets focus.
            if (this.mComments.Count > aIndex)
            {
                this.mComments[aIndex] = aComment;
            }
        }
        #endregion

        #region destroy handling


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// A new delegate with the same target and method compares equal, so this removes the
			// handler added in the constructor.
			RaltaLia.Localization.LVLanguage.Translate -= new EventHandler(this.OnTranslate);
			for(int i=0;i<this.mColumns.Count;i++)
			{
				for(int j=0;j<this[i].Count;j++)
				{
					this[i][j].Dispose();
				}
			}
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected void DestructControl()
		{
			// Because ClearColumn is called for each column, ColumnCleared subscribers also
			// receive one event per column whenever the table is rebuilt.
			for(int i=0;i<mColumns.Count;i++)
			{
				for(int j=0;j<((LVInfoTableColumn)mColumns[i]).Count;j++)
				{
					((LVInfoTableColumn)mColumns[i])[j].Dispose();
				}
				this.ClearColumn(i);
			}
			for(int i=0;i<mTitles.Count;i++)
			{
				((LVTextBox)mTitles[i]).Dispose();
			}
			for(int i=0;i<mButtons.Count;i++)
			{
				((LVButton)mButtons[i]).Dispose();
			}
			ColumnPanel.Controls.Clear();
			TitlePanel.Controls.Clear();
			// Iterates backwards so that RemoveAt does not shift controls that have not been
			// checked yet; the comments box, matched by its Name, is kept.
			for(int i=CommentsPanel.Controls.Count-1;i>=0;i--)
			{
				if(CommentsPanel.Controls[i].Name != "mCommentsBox")
				{
					CommentsPanel.Controls.RemoveAt(i);
				}
			}
			mColumns.Clear();
			mTitles.Clear();
			mButtons.Clear();
			// Resetting to 0 keeps the focus handlers' index into mColumns valid after a rebuild,
			// provided at least one column exists.
			mSelectedColumn = 0;
		}

		#endregion

		#region events

		/// <summary>
		/// The top-level form is known only once the control is parented, so each item receives it
		/// here. The column's own mParentForm keeps the value from its constructor.
		/// </summary>
		protected override void OnParentChanged(EventArgs e) 
		{
			for(int i=0;i<mColumns.Count;i++)
			{
				for(int j=0;j<((LVInfoTableColumn)mColumns[i]).Count;j++)
				{
					((LVInfoTableColumn)mColumns[i])[j].ParentForm =  this.TopLevelControl as Form;
				}
			}

			base.OnParentChanged(e);

		}

		private void mCommentsBox_DoubleClick(object sender, EventArgs e)
		{
			mCommentsBox.ReadOnly = false;
		}

		/// <summary>
		/// Stores the edited text in the selected column's slot. The guard skips storing when there
		/// are no comments.
		/// </summary>
		private void mCommentsBox_LostFocus(object sender, EventArgs e)
		{
            if (mComments.Count > 0)
            {
                mComments[mSelectedColumn] = mCommentsBox.Text;
            }
				mCommentsBox.ReadOnly = true;
            
		}

		private void mTitles_DoubleClick(object sender, EventArgs e)
		{
			(sender as LVTextBox).ReadOnly = false;
		}

		/// <summary>
		/// KeyData equals Keys.Return only when no modifier key is held, so Shift+Enter does not
		/// lock the title.
		/// </summary>
		private void mTitles_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Return)
			{
				(sender as LVTextBox).ReadOnly = true;
			}
		}

		private void mTitles_LostFocus(object sender, EventArgs e)
		{
			(sender as LVTextBox).ReadOnly = true;
		}

		/// <summary>
		/// Finds the clicked button's column by reference. Unlike ClearColumn, it leaves the title
		/// text in place.
		/// </summary>
		private void mButtons_Click(object sender, EventArgs e)
		{
			for(int i=0;i<this.mButtons.Count;i++)
			{
				if(sender == mButtons[i])
				{
					((LVInfoTableColumn)this.mColumns[i]).ClearColumn();
					mComments[i] = "";
					mCommentsBox.Text = (string)mComments[i];

					if(ColumnCleared != null)
					{
						ColumnCleared.Invoke(this,new LVIndexEventArgs(i));
					}
				}
			}
		}
		#endregion

		#region language stuff
		/// <summary>
		/// Requires paramEvent to be an LVTranslateEventArgs and looks up the language provider
		/// stored under this control's top-level form. Without a parent, it writes a diagnostic
		/// line to the console instead.
		/// </summary>
		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVLanguagePropertyProvider lLanguagePropertyProvider = null;
			if(this.TopLevelControl != null)
			{
				lLanguagePropertyProvider = (((((RaltaLia.Localization.LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl])) as LVLanguagePropertyProvider);
			}
			else
			{
				System.Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
			}
			string componentID ="";
			if(lLanguagePropertyProvider != null)
			{
				componentID = lLanguagePropertyProvider.GetTranslationID(this);
			}
		}
		#endregion

		#region Private Methods
		private void Titles_GotFocus(object sender, EventArgs e)
		{
			if(mColumns.Count > 0)
			{
				// mSelectedColumn must be a valid index after a rebuild. It is reset to 0 when the
				// columns are torn down.
				for(int i=0;i<((LVInfoTableColumn)mColumns[mSelectedColumn]).Count;i++)
				{
					((LVInfoTableColumn)mColumns[mSelectedColumn])[i].BackColor = mNonSelectedColor;
				}
			}
			// Finds the focused title by reference, makes its column the selection, paints its
			// cells and loads its comment.
			for(int j=0;j<this.mTitles.Count;j++)
			{
				if(sender == mTitles[j])
				{
					mSelectedColumn = j;
					for(int i=0;i<((LVInfoTableColumn)mColumns[j]).Count;i++)
					{
						((LVInfoTableColumn)mColumns[j])[i].BackColor = mSelectedColor;
					}
					mCommentsBox.Text = (string)mComments[j];
				}
			}
		}
		/// <summary>
		/// Works the same way as Titles_GotFocus, but the column is found through mButtons.
		/// </summary>
		private void Buttons_GotFocus(object sender, EventArgs e)
		{
			if(mColumns.Count > 0)
			{
				for(int i=0;i<((LVInfoTableColumn)mColumns[mSelectedColumn]).Count;i++)
				{
					((LVInfoTableColumn)mColumns[mSelectedColumn])[i].BackColor = mNonSelectedColor;
				}
			}
			for(int j=0;j<this.mButtons.Count;j++)
			{
				if(sender == mButtons[j])
				{
					mSelectedColumn = j;
					for(int i=0;i<((LVInfoTableColumn)mColumns[j]).Count;i++)
					{
						((LVInfoTableColumn)mColumns[j])[i].BackColor = mSelectedColor;
					}
					mCommentsBox.Text = (string)mComments[j];
				}
			}
		}

		/// <summary>
		/// Repeats ResizeColumns using the percentages stored on each column, so every resize of
		/// ColumnPanel recomputes the pixel widths. For example, 4 columns at 25% with width 203
		/// (202 usable) give 50 each, total 200, modwidth 2, so the first two columns get 51.
		/// </summary>
		private void OnLayout(object sender, LayoutEventArgs e)
		{
			int totalwidth = 0;
			float totalwidthPercentage;
			int modwidth = 0;

			if(mColumns == null || mColumns.Count < 1)
			{
				return;
			}
			totalwidthPercentage = (ColumnPanel.ClientSize.Width - 1);

			for(int i=0;i<mColumns.Count;i++)
			{
				totalwidth += (int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*(ColumnPanel.ClientSize.Width - 1));
			}

			modwidth = (int)totalwidthPercentage - totalwidth;

			if(modwidth <= 0)
			{
				((LVInfoTableColumn)mColumns[0]).Width = (int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage);
				((LVTextBox)mTitles[0]).Size = new Size((int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage),((LVTextBox)mTitles[0]).Size.Height);
				((LVButton)mButtons[0]).Size = new Size((int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage),((LVTextBox)mTitles[0]).Size.Height);
			}
			else
			{
				((LVInfoTableColumn)mColumns[0]).Width = (int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage) + 1;
				((LVTextBox)mTitles[0]).Size = new Size((int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[0]).Size.Height);
				((LVButton)mButtons[0]).Size = new Size((int)((((LVInfoTableColumn)mColumns[0]).WidthPercentage/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[0]).Size.Height);
				modwidth--;
			}

			for(int i=1;i<mColumns.Count;i++)
			{
				((LVInfoTableColumn)mColumns[i]).Location = new Point(((LVInfoTableColumn)mColumns[i-1]).Location.X + ((LVInfoTableColumn)mColumns[i-1]).Width,((LVInfoTableColumn)mColumns[i]).Location.Y);
				((LVTextBox)mTitles[i]).Location = new Point(((LVTextBox)mTitles[i-1]).Location.X + ((LVTextBox)mTitles[i-1]).Width,((LVTextBox)mTitles[i]).Location.Y);
				((LVButton)mButtons[i]).Location = new Point(((LVButton)mButtons[i-1]).Location.X + ((LVButton)mButtons[i-1]).Width,((LVButton)mButtons[i]).Location.Y);
				if(modwidth <= 0)
				{
					((LVInfoTableColumn)mColumns[i]).Width = (int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage);
					((LVTextBox)mTitles[i]).Size = new Size((int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage),((LVTextBox)mTitles[i]).Size.Height);
					((LVButton)mButtons[i]).Size = new Size((int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage),((LVButton)mButtons[i]).Size.Height);
				}
				else
				{
					((LVInfoTableColumn)mColumns[i]).Width = (int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage) + 1;
					((LVTextBox)mTitles[i]).Size = new Size((int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage)+1,((LVTextBox)mTitles[i]).Size.Height);
					((LVButton)mButtons[i]).Size = new Size((int)((((LVInfoTableColumn)mColumns[i]).WidthPercentage/100)*totalwidthPercentage)+1,((LVButton)mButtons[i]).Size.Height);
					modwidth--;
				}
			}

		}
		#endregion
	}
    /// <summary>
    /// One column of the table: a panel holding aRowCount LVStaticItem cells stacked 17 pixels
    /// apart, plus its pixel width and its share as a percentage.
    /// </summary>
    internal class LVInfoTableColumn 
	{
		
		#region variables
		protected ArrayList mItems;
		protected Panel mPanel;
		private Form mParentForm;
		public Form ParentForm 
		{
			get { return mParentForm; }
		}
		/**
		 *	Number of rows.
		 */
		private int mRowCount;

		protected int mWidth = 50;
		/// <summary>
		/// Placeholder value; BuildControl always overwrites it with 100 divided by the column
		/// count.
		/// </summary>
		protected float mWidthPercent = 1;

		#endregion

		#region constructors
		/// <summary>
		/// The panel height is aRowCount * 17; for example, 3 rows gives a height of 51 with cells
		/// at y = 0, 17 and 34. Each cell is 1 pixel narrower than the column and anchored on the
		/// right, so it follows later Width changes.
		/// </summary>
		public LVInfoTableColumn(Point aLocation, int aRowCount, int aWidth, Form paramParentForm)
		{
			mPanel = new LVAntiFlickerPanel();

			mWidth = aWidth;
			mPanel.Location = aLocation;
			mPanel.Size = new Size(mWidth , aRowCount*17);
			mRowCount = aRowCount;
			mItems = new ArrayList();
			mParentForm = paramParentForm;
			int index;
			for(int i=0;i<aRowCount;i++)
			{
				index = mItems.Add(new LVStaticItem(mParentForm));
				((LVStaticItem)mItems[index]).Location = new Point(0, 17*i);
				((LVStaticItem)mItems[index]).Size = new Size(mWidth-1, 16);
				((LVStaticItem)mItems[index]).Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				mPanel.Controls.Add(((LVStaticItem)mItems[index]).Control);
			}
		}
		#endregion

		#region properties
		/// <summary>
		/// Returns null when index is past the end; the setter replaces only the list entry, not
		/// the control on the panel.
		/// </summary>
		public LVStaticItem this[int index]
		{
			get{ 
				if(mItems.Count > index)
					return mItems[index] as LVStaticItem;
				else
					return null;
			}

			set{ 
				if(mItems.Count > index)
					mItems[index] = value;
			}
		}
		public int Count
		{
			get{ return mItems.Count; }
		}
		
		#endregion

		#region methods
		public void ClearColumn()
		{
			// Walks mRowCount, which equals the number of items created by the constructor.
			for(int i=0;i<mRowCount;i++)
			{
				((LVStaticItem)mItems[i]).Control.Text = "";
			}
		}
		internal Point Location
		{
			get { return mPanel.Location; }
			set { mPanel.Location = value; }
		}

		internal int Width
		{
			get { return mWidth; }
			// Changes only the panel width and keeps its height; the cells follow through their
			// right anchor.
			set { mWidth = value;
				mPanel.Size = new Size(mWidth, mPanel.Size.Height);}
		}

		internal int Height
		{
			get { return mPanel.Size.Height; }
		}

		internal Panel Panel 
		{
			get { return mPanel;}
		}

		/**
		\brief WidthPercent l'espace disponible en pourcentage.
		*/
		internal float WidthPercentage 
		{
			// Only stores the value; pixel width changes when ResizeColumns or OnLayout next reads
			// it.
			get { return mWidthPercent; }
			set { mWidthPercent = value; }
		}
		#endregion
	}
}
