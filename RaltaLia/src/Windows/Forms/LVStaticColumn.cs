/*
 * Builds a vertical column of list items inside a Panel, with one item per row at a 17-pixel pitch
 * and items 16 pixels high. It keeps the mItems list and the panel's Controls in step. The
 * constructors create the panel and the first rows, as plain LVStaticItem objects or, in the last
 * constructor, as types named by string and built by reflection. AddRow, AddRows and DeleteRow
 * grow and shrink the column later. The indexer and Count give access to the items, and the
 * internal properties expose the panel's geometry.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;


namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVSTaticColumn.
	/// </summary>
	internal class LVStaticColumn
	{
		#region Members

		protected Panel mPanel;
		/// <summary>
		/// Holds the items in row order; a row's index times 17 gives its y position, and DeleteRow
		/// keeps that true after a removal.
		/// </summary>
		protected System.Collections.ArrayList mItems;
		protected Form mParentForm;

		#endregion Members

		#region Properties

		public Form ParentForm
		{
			get { return mParentForm; }
			set { mParentForm = value; }
		}
		#endregion Properties

		#region Members

		/// <summary>
		/// Item width in pixels; the panel is one pixel wider, so 50 gives a 51-pixel panel.
		/// </summary>
		protected Int32 mWidth = 50;
		protected float mWidthPercent = 1;

		/// <summary>
		/// Uses an LVAntiFlickerPanel one row high but adds no items and leaves mParentForm null,
		/// so AddRow later passes null to each new LVStaticItem.
		/// </summary>
		public LVStaticColumn(Point aLocation)
		{
			mPanel = new LVAntiFlickerPanel();
			mPanel.Location = aLocation;
			mPanel.Size = new Size(mWidth + 1, 17);
			mPanel.Enabled = false;

			this.mItems = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Three rows give a 51-pixel-high panel, with rows at y 0, 17 and 34. Here the items are
		/// anchored to None, while every other path anchors them Left, Right and Top.
		/// </summary>
		public LVStaticColumn(Point aLocation, Int32 aRowCount, Form paramParentForm)
		{
			mPanel = new Panel();
			mPanel.Location = aLocation;
			mPanel.Size = new Size(mWidth + 1, aRowCount * 17);
			mPanel.Enabled = false;

			this.mItems = new System.Collections.ArrayList(aRowCount);
			this.mParentForm = paramParentForm;
			for (int i = 0; i < aRowCount; i++)
			{
				int index = this.mItems.Add(new LVStaticItem(this.mParentForm));
				((LVStaticItem)this.mItems[index]).Location = new Point(0, 17 * i);
				((LVStaticItem)this.mItems[index]).Size = new Size(mWidth, 16);
				((LVStaticItem)this.mItems[index]).Control.Anchor = AnchorStyles.None;
				mPanel.Controls.Add(((LVStaticItem)this.mItems[index]).Control);
			}
		}

		/// <summary>
		/// Items are anchored Left and Right so they take on the panel's width when the Width
		/// property changes it.
		/// </summary>
		public LVStaticColumn(Point aLocation, Int32 aRowCount, Int32 aWidth, Form paramParentForm)
		{
			mPanel = new Panel();
			mWidth = aWidth;

			mPanel.Location = aLocation;
			mPanel.Size = new Size(mWidth + 1, aRowCount * 17);
			mPanel.Enabled = false;

			this.mItems = new System.Collections.ArrayList();
			this.mParentForm = paramParentForm;
			for (int i = 0; i < aRowCount; i++)
			{
				int index = this.mItems.Add(new LVStaticItem(this.mParentForm));
				((LVStaticItem)this.mItems[index]).Location = new System.Drawing.Point(0, 17 * i);
				((LVStaticItem)this.mItems[index]).Size = new System.Drawing.Size(mWidth, 16);
				((LVStaticItem)this.mItems[index]).Control.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);

				mPanel.Controls.Add(((LVStaticItem)this.mItems[index]).Control);
			}
		}

		/// <summary>
		/// V.4.72
		/// We want to create columns containing different types
		/// of LVItem. The found mechanism is the one used in
		/// SynthesizeRow in the LVTableDesignImplementation class.
		/// I could have used this method, but I think that this one is much
		/// more flexible.
		/// </summary>
		public LVStaticColumn(Point aLocation, Int32 aRowCount, Int32 aWidth, Form paramParentForm, String[] aItemTypes)
		{
			mPanel = new Panel();
			mWidth = aWidth;

			mPanel.Location = aLocation;

			// Item type names are looked up in the executing assembly first, and then in the
			// assembly loaded by name below. Assembly.Load throws if that assembly cannot be
			// found.
			Assembly assem = Assembly.GetExecutingAssembly();
			Assembly assemContainingItems = Assembly.Load("RaltaLia.Windows.GuiComponents");

			Type[] parameterTypes = new Type[] { typeof(Form) };

			System.Collections.ArrayList theRows = new System.Collections.ArrayList();

			int numberofitems;
			// The row count is the larger of aRowCount and the number of type names, and the last
			// name repeats to fill the remaining rows. For example, aRowCount 5 with names A and B
			// gives A, B, B, B, B. This needs at least one name whenever a row is wanted.
			if (aRowCount >= aItemTypes.Length)
			{
				numberofitems = aRowCount;
			}
			else
			{
				numberofitems = aItemTypes.Length;
			}

			for (int i = 0; i < numberofitems; i++)
			{
				if (i < aItemTypes.Length)
				{
					theRows.Add(aItemTypes[i]);
				}
				else
				{
					theRows.Add(aItemTypes[aItemTypes.Length - 1]);
				}
			}

			mPanel.Location = aLocation;
			mPanel.Size = new Size(mWidth + 1, numberofitems * 17);

			this.mItems = new System.Collections.ArrayList();
			this.mParentForm = paramParentForm;
			for (int i = 0; i < numberofitems; i++)
			{
				// Each name must resolve in one of the two assemblies, because myType is then used
				// without a null check.
				Type myType = assem.GetType((string)theRows[i]);
				if (myType == null) myType = assemContainingItems.GetType((string)theRows[i]);

				if (parameterTypes != null)
				{
					// Each type needs a public constructor taking a single Form, and the created
					// object is cast to LVStaticItem, so it must derive from it.
					ConstructorInfo classConstructor = myType.GetConstructor(parameterTypes);
					int index = this.mItems.Add(classConstructor.Invoke(new object[] { this.mParentForm }));
					// The enum combo box item is placed 2 pixels higher and 2 pixels taller, so
					// its bottom edge matches the other rows. Row 3 spans y 49 to 67 instead of 51
					// to 67.
					if ((string)theRows[i] == "RaltaLia.Windows.GuiComponents.LVEnumComboBoxItem")
					{
						((LVStaticItem)this.mItems[index]).Location = new System.Drawing.Point(0, 17 * i - 2);
						((LVStaticItem)this.mItems[index]).Size = new System.Drawing.Size(mWidth, 18);
					}
					else
					{
						((LVStaticItem)this.mItems[index]).Location = new System.Drawing.Point(0, 17 * i);
						((LVStaticItem)this.mItems[index]).Size = new System.Drawing.Size(mWidth, 16);
					}
					((LVStaticItem)this.mItems[index]).Control.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);
					mPanel.Controls.Add(((LVStaticItem)this.mItems[index]).Control);
				}
			}
		}


		#endregion Members

		#region Namespace Properties

		/// <summary>
		/// An index at or beyond Count gives null on get and is ignored on set. A negative index
		/// reaches ArrayList, which throws.
		/// </summary>
		public LVStaticItem this[int index]
		{
			get
			{
				if (this.mItems.Count > index)
					return (LVStaticItem)this.mItems[index];
				else
					return null;
			}
			set
			{
				if (this.mItems.Count > index)
					this.mItems[index] = value;
			}
		}

		public int Count
		{
			get
			{
				return this.mItems.Count;
			}
		}
		#endregion Namespace Properties

		#region Public Methods

		/// <summary>
		/// The y position comes from the new index, so it follows the last row. The panel's height
		/// is not changed here.
		/// </summary>
		public void AddRow()
		{
			int index = this.mItems.Add(new LVStaticItem(this.mParentForm));
			((LVStaticItem)this.mItems[index]).Location = new Point(0, 17 * index);
			((LVStaticItem)this.mItems[index]).Size = new Size(mWidth, 16);
			((LVStaticItem)this.mItems[index]).Control.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);
			mPanel.Controls.Add(((LVStaticItem)this.mItems[index]).Control);
		}

		/// <summary>
		/// Each pass places the new item at 17 times its own index, the same as repeated AddRow
		/// calls.
		/// </summary>
		public void AddRows(UInt32 aNumber)
		{
			for (int i = 0; i < aNumber; i++)
			{
				int index = this.mItems.Add(new LVStaticItem(this.mParentForm));
				((LVStaticItem)this.mItems[index]).Location = new Point(0, 17 * index);
				((LVStaticItem)this.mItems[index]).Size = new Size(mWidth, 16);
				((LVStaticItem)this.mItems[index]).Control.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);
				mPanel.Controls.Add(((LVStaticItem)this.mItems[index]).Control);
			}
		}

		public void DeleteRow(Int32 aIndice)
		{
			// Removes the list entry and its control from the panel, and moves later rows up one
			// row.
			if (this.mItems.Count > aIndice && aIndice >= 0)
			{
				// The control is removed before RemoveAt, while the index still points at that
				// item.
				mPanel.Controls.Remove(((LVStaticItem)this.mItems[aIndice]).Control);
				this.mItems.RemoveAt(aIndice);
				// Later rows move up one pitch. Deleting row 1 of 4 moves the rows at y 34 and 51
				// to 17 and 34. An out-of-range index does nothing.
				for (int i = aIndice; i < this.mItems.Count; i++)
					((LVStaticItem)this.mItems[i]).Control.Top -= 17;
			}
		}
		#endregion Public Methods

		#region Internal Properties

		internal System.Drawing.Point Location
		{
			get
			{
				return this.mPanel.Location;
			}
			set
			{
				this.mPanel.Location = value;
			}
		}

		internal int Width
		{
			get
			{
				return mWidth;
			}
			set
			{
				mWidth = value;
				// The panel keeps its height and becomes mWidth plus one pixel wide. Existing
				// items are not resized here, and only the anchoring decides whether they follow
				// the panel.
				mPanel.Size = new Size(mWidth + 1, mPanel.Size.Height);
			}
		}

		internal int Height
		{
			get
			{
				return mPanel.Size.Height;
			}
		}

		internal Panel Panel
		{
			get
			{
				return this.mPanel;
			}
		}

		/// <summary>
		/// Stored only; nothing in this class reads it. It defaults to 1.
		/// </summary>
		internal float WidthPercentage
		{
			get
			{
				return mWidthPercent;
			}
			set
			{
				mWidthPercent = value;
			}
		}
		#endregion Internal Properties
	}
}
