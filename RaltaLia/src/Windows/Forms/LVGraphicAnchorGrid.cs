using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    class LVGraphicAnchorGrid : LVGraphicDrawable
    {

        //Use to delimite the draw limit of the vertical axis value.
        protected LVGraphicAnchorAxis mVerAxis;
        //Use to delimite the draw limit of the horizontal axis value.
        protected LVGraphicAnchorAxis mHorAxis;

        //Use to draw the grid border.
        private Pen mBorderPen;

        // Height of the first division.
        private int firstDivisionHeight;
        #region .Net specific

        public LVGraphicAnchorGrid(LVGraphicAnchorAxis aVAxis, LVGraphicAnchorAxis aHAxis)
        {
            // Save points and constructs objects
            mVerAxis = aVAxis;
            mHorAxis = aHAxis;
            mBorderPen = new Pen(Color.Black, 1);
        }

        /// <summary>
        /// Runs on the finalizer thread; the border pen is released only here.
        /// </summary>
        ~LVGraphicAnchorGrid()
        {
            // Dispose resources.
            mBorderPen.Dispose();
        }
        #endregion

        public System.Drawing.Drawing2D.DashStyle LinesStyle
        {
            get { return this.mPen.DashStyle; }
            set { this.mPen.DashStyle = value;}
        }


        public Color BorderColor
        {
            get { return this.mBorderPen.Color; }
            set { this.mBorderPen.Color = value; }
        }


        public int FirstDivisionHeight
        {
            get
            {
                return this.firstDivisionHeight;
            }
            set
            {
                this.firstDivisionHeight = value;
            }
        }

        #region Drawing functions

        /// <summary>
        /// Draws horizontal lines from the horizontal axis settings and vertical lines from the
        /// vertical one. Each set is spaced by Spacing and aligned so that one line passes through
        /// Anchor. The border is drawn over the lines, and child drawables come last. Spacing must
        /// be non-zero and Max must differ from Min.
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Retriving datas from axis.
            float interval = (mHorAxis.Max - mHorAxis.Min) / mHorAxis.Spacing;
            // Example: Min 0, Max 10, Spacing 2 and Anchor 3 give interval 5, translatedAnchor
            // 3.5, disposition 1.5 and lengthProportion 0.3.
            float translatedAnchor = (mHorAxis.Max - mHorAxis.Anchor) / mHorAxis.Spacing;
            float disposition = interval - translatedAnchor;
            float lengthProportion = disposition / interval;

            float martix = (float)this.WindowSize.Height / interval;

            int yPos = 0;

            // Traversing and drawing lines rectangles.
            for (Int32 i = -(Int32)Math.Floor(disposition); i < Math.Ceiling(translatedAnchor); i++)
            {
                // With a 100-pixel height that example gives martix 20 and i from -1 to 3, so yPos
                // is 90, 70, 50, 30 and 10. The i = 0 line is the anchor line, and positions
                // outside the window are clipped.
                yPos = ((int)(this.WindowSize.Height * (1 - lengthProportion))) - (int)(martix * i);

                // Drawing under a lock on the pen keeps other code that locks it from changing it
                // during the call.
                lock (mPen)
                    g.DrawLine(mPen, new Point(0, yPos), new Point(this.WindowSize.Width, yPos));
            }
            // Retriving datas from axis.
            interval = (mVerAxis.Max - mVerAxis.Min) / mVerAxis.Spacing;
            translatedAnchor = (mVerAxis.Max - mVerAxis.Anchor) / mVerAxis.Spacing;
            disposition = interval - translatedAnchor ;
            lengthProportion = disposition / interval;

            martix = (float)this.WindowSize.Width / interval;

            int xPos = 0;

            // Traversing and drawing lines rectangles.
            for (Int32 i = -(Int32)Math.Floor(disposition); i < Math.Ceiling(translatedAnchor); i++)
            {
                xPos = (int)(martix * i);
                // Here yPos holds the x coordinate of a vertical line, offset so that i = 0 falls
                // at the anchor's share of the width.
                yPos = xPos + (int)((this.WindowSize.Width)*lengthProportion );

                lock (mPen)
                    g.DrawLine(mPen, new Point(yPos, 0), new Point(yPos, this.WindowSize.Height));
            }

            // Drawing border.
            lock (mBorderPen)
                g.DrawRectangle(mBorderPen, 0, 0, this.WindowSize.Width, this.WindowSize.Height);

            // Base draw function. Used to draw child elements
            base.Draw(g);
        }

        #endregion
    }
}
