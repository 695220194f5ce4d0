/*
 * Lays out a set of axis drawables one after another along a single direction and draws the frame
 * and separators around them. Setting WindowSize splits the height (North, South) or the width
 * (West, East) among the axes whose DoDraw is set. It places those axes at running offsets,
 * records the offsets in mLineSpace, and gives each non-axis child the full size. Draw uses
 * mLineSpace for its separator lines, so it shows the layout from the last SetAxisWindowSize call;
 * AddAxis itself does not run the layout.
 */
using System;
using System.Collections;
using System.Drawing;

namespace  RaltaLia.Windows.Forms
{
	internal class LVGraphicMultiAxis: LVGraphicDrawable
	{
		protected Orientation mAxisOrientation;
		/// <summary>
		/// Boxed int offsets of the separators between visible axes, in layout order; the first
		/// axis offset, which is 0, is removed after layout.
		/// </summary>
		protected ArrayList mLineSpace;

		public LVGraphicMultiAxis():base()
		{
			mLineSpace = new ArrayList();
		}

		/// <summary>
		/// Sets or Gets the orientation of AxisControl object.
		/// </summary>
		/// <remarks>
		/// The orientation should be set before any adding function, as
		/// the orientation is affected to all newly added axis.		
		/// </remarks>
		public Orientation AxisOrientation
		{
			get
			{
				return mAxisOrientation;
			}
			set
			{
				// The value is only stored: axes already added keep their orientation, and no
				// layout runs until WindowSize is set or SetAxisWindowSize is called.
				mAxisOrientation = value;
			
			}
		}

		/// <summary>
		/// Add an axis to the axis list.
		/// </summary>
		/// <param name="aAxis">The axis to be added.</param>
		public void AddAxis(LVGraphicAxis aAxis)
		{
			// Every added axis gets an empty text and the header flag; the header flag is one of
			// the conditions Draw checks when choosing the axis for the West band.
			aAxis.Text = "";
			aAxis.UseHeader = true;
			aAxis.Orientation = mAxisOrientation;
			Objects.Add(aAxis);
		}


		/// <summary>
		/// Sets or Gets the window size of the control
		/// </summary>
		/// <remarks>
		/// The WindowSize property defines the control area on which
		/// the drawing is done.
		/// </remarks>
		public override Size WindowSize
		{
			get { return mWindowSize; }
			set
			{
				mWindowSize = value;
				// Axes are sized first by the split; the loop then hands the full size only to the
				// other children, so the split is not overwritten.
				SetAxisWindowSize();
				for (int i=0; i <mObjectsList.Count; i++)
				{
					if (!(mObjectsList[i] is LVGraphicAxis))
					{
						((LVGraphicDrawable) mObjectsList[i]).WindowSize = value;
					}
				}
			}
		}

