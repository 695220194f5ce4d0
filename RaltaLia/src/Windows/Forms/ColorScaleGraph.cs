/*
 * Draws a vertical colour key onto a Graphics surface, placed from the base class's
 * VisibleWindowLocation, and maps numeric values to the same colours. Draw paints either one solid
 * band per colour or, in gradient mode, one blended band between each pair of neighbouring
 * colours, then writes a title and one label per colour to the right. The labels and
 * GetColorFromValue share one scale: colour index k stands for MinValue + k * StepValue, counted
 * from the top or, when TopToBottomStep is false, from the bottom. The properties only store
 * values; nothing changes on screen until Draw runs again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Graph composed of several divisions with different colors
    /// </summary>
    internal class ColorScaleGraph :LVGraphicDrawable
    {
        //Protected data
        private Color[] divisionColor;
        /// <summary>
        /// Value of colour index 0, used by both the labels and the colour lookup.
        /// </summary>
        private double minValue;
        /// <summary>
        /// Value span between neighbouring colour indices; GetColorFromValue divides by it.
        /// </summary>
        private double stepValue = 1;
        private Size sizeDivisions;
        private bool topToBottomStep = true;
        /// <summary>
        /// .NET numeric format string for the labels; "N1" shows one decimal.
        /// </summary>
        private string scalePrecision = "N1";
        private string units = "";
        private string graphTitle = "";
        private bool gradient;
        private System.Drawing.Font font = new System.Drawing.Font("Arial", 9);
        private System.Drawing.Font titleFont = new System.Drawing.Font("Arial", 11, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Margins: half of offsetWidth lies left of the bands and half of offsetHeight above them.
        /// </summary>
        int offsetWidth = 40;
        int offsetHeight = 30;
        /// <summary>
        /// When true, the label for index 0 reads "Ref" instead of its value.
        /// </summary>
        bool reference = true;

        /// <summary>
        /// ColorScaleGraph constructor
        /// </summary>
        public ColorScaleGraph(Color [] colorRange, Size sizeDivision)
		{
            // Stored as given, without the 1-pixel minimum that the SizeDivisions setter applies.
            sizeDivisions = sizeDivision;
			divisionColor = colorRange;
		}

        /// <summary>
        /// Draw the graph
        /// </summary>
        public override void Draw(Graphics g)
        {
			base.Draw (g);
            
            // Gradient mode draws one band fewer than there are colours, so labels land on band
            // boundaries; solid mode draws one band per colour with labels at band centres.
            if (gradient)
                DrawDivisionsWithGradient(g); //Draw 1 division with gradient
            else
                DrawDivisions(g); //Draw 1 division with one color

            DrawText(g);
        }

        /// <summary>
        /// Draw the divisions without gradient
        /// </summary>
        private void DrawDivisions(Graphics g)
        {
            // The rectangles are kept so every outline can be drawn in one call after the fills.
            Rectangle[] myRectangle = new Rectangle[divisionColor.Length];
            SolidBrush drawBrush;

            for (int i = 0; i < divisionColor.Length; i++)
            {
                // All bands share one x and stack downward, band i starting i band heights below
                // the top margin; with offsetWidth 40 and offsetHeight 30, band 0 starts 20 right
                // of and 15 below VisibleWindowLocation.
                int x = (int)System.Math.Round(VisibleWindowLocation.X + offsetWidth / 2f);
                int y = (int)System.Math.Round(VisibleWindowLocation.Y + sizeDivisions.Height * i + offsetHeight / 2f);
                Point originPoint = new Point(x, y);
                myRectangle[i] = new Rectangle(originPoint, sizeDivisions);
                drawBrush = new SolidBrush(divisionColor[i]);
                g.FillRectangle(drawBrush, myRectangle[i]);
            }

            Pen drawPen = new Pen(System.Drawing.Color.Black);
            // Outlines come after all the fills so no fill covers a border.
            g.DrawRectangles(drawPen, myRectangle);
        }

        /// <summary>
        /// Draw the divisions with a gradient
        /// </summary>
        private void DrawDivisionsWithGradient(Graphics g)
        {
            // n colours give n - 1 bands; band i blends colour i at its top into colour i + 1 at
            // its bottom.
            Rectangle[] myRectangle = new Rectangle[divisionColor.Length - 1];            

            for (int i = 0; i < divisionColor.Length - 1; i++)
            {
                int x = (int)System.Math.Round(VisibleWindowLocation.X + offsetWidth / 2f);
                int y = (int)System.Math.Round(VisibleWindowLocation.Y + sizeDivisions.Height * i + offsetHeight / 2f);
                Point originPoint = new Point(x, y);
                myRectangle[i] = new Rectangle(originPoint, sizeDivisions);
                // The gradient line runs vertically from one pixel above the band to its bottom
                // edge, so the blend goes top to bottom.
                Point originDegrade = new Point(originPoint.X, originPoint.Y - 1);
                Point finalDegrade = new Point(originPoint.X, originPoint.Y + sizeDivisions.Height);
                LinearGradientBrush drawSolid = new LinearGradientBrush(originDegrade, finalDegrade ,
                                                     divisionColor[i], divisionColor[i + 1]);
                // Gradient bands get no outline.
                g.FillRectangle(drawSolid, originPoint.X, originPoint.Y, sizeDivisions.Width, sizeDivisions.Height);
			}
			
		}

        /// <summary>
        /// Draw the instruction text
        /// </summary>
        private void DrawText(Graphics g)
        {
            Brush textBrush = new SolidBrush(Color.Black);

            //Draw Title
            DrawTitle(g, textBrush);
            
            //Draw Graph
            for (int i = 0; i < divisionColor.Length; i++)
            {
                // The label at row i shows index i, or index n - 1 - i when the order is reversed,
                // so with 5 colours and TopToBottomStep false the top label is index 4.
                int div = TopToBottomStep ? i : divisionColor.Length - 1 - i;

                string text;
                if (div == 0 && Reference)
                    text = "Ref";
                else
                    text = (div * stepValue + minValue).ToString(scalePrecision) + units;

                SizeF size = g.MeasureString(text, font);
                float x = VisibleWindowLocation.X + offsetWidth / 2 + sizeDivisions.Width;
                // Centres the text vertically on the top edge of row i; offsetHeight / 2 is
                // integer division here.
                float y = VisibleWindowLocation.Y + offsetHeight / 2 + i * sizeDivisions.Height - size.Height / 2;
                //If in edition mode (fixed color division) the text is displayed in the middle instead of at the boundary
                if (!gradient)
                    y += sizeDivisions.Height / 2;
                g.DrawString(text, font, textBrush, new PointF(x, y));
            }
            
        }

        /// <summary>
        /// Draw the graph title
        /// </summary>
        private void DrawTitle(Graphics g, Brush brush)
        {
            //Draw Title
            SizeF size = g.MeasureString(graphTitle, titleFont);
            int graphCenter = VisibleWindowLocation.X + offsetWidth / 2 + SizeDivisions.Width / 2;
            // x centres the title over the bands; y is measured from the top of the surface,
            // ignoring VisibleWindowLocation.Y, and lies one and a half title-font heights above
            // offsetHeight / 2.
            g.DrawString(graphTitle, titleFont, brush, new Point((int)(graphCenter - size.Width / 2), (int)(offsetHeight/2 - titleFont.Height*1.5)));
        }

        /// <summary>
        /// Total height in pixels
        /// </summary>
        public int Height
        {
            // Band count times band height plus one title-font height; the offset margins are not
            // included.
            get { return divisionColor.Length * sizeDivisions.Height + titleFont.Height; }
        }

        public int OffsetHeight
        {
            get { return offsetHeight; }
            set { offsetHeight = value; }
        }

        public int OffsetWidth
        {
            get { return offsetWidth; }
            set { offsetWidth = value; }
        }

        public System.Drawing.Size SizeDivisions
        {
            get { return sizeDivisions; }
            // Each dimension is raised to at least 1 pixel.
            set { sizeDivisions = new Size(System.Math.Max(1, value.Width), System.Math.Max(1, value.Height)); }
        }

        /// <summary>
        /// Set the order in which the division are displayed
        /// </summary>
        public bool TopToBottomStep
        {
            get { return topToBottomStep; }
            set { topToBottomStep = value; }
        }

        /// <summary>
        /// Set volatge range for a single division
        /// </summary>
        public double StepValue
        {
            get { return stepValue; }
            set { stepValue = value; }
        }

        /// <summary>
        /// Minimum voltage (bottom of graph)
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
            set {minValue = value;}
        }

        public string GraphTitle
        {
            get { return graphTitle; }
            set { graphTitle = value; }
        }

        public bool Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        public bool Gradient
        {
            get { return gradient; }
            set { gradient = value; }
        }

		/// <summary>
		/// Array of colors. One color per division
		/// </summary>
		public Color[] DivisionColor
		{
			get {return divisionColor;}
			set	{divisionColor = value;}
		}
		#region GetColor
		/// <summary>
		/// Fonction qui retourne la couleur en fonction d'une valeur
		/// </summary>
		/// <param name="value">valeur pour laquel on recherche la couleur</param>
		/// <returns>couleur en fonction de la valeur</returns>
		public Color GetColorFromValue(float value)
		{
			// Index of the step holding the value: MinValue 0, StepValue 10 and value 25 give 2;
			// values below MinValue give negative indices.
			int division = (int)System.Math.Floor((value - minValue) / stepValue);

			// The two colours bounding the step; in reversed order they are counted from the end
			// of the array, and color2 then lies one index below color1.
			int color1 = topToBottomStep ? division : divisionColor.Length - 1 - division;
			int color2 = topToBottomStep ? division + 1 : divisionColor.Length - 2 - division;
            if (gradient)
            {
                // An index below 0 returns the first colour and one past the end returns the last,
                // so out-of-range values stick to the array ends; which end a low or high value
                // reaches depends on TopToBottomStep.
                if (color1 < 0 || color2 < 0)
                    return divisionColor[0];
                if (color1 > divisionColor.GetLength(0) - 1 || color2 > divisionColor.GetLength(0) - 1)
                    return divisionColor[divisionColor.GetLength(0) - 1];

                // Position inside the step, from 0 up to but not reaching 1: value 25 with
                // MinValue 0 and StepValue 10 gives 0.5.
                float proportion = (float)(value - (division * (float)stepValue + minValue)) / (float)stepValue;

                //déterminer la valeur r g et b
                int r = divisionColor[color1].R + (int)((divisionColor[color2].R - divisionColor[color1].R) * proportion);
                int g = divisionColor[color1].G + (int)((divisionColor[color2].G - divisionColor[color1].G) * proportion);
                int b = divisionColor[color1].B + (int)((divisionColor[color2].B - divisionColor[color1].B) * proportion);

                // Keeps each channel within 0..255, since Color.FromArgb throws on values outside
                // that range.
                if (r < 0)
                    r = 0;
                if (r > 255)
                    r = 255;
                if (g < 0)
                    g = 0;
                if (g > 255)
                    g = 255;
                if (b < 0)
                    b = 0;
                if (b > 255)
                    b = 255;

                return Color.FromArgb(r, g, b);
            }
            else
            {
                // Without gradient each step maps to a single colour, and an index off either end
                // returns the first colour.
                if (color1 < 0)
                    return divisionColor[0];
                if (color1 > divisionColor.GetLength(0) - 1)
                    return divisionColor[0];

                return divisionColor[color1];
            }
		}
		#endregion
	}
}
