using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Equalizer style histogram
	/// </summary>
	internal class LVGraphicEqualizer : LVGraphicHistogram
	{
		/// <summary>
		/// Height of bar
		/// </summary>
		protected int mBarHeight = 4;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVGraphicEqualizer() : base()
		{
		}

		/// <summary>
		/// Gets or sets the bar height
		/// </summary>
		public int BarHeight
		{
			get
			{
				return mBarHeight;
			}
			set
			{
				mBarHeight = value;
			}
		}

		/// <summary>
		/// Draws the equalizer
		/// </summary>
		/// <param name="g">Graphic where the objet will be drawn</param>
		public override void Draw(Graphics g)
		{
			Rectangle rect;

			for(int i = 0; i < mBarList.Count; i++)
			{
				// The left edge moves right by the spacing and the width shrinks by the same
				// amount, so the gap sits on the left of each bar. For example, Start at 10 px,
				// End at 30 px and spacing 2 give x 12 and width 18.
				rect = new Rectangle(mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Start)+mBarSpacing, 
					mVerticalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Value)-mBarHeight/2, 
					mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).End) - mHorizontalAxis.GetImgDataFromAxisData(((LVHistogramBar)mBarList[i]).Start) - mBarSpacing,
					mBarHeight);

				// Selected bars use the selected pen's brush; all other bars use the item pen's
				// brush.
				if(((LVHistogramBar) mBarList[i]).IsSelected)
				{
					lock(mSelectedPen)
					{
						g.FillRectangle(mSelectedPen.Brush, rect);
					}
				}
				else
				{
					lock(mPen)
					{
						g.FillRectangle(mPen.Brush, rect);
					}
				}
			}
		
			// Parent
			base.Draw (g);
		}
	}
}
