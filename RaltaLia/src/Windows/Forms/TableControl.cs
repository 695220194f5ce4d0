/*
 * Lays out a grid of read-only text boxes beneath a row of header labels and beside a column of
 * row-title labels. Callers set the size, titles and styles through the properties and title
 * methods, or load a list of row lists with StoreData. They then call InitTable, which creates or
 * reuses the header labels, title labels and data boxes, places them in steps that overlap by one
 * pixel, and sizes the control. Header texts hold one more entry than there are columns, because
 * the first entry belongs to the corner cell; row titles hold one entry per row. Setting values
 * creates and moves no controls; only InitTable does that.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Table of read-only data cells with a header row and a title column.
	/// </summary>
	class TableControl : System.Windows.Forms.UserControl, ITranslatable
	{
		/// <summary>
		/// Designer container; InitializeComponent never assigns it, so Dispose finds it null and
		/// skips it.
		/// </summary>
		private System.ComponentModel.Container components;
		
		// Table data
		protected ArrayList data;
		/// <summary>
		/// Columns and rows are the logical grid size; data must hold at least rows lists of at
		/// least columns values each, because InitData reads every one of them.
		/// </summary>
		protected int columns;
		protected int rows;

		// Cell settings
		protected int cellWidth;
		protected int cellHeight;
		protected BorderStyle cellBorderStyle;

		// Header settings
		protected Color headerBackColor;
		protected ContentAlignment headerAlignment;
		protected bool headerDisplay;
		/// <summary>
		/// Index 0 is the corner cell above the row titles, and header index j + 1 sits above data
		/// column j.
		/// </summary>
		protected ArrayList headerTexts;

		// First column settings
		protected Color firstColumnBackColor;
		protected ContentAlignment firstColumnAlignment;
		protected ArrayList firstColumnTexts;

		// Data settings
		protected Color dataBackColor;
		protected HorizontalAlignment dataAlignment;
		protected int dataMaxLength;

		// UI components
		protected ArrayList firstColumn;
		protected ArrayList firstRow;
		/// <summary>
		/// Data boxes are stored in row-major order, with cell (i, j) at index i * columns + j.
		/// Like the two label lists, this list only grows, so boxes beyond the current grid remain
		/// in Controls when the table shrinks.
		/// </summary>
		protected ArrayList elements;

		/// <summary>
		/// Write-only alias that sets the same field as CellWidth.
		/// </summary>
		public int ColumnWidth
		{
			set { this.cellWidth = value; }
		}

		/// <summary>
		/// Starts as a one-by-one table holding the value 0, with two blank header texts (corner
		/// and one column) and one blank row title, the counts that Columns and Rows expect.
		/// </summary>
		public TableControl()
		{
			// Create the initial table data: one row and one column
			this.columns = 1;
			this.rows = 1;
			ArrayList initData = new ArrayList();
			initData.Add(0);
			this.data = new ArrayList();
			this.data.Add(initData);

			// Create the default headers
			this.headerTexts = new ArrayList();
			this.headerTexts.Add("");
			this.headerTexts.Add("");

			// Create the default first column
			this.firstColumnTexts = new ArrayList();
			this.firstColumnTexts.Add("");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Default cell settings
			this.cellWidth = 80;
			this.cellHeight = 20;
			this.cellBorderStyle = BorderStyle.FixedSingle;

			// Default header settings
			this.headerBackColor = Color.FromKnownColor(KnownColor.Control);
			this.headerAlignment = ContentAlignment.MiddleCenter;
			this.headerDisplay = true;

			// Default first column settings
			this.firstColumnBackColor = Color.FromKnownColor(KnownColor.Control);
			this.firstColumnAlignment = ContentAlignment.MiddleLeft;

			// Default data settings
			this.dataBackColor = Color.FromKnownColor(KnownColor.Control);
			this.dataAlignment = HorizontalAlignment.Right;
			this.dataMaxLength = 2;

			// UI components
			this.firstColumn = new ArrayList();
			this.firstRow = new ArrayList();
			this.elements = new ArrayList();
		}

		public int Columns
		{
			get { return this.columns; }
			// Only resizes headerTexts, assuming it held columns + 1 entries; data and controls
			// are untouched until StoreData or InitTable. Example: going from 3 to 1 removes 2
			// entries starting at index 2, leaving the corner and one header.
			set
			{
				if (value > this.columns)
				{
					// Add new columns
					for (int i = this.headerTexts.Count; i < value + 1; i++)
					{
						this.headerTexts.Add("");
					}
				}
				else if (value < this.columns)
				{
					// Remove old columns
					this.headerTexts.RemoveRange(value + 1, this.columns - value);
				}
				this.columns = value;
			}
		}

		public int Rows
		{
			get { return this.rows; }
			// Keeps one row title per row: growing from 2 to 4 appends two blanks, and shrinking
			// from 4 to 2 removes entries 2 and 3. Data is left alone.
			set
			{
				if (value > this.rows)
				{
					// Add new rows
					for (int i = this.firstColumnTexts.Count; i < value; i++)
						this.firstColumnTexts.Add("");
				}
				else if (value < this.rows)
				{
					// Remove old rows
					this.firstColumnTexts.RemoveRange(value, this.rows - value);
				}
				this.rows = value;
			}
		}

		// Accessors and mutators for cell settings
		public int CellWidth
		{
			get { return this.cellWidth; }
			set { this.cellWidth = value; }
		}

		public int CellHeight
		{
			get { return this.cellHeight; }
			set { this.cellHeight = value; }
		}

		public BorderStyle CellBorderStyle
		{
			get { return this.cellBorderStyle; }
			set { this.cellBorderStyle = value; }
		}

		// Accessors and mutators for header settings
		public Color HeaderBackColor
		{
			get { return this.headerBackColor; }
			set { this.headerBackColor = value; }
		}

		// Accessors and mutators for first column settings
		public Color FirstColumnBackColor
		{
			get { return this.firstColumnBackColor; }
			set { this.firstColumnBackColor = value; }
		}

		// Accessors and mutators for cell settings
		public Color DataBackColor
		{
			get { return this.dataBackColor; }
			set { this.dataBackColor = value; }
		}

		public ContentAlignment HeaderAlignment
		{
			get { return this.headerAlignment; }
			set { this.headerAlignment = value; }
		}

		public ContentAlignment FirstColumnAlignment
		{
			get { return this.firstColumnAlignment; }
			set { this.firstColumnAlignment = value; }
		}

		public HorizontalAlignment DataAlignment
		{
			get { return this.dataAlignment; }
			set { this.dataAlignment = value; }
		}

		public bool HeaderDisplay
		{
			get { return this.headerDisplay; }
			set { this.headerDisplay = value; }
		}

		/// <summary>
		/// Returns the same list InitData reads, so edits made through it appear after the next
		/// InitTable.
		/// </summary>
		public ArrayList Data
		{
			get { return this.data; }
		}

		public virtual int DataMaxLength
		{
			get { return this.dataMaxLength; }
			set { this.dataMaxLength = value; }
		}

		/// <summary>
		/// An index past the end first pads the list with blank texts; for example, index 5 with 2
		/// entries adds four blanks before setting the title.
		/// </summary>
		public void HeaderTitleText(int index, string title)
		{
			while (index >= this.headerTexts.Count)
				this.headerTexts.Add("");
			this.headerTexts[index] = title;
		}

		/// <summary>
		/// Numbers every entry from 0, corner included: with title "Col" and three entries the
		/// texts become Col0, Col1 and Col2.
		/// </summary>
		public void HeaderTitleTextAuto(string title)
		{
			for (int i = 0; i < this.headerTexts.Count; i++)
			{
				this.headerTexts[i] = title + i.ToString();
			}
		}

		/// <summary>
		/// Trims or pads the list to size entries, with the corner counted in size, before
		/// numbering them from 0.
		/// </summary>
		public void HeaderTitleTextAuto(string title, int size)
		{
			if (size < this.headerTexts.Count)
				this.headerTexts.RemoveRange(size, this.headerTexts.Count - size);
			else if (size > this.headerTexts.Count)
			{
				// Create new headerTexts
				for (int i = this.headerTexts.Count; i < size; i++)
					this.headerTexts.Add("");
			}

			// Fill the column names
			for (int i = 0; i < this.headerTexts.Count; i++)
				this.headerTexts[i] = title + i.ToString();
		}

		public void RowTitleText(int index, string title)
		{
			while (index >= this.firstColumnTexts.Count)
				this.firstColumnTexts.Add("");
			this.firstColumnTexts[index] = title;
		}

		public void RowTitleTextAuto(string title)
		{
			for (int i = 0; i < this.firstColumnTexts.Count; i++)
			{
				this.firstColumnTexts[i] = title + i.ToString();
			}
		}

		/// <summary>
		/// Trims or pads the row titles to size entries, then numbers them from 0.
		/// </summary>
		public void RowTitleTextAuto(string title, int size)
		{
			if (size < this.firstColumnTexts.Count)
				this.firstColumnTexts.RemoveRange(size, this.firstColumnTexts.Count - size);
			else if (size > this.firstColumnTexts.Count)
			{
				// Create new firstColumnTexts
				for (int i = this.firstColumnTexts.Count; i < size; i++)
					this.firstColumnTexts.Add("");
			}

			// Fill the row names
			for (int i = 0; i < this.firstColumnTexts.Count; i++)
				this.firstColumnTexts[i] = title + i.ToString();
		}

		/// <summary>
		/// Numbers from start in steps of increment: title R, start 1 and increment 2 over three
		/// rows give R1, R3 and R5.
		/// </summary>
		public void RowTitleTextAuto(string title, int start, int increment)
		{
			int count = start;
			for (int i = 0; i < this.firstColumnTexts.Count; i++)
			{
				this.firstColumnTexts[i] = title + count.ToString();
				count = count + increment;
			}
		}

		public virtual void InitTable()
		{
			// A zero or negative dimension leaves the existing controls and size as they are.
			if (this.columns <= 0 || this.rows <= 0)
				return;

			// Layout is suspended while many child controls are moved, then resumed without
			// forcing an immediate layout pass.
			this.SuspendLayout();

			// Initialize the first row
			this.InitFirstRow();
			// Initialize the first column
			this.InitFirstColumn();
			// Initialize the data columns
			this.InitData();
			// A shown header adds one row of height.
			int numberOfRows;
			if (this.headerDisplay == true)
				// Set size
				numberOfRows = this.rows + 1;

			else
				numberOfRows = this.rows;

			// Neighbouring cells overlap by one pixel so that adjacent borders share a line; the
			// extra column is for the row titles. With the defaults of 80 by 20, one column and
			// one row plus the header, the control is 2 * 79 + 1 = 159 wide and 2 * 19 + 2 = 40
			// high.
			int width = (this.columns + 1) * (this.cellWidth - 1) + 1;
			int height = numberOfRows * (this.cellHeight - 1) + 2;
			this.Size = new System.Drawing.Size(width, height);

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Empty in this class; subclasses may override it.
		/// </summary>
		public virtual void OnTranslate(object paramSender, EventArgs paramEvent)
		{
		}

		public virtual void StoreData(ArrayList newData)
		{
			// Only the first element's type name is checked, and a rejected list is ignored
			// without error. An empty list is accepted and gives zero rows and columns, so
			// InitTable then returns early. The column count comes from the first row, so later
			// rows need at least as many values.
			if (newData.Count > 0
				&& ((newData[0].GetType()).ToString()).CompareTo("System.Collections.ArrayList") != 0)
				return;
			this.data = newData;
            this.rows = this.data.Count;
            this.columns = this.data.Count > 0 ? ((ArrayList)data[0]).Count : 0;
		}

		public int[] UserEntryData
		{
			get
			{ 
				// One slot per cell in row-major order; slots without a matching box stay 0. Each
				// box is cast to LVNumericTextBox, so reading this property needs elements to hold
				// that type.
				int[] my_array = new int[this.rows*this.columns];

				for(int j = 0; j < my_array.Length; j++)
				{
					if(j<elements.Count)
						my_array[j] = (int)((LVNumericTextBox)elements[j]).NumericValue;
				}
				return my_array;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates only the missing boxes, then sets every property of each box in the current grid
		/// from the current settings and data.
		/// </summary>
		protected virtual void InitData()
		{
			// Add elements
			while (this.elements.Count < (this.rows * this.columns))
			{
				LVTextBox tb = new LVTextBox();
				this.elements.Add(tb);
				this.Controls.Add(tb);
			}

			// Initialize elements
			for (int i = 0; i < this.rows; i++)
			{
				// Because boxes are addressed row-major, a change in column count can move a box
				// to a different cell, which is why each property is set again on every call.
				for (int j = 0; j < this.columns; j++)
				{
					// Apply general data settings
                    ((LVTextBox)this.elements[i * this.columns + j]).BorderStyle = this.cellBorderStyle;
					// Column j is placed at x (j + 1) * (cellWidth - 1), one step right of the row
					// titles. With the header shown and cellHeight 20, row 0 is at y 20, row 1 at
					// 2 * 19 = 38 and row 2 at 57.
					int yVal;
					if (this.headerDisplay == true)
						yVal = i + 1;
					else
						yVal = i;
					// With a header, the first data row starts at cellHeight. Every other row steps
					// by cellHeight - 1.
					if (i == 0 && headerDisplay == true)
						((LVTextBox)this.elements[i * this.columns + j]).Location = new System.Drawing.Point((j + 1) * (this.cellWidth - 1), yVal * this.cellHeight);

					else
						((LVTextBox)this.elements[i * this.columns + j]).Location = new System.Drawing.Point((j + 1) * (this.cellWidth - 1), yVal * (this.cellHeight - 1));
					((LVTextBox)this.elements[i * this.columns + j]).BackColor = this.dataBackColor;
					((LVTextBox)this.elements[i * this.columns + j]).Name = "dataTextBox_" + i.ToString() + "_" + j.ToString();
					((LVTextBox)this.elements[i * this.columns + j]).ReadOnly = true;
					((LVTextBox)this.elements[i * this.columns + j]).Size = new System.Drawing.Size(this.cellWidth, this.cellHeight);
					((LVTextBox)this.elements[i * this.columns + j]).TabIndex = (i) * (this.columns) + j;
					((LVTextBox)this.elements[i * this.columns + j]).Text = ((ArrayList)this.data[i])[j].ToString();
					((LVTextBox)this.elements[i * this.columns + j]).TextAlign = this.dataAlignment;
				}
			}
		}

		/// <summary>
		/// Pads the titles and labels to the row count, then places each label at x 0 with the same
		/// vertical rule as the data boxes, so every title lines up with its row.
		/// </summary>
		protected virtual void InitFirstColumn()
		{
			// Init the first column texts
			while (this.rows > this.firstColumnTexts.Count)
				this.firstColumnTexts.Add("");

			// Add elements
			while (this.firstColumn.Count < this.rows)
			{
				LVLabel lTitle = new LVLabel();
				this.firstColumn.Add(lTitle);
				this.Controls.Add(lTitle);
			}

			// Initialize elements
			for (int i = 0; i < this.rows; i++)
			{
				((LVLabel)this.firstColumn[i]).BorderStyle = this.cellBorderStyle;
				// Apply general data settings
				int yVal;
				if (this.headerDisplay == true)
					yVal = i + 1;
				else
					yVal = i;
				if (i == 0 && this.headerDisplay == true)
					((LVLabel)this.firstColumn[i]).Location = new System.Drawing.Point(0, yVal * this.cellHeight);

				else
					((LVLabel)this.firstColumn[i]).Location = new System.Drawing.Point(0, yVal * (this.cellHeight - 1));
				((LVLabel)this.firstColumn[i]).BackColor = this.firstColumnBackColor;
				((LVLabel)this.firstColumn[i]).Name = "rowLabel_" + i.ToString();
				((LVLabel)this.firstColumn[i]).Size = new System.Drawing.Size(this.cellWidth, this.cellHeight);
				((LVLabel)this.firstColumn[i]).TabIndex = 0;
				((LVLabel)this.firstColumn[i]).Text = this.firstColumnTexts[i].ToString();
				((LVLabel)this.firstColumn[i]).TextAlign = this.firstColumnAlignment;
			}
		}

		/// <summary>
		/// Builds columns + 1 header labels along y 0, with label 0 as the corner, in x steps of
		/// cellWidth - 1. When the header is hidden, nothing is created or restyled, and labels
		/// from an earlier call keep their settings.
		/// </summary>
		protected virtual void InitFirstRow()
		{
			if (this.headerDisplay == true)
			{
				// Initialize enough texts for every column
				while (this.columns >= this.headerTexts.Count)
					this.headerTexts.Add("");

				// Add elements
				while (this.firstRow.Count <= this.columns)
				{
					LVLabel lHeader = new LVLabel();
					this.firstRow.Add(lHeader);
					this.Controls.Add(lHeader);
				}

				// Initialize elements
				for (int j = 0; j <= this.columns; j++)
				{
					// Apply general data settings
					((LVLabel)this.firstRow[j]).BorderStyle = this.cellBorderStyle;
					((LVLabel)this.firstRow[j]).BackColor = this.headerBackColor;
					((LVLabel)this.firstRow[j]).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					((LVLabel)this.firstRow[j]).Location = new System.Drawing.Point(j * (this.cellWidth - 1), 0);
					((LVLabel)this.firstRow[j]).Name = "headerLabel_" + j.ToString();
					((LVLabel)this.firstRow[j]).Size = new System.Drawing.Size(this.cellWidth, this.cellHeight);
					((LVLabel)this.firstRow[j]).TabIndex = 0;
					((LVLabel)this.firstRow[j]).Text = (this.headerTexts[j]).ToString();
					((LVLabel)this.firstRow[j]).TextAlign = this.headerAlignment;
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// TableControl
			// 
			this.Name = "TableControl";
			this.Size = new System.Drawing.Size(184, 40);
		}
		#endregion
	}
}
