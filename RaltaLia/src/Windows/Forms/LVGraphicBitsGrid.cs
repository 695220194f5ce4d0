/*
 * Draws horizontal grid lines at stored axis values, mapping each one through VerticalAxis to a
 * pixel row, and draws nothing while DoDrawGrid is false.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing;
namespace RaltaLia.Windows.Forms {
	internal class LVGraphicBitsGrid : LVGraphicGrid {
		//the position vector for the grid lines,relative to 0 they are all positive vales
		//that could originaly be in the window bounds
		ArrayList horizontalLinePos;
		bool doDrawGrid;
		protected LVGraphicAxis verticalAxis;
		public LVGraphicBitsGrid() {
			horizontalLinePos = new ArrayList();
		}


		public ArrayList HorizontalLinePos {
			get { return horizontalLinePos; }
			set { horizontalLinePos = value; }
		}
		public bool DoDrawGrid {
			get { return doDrawGrid; }
			set { doDrawGrid = value; }
		}

		public LVGraphicAxis VerticalAxis {
			get { return verticalAxis; }
			set { verticalAxis = value; }
		}
		public void AddHorizontalLine(float linePos) {

			horizontalLinePos.Add(linePos);
			// Re-sorting after every add keeps the lines in ascending axis order; duplicates are
			// kept.
			horizontalLinePos.Sort();

		}
		public void ClearLines() {
			horizontalLinePos.Clear();
		}
		protected override void DrawNormal(Graphics g) {
			if (!doDrawGrid)
				return;
			float linePos;
			Point startPoint;
			Point endPoint;
			for (int i = 0; i < horizontalLinePos.Count; i++) {
				// The unboxing cast needs every element to be a boxed float, which
				// AddHorizontalLine ensures but a list assigned through HorizontalLinePos must
				// also meet; VerticalAxis must be set before drawing with the grid on.
				linePos = (float)horizontalLinePos[i];
				lock (mPen) {
					startPoint = new Point(0, verticalAxis.GetImgDataFromAxisData(linePos));
					endPoint = new Point(WindowSize.Width, verticalAxis.GetImgDataFromAxisData(linePos));
					g.DrawLine(mPen, startPoint, endPoint);
				}
			}
		}
	}
}
