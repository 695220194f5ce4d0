/*
 * Draws a logarithmic grid over the drawing area, then a border rectangle, then the base class
 * drawing. Each major division along Y, and along X, is split by sub-lines spaced by a logarithm
 * in the chosen base. Draw runs the horizontal pass first, then one of two vertical passes chosen
 * by InvertX; the inverted pass mirrors the X spacing from the right edge. Every use of the grid
 * pen or the border pen is wrapped in a lock on that pen, the same lock the style and color
 * accessors take.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace  RaltaLia.Windows.Forms
{
	internal class LVGraphicLogGrid : LVGraphicDrawable
	{
		private int mHorizontalDivisionNb;
		private int mVerticalDivisionNb;
		private int mVerticalSubDivisionNb;
		private int mHorizontalSubDivisionNb;

		/// <summary>
		/// Log base for the vertical sub-lines; with the default 10 and 9 sub-divisions, the
		/// sub-lines fall at log10 of 2 through 9 within each division, as on decade paper.
		/// </summary>
		private float mVerticalBase = 10;
		private float mHorizontalBase = 10;
		/// <summary>
		/// Separate pen for the outer rectangle, so BorderColor never changes the grid lines, which
		/// use the inherited pen.
		/// </summary>
		private Pen mBorderPen;
		private bool invertX;

		public LVGraphicLogGrid()
		{
			mBorderPen = new Pen(Color.Black, 1);
		}

		/// <summary>
		/// The finalizer is the only place in this class that releases the border pen.
		/// </summary>
		~LVGraphicLogGrid()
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
		/// Sets or Gets the base of logarithmic spacement for HorizontalSubDivisions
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
		/// Sets or Gets the number of sub divisions between 2 vertical subdivision.
		/// </summary>
		public int VerticalSubDivisionNb
		{
			get
			{
				return mVerticalSubDivisionNb;
			}
			set
			{
				mVerticalSubDivisionNb = value;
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
		/// Sets or Gets the base of logarithmic spacement for VerticalDivision.
		/// </summary>
		public float VerticalBase
		{
			get 
			{
				return mVerticalBase;
			}
			set
			{
				mVerticalBase = value;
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

		public bool InvertX
	{
	get { return invertX; }
	set { invertX = value; }
	}

		public override void Draw(Graphics g)
		{
			DrawHorizontalLines(g);
			if (InvertX)
			{
				DrawVerticalLinesInverted(g);
			}
			else
			{
				DrawVerticalLines(g);
			}
			lock(mBorderPen)
			{
				// The border supplies the edges at 0 and at full size, which the division loops
				// skip because they run from 1 to count minus 1.
				g.DrawRectangle(mBorderPen, 0,0, WindowSize.Width, WindowSize.Height);
			}

			base.Draw(g);
		}



		private void DrawHorizontalLines(Graphics g)
		{
			float SubSpace, Coef;
			// Height of one major division; rows are measured upward from the bottom edge, hence
			// Height minus the offset in each DrawLine.
			SubSpace = WindowSize.Height / (float) mHorizontalDivisionNb;

			// Sub-lines of the lowest division; the main loop below cannot reach them because it
			// starts at the first line above it.
			for (int i =1; i < mHorizontalSubDivisionNb; i++)
			{
				
				// The offset is log_base(1 + (base - 1) * i / N) times the division height, which
				// rises from 0 at i = 0 to the full height at i = N. Example: with base 10, N = 9
				// and 90 px per division, i = 1 gives log10(2) * 90, about 27 px, and i = 8 gives
				// log10(9) * 90, about 86 px.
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
					// Major line i, then the same sub-line pattern stacked above it.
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

		}

		private void DrawVerticalLines(Graphics g)
		{
			float SubSpace, Coef;
			// Columns are measured from the left edge, so the sub-lines crowd toward the right end
			// of each division.
			SubSpace = WindowSize.Width / (float) VerticalDivisionNb;

			for (int i =1; i < VerticalSubDivisionNb; i++)
			{
				
				Coef = (float) Math.Log( (mVerticalBase-1)/(VerticalSubDivisionNb) *i +1, mVerticalBase) * SubSpace;
			
				lock (mPen)
				{
					g.DrawLine(mPen, new Point((int) (Coef), 0), new Point((int)(Coef), WindowSize.Height));
				}
			}

			for (int i = 1; i < VerticalDivisionNb; i++)
			{
				lock (mPen)
				{
					g.DrawLine(mPen, new Point((int) (SubSpace * i), 0), new Point((int) (SubSpace *i), WindowSize.Height));
				}

				for (int k = 1; k < VerticalSubDivisionNb; k++)
				{
					Coef = (float) Math.Log( (mVerticalBase-1)/(VerticalSubDivisionNb) *k +1, mVerticalBase) * SubSpace;
					lock (mPen)
					{
						g.DrawLine(mPen, new Point((int) (SubSpace*i + Coef), 0), new Point((int) (SubSpace*i + Coef), WindowSize.Height));
					}
				}
			}
		}


		/// <summary>
		/// Uses the same positions as DrawVerticalLines, each subtracted from the width, so
		/// divisions count leftward from the right edge and sub-lines crowd toward the left end of
		/// each division.
		/// </summary>
		private void DrawVerticalLinesInverted(Graphics g)
		{
			float SubSpace, Coef;
			SubSpace = WindowSize.Width / (float) VerticalDivisionNb;

			for (int i = 1; i < VerticalSubDivisionNb; i++)
			{

				Coef = (float)Math.Log((mVerticalBase - 1) / (VerticalSubDivisionNb) * i + 1, mVerticalBase) * SubSpace;

				lock (mPen)
				{
					g.DrawLine(mPen, new Point((int)(WindowSize.Width - Coef), 0), new Point((int)(WindowSize.Width - Coef), WindowSize.Height));
				}
			}

			for (int i = 1; i < VerticalDivisionNb; i++)
			{
				lock (mPen)
				{
					g.DrawLine(mPen, new Point((int)(WindowSize.Width - SubSpace * i), 0), new Point((int)(WindowSize.Width - SubSpace * i), WindowSize.Height));
				}

				for (int k = 1; k < VerticalSubDivisionNb; k++)
				{
					Coef = (float)Math.Log((mVerticalBase - 1) / (VerticalSubDivisionNb) * k + 1, mVerticalBase) * SubSpace;
					lock (mPen)
					{
						g.DrawLine(mPen, new Point((int)(WindowSize.Width - (SubSpace * i + Coef)), 0), new Point((int)(WindowSize.Width - (SubSpace * i + Coef)), WindowSize.Height));
					}
				}
			}
		}
	}
}
