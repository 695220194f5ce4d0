using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVStaticGrid.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(RaltaLia.Windows.Forms.LVStaticGrid), "Resources.LVStaticGrid.bmp")]	
	internal class LVStaticGrid : System.Windows.Forms.UserControl, ITranslatable
	{
		private System.ComponentModel.Container components;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected System.Windows.Forms.Label mCategoryText;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected System.Windows.Forms.PictureBox PlusMinusPicture;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected ArrayList mColumns;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected int mNormalHeight;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected int mRowCount = 1;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected int mColumnCount = 1;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		protected string[] mItemTypes;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private bool mResizeMode;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private Point mOldMouse;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private int mResizeIndice;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private System.Drawing.Image mMinusImg;

		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private System.Drawing.Image mPlusImg;
		
		/// <summary>
		/// The different paramaters of a static grid
		/// </summary>
		private int mPlusOrMinus;



		/// <summary>
		/// Constructor of a static grid
		/// </summary>
		public LVStaticGrid()
		{
			InitializeComponent();
			// The designer height is recorded before any columns exist; BuildControl replaces it
			// with the real column height plus the 16-pixel caption strip.
			this.mNormalHeight		= (int)(this.Size.Height);
			this.mOldMouse			= new Point();
			this.mColumns			= new ArrayList();
			// Setting the label text here leaves the category header empty until a caller or a
			// translation fills it in.
			this.CategoryText		= "";
			InitilizeImages();
			// A newly constructed grid has no item types yet, so the plain overload is the one
			// that runs during construction.
			if( this.mItemTypes != null )
			{
				this.BuildControl(this.mItemTypes);
			}
			else
			{
				this.BuildControl();
			}
			// Every grid subscribes to a static event, so Dispose must unsubscribe or the language
			// event keeps the grid alive.
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}



		/// <summary>
		/// Constructor of a static grid -> column construction to do.
		/// </summary>
		public void BuildControl()
		{
			int Li;
			LVStaticColumn ColTemp;

			this.Anchor		= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right ;

			//Construct the categoryText
			this.mCategoryText.Size	= new Size(this.Size.Width - 16, 16);
			
			//Construct the columns
			int FDefaultWidth	= (int)(this.Size.Width - 16) / this.mColumnCount;
			for(int i = 0; i < this.mColumnCount; i++)
			{			
				// Each column starts 1 pixel after the previous one, which leaves a gap for the
				// splitter cursor. Column i starts at X = i*51 + 16 in the example above.
				ColTemp					= new LVStaticColumn(new Point(i*(FDefaultWidth + 1) + 16, 16), this.mRowCount, FDefaultWidth, ((Form)this.TopLevelControl));
				// The percentage is truncated, so 3 columns get 33 each and the total falls short
				// of 100; OnResize hands the lost pixels out one at a time.
				ColTemp.WidthPercentage	= (int)(100.0F / ((float)this.mColumnCount));
				Li						= this.mColumns.Add(ColTemp);
				this.Controls.Add(((LVStaticColumn)this.mColumns[Li]).Panel);
			}
			// Assumes at least one column; a ColumnCount of 0 throws on the division above before
			// this line is reached.
			this.mNormalHeight = ((LVStaticColumn)this.mColumns[0]).Height + 16;
		}


		/// <summary>
		/// Another constructor for a static grid -> column construction to do. and ItemTypeconstruction
		/// </summary>
		/// <param name="aItemTypes">The aItemTypes of the staticGrid</param>
		public void BuildControl(string[] aItemTypes)
		{
			int Li;
			LVStaticColumn ColTemp;
			
			this.Anchor		= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			//Constructing of the category text
			ArrayList ItemTypeTemp	= new ArrayList();
			// The row count grows to the number of item types but never shrinks to it; extra rows
			// repeat the last type.
			if(this.mRowCount < aItemTypes.Length)
			{
				this.mRowCount = aItemTypes.Length;
			}

			for(int j = 0; j < this.mRowCount; j++)
			{
				if( j < aItemTypes.Length)
				{
					ItemTypeTemp.Add(aItemTypes[j]);
				}
				else
				{
					// Needs at least one entry in aItemTypes, otherwise the index is -1 and the
					// access throws.
					ItemTypeTemp.Add(aItemTypes[aItemTypes.Length - 1]);
				}
			}
				
			this.mItemTypes = (string[])ItemTypeTemp.ToArray(typeof(System.String));


			//Constructing the string tanle for the items
			ArrayList ItemTypeTable	= new ArrayList();
			if(this.mItemTypes.Length > 0)
			{
				// The number of comma-separated parts in the first type sets how many columns
				// receive text. Later types with fewer parts throw, and extra parts are ignored.
				int FSizeTemp = this.GetStringTable(mItemTypes[0]).Length;
				for(int i = 0; i < FSizeTemp; i++)
				{
					ItemTypeTable.Add(new string[this.mRowCount]);
				}

				for(int j = 0; j < this.mRowCount; j++)
				{
					string[] StringTable	= this.GetStringTable(mItemTypes[j]); 
					for(int i = 0; i < FSizeTemp; i++)
					{
						((string[])ItemTypeTable[i])[j]	= StringTable[i];
					}
				}
			}

			//Construction of the category text
			this.mCategoryText.Size	= new Size(this.Size.Width - 16, 16);
			
			//Construct the columns
			int FDefaultWidth	= (int)(this.Size.Width - 16) / this.mColumnCount;
			for(int i = 0; i < this.mColumnCount; i++)
			{			
				// The table has one entry per comma part, so ColumnCount must not exceed that
				// count or this index throws.
				ColTemp					= new LVStaticColumn(new Point(i*(FDefaultWidth + 1) + 16, 16), this.mRowCount, FDefaultWidth, ((Form)this.TopLevelControl), (string[])ItemTypeTable[i]);
				ColTemp.WidthPercentage	= (int)(100.0f / ((float)this.mColumnCount));
				Li						= this.mColumns.Add(ColTemp);
				this.Controls.Add(((LVStaticColumn)this.mColumns[Li]).Panel);
			}
			this.mNormalHeight	= ((LVStaticColumn)this.mColumns[0]).Height + 16;
		}


		/// <summary>
		/// Property of the row count of the static grid
		/// </summary>
		/// <value>The value of mRowCount to give to StaticGrid 'row count' key.</value>
		public int RowCount
		{
			get{return this.mRowCount;}
			set
			{
				this.mRowCount = value;
				// Every structural setter disposes and rebuilds all columns, so column widths the
				// user set and any hidden rows are lost.
				DestructControl();
				if( this.mItemTypes != null )
				{
					this.BuildControl(this.mItemTypes);
				}
				else
				{
					this.BuildControl();
				}
			}
		}


		/// <summary>
		/// Property of the column count of the static grid
		/// </summary>
		/// <value>The column count of the static grid.</value>
		public int ColumnCount
		{
			get{return this.mColumnCount;}
			set
			{
				this.mColumnCount = value;
				DestructControl();
				
				if( this.mItemTypes != null )
				{
					this.BuildControl(this.mItemTypes);
				}
				else
				{
					this.BuildControl();
				}
			}
		}


		/// <summary>
		/// Property of the item after to put in the static grid
		/// </summary>
		/// <value>The value of static grid mItemsTypes to give with a string mean to have multiple line text.</value>
		public string[] ItemTypes
		{
			get{return this.mItemTypes;}
			set	
			{
				this.mItemTypes = value;
				DestructControl();
				
				if( this.mItemTypes != null )
				{
					this.BuildControl(this.mItemTypes);
				}
				else
				{
					this.BuildControl();
				}
			}
		}


		/// <summary>
		/// Property to put the different columns in the staticgrid.
		/// </summary>
		/// <value>The column size order of the static grid type of string in percentage.</value>
		public string[] ColumnSizes
		{
			get
			{
				ArrayList LColumnSizes = new ArrayList();

				for(int i = 0; i < this.mColumns.Count; i++)
				{
					LColumnSizes.Add(((LVStaticColumn)this.mColumns[i]).WidthPercentage.ToString());
				}
				return (string[])LColumnSizes.ToArray(typeof(System.String));
			}
			set
			{
				// The values are parsed with the current culture, so the decimal separator follows
				// the user's regional settings.
				float[] LColumnWidth = new float[(int)value.Length];

				for(int i = 0; i < value.Length; i++)
				{
					LColumnWidth[i] = (float)System.Convert.ToDouble((string)value.GetValue(i));
				}
				// ResizeColumns ignores the array unless its length equals the current column
				// count.
				this.ResizeColumns(LColumnWidth);
			}
		}


		/// <summary>
		/// Property of the category text
		/// </summary>
		/// <value>The value of the category text for the static grid.</value>
		public string CategoryText
		{
			get{return this.mCategoryText.Text;}
			set{this.mCategoryText.Text = value;}
		}


		/// <summary>
		/// indexer for the column of the static grid.
		/// </summary>
		/// <value>The value for the column index of StaticGrid.</value>
		public LVStaticColumn this[int index]
		{
			get
			{
				if(this.mColumns == null) return null;
				if(this.mColumns.Count > index) return (LVStaticColumn)this.mColumns[index];
				return null;
			}
			set
			{
				if(this.mColumns == null) return;
				if(this.mColumns.Count > index) this.mColumns[index] = value; 
			}
		}


		/// <summary>
		/// Resize the column depends on the current mouse position
		/// </summary>
		/// <parametre name="aColumnIndice">the current column index of the grid</parametre>
		/// <parametre name="aDecalage">the mouse positiob in the current column</parametre>
		public void ResizeColumn(int aColumnIndice, int aDecalage)
		{
			int LDecalage;

			if(this.mColumns == null) return;
			// The last column has no right-hand neighbour to give width to, so it cannot be the
			// resized one.
			if(aColumnIndice > this.mColumns.Count - 2) return;

			LDecalage						= aDecalage;
			int LWidthTemp					= ((LVStaticColumn)this.mColumns[aColumnIndice]).Width;
			int LWidthTemp2					= ((LVStaticColumn)this.mColumns[aColumnIndice + 1]).Width;
			Point LPosTemp					= ((LVStaticColumn)this.mColumns[aColumnIndice + 1]).Location;
			
			// Both columns are kept at least 5 pixels wide. The pixels one column gains are taken
			// from the other, so the total width stays the same.
			if(LWidthTemp + LDecalage < 5)	LDecalage = ((-1) * LWidthTemp) + 5;
			if((LWidthTemp2 - LDecalage) < 5) LDecalage = LWidthTemp2 - 5;

			((LVStaticColumn)this.mColumns[aColumnIndice]).Width			= LWidthTemp + LDecalage;
			((LVStaticColumn)this.mColumns[aColumnIndice]).WidthPercentage	= ((float)((LVStaticColumn)this.mColumns[aColumnIndice]).Width / (float)(this.ClientSize.Width - 16)) * (float)100.0;
			((LVStaticColumn)this.mColumns[aColumnIndice + 1]).Location		= new Point(LPosTemp.X + LDecalage, LPosTemp.Y);
			((LVStaticColumn)this.mColumns[aColumnIndice + 1]).Width		= LWidthTemp2 - LDecalage;
			((LVStaticColumn)this.mColumns[aColumnIndice + 1]).WidthPercentage = (float)((LVStaticColumn)this.mColumns[aColumnIndice + 1]).Width / (float)(this.ClientSize.Width - 16) * (float)100.0 ;
		}


		/// <summary>
		/// Put each column to the same percentage position.
		/// </summary>
		/// <parametre name="aSizeTab">the percentage in float of each column.</parametre>
		public void ResizeColumns(float[] aSizeTab)
		{
			float LWidth;
			int LOldWidth		= 0;
			int LResidualWidth;

			if(this.mColumns == null)
			{
				return;
			}
			if(aSizeTab.Length != this.mColumns.Count)
			{
				return;
			}
			if(this.mColumns.Count < 1)
			{
				return;
			}

			LWidth				= this.ClientSize.Width - 16;

			//Calculate OldWidth
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				// The truncation of each column is summed separately, so the difference from the
				// available width is the number of pixels lost to rounding.
				LOldWidth	+= (int)((((LVStaticColumn)this.mColumns[i]).WidthPercentage / 100.0F) * ((int)(this.ClientSize.Width - 16)));
			}

			//Calculate Residual width
			LResidualWidth		= (int)(LWidth) - LOldWidth;
			// The first columns each take one extra pixel until the pixels lost to rounding are
			// used up. For example, 3 columns at 33% of 152 pixels give 50 each and leave 2 spare
			// pixels, so the widths become 51, 51 and 50.
			if(LResidualWidth <= 0)
			{
				((LVStaticColumn)this.mColumns[0]).WidthPercentage	= aSizeTab[0];
				((LVStaticColumn)this.mColumns[0]).Width			= ((int)(((float)aSizeTab[0] / 100.0f) * ((float)LWidth)));
			}
			else
			{
				((LVStaticColumn)this.mColumns[0]).WidthPercentage	= aSizeTab[0];
				((LVStaticColumn)this.mColumns[0]).Width			= (int)(((float)aSizeTab[0] / 100.0f) * ((float)LWidth)) + 1;
				LResidualWidth--;
			}
			
			for(int i = 1; i < this.mColumns.Count; i++)
			{
				((LVStaticColumn)this.mColumns[i]).WidthPercentage	= aSizeTab[i];
				((LVStaticColumn)this.mColumns[i]).Location			= new Point(((LVStaticColumn)this.mColumns[i-1]).Location.X + ((LVStaticColumn)this.mColumns[i-1]).Width, ((LVStaticColumn)this.mColumns[i]).Location.Y);
				((LVStaticColumn)this.mColumns[i]).Width			= ((int)(((float)aSizeTab[i] / 100.0f) * ((float)LWidth)));
				
				if(LResidualWidth <= 0)
				{
					((LVStaticColumn)this.mColumns[i]).Width		= (int)(((float)aSizeTab[i] / 100.0f) * ((float)LWidth));
				}
				else
				{
					((LVStaticColumn)this.mColumns[i]).Width		= (((int)(((float)aSizeTab[i] / 100.0f) * (float)LWidth))) + 1;
					LResidualWidth--;
				}
			}
		
		}


		/// <summary>
		/// Properties of the static grid columns height
		/// </summary>
		/// <value>The value of column height.</value>
		public int ColumnHeight
		{
			get
			{
				if(this.mColumns == null)
				{
					return 0;
				}
				if(this.mColumns.Count < 1)
				{
					return 0;
				}
				return ((LVStaticColumn)this.mColumns[0]).Panel.Height;
			}
		}


		/// <summary>
		///Show all the rows of the tatic grid
		/// </summary>
		public void ShowRows()
		{
			// Only the ShowItem flags change here; RebuildStaticGrid applies them to the controls
			// and to the layout.
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				for(int j = 0; j < ((LVStaticColumn)this.mColumns[i]).Count; j++)
				{
					((LVStaticColumn)this.mColumns[i])[j].ShowItem = true;
				}
			}
			RebuildStaticGrid();
		}


		/// <summary>
		/// Hide the specified row of the static grid.
		/// </summary>
		/// <parametre name="aIndice">the row index</parametre>
		public void HideRow(int aIndice)
		{
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				((LVStaticColumn)this.mColumns[i])[aIndice].ShowItem = false;
			}
			RebuildStaticGrid();
		}


		/// <summary>
		/// Hide multiple rows
		/// </summary>
		/// <parametre name="aIndice">the static grid rows to hide</parametre>
		public void HideRow(int[] aIndice)
		{
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				for(int j = 0; j < aIndice.Length; j++)
				{
					((LVStaticColumn)this.mColumns[i])[(int)aIndice.GetValue(j)].ShowItem = false;
				}
			}
			RebuildStaticGrid();
		}


		/// <summary>
		/// Expand the grid, show all the static grid items
		/// </summary>
		public void ExpandGrid()
		{
			if(this.mPlusOrMinus == 1)
			{
				this.PlusMinusPicture.Image	= this.mMinusImg;
				this.mPlusOrMinus			= 0;
				// Restores the height that was saved when the grid collapsed.
				this.Size					= new Size(this.Size.Width, this.mNormalHeight);
				if(Expand != null) Expand(this, new EventArgs());
			}
		}


		/// <summary>
		/// Collapse the grid, show just the category text
		/// </summary>
		public void CollapseGrid()
		{
			if(this.mPlusOrMinus == 0)
			{
				this.PlusMinusPicture.Image	= this.mPlusImg;
				this.mPlusOrMinus			= 1;
				// The current height is saved so that expanding returns to it, including any
				// height RebuildStaticGrid applied.
				this.mNormalHeight			= this.Size.Height;
				this.Size					= new Size(this.Size.Width, 16);
				if(Collapse != null) Collapse(this, new EventArgs());
			}
		}


		/// <summary>
		/// Rebuild the static grid to build the shown item in the right order
		/// </summary>
		internal	void RebuildStaticGrid()
		{
			// The height is reset for each column, so the final grid height comes from the last
			// column only; this assumes every column hides the same rows.
			int FHeightTemp = 0;
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				FHeightTemp = 0;
				for(int j = 0; j < ((LVStaticColumn)this.mColumns[i]).Count; j++)
				{
					if(!((LVStaticColumn)this.mColumns[i])[j].ShowItem)
					{
						((LVStaticColumn)this.mColumns[i])[j].Control.Visible = false;
					}
					else
					{
						((LVStaticColumn)this.mColumns[i])[j].Control.Visible		= true;
						((LVStaticColumn)this.mColumns[i])[j].Location				= new Point(((LVStaticColumn)this.mColumns[i])[j].Location.X, FHeightTemp);
						FHeightTemp													+= ((LVStaticColumn)this.mColumns[i])[j].Size.Height + 1;
					}
				}
			}
			this.Size	= new Size(this.Size.Width, FHeightTemp + this.mCategoryText.Size.Height);
		}





		/// <summary>An event that indicates that the static grid collapsing </summary>
		public event System.EventHandler Collapse;


		/// <summary>An event that indicate that the static grid is expending</summary>
		public event System.EventHandler Expand;


		protected void DestructControl()
		{
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				for(int j = 0; j < ((LVStaticColumn)this.mColumns[i]).Count; j++)
				{	
					((LVStaticColumn)this.mColumns[i])[j].Dispose();
				}
				this.Controls.Remove(((LVStaticColumn)this.mColumns[i]).Panel);
			}
			this.mColumns.Clear();
		}

		/// <summary>
		/// Définition du parent d'objet.
		/// </summary>
		/// <param name="e">Valeur du parent.</param>
		protected override void OnParentChanged(System.EventArgs e)
		{
			// Items resolve their translation table through the form, so they need the new
			// top-level form whenever the grid is re-parented.
			for(int j = 0; j < this.mColumns.Count; j++)
			{
				for(int i = 0; i < ((LVStaticColumn)this.mColumns[j]).Count; i++)
				{
					((LVStaticColumn)this.mColumns[j])[i].ParentForm = (Form)this.TopLevelControl;
				}
			}
			base.OnParentChanged (e);
		}
	
	
		protected override void Dispose( bool disposing )
		{
			// This runs on every Dispose call, including finalization, so the static event never
			// keeps a reference to the grid.
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			
			// Each item's Dispose only unsubscribes from translation, so calling it again from the
			// finalizer path does no harm.
			for(int i = 0;i < this.mColumnCount; i++)
			{
				for(int j = 0;j < this[i].Count; j++)
				{
					this[i][j].Dispose();
				}
			}
		
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Construct an item type tab
		/// </summary>
		/// <parametre name="aString">the different value of the type to create</parametre>
		protected string[] GetStringTable(string aString)
		{
			ArrayList	LitemTable = new ArrayList();
			char[] LCharString	= aString.ToCharArray();
			string LStringTemp	= "";
			// Spaces are dropped everywhere, including inside values, and commas separate the
			// entries. An empty string still yields one empty entry, so the result is never empty.
			for(int i = 0; i < LCharString.Length; i++)
			{
				if(LCharString[i] != ' ')
				{
					if(LCharString[i] == ',')
					{
						LitemTable.Add(LStringTemp);
						LStringTemp	= "";
					}
					else
					{
						LStringTemp	+= ((char)LCharString[i]).ToString();
					}
				}
			}
			LitemTable.Add(LStringTemp);
			return (string[])LitemTable.ToArray(typeof(System.String));
		}

		#region Autres
		private void InitializeComponent()
		{
			this.mCategoryText		= new System.Windows.Forms.Label();
			this.PlusMinusPicture	= new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.PlusMinusPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// mCategoryText
			// 
			this.mCategoryText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mCategoryText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mCategoryText.ForeColor = System.Drawing.Color.Black;
			this.mCategoryText.Location = new System.Drawing.Point(16, 0);
			this.mCategoryText.Name = "mCategoryText";
			this.mCategoryText.Size = new System.Drawing.Size(118, 16);
			this.mCategoryText.TabIndex = 0;
			// 
			// PlusMinusPicture
			// 
			this.PlusMinusPicture.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.PlusMinusPicture.Enabled = false;
			this.PlusMinusPicture.Location = new System.Drawing.Point(3, 4);
			this.PlusMinusPicture.Name = "PlusMinusPicture";
			this.PlusMinusPicture.Size = new System.Drawing.Size(9, 9);
			this.PlusMinusPicture.TabIndex = 1;
			this.PlusMinusPicture.TabStop = false;
			// 
			// LVStaticGrid
			// 
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.Controls.Add(this.PlusMinusPicture);
			this.Controls.Add(this.mCategoryText);
			this.Name = "LVStaticGrid";
			this.Size = new System.Drawing.Size(168, 24);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.Resize += new System.EventHandler(this.OnResize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			((System.ComponentModel.ISupportInitialize)(this.PlusMinusPicture)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Autres



		private void Mouse_Move(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mColumns == null)
			{
				return;
			}
			if(this.mColumns.Count < 1)
			{
				return;
			}
			if(this.mResizeMode)
			{
				// Moves the boundary by the distance the mouse travelled since the last event, so
				// the split follows the pointer step by step.
				ResizeColumn(this.mResizeIndice, e.X - this.mOldMouse.X);
				this.mOldMouse.X = e.X;
				this.mOldMouse.Y = e.Y;
			}
			else
			{
				// The splitter only appears within the vertical band of the columns, not over the
				// caption strip.
				if((e.Y > ((LVStaticColumn)this[0]).Location.Y) && (e.Y < ((LVStaticColumn)this[0]).Location.Y + (((LVStaticColumn)this[0]).Height)))
				{
					for(int i = 0; i < this.mColumns.Count - 1; i++)
					{
						// The hit zone reaches from 1 pixel inside the left column to 1 pixel past
						// the start of the next one, which covers the 1-pixel gap.
						if(e.X >= (((LVStaticColumn)this[i]).Location.X + ((LVStaticColumn)this[i]).Width - 1))
						{
							if(e.X <= (((LVStaticColumn)this[i+1]).Location.X + 1))
							{
								this.Cursor = Cursors.VSplit;
								this.mResizeIndice = i;
								return;
							}
						}
					}
				}
				this.Cursor = Cursors.Arrow;
			}
		}

		private void Mouse_Up(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mResizeMode = false;
		}

		private void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Resize mode depends on the cursor that Mouse_Move set, so a press only starts a drag
			// when it happens over a splitter.
			if(this.Cursor == Cursors.VSplit)
			{	
				this.mResizeMode	= true;		
				this.mOldMouse.X	= e.X;
				this.mOldMouse.Y	= e.Y;
			}
			// These coordinates match the 9x9 picture box at (3,4). The picture box is disabled so
			// that its clicks reach the grid.
			if((e.X >= 3 && e.X <= 12) && (e.Y >= 4 && e.Y <=13))
			{
				if(this.mPlusOrMinus == 1)
				{
					this.PlusMinusPicture.Image	= this.mMinusImg;
					this.mPlusOrMinus			= 0;
					this.Size					= new Size(this.Size.Width, this.mNormalHeight);
					if(Expand != null) Expand(this, new EventArgs());
				}
				else
				{
					this.PlusMinusPicture.Image	= this.mPlusImg;
					this.mPlusOrMinus			= 1;
					this.mNormalHeight			= this.Size.Height;
					// A collapsed grid is only as tall as the 16-pixel caption strip.
					this.Size					= new Size(this.Size.Width, 16);
					if(Collapse != null) Collapse(this, new EventArgs());
				}
			}
		}

		private void InitilizeImages()
		{
			System.IO.Stream LStreamTemp	= null;
				
			// The resource names must match the default namespace and folder of the embedded
			// bitmaps; a missing resource returns a null stream and FromStream throws.
			LStreamTemp						= System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("RaltaLia.Windows.Forms.Resources.Minus.bmp");
			this.mMinusImg					= System.Drawing.Image.FromStream(LStreamTemp);
			LStreamTemp						= System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("RaltaLia.Windows.Forms.Resources.Plus.bmp");
			this.mPlusImg					= System.Drawing.Image.FromStream(LStreamTemp);
			this.PlusMinusPicture.Image		= this.mMinusImg;
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			int LWidth;
			int LOldWidth		= 0;
			int LResidualWidth;

			if(this.mColumns == null)
			{
				return;
			}
			if(this.mColumns.Count <= 0)
			{
				return;
			}
			LWidth				= this.ClientSize.Width - 16;

			//Calculate OldWidth
			for(int i = 0; i < this.mColumns.Count; i++)
			{
				// Same rounding-residual method as in ResizeColumns, but it reuses the stored
				// percentages so that the proportions survive resizing.
				LOldWidth	+= (int)(((LVStaticColumn)this.mColumns[i]).WidthPercentage / 100.0F * (this.ClientSize.Width - 16));
			}

			//Calculate Residual width
			LResidualWidth		= (int)(LWidth) - LOldWidth;
			if(LResidualWidth <= 0)
			{
				((LVStaticColumn)this.mColumns[0]).Width			= ((int)(((LVStaticColumn)this.mColumns[0]).WidthPercentage / 100.0f * ((float)(this.ClientSize.Width - 16))));
			}
			else
			{
				((LVStaticColumn)this.mColumns[0]).Width			= (int)(((LVStaticColumn)this.mColumns[0]).WidthPercentage / 100.0f * ((float)(this.ClientSize.Width - 16))) + 1;
				LResidualWidth--;
			}
			
			for(int i = 1; i < this.mColumns.Count; i++)
			{
				((LVStaticColumn)this.mColumns[i]).Location			= new Point(((LVStaticColumn)this.mColumns[i-1]).Location.X + ((LVStaticColumn)this.mColumns[i-1]).Width + 1, ((LVStaticColumn)this.mColumns[i]).Location.Y);

				if(LResidualWidth <= 0)
				{
					((LVStaticColumn)this.mColumns[i]).Width		= (int)(((LVStaticColumn)this.mColumns[i]).WidthPercentage / 100.0f * ((float)(this.ClientSize.Width - 16)));
				}
				else
				{
					((LVStaticColumn)this.mColumns[i]).Width		= (int)(((LVStaticColumn)this.mColumns[i]).WidthPercentage / 100.0f * ((float)(this.ClientSize.Width - 16))) + 1;
					LResidualWidth--;
				}
			}
		}


		/// <summary>
		/// Handles the translation of a static grid.
		/// </summary>
		public virtual void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			LVLanguagePropertyProvider LLangPropProvider = null;

			if (this.TopLevelControl != null)
			{
				// Translation IDs are registered per top-level form, so a grid that is not yet
				// attached to a form gets no translation.
				LLangPropProvider = (LVLanguagePropertyProvider)((LVTranslateEventArgs)paramEvent).LanguagePropertyProviderHashtable[this.TopLevelControl];
			}
			else
			{
				Console.WriteLine("TRADUCTION : Le parent de " + this.Name + " est null)");
			}

			string LTranslationID ="";
			if (LLangPropProvider!=null)
			{
				LTranslationID = LLangPropProvider.GetTranslationID(this);
			}
			if (LTranslationID!="")
			{
				// The nearest ITranslatableContainer up the parent chain comes first; the
				// inherited manager is the form's and is used when the first one yields an empty
				// string.
				System.Resources.ResourceManager LRessourceManager = GetRessManager(this);
				System.Resources.ResourceManager LHeritedRessourceManager = GetHeritedRessManager(this.FindForm());
				if(LRessourceManager!=null || LHeritedRessourceManager!=null)
				{
					if (LRessourceManager != null)
					{
						this.CategoryText = LRessourceManager.GetString(LTranslationID);
						if (this.CategoryText=="" && LHeritedRessourceManager!=null)
						{
							this.CategoryText = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
					else
					{
						if(LHeritedRessourceManager != null)
						{
							this.CategoryText = LHeritedRessourceManager.GetString(LTranslationID);
						}
					}
				}
				else
				{
					// When no container is found, the resource manager carried by the event is
					// used instead.
					this.CategoryText = ((LVTranslateEventArgs)paramEvent).ResourceManager.GetString(LTranslationID);
					Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
				}
			}
		}


		/// <summary>
		/// Get the resource manager of the static grid contains.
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
		/// Get the inherited resource manager of the static grid contain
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