		public void SetAxisWindowSize()
		{
			int mDisplayCount = 0, mCurrentSize=0, mSizeRemainder=0;
			int mCurrentOffset =0;
			//Count Axis to be set
			for (int i =0; i < mObjectsList.Count; i++)
			{
				// Only axes with DoDraw take part; hidden axes keep whatever location and size
				// they had.
				if (mObjectsList[i] is LVGraphicAxis && ((LVGraphicAxis) mObjectsList[i]).DoDraw)
				{
					mDisplayCount++;
				}
			}

			//Calculate And Set Axis to be set
			if (mDisplayCount > 0)
			{
				switch (mAxisOrientation)
				{
					case (Orientation.North):
						// The equal share is in whole pixels, and the remainder is the leftover.
						// Example: height 100 with 3 visible axes gives size 33 and remainder 1.
						mCurrentSize = (int) Math.Floor((double)(mWindowSize.Height / mDisplayCount));
						mSizeRemainder = mWindowSize.Height - mCurrentSize * mDisplayCount;
						break;
					case (Orientation.South):
						mCurrentSize = (int) Math.Floor((double)(mWindowSize.Height / mDisplayCount));
						mSizeRemainder = mWindowSize.Height - mCurrentSize * mDisplayCount;
						break;
					case (Orientation.West):
						mCurrentSize = (int) Math.Floor((double)(mWindowSize.Width / mDisplayCount));
						mSizeRemainder = mWindowSize.Width - mCurrentSize * mDisplayCount;
						break;
					case (Orientation.East):
						mCurrentSize = (int) Math.Floor((double)(mWindowSize.Width / mDisplayCount));
						mSizeRemainder = mWindowSize.Width - mCurrentSize * mDisplayCount;
						break;
				}
			}
			else
			{
				// With no visible axis the placing loop below sets nothing, so these values go
				// unused.
				mCurrentSize = 1;
				mSizeRemainder = 0;
			}

			// Offsets are rebuilt on each layout, so separators from an earlier size do not
			// remain.
			mLineSpace.Clear();
			// Set Each axis to window size
			for (int i=0; i <mObjectsList.Count; i++)
			{
				if (mObjectsList[i] is LVGraphicAxis && ((LVGraphicAxis) mObjectsList[i]).DoDraw)
				{
					switch (mAxisOrientation)
					{
						case (Orientation.North):
							((LVGraphicAxis)mObjectsList[i]).Location = new Point(0, mCurrentOffset);
							mLineSpace.Add(mCurrentOffset);
							// Leftover pixels go one each to the first axes, so the sizes add up
							// to the full height. Continuing the example, the heights are 34, 33
							// and 33 at offsets 0, 34 and 67.
							if (mSizeRemainder > 0)
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mWindowSize.Width, mCurrentSize + 1);
								mCurrentOffset +=  mCurrentSize + 1;
								mSizeRemainder--;
							}
							else
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mWindowSize.Width, mCurrentSize);
								mCurrentOffset +=  mCurrentSize ;
							}
							break;
						case (Orientation.South):
							mLineSpace.Add(mCurrentOffset);
							((LVGraphicAxis)mObjectsList[i]).Location = new Point(0, mCurrentOffset);
							if (mSizeRemainder > 0)
							{								
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mWindowSize.Width, mCurrentSize + 1);
								mCurrentOffset +=  mCurrentSize + 1;
								mSizeRemainder--;
							}
							else
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mWindowSize.Width, mCurrentSize);
								mCurrentOffset +=  mCurrentSize ;
							}
							break;
						case (Orientation.West):
							// West and East follow the same rule along the width, with the offsets
							// used as X positions.
							mLineSpace.Add(mCurrentOffset);
							((LVGraphicAxis)mObjectsList[i]).Location = new Point(mCurrentOffset, 0);
							if (mSizeRemainder > 0)
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mCurrentSize + 1, mWindowSize.Height );
								mCurrentOffset +=  mCurrentSize + 1;
								mSizeRemainder--;
							}
							else
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mCurrentSize , mWindowSize.Height);
								mCurrentOffset +=  mCurrentSize ;
							}
							break;
						case (Orientation.East):
							mLineSpace.Add(mCurrentOffset);
							((LVGraphicAxis)mObjectsList[i]).Location = new Point(mCurrentOffset, 0);
							if (mSizeRemainder > 0)
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mCurrentSize + 1, mWindowSize.Height );
								mCurrentOffset +=  mCurrentSize + 1;
								mSizeRemainder--;
							}
							else
							{
								((LVGraphicDrawable)mObjectsList[i]).WindowSize = 
									new Size(mCurrentSize , mWindowSize.Height);
								mCurrentOffset +=  mCurrentSize ;
							}
							break;
					}
				}
			}

			// The first offset lies on the frame edge, so dropping it leaves only the inner
			// separators; in the example, 34 and 67 remain.
			if (mLineSpace.Count >0)
				mLineSpace.RemoveAt(0);
		}

		public override void Draw(Graphics g)
		{
			float SubSpace, Coef;
			
			// The frame sides depend on orientation: North leaves the bottom open, South the top,
			// West the right and East the left. The separators are drawn after the frame.
			switch (mAxisOrientation)
			{
				case (Orientation.North):
					lock (mPen)
					{
						g.DrawLine(mPen, 0, 0, WindowSize.Width, 0);
						g.DrawLine(mPen, 0, 0, 0, WindowSize.Height);
						g.DrawLine(mPen, WindowSize.Width, 0, WindowSize.Width, WindowSize.Height);
					}
					break;
				case (Orientation.South):
					lock (mPen)
					{
						g.DrawLine(mPen, 0, WindowSize.Height, WindowSize.Width, WindowSize.Height);
						g.DrawLine(mPen, 0, 0, 0, WindowSize.Height);
						g.DrawLine(mPen, WindowSize.Width, 0, WindowSize.Width, WindowSize.Height);
					}
					break;
				case (Orientation.West):
					bool mDoSubSpace = false;
					LVGraphicAxis aHeaderAxis = null;
					for (int i = 0;i< Objects.Count; i++)
					{
						// The first visible linear axis with the header flag sets the band; the
						// search stops there.
						if (Objects[i] is LVGraphicLinAxis && ((LVGraphicAxis)Objects[i]).UseHeader && ((LVGraphicAxis)Objects[i]).DoDraw)
						{
							mDoSubSpace = true;
							aHeaderAxis = (LVGraphicAxis)Objects[i];
							break;
						}
					}
					
					if (mDoSubSpace)
					{
						// Scale steps come from the detected visible linear axis that uses a header.
						// Example: Max 100, Min 0, Spacing 10 gives 10 steps; with height 200 each
						// step is 20 px, and the filled band is 200 - 190 = 10 px, half a step.
						SubSpace = (aHeaderAxis.Max - aHeaderAxis.Min) / aHeaderAxis.Spacing;
						Coef =  WindowSize.Height / (Single) SubSpace;

						SolidBrush aBrush = new SolidBrush(Color.Silver);
						// The band is offset by the pen width from the top-left corner.
						g.FillRectangle(aBrush, new RectangleF(new PointF(0 + mPen.Width, 0 + mPen.Width), new SizeF(WindowSize.Width, WindowSize.Height -(int) (Coef*(SubSpace-0.5f)))));
						aBrush.Dispose();
					}

					lock (mPen)
					{
						g.DrawLine(mPen, 0, 0, WindowSize.Width, 0);
						g.DrawLine(mPen, 0, WindowSize.Height, WindowSize.Width, WindowSize.Height);
						g.DrawLine(mPen, 0, 0, 0, WindowSize.Height);
					}
					break;
				case (Orientation.East):
					lock (mPen)
					{
						g.DrawLine(mPen, 0, 0, WindowSize.Width, 0);
						g.DrawLine(mPen, 0, WindowSize.Height, WindowSize.Width, WindowSize.Height);
						g.DrawLine(mPen, WindowSize.Width, 0, WindowSize.Width, WindowSize.Height);
					}
					break;
			}

			// One separator per recorded offset: horizontal lines for North and South, vertical
			// lines for West and East.
			for (int i = 0; i < mLineSpace.Count; i++)
			{
				switch (mAxisOrientation)
				{
					case (Orientation.North):
						lock (mPen)
						{
							g.DrawLine(mPen, new Point(0, (int) mLineSpace[i]), new Point(WindowSize.Width, (int) mLineSpace[i]));
						}
						break;
					case (Orientation.South):
						lock (mPen)
						{
							g.DrawLine(mPen, new Point(0, (int) mLineSpace[i]), new Point(WindowSize.Width, (int) mLineSpace[i]));
						}
						break;
					case (Orientation.West):
						 lock (mPen)
						{
							g.DrawLine(mPen, new Point((int) mLineSpace[i], 0), new Point((int)mLineSpace[i], WindowSize.Height));
						}
						break;
					case (Orientation.East):
						lock (mPen)
						{
							g.DrawLine(mPen, new Point((int) mLineSpace[i], 0), new Point((int)mLineSpace[i], WindowSize.Height));
						}
						break;
				}
			}

			base.Draw (g);
		}
	}
}
