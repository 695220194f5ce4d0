/*
 * Draws a chart grid made of evenly spaced horizontal lines counted up from the bottom and
 * vertical divisions, each split into sub-lines on a logarithmic scale of base mVerticalBase,
 * followed by a border rectangle. When InvertX is set, every vertical position x becomes Width -
 * x, so divisions are counted from the right edge. Grid lines use the inherited mPen and the
 * border uses mBorderPen, and each draw call locks the pen it uses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace RaltaLia.Windows.Forms {
	internal class LVGraphicAbLogGrid : LVGraphicDrawable {

		private int mHorizontalDivisionNb;
		private int mVerticalDivisionNb;
		private int mVerticalSubDivisionNb;
		private Pen mBorderPen;
		private float mVerticalBase = 10;
		public LVGraphicAbLogGrid() {
			mBorderPen = new Pen(Color.Black, 1f);

		}
		~LVGraphicAbLogGrid() {
			mBorderPen.Dispose();
		}

		public int HorizontalDivisionNb {
			get { return mHorizontalDivisionNb; }
			set { mHorizontalDivisionNb = value; }
		}
		public int VerticalSubDivisionNb {
			get { return mVerticalSubDivisionNb; }
			set { mVerticalSubDivisionNb = value; }
		}
		public int VerticalDivisionNb {
			get { return mVerticalDivisionNb; }
			set { mVerticalDivisionNb = value; }
		}
		public DashStyle LinesStyle {
			get {
				lock (mPen)
					return mPen.DashStyle;
			}
			set {
				lock (mPen)
					mPen.DashStyle = value;
			}
		}
		public float VerticalBase {
			get { return mVerticalBase; }
			set { mVerticalBase = value; }
		}
		public Color BorderColor {
			get {
				lock (mBorderPen)
					return mBorderPen.Color;
			}
			set {
				lock (mBorderPen)
					mBorderPen.Color = value;
			}
		}
		bool invertX;
		public bool InvertX {
			get {
				return invertX;
			}
			set {
				invertX = value;
			}
		}
		public override void Draw(Graphics g) {
			float HorizontalSpace;
			float VerticalSpace;
			float VerticalLogSpace;
			// These are pixels per division; a 200-pixel height with 4 horizontal divisions puts
			// lines at y 150, 100 and 50, and the outer edges are left to the border.
			HorizontalSpace = (float)WindowSize.Height / (float)mHorizontalDivisionNb;
			VerticalSpace = (float)WindowSize.Width / (float)VerticalDivisionNb;
			//draw the horizontal axis
			for (int j = 1; j < mHorizontalDivisionNb; j++) {

				lock (mPen) {
					g.DrawLine(mPen, new Point(0, WindowSize.Height - (int)(HorizontalSpace * j)), new Point(WindowSize.Width, WindowSize.Height - (int)(HorizontalSpace * j)));
				}
			}

			//draw the vertical axis
			if (InvertX) {
				//draw the sub divisions from the first one
				//we do it first so the screen divisions don't get overdrawn by the log lines
				for (int j = 1; j < VerticalSubDivisionNb; j++) {
					// Each sub-line sits at log base b of ((b - 1) / sub * j + 1) of a division;
					// with base 10, 9 sub-divisions and 100-pixel divisions, j = 1 gives log10(2)
					// ≈ 0.301, about 30 pixels, and j = 8 gives log10(9) ≈ 0.954, about 95 pixels,
					// the usual 2 to 9 ticks of a decade.
					VerticalLogSpace = (float)Math.Log((((mVerticalBase - 1) / VerticalSubDivisionNb) * j) + 1, (double)mVerticalBase) * VerticalSpace;
					lock (mPen) {
						g.DrawLine(mPen, new Point((int)(WindowSize.Width - VerticalLogSpace), 0), new Point((int)(WindowSize.Width - VerticalLogSpace), WindowSize.Height));
					}
				}
				// Division lines start at i = 1, so the first division's sub-lines come from the
				// loop above and the other divisions draw theirs offset by VerticalSpace * i.
				for (int i = 1; i < VerticalDivisionNb; i++) {
					//draw vertical division lines on top of the Log lines
					lock (mPen) {
						g.DrawLine(mPen, new Point((int)(WindowSize.Width - VerticalSpace * i), 0), new Point((int)(WindowSize.Width - VerticalSpace * i), WindowSize.Height));
					}
					for (int j = 1; j < VerticalSubDivisionNb; j++) {
						VerticalLogSpace = (float)Math.Log((((mVerticalBase - 1) / VerticalSubDivisionNb) * j) + 1, (double)mVerticalBase) * VerticalSpace;
						lock (mPen) {
							g.DrawLine(mPen, new Point((int)(WindowSize.Width - (VerticalSpace * i + VerticalLogSpace)), 0), new Point((int)(WindowSize.Width - (VerticalSpace * i + VerticalLogSpace)), WindowSize.Height));
						}
					}
				}
			} else {
				//draw the sub divisions from the first one
				//we do it first so the screen divisions don't get overdrawn by the log lines
				for (int j = 1; j < VerticalSubDivisionNb; j++) {
					VerticalLogSpace = (float)Math.Log((((mVerticalBase - 1) / VerticalSubDivisionNb) * j) + 1, (double)mVerticalBase) * VerticalSpace;
					lock (mPen) {
						g.DrawLine(mPen, new Point((int)VerticalLogSpace, 0), new Point((int)VerticalLogSpace, WindowSize.Height));
					}
				}
				for (int i = 1; i < VerticalDivisionNb; i++) {
					//draw vertical division lines on top of the Log lines
					lock (mPen) {
						g.DrawLine(mPen, new Point((int)(VerticalSpace * i), 0), new Point((int)(VerticalSpace * i), WindowSize.Height));
					}
					for (int j = 1; j < VerticalSubDivisionNb; j++) {
						VerticalLogSpace = (float)Math.Log((((mVerticalBase - 1) / VerticalSubDivisionNb) * j) + 1, (double)mVerticalBase) * VerticalSpace;
						lock (mPen) {
							g.DrawLine(mPen, new Point((int)(VerticalSpace * i + VerticalLogSpace), 0), new Point((int)(VerticalSpace * i + VerticalLogSpace), WindowSize.Height));
						}
					}
				}
			}
			//draw the border
			lock (mBorderPen) {
				// The rectangle spans the full window size and covers the outer edges that the
				// grid loops skip.
				g.DrawRectangle(mBorderPen, 0, 0, WindowSize.Width, WindowSize.Height);
			}
			base.Draw(g);
		}
	}
}
