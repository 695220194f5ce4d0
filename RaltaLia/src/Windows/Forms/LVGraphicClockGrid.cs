/*
 * Draws full-height vertical grid lines at positions given in horizontal-axis units, converting
 * each one through horizontalAxis.GetImgDataFromAxisData. Positions are added with AddVerticalLine
 * or replaced through VerticalLinePos, and nothing is drawn unless DoDrawGrid is true.
 */
using System;
using System.Collections;
using System.Drawing;
namespace RaltaLia.Windows.Forms
{
    internal class LVGraphicClockGrid:LVGraphicGrid 
    {
        #region Private Fields

        /// <summary>
        /// AddVerticalLine keeps this list sorted. DrawNormal casts every element to int, so a list
        /// set through VerticalLinePos must hold only ints.
        /// </summary>
        private ArrayList verticalLinePos;
        private Boolean doDrawGrid;
       
        protected LVGraphicAxis horizontalAxis;
        #endregion
        public LVGraphicClockGrid():base()
        {
            verticalLinePos = new ArrayList();
        }
        #region Public Properties
        public ArrayList VerticalLinePos
        {
            get { return verticalLinePos; }
            set { verticalLinePos = value; }
        }

        public Boolean DoDrawGrid
        {
            get { return doDrawGrid; }
            set { doDrawGrid = value; }
        }

        public LVGraphicAxis HorizontalAxis
        {
            get { return horizontalAxis; }
            set { horizontalAxis = value; }
        }

        #endregion
        #region Public Methods

        public void AddVerticalLine(int linePos)
        {
            verticalLinePos.Add(linePos);
            // Re-sorted on each add so the lines are stored in ascending order; Sort compares the
            // boxed ints.
            verticalLinePos.Sort();
        }

        public void ClearLines()
        {
            verticalLinePos.Clear();
        }
        #endregion
        protected override void DrawNormal(Graphics g)
        {
            if (doDrawGrid == false)
            {
                return;
            }
            Point a, b;
            int linePos;
            for (int i = 0; i < verticalLinePos.Count; i++)
            {
                linePos = (int)verticalLinePos[i];
                lock (mPen)
                {
                    // horizontalAxis must be set before any line is drawn; each line runs from y 0
                    // to the window height.
                    a = new Point(horizontalAxis.GetImgDataFromAxisData(linePos), 0);
                    b = new Point(horizontalAxis.GetImgDataFromAxisData(linePos), WindowSize.Height);
                    g.DrawLine(mPen, a, b);
                }

            }
        }

    }
}
