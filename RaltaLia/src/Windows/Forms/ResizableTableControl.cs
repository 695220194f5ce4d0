using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// This control is a resizable table with an ordered data. 
	/// </summary>
	/// 
    internal class ResizableTableControl : TableControl , ITranslatable  
	{
		#region Private Member
		
		private System.ComponentModel.Container components;
		private bool dataReadOnly;
		private BaseMode displayBaseMode;
		#endregion
		#region Constructor and Destructor
		/// <summary>
		/// Defaults are no header row, read-only cells, hexadecimal row labels and centred values.
		/// </summary>
		public ResizableTableControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			HeaderDisplay = false;
			dataReadOnly = true;
			DisplayBaseMode = BaseMode.Base16;
			DataAlignment = HorizontalAlignment.Center;
		}
		#endregion

		#region Public Properties

		public bool DataReadOnly
		{
			get
			{
				return dataReadOnly;
			}

			set
			{
				// Only stored here. Existing text boxes get the new read-only state and back
				// colour the next time the cells are initialised.
				dataReadOnly = value;
			}
		}

		/// <summary>
		/// Indicates whether the Data is Hexadecimal(Base 16) or Decimal (Base 10). The value is taken from the enum BaseMode 
		/// </summary>
		public BaseMode DisplayBaseMode
		{
			get
			{
				return displayBaseMode;
			}

			set
			{
				// Only stored here. Labels and text boxes pick up the new base the next time they
				// are initialised.
				displayBaseMode = value;
			}
		}

		#endregion
		#region Public Methodes
		/// <summary>
		/// Store only one ArrayList of Data.
		/// </summary>
		/// <param name="newData"></param>
		public override void StoreData(ArrayList newData)
		{
			// An empty list is ignored, and the previous values stay displayed.
			if (newData.Count == 0)
			{
				return;
			}

			// data always holds a single list. Every other method reads the values from data[0].
			data.Clear();
			data.Add(newData);
		}
		/// <summary>
		/// set the CellWidth from the Data max Length
		/// </summary>
		public override int DataMaxLength
		{
			get
			{
				return dataMaxLength;
			}
			set
			{
				dataMaxLength = value;
				// Ten pixels of padding plus eight per character, e.g. a length of 2 gives 26
				// pixels.
				CellWidth = 10 + 8 * dataMaxLength;
			}
		}
		/// <summary>
		/// Resize the columns by the max width accessible
		/// </summary>

		public void ResizeTable()
		{
			// The table fits when the parent shows its width plus the same margin on the right as
			// on the left.
			int minWidth = Size.Width + 2 * Location.X;
			int maxWidth = minWidth + CellWidth;
			int workspaceWidth = Parent.ClientSize.Width;

			// Rebuild when the table overflows, or when another whole cell would fit and the
			// values span more than one row. A single row already shows every value.
			if (workspaceWidth < minWidth || (workspaceWidth > maxWidth && Rows > 1))
			{
				InitTable();
			}
		}
		/// <summary>
		/// Initialize ouner components, User may call this method in a Designer Actions List.
		/// </summary>
		///
		public override void InitTable()
		{
			// Columns and Rows must be set before the base builds the cells from them.
			RecalculateColumns();
			base.InitTable();
		}
		#endregion
		#region Private Methodes
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}	
			base.Dispose(disposing);
		}

		/// <summary>
		/// Instanciate the FirstColumn using FirstColumnTexts
		/// </summary>

		protected override void InitFirstColumn()
		{
			// Check if there is enough text in the first column's text array.

			while (rows > firstColumnTexts.Count)
			{
				// Pad with empty texts so every row has an entry.
				firstColumnTexts.Add("");
			}

			// Force to have the same number of labels than rows
			while (firstColumn.Count < rows)
			{
				// Labels are only ever added and reused. Surplus labels are hidden below, not
				// removed.
				LVLabel firstColumnLabel = new LVLabel();
				firstColumn.Add(firstColumnLabel);
				this.Controls.Add(firstColumnLabel);
			}

			int i;
			string rowTextValue;
			for (i = 0; i < firstColumn.Count; i++)
			{
				if (i < rows)
				{
					if (DisplayBaseMode == BaseMode.Base16)
					{
						// A row label is the index of that row's first value, e.g. Columns 8 and
						// row 3 give "18" in hex or "24" in decimal.
						rowTextValue = (Columns * i).ToString("X2");
					}
					else
					{
						rowTextValue = (Columns * i).ToString("0");
					}

					//===========================================================
					((LVLabel)firstColumn[i]).BackColor = base.FirstColumnBackColor;
					((LVLabel)firstColumn[i]).BorderStyle = CellBorderStyle;
					((LVLabel)firstColumn[i]).Location = new Point(0, i * (CellHeight - 1));
					((LVLabel)firstColumn[i]).Name = "rowLabel" + i.ToString();
					((LVLabel)firstColumn[i]).Size = new System.Drawing.Size(CellWidth, CellHeight);
					((LVLabel)firstColumn[i]).TabIndex = 0;
					((LVLabel)firstColumn[i]).Text = rowTextValue.ToString();
					((LVLabel)firstColumn[i]).TextAlign = FirstColumnAlignment;
					((LVLabel)firstColumn[i]).Visible = true;
					//===========================================================
				}
				else
				{
					((LVLabel)firstColumn[i]).Visible = false;
				}
			}
		}

		/// <summary>
		/// Initialize the Interaction Objects
		/// </summary>
		protected override void InitData()
		{
			// Without data there is nothing to place, and no text boxes are created.
			if (data.Count == 0) return;
			// Set the number of Text Editor
			while (elements.Count < rows * columns)
			{
				// Text boxes are reused across rebuilds, and only the missing ones are created.
				LVNumericTextBox textBox = new LVNumericTextBox();
				elements.Add(textBox);
				this.Controls.Add(textBox);
			}

			// Intilize controls and get the data from the Data ArrayList
			int i, j, k, d = 0;

			// d walks the values in row-major order. Each box is named after its value index,
			// which the Validating handler reads back. Cells overlap their neighbours by one pixel
			// so borders share a line.
			for (i = 0; i < rows; i++)
			{
				for (j = 0; j < columns; j++)
				{
					//=======================================================
					if (DataReadOnly)
					{
						((LVNumericTextBox)elements[i * columns + j]).BackColor = base.DataBackColor;
					}
					else
					{
						((LVNumericTextBox)elements[i * columns + j]).BackColor = Color.White;
					}
					((LVNumericTextBox)elements[i * columns + j]).BaseMode = (int)DisplayBaseMode;
					((LVNumericTextBox)elements[i * columns + j]).BorderStyle = CellBorderStyle;
					((LVNumericTextBox)elements[i * columns + j]).Location = new System.Drawing.Point((j + 1) * (CellWidth-1), i * (CellHeight - 1));
					((LVNumericTextBox)elements[i * columns + j]).MaxLength = DataMaxLength;
					((LVNumericTextBox)elements[i * columns + j]).Multiline = true;
					((LVNumericTextBox)elements[i * columns + j]).Name = "dataTextBox" + d.ToString();
					((LVNumericTextBox)elements[i * columns + j]).ReadOnly = DataReadOnly;
					((LVNumericTextBox)elements[i * columns + j]).Size = new System.Drawing.Size(CellWidth, CellHeight);
					((LVNumericTextBox)elements[i * columns + j]).TabIndex = i * columns + j;
					((LVNumericTextBox)elements[i * columns + j]).Text = ((ArrayList)data[0])[d].ToString();
					((LVNumericTextBox)elements[i * columns + j]).TextAlign = DataAlignment;
					((LVNumericTextBox)elements[i * columns + j]).Validating += new CancelEventHandler(dataTextBox_Validating);
					((LVNumericTextBox)elements[i * columns + j]).Visible = true;
					//=======================================================
                    if (d == ((ArrayList)data[0]).Count - 1)
                    {
                        // The last value has been placed. The boxes after it are hidden below.
                        break;
                    }
                    else
                    {
						d++;
					}

				}
			}

			// Makes the others (out of data range) objects Invisible
			for (k = d + 1; k < elements.Count; k++)
			{
				((LVNumericTextBox)elements[k]).Visible = false;
			}
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code in the text editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Name = "ResizableTableControl";
            this.Size = new System.Drawing.Size(160, 40);

        }
		#endregion

		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
		}

		private void RecalculateColumns()
		{
			// This needs the parent's width and some data. Otherwise Columns and Rows stay as they
			// are.
			if (Parent == null || data.Count == 0) return;

			int minWidth;
			// Columns are what fits after both margins and the label column, with cells
			// overlapping by one pixel, e.g. (300 - 2*10 - 26) / 25 = 10.
			int workspaceWidth = Parent.ClientSize.Width;

			// Get the columnws count by the workspace width
			minWidth = (workspaceWidth - 2 * Location.X - CellWidth) / (CellWidth-1);

            // There are never more columns than values.
            if (minWidth > ((ArrayList)data[0]).Count)
            {
                minWidth = ((ArrayList)data[0]).Count;
            }

			// Set the columns count
			Columns = minWidth;

			// Get the Rows count
			if (Columns == 0)
			{
				// Zero columns still gives one row.
				minWidth = 1;
			}
			else
			{
				// Rows round up, e.g. 37 values over 10 columns gives 4 rows.
				minWidth = ((ArrayList)data[0]).Count / Columns;
				if (((ArrayList)data[0]).Count % Columns != 0)
				{
					minWidth++;
				}
			}

			// Set the Rows Count
			Rows = minWidth;
		}

		#region Events
		private void dataTextBox_Validating(object sender, CancelEventArgs e)
		{
			int k;
			// Skips the 11-character "dataTextBox" prefix to get the value index, so that prefix
			// must stay as it is.
			k = Convert.ToInt32(((LVNumericTextBox)sender).Name.Substring(11));
            // The edited text is stored back as a string in place of the original value.
            if (k < ((ArrayList)data[0]).Count)
            { 
                ((ArrayList)data[0])[k] = ((LVNumericTextBox)sender).Text;
            }
		}
		#endregion

		#endregion

		#region Enums
		/// <summary>
		/// The values equal the radix and are handed to the text boxes as int.
		/// </summary>
		public enum BaseMode { Base10 = 10, Base16 = 16 };

		#endregion
    }
}
