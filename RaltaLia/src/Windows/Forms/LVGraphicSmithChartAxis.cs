/////////////////////////////////////////////////////////////////////////////////

using System;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
    ////////////////////////////////////////////////////////////////////////////
    //CLASS   LVGraphicSmithChartAxis()
    ////////////////////////////////////////////////////////////////////////////
    //
    //Description
    //
    //This class defines the Smith chart axis which can be displayed
    //on a GraphicWindow. 
    //
    //Inheritance : LVGraphicAxis
    //
    ////////////////////////////////////////////////////////////////////////////

    internal class LVGraphicSmithChartAxis : LVGraphicAxis
    {
        /// <summary>
        /// Draws a Smith chart fitted to the window and converts chart values to pixels. Each Draw
        /// first calls InitGraph, which recomputes the main radius, centre and top-left corner from
        /// WindowSize, so the conversion methods use the geometry of the latest Draw. Draw then
        /// paints the centre marks, two outer rings spaced by borderOffset, the main circle,
        /// reactance and resistance arcs taken from two tables, an angle scale every 5 degrees, a
        /// 250-tick scale and two symbols. GetImgDataFromAxisData maps an SWR to a radius or an
        /// impedance pair to a point, and CalculateAngle maps a point back to an angle about the
        /// centre.
        /// </summary>
        private int border;
        /// <summary>
        /// Pixel gap between the main circle and each of the two rings drawn around it; the
        /// constructor sets it to 25.
        /// </summary>
        private int borderOffset;
        private System.Drawing.Point mainCenter;
        /// <summary>
        /// Top-left corner of the main circle's bounding box, so the circle spans mainPos.X to
        /// mainPos.X + 2 * mainRadius.
        /// </summary>
        private System.Drawing.Point mainPos;
        private int mainRadius;

        public System.Drawing.Point Center
        {
            get 
            { 
                return mainCenter; 
            }
        }

        /// <summary>
        /// Radius of the outermost ring, which is drawn with a width of 2 * mainRadius + 4 *
        /// borderOffset; with mainRadius 175 it is 225.
        /// </summary>
        public int ExternalRadius
        {
            get
            {
                return mainRadius + borderOffset * 2;
            }
        }

        /// <summary>
        /// Each row holds a normalised resistance, followed by the start and sweep angles in
        /// degrees that are passed to DrawArc for its circle.
        /// </summary>
        private float[,] resistances = { 
                                           { 0.1f, 	57.6f, 244.8f},
                                           { 0.2f, 	26.7f, 306.6f},
                                           { 0.3f, 	66f, 228f},
                                           { 0.4f, 	31f, 298f},
                                           { 0.5f, 	73.6f, 212.8f},
                                           { 0.6f, 	35.2f, 289.6f},
                                           { 0.7f, 	80.5f, 199f},
                                           { 0.8f, 	39.5f,	281f},
                                           { 0.9f, 	87f, 	186f},
                                           { 1.0f, 	22.5f, 	315f},
                                           { 1.5f, 	52.6f, 	254.8f},
                                           { 2.0f, 	16.5f,	327f},
                                           { 3.0f, 	44f, 	272f},
                                           { 4.0f, 	27f,  	306f},
                                           { 5.0f, 	61f,  	238f},
                                           { 6.0f, 	38f,  	284f},
                                           { 7.0f, 	77f,  	206f},
                                           { 8.0f, 	45f,  	270f},
                                           { 9.0f, 	90f,  	180f},
                                           {10.0f, 	55f,  	250f} };
        /// <summary>
        /// Each row holds a normalised reactance, the start and sweep angles of its upper arc, and
        /// the angle in degrees at which its two labels are placed.
        /// </summary>
        private float[,] reactances = { 
                                          {0.1f, 	93.85f,  7.56f,  11.44f  },
                                          {0.2f, 	94.6f,  18f, 	 22.6f },
                                          {0.3f, 	101.5f,  21.9f,  33.4f},
                                          {0.4f, 	99.2f,  34.4f,  43.6f},
                                          {0.5f, 	109f,  34.1f,  53.1f},
                                          {0.6f, 	103.7f,  48.3f,  62f},
                                          {0.7f, 	116.3f,  43.8f,  70.1f},
                                          {0.8f, 	108.2f,  59.3f,  77.5f},
                                          {0.9f, 	123.5f,  50.5f,  84f},
                                          {1.0f, 	100.5f,  79.5f,  90},
                                          {1.5f, 	106f,  96.5f,  112.5f},
                                          {2.0f, 	90,   127,		 127},
                                          {3.0f, 	122,  111,		 143},
                                          {4.0f, 	 90,  152,		 152},
                                          {5.0f, 	140,  108,		 158},
                                          {10.0f, 	 90,  169,		 169},
                                          {20.0f, 	 90,  174,		 174} };

        /// <summary>
        /// border comes out as 75 pixels, three offsets, and InitGraph subtracts it from half the
        /// smaller window side, leaving room for both rings and their labels.
        /// </summary>
        public LVGraphicSmithChartAxis()
        {
            // Offset is used to separate borders from each other.
            borderOffset = 25;

            //Static borders around smithchart.
            border = 3 * borderOffset;

            // Initialize Point objects.
            mainCenter = new System.Drawing.Point();
            mainPos = new System.Drawing.Point();
            mFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.ToString(),
                                         8,
                                         System.Drawing.FontStyle.Bold);
        }
        /// <summary>
        /// The pen turns dark green before the main circle and stays that colour for the rest of
        /// Draw; InitGraph sets it back to black on the next call. Any exception raised while
        /// painting ends the drawing and is caught here.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g)
        {
            System.Drawing.StringFormat stringAlignment = new System.Drawing.StringFormat();
            stringAlignment.Alignment = System.Drawing.StringAlignment.Center;
            System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(TextColor);
            // Must run before any drawing, since every position below depends on the geometry it
            // computes.
            InitGraph(g);
            try
            {
                g.DrawEllipse(mPen, mainCenter.X, mainCenter.Y, 1, 1);
                //Draw Smithchart center.
                g.DrawEllipse(mPen, mainCenter.X - 3, mainCenter.Y - 3, 7, 7);

                //Draw SmithChart outer horizontal line.
                g.DrawLine(mPen, mainPos.X, mainCenter.Y, mainPos.X + 2 * mainRadius, mainCenter.Y);

                //Draw smithchart borders.
                g.DrawEllipse(mPen, mainPos.X - 2 * borderOffset,
                                    mainPos.Y - 2 * borderOffset,
                                    2 * mainRadius + 4 * borderOffset,
                                    2 * mainRadius + 4 * borderOffset);

                // Inner ring at radius mainRadius + borderOffset; the ellipse above is the outer
                // ring at mainRadius + 2 * borderOffset.
                g.DrawEllipse(mPen, mainPos.X - borderOffset,
                                    mainPos.Y - borderOffset,
                                    2 * mainRadius + 2 * borderOffset,
                                    2 * mainRadius + 2 * borderOffset);
                //Change pen color for main smitchart circle.
                mPen.Color = System.Drawing.Color.DarkGreen;

                // Draw main smithchart circle.
                g.DrawEllipse(mPen, mainPos.X,
                                    mainPos.Y,
                                    2 * mainRadius,
                                    2 * mainRadius);

                for (int i = 0; i < reactances.GetLength(0); i++)
                {
                    // The reactance circle's radius is mainRadius divided by the value, so 0.5
                    // gives twice the main radius and 2.0 gives half. A result truncated to 0
                    // draws no arc, but the labels are still drawn.
                    int radius = (int)(mainRadius / reactances[i, 0]);
                    //Draw reactance circles on smithchart.
                    if (radius > 0)
                    {
                        // The bounding box centres this circle on the right edge of the main
                        // circle and one radius above the horizontal line, so the circle touches
                        // that line at the right edge point.
                        g.DrawArc(mPen,
                            mainPos.X - radius + 2 * mainRadius,
                            mainCenter.Y - radius * 2,
                            2 * radius,
                            2 * radius,
                            reactances[i, 1],
                            reactances[i, 2]);
                        // Mirror of the upper arc below the line. The start angle 360 - start -
                        // sweep reflects the angle range, so for 1.0 the range 100.5 to 180
                        // becomes 180 to 259.5.
                        g.DrawArc(mPen,
                            mainPos.X - radius + 2 * mainRadius,
                            mainCenter.Y,
                            2 * radius,
                            2 * radius,
                            360 - reactances[i, 1] - reactances[i, 2],
                            reactances[i, 2]);
                    }

                    System.Drawing.Point textpos = new System.Drawing.Point();
                    // The label point lies mainRadius - 25 from the centre at the row's label
                    // angle. Subtracting both components places it on the opposite side, so 90
                    // degrees puts it above the centre, rotated by 270.
                    textpos.X = (int)(Math.Cos(reactances[i, 3] * Math.PI / 180) * (mainRadius - 25));
                    textpos.Y = (int)(Math.Sin(reactances[i, 3] * Math.PI / 180) * (mainRadius - 25));
                    g.TranslateTransform(mainCenter.X - textpos.X, mainCenter.Y - textpos.Y);
                    g.RotateTransform(180 + reactances[i, 3]);
                    g.DrawString(reactances[i, 0].ToString("F1"), mFont, textBrush, 0, 0);
                    // Transforms accumulate, so each label resets the transform before the next
                    // translation.
                    g.ResetTransform();
                    // Second label for the same value, at the main radius and mirrored below the
                    // line by adding the Y component and rotating by the negated angle.
                    textpos.X = (int)(Math.Cos(reactances[i, 3] * Math.PI / 180) * mainRadius);
                    textpos.Y = (int)(Math.Sin(reactances[i, 3] * Math.PI / 180) * mainRadius);
                    g.TranslateTransform(mainCenter.X - textpos.X, mainCenter.Y + textpos.Y);
                    g.RotateTransform(-reactances[i, 3]);
                    g.DrawString(reactances[i, 0].ToString("F1"), mFont, textBrush, 0, 0);
                    g.ResetTransform();
                }



                for (int i = 0; i < resistances.GetLength(0); i++)
                {
                    //Draw resistance circles on smithchart
                    if (mainRadius > 0)
                    {
                        // Offset of the circle's left edge from mainPos.X, equal to 2R*r/(r+1), so
                        // r=1 gives R. The width 2R - cy makes every circle touch the right edge,
                        // and the top offset cy/2 keeps its centre on mainCenter.Y.
                        int cy = (int)(2 * mainRadius * resistances[i, 0] / (resistances[i, 0] + 1));
                        g.DrawArc(mPen,
                                  mainPos.X + cy,
                            mainPos.Y + cy / 2,
                                 2 * mainRadius - cy,
                                 2 * mainRadius - cy,
                                 resistances[i, 1],
                                 resistances[i, 2]);
                        // Values 6 through 9 get no label.
                        if (resistances[i, 0] < 6 || resistances[i, 0] > 9)
                        {
                            // The label sits just left of the circle's left edge at the centre
                            // height and is rotated 270 degrees so it reads upward.
                            g.TranslateTransform(mainPos.X + cy - mFont.Height + 3, mainPos.Y + mainRadius);
                            g.RotateTransform(270);
                            g.DrawString(resistances[i, 0].ToString("F1"), mFont, textBrush, 0, 0);
                            g.ResetTransform();
                        }
                    }
                }

                // Angle scale on the inner ring: i runs from 180 down to -175 in steps of 5,
                // giving 72 ticks. Rotating by i + 90 turns the local Y axis toward the centre, so
                // each 5-pixel tick and its label point inward.
                for (int i = 180; i > -180; i -= 5)
                {
                    // Place the origin in the middle of the smithchart. After traslation the origin is the Smithchart's center (mainCenter)
                    System.Drawing.Point mainOrg = new System.Drawing.Point(0, 0);
                    System.Drawing.Point textpos = new System.Drawing.Point();
                    textpos.X = (int)(Math.Cos(i * Math.PI / 180) * (mainRadius + borderOffset));
                    textpos.Y = (int)(Math.Sin(i * Math.PI / 180) * (mainRadius + borderOffset));
                    g.TranslateTransform(mainCenter.X + textpos.X, mainCenter.Y + textpos.Y);
                    g.RotateTransform(i + 90);
                    g.DrawLine(mPen, mainOrg.X, mainOrg.Y, mainOrg.X, mainOrg.Y + 5);

                    if (i == 180)
                    {
                        g.DrawString("±180", mFont, textBrush, 0, 6, stringAlignment);
                    }
                    else if (i % 10 == 0)
                    {
                        // Labels every 10 degrees with -i because screen Y grows downward, so the
                        // tick above the centre (i = -90) reads 90.
                        g.DrawString((-i).ToString(), mFont, textBrush, 0, 6, stringAlignment);
                    }
                    g.ResetTransform();
                }
                // Second scale on the outer ring: 250 ticks starting at 180 degrees, each 1.44
                // degrees apart.
                int div = 250;
                for (int i = 0; i < div; i++)
                {
                    System.Drawing.Point mainOrg = new System.Drawing.Point(0, 0);
                    float degree = i * 360f / div + 180;  // -180 to 180 angles
                    System.Drawing.Point textpos = new System.Drawing.Point();
                    textpos.X = (int)(Math.Cos(degree * Math.PI / 180) * (mainRadius + 2 * borderOffset));
                    textpos.Y = (int)(Math.Sin(degree * Math.PI / 180) * (mainRadius + 2 * borderOffset));
                    g.TranslateTransform(mainCenter.X + textpos.X, mainCenter.Y + textpos.Y);
                    g.RotateTransform(degree + 90);
                    if ((i % 5) == 0)
                    {
                        g.DrawLine(mPen, mainOrg.X, mainOrg.Y, mainOrg.X, mainOrg.Y + 5);
                        // Every fifth tick is longer and labelled i/500, so the labels step by
                        // 0.01 from 0 to 0.49 and a full turn spans 0.5.
                        g.DrawString((i / 500f).ToString(), mFont, textBrush, 0, 6, stringAlignment);
                    }
                    else
                    {
                        {
                            g.DrawLine(mPen, mainOrg.X, mainOrg.Y, mainOrg.X, mainOrg.Y + 3);
                        }
                    }
                    g.ResetTransform();
                }

                // Place Phi symbol aside SmithChart external circle.
                mFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.ToString(),
                                            12,
                                            System.Drawing.FontStyle.Bold);
                // The φ symbol sits at 4 degrees, 5 pixels outside the inner ring, in a 12 point
                // font that is set back to 8 point after the λ symbol.
                System.Drawing.Point textpos1 = new System.Drawing.Point();
                textpos1.X = (int)(Math.Cos(4 * Math.PI / 180) * (mainRadius + borderOffset + 5));
                textpos1.Y = (int)(Math.Sin(4 * Math.PI / 180) * (mainRadius + borderOffset + 5));
                g.TranslateTransform(mainCenter.X + textpos1.X, mainCenter.Y + textpos1.Y);
                g.RotateTransform((float)94);
                g.DrawString("φ", mFont, textBrush, 0, 6, stringAlignment);
                g.ResetTransform();

                // Place Λ symbol aside SmithChart external circle
                System.Drawing.Point textpos2 = new System.Drawing.Point();
                // The λ symbol sits at 182.5 degrees, just outside the outer ring.
                textpos2.X = (int)(Math.Cos(182.5 * Math.PI / 180) * (mainRadius + 2 * (borderOffset + 3)));
                textpos2.Y = (int)(Math.Sin(182.5 * Math.PI / 180) * (mainRadius + 2 * (borderOffset + 3)));
                g.TranslateTransform(mainCenter.X + textpos2.X, mainCenter.Y + textpos2.Y);
                g.RotateTransform(272.5f);
                g.DrawString("λ", mFont, textBrush, 0, 6, stringAlignment);
                g.ResetTransform();

                // Place font back to 8 pt bolded
                mFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.ToString(),
                                            8,
                                            System.Drawing.FontStyle.Bold);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Fits the chart to WindowSize. For 600 by 500 pixels, mainRadius is 250 - 75 = 175,
        /// mainCenter is (300, 250) and mainPos is (125, 75). A window whose smaller side is 150
        /// pixels or less gives a radius of 0 or less, and the resistance arcs are then skipped.
        /// </summary>
        private void InitGraph(System.Drawing.Graphics g)
        {
            try
            {
                mainRadius = Math.Min(WindowSize.Height, WindowSize.Width) / 2 - border;
                mainCenter.X = WindowSize.Width / 2;
                mainCenter.Y = WindowSize.Height / 2;
                mainPos.X = WindowSize.Width / 2 - mainRadius;
                mainPos.Y = WindowSize.Height / 2 - mainRadius;

                mPen.Color = System.Drawing.Color.Black;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            }
            catch (Exception)
            {
            }
        }

        public override float GetAxisDataFromImgData(int aImgData)
        {
            // Returns 0 for every input; only the value-to-pixel direction is computed.
            return 0;
        }
        /// <summary>
        /// Always requests the out-of-bound check.
        /// </summary>
        public override int GetImgDataFromAxisData(float mAxisData)
        {
            return GetImgDataFromAxisData(mAxisData, true);
        }

        public override int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck)
        {
            if (mAxisData < 1.0f)
            {
                return 0;
            }
            // Simplifies to mainRadius*(s-1)/(s+1), the reflection coefficient magnitude for SWR
            // s, in pixels. With mainRadius 175 and s=3 it yields 87.
            float intRes = (int)(mainRadius - 2 * (mainRadius - (mainRadius * mAxisData / (mAxisData + 1))));
            if (aOutOfBoundCheck && (intRes > mainRadius))
            {
                // Reports a radius beyond the main circle through OutOfBoundEvent with Width
                // orientation, and still returns that radius.
                OutOfBoundEvent((int)intRes, mainRadius, OutOfBoundOrientation.Width);
            }
            return (int)intRes;
        }

        /// <summary>
        /// Maps a normalised resistance r and reactance x to the pixel point where their chart
        /// circles cross. With both zero it returns the left edge of the main circle. With zero
        /// reactance the point lies on the horizontal line at mainCenter.X + R*(r-1)/(r+1), so r=1
        /// is the centre and r=3 is R/2 to its right.
        /// </summary>
        public System.Drawing.Point GetImgDataFromAxisData(LVGraphicSWRCurve smithPoint)
        {
            if ((smithPoint.Reactance == 0) && (smithPoint.Resistance == 0))
            {
                System.Drawing.Point ret = new System.Drawing.Point(mainPos.X,
                                                 mainCenter.Y);
                return ret;
            }
            if (smithPoint.Reactance == 0)
            {
                System.Drawing.Point ret = new System.Drawing.Point(mainCenter.X - (int)(mainRadius - 2 * (mainRadius * smithPoint.Resistance / (smithPoint.Resistance + 1))),
                                                 mainCenter.Y);
                return ret;
            }

            System.Drawing.Point Horizontal = new System.Drawing.Point();
            System.Drawing.Point Vertical = new System.Drawing.Point();

            // DYHorizontal is the reactance circle's radius b = R/x and DXHorizontal the
            // resistance circle's radius a = R/(r+1). Both circles pass through the right edge
            // point, and DXOff is the length of their common chord from that point,
            // 2ab/sqrt(a²+b²).
            float DYHorizontal = mainRadius / smithPoint.Reactance;
            float DXHorizontal = (mainRadius - mainRadius * smithPoint.Resistance / (smithPoint.Resistance + 1));
            float DXOff = (2 * DXHorizontal * DYHorizontal) /
                          ((float)Math.Sqrt(DXHorizontal * DXHorizontal + DYHorizontal * DYHorizontal));
            Horizontal.X = (int)(mainPos.X + (2) * mainRadius - DXHorizontal);
            Horizontal.Y = mainCenter.Y;
            Vertical.X = mainPos.X + 2 * mainRadius;
            Vertical.Y = (int)(mainCenter.Y - DYHorizontal);
            // Horizontal and Vertical are the two circles' centres, and the chord runs
            // perpendicular to the line joining them. With R=100, r=1 and x=1: a=50, b=100, DXOff
            // is about 89.4 and the slope is 0.5, giving an offset of (80, 40) and the point
            // (mainCenter.X + 20, mainCenter.Y - 40).
            float HypLg = -(float)(Vertical.X - Horizontal.X) / (Vertical.Y - Horizontal.Y);
            System.Drawing.Point Offset = new System.Drawing.Point();
            Offset.X = (int)Math.Sqrt((DXOff * DXOff) / (1 + (HypLg * HypLg)));
            // A negative reactance gives a negative slope, so the point falls below the line.
            // Offset.X comes from a square root, so the point is placed left of the right edge.
            Offset.Y = (int)(HypLg * Offset.X);
            Offset.X = mainCenter.X + mainRadius - Offset.X;
            Offset.Y = mainCenter.Y - Offset.Y;

            return Offset;
        }

        /// <summary>
        /// Returns the point's angle in degrees about Center, counter-clockwise from the right on
        /// screen, above -180 and up to 180. Atan covers only the right half-plane, so the branches
        /// below shift points left of the centre: a point at (-10, -10) relative to the centre gets
        /// -45 from Atan, corrected to 135. A point directly left yields 180, and the centre itself
        /// yields 0.
        /// </summary>
        public float CalculateAngle(System.Drawing.Point smithPoint)
        {
            float angle;
            if (smithPoint.Equals(this.Center))
            {
                angle = 0;
            }
            else
            {
                angle = (float)(-Math.Atan(((double)(smithPoint.Y - this.Center.Y) / (double)(smithPoint.X - this.Center.X))) * 180 / Math.PI);
            }
            if (angle == 0 && smithPoint.X < this.Center.X)
            {
                angle = 180;
            }
            else if (smithPoint.X < this.Center.X && smithPoint.Y > this.Center.Y)
            {
                angle = -180 + angle;
            }
            else if (smithPoint.X < this.Center.X && smithPoint.Y < this.Center.Y)
            {
                angle = 180 + angle;
            }
            return angle;
        }

        public float CalculateAngle(float aReactance, float aResistance)
        {
            // This function is simply a shortcut to the CalculateAngle function
            LVGraphicSWRCurve temp = new LVGraphicSWRCurve();
            // A temporary curve object lets the pair go through the point conversion above; the
            // argument order is reactance first.
            temp.Axis = this;
            temp.Reactance = aReactance;
            temp.Resistance = aResistance;
            return CalculateAngle(temp.ReactanceResistancePoint);
        }
    }
}
