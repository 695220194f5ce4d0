using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Grid drawn behind the graphic items.
	/// </summary>
	internal class LVGraphicGrid : LVGraphicDrawable
	{
		/// <summary>
		/// Number of horizontal division
		/// </summary>
		private int mHorizontalDivisionNb = 1;

		/// <summary>
		/// Number of vertical division
		/// </summary>
		private int mVerticalDivisionNb = 1;

		/// <summary>
		/// Style of the grid
		/// </summary>
		private StyleEnum style;

		/// <summary>
		/// Border pen.
		/// </summary>
		private Pen mBorderPen;

		/// <summary>
		/// Height of first division.
		/// </summary>
		private int firstDivisionHeight = 0;

		/// <summary>
		/// Horizontal offset of the first vertical line.
		/// </summary>
		private float offsetWidth = 0;

		/// <summary>
		/// Vertical offset of the first horizontal line.
		/// </summary>
		private float offsetHeight = 0;

		/// <summary>
		/// Width of space between vertical lines.
		/// </summary>
		private float horizontalSpacing = 1;

		/// <summary>
		/// Height of space between horizontal lines.
		/// </summary>
		private float verticalSpacing = 1;

		/// <summary>
		/// Grid style
		/// </summary>
		public enum StyleEnum : int
		{
			Normal,
			Special1,
			Spacing
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public LVGraphicGrid() : base()
		{
			// Init
			style = StyleEnum.Normal;
			mBorderPen = new Pen(Color.Black, 1); // Line Width and color
		}

		~LVGraphicGrid()
		{
			mBorderPen.Dispose();
		}

		/// <summary>
		/// Gets or sets the grid style
		/// </summary>
		public StyleEnum Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal division number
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
		/// Gets or sets the vertical division number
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
		/// Gets or sets the line style
		/// </summary>
		public DashStyle LinesStyle
		{
			get
			{
				return mPen.DashStyle;
			}
			set
			{
				mPen.DashStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the border color
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return mBorderPen.Color;
			}
			set
			{
				mBorderPen.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the special1 first division height
		/// </summary>
		public int FirstDivisionHeight
		{
			get
			{
				return firstDivisionHeight;
			}
			set
			{
				firstDivisionHeight = value;
			}
		}

		/// <summary>
		///  Gets or sets the offset width.
		/// </summary>
		public float OffsetWidth
		{
			get
			{
				return offsetWidth;
			}
			set
			{
				offsetWidth = value;
			}
		}

		/// <summary>
		///  Gets or sets the offset height.
		/// </summary>
		public float OffsetHeight
		{
			get
			{
				return offsetHeight;
			}
			set
			{
				offsetHeight = value;
			}
		}

		/// <summary>
		///  Gets or sets the horizontal spacing.
		/// </summary>
		public float HorizontalSpacing
		{
			get
			{
				return horizontalSpacing;
			}
			set
			{
				horizontalSpacing = value;
			}
		}

		/// <summary>
		///  Gets or sets the vertical spacing.
		/// </summary>
		public float VerticalSpacing
		{
			get
			{
				return verticalSpacing;
			}
			set
			{
				verticalSpacing = value;
			}
		}

		/// <summary>
		/// Draws the grid
		/// </summary>
		/// <param name="g">Graphic where the grid will be drawn</param>
		public override void Draw(Graphics g)
		{
			// Draw in current style
			switch(style)
			{
				case StyleEnum.Normal:
					DrawNormal(g);
					break;
				case StyleEnum.Special1:
					DrawSpecial1(g);
					break;
				case StyleEnum.Spacing:
					DrawSpacing(g);
					break;
				default:
					DrawNormal(g);
					break;
			}

			// Draw border
			lock(mBorderPen)
			{
				// The border is drawn after the grid lines so it stays on top; its width and
				// height equal the window size.
				g.DrawRectangle(mBorderPen, 0, 0, WindowSize.Width, WindowSize.Height);
			}
			// Parent
			base.Draw (g);
		}

		/// <summary>
		/// Draws a normal grid (divisions)
		/// </summary>
		/// <param name="g">Graphic where the grid will be drawn</param>
		protected virtual void DrawNormal(Graphics g)
		{
			float horizontalIncreaseSize;
			float verticalIncreaseSize;
			int currentPos;

			// Calculate size between guide line
			horizontalIncreaseSize = 1.0f*WindowSize.Height/mHorizontalDivisionNb;
			verticalIncreaseSize = 1.0f*WindowSize.Width/VerticalDivisionNb;

			// Horizontal
			for(int i = 1; i < mHorizontalDivisionNb; i++)
			{
				// Lines are counted from the bottom upward, matching a vertical axis that grows
				// upward.
				currentPos = WindowSize.Height-(int)(horizontalIncreaseSize*i);

				lock(mPen)
				{
					g.DrawLine(mPen, new Point(0, currentPos), new Point(WindowSize.Width, currentPos));
				}
			}

			// Vertical
			for(int i = 1; i < VerticalDivisionNb; i++)
			{
				currentPos = (int)(verticalIncreaseSize*i);

				// Draw
				lock(mPen)
				{
					g.DrawLine(mPen, new Point(currentPos, 0), new Point(currentPos, WindowSize.Height));
				}
			}
		}

		/// <summary>
		///  Draws a grid with space between divisions
		/// </summary>
		/// <param name="g">Graphic where the grid will be drawn</param>
		protected virtual void DrawSpacing(Graphics g)
		{
			// Horizontal parts
			float currentPos;
			// A spacing of 0 or less would loop forever, so it disables that set of lines;
			// horizontal lines start at offsetHeight above the bottom and step upward.
			for(currentPos = WindowSize.Height - offsetHeight; currentPos > 0 && verticalSpacing > 0; currentPos -= verticalSpacing)
			{
				// Draw
				lock(mPen)
				{
					g.DrawLine(mPen, new Point(0, (int) Math.Round(currentPos)), new Point(WindowSize.Width, (int) Math.Round(currentPos)));
				}
			}

			// Vertical
			for(currentPos = offsetWidth; currentPos < WindowSize.Width && horizontalSpacing > 0; currentPos += horizontalSpacing)
			{
				// Draw
				lock(mPen)
				{
					g.DrawLine(mPen, new Point((int) Math.Round(currentPos), 0), new Point((int) Math.Round(currentPos), WindowSize.Height));
				}
			}
		}

		/// <summary>
		/// Draws a special 1 grid
		/// </summary>
		/// <param name="g">Graphic where the grid will be drawn</param>
		protected virtual void DrawSpecial1(Graphics g)
		{
			float horizontalIncreaseSize;
			float verticalIncreaseSize;
			int currentPos;

			// Calculate size between guide line
			horizontalIncreaseSize = 1.0f*(WindowSize.Height - firstDivisionHeight)/mHorizontalDivisionNb;
			verticalIncreaseSize = 1.0f*WindowSize.Width/VerticalDivisionNb;

			// First division is a line
			lock(mPen)
			{
				// This line is measured from the top edge, unlike the other horizontal lines,
				// which are measured up from the bottom.
				g.DrawLine(mPen, new Point(0, firstDivisionHeight), new Point(WindowSize.Width, firstDivisionHeight));
			}

			// Horizontal
			for(int i = 1; i < mHorizontalDivisionNb; i++)
			{
				currentPos = WindowSize.Height-(int)(horizontalIncreaseSize*i);

				lock(mPen)
				{
					g.DrawLine(mPen, new Point(0, currentPos), new Point(WindowSize.Width, currentPos));
				}
			}

			// Vertical
			for(int i = 1; i < VerticalDivisionNb; i++)
			{
				currentPos = (int)(verticalIncreaseSize*i);

				// Draw
				lock(mPen)
				{
					g.DrawLine(mPen, new Point(currentPos, 0), new Point(currentPos, WindowSize.Height));
				}
			}
		}
	}
}
