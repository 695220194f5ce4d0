/*
 * Fills one rectangle per entry of mBarList with the selected pen's brush for selected bars and
 * with mPen's brush otherwise.
 */
using System.Drawing;
using System.Resources;
namespace RaltaLia.Windows.Forms {
	internal class LVGraphicBarHistogram : LVGraphicHistogram {

		public LVGraphicBarHistogram() {
		}
		#region IDrawable Members

		public override void Draw(Graphics g) {
			Rectangle barRectangle;
			for (int i = 0; i < mBarList.Count; i++) {
				// The left edge is Start's pixel plus mBarSpacing, and the width is End's pixel
				// minus both; a bar mapped to pixels 40 to 70 with spacing 2 is 28 wide from x 42
				// and reaches down to the window bottom.
				barRectangle = new Rectangle(mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Start) + mBarSpacing, mVerticalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Value), mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).End) - mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Start) - mBarSpacing, WindowSize.Height - mVerticalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Value));
				if (((LVHistogramBar)mBarList[i]).IsSelected) {
					lock (mSelectedPen) {
						g.FillRectangle(mSelectedPen.Brush, barRectangle);
					}
				} else {
					lock (mPen) {
						g.FillRectangle(mPen.Brush, barRectangle);
					}
				}
			}
			base.Draw(g);
		}

		#endregion
	}
}
