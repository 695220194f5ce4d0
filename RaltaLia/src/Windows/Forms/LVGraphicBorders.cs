/*
 * Draws each window edge as a separate line with the inherited mPen, skips any edge whose flag is
 * cleared, then calls the base Draw.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace RaltaLia.Windows.Forms {
	internal class LVGraphicBorders : LVGraphicDrawable {
		/// <summary>
		/// All four edges default to on, so a new instance draws a full frame until flags are
		/// switched off.
		/// </summary>
		protected bool mWestBorder = true;
		protected bool mEastBorder = true;
		protected bool mNorthBorder = true;
		protected bool mSouthBorder = true;
			public LVGraphicBorders() {
			}
			public bool WestBorder {
				get { return mWestBorder; }
				set { mWestBorder = value; }
			}
			public bool EastBorder {
				get { return mEastBorder; }
				set { mEastBorder = value; }
			}
			public bool NorthBorder {
				get { return mNorthBorder; }
				set { mNorthBorder = value; }
			}
			public bool SouthBorder {
				get { return mSouthBorder; }
				set { mSouthBorder = value; }
			}
		public override void Draw(Graphics g) {
			if (mSouthBorder)
				lock (mPen) {
					// The south and east lines use WindowSize.Height and WindowSize.Width
					// themselves as their coordinates.
					g.DrawLine(mPen, new Point(0, WindowSize.Height), new Point(WindowSize.Width, WindowSize.Height));
				}
			if (mNorthBorder)
				lock (mPen) {
					g.DrawLine(mPen, new Point(0, 0), new Point(WindowSize.Width, 0));
				}
			if (mWestBorder)
				lock (mPen) {
					g.DrawLine(mPen, new Point(0, 0), new Point(0, WindowSize.Height));
				}
			if (mEastBorder)
				lock (mPen) {
					g.DrawLine(mPen, new Point(WindowSize.Width, 0), new Point(WindowSize.Width, WindowSize.Height));
				}
			base.Draw(g);
		}
	}
}
