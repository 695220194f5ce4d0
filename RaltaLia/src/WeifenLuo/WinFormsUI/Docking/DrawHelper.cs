/*
 * Static drawing helpers for the docking UI. They mirror points and rectangles for right-to-left
 * controls, build a tab outline with two rounded corners, and turn a bitmap into a path covering
 * its non-transparent pixels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace WeifenLuo.WinFormsUI.Docking
{
    internal static class DrawHelper
    {
        /// <summary>
        /// Only right-to-left controls are changed: X is mirrored against control.Right and Y is
        /// kept, so Right=200 and X=30 give X=170.
        /// </summary>
        public static Point RtlTransform(Control control, Point point)
        {
            if (control.RightToLeft != RightToLeft.Yes)
            {
                return point;
            }
            else
            {
                return new Point(control.Right - point.X, point.Y);
            }
        }

        /// <summary>
        /// Mirrors inside the client area and keeps the width: ClientRectangle.Right=100 with X=10,
        /// Width=20 (right edge 30) gives X=70, spanning 70 to 90.
        /// </summary>
        public static Rectangle RtlTransform(Control control, Rectangle rectangle)
        {
            if (control.RightToLeft != RightToLeft.Yes)
            {
                return rectangle;
            }
            else
            {
                return new Rectangle(control.ClientRectangle.Right - rectangle.Right,
                    rectangle.Y, rectangle.Width, rectangle.Height);
            }
        }

        /// <summary>
        /// Resets and reuses the given path, or makes a new one when it is null. upCorner rounds
        /// the two top corners, otherwise the two bottom ones, and the path is left unclosed.
        /// </summary>
        public static GraphicsPath GetRoundedCornerTab(GraphicsPath graphicsPath, Rectangle rect, bool upCorner)
        {
            if (graphicsPath == null)
            {
                graphicsPath = new GraphicsPath();
            }
            else
            {
                graphicsPath.Reset();
            }

            // Each corner arc sits in a 6-pixel box, so the lines start and end arcWidth / 2 = 3
            // pixels from the corners.
            int arcWidth = 6;

            if (upCorner)
            {
                // Runs up the left side, through the top-left arc (180° to 270°), along the top
                // and the top-right arc, then down the right side.
                graphicsPath.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top + arcWidth / 2);
                graphicsPath.AddArc(new Rectangle(rect.Left, rect.Top, arcWidth, arcWidth), 180, 90);
                graphicsPath.AddLine(rect.Left + arcWidth / 2, rect.Top, rect.Right - arcWidth / 2, rect.Top);
                graphicsPath.AddArc(new Rectangle(rect.Right - arcWidth, rect.Top, arcWidth, arcWidth), 270, 90);
                graphicsPath.AddLine(rect.Right, rect.Top + arcWidth / 2, rect.Right, rect.Bottom);
            }
            else
            {
                // Runs down the right side, around the bottom-right arc, right to left along the
                // bottom, around the bottom-left arc, then up the left side.
                graphicsPath.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - arcWidth / 2);
                graphicsPath.AddArc(new Rectangle(rect.Right - arcWidth, rect.Bottom - arcWidth, arcWidth, arcWidth), 0, 90);
                graphicsPath.AddLine(rect.Right - arcWidth / 2, rect.Bottom, rect.Left + arcWidth / 2, rect.Bottom);
                graphicsPath.AddArc(new Rectangle(rect.Left, rect.Bottom - arcWidth, arcWidth, arcWidth), 90, 90);
                graphicsPath.AddLine(rect.Left, rect.Bottom - arcWidth / 2, rect.Left, rect.Top);
            }

            return graphicsPath;
        }

        /// <summary>
        /// Color.Empty makes the overload below take the top-left pixel as the transparent color.
        /// </summary>
        public static GraphicsPath CalculateGraphicsPathFromBitmap(Bitmap bitmap)
        {
            return CalculateGraphicsPathFromBitmap(bitmap, Color.Empty);
        }

        public static GraphicsPath CalculateGraphicsPathFromBitmap(Bitmap bitmap, Color colorTransparent)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            int i;

            // Reads pixel (0,0), so the bitmap must have at least one pixel.
            if (colorTransparent == Color.Empty)
                colorTransparent = bitmap.GetPixel(0, 0);

            // Each horizontal run of non-transparent pixels in a row becomes a rectangle one pixel
            // high: a row T A A T gives x0=1, x1=3 and rectangle (1, j, 2, 1).
            for (int j = 0; j < bitmap.Height; j++)
                for (i = 0; i < bitmap.Width; i++)
                {
                    if (bitmap.GetPixel(i, j) != colorTransparent)
                    {
                        int x0 = i;
                        int x1;
                        for (x1 = x0; x1 < bitmap.Width; x1++)
                        {
                            if (bitmap.GetPixel(x1, j) == colorTransparent)
                                break;
                        }

                        graphicsPath.AddRectangle(new Rectangle(x0, j, x1 - x0, 1));
                        // After the run, i jumps to x1, and the loop increment then skips that
                        // pixel, which is already known to be transparent or past the edge.
                        i = x1;
                    }
                }

            return graphicsPath;
        }
    }
}
