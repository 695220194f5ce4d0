using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace  RaltaLia.Windows.Forms
{
	/// <summary>
	/// Grid with logarithmic sub-division lines along Y and evenly spaced division lines along X,
	/// with no X sub-divisions.
	/// </summary>
	internal class LVGraphicOrLogGrid: LVGraphicDrawable
	{
		private int mHorizontalDivisionNb;
		private int mVerticalDivisionNb;
		private int mHorizontalSubDivisionNb;

		/// <summary>
		/// Base 10 makes each Y division one decade.
		/// </summary>
		private float mHorizontalBase = 10;

		private Pen mBorderPen;

		public LVGraphicOrLogGrid()
		{
			mBorderPen = new Pen(Color.Black, 1);
		}

		~LVGraphicOrLogGrid()
		{
			mBorderPen.Dispose();
		}

		/// <summary>
		/// Sets or Gets the Number of divisions along X axis
		/// </summary>
		public int HorizontalDivisionNb
		{
			get
			{
				return mHorizontalDivisionNb;
			}
			set
			{
				mHorizontalDivisionNb = value;
			}
			
		}

		/// <summary>
		/// Sets or Gets the Number of sub divisions horizontal lines between 2 
		/// divisions.
		/// </summary>
		public int HorizontalSubDivisionNb
		{
			get
			{
				return mHorizontalSubDivisionNb;
			}
			set
			{
				mHorizontalSubDivisionNb = value;
			}
			
		}

		
		/// <summary>
		/// Sets or Gets the number of divisions along Y axis
		/// </summary>
		public int VerticalDivisionNb
		{
			get
			{
				return mVerticalDivisionNb;
			}
			set
			{
				mVerticalDivisionNb = value;
			}			
		}
	
		/// <summary>
		/// Sets or Gets the base of logarithmic spacement for HorizontalDivision.
		/// </summary>
		public float HorizontalBase
		{
			get 
			{
				return mHorizontalBase;
			}
			set
			{
				mHorizontalBase = value;
			}
			
		}
		

		/// <summary>
		/// Sets or Gets the style used for the division line.
		/// </summary>
		public DashStyle LinesStyle
		{
			get
			{
				lock (mPen)
				{
					return mPen.DashStyle;
				}
			}
			set
			{
				lock (mPen)
				{
					mPen.DashStyle = value;
				}
			}
		}

		/// <summary>
		/// Sets or Gets the color of the border.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				lock (mBorderPen)
				{
					return mBorderPen.Color;
				}
			}
			set
			{
				lock (mBorderPen)
				{
					mBorderPen.Color = value;
				}
			}
		}

		public override void Draw(Graphics g)
		{
			float SubSpace, VerSpace, Coef;
			// Division counts must be non-zero, or the spacing becomes infinite and the pixel
			// casts give undefined positions.
			SubSpace = WindowSize.Height / (float) mHorizontalDivisionNb;

			VerSpace = WindowSize.Width / (float) VerticalDivisionNb;
			// Sub-lines of the bottom division, which the loop below skips by starting at 1.
			for (int i =1; i < mHorizontalSubDivisionNb; i++)
			{
				
				// Example: base 10, 9 sub-divisions, i 1 gives log10(2) = 0.301 of a division
				// above its start; i stops below the count because the last value would land on
				// the next division line.
				Coef = (float) Math.Log( (mHorizontalBase-1)/(mHorizontalSubDivisionNb) *i +1, mHorizontalBase) * SubSpace;
			
				lock (mPen)
				{
					g.DrawLine(mPen, new Point(0, WindowSize.Height - (int) Coef), new Point(WindowSize.Width, WindowSize.Height - (int) Coef));
				
				}
			}

			for (int i = 1; i < mHorizontalDivisionNb; i++)
			{
				lock (mPen)
				{
					g.DrawLine(mPen, new Point(0, WindowSize.Height - (int) (SubSpace *i)), new Point(WindowSize.Width, WindowSize.Height - (int) (SubSpace *i)));
				}

				for (int k = 1; k < mHorizontalSubDivisionNb; k++)
				{
					Coef = (float) Math.Log( (mHorizontalBase-1)/(mHorizontalSubDivisionNb) *k +1, mHorizontalBase) * SubSpace;
					lock (mPen)
					{
						g.DrawLine(mPen, new Point(0, WindowSize.Height - (int) (SubSpace*i + Coef)), new Point(WindowSize.Width, WindowSize.Height - (int) (SubSpace*i + Coef)));
					}
				}
			}

			// X lines are linear: count-1 lines at equal spacing, edges left to the border.
			for (int i = 1; i < VerticalDivisionNb; i++)
			{
				lock (mPen)
				{
					g.DrawLine(mPen, new Point((int)(VerSpace * i), 0), new Point((int)(VerSpace * i), WindowSize.Height));
				}
								
			}
			// The lock is on the grid pen while drawing uses the border pen; the border is drawn
			// last so it covers edge lines.
			lock (mPen)
			{
				g.DrawRectangle(mBorderPen, 0,0, WindowSize.Width, WindowSize.Height);
			}
			

			base.Draw(g);
		}
	}
}
