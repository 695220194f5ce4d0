/*
 * Draws a filled triangular marker outside the polar plot at a given angle and tests whether a
 * pixel lies inside it. The tip sits on the outer circle, and the base lies cursorLength further
 * out, spanning cursorSpan on each side of the angle. All three corners are mapped through the
 * assigned axis on every call, so they follow its current size and settings.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPolarTriangleCursor: LVGraphicTriangleCursor
	{
		protected LVGraphicPolarAxis mAxis;
		protected float angle;

		public LVGraphicPolarTriangleCursor(float aLength, float aSpan) : base()
		{
			cursorLength = aLength;
			cursorSpan = aSpan;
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

		/// <summary>
		/// Span is the full angular width, while the field holds half; setting 10 stores 5, so the
		/// base runs from angle-5 to angle+5.
		/// </summary>
		public float Span
		{
			get { return cursorSpan * 2; }
			set { cursorSpan = value / 2; }
		}

		public bool IsTargeted(int x, int y)
		{
			bool ret = true;

			Point p = new Point(x, y);

			Point p1, p2, p3;
			// On an inverted scale the outer circle is Min, so the base goes to Min -
			// cursorLength, which maps further out.
			if (mAxis.ScaleInverted)
			{
				p1 = mAxis.GetImgDataFromAxisData(angle, mAxis.Min);
				p2 = mAxis.GetImgDataFromAxisData(angle - cursorSpan, mAxis.Min - cursorLength);
				p3 = mAxis.GetImgDataFromAxisData(angle + cursorSpan, mAxis.Min - cursorLength);
			}
			else
			{
				p1 = mAxis.GetImgDataFromAxisData(angle, mAxis.Max);
				p2 = mAxis.GetImgDataFromAxisData(angle - cursorSpan, mAxis.Max + cursorLength);
				p3 = mAxis.GetImgDataFromAxisData(angle + cursorSpan, mAxis.Max + cursorLength);
			}

			// Inside means that, for each corner, the point lies on the same side of the opposite
			// edge as that corner; points on an edge count as inside.
			ret = ret && SameSide(p, p1, p2, p3) && SameSide(p, p2, p1, p3) && SameSide(p, p3, p1, p2);

			return ret;
		}

				
		public override void Draw(Graphics g)
		{
			Point p1, p2, p3;

			
			if (mAxis.ScaleInverted)
			{
				p1 = mAxis.GetImgDataFromAxisData(angle, mAxis.Min);
				p2 = mAxis.GetImgDataFromAxisData(angle - cursorSpan, mAxis.Min - cursorLength);
				p3 = mAxis.GetImgDataFromAxisData(angle + cursorSpan, mAxis.Min - cursorLength);
			}
			else
			{
				p1 = mAxis.GetImgDataFromAxisData(angle, mAxis.Max);
				p2 = mAxis.GetImgDataFromAxisData(angle - cursorSpan, mAxis.Max + cursorLength);
				p3 = mAxis.GetImgDataFromAxisData(angle + cursorSpan, mAxis.Max + cursorLength);
			}

			 lock (mPen) 
			{
				g.FillPolygon(
					mPen.Brush,
					new Point[]{ p1, p2, p3 }
					);
			}

			base.Draw(g);
		}


		/// <summary>
		/// Compares the signs of the cross products of edge a-b with a-pt1 and with a-pt2. Opposite
		/// signs mean the edge line separates the two points, and a zero counts as the same side.
		/// </summary>
		private bool SameSide(Point pt1, Point pt2, Point a, Point b)
		{
			Point cp1 = new Point( b.X-a.X, b.Y-a.Y );
			
			Point cp2 = new Point( pt1.X-a.X, pt1.Y-a.Y );
			Point cp3 = new Point( pt2.X-a.X, pt2.Y-a.Y );
			
			int   v1 = cp1.X*cp2.Y - cp1.Y*cp2.X; // cross product
			int   v2 = cp1.X*cp3.Y - cp1.Y*cp3.X; // cross product
			
			if(v1*v2 < 0) return false;
			return true;
		}
	}
}
