/*
 * Builds contour lines from a grid of values and draws them. SetData runs marching squares: for
 * each threshold in ColorScale it scans every 2x2 cell of the grid and records segments, in data
 * coordinates, that cross the cell edges at their midpoints. Segments are grouped into one Contour
 * per color. Draw later maps each segment through HorizontalAxis and VerticalAxis to image
 * coordinates. ColorScale, Width, Height and the minimum offsets must be set before SetData, and
 * both axes must be set before Draw.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{   
    /// <summary>
    /// Description: Classe responsable du tracé de courbes de niveaux (Cartes [2 axes X,Y] & [3 données Z])
    /// </summary>     
    class LVGraphicContour : LVGraphicDrawable
    {

        #region Properties
        /// <summary>
        /// Each entry pairs a threshold (the key) with the color of the contour traced at that
        /// level, and SetData processes the entries in list order.
        /// </summary>
        public List<KeyValuePair<double, Color>> ColorScale { get; set; }
        /// <summary>
        /// Holds one Contour per color. AddContourSegment fills it, ClearData empties it, and Draw
        /// walks it in the order the colors first appeared.
        /// </summary>
        List<Contour> ContourArray{ get; set; }

        /// <summary>
        /// Axe horizontal
        /// </summary>
        public LVGraphicAxis HorizontalAxis { get; set; }

        /// <summary>
        /// Axe vertical
        /// </summary>
        public LVGraphicAxis VerticalAxis { get; set; }

        /// <summary>
        /// Largeur du graphique
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Haurteur du graphique
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// The minimum setters shift every endpoint that SetData computes, so a change only affects
        /// segments computed by later SetData calls.
        /// </summary>
        public float VerticalMin { set { verticalMin = value; } }

        public float VerticalMax { set { verticalMax = value; } }

        public float HorizontalMin { set { horizontalMin = value; } }

        public float HorizontalMax { set { horizontalMax = value; } }

        #endregion

        #region Private

        /// <summary>
        /// Valeur miminale Vertical
        /// </summary>
		float verticalMin;

        /// <summary>
        /// Valeur miminale Horizontal
        /// </summary>
		float horizontalMin;

        /// <summary>
        /// Valeur maximale Vertical
        /// </summary>
        float verticalMax;

        /// <summary>
        /// Valeur maximale Horizontal
        /// </summary>
        float horizontalMax;
        #endregion

        public LVGraphicContour()
        {
            ContourArray = new List<Contour>();
            ColorScale = new List<KeyValuePair<double, Color>>();
        }

        #region Draw functions

		/// <summary>
		/// Draws each contour's segments in that contour's color, then lets the base class draw any
		/// children.
		/// </summary>
		public override void Draw(Graphics g)
        {
            Pen pen;
            foreach (Contour contour in ContourArray)
            {
                if (contour != null)
                {
                    // pen refers to mPen itself, not a copy, so each contour recolors the shared
                    // pen, and the pen keeps the last contour's color after Draw.
                    pen = mPen;
                    pen.Color = contour.ContourColor;
                    foreach (Segment segment in contour.ContourSegments)
                    {
                        // Endpoints are stored in data units and converted only here, so a change
                        // to the axes shows on the next draw without recomputing.
                        g.DrawLine(pen, ToImgPoint(segment.StartPoint), ToImgPoint(segment.EndPoint));
                    }
                }
            }
            base.Draw(g);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Appends the segment to the contour of the same color, or creates that contour on the
        /// first segment of a new color. Because contours are created only here, each color ends up
        /// with a single contour.
        /// </summary>
        void AddContourSegment(PointF startPoint, PointF endPoint, Color color)
        {
            bool FoundContour = false;
            foreach (Contour contour in ContourArray)
            {
                if (contour.ContourColor == color)
                {
                    contour.ContourSegments.Add(new Segment(startPoint, endPoint));
                    FoundContour = true;
                }
            }
            if (!FoundContour)
            {
                Contour contour = new Contour(color);
               
                contour.ContourSegments.Add(new Segment(startPoint, endPoint));
                ContourArray.Add(contour);
            }
        }

        PointF ToImgPoint(PointF point)
        {
            // GetImgDataFromAxisData returns an int, so endpoints land on whole pixels before they
            // become a PointF.
            int x = HorizontalAxis.GetImgDataFromAxisData(point.X);
            int y = VerticalAxis.GetImgDataFromAxisData(point.Y);
            return new PointF(x, y);
        }
        #endregion

        /// <summary>
        /// Efface les contours calculés
        /// </summary>
        public void ClearData()
        {
            ContourArray.Clear();
        }


        /// <summary>
        /// Cell size is the extent divided by the sample count. For example, Width 100 with 5
        /// columns gives DW 20, so cell i spans x from 20*i to 20*i+20, shifted by horizontalMin.
        /// </summary>
        public void SetData(double[,] data)
        {
            int ih = 0;
            float DW = Width / data.GetLength(0);
            float DH = Height / data.GetLength(1);
            // Earlier segments are cleared first, so repeated calls replace the result rather than
            // add to it.
            ClearData();
            foreach (KeyValuePair<double, Color> c in ColorScale)
            {
                // Both loops stop one short so every cell has four corners. An array with a single
                // row or column therefore yields no segments.
                for (int i = 0; i < data.GetLength(0) - 1; i++)
                {
                    for (int l = 0; l < data.GetLength(1) - 1; l++)
                    {
                        // Corner bits are 8 for (i,l), 4 for (i,l+1), 2 for (i+1,l+1) and 1 for
                        // (i+1,l). The test is strict, so a sample equal to the threshold counts
                        // as below it.
                        if (data[i, l] > c.Key)
                            ih += 8;
                        if (data[i, l + 1] > c.Key)
                            ih += 4;
                        if (data[i + 1, l + 1] > c.Key)
                            ih += 2;
                        if (data[i + 1, l] > c.Key)
                            ih += 1;


                        System.Drawing.PointF startPoint, endPoint;
                        // A code and its complement (1 and 14, 3 and 12, and so on) split the cell
                        // the same way, so they share a segment. For example, if only (i,l)
                        // exceeds the key, ih is 8 and the segment runs from (i, l+0.5) to (i+0.5,
                        // l), cutting off that corner.
                        switch (ih)
                        {
                            // Retrieving quantification information about the square in which
                            // we are.
                            case 1:
                            case 14:
                                startPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, l * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 1) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            case 2:
                            case 13:
                                startPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l + 1) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 1) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            case 4:
                            case 11:
                                startPoint = new System.Drawing.PointF((i) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l + 1) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            case 7:
                            case 8:
                                startPoint = new System.Drawing.PointF((i) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            case 6:
                            case 9:
                                startPoint = new System.Drawing.PointF(i * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 1) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            // 3 or 12 means the (i+1) side differs from the (i) side, so a
                            // vertical segment runs at i+0.5. Likewise 6 or 9 gives a horizontal
                            // segment at l+0.5.
                            case 3:
                            case 12:
                                startPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, l * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l + 1) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            // In saddle cases the diagonal corners agree. 5 cuts off corners (i,l)
                            // and (i+1,l+1) with two separate segments, and 10 cuts off corners
                            // (i+1,l) and (i,l+1).
                            case 5:
                                startPoint = new System.Drawing.PointF(i * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, l * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                startPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l + 1) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 1) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            case 10:
                                startPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, l * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 1) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                startPoint = new System.Drawing.PointF((i) * DW + horizontalMin, (l + 0.5f) * DH + verticalMin);
                                endPoint = new System.Drawing.PointF((i + 0.5f) * DW + horizontalMin, (l + 1) * DH + verticalMin);
                                this.AddContourSegment(startPoint, endPoint, c.Value);
                                break;
                            // When all four corners fall on the same side of the threshold, no
                            // line crosses the cell.
                            case 0:
                            case 15:
                                break;
                        }
                        // ih accumulates with +=, so it must be reset here, or the next cell's
                        // code would include this cell's bits.
                        ih = 0;
                    }
                }
            }
        }

        /// <summary>
        /// A color and the unordered list of segments traced at that level. The parameterless
        /// constructor defaults the color to black.
        /// </summary>
        private class Contour
        {
            public Contour() : this(Color.Black) { }
            public Contour(Color color)
            {
                this.ContourColor = color;
                this.ContourSegments = new List<Segment>();
            }
            public List<Segment> ContourSegments { get; set; }
            public Color ContourColor { get; set; }
        }

        /// <summary>
        /// Stores the two endpoints in data coordinates, not pixels.
        /// </summary>
        private class Segment
        {
            public Segment() : this(new PointF(), new PointF()) { }
            public Segment(PointF startPoint, PointF endPoint)
            {
                this.StartPoint = startPoint;
                this.EndPoint = endPoint;
            }
            public PointF StartPoint { get; set; }
            public PointF EndPoint { get; set; }
        }
    }
}
