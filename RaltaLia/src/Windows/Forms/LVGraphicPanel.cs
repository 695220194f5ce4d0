/*
 * Lays out a graphic as five drawing strips and paints the LVGraphicDrawable objects registered
 * for each strip. The west and east strips sit directly on the control; the north, main and south
 * strips live inside a scroll panel and share one horizontal offset. AdjustPanels sets every
 * strip's bounds from the client area and the four strip sizes, and ReAllocateSizes then passes
 * each drawable its full size and the part currently visible. When ScrollablePanel is true,
 * horizontal axes report points beyond their range; the handler extends the axis range by whole
 * Spacing steps and widens the three scrolling strips to match. Scrolling moves those strips to a
 * negative X, the Print overloads reuse the paint routines on a bitmap or a supplied Graphics, and
 * the mouse handlers forward presses, drags and releases as events.
 */
#nullable disable
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Zoomable, scrollable and draggable graphic panel.
	/// 
	/// In this panel, you must add LVGraphicDrawable objects at runtime.
	/// For example :
	/// LVGraphicPanel myGraphicPanel = new LVGraphicPanel();
	/// LVGraphicAxis myAxis1 = new LVGraphicAxis();
	/// myGraphicPanel.AddDrawableToPanel(myAxis1);
	/// </summary>
	/// <remarks>
	/// <para><b>The panel included in this Class are : </b></para>
	/// <para>- The Main panel : Displays the graphic area </para>
	/// <para>- The east panel : Displays anything from LVGraphicDrawable Classes </para>
	/// <para>- The west panel : Displays anything from LVGraphicDrawable Classes </para>
	/// <para>- The north panel : Displays anything from LVGraphicDrawable Classes </para>
	/// <para>- The south panel : Displays anything from LVGraphicDrawable Classes </para>
	///
	/// <para><b>You can add the following Classes to the panels : </b></para>
	/// <para>- LVGraphicPoint</para>
	/// <para>- LVGraphicAxis</para>
	/// <para>- LVGraphicCurve</para>
	/// <para>- LVGraphicGrid</para>
	/// 
	/// IMportant : The Size and Location properties are only copied from the graphic panel to its children (see source code)
	/// because some child fields need to be initialized (Ex. :Member "mScrollPanel" must be initialized before).
	/// </remarks>
	[ToolboxBitmap(typeof(LVDomainUpDown), "Resources.LVGraphicPanel.bmp")]
	
	internal class LVGraphicPanel : UserControl, ITranslatable
	{
		#region EVENT DELEGATES
		/// <summary>
		/// Raised on every mouse press on the main strip, whatever the button, before
		/// CenterPanelObjMouseDown is considered.
		/// </summary>
		public event MouseEventHandler CenterPanelClick;

		public event EventHandler CenterPanelDoubleClick;

		/// <summary>
		/// Raised only for a left press, and only when the main strip holds at least one drawable;
		/// it receives all of them along with the press coordinates.
		/// </summary>
		public event ObjectClick CenterPanelObjMouseDown;

		public event MouseEventHandler LeftPanelClick;

		public event ObjectClick LeftPanelObjMouseDown;

		public event MouseEventHandler RightPanelClick;

		public event ObjectClick RightPanelObjMouseDown;

		public event MouseEventHandler TopPanelClick;

		/// <summary>
		/// The north strip forwards only presses; it has no object, move or release events.
		/// </summary>
		public event MouseEventHandler BottomPanelClick;

		public event ObjectClick BottomPanelObjMouseDown;

		/// <summary>
		/// The move events fire only while the left button is held and carry just the coordinates
		/// relative to the strip that was pressed.
		/// </summary>
		public event ObjectMove CenterPanelObjMove;

		public event ObjectMove BottomPanelObjMove;

		public event ObjectMove RightPanelObjMove;

		public event ObjectMove LeftPanelObjMove;

		/// <summary>
		/// The release events fire on a left button release and carry no arguments.
		/// </summary>
		public event ObjectMouseUp CenterPanelObjMouseUp;

		public event ObjectMouseUp BottomPanelObjMouseUp;

		public event ObjectMouseUp RightPanelObjMouseUp;

		public event ObjectMouseUp LeftPanelObjMouseUp;

		/// <summary>
		/// Raised by Panel_OutOfBoundPoint and ReFitPanel after they may have changed the width of
		/// the scrolling strips. ScrollLeft, ScrollRight and SetScrollPosition do not raise it.
		/// </summary>
		public event EventHandler ScrollChanged;
		#endregion

		#region MEMBERS

		/// <summary>
		/// When true, OnWestDraw paints the west drawables by their ranks in mWestDrawOrder instead
		/// of list order. The print path ignores it.
		/// </summary>
		private bool orderingDraw = false;
		
		// Local variables
		protected LVGraphic mGraphic;
		/// <summary>
		/// Controls scrolling, axis OutOfBoundPoint subscriptions, ReFitPanel and which layout the
		/// bitmap Print uses.
		/// </summary>
		protected bool mScrollablePanel;

		/// <summary>
		/// Designer variables
		/// </summary>
		protected LVAntiFlickerPanel mWestPanel;
		protected LVAntiFlickerPanel mNorthPanel;
		protected LVAntiFlickerPanel mEastPanel;
		protected LVAntiFlickerPanel mSouthPanel;
		/// <summary>
		/// mNorthPanel, mSouthPanel and mMainPanel are children of mScrollPanel, so their locations
		/// are relative to it. mWestPanel and mEastPanel are children of this control.
		/// </summary>
		protected LVAntiFlickerPanel mMainPanel;

		// Size in pixels of graphic panels
		protected int westPanelWidth = 40;

		/// <summary>
		/// The east and west values are strip widths; the north and south values are used as strip
		/// heights.
		/// </summary>
		protected int eastPanelWidth = 40;

		protected int northPanelWidth = 24;

		protected int southPanelWidth = 24;

		// Graphic drawable objects for all divisions
		private ArrayList mWestObjectList;

		private ArrayList mNorthObjectList;

		private ArrayList mEastObjectList;

		/// <summary>
		/// Each list keeps its drawables in insertion order, and that is the default paint order.
		/// Every entry is cast to LVGraphicDrawable when drawn.
		/// </summary>
		private ArrayList mSouthObjectList;
		/// <summary>
		/// Parallel to mWestObjectList: entry j holds the draw rank of west object j. Add, remove
		/// and swap keep the ranks a contiguous set starting at zero.
		/// </summary>
		private ArrayList mWestDrawOrder;

		// Scrollable White panel
		protected Panel mScrollPanel;

		/// <summary>
		/// Drawn on mMainPanel. Grids in this list have their vertical division count updated
		/// whenever an axis is extended.
		/// </summary>
		private ArrayList mMainObjectList;

		// flag used for nyquizt tool's curve selection
		private bool selectableCurve;

		/// <summary>
		/// Divisor in the scrolling width formula, width = (int)(visibleWidth * (Max - Min)) /
		/// ScalePanel. For example, 199 * 10 = 1990 with a value of 5 gives 398 pixels.
		/// </summary>
		private int mScalePanel = 1;
		/// <summary>
		/// Set when an axis has just been extended. OnMainDraw consumes it once by clearing the
		/// main strip and repainting every drawable from the first.
		/// </summary>
		private bool bMainPanelNeedRedraw;

		#endregion

		#region DLLIMPORT
		/// <summary>
		/// Win32 LockWindowUpdate suspends drawing in the window whose handle is passed, and
		/// IntPtr.Zero lifts the lock. Panel_OutOfBoundPoint and ReFitPanel lock the main strip,
		/// while OnMainDraw, OnMainDrawPrint and ReFitPanel unlock.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
		static extern IntPtr LockWindowUpdateNative(IntPtr intPtr);

		// Mono has no user32: there the window is drawn without the lock.
		static IntPtr LockWindowUpdate(IntPtr intPtr)
		{
			return Type.GetType("Mono.Runtime") == null ? LockWindowUpdateNative(intPtr) : IntPtr.Zero;
		}
		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// The style flags are set before the child strips are created so the control paints
		/// double-buffered and only in WM_PAINT, and repaints whenever it is resized.
		/// </summary>
		public LVGraphicPanel()
		{

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();

			mGraphic = new LVGraphic();

			// The lists are created only after InitializeComponent. Setting the control Size there
			// already runs OnResize, AdjustPanels and ReAllocateSizes, which is why
			// ReAllocateSizes checks each list for null.
			mWestObjectList = new ArrayList();
			mNorthObjectList = new ArrayList();
			mEastObjectList = new ArrayList();
			mSouthObjectList = new ArrayList();
			mMainObjectList = new ArrayList();
			mWestDrawOrder = new ArrayList();
		}

		public bool OrderingDraw
		{
			get
			{
				return orderingDraw;
			}
			set
			{
				orderingDraw = value;
			}
		}

		/// <summary>
		/// Gives object `index` the rank `order` by swapping ranks with whichever object holds
		/// `order` now, so the ranks stay a permutation. For example, ranks [0,1,2] with index 0
		/// and order 2 become [2,1,0]. Nothing changes if no entry holds `order`, or if index is
		/// not below the count.
		/// </summary>
		public void SetWestDrawOrder(int index, int order)
		{
			//WestDrawOrder in remote is set only when west object are created, we don't want to have an error here
			if (mWestDrawOrder.Count > index)
			{
				for (int i = 0; i < mWestDrawOrder.Count; i++)
				{
					if ((int)mWestDrawOrder[i] == order)
					{
						int temp = (int)mWestDrawOrder[index];
						mWestDrawOrder[index] = mWestDrawOrder[i];
						mWestDrawOrder[i] = temp;
					}
				}
			}
		}

		/// <summary>
		/// Returns the current rank of west object `index`; the ArrayList indexer throws if index
		/// is out of range.
		/// </summary>
		public int GetWestDrawOrder(int index)
		{
			return (int)mWestDrawOrder[index];
		}

		/// <summary>
		/// Setting any strip size lays the panel out again at once.
		/// </summary>
		public virtual int WestPanelWidth
		{
			get { return westPanelWidth; }
			set
			{
				westPanelWidth = value;
				AdjustPanels();
			}
		}

		/// <summary>
		/// Lays the panel out once more on load, when the final client size is known.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AdjustPanels();
		}

		/// <summary>
		/// With a 280x232 client and sizes 40/40/24/24, the scroll panel is at (40,0) 200x232, west
		/// at (0,24) 40x184, east at (240,24) 40x184. Inside the scroll panel, north is at (0,0)
		/// 200x24, main at (0,24) 200x184 and south at (0,208) 200x24. Main, north and south return
		/// to X = 0 at the visible width, so any scroll offset and widening is undone here until
		/// ReFitPanel runs.
		/// </summary>
		public void AdjustPanels()
		{
			/* Scroll white panel */
			mScrollPanel.Location = new Point(ClientRectangle.Left + westPanelWidth, ClientRectangle.Top);
			mScrollPanel.Size = new Size(ClientRectangle.Width - westPanelWidth - eastPanelWidth, ClientRectangle.Height);

			/* West panel */
			mWestPanel.Location = new Point(ClientRectangle.Left, ClientRectangle.Top + northPanelWidth);
			mWestPanel.Size = new Size(westPanelWidth, ClientRectangle.Height - northPanelWidth - southPanelWidth);

			/* East panel */
			mEastPanel.Location = new Point(ClientRectangle.Left + ClientRectangle.Width - eastPanelWidth, ClientRectangle.Top + northPanelWidth);
			mEastPanel.Size = new Size(eastPanelWidth, ClientRectangle.Height - northPanelWidth - southPanelWidth);

			/* North panel */
			mNorthPanel.Location = new Point(ClientRectangle.Left, ClientRectangle.Top);
			mNorthPanel.Size = new Size(ClientRectangle.Width - westPanelWidth - eastPanelWidth, northPanelWidth);

			/* South Panel */
			mSouthPanel.Location = new Point(ClientRectangle.Left, ClientRectangle.Top + ClientRectangle.Height - southPanelWidth);
			mSouthPanel.Size = new Size(ClientRectangle.Width - westPanelWidth - eastPanelWidth, southPanelWidth);

			// Main Panel (center)
			mMainPanel.Location = new Point(ClientRectangle.Left, ClientRectangle.Top + northPanelWidth);
			mMainPanel.Size = new Size(ClientRectangle.Width - westPanelWidth - eastPanelWidth, ClientRectangle.Height - northPanelWidth - southPanelWidth);

			// Moving a strip does not raise its SizeChanged event, so the drawables are updated
			// explicitly here.
			ReAllocateSizes();

			Refresh();
		}


		/// <summary>
		/// A size change reaches here through base.OnSizeChanged, before OnSizeChanged calls
		/// ReFitPanel.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			AdjustPanels();
		}

		// Mono gives a panel that was laid out while hidden its last size without OnResize.
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				AdjustPanels();
		}

		/// <summary>
		/// Mono invalidates only the direct children of a control refreshed with its children, so
		/// a Refresh of the form holding this panel would not redraw the drawings: the drawing
		/// panels are invalidated with this one, as Windows does.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			mNorthPanel.Invalidate();
			mSouthPanel.Invalidate();
			mMainPanel.Invalidate();
			mWestPanel.Invalidate();
			mEastPanel.Invalidate();
		}

		/// <summary>
		/// Set West ( left ) panel
		/// </summary>
		public Color WestPanelcolor
		{
			get { return mWestPanel.BackColor; }
			set { mWestPanel.BackColor = value; }
		}

		/// <summary>
		/// Changing the scale recomputes the scrolling width at once. This has an effect only when
		/// ScrollablePanel is true and the control has a nonzero size.
		/// </summary>
		public int ScalePanel
		{
			get
			{
				return mScalePanel;
			}
			set
			{
				this.mScalePanel = value;
				ReFitPanel();
			}
		}

		/// <summary>
		/// Set East (right) panel
		/// </summary>
		public Color EastPanelcolor
		{
			get { return mEastPanel.BackColor; }
			set { mEastPanel.BackColor = value; }
		}

		/// <summary>
		/// Set North (up) panel
		/// </summary>
		public Color NorthPanelcolor
		{
			get { return mNorthPanel.BackColor; }
			set { mNorthPanel.BackColor = value; }
		}

		/// <summary>
		/// Set South (down) panel
		/// </summary>
		public Color SouthPanelcolor
		{
			get	{ return mSouthPanel.BackColor;	}
			set { mSouthPanel.BackColor = value; }
		}


		public Color MainPanelcolor
		{
			get { return mMainPanel.BackColor; }
			set { mMainPanel.BackColor = value; }
		}


		/// <summary>
		/// Horizontally's axis ( main panel ) can be outrange and be scrollable
		/// </summary>

		public bool ScrollablePanel
		{
			get { return mScrollablePanel; }
			set
			{
				mScrollablePanel = value;

				// Subscribes the axes present right now. Axes added afterwards are subscribed by
				// AddDrawableToPanel while this stays true.
				if (mScrollablePanel)
				{
					for (int i = 0; i < mNorthObjectList.Count; ++i)
					{
						if (mNorthObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mNorthObjectList[i]).OutOfBoundPoint += new EventHandler(this.Panel_OutOfBoundPoint);
					}
					for (int i = 0; i < mMainObjectList.Count; ++i)
					{
						if (mMainObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mMainObjectList[i]).OutOfBoundPoint += new EventHandler(this.Panel_OutOfBoundPoint);
					}
					for (int i = 0; i < mSouthObjectList.Count; ++i)
					{
						if (mSouthObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mSouthObjectList[i]).OutOfBoundPoint += new EventHandler(this.Panel_OutOfBoundPoint);
					}
				}
				else
				{
					for (int i = 0; i < mNorthObjectList.Count; ++i)
					{
						if (mNorthObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mNorthObjectList[i]).OutOfBoundPoint -= new EventHandler(this.Panel_OutOfBoundPoint);
					}
					for (int i = 0; i < mMainObjectList.Count; ++i)
					{
						if (mMainObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mMainObjectList[i]).OutOfBoundPoint -= new EventHandler(this.Panel_OutOfBoundPoint);
					}
					for (int i = 0; i < mSouthObjectList.Count; ++i)
					{
						if (mSouthObjectList[i] is LVGraphicAxis)
							((LVGraphicAxis)mSouthObjectList[i]).OutOfBoundPoint -= new EventHandler(this.Panel_OutOfBoundPoint);
					}
				}
			}
		}


		/// <summary>
		/// Get or Set the width of the right panel
		/// </summary>
		public virtual int EastPanelWidth
		{
			get { return eastPanelWidth; }

			set
			{
				eastPanelWidth = value;
				AdjustPanels();
			}
		}


		/// <summary>
		/// Get or Set the width of the top panel
		/// </summary>
		public virtual int NorthPanelWidth
		{
			get { return northPanelWidth; }
			set
			{
				northPanelWidth = value;
				AdjustPanels();
			}
		}


		/// <summary>
		/// Get or Set the width of the bottom panel
		/// </summary>
		public virtual int SouthPanelWidth
		{
			get { return southPanelWidth; }
			set
			{
				southPanelWidth = value;
				AdjustPanels();
			}
		}

		public LVGraphic GraphicObject
		{
			get { return mGraphic; }
		}

		public bool SelectableCurve
		{
			get { return selectableCurve; }
			set
			{
				selectableCurve = value;
			}
		}

		#endregion

		#region  METHODS


		/// <summary>
		/// Use this method to add objects to the graphic panel
		/// </summary>
		public void AddDrawableToPanel(LVGraphicDrawable aObject, Orientation aPanel)
		{
			// Axes on the north, main or south strip are subscribed while ScrollablePanel is true,
			// so they can widen the scrolling strips.
			if (mScrollablePanel && aObject is LVGraphicAxis && aPanel != Orientation.East && aPanel != Orientation.West)
				((LVGraphicAxis)aObject).OutOfBoundPoint += new EventHandler(this.Panel_OutOfBoundPoint);

			switch (aPanel)
			{
				case Orientation.East:
					mEastObjectList.Add(aObject);
					aObject.WindowSize = new Size(mEastPanel.Size.Width - 1, mEastPanel.Size.Height - 1);
					aObject.ParentGraphics = mEastPanel.CreateGraphics();
					break;
				case Orientation.West:
					mWestObjectList.Add(aObject);
					// A new west object gets the rank equal to its own index, so under
					// orderingDraw it is painted last, on top.
					mWestDrawOrder.Add(mWestObjectList.Count - 1);
					aObject.WindowSize = new Size(mWestPanel.Size.Width - 1, mWestPanel.Size.Height - 1);
					aObject.ParentGraphics = mWestPanel.CreateGraphics();
					break;
				case Orientation.North:
					mNorthObjectList.Add(aObject);
					aObject.WindowSize = new Size(mNorthPanel.Size.Width - 1, mNorthPanel.Size.Height - 1);
					aObject.ParentGraphics = mNorthPanel.CreateGraphics();
					break;
				case Orientation.South:
					mSouthObjectList.Add(aObject);
					aObject.WindowSize = new Size(mSouthPanel.Size.Width - 1, mSouthPanel.Size.Height - 1);
					aObject.ParentGraphics = mSouthPanel.CreateGraphics();
					break;
				case Orientation.Middle:
					mMainObjectList.Add(aObject);
					aObject.WindowSize = new Size(mMainPanel.Size.Width - 1, mMainPanel.Size.Height - 1);
					aObject.ParentGraphics = mMainPanel.CreateGraphics();
					break;
			}
		}
		/// <summary>
		/// Removes every instance of the type, subtypes included because IsInstanceOfType is used,
		/// from all five strips.
		/// </summary>
		public void RemoveDrawableFromPanel(System.Type aType)
		{
			RemoveDrawableFromPanel(aType, Orientation.East);
			RemoveDrawableFromPanel(aType, Orientation.Middle);
			RemoveDrawableFromPanel(aType, Orientation.North);
			RemoveDrawableFromPanel(aType, Orientation.South);
			RemoveDrawableFromPanel(aType, Orientation.West);
		}

		/// <summary>
		/// Each list is walked backwards so RemoveAt does not shift entries still to be visited.
		/// </summary>
		public void RemoveDrawableFromPanel(System.Type aType, Orientation aPanel)
		{
			switch (aPanel)
			{
				case Orientation.East:
					for (int i = mEastObjectList.Count - 1; i >= 0; i--)
					{
						if (aType.IsInstanceOfType(mEastObjectList[i]))
						{
							mEastObjectList.RemoveAt(i);
						}
					}
					break;
				case Orientation.West:
					for (int i = mWestObjectList.Count - 1; i >= 0; i--)
					{
						if (aType.IsInstanceOfType(mWestObjectList[i]))
						{
							// For example, ranks [2,0,1] with object 1 (rank 0) removed become
							// [2,1], and then [1,0] once higher ranks are shifted down.
							int removedRank = (int)mWestDrawOrder[i];
							mWestObjectList.RemoveAt(i);
							// Removed at the same index to keep mWestDrawOrder aligned with
							// mWestObjectList. Higher ranks are shifted down to stay contiguous.
							mWestDrawOrder.RemoveAt(i);
							for (int k = 0; k < mWestDrawOrder.Count; k++)
							{
								if ((int)mWestDrawOrder[k] > removedRank)
									mWestDrawOrder[k] = (int)mWestDrawOrder[k] - 1;
							}
						}
					}
					break;
				case Orientation.North:
					for (int i = mNorthObjectList.Count - 1; i >= 0; i--)
					{
						if (aType.IsInstanceOfType(mNorthObjectList[i]))
						{
							mNorthObjectList.RemoveAt(i);
						}
					}
					break;
				case Orientation.South:
					for (int i = mSouthObjectList.Count - 1; i >= 0; i--)
					{
						if (aType.IsInstanceOfType(mSouthObjectList[i]))
						{
							mSouthObjectList.RemoveAt(i);
						}
					}
					break;
				case Orientation.Middle:
					for (int i = mMainObjectList.Count - 1; i >= 0; i--)
					{
						if (aType.IsInstanceOfType(mMainObjectList[i]))
						{
							mMainObjectList.RemoveAt(i);
						}
					}
					break;
			}

		}


		/// <summary>
		/// Shows an earlier part of the content. The step is a percentage of the visible width, and
		/// the offset is clamped at zero. For example, a 200-pixel view and 10 give 20: X = -50
		/// moves to -30, X = -15 clamps to 0, and X = 0 does not move.
		/// </summary>
		public void ScrollRight(int aAmount)
		{
			if (mScrollablePanel)
			{
				int amount = (int)(mScrollPanel.Width * (aAmount / 100F));

				if (mMainPanel.Location.X <= -amount)
				{
					mMainPanel.Location = new Point(mMainPanel.Location.X + amount, mMainPanel.Location.Y);
					mNorthPanel.Location = new Point(mNorthPanel.Location.X + amount, mNorthPanel.Location.Y);
					mSouthPanel.Location = new Point(mSouthPanel.Location.X + amount, mSouthPanel.Location.Y);
				}
				else if (mMainPanel.Location.X < 0)
				{

					mMainPanel.Location = new Point(0, mMainPanel.Location.Y);
					mNorthPanel.Location = new Point(0, mNorthPanel.Location.Y);
					mSouthPanel.Location = new Point(0, mSouthPanel.Location.Y);
				}
			}
			// Runs even when nothing moved, so the drawables' visible window always matches the
			// strip locations.
			ReAllocateSizes();

		}
		/// <summary>
		/// Shows a later part of the content without letting the right edge of the content pass
		/// inside the view. For example, a 200-pixel view, main width 500 and amount 20 move X =
		/// -250 to -270, while X = -290 clamps to 200 - 500 = -300.
		/// </summary>
		public void ScrollLeft(int aAmount)
		{
			if (mScrollablePanel)
			{
				int amount = (int)(mScrollPanel.Width * (aAmount / 100F));
				if (mMainPanel.Location.X + mMainPanel.Size.Width - amount >= mScrollPanel.Size.Width)
				{
					mMainPanel.Location = new Point(mMainPanel.Location.X - amount, mMainPanel.Location.Y);
					mNorthPanel.Location = new Point(mNorthPanel.Location.X - amount, mNorthPanel.Location.Y);
					mSouthPanel.Location = new Point(mSouthPanel.Location.X - amount, mSouthPanel.Location.Y);
				}
				else if (mMainPanel.Location.X + mMainPanel.Size.Width >= mScrollPanel.Size.Width)
				{
					mMainPanel.Location = new Point(mScrollPanel.Size.Width - mMainPanel.Size.Width, mMainPanel.Location.Y);
					mNorthPanel.Location = new Point(mScrollPanel.Size.Width - mNorthPanel.Size.Width, mNorthPanel.Location.Y);
					mSouthPanel.Location = new Point(mScrollPanel.Size.Width - mSouthPanel.Size.Width, mSouthPanel.Location.Y);
				}
			}
			ReAllocateSizes();
		}

		/// <summary>
		/// Percentage of the content that fits in the view, for example 200 / 500 = 40. It returns
		/// -1 if either width is zero and exceeds 100 when the content is narrower than the view.
		/// </summary>
		public float GetScrollVisiblePercentage()
		{
			if (mScrollPanel.Width == 0 || mMainPanel.Width == 0)
				return -1;

			return ((float)mScrollPanel.Width / (float)mMainPanel.Width) * 100;
		}
		/// <summary>
		/// Get Visible part ot the scrollable panel, in percentage
		/// </summary>
		/// <returns></returns>
		public float GetScrollPosition()
		{
			if (mMainPanel.Width <= mScrollPanel.Width - 1) //minus one fixes the issue
				return 100;

			return ((-1 * mMainPanel.Location.X) / ((float)mMainPanel.Width - (float)mScrollPanel.Width)) * 100;
		}

		/// <summary>
		/// Set Visible part ot the scrollable panel, in percentage
		/// </summary>
		/// <returns></returns>
		public void SetScrollPosition(float aPosition)
		{
			float x;
			float position = aPosition;
			if (position > 100)
				position = 100;

			x = ((float)mMainPanel.Width - (float)mScrollPanel.Width) * (position / 100);
			mMainPanel.Location = new Point((int)Math.Round(-1 * x), mMainPanel.Location.Y);
			mNorthPanel.Location = new Point((int)Math.Round(-1 * x), mNorthPanel.Location.Y);
			mSouthPanel.Location = new Point((int)Math.Round(-1 * x), mSouthPanel.Location.Y);

			// Drawables learn the new visible origin before the repaint.
			ReAllocateSizes();
			SuspendLayout();
			Refresh();
			ResumeLayout(false);
		}


		/// <summary>
		/// Routes through LVThreadSafe so it can be called off the UI thread. An orientation
		/// outside the five cases refreshes nothing.
		/// </summary>
		public void RefreshPanel(Orientation aPanel)
		{
			switch (aPanel)
			{
				case Orientation.East:
					LVThreadSafe.Refresh(mEastPanel); break;
				case Orientation.West:
					LVThreadSafe.Refresh(mWestPanel); break;
				case Orientation.North:
					LVThreadSafe.Refresh(mNorthPanel); break;
				case Orientation.South:
					LVThreadSafe.Refresh(mSouthPanel); break;
				case Orientation.Middle:
					LVThreadSafe.Refresh(mMainPanel); break;
			}
		}

		/// <summary>
		/// Refreshes each strip, then the control itself. AdjustPanels and SetScrollPosition
		/// repaint through here.
		/// </summary>
		public override void Refresh()
		{
			RefreshPanel(Orientation.Middle);
			RefreshPanel(Orientation.North);
			RefreshPanel(Orientation.South);
			RefreshPanel(Orientation.East);
			RefreshPanel(Orientation.West);
			RefreshBaseThreadSafe();
		}



		/// <summary>
		/// Off the UI thread it queues itself with BeginInvoke and returns without waiting. On the
		/// UI thread it calls Control.Refresh. Any exception is discarded.
		/// </summary>
		public void RefreshBaseThreadSafe()
		{
			try
			{
				if (this.InvokeRequired)
				{
					RefreshCallback callback = new RefreshCallback(this.RefreshBaseThreadSafe);
					this.BeginInvoke(callback);
				}
				else
				{
					base.Refresh();
				}
			}
			catch { }
		}



		/// <summary>
		/// Print image
		/// </summary>
		/// <returns></returns>
		public Bitmap Print()
		{
			System.Drawing.Bitmap myBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
			System.Drawing.Bitmap panelBitmap;

			System.Drawing.Graphics myGraph = System.Drawing.Graphics.FromImage(myBitmap);
			System.Drawing.Graphics panelGraph;

			if (ScrollablePanel)
			{
				panelBitmap = new Bitmap(mNorthPanel.Size.Width, mNorthPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnNorthDraw(this, new PaintEventArgs(panelGraph, mNorthPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, new Rectangle(mScrollPanel.Location.X, mNorthPanel.Location.Y + mScrollPanel.Location.Y, mScrollPanel.Size.Width, mNorthPanel.Size.Height),
					-1 * mNorthPanel.Location.X, 0, mScrollPanel.Width, mNorthPanel.Height, GraphicsUnit.Pixel);

				panelBitmap = new Bitmap(mSouthPanel.Size.Width, mSouthPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnSouthDraw(this, new PaintEventArgs(panelGraph, mSouthPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, new Rectangle(mScrollPanel.Location.X, mSouthPanel.Location.Y + mScrollPanel.Location.Y, mScrollPanel.Size.Width, mSouthPanel.Size.Height),
					-1 * mSouthPanel.Location.X, 0, mScrollPanel.Width, mSouthPanel.Height, GraphicsUnit.Pixel);

				panelBitmap = new Bitmap(mEastPanel.Size.Width, mEastPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnEastDraw(this, new PaintEventArgs(panelGraph, mEastPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mEastPanel.Location.X, mEastPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mWestPanel.Size.Width, mWestPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnWestDraw(this, new PaintEventArgs(panelGraph, mWestPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mWestPanel.Location.X, mWestPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mMainPanel.Size.Width, mMainPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnMainDraw(this, new PaintEventArgs(panelGraph, mMainPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, new Rectangle(mScrollPanel.Location.X, mMainPanel.Location.Y + mScrollPanel.Location.Y, mScrollPanel.Size.Width, mMainPanel.Size.Height),
					-1 * mMainPanel.Location.X, 0, mScrollPanel.Width, mMainPanel.Height, GraphicsUnit.Pixel);
			}
			else
			{
				// Without scrolling each strip bitmap is placed at its location offset by the
				// scroll panel. The main bitmap takes the scroll panel's size.
				panelBitmap = new Bitmap(mNorthPanel.Size.Width, mNorthPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnNorthDraw(this, new PaintEventArgs(panelGraph, mNorthPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mNorthPanel.Location.X + mScrollPanel.Location.X, mNorthPanel.Location.Y + mScrollPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mSouthPanel.Size.Width, mSouthPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnSouthDraw(this, new PaintEventArgs(panelGraph, mSouthPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mSouthPanel.Location.X + mScrollPanel.Location.X, mSouthPanel.Location.Y + mScrollPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mEastPanel.Size.Width, mEastPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnEastDraw(this, new PaintEventArgs(panelGraph, mEastPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mEastPanel.Location.X, mEastPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mWestPanel.Size.Width, mWestPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnWestDraw(this, new PaintEventArgs(panelGraph, mWestPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mWestPanel.Location.X, mWestPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);

				panelBitmap = new Bitmap(mScrollPanel.Size.Width, mScrollPanel.Size.Height);
				panelGraph = Graphics.FromImage(panelBitmap);

				OnMainDraw(this, new PaintEventArgs(panelGraph, mScrollPanel.ClientRectangle));
				myGraph.DrawImage(panelBitmap, mMainPanel.Location.X + mScrollPanel.Location.X, mMainPanel.Location.Y + mScrollPanel.Location.Y, panelBitmap.Width, panelBitmap.Height);
			}

			myGraph.Dispose();
			panelGraph.Dispose();


			return myBitmap;
		}
		/// <summary>
		/// Print object to selected graphics object
		/// </summary>
		/// <param name="g">Graphics object to print to</param>
		public void Print(System.Drawing.Graphics g)
		{
			Size northSize = mNorthPanel.Size;
			Size southSize = mSouthPanel.Size;
			Size eastSize = mEastPanel.Size;
			Size westSize = mWestPanel.Size;
			Size mainSize = mMainPanel.Size;

			GraphicsContainer container = g.BeginContainer();

			float northWidth;
			float southWidth;
			float westHeight;
			float eastHeight;
			float mainWidth;
			float mainHeight;

			int graphWidth;

			mainWidth = (float)mMainPanel.ClientSize.Width / (float)this.Size.Width;
			mainHeight = (float)mMainPanel.ClientSize.Height / (float)this.Size.Height;

			// In portrait, north and south use their own width share and east and west take the
			// main height share. In landscape, east and west use their own height share and north
			// and south take the main width share.
			if (g.VisibleClipBounds.Width < g.VisibleClipBounds.Height) //we will print on a portrait page
			{
				graphWidth = (int)g.VisibleClipBounds.Width - 100;

				eastHeight = mainHeight;
				westHeight = mainHeight;

				northWidth = (float)mNorthPanel.ClientSize.Width / (float)this.Size.Width;
				southWidth = (float)mSouthPanel.ClientSize.Width / (float)this.Size.Width;
			}
			else
			{
				graphWidth = (int)g.VisibleClipBounds.Height - 100;

				eastHeight = (float)mEastPanel.ClientSize.Height / (float)this.Size.Height;
				westHeight = (float)mWestPanel.ClientSize.Height / (float)this.Size.Height;

				northWidth = mainWidth;
				southWidth = mainWidth;
			}
			//update graphic components scale

			mNorthPanel.Size = new Size((int)(northWidth * graphWidth), mNorthPanel.Height);
			mSouthPanel.Size = new Size((int)(southWidth * graphWidth), mSouthPanel.Height);
			mEastPanel.Size = new Size(mEastPanel.Width, (int)(eastHeight * graphWidth));
			mWestPanel.Size = new Size(mWestPanel.Width, (int)(westHeight * graphWidth));
			mMainPanel.Size = new Size((int)(mainWidth * graphWidth), (int)(mainHeight * graphWidth));
			OnNorthDrawPrint(this, new PaintEventArgs(g, mNorthPanel.ClientRectangle));
			OnSouthDrawPrint(this, new PaintEventArgs(g, mSouthPanel.ClientRectangle));
			OnEastDrawPrint(this, new PaintEventArgs(g, mEastPanel.ClientRectangle));
			OnWestDrawPrint(this, new PaintEventArgs(g, mWestPanel.ClientRectangle));
			OnMainDrawPrint(this, new PaintEventArgs(g, mMainPanel.ClientRectangle));
			g.EndContainer(container);


			mNorthPanel.Size = northSize;
			mSouthPanel.Size = southSize;
			mEastPanel.Size = eastSize;
			mWestPanel.Size = westSize;
			mMainPanel.Size = mainSize;

			// After the container is closed, g is left translated by (-50, graphWidth), so later
			// drawing on it starts below the printed graph.
			g.TranslateTransform(-50, graphWidth);

		}


		/// <summary>
		/// Print object to selected graphics object
		/// </summary>
		/// <param name="g">Graphics object to print to</param>
		/// <param name="parentForm">control to which we slot be printed on to preserve sizing</param>
		public void Print(System.Drawing.Graphics g, System.Drawing.Point offset, Control parentForm)
		{

			float hRatio = (float)Screen.FromControl(this).Bounds.Width / parentForm.ClientSize.Width;
			float vRatio = (float)Screen.FromControl(this).Bounds.Height / parentForm.ClientSize.Height;

			this.Parent.Scale(hRatio, vRatio);
			Print(g, offset);
			this.Parent.Scale(1 / hRatio, 1 / vRatio);

		}
		/// <summary>
		/// Print object to selected graphics object
		/// </summary>
		/// <param name="g">Graphics object to print to</param>
		public virtual void Print(System.Drawing.Graphics g, System.Drawing.Point offset)
		{
			Size northSize = mNorthPanel.Size;
			Size southSize = mSouthPanel.Size;
			Size eastSize = mEastPanel.Size;
			Size westSize = mWestPanel.Size;
			Size mainSize = mMainPanel.Size;

			GraphicsContainer container = g.BeginContainer();

			g.TranslateTransform(offset.X, offset.Y);

			float northWidth;
			float southWidth;
			float westHeight;
			float eastHeight;
			float mainWidth;
			float mainHeight;

			int graphWidth;

			mainWidth = (float)mMainPanel.ClientSize.Width / (float)this.Size.Width;
			mainHeight = (float)mMainPanel.ClientSize.Height / (float)this.Size.Height;

			if (g.VisibleClipBounds.Width < g.VisibleClipBounds.Height) //we will print on a portrait page
			{
				graphWidth = (int)g.VisibleClipBounds.Width;

				eastHeight = mainHeight;
				westHeight = mainHeight;

				northWidth = (float)mNorthPanel.ClientSize.Width / (float)this.Size.Width;
				southWidth = (float)mSouthPanel.ClientSize.Width / (float)this.Size.Width;
			}
			else
			{
				graphWidth = (int)g.VisibleClipBounds.Height;

				eastHeight = (float)mEastPanel.ClientSize.Height / (float)this.Size.Height;
				westHeight = (float)mWestPanel.ClientSize.Height / (float)this.Size.Height;

				northWidth = mainWidth;
				southWidth = mainWidth;
			}
			//update graphic components scale

			mNorthPanel.Size = new Size((int)(northWidth * graphWidth), mNorthPanel.Height);
			mSouthPanel.Size = new Size((int)(southWidth * graphWidth), mSouthPanel.Height);
			mEastPanel.Size = new Size(mEastPanel.Width, (int)(eastHeight * graphWidth));
			mWestPanel.Size = new Size(mWestPanel.Width, (int)(westHeight * graphWidth));
			mMainPanel.Size = new Size((int)(mainWidth * graphWidth), (int)(mainHeight * graphWidth));
			OnNorthDrawPrint(this, new PaintEventArgs(g, mNorthPanel.ClientRectangle));
			OnSouthDrawPrint(this, new PaintEventArgs(g, mSouthPanel.ClientRectangle));
			OnEastDrawPrint(this, new PaintEventArgs(g, mEastPanel.ClientRectangle));
			OnWestDrawPrint(this, new PaintEventArgs(g, mWestPanel.ClientRectangle));
			OnMainDrawPrint(this, new PaintEventArgs(g, mMainPanel.ClientRectangle));
			g.EndContainer(container);


			mNorthPanel.Size = northSize;
			mSouthPanel.Size = southSize;
			mEastPanel.Size = eastSize;
			mWestPanel.Size = westSize;
			mMainPanel.Size = mainSize;

			g.TranslateTransform(-50, graphWidth);

		}

		/// <summary>
		/// Temporarily sets this control's Size to dims, which runs OnResize, AdjustPanels and
		/// ReFitPanel, so the strips are laid out for dims while drawing. The original size is then
		/// restored, which lays them out again.
		/// </summary>
		public void Print(System.Drawing.Graphics g, System.Drawing.Point offset, System.Drawing.Size dims)
		{
			GraphicsContainer container = g.BeginContainer();
			g.ResetTransform();
			g.TranslateTransform(offset.X, offset.Y);

			Size formSize = this.Size;
			this.Size = new System.Drawing.Size(dims.Width, dims.Height);

			g.ResetClip();
			g.SetClip(new Rectangle(mNorthPanel.Location.X + mScrollPanel.Location.X, mNorthPanel.Location.Y, mNorthPanel.Size.Width, mNorthPanel.Size.Height));
			OnNorthDrawPrint(this, new PaintEventArgs(g, mNorthPanel.ClientRectangle));

			g.ResetClip();
			g.SetClip(new Rectangle(mSouthPanel.Location.X + mScrollPanel.Location.X, mSouthPanel.Location.Y, mSouthPanel.Size.Width, mSouthPanel.Size.Height));
			OnSouthDrawPrint(this, new PaintEventArgs(g, mSouthPanel.ClientRectangle));

			g.ResetClip();
			g.SetClip(new Rectangle(mEastPanel.Location, mEastPanel.Size));
			OnEastDrawPrint(this, new PaintEventArgs(g, mEastPanel.ClientRectangle));

			g.ResetClip();
			g.SetClip(new Rectangle(mWestPanel.Location, mWestPanel.Size));
			OnWestDrawPrint(this, new PaintEventArgs(g, mWestPanel.ClientRectangle));

			g.ResetClip();
			g.SetClip(new Rectangle(mMainPanel.Location.X + mScrollPanel.Location.X, mMainPanel.Location.Y, mMainPanel.Size.Width, mMainPanel.Size.Height));
			OnMainDrawPrint(this, new PaintEventArgs(g, mMainPanel.ClientRectangle));

			g.ResetClip();
			g.ResetTransform();

			this.Size = formSize;

			g.EndContainer(container);

		}

		#endregion

		#region LVGraphicPanel EVENT HANDLERS


		#region Panel Outintervention event handlers

		/// <summary>
		/// North, south and main go inside mScrollPanel, while west, east and the scroll panel go
		/// on this control. Each strip's Paint, SizeChanged and mouse events are wired to the
		/// handlers below. The designer bounds equal what AdjustPanels computes for 280x232 with
		/// the default strip sizes.
		/// </summary>
		private void InitializeComponent()
		{
			this.mWestPanel = new LVAntiFlickerPanel();
			this.mNorthPanel = new LVAntiFlickerPanel();
			this.mEastPanel = new LVAntiFlickerPanel();
			this.mSouthPanel = new LVAntiFlickerPanel();
			this.mMainPanel = new LVAntiFlickerPanel();
			this.mScrollPanel = new System.Windows.Forms.Panel();
			this.mScrollPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mWestPanel
			// 
			this.mWestPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.mWestPanel.Location = new Point(0, 24);
			this.mWestPanel.Name = "mWestPanel";
			this.mWestPanel.Size = new Size(40, 184);
			this.mWestPanel.TabIndex = 0;
			this.mWestPanel.SizeChanged += new EventHandler(this.OnWestResize);
			this.mWestPanel.Paint += new PaintEventHandler(this.OnWestDraw);
			this.mWestPanel.MouseMove += new MouseEventHandler(this.OnLeftMouseMove);
			this.mWestPanel.MouseDown += new MouseEventHandler(this.OnLeftMouseDown);
			this.mWestPanel.MouseUp += new MouseEventHandler(this.OnLeftMouseUp);
			// 
			// mNorthPanel
			// 
			this.mNorthPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.mNorthPanel.Location = new Point(0, 0);
			this.mNorthPanel.Name = "mNorthPanel";
			this.mNorthPanel.Size = new Size(200, 24);
			this.mNorthPanel.TabIndex = 1;
			this.mNorthPanel.SizeChanged += new EventHandler(this.OnNorthResize);
			this.mNorthPanel.Paint += new PaintEventHandler(this.OnNorthDraw);
			this.mNorthPanel.MouseDown += new MouseEventHandler(this.OnTopMouseDown);
			// 
			// mEastPanel
			// 
			this.mEastPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.mEastPanel.Location = new Point(240, 24);
			this.mEastPanel.Name = "mEastPanel";
			this.mEastPanel.Size = new Size(40, 184);
			this.mEastPanel.TabIndex = 1;
			this.mEastPanel.SizeChanged += new EventHandler(this.OnEastResize);
			this.mEastPanel.Paint += new PaintEventHandler(this.OnEastDraw);
			this.mEastPanel.MouseMove += new MouseEventHandler(this.OnRightMouseMove);
			this.mEastPanel.MouseDown += new MouseEventHandler(this.OnRightMouseDown);
			this.mEastPanel.MouseUp += new MouseEventHandler(this.OnRightMouseUp);
			// 
			// mSouthPanel
			// 
			this.mSouthPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mSouthPanel.Location = new Point(0, 208);
			this.mSouthPanel.Name = "mSouthPanel";
			this.mSouthPanel.Size = new Size(200, 24);
			this.mSouthPanel.TabIndex = 2;
			this.mSouthPanel.SizeChanged += new EventHandler(this.OnSouthResize);
			this.mSouthPanel.Paint += new PaintEventHandler(this.OnSouthDraw);
			this.mSouthPanel.MouseMove += new MouseEventHandler(this.OnBottomMouseMove);
			this.mSouthPanel.MouseDown += new MouseEventHandler(this.OnBottomMouseDown);
			this.mSouthPanel.MouseUp += new MouseEventHandler(this.OnBottomMouseUp);
			// 
			// mMainPanel
			// 
			this.mMainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mMainPanel.BackColor = Color.White;
			this.mMainPanel.Location = new Point(0, 24);
			this.mMainPanel.Name = "mMainPanel";
			this.mMainPanel.Size = new Size(200, 184);
			this.mMainPanel.TabIndex = 3;
			this.mMainPanel.SizeChanged += new EventHandler(this.OnMainResize);
			this.mMainPanel.MouseUp += new MouseEventHandler(this.OnCenterMouseUp);
			this.mMainPanel.Paint += new PaintEventHandler(this.OnMainDraw);
			this.mMainPanel.MouseMove += new MouseEventHandler(this.OnCenterMouseMove);
			this.mMainPanel.MouseDown += new MouseEventHandler(this.OnCenterMouseDown);
			this.mMainPanel.DoubleClick += new EventHandler(this.OnCenterDoubleClick);
			// 
			// mScrollPanel
			// 
			this.mScrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mScrollPanel.AutoScroll = true;
			this.mScrollPanel.Controls.Add(this.mNorthPanel);
			this.mScrollPanel.Controls.Add(this.mSouthPanel);
			this.mScrollPanel.Controls.Add(this.mMainPanel);
			this.mScrollPanel.Location = new Point(40, 0);
			this.mScrollPanel.Name = "mScrollPanel";
			this.mScrollPanel.Size = new Size(200, 232);
			this.mScrollPanel.TabIndex = 4;
			// 
			// LVGraphicPanel
			// 
			this.Controls.Add(this.mScrollPanel);
			this.Controls.Add(this.mWestPanel);
			this.Controls.Add(this.mEastPanel);
			this.Name = "LVGraphicPanel";
			this.Size = new Size(280, 232);
			this.mScrollPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Forwarded with mMainPanel as the sender.
		/// </summary>
		private void OnCenterDoubleClick(object sender, EventArgs e)
		{
			if (CenterPanelDoubleClick != null)
			{
				CenterPanelDoubleClick.Invoke(sender, e);
			}
		}
		/// <summary>
		/// Paints in list order and skips objects whose DoDraw is false. Print() also calls it with
		/// a bitmap Graphics.
		/// </summary>
		private void OnNorthDraw(object sender, PaintEventArgs e)
		{
			for (int i = 0; i < mNorthObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mNorthObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mNorthObjectList[i]).Draw(e.Graphics);
				}
			}
		}
		/// <summary>
		/// The print layout puts west at (0, northHeight), north at (westWidth, 0), main at
		/// (westWidth, northHeight), south below main and east right of main. Each DrawPrint
		/// translates to its corner, clips to its strip, draws, then sets the clip to the
		/// PaintEventArgs rectangle and undoes its translation, so the next one starts from the
		/// same origin.
		/// </summary>
		protected void OnNorthDrawPrint(object sender, PaintEventArgs e)
		{
			Rectangle g = e.ClipRectangle;

			e.Graphics.TranslateTransform(mWestPanel.Size.Width, 0);

			e.Graphics.SetClip(mNorthPanel.DisplayRectangle);

			for (int i = 0; i < mNorthObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mNorthObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mNorthObjectList[i]).Draw(e.Graphics);
				}
			}
			e.Graphics.SetClip(g);

			e.Graphics.TranslateTransform(-mWestPanel.Size.Width, 0);

		}

		/// <summary>
		/// With ordering on, it makes one pass per rank from 0 upward and draws only the object
		/// holding that rank, so higher ranks paint over lower ones. For example, ranks [2,0,1]
		/// paint object 1, then object 2, then object 0.
		/// </summary>
		private void OnWestDraw(object sender, PaintEventArgs e)
		{
			if(orderingDraw)
			{
				for(int i = 0; i < mWestDrawOrder.Count; i++)
				{
					for(int j = 0; j < mWestObjectList.Count; j++)
					{
						if ((((LVGraphicDrawable)mWestObjectList[j]).DoDraw) &&
							((int)mWestDrawOrder[j] == i))
							{
								((LVGraphicDrawable)mWestObjectList[j]).Draw(e.Graphics);
							}
					}
				}
				
			} else {
				for (int i = 0; i < mWestObjectList.Count; i++)
				{
					if (((LVGraphicDrawable)mWestObjectList[i]).DoDraw)
					{
						((LVGraphicDrawable)mWestObjectList[i]).Draw(e.Graphics);
					}
				}
			}
		}
		/// <summary>
		/// Print output paints west objects in list order; orderingDraw is not consulted here.
		/// </summary>
		protected void OnWestDrawPrint(object sender, PaintEventArgs e)
		{
			Rectangle g = e.ClipRectangle;

			e.Graphics.TranslateTransform(0, mNorthPanel.Size.Height);

			e.Graphics.SetClip(mWestPanel.DisplayRectangle);
			for (int i = 0; i < mWestObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mWestObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mWestObjectList[i]).Draw(e.Graphics);
				}
			}
			e.Graphics.SetClip(g);
			e.Graphics.TranslateTransform(0, -mNorthPanel.Size.Height);

		}

		/// <summary>
		/// Paints south drawables in list order, skipping those whose DoDraw is false.
		/// </summary>
		private void OnSouthDraw(object sender, PaintEventArgs e)
		{
			for (int i = 0; i < mSouthObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mSouthObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mSouthObjectList[i]).Draw(e.Graphics);
				}
			}
		}
		/// <summary>
		/// For example, a west strip 40 wide, a north strip 24 high and a main strip 594 high put
		/// the south strip's origin at (40, 618).
		/// </summary>
		protected void OnSouthDrawPrint(object sender, PaintEventArgs e)
		{
			Rectangle g = e.ClipRectangle;


			e.Graphics.TranslateTransform(mWestPanel.Size.Width, mNorthPanel.Size.Height + mMainPanel.Size.Height);
			e.Graphics.SetClip(mSouthPanel.DisplayRectangle);
			for (int i = 0; i < mSouthObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mSouthObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mSouthObjectList[i]).Draw(e.Graphics);
				}
			}
			e.Graphics.SetClip(g);
			e.Graphics.TranslateTransform(-mWestPanel.Size.Width, -(mNorthPanel.Size.Height + mMainPanel.Size.Height));

		}

		/// <summary>
		/// Paints east drawables in list order, skipping those whose DoDraw is false.
		/// </summary>
		private void OnEastDraw(object sender, PaintEventArgs e)
		{
			for (int i = 0; i < mEastObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mEastObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mEastObjectList[i]).Draw(e.Graphics);
				}
			}
		}
		/// <summary>
		/// The east strip is placed right of the printed main strip, so it moves whenever the main
		/// width is scaled.
		/// </summary>
		protected void OnEastDrawPrint(object sender, PaintEventArgs e)
		{
			Rectangle g = e.ClipRectangle;

			e.Graphics.TranslateTransform(mWestPanel.Size.Width + mMainPanel.Size.Width, mNorthPanel.Size.Height);
			e.Graphics.SetClip(mEastPanel.DisplayRectangle);
			for (int i = 0; i < mEastObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mEastObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mEastObjectList[i]).Draw(e.Graphics);
				}
			}
			e.Graphics.SetClip(g); ;
			e.Graphics.TranslateTransform(-(mWestPanel.Size.Width + mMainPanel.Size.Width), -mNorthPanel.Size.Height);

		}

		/// <summary>
		/// When the redraw flag is found set after a drawable has drawn, the flag is cleared, the
		/// strip is cleared to its back color and i = -1 restarts the loop at the first object.
		/// This happens once per setting of the flag. The window lock taken while widening is
		/// lifted after the strip has painted.
		/// </summary>
		protected virtual void OnMainDraw(object sender, PaintEventArgs e)
		{
			for (int i = 0; i < mMainObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mMainObjectList[i]).DoDraw)
				{
					((LVGraphicDrawable)mMainObjectList[i]).Draw(e.Graphics);

					if (bMainPanelNeedRedraw)
					{
						bMainPanelNeedRedraw = false;
						e.Graphics.Clear(mMainPanel.BackColor);
						i = -1;
					}
				}
			}
			LockWindowUpdate(IntPtr.Zero);
		}
		/// <summary>
		/// Each drawable is drawn into its own bitmap the size of the strip's client area, then
		/// copied at the strip origin. A new Bitmap starts transparent, so the layers stack.
		/// </summary>
		protected void OnMainDrawPrint(object sender, PaintEventArgs e)
		{
			Rectangle clipRect = e.ClipRectangle;
			clipRect.Height = clipRect.Height;

			e.Graphics.TranslateTransform(mWestPanel.Size.Width, mNorthPanel.Size.Height);
			e.Graphics.SetClip(mMainPanel.DisplayRectangle);
			for (int i = 0; i < mMainObjectList.Count; i++)
			{
				if (((LVGraphicDrawable)mMainObjectList[i]).DoDraw)
				{
					System.Drawing.Bitmap tempBitmap = new Bitmap(clipRect.Width, clipRect.Height);
					System.Drawing.Graphics tempGraph = System.Drawing.Graphics.FromImage(tempBitmap);
					((LVGraphicDrawable)mMainObjectList[i]).Draw(tempGraph);

					RectangleF dest = new RectangleF(0, 0, tempBitmap.Width, tempBitmap.Height);
					e.Graphics.DrawImage(tempBitmap, dest);

					if (bMainPanelNeedRedraw)
					{
						bMainPanelNeedRedraw = false;
						e.Graphics.Clear(mMainPanel.BackColor);
						i = -1;
					}
				}
			}
			LockWindowUpdate(IntPtr.Zero);
			e.Graphics.SetClip(clipRect);
			e.Graphics.TranslateTransform(-mWestPanel.Size.Width, -mNorthPanel.Size.Height);

		}

		#endregion




		//Panel New size Event handlers (resize)

		private void OnNorthResize(object sender, EventArgs e)
		{
			// North drawables get the full strip size minus one. Their visible window starts at
			// the scroll offset and spans the view. For example, a 500-pixel strip at X = -150 in
			// a 200x24 view gives location (150,0) and size (199,23).
			for (int i = 0; i < mNorthObjectList.Count; i++)
			{
				((LVGraphicDrawable)mNorthObjectList[i]).WindowSize = new Size(mNorthPanel.Size.Width - 1, mNorthPanel.Size.Height - 1);
				((LVGraphicDrawable)mNorthObjectList[i]).VisibleWindowLocation = new Point(-1 * mNorthPanel.Location.X, 0);
				((LVGraphicDrawable)mNorthObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mNorthPanel.Size.Height - 1);
			}
		}
		private void OnSouthResize(object sender, EventArgs e)
		{
			// South drawables get the same full-size and visible-window update as north drawables,
			// taken from the south strip.
			for (int i = 0; i < mSouthObjectList.Count; i++)
			{
				((LVGraphicDrawable)mSouthObjectList[i]).WindowSize = new Size(mSouthPanel.Size.Width - 1, mSouthPanel.Size.Height - 1);
				((LVGraphicDrawable)mSouthObjectList[i]).VisibleWindowLocation = new Point(-1 * mSouthPanel.Location.X, 0);
				((LVGraphicDrawable)mSouthObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mSouthPanel.Size.Height - 1);
			}
		}
		private void OnWestResize(object sender, EventArgs e)
		{
			// West drawables never scroll, so their visible window is the whole strip, at (0,0)
			// without the one-pixel reduction.
			for (int i = 0; i < mWestObjectList.Count; i++)
			{
				((LVGraphicDrawable)mWestObjectList[i]).WindowSize = new Size(mWestPanel.Size.Width - 1, mWestPanel.Size.Height - 1);
				((LVGraphicDrawable)mWestObjectList[i]).VisibleWindowLocation = new Point(0, 0);
				((LVGraphicDrawable)mWestObjectList[i]).VisibleWindowSize = new Size(mWestPanel.Size.Width, mWestPanel.Size.Height);
			}
		}
		private void OnEastResize(object sender, EventArgs e)
		{
			// East drawables are fixed like west ones, so their visible window is the whole strip.
			for (int i = 0; i < mEastObjectList.Count; i++)
			{
				((LVGraphicDrawable)mEastObjectList[i]).WindowSize = new Size(mEastPanel.Size.Width - 1, mEastPanel.Size.Height - 1);
				((LVGraphicDrawable)mEastObjectList[i]).VisibleWindowLocation = new Point(0, 0);
				((LVGraphicDrawable)mEastObjectList[i]).VisibleWindowSize = new Size(mEastPanel.Size.Width, mEastPanel.Size.Height);
			}
		}
		private void OnMainResize(object sender, EventArgs e)
		{
			// Main drawables see the full content width and only the part inside the view, which
			// they can use to decide what to draw.
			for (int i = 0; i < mMainObjectList.Count; ++i)
			{
				((LVGraphicDrawable)mMainObjectList[i]).WindowSize = new Size(mMainPanel.Size.Width - 1, mMainPanel.Size.Height - 1);
				((LVGraphicDrawable)mMainObjectList[i]).VisibleWindowLocation = new Point(-1 * mMainPanel.Location.X, 0);
				((LVGraphicDrawable)mMainObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mMainPanel.Size.Height - 1);
			}
		}

		/// <summary>
		/// Performs all five resize updates in one call. Scrolling and layout change strip
		/// locations without raising SizeChanged, so callers run this afterwards.
		/// </summary>
		protected void ReAllocateSizes()
		{
			if (mNorthObjectList != null)
			{
				for (int i = 0; i < mNorthObjectList.Count; i++)
				{
					((LVGraphicDrawable)mNorthObjectList[i]).WindowSize = new Size(mNorthPanel.Size.Width - 1, mNorthPanel.Size.Height - 1);
					((LVGraphicDrawable)mNorthObjectList[i]).VisibleWindowLocation = new Point(-1 * mNorthPanel.Location.X, 0);
					((LVGraphicDrawable)mNorthObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mNorthPanel.Size.Height - 1);
				}
			}

			if (mMainObjectList != null)
			{
				for (int i = 0; i < mMainObjectList.Count; ++i)
				{
					((LVGraphicDrawable)mMainObjectList[i]).WindowSize = new Size(mMainPanel.Size.Width - 1, mMainPanel.Size.Height - 1);
					((LVGraphicDrawable)mMainObjectList[i]).VisibleWindowLocation = new Point(-1 * mMainPanel.Location.X, 0);
					((LVGraphicDrawable)mMainObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mMainPanel.Size.Height - 1);
				}
			}

			if (mSouthObjectList != null)
			{
				for (int i = 0; i < mSouthObjectList.Count; i++)
				{
					((LVGraphicDrawable)mSouthObjectList[i]).WindowSize = new Size(mSouthPanel.Size.Width - 1, mSouthPanel.Size.Height - 1);
					((LVGraphicDrawable)mSouthObjectList[i]).VisibleWindowLocation = new Point(-1 * mSouthPanel.Location.X, 0);
					((LVGraphicDrawable)mSouthObjectList[i]).VisibleWindowSize = new Size(mScrollPanel.Size.Width - 1, mSouthPanel.Size.Height - 1);
				}
			}

			if (mWestObjectList != null)
			{
				for (int i = 0; i < mWestObjectList.Count; i++)
				{
					((LVGraphicDrawable)mWestObjectList[i]).WindowSize = new Size(mWestPanel.Size.Width - 1, mWestPanel.Size.Height - 1);
					((LVGraphicDrawable)mWestObjectList[i]).VisibleWindowLocation = new Point(0, 0);
					((LVGraphicDrawable)mWestObjectList[i]).VisibleWindowSize = new Size(mWestPanel.Size.Width, mWestPanel.Size.Height);
				}
			}

			if (mEastObjectList != null)
			{
				for (int i = 0; i < mEastObjectList.Count; i++)
				{
					((LVGraphicDrawable)mEastObjectList[i]).WindowSize = new Size(mEastPanel.Size.Width - 1, mEastPanel.Size.Height - 1);
					((LVGraphicDrawable)mEastObjectList[i]).VisibleWindowLocation = new Point(0, 0);
					((LVGraphicDrawable)mEastObjectList[i]).VisibleWindowSize = new Size(mEastPanel.Size.Width, mEastPanel.Size.Height);
				}
			}
		}


		//------Mouse Panel event handlers


		// Center Panel


		private void OnCenterMouseDown(object sender, MouseEventArgs e)
		{
			// A new list is built on each press. e.X is relative to mMainPanel, which starts at
			// the negative scroll offset, so it is a content coordinate. For example, with X =
			// -150, a press 10 pixels into the view gives e.X = 160.
			ArrayList objectList = new ArrayList();
			if (CenterPanelClick != null)
				CenterPanelClick.Invoke(sender, e);
			if (CenterPanelObjMouseDown != null && e.Button == MouseButtons.Left)
			{
				for (int i = 0; i < mMainObjectList.Count; ++i)
				{
					if (mMainObjectList[i] is LVGraphicDrawable)
						objectList.Add(mMainObjectList[i]);
				}

				if (objectList.Count > 0)
				{
					CenterPanelObjMouseDown.Invoke(sender, e.X, e.Y, (LVGraphicDrawable[])objectList.ToArray(typeof(LVGraphicDrawable)));
				}
			}
		}



		// Left panel

		private void OnLeftMouseDown(object sender, MouseEventArgs e)
		{
			// A new list is built on each press.
			ArrayList objectList = new ArrayList();

			if (LeftPanelClick != null)
				LeftPanelClick.Invoke(sender, e);

			if (LeftPanelObjMouseDown != null && e.Button == MouseButtons.Left)
			{
				// Side and bottom presses pass the drawables of the pressed strip, with
				// coordinates relative to it.
				for (int i = 0; i < mWestObjectList.Count; ++i)
				{
					if (mWestObjectList[i] is LVGraphicDrawable)
						objectList.Add(mWestObjectList[i]);
				}

				if (objectList.Count > 0)
				{
					LeftPanelObjMouseDown.Invoke(sender, e.X, e.Y, (LVGraphicDrawable[])objectList.ToArray(typeof(LVGraphicDrawable)));
				}
			}
		}

		// Right panel


		private void OnRightMouseDown(object sender, MouseEventArgs e)
		{
			ArrayList objectList = new ArrayList();
			if (RightPanelClick != null)
				RightPanelClick.Invoke(sender, e);

			if (RightPanelObjMouseDown != null && e.Button == MouseButtons.Left)
			{
				for (int i = 0; i < mEastObjectList.Count; ++i)
				{
					if (mEastObjectList[i] is LVGraphicDrawable)
						objectList.Add(mEastObjectList[i]);
				}

				if (objectList.Count > 0)
				{
					RightPanelObjMouseDown.Invoke(sender, e.X, e.Y, (LVGraphicDrawable[])objectList.ToArray(typeof(LVGraphicDrawable)));
				}
			}
		}


		// Top Panel

		private void OnTopMouseDown(object sender, MouseEventArgs e)
		{
			// Forwards the press only; the north strip passes no objects.
			if (TopPanelClick != null)
				TopPanelClick.Invoke(sender, e);
		}


		// Bottom panel

		private void OnBottomMouseDown(object sender, MouseEventArgs e)
		{
			ArrayList objectList = new ArrayList();

			if (BottomPanelClick != null)
				BottomPanelClick.Invoke(sender, e);

			if (BottomPanelObjMouseDown != null && e.Button == MouseButtons.Left)
			{
				for (int i = 0; i < mSouthObjectList.Count; ++i)
				{
					if (mSouthObjectList[i] is LVGraphicDrawable)
						objectList.Add(mSouthObjectList[i]);
				}

				if (objectList.Count > 0)
				{
					BottomPanelObjMouseDown.Invoke(sender, e.X, e.Y, (LVGraphicDrawable[])objectList.ToArray(typeof(LVGraphicDrawable)));
				}
			}
		}




		/// <summary>
		/// The drag events pass strip-relative coordinates and leave it to subscribers to move the
		/// objects.
		/// </summary>
		private void OnCenterMouseMove(object sender, MouseEventArgs e)
		{
			if (CenterPanelObjMove != null && e.Button == MouseButtons.Left)
				CenterPanelObjMove.Invoke(sender, e.X, e.Y);
		}
		private void OnBottomMouseMove(object sender, MouseEventArgs e)
		{
			if (BottomPanelObjMove != null && e.Button == MouseButtons.Left)
				BottomPanelObjMove.Invoke(sender, e.X, e.Y);
		}
		private void OnRightMouseMove(object sender, MouseEventArgs e)
		{
			if (RightPanelObjMove != null && e.Button == MouseButtons.Left)
				RightPanelObjMove.Invoke(sender, e.X, e.Y);
		}
		private void OnLeftMouseMove(object sender, MouseEventArgs e)
		{
			if (LeftPanelObjMove != null && e.Button == MouseButtons.Left)
				LeftPanelObjMove.Invoke(sender, e.X, e.Y);
		}

		/// <summary>
		/// Raised for a left release on the main strip.
		/// </summary>
		private void OnCenterMouseUp(object sender, MouseEventArgs e)
		{
			if (CenterPanelObjMouseUp != null && e.Button == MouseButtons.Left)
				CenterPanelObjMouseUp.Invoke();
		}
		private void OnBottomMouseUp(object sender, MouseEventArgs e)
		{
			if (BottomPanelObjMouseUp != null && e.Button == MouseButtons.Left)
				BottomPanelObjMouseUp.Invoke();
		}
		private void OnRightMouseUp(object sender, MouseEventArgs e)
		{
			if (RightPanelObjMouseUp != null && e.Button == MouseButtons.Left)
				RightPanelObjMouseUp.Invoke();
		}
		private void OnLeftMouseUp(object sender, MouseEventArgs e)
		{
			if (LeftPanelObjMouseUp != null && e.Button == MouseButtons.Left)
				LeftPanelObjMouseUp.Invoke();
		}

		#endregion

		#region ITranslatable Implementation
		/// <summary>
		/// Required by ITranslatable; it does nothing for this control.
		/// </summary>
		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{

		}
		#endregion

		//-----------End Mouse Panel Event Handler section-----------------


		private void Panel_OutOfBoundPoint(object sender, EventArgs e)
		{
			// Widens the horizontal axes when a plotted point falls beyond one of their ends, then
			// resizes the scrolling strips to match. This only runs while ScrollablePanel is true,
			// because the handler is subscribed only in that state.
			float realData = 0;
			int newPanelWidth = 0;
			float newMaxValue = 0;
			bool panelAtEnd = false;
			int newNumberOfDiv = 0;

			// Checked again here even though the handler is subscribed only while ScrollablePanel
			// is true.
			if (mScrollablePanel)
			{
				// Only horizontal overflow is handled. For any other orientation nothing is
				// resized, but ScrollChanged is still raised.
				if (((OutOfBoundAxisEventArgs)e).Orientation == OutOfBoundOrientation.Width)
				{
					// Taken before widening, so a view showing the right end can be kept there
					// afterwards.
					if (GetScrollPosition() > 99)
						panelAtEnd = true;


					// A point at or beyond Bound extends the maximum; any point below Bound takes
					// the second branch and extends the minimum.
					if (((OutOfBoundAxisEventArgs)e).Point >= ((OutOfBoundAxisEventArgs)e).Bound) //extend right //have to add scroll when Len remains the same
					{						
						// Drawing of the main strip stays locked until OnMainDraw finishes. The
						// flag makes that paint clear the strip and start over at the new scale.
						LockWindowUpdate(mMainPanel.Handle);
						bMainPanelNeedRedraw = true;
						for (int i = 0; i < mNorthObjectList.Count; ++i)
						{
							if (mNorthObjectList[i] is LVGraphicAxis)
							{
								// The 0.1 margin keeps the point strictly inside the new range,
								// and Max grows in whole Spacing steps. For example, Max 10,
								// Spacing 2 and a point at 13.5 give realData 13.6, Max 14, a
								// width of 199 * 14 = 2786 with ScalePanel 1, and 7 divisions.
								realData = ((LVGraphicAxis)mNorthObjectList[i]).GetAxisDataFromImgData(((OutOfBoundAxisEventArgs)e).Point) + 0.1F;

								newMaxValue = ((LVGraphicAxis)mNorthObjectList[i]).Max;
								while (newMaxValue <= realData)
								{
									newMaxValue += ((LVGraphicAxis)mNorthObjectList[i]).Spacing;
								}

								((LVGraphicAxis)mNorthObjectList[i]).Max = newMaxValue;
								newPanelWidth = (int)(((LVGraphicAxis)mNorthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mNorthObjectList[i]).Max - ((LVGraphicAxis)mNorthObjectList[i]).Min)) / this.ScalePanel;

								newNumberOfDiv = (int)Math.Round((((LVGraphicAxis)mNorthObjectList[i]).Max - ((LVGraphicAxis)mNorthObjectList[i]).Min) / ((LVGraphicAxis)mNorthObjectList[i]).Spacing);
							}
						}

						// South axes overwrite the width and division count computed for north
						// axes, so the last axis processed decides.
						for (int i = 0; i < mSouthObjectList.Count; ++i)
						{
							if (mSouthObjectList[i] is LVGraphicAxis)
							{
								realData = ((LVGraphicAxis)mSouthObjectList[i]).GetAxisDataFromImgData(((OutOfBoundAxisEventArgs)e).Point) + 0.1F;

								newMaxValue = ((LVGraphicAxis)mSouthObjectList[i]).Max;
								while (newMaxValue <= realData)
								{
									newMaxValue += ((LVGraphicAxis)mSouthObjectList[i]).Spacing;
								}

								((LVGraphicAxis)mSouthObjectList[i]).Max = newMaxValue;
								newPanelWidth = (int)(((LVGraphicAxis)mSouthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mSouthObjectList[i]).Max - ((LVGraphicAxis)mSouthObjectList[i]).Min)) / this.ScalePanel;

								newNumberOfDiv = (int)Math.Round((((LVGraphicAxis)mSouthObjectList[i]).Max - ((LVGraphicAxis)mSouthObjectList[i]).Min) / ((LVGraphicAxis)mSouthObjectList[i]).Spacing);
							}
						}

						// Linear grids and LVGraphicOrLogGrid take the new division count;
						// LVGraphicAbLogGrid is left unchanged.
						for (int i = 0; i < mMainObjectList.Count; ++i)
						{
							if (mMainObjectList[i] is LVGraphicGrid)
							{
								((LVGraphicGrid)mMainObjectList[i]).VerticalDivisionNb = newNumberOfDiv;
							}
							else if (mMainObjectList[i] is LVGraphicAbLogGrid)
							{
							}
							else if (mMainObjectList[i] is LVGraphicOrLogGrid)
							{
								((LVGraphicOrLogGrid)mMainObjectList[i]).VerticalDivisionNb = newNumberOfDiv;
							}
						}

						// With no axis in the north or south lists the width stays 0 and nothing
						// is resized. Resizing raises the strips' SizeChanged handlers, which
						// update their drawables.
						if (newPanelWidth != 0)
						{
							this.mMainPanel.Size = new Size(newPanelWidth - 0, mMainPanel.Size.Height);
							this.mNorthPanel.Size = new Size(newPanelWidth - 0, mNorthPanel.Size.Height);
							this.mSouthPanel.Size = new Size(newPanelWidth - 0, mSouthPanel.Size.Height);
						}
					}
					else if (((OutOfBoundAxisEventArgs)e).Point <= ((OutOfBoundAxisEventArgs)e).Bound)
					{
						LockWindowUpdate(mMainPanel.Handle);
						bMainPanelNeedRedraw = true;
						for (int i = 0; i < mNorthObjectList.Count; ++i)
						{
							if (mNorthObjectList[i] is LVGraphicAxis)
							{
								// Mirror of the right-hand case: Min moves down in whole Spacing
								// steps, and newMaxValue holds the new Min here. For example, Min
								// 0, Spacing 2 and a value of -3 give realData -3.1 and Min -4.
								realData = ((LVGraphicAxis)mNorthObjectList[i]).GetAxisDataFromImgData(((OutOfBoundAxisEventArgs)e).Point) - 0.1F;

								newMaxValue = ((LVGraphicAxis)mNorthObjectList[i]).Min;
								while (newMaxValue >= realData)
								{
									newMaxValue -= ((LVGraphicAxis)mNorthObjectList[i]).Spacing;
								}

								((LVGraphicAxis)mNorthObjectList[i]).Min = newMaxValue;
								newPanelWidth = (int)(((LVGraphicAxis)mNorthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mNorthObjectList[i]).Max - ((LVGraphicAxis)mNorthObjectList[i]).Min)) / this.ScalePanel;

								newNumberOfDiv = (int)Math.Round((((LVGraphicAxis)mNorthObjectList[i]).Max - ((LVGraphicAxis)mNorthObjectList[i]).Min) / ((LVGraphicAxis)mNorthObjectList[i]).Spacing);
							}
						}

						for (int i = 0; i < mSouthObjectList.Count; ++i)
						{
							if (mSouthObjectList[i] is LVGraphicAxis)
							{
								realData = ((LVGraphicAxis)mSouthObjectList[i]).GetAxisDataFromImgData(((OutOfBoundAxisEventArgs)e).Point) - 0.1F;

								newMaxValue = ((LVGraphicAxis)mSouthObjectList[i]).Min;
								while (newMaxValue >= realData)
								{
									newMaxValue -= ((LVGraphicAxis)mSouthObjectList[i]).Spacing;
								}

								((LVGraphicAxis)mSouthObjectList[i]).Min = newMaxValue;
								newPanelWidth = (int)(((LVGraphicAxis)mSouthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mSouthObjectList[i]).Max - ((LVGraphicAxis)mSouthObjectList[i]).Min)) / this.ScalePanel;

								newNumberOfDiv = (int)Math.Round((((LVGraphicAxis)mSouthObjectList[i]).Max - ((LVGraphicAxis)mSouthObjectList[i]).Min) / ((LVGraphicAxis)mSouthObjectList[i]).Spacing);
							}
						}

						for (int i = 0; i < mMainObjectList.Count; ++i)
						{
							if (mMainObjectList[i] is LVGraphicGrid)
							{
								((LVGraphicGrid)mMainObjectList[i]).VerticalDivisionNb = newNumberOfDiv;
							}
							else if (mMainObjectList[i] is LVGraphicAbLogGrid)
							{
							}
							else if (mMainObjectList[i] is LVGraphicOrLogGrid)
							{
								((LVGraphicOrLogGrid)mMainObjectList[i]).VerticalDivisionNb = newNumberOfDiv;
							}
						}

						if (newPanelWidth != 0)
						{
							this.mMainPanel.Size = new Size(newPanelWidth - 0, mMainPanel.Size.Height);
							this.mNorthPanel.Size = new Size(newPanelWidth - 0, mNorthPanel.Size.Height);
							this.mSouthPanel.Size = new Size(newPanelWidth - 0, mSouthPanel.Size.Height);
						}
					}
				}

				// Keeps the right end in view if it was in view before widening.
				if (panelAtEnd)
					SetScrollPosition(100);

				if (ScrollChanged != null)
					ScrollChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Recomputes the scrolling width from the current axis ranges, for example after a resize
		/// or a ScalePanel change. It runs only while scrollable and with a nonzero size. For
		/// example, a 199-pixel view, Max - Min = 20 and ScalePanel 2 give 1990 pixels.
		/// </summary>
		public void ReFitPanel()
		{
			int newPanelWidth = 0;
			bool panelAtEnd = false;

			if (this.Width > 0 && this.Height > 0 && mScrollablePanel)
			{
				if (GetScrollPosition() > 99)
					panelAtEnd = true;

				for (int i = 0; i < mNorthObjectList.Count; ++i)
				{
					if (mNorthObjectList[i] is LVGraphicAxis)
						newPanelWidth = (int)(((LVGraphicAxis)mNorthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mNorthObjectList[i]).Max - ((LVGraphicAxis)mNorthObjectList[i]).Min)) / this.ScalePanel;
				}

				// With axes in both lists, the last south axis decides the width.
				for (int i = 0; i < mSouthObjectList.Count; ++i)
				{
					if (mSouthObjectList[i] is LVGraphicAxis)
						newPanelWidth = (int)(((LVGraphicAxis)mSouthObjectList[i]).VisibleWindowSize.Width * (((LVGraphicAxis)mSouthObjectList[i]).Max - ((LVGraphicAxis)mSouthObjectList[i]).Min)) / this.ScalePanel;
				}
				LockWindowUpdate(mMainPanel.Handle);
				if (newPanelWidth != 0)
				{
					this.mMainPanel.Size = new Size(newPanelWidth - 0, mMainPanel.Size.Height);
					this.mNorthPanel.Size = new Size(newPanelWidth - 0, mNorthPanel.Size.Height);
					this.mSouthPanel.Size = new Size(newPanelWidth - 0, mSouthPanel.Size.Height);
				}
				// Content exactly as wide as the view gives main width + 1 equal to the view
				// width. For example, 199 * 5 / 5 = 199 in a 200-pixel view resets the scroll to
				// the start.
				if ((mMainPanel.Size.Width + 1) == mScrollPanel.Size.Width)
					SetScrollPosition(0);
				else if (panelAtEnd)
					SetScrollPosition(100);

				if (ScrollChanged != null)
					ScrollChanged(this, new EventArgs());

				// The window lock is lifted only after the repaint, so the resize appears in one
				// step.
				Refresh();
				LockWindowUpdate(IntPtr.Zero);

			}
		}

		/// <summary>
		/// base.OnSizeChanged runs AdjustPanels through OnResize, which resets the scrolling strips
		/// to the view width; ReFitPanel then widens them again from the axis ranges.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			ReFitPanel();
		}

		#region DELEGATE ENTRIES
		/// <summary>
		/// Target of BeginInvoke in RefreshBaseThreadSafe.
		/// </summary>
		delegate void RefreshCallback();
		#endregion

	}
}
