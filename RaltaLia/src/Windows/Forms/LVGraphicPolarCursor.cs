/*
 * Draws a radial line on a polar axis at a set angle, from the Min to the Max radial value,
 * mapping both ends through the assigned axis. The line is drawn only when both ends fall inside
 * the window, and the base drawing follows.
 */
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPolarCursor: LVGraphicDrawable
	{
		protected LVGraphicPolarAxis mAxis;
		protected float angle;

		public LVGraphicPolarCursor() : base()
		{
		}

		public LVGraphicPolarAxis Axis
		{
			get { return mAxis; }
			set { mAxis = value; }
		}

		public float Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		protected bool canBeSelected = true;
		public bool CanBeSelected
		{
			get { return canBeSelected; }
			set { canBeSelected = value; }
		}

		public override void Draw(Graphics g)
		{
			Point p1 = mAxis.GetImgDataFromAxisData(angle, mAxis.Min);
			Point p2 = mAxis.GetImgDataFromAxisData(angle, mAxis.Max);

			if(p1.X >= 0 && p1.X <= WindowSize.Width && p2.X >= 0 && p2.X <= WindowSize.Width)
				if(p1.Y >= 0 && p1.Y <= WindowSize.Height && p2.Y >= 0 && p2.Y <= WindowSize.Height)
				{
					lock (mPen)
					{
						g.DrawLine(mPen, p1, p2);
					}
				}
			base.Draw(g);
		}
	}
}
