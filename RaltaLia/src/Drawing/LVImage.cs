/*
 * Represents a metafile picture placed on a drawing as an axis-aligned rectangle held in two
 * corner points, mPoints[0] and mPoints[1], plus cached mWidth and mHeight. The picture can be
 * built from explicit points, a RectangleF, a preloaded Metafile, or an XML element. The XML
 * constructor sorts the Coordinate children by their n attribute and puts the smaller x and y into
 * the first point. It records any such swap in XIsModified and YIsModified so Export2Xml can
 * restore the file's corner order. Draw, GetBoundingBox and IsPointOver all read the first point
 * together with the cached size, and the Width and Height setters keep the second point in step.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Xml;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// The first point is the rectangle's origin. mWidth and mHeight are kept separately and are
    /// what Draw and GetBoundingBox use, while IsPointOver reads both points, so the two must stay
    /// consistent.
    /// </summary>
    internal class LVImage : LVVectorObject
    {
        #region Private members

        /// <summary>
        /// Stays null when the XML constructor cannot open the file, and Draw then draws nothing
        /// for this object.
        /// </summary>
        private Metafile mMetafile; // metafile associated to the image
        /// <summary>
        /// Stays unset for the two constructors that take a Metafile directly.
        /// </summary>
        private string mPath;
        private float mWidth;
        private float mHeight;

        #endregion

        #region Public properties

        public string Path
        {
            get { return mPath; }
            set
            {
                mPath = value;
                // Each assignment opens the file again and replaces the metafile; if the load
                // throws, mPath already holds the new value.
                mMetafile = new System.Drawing.Imaging.Metafile(mPath);
            }
        }

        public float Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
                // Only the second corner moves, so the origin stays fixed; for example, with the
                // first X at 10, a width of 25 puts the second X at 35.
                mPoints[1].X = mPoints[0].X + mWidth;
            }
        }

        public float Height
        {
            get { return mHeight; }
            set
            {
                mHeight = value;
                // Same rule as Width, applied along Y.
                mPoints[1].Y = mPoints[0].Y + mHeight;
            }
        }
        #endregion

        #region Constructors

        public LVImage(PointF[] paramPoints, string paramPath)
            : base(paramPoints)
        {
            // The points are not reordered here, so a second point to the left of or above the
            // first gives a negative size.
            mWidth = paramPoints[1].X - paramPoints[0].X;
            mHeight = paramPoints[1].Y - paramPoints[0].Y;
            mIsVisible = true;

            mPath = paramPath;
            // Unlike the XML constructor, a failed load here is not caught and the exception
            // reaches the caller.
            mMetafile = new System.Drawing.Imaging.Metafile(mPath);
        }
        /// <summary>
        /// Does not pass points to the base constructor, so it builds the two-element mPoints array
        /// itself.
        /// </summary>
        public LVImage(RectangleF paramRectangleF, string paramPath)
        {
            mIsVisible = true;
            mPath = paramPath;
            mMetafile = new System.Drawing.Imaging.Metafile(mPath);

            mWidth = paramRectangleF.Width;
            mHeight = paramRectangleF.Height;
            // The second corner is the rectangle's far corner, so both points and the cached size
            // agree from the start.
            mPoints = new PointF[2];
            mPoints[0] = new PointF(paramRectangleF.X, paramRectangleF.Y);
            mPoints[1] = new PointF(paramRectangleF.X + paramRectangleF.Width, paramRectangleF.Y + paramRectangleF.Height);
        }

        public LVImage(PointF[] paramPoints, Metafile paramMetafile)
            : base(paramPoints)
        {
            mWidth = paramPoints[1].X - paramPoints[0].X;
            mHeight = paramPoints[1].Y - paramPoints[0].Y;
            mIsVisible = true;

            // The given Metafile object is kept as is rather than loaded from a path.
            mMetafile = paramMetafile;
        }

        /// <summary>
        /// The same corner construction as the path-based RectangleF constructor, but using a
        /// supplied Metafile.
        /// </summary>
        public LVImage(RectangleF paramRectangleF, Metafile paramMetafile)
        {
            mIsVisible = true;

            mMetafile = paramMetafile;
            mWidth = paramRectangleF.Width;
            mHeight = paramRectangleF.Height;
            mPoints = new PointF[2];
            mPoints[0] = new PointF(paramRectangleF.X, paramRectangleF.Y);
            mPoints[1] = new PointF(paramRectangleF.X + paramRectangleF.Width, paramRectangleF.Y + paramRectangleF.Height);
        }

        /// <summary>
        /// Expects at least two Coordinate children, because mPoints[0] and mPoints[1] are read
        /// once the children are parsed.
        /// </summary>
        public LVImage(XmlNode paramXmlNode)
        {
            // Creates a NumberFormatInfo associated with the en-US culture.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            // Coordinates and DrawingOrder are parsed with '.' as the decimal separator, whatever
            // the machine's culture.
            nfi.NumberDecimalSeparator = ".";

            mIsVisible = true;
            System.Collections.ArrayList pointArrList = new System.Collections.ArrayList();
            System.Collections.ArrayList nArrList = new System.Collections.ArrayList();

            // The id is read only when it is the element's first attribute. The name becomes the
            // element name, an underscore, then the id; Export2Xml later splits it on that
            // underscore.
            if (paramXmlNode.Attributes[0].Name == "id")
            {
                mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
                mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
            }

            // read the xml node
            for (int i = 0; i < paramXmlNode.ChildNodes.Count; i++)
            {
                if (paramXmlNode.ChildNodes[i].Name == "Coordinate")
                {
                    // Points are inserted at the front, so they end up in reverse document order
                    // until the sort below. The y value is stored negated.
                    pointArrList.Insert(0, new PointF(
                                           Single.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, nfi),
                                           -1 * Single.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, nfi)));
                    // The n attributes stay aligned with pointArrList by index, and the sort uses
                    // them as keys.
                    nArrList.Insert(0, Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Path")
                {
                    mPath = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Layer")
                {
                    Layer = int.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
                }
                else if (paramXmlNode.ChildNodes[i].Name == "DrawingOrder")
                {
                    DrawingOrder = Single.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, nfi);
                }
            }

            // sort array list of points
            for (int i = 0; i < pointArrList.Count; i++)
            {
                // This exchange sort compares every pair and leaves both lists in ascending n
                // order. For example, children with n=1 then n=2 are stored as [2,1]; the pass
                // with i=1, n=0 swaps them to [1,2].
                for (int n = 0; n < pointArrList.Count; n++)
                {
                    if ((int)nArrList[i] < (int)nArrList[n])
                    {
                        PointF tempPoint = (PointF)pointArrList[i];
                        pointArrList[i] = pointArrList[n];
                        pointArrList[n] = tempPoint;
                        int tempInt = (int)nArrList[i];
                        nArrList[i] = nArrList[n];
                        nArrList[n] = tempInt;
                    }
                }
            }

            mPoints = new PointF[pointArrList.Count];
            for (int i = 0; i < pointArrList.Count; i++)
            {
                mPoints.SetValue((PointF)pointArrList[i], i);
            }

            // verify that points are in the good order
            if (mPoints[0].X > mPoints[1].X)
            {
                // Puts the smaller X first and flags the swap so Export2Xml writes the corners
                // back in their original order.
                float temp = mPoints[0].X;
                mPoints[0].X = mPoints[1].X;
                mPoints[1].X = temp;
                XIsModified = true;
            }
            if (mPoints[0].Y > mPoints[1].Y)
            {
                // Same as the X case, for Y.
                float temp = mPoints[0].Y;
                mPoints[0].Y = mPoints[1].Y;
                mPoints[1].Y = temp;
                YIsModified = true;
            }

            // After the swaps above, both sizes are zero or positive.
            mWidth = mPoints[1].X - mPoints[0].X;
            mHeight = mPoints[1].Y - mPoints[0].Y;

            // load the metafile
            try
            {
                // A missing or unreadable file only writes a trace line and leaves mMetafile null;
                // the object is still built.
                mMetafile = new System.Drawing.Imaging.Metafile(mPath);
            }
            catch (Exception)
            {
                Trace.WriteLine("Unable to open image resource " + mPath);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Draw the image
        /// </summary>
        /// <param name="paramDrawingEngine">IDrawingEngine to draw on</param>
        public override void Draw(IDrawingEngine paramDrawingEngine)
        {
            // Hidden objects and images whose metafile failed to load are skipped.
            if (mIsVisible && mMetafile != null)
            {
                // The metafile is scaled to fill the stored rectangle, whatever its own size.
                paramDrawingEngine.GetGraphics().DrawImage(mMetafile,
                    new RectangleF(new PointF(mPoints[0].X, mPoints[0].Y), new SizeF(mWidth, mHeight)));
            }
        }

        public override RectangleF GetBoundingBox()
        {
            // Built from the origin and cached size rather than from the second point.
            return (new RectangleF(mPoints[0].X, mPoints[0].Y, mWidth, mHeight));
        }


        /// <summary> 
        /// Verify if a given pair (x, y) is over the image (in screen coordinates)
        /// </summary>
        /// <param name="x">Abscisse to test</param>
        /// <param name="y">Ordinate to test</param>
        /// <param name="rect"></param>
        /// <param name="zoomFactor"></param>
        /// <param name="currentX"></param>
        /// <param name="currentY"></param>
        /// <param name="g"></param>
        /// <returns>True if point (x, y) is over the rectangle, false if not</returns>
        public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
        {
            // Both bounds are inclusive. For example, with X from 10 to 30, currentX 5, zoom 2 and
            // rect.Left 100, any x from 130 to 170 is a hit.
            if (x - rect.Left >= (Points[0].X + currentX) * zoomFactor &&
                  x - rect.Left <= (Points[1].X + currentX) * zoomFactor &&
                  y - rect.Top >= (Points[0].Y + currentY) * zoomFactor &&
                  y - rect.Top <= (Points[1].Y + currentY) * zoomFactor)
            {
                return true;
            }
            return false;
        }

        public override XmlNode Export2Xml(XmlDocument aXmlDoc)
        {
            // Export vector objects to Xml
            PointF[] pointTable = new PointF[mPoints.Length];

            for (int i = 0; i < pointTable.Length; i++)
            {
                // Copies the points so the swaps below leave mPoints untouched.
                pointTable.SetValue(new PointF(((PointF)mPoints.GetValue(i)).X, ((PointF)mPoints.GetValue(i)).Y), i);
            }

            // Undoes the X swap made by the XML constructor so the corners go out in the order
            // they were read.
            if (XIsModified)
            {
                float temp = pointTable[0].X;
                pointTable[0].X = pointTable[1].X;
                pointTable[1].X = temp;
            }

            if (YIsModified)
            {
                float temp = pointTable[0].Y;
                pointTable[0].Y = pointTable[1].Y;
                pointTable[1].Y = temp;
            }


            // Requires Name to contain an underscore, as the XML constructor builds it; the part
            // before the underscore becomes the element name. DrawingOrder is written with the
            // invariant culture to match the '.' used on import.
            return LVVectorObjects2Xml.CreateImageObjectNode(aXmlDoc, Name.Substring(0, Name.IndexOf("_")),
                Id.ToString(), // name, id
                pointTable,
                mPath,
                Layer.ToString(),
                DrawingOrder.ToString(CultureInfo.InvariantCulture));
        }
        #endregion
    }

}
