using System;
using System.Drawing;
using System.Collections;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Histogram
	/// </summary>
	internal class LVGraphicHistogram : LVGraphicDrawable
	{
		/// <summary>
		/// Color of selected bar
		/// </summary>
		protected Pen mSelectedPen;

		/// <summary>
		/// Bar list
		/// </summary>
		protected ArrayList mBarList;

		/// <summary>
		/// Reference to the horizontal axis
		/// </summary>
		protected LVGraphicAxis mHorizontalAxis;

		/// <summary>
		/// Reference to the vertical axis
		/// </summary>
		protected LVGraphicAxis mVerticalAxis;

		/// <summary>
		/// Space between bars
		/// </summary>
		/// <remarks>The value is in pixel</remarks>
		protected int mBarSpacing;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVGraphicHistogram() : base()
		{
			mSelectedPen = new Pen(Color.Red, 1);
			mBarList = new ArrayList();
		}

		/// <summary>
		/// The finalizer disposes the selected pen, so that pen must not be handed to another
		/// owner.
		/// </summary>
		~LVGraphicHistogram()
		{
			mSelectedPen.Dispose();
		}

		/// <summary>
		/// Gets or sets the selected bar color
		/// </summary>
		public Color SelectedItemColor
		{
			get
			{
				lock(mSelectedPen)
				{
					return mSelectedPen.Color;
				}
			}
			set
			{
				lock(mSelectedPen)
				{
					mSelectedPen.Color = value;
				}
			}
		}

		/// <summary>
		/// Returns the bar at index i
		/// </summary>
		public LVHistogramBar GetBar(int aIndex) // i
		{
			// An out-of-range index returns null instead of throwing, unlike RemoveBar.
			if(aIndex >= 0 && aIndex < mBarList.Count)
			{
				return (LVHistogramBar)mBarList[aIndex];
			}
			return null;
		}

		/// <summary>
		/// Returns the number of bar
		/// </summary>
		public int GetBarQty()
		{
			if(mBarList != null)
			{
				return mBarList.Count;
			}
			return 0;
		}

		/// <summary>
		/// Clears all bars
		/// </summary>
		public void ClearBars()
		{
			if(mBarList != null)
			{
				mBarList.Clear();
			}
		}

		/// <summary>
		/// Adds a bar
		/// </summary>
		public int AddBar(LVHistogramBar aBar)
		{
			// Returns the new bar's index in the list; bars are not sorted, so drawing follows
			// insertion order.
			return mBarList.Add(aBar);
		}

		/// <summary>
		/// Removes a bar
		/// </summary>
		public void RemoveBar(int aIndex) // i
		{
			mBarList.RemoveAt(aIndex);
		}

		/// <summary>
		/// Gets or sets the horizontal axis
		/// </summary>
		public LVGraphicAxis HorizontalAxis
		{
			get
			{
				return mHorizontalAxis;
			}
			set
			{
				mHorizontalAxis = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical axis
		/// </summary>
		public LVGraphicAxis VerticalAxis
		{
			get
			{
				return mVerticalAxis;
			}
			set
			{
				mVerticalAxis = value;
			}
		}

		/// <summary>
		/// Gets or sets the bar spacing
		/// </summary>
		public int BarSpacing
		{
			get
			{
				return mBarSpacing;
			}
			set
			{
				mBarSpacing = value;
			}
		}

		/// <summary>
		/// Draws the histogram
		/// </summary>
		/// <param name="g">Graphic where the object will be drawn</param>
		public override void Draw(Graphics g)
		{
			// Parent will draw all children, at last
			base.Draw (g);
		}
	}
}
