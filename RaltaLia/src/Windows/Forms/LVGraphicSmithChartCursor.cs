/*
 * Draws a single radial line on a Smith chart, from the axis center to its outer radius, at Angle
 * degrees measured counterclockwise from the positive x direction. The pen is 3 pixels wide and
 * black, and the default angle of 180 points the line to the left.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    internal class LVGraphicSmithChartCursor : LVGraphicDrawable
    {
        protected LVGraphicSmithChartAxis axis;
        protected float angle;

        #region .Net specific

        public LVGraphicSmithChartCursor()
            : base()
        {
            this.mPen.Width = 3;
            this.mPen.Color = Color.Black;
            this.angle = 180;
        }

        #endregion

        public LVGraphicSmithChartAxis Axis
        {
            get {
                return this.axis;
            }
            set 
            { 
                this.axis = value; 
            }
        }

        public float Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        #region Draw Functions

        public override void Draw(Graphics g)
        {
            Point endPoint = new Point();;
            // Any exception, such as one raised when Axis has not been set, is swallowed, and the
            // line is simply not drawn.
            try
            {
                // Y is subtracted because screen y grows downward. For example, a center of
                // (200,200), radius 100 and angle 90 give an end point of (200,100), straight up.
                endPoint.X = (Int32)(axis.Center.X + Math.Cos(angle * Math.PI / 180) * (axis.ExternalRadius));
                endPoint.Y = (Int32)(axis.Center.Y - Math.Sin(angle * Math.PI / 180) * (axis.ExternalRadius));
                g.DrawLine(mPen, axis.Center.X, axis.Center.Y, endPoint.X, endPoint.Y);
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
