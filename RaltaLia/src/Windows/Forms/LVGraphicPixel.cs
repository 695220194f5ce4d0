using System;
using System.Collections.Generic;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Draws a grid of coloured cells in one of two ways. Cells are either rectangles sized from
    /// each cell's data, or single points with the gaps filled by colour blending.
    /// </summary>
    class LVGraphicPixel : LVGraphicDrawable
	{
		private bool isInterpolated;
        private LVGraphicAxis mHorizontalAxis;
        private LVGraphicAxis mVerticalAxis;
        private LVGraphicPixelData[,] pixelsData;
        private Rectangle[,] pixels;
        /// <summary>
        /// Only written in SetSize, where every entry is black. It is the reference colour each
        /// cell is tested against before drawing.
        /// </summary>
        private Color[,] pixelsColor;
        private readonly object pixelsLock = new object();

		#region .Net specific

		/// <summary>
		/// Leaves the arrays null; SetSize must run before Draw, or nothing of the map is drawn.
		/// </summary>
		public LVGraphicPixel()
		{}

        public LVGraphicPixel(int width, int height)
		{
            this.SetSize(width, height);
		}

        /// <summary>
        /// Set size of the internal arrays. This method rebuild the arrays.
        /// </summary>
        public void SetSize(int width, int height)
        {
            // Replaces all three arrays and discards previous cell data. Index order is [column,
            // row].
            pixels = new Rectangle[width, height];
            pixelsData = new LVGraphicPixelData[width, height];
            pixelsColor = new Color[width, height];

            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    pixels[i, j] = new Rectangle();
                    pixelsData[i, j] = new LVGraphicPixelData();
                    pixelsColor[i, j] = Color.Black;
                }
            }
        }
        #endregion

        #region Drawing function

		public bool IsInterpolated
		{
			get
			{
				return this.isInterpolated;
			}
			set
			{
				this.isInterpolated = value;
			}
		}

        public Rectangle[,] Pixels
        {
            get 
            {
                lock(pixelsLock)
                    return this.pixels; 
            }
            set 
            {
                lock (pixelsLock)
                    this.pixels = value; 
            }
        }

        public LVGraphicPixelData[,] PixelsData
        {
            get
            {
                lock (pixelsLock)
                    return this.pixelsData;
            }
            set
            {
                lock (pixelsLock)
                    this.pixelsData = value;
            }
        }

        public LVGraphicAxis HorizontalAxis
		{
            get { return this.mHorizontalAxis; }
            set { this.mHorizontalAxis = value; }
		}

        public LVGraphicAxis VerticalAxis
        {
            get { return this.mVerticalAxis; }
            set { this.mVerticalAxis = value; }
        }


        #region Draw Methods

        /// <summary>
        /// Draw the pixels to the graphic
        /// </summary>
        /// <param name="g">Graphic on which pixels are to be drawed</param>
        public override void Draw(Graphics g)
        {
            // Any exception, such as null arrays or unset axes, drops the whole map for this draw.
            // Child drawables are still drawn afterwards.
            try
            {
                // Drawing is done under the pen's lock because its colour is changed for each
                // colour group.
                lock (mPen)
                {
                    Dictionary<Color, List<Rectangle>> drawDictionary;

                    // Cells are grouped by colour, so each colour takes one fill call and one
                    // outline call instead of one per cell.
                    if (isInterpolated)
                        drawDictionary = BuildInterpolatedDictionary();
                    else
                        drawDictionary = BuildFlatDictionary();

                    foreach (Color color in drawDictionary.Keys)
                    {
                        mPen.Color = color;
                        // Every list has at least one rectangle, since a list is only created
                        // together with its first entry.
                        using (SolidBrush brush = new SolidBrush(color))
                            g.FillRectangles(brush, drawDictionary[color].ToArray());
                        g.DrawRectangles(mPen, drawDictionary[color].ToArray());
                    }
                }
            }
            catch { }

            // Make drawable object draw child children if they exist.
            base.Draw(g);
        }


        /// <summary>
        /// Creates the processed color dictionnary from the pixels and the colors in local memmory;
        /// this is used when the pixels are drawn in interpolated mode (each pixel is the center of a color)
        /// </summary>
        /// <returns></returns>
        private Dictionary<Color, List<Rectangle>> BuildInterpolatedDictionary()
        {
			// Each cell becomes one pixel at its mapped position. The pixels between it and its
			// right neighbour, its row-1 neighbour and the diagonal between them are filled with
			// blended colours.
			int newX, newY;

            Dictionary<Color, List<Rectangle>> drawDictionary = new Dictionary<Color, List<Rectangle>>();
            drawDictionary.Clear();
            // pixelsColor is all black, so a cell is processed only when its ARGB differs from
            // opaque black. Black cells, and the fills that would start from them, are skipped.
            for (int iCurrentColumn = 0; iCurrentColumn < pixels.GetLength(0); iCurrentColumn++)
            {
                for (int iCurrentRow = 0; iCurrentRow < pixels.GetLength(1); iCurrentRow++)
                {
                    // Check if we have a change of color for this pixel; if we do, process it,
                    // if not, there is no need to draw it
                    if (pixelsColor[iCurrentColumn, iCurrentRow].ToArgb() != pixelsData[iCurrentColumn, iCurrentRow].Color.ToArgb())
                    {
                        // Convert the logical points to screen coordinates (points are returned as center of pixel)
						newX = mHorizontalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].X);
						newY = mVerticalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].Y);

                        // Save the changes and flag the pixel as changed
                        pixels[iCurrentColumn, iCurrentRow].X = newX;
                        pixels[iCurrentColumn, iCurrentRow].Y = newY;
                        pixels[iCurrentColumn, iCurrentRow].Width = 1;
                        pixels[iCurrentColumn, iCurrentRow].Height = 1;

                        // Add the calculated point to the dictionary
                        AddPixelToDictionnary(drawDictionary, pixelsData[iCurrentColumn, iCurrentRow].Color, pixels[iCurrentColumn, iCurrentRow]);

                        // if we are drawing a pixel that has 4 neighbours (excluding
                        // the ones that are outside the array), then handle the 3
                        // interpolated pixels
                        if ((iCurrentColumn + 1 < pixelsData.GetLength(0)) && (iCurrentRow != 0))
                        {
                            // Interior cell: all three directions are filled if any one of the
                            // three pairs is at least partly in view.
                            if ((IsPixelsInView(pixelsData[iCurrentColumn, iCurrentRow], pixelsData[iCurrentColumn + 1, iCurrentRow])) ||
                                (IsPixelsInView(pixelsData[iCurrentColumn + 1, iCurrentRow], pixelsData[iCurrentColumn + 1, iCurrentRow - 1])) ||
                                (IsPixelsInView(pixelsData[iCurrentColumn, iCurrentRow], pixelsData[iCurrentColumn, iCurrentRow - 1])))
                            {
                                AddInterpolatedPixelsToDictionnary(
                                        drawDictionary,
                                        pixelsData[iCurrentColumn, iCurrentRow],
                                        pixelsData[iCurrentColumn + 1, iCurrentRow],
                                        pixelsData[iCurrentColumn, iCurrentRow - 1],
                                        pixelsData[iCurrentColumn + 1, iCurrentRow - 1]);
                            }
                        }

                        // if we are drawing the last pixel of a row, then we only have one
                        // interpolation and we can skip the two first steps
                        else if ((iCurrentColumn + 1 >= pixelsData.GetLength(0)) && (iCurrentRow != 0))
                        {

                            // The last column has no right neighbour, so only the vertical run is
                            // filled.
                            if (IsPixelsInView(pixelsData[iCurrentColumn, iCurrentRow], pixelsData[iCurrentColumn, iCurrentRow - 1]))
                            {
                                AddInterpolatedPixelsToDictionnary(
                                    drawDictionary,
                                    pixelsData[iCurrentColumn, iCurrentRow],
                                    null,
                                    pixelsData[iCurrentColumn, iCurrentRow - 1],
                                    null);
                            }
                        }
                        // manage the first (bottom) row; only horizontal interpolation
                        else if ((iCurrentColumn + 1 < pixelsData.GetLength(0)) && (iCurrentRow == 0))
                        {
                            // Row 0 has no row-1 neighbour, so only the horizontal run is filled.
                            // The cell in the last column of row 0 gets no fill.
                            if (IsPixelsInView(pixelsData[iCurrentColumn, iCurrentRow], pixelsData[iCurrentColumn + 1, iCurrentRow]))
                            {
                                AddInterpolatedPixelsToDictionnary(
                                    drawDictionary,
                                    pixelsData[iCurrentColumn, iCurrentRow],
                                    pixelsData[iCurrentColumn + 1, iCurrentRow],
                                    null,
                                    null);
                            }
                        }
                    }
                }
            }
            return drawDictionary;
        }


        /// <summary>
        /// Creates the processed color dictionnary from the pixels and the colors in local memmory;
        /// this is used when the pixels are drawn in the conventional way (each pixel is a rectangle)
        /// </summary>
        /// <returns></returns>
        private Dictionary<Color, List<Rectangle>> BuildFlatDictionary()
        {
			// Each cell becomes a rectangle whose size is its data Width and Height mapped to
			// pixels.
			int newX, newY, newWidth, newHeight;

            Dictionary<Color, List<Rectangle>> drawDictionary = new Dictionary<Color, List<Rectangle>>();
            drawDictionary.Clear();
            // Same black test as in the interpolated mode.
            for (int iCurrentColumn = 0; iCurrentColumn < pixels.GetLength(0); iCurrentColumn++)
            {
                for (int iCurrentRow = 0; iCurrentRow < pixels.GetLength(1); iCurrentRow++)
                {
                    // Check if we have a change of color for this pixel; if we do, process it,
                    // if not, there is no need to draw it
                    if (pixelsColor[iCurrentColumn, iCurrentRow].ToArgb() != pixelsData[iCurrentColumn, iCurrentRow].Color.ToArgb())
                    {
                        // Convert the logical points to screen coordinates
						newX = mHorizontalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].X);
                        newY = mVerticalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].Y);
                        // Abs keeps the size positive when an axis maps larger values to smaller
                        // pixel coordinates. Example: X at 200 and X + Width at 210 give width 10.
                        newWidth = System.Math.Abs(mHorizontalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].X + pixelsData[iCurrentColumn, iCurrentRow].Width) - newX);
                        newHeight = System.Math.Abs(mVerticalAxis.GetImgDataFromAxisData(pixelsData[iCurrentColumn, iCurrentRow].Y + pixelsData[iCurrentColumn, iCurrentRow].Height) - newY);

                        // Points are returned as center of pixel.
                        newX -= newWidth / 2;
                        // X and Y are centres, so the corner moves back by half the size. Width 10
                        // moves x from 200 to 195; an odd width of 11 moves it by 5.
                        newY -= newHeight / 2;

                        // Save the changes and flag the pixel as changed
                        pixels[iCurrentColumn, iCurrentRow].X = newX;
                        pixels[iCurrentColumn, iCurrentRow].Y = newY;
                        pixels[iCurrentColumn, iCurrentRow].Width = newWidth;
                        pixels[iCurrentColumn, iCurrentRow].Height = newHeight;

                        // Add the calculated point to the dictionary
                        AddPixelToDictionnary(drawDictionary, pixelsData[iCurrentColumn, iCurrentRow].Color, pixels[iCurrentColumn, iCurrentRow]);
                    }
                }
            }
            return drawDictionary;
		}

        private bool IsPixelsInView(LVGraphicPixelData pixelAData, LVGraphicPixelData pixelBData)
        {
            // Returns true when A is not past the right or bottom edge and B is not before 0 on
            // both axes. Example: A at x -5 and B at x 10 pass the horizontal test.
            int LA = mHorizontalAxis.GetImgDataFromAxisData(pixelAData.X);
            int LB = mHorizontalAxis.GetImgDataFromAxisData(pixelBData.X);
            int RA = mVerticalAxis.GetImgDataFromAxisData(pixelAData.Y);
            int RB = mVerticalAxis.GetImgDataFromAxisData(pixelBData.Y);

            if ((LA <= VisibleWindowSize.Width && 0 <= LB)
                && (RA <= VisibleWindowSize.Height && 0 <= RB))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Adds interpolated pixels color entries to the color dictionnary
        /// </summary>
        /// <param name="drawDictionnary">the dictionnary the color entries will be added to</param>
        /// <param name="bottomLeftPixelData">the LVGraphicPixelData of the bottom left pixel, used as the reference</param>
        /// <param name="bottomRightPixelData">the LVGraphicPixelData of the bottom right pixel, may be set to null if no horizontal interpolation is needed</param>
        /// <param name="topLeftPixelData">the LVGraphicPixelData of the top left pixel, may be set to null if no vertical interpolation is needed</param>
        /// <param name="topRightPixelData">the LVGraphicPixelData of the top right pixel, may be set to null if no horizontal or vertical interpolation is needed</param>
        private void AddInterpolatedPixelsToDictionnary(Dictionary<Color, List<Rectangle>> drawDictionnary, LVGraphicPixelData bottomLeftPixelData, LVGraphicPixelData bottomRightPixelData, LVGraphicPixelData topLeftPixelData, LVGraphicPixelData topRightPixelData)
        {
            int curX, curY, distance;

            // insert the points corresponding to the LVGraphicPixelData dots
            int a = mHorizontalAxis.GetImgDataFromAxisData(bottomLeftPixelData.X);
            // a and b are the reference point in pixels; every run starts from it.
            int b = mVerticalAxis.GetImgDataFromAxisData(bottomLeftPixelData.Y);

            // handle the 3 interpolated pixels; note that any of them may be set to null, so interpolation will
            // not be done in that direction
            if (bottomRightPixelData != null)
            {
                // Runs always step toward larger x from the reference, so the right neighbour must
                // map to a larger x.
                distance = System.Math.Abs(a - mHorizontalAxis.GetImgDataFromAxisData(bottomRightPixelData.X));
                // Endpoints are excluded because they are drawn as their own cells. Example:
                // reference at x 100 and neighbour at 104 give pixels 101 to 103, blended at 0.25,
                // 0.5 and 0.75.
                for (int increment = 1; increment < distance; increment++)
                {
                    AddPixelToDictionnary(drawDictionnary, GetInterpolColor(bottomLeftPixelData.Color, bottomRightPixelData.Color, (float)increment / (float)distance),
                        new Rectangle(a + increment, b, 1, 1));
                }
            }

            if (topLeftPixelData != null)
            {
                // The vertical run steps toward larger y, so the row-1 neighbour must map below
                // the reference on screen.
                distance = System.Math.Abs(b - mVerticalAxis.GetImgDataFromAxisData(topLeftPixelData.Y));
                for (int increment = 1; increment < distance; increment++)
                {
                    AddPixelToDictionnary(drawDictionnary, GetInterpolColor(bottomLeftPixelData.Color, topLeftPixelData.Color, (float)increment / (float)distance),
                        new Rectangle(a , b + increment, 1, 1));
                }
            }

            // The centre fill needs all four corners; its size comes from the diagonal neighbour's
            // offsets.
            if (bottomRightPixelData != null && topLeftPixelData != null && topRightPixelData != null)
            {
                // fill in the center with color blending
                distance = System.Math.Abs(a - mHorizontalAxis.GetImgDataFromAxisData(topRightPixelData.X));
                int za = System.Math.Abs(b - mVerticalAxis.GetImgDataFromAxisData(topRightPixelData.Y));
                for (int offsetHorizontal = 1; offsetHorizontal < distance; offsetHorizontal++)
                {
                    for (int offsetVertical = 1; offsetVertical < za; offsetVertical++)
                    {
                        // Bilinear blend: the bottom pair and the top pair are mixed at the
                        // horizontal fraction, then those two results are mixed at the vertical
                        // fraction.
                        AddPixelToDictionnary(drawDictionnary,
                            GetInterpolColor(GetInterpolColor(bottomLeftPixelData.Color, bottomRightPixelData.Color, (float)offsetHorizontal / (float)distance),
                            GetInterpolColor(topLeftPixelData.Color, topRightPixelData.Color, (float)offsetHorizontal / (float)distance),
                            (float)offsetVertical / (float)za),
                            new Rectangle(a + offsetHorizontal, b + offsetVertical, 1, 1));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a color midway between two other color; the color is interpolated by analysing the red, blue and
        /// green values separetly and performing a linear interpolation between them
        /// </summary>
        /// <param name="color1">the first color</param>
        /// <param name="color2">the second color</param>
        /// <param name="percent">percentage the color should be in first color from right (between 0 and 1)</param>
        /// <returns>the color obtained after blending both colors</returns>
        private static Color GetInterpolColor(Color color1, Color color2, float percent)
        {
            // Fractions at or beyond 0 and 1 return the end colours unchanged, including alpha.
            if (percent <= 0)
                return color1;
            else if (percent >= 1)
                return color2;

            try
            {
                // Each channel is blended linearly and truncated to int. The result is opaque,
                // since no alpha is passed. Example: red 0 to 200 at 0.25 gives 50.
                return Color.FromArgb((Int32)(System.Math.Min(color1.R, color1.R) + ((color2.R - color1.R) * percent)),
                        (Int32)(System.Math.Min(color1.G, color1.G) + ((color2.G - color1.G) * percent)),
                        (Int32)(System.Math.Min(color1.B, color1.B) + ((color2.B - color1.B) * percent)));
            }
            catch
            {
                // Purple marks a colour that FromArgb rejected.
                return Color.Purple;
            }
        }

        /// <summary>
        /// Averages a set of colors and returns the resulting color
        /// </summary>
        /// <param name="colorList">the list of colors to use for averaging calculations</param>
        /// <returns>the average color</returns>
        private static Color AverageColors(List<Color> colorList)
        {
            int accumRed = 0;
            int accumGreen = 0;
            int accumBlue = 0;

            foreach (Color color in colorList)
            {
                accumRed += color.R;
                accumGreen += color.G;
                accumBlue += color.B;
            }

            return Color.FromArgb(accumRed / colorList.Count, accumGreen / colorList.Count, accumBlue / colorList.Count);
        }

        /// <summary>
        /// Convenience function to add a pixel on a list of pixels, in the draw dictionnary
        /// where each entry is a color key leading to a list of pixels using that color
        /// </summary>
        /// <param name="drawDictionary">the draw dictionnary on which to add the pixel</param>
        /// <param name="color">the color to use to query the dictionnary</param>
        /// <param name="pixel">the pixel object to add to the list</param>
        private void AddPixelToDictionnary(Dictionary<Color, List<Rectangle>> drawDictionary, Color color, Rectangle pixel)
        {
            // Keys use Color equality, so a named colour and the same ARGB value form separate
            // groups.
            if (drawDictionary.ContainsKey(color))
                drawDictionary[color].Add(pixel);
            else
                drawDictionary.Add(color, new List<Rectangle>() { pixel });
        }

        #endregion
        #endregion
    }
}
