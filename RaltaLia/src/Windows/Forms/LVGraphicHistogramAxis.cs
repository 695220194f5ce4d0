/*
 * Draws a histogram-style axis along one edge of a window rectangle, and converts between pixel
 * positions and axis values. North/South map the Min–Max range linearly onto the window width, and
 * East/West map it onto the height, with the vertical mapping flipped so larger values sit higher.
 * Draw puts a tick at the start of each Spacing-wide bin plus a closing tick at the far end. Each
 * label is centered in its bin, and only every NumberSpacing/Spacing-th label is shown.
 */
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicHistogramAxis:LVGraphicAxis
	{
		/// <summary>
		/// Axis-unit distance between printed labels. Draw turns it into a tick stride by
		/// truncating division by mSpacing.
		/// </summary>
		protected float mNumberSpacing;
		/// <summary>
		/// Defaults give 110/10 = 11 bins from 0 to 110, a label on every tick and 4-pixel tick
		/// marks.
		/// </summary>
		public LVGraphicHistogramAxis()
		{
			mMin = 0;
			mMax = 110;
			mSpacing = 10;
			mNumberSpacing = 10;
			mLineLength = 4;
		}
		
		public float NumberSpacing
		{
			get
			{
				return mNumberSpacing;
			}
			set
			{
				mNumberSpacing = value;
			}
		}
		/// <summary>
		/// Linear pixel-to-value mapping, truncated by the int cast before being returned as float.
		/// Example: width 220, range 0–110, pixel 55 gives 110/220*55 = 27.5, returned as 27.
		/// </summary>
		public override float GetAxisDataFromImgData(int aImgData)
		{
			float mAxisData;
			
			if ((this.Orientation == Orientation.North)
				|| (this.Orientation == Orientation.South))
			{
				mAxisData = (int)(((float)(mMax - mMin) / (float)(this.WindowSize.Width)) * aImgData + (float)mMin);
			}
			else if ((this.Orientation == Orientation.East)
				|| (this.Orientation == Orientation.West))
			{
				// Vertical pixels are measured from the bottom: height 110, range 0–110, pixel 30
				// gives (110-30)*1 = 80. Any other orientation yields 0.
				mAxisData = (int)(((float)(mMax - mMin) / (float)(this.WindowSize.Height)) * (float)((float)this.WindowSize.Height - (float)aImgData) + (float)mMin);
			}
			else
			{
				mAxisData = 0;
			}
			return mAxisData;
		}
		/// <summary>
		/// Inverse of GetAxisDataFromImgData: North/South use the width and East/West use the
		/// height in both directions.
		/// </summary>
		public override int GetImgDataFromAxisData(float mAxisData)
		{
			float mRange;
			int mImgData;
			
			if ((this.Orientation == Orientation.North)
				|| (this.Orientation == Orientation.South))
			{
				mRange = (float)(mMax - mMin);
				// Example: width 220, range 0–110, value 27 gives 220/110*27 = 54.
				mImgData = (int)((float)(this.WindowSize.Width / mRange) * (float)(mAxisData - mMin));
			}
			else if ((this.Orientation == Orientation.East)
				|| (this.Orientation == Orientation.West))
			{
				mRange = (float)(mMax - mMin);
				// Subtracting from the height turns the value back into a top-based pixel: height
				// 110, range 0–110, value 80 gives 110-80 = 30.
				mImgData = this.WindowSize.Height - (int) ((float)(this.WindowSize.Height / mRange) * (float) (mAxisData - mMin));
			}
			else
			{
				mImgData = 0;
			}
			return mImgData;
		}
		public override int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck)
		{
			return GetImgDataFromAxisData(mAxisData);
		}
		public override void	Draw(Graphics g)
		{
			float mNumberOfLines;
			float mSpace;
			string mTempString;
			int mSpaceBetemNumbers;
						
			// The four branches differ only in which edge the ticks hang from and where the labels
			// go. Any other orientation draws nothing before base.Draw.
			switch (mOrientation)
			{
				case Orientation.North:
					// Bin count is kept as a float. With the defaults and a 220-pixel width this
					// gives 11 bins of mSpace = 20 pixels, while a range of 105 gives 10.5 bins.
					mNumberOfLines = (mMax - mMin) / mSpacing;
					mSpace = this.WindowSize.Width / mNumberOfLines;
					
					// Label stride in ticks, never below 1. Example: mNumberSpacing 30 with
					// mSpacing 10 gives 3, so labels appear at i = 0, 3, 6, 9. A value of 25
					// truncates to 2.
					if (mNumberSpacing < mSpacing)
					{
						mSpaceBetemNumbers = 1;
					}
					else
					{
						mSpaceBetemNumbers = (int)(mNumberSpacing / mSpacing);
					}
					
					// Ticks mark the start of each bin. The loop runs while i is below the float
					// count, so 10.5 bins still draw ticks 0 through 10.
					for (int i = 0; i<mNumberOfLines;i++)
					{
					 // Locking the shared pen serializes its use with other code that locks the
					 // same pen object.
					 lock(this.mPen)
					 {
						g.DrawLine(this.mPen, new System.Drawing.Point((int)(mSpace*i)+mLocation.X, this.WindowSize.Height + mLocation.Y), new System.Drawing.Point((int)(mSpace*i)+mLocation.X, this.WindowSize.Height - mLineLength + mLocation.Y));
					}
					// With the standard format off, the first label is the FirstNumberFormat text
					// itself. Every other label is i*mSpacing+mMin formatted with mFormat.
					if (!FirstNumberUsingStandardFormat && i == 0)
				   {
						mTempString = FirstNumberFormat;                        
                   }
					else
					{
						mTempString = (i * mSpacing + mMin).ToString(mFormat);                        
                    }
					System.Drawing.SizeF tempSize = g.MeasureString(mTempString,this.mFont);
					if (i % mSpaceBetemNumbers == 0)
					{
					 lock(this.mTextPen)
					 {
					    // Labels sit above the ticks, centered on the middle of bin i by adding
					    // mSpace/2 and subtracting half the measured text width.
					    g.DrawString(mTempString, this.mFont, this.mTextPen.Brush, mSpace*i +mLocation.X+mSpace/2- (int)(tempSize.Width/2), this.WindowSize.Height -(this.mLineLength + 2 + tempSize.Height) +mLocation.Y);
					}				
				}
				}
				 // Closing tick at the right edge, because the loop only covers bin starts.
				 lock(this.mPen){
					g.DrawLine(this.mPen, new System.Drawing.Point(this.WindowSize.Width + mLocation.X, this.WindowSize.Height + mLocation.Y), new System.Drawing.Point(this.WindowSize.Width + mLocation.X, this.WindowSize.Height - mLineLength + mLocation.Y));
				
				}
					break;
					
				// South mirrors North: ticks hang down from the top edge and labels go below them.
				case Orientation.South:
					mNumberOfLines = (mMax - mMin) / mSpacing;
					mSpace = this.WindowSize.Width / mNumberOfLines;
					
					if (mNumberSpacing < mSpacing)
					{
						mSpaceBetemNumbers = 1;
					}
					else
					{
						mSpaceBetemNumbers = (int)(mNumberSpacing / mSpacing);
					}
					
					for (int i = 0; i<mNumberOfLines;i++)
					{
					 lock(this.mPen)
					 {
						g.DrawLine(this.mPen, new System.Drawing.Point((int)(mSpace*i + mLocation.X), mLocation.Y), new System.Drawing.Point((int)(mSpace*i)+mLocation.X, mLineLength + mLocation.Y));
					}
					if (!FirstNumberUsingStandardFormat && i == 0)
				    {
						mTempString = FirstNumberFormat;
                    }
					else
					{
						mTempString = (i * mSpacing + mMin).ToString(mFormat);						
                    }
					System.Drawing.SizeF tempSize = g.MeasureString(mTempString,this.mFont);
					
					if (i % mSpaceBetemNumbers == 0)
					{
					 lock(this.mTextPen)
					 {
						float xPos = mSpace * i + mLocation.X + mSpace / 2 - (int)(tempSize.Width / 2);
						// A label that would start left of zero is pinned to x = 0 so the first
						// centered label keeps its left side.
						if (xPos < 0)
							xPos = -0;
						g.DrawString(mTempString, this.mFont, this.mTextPen.Brush, xPos, mLineLength + 2 + mLocation.Y);
				}
					}
				}
				
				 lock(this.mPen)
				 {
					g.DrawLine(this.mPen, new System.Drawing.Point(this.WindowSize.Width + mLocation.X, mLocation.Y), new System.Drawing.Point(this.WindowSize.Width + mLocation.X, mLineLength + mLocation.Y));
					
				
				}
					break;
					
				// West: ticks point left from the right edge and step upward from the bottom, with
				// the closing tick at the top edge.
				case Orientation.West:
					mNumberOfLines = (mMax - mMin) / mSpacing;
					mSpace = this.WindowSize.Height / mNumberOfLines;
					
					if (mNumberSpacing < mSpacing)
					{
						mSpaceBetemNumbers = 1;
					}
					else
					{
						mSpaceBetemNumbers = (int)(mNumberSpacing / mSpacing);
					}
					
					for (int i = 0; i<mNumberOfLines;i++)
					{
					 lock(this.mPen)
					 {
						g.DrawLine(this.mPen, new System.Drawing.Point(this.WindowSize.Width + mLocation.X, this.WindowSize.Height - (int)(mSpace*i) + mLocation.Y), new System.Drawing.Point(this.WindowSize.Width - mLineLength + mLocation.X, this.WindowSize.Height - (int)(mSpace*i) + mLocation.Y));
					}
					if (!FirstNumberUsingStandardFormat && i == 0)
				    {
						mTempString = FirstNumberFormat;
                    }
					else
					{
						mTempString = (i * mSpacing + mMin).ToString(mFormat);                        
                    }
					System.Drawing.SizeF tempSize = g.MeasureString(mTempString,this.mFont);
					if (i % mSpaceBetemNumbers == 0)
					{
					 lock(this.mTextPen)
					 {
						// Labels are right-aligned against the ticks and vertically centered half
						// a bin above each tick.
						g.DrawString(mTempString, this.mFont, this.mTextPen.Brush, this.WindowSize.Width - (mLineLength + tempSize.Width) +mLocation.X, this.WindowSize.Height -mSpace*i - tempSize.Height/2+mLocation.Y -mSpace/2);
					}
				}
				}
				
				 lock(this.mPen)
				 {
					g.DrawLine(this.mPen, new System.Drawing.Point(this.WindowSize.Width + mLocation.X, mLocation.Y), new System.Drawing.Point(this.WindowSize.Width - mLineLength + mLocation.X, mLocation.Y));
					
				
				}
					break;
					
				// East mirrors West, with ticks pointing right from the left edge and labels
				// starting just past them.
				case Orientation.East:
					mNumberOfLines = (mMax - mMin) / mSpacing;
					mSpace = this.WindowSize.Height / mNumberOfLines;
					
					if (mNumberSpacing < mSpacing)
					{
						mSpaceBetemNumbers = 1;
					}
					else
					{
						mSpaceBetemNumbers = (int)(mNumberSpacing / mSpacing);
					}
					
					for (int i = 0; i<mNumberOfLines;i++)
					{
					 lock(this.mPen)	
					 {
						g.DrawLine(this.mPen, new System.Drawing.Point(mLocation.X, this.WindowSize.Height - (int)(mSpace*i) + mLocation.Y), new System.Drawing.Point(mLineLength + mLocation.X, this.WindowSize.Height - (int)(mSpace*i) + mLocation.Y));
					}
					if (!FirstNumberUsingStandardFormat && i == 0)
				    {
						mTempString = FirstNumberFormat;
                    }
					else
					{
						mTempString = (i * mSpacing + mMin).ToString(mFormat);                        
                    }
					System.Drawing.SizeF tempSize = g.MeasureString(mTempString,this.mFont);
					if (i % mSpaceBetemNumbers == 0)
					{
					 lock(this.mTextPen)
					 {
						g.DrawString(mTempString, this.mFont, this.mTextPen.Brush, mLocation.X +mLineLength, this.WindowSize.Height -mSpace*i - tempSize.Height/2+mLocation.Y -mSpace/2);
					}
				}
				}
				
				 lock(this.mPen)
				 {
					g.DrawLine(this.mPen, new System.Drawing.Point(mLocation.X, mLocation.Y), new System.Drawing.Point(mLineLength + mLocation.X, mLocation.Y));
					
				
				}
					break;
			}
			// Runs after the ticks and labels, so anything the base draws is painted over them.
			base.Draw(g);
		}
	}
}
