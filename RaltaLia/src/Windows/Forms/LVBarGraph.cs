/*
 * Draws a horizontal bar of equal, separately coloured divisions onto a Graphics surface at the
 * base class's VisibleWindowLocation, with a vertical cursor line and value labels under each
 * division boundary. The scale runs from MinScaleValue at the left edge to MaxScaleValue at the
 * right, and the cursor is placed on that scale. The setters keep CursorPosition at or below the
 * maximum and pull it up when the minimum is raised past it; Draw reads all of this on each call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Bar graph with divisions and cursors.
	/// Usually used to display the frequency spectrum calculated through GetSpectrumamplitudes.
    /// </summary>
    internal class LVBarGraph : LVGraphicDrawable
    {
        /// <summary>
        /// Fixed at construction; it sets the colour array length and the number of bars and
        /// labels.
        /// </summary>
        int nbDivisions;
        Size sizeDivisions;
        Color[] divisionColor;
        float minScaleValue;
        float maxScaleValue = 100;
        float cursorPosition = 75;
        string precision = "N0";
        System.Drawing.Font font = new System.Drawing.Font("Arial", 7.5f);
        string units = "";
        int offsetWidth = 40;
        int offsetHeight = 30;

        /// <summary>
        /// Constructor
        /// </summary>
        public LVBarGraph(int nbDivision, Size sizeDivision)
        {
            nbDivisions = nbDivision;
			sizeDivisions = sizeDivision;
			divisionColor = new Color[nbDivisions];
            for (int i = 0; i < divisionColor.Length; i++)
            {
                divisionColor[i] = Color.LightGreen;
            }
        }

        /// <summary>
        /// One color per division
        /// </summary>
        public Color[] DivisionColor
        {
            // Returns the live array, so callers recolour divisions by assigning its elements; its
            // length equals the division count.
            get { return divisionColor; }
        }

        /// <summary>
        /// Position of the cursor on the graphic
        /// </summary>
        public float CursorPosition
        {
            get { return cursorPosition; }
            set 
            {
                // Only the upper bound is enforced here; a value below MinScaleValue is stored as
                // is.
                if (value > maxScaleValue) 
                {
                    cursorPosition = maxScaleValue;
                }
                else 
                {
                    cursorPosition = value;
                }
            }
        }

        public float MaxScaleValue
        {
            get { return maxScaleValue; }
            set 
            { 
                maxScaleValue = value;
                // Lowering the maximum below the cursor moves the cursor to the new maximum.
                if (cursorPosition > maxScaleValue)
                {
                    cursorPosition = maxScaleValue;
                }   
            }
        }

        public float MinScaleValue
        {
            get { return minScaleValue; }
            set 
            {
                minScaleValue = value;
                if (cursorPosition < minScaleValue)
                {
                    cursorPosition = minScaleValue;
                }
            }
        }

        public Font Font
        {
            set { font = value; }
        }

        public string Precision
        {
            get { return precision; }
            set { precision = value; }
        }

		public string Units
		{
            get { return units; }
            set { units = value; }
		}

        public override void Draw(Graphics g)
        {
            base.Draw(g);

            Rectangle[] graph = new Rectangle[nbDivisions];
            Pen drawPen = new Pen(Color.Black);

            //Draw graph
            for (int i = 0; i < nbDivisions; i++)
            {
                SolidBrush drawBrush = new SolidBrush(divisionColor[i]);
                graph[i] = new Rectangle(new Point(VisibleWindowLocation.X + sizeDivisions.Width * i + offsetWidth / 2, VisibleWindowLocation.Y + offsetHeight / 2), sizeDivisions);
                g.FillRectangle(drawBrush, graph[i]);
            }
            g.DrawRectangles(drawPen, graph);
			
            //Draw cursor
            float cursorLocationXChart = offsetWidth / 2 + (cursorPosition - minScaleValue) * sizeDivisions.Width * nbDivisions / (maxScaleValue - minScaleValue);
            // The line overhangs the bars by a quarter of offsetHeight above and below, since the
            // bars start half of offsetHeight down.
            g.DrawLine(drawPen, new PointF(VisibleWindowLocation.X + cursorLocationXChart, VisibleWindowLocation.Y + offsetHeight * 0.25f),
                                new PointF(VisibleWindowLocation.X + cursorLocationXChart, VisibleWindowLocation.Y + offsetHeight * 0.75f + sizeDivisions.Height));

            SolidBrush textBrush = new SolidBrush(Color.Black);

            // One label per boundary, so nbDivisions + 1 labels: 0..100 over 10 divisions reads 0,
            // 10, ..., 100 under "N0".
            for (int i = 0; i <= nbDivisions; i++)
            {
                string text = (minScaleValue + i * (maxScaleValue - minScaleValue) / nbDivisions).ToString(precision) + units;
                float offsetText = text.Length * font.SizeInPoints / 3; //Le texte est divisé par 3 car le format de base est un string de 3 caractères.
                //Les divisions du texte sont centrés sur l'axe des x
                PointF location = new PointF(VisibleWindowLocation.X + offsetWidth / 2 + i * sizeDivisions.Width - offsetText,
                                VisibleWindowLocation.Y + offsetHeight / 2 + sizeDivisions.Height + font.SizeInPoints);
                // Each label sits one font size, in points, below the bottom of the bars.
                g.DrawString(text, font, textBrush, location);
            }
        }
    }
}
