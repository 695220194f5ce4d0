/////////////////////////////////////////////////////////////////////////////////

using System;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
    ////////////////////////////////////////////////////////////////////////////
    //CLASS   LVGraphicSWRCurve()
    ////////////////////////////////////////////////////////////////////////////
    //
    //Description
    //
    //This class defines SWR curve shape
    //
    //
    //Description of the required reference files
    //
    //  LVGraphicSWRCurve.cs 
    //  LVGraphicDrawable.cs
    //
    //Inheritance : LVGraphicDrawable
    //
    ////////////////////////////////////////////////////////////////////////////

	internal class LVGraphicSWRCurve:LVGraphicDrawable
	{
        /// <summary>
        /// Holds an SWR value and a reactance/resistance pair, and draws a circle about the centre
        /// of an attached Smith chart axis. Draw asks the axis to turn the SWR into a pixel radius
        /// and the pair into a pixel point. The axis reads Reactance and Resistance back from this
        /// object to place that point. Axis must be set before Draw or ReactanceResistancePoint is
        /// used, since both dereference it.
        /// </summary>
        private LVGraphicSmithChartAxis axis = null;
        float swr;
        float reactance;
        float resistance;


        public LVGraphicSWRCurve()
        {
            mPen.Width = 3;
            mPen.Color = System.Drawing.Color.Black;
        }

        public override void Draw(System.Drawing.Graphics g)
        {
            // The axis maps SWR s to R*(s-1)/(s+1) pixels and returns 0 for s below 1, so with
            // R=200 and s=3 the radius is 100. This overload also runs the axis's out-of-bound
            // check.
            int radiusPoint=axis.GetImgDataFromAxisData(SWR);
            int radiusArrow=axis.ExternalRadius;
            System.Drawing.Point centerpoint = axis.GetImgDataFromAxisData(this);
            System.Drawing.Point endpoint = new System.Drawing.Point();
            // Ratio of the outermost ring's radius to the circle's radius; with ExternalRadius 250
            // and radius 100 it is 2.5. A zero radius gives 1 so the division is skipped.
            float proportion = radiusPoint==0 ? 1 : (float)radiusArrow/(float)radiusPoint;
            try
            {
                g.DrawEllipse(mPen, axis.Center.X - radiusPoint, axis.Center.Y - radiusPoint, 2*radiusPoint, 2*radiusPoint);
                // Moves the point out along the ray from the chart centre, so its distance from
                // the centre grows by the factor proportion.
                endpoint.X = (int)(centerpoint.X + ((proportion - 1) * (centerpoint.X - axis.Center.X)));
                endpoint.Y = (int)(centerpoint.Y + ((proportion - 1) * (centerpoint.Y - axis.Center.Y)));
            }
            catch (Exception)
            {
            }
        }


        public LVGraphicSmithChartAxis Axis
        {
            get { return axis; }
            set { axis = value; }
        }

        public float SWR
        {
            get { return swr; }
            set { swr = value; }
        }

        public float Reactance 
        {
            get { return reactance; }
            set { reactance = value; }
        }

        public float Resistance 
        {
            get { return resistance; }
            set { resistance = value; }
        }

        public System.Drawing.Point ReactanceResistancePoint
        {
            get
            {
                return axis.GetImgDataFromAxisData(this);
            }
        }
	}
}
