/*
 * Models a filled rounded bar: two end arcs joined by a middle rectangle, held as three child
 * vector objects in mLVVectorObjectArray. The child at index 0 is the cap at the start corner, 1
 * is the rectangle and 2 is the cap at the end corner. The shape can be built from two corner
 * points, from a rectangle or from an XML element, and every path applies the same layout. The
 * shorter side sets the cap diameter, and comparing width with height picks which pair of start
 * angles is used. Changing Width or Height calls RepositionBanana, which moves the children in
 * place and rebuilds their shadows through RepositionShadow. Draw renders and fills the children,
 * and Export2Xml writes the shape back in the same XML form the constructor reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Summary description for LVBanana.
    /// </summary>
    internal class LVBanana : LVComposite
    {
        // Values from banana vector images
        private const float SWEEP_ANGLE = 184F;
        /// <summary>
        /// Each start angle sits 2 degrees before a multiple of 90 (90, 270, 180, 360), so with the
        /// 184-degree sweep each cap runs 2 degrees past both ends of a half turn. The HORIZONTAL
        /// pair is used when the shape is wider than tall, and the VERTICAL pair otherwise.
        /// </summary>
        private const float START_ANGLE_HORIZONTAL_1 = 88F;
        private const float START_ANGLE_HORIZONTAL_2 = 268F;
        private const float START_ANGLE_VERTICAL_1 = 178F;
        private const float START_ANGLE_VERTICAL_2 = 358F;

        //attributes
        float mWidth;
        /// <summary>
        /// Stored size of the whole shape. GetBoundingBox, IsPointOver and RepositionBanana read
        /// these fields rather than recomputing from mPoints, so they have to be kept in step with
        /// the corner points.
        /// </summary>
        float mHeight;

        /// <summary>
        /// Builds the shape from a top-left and a bottom-right corner. Both corners are kept in
        /// mPoints, and the three children are laid out between them.
        /// </summary>
        public LVBanana(PointF paramStartPoint, PointF paramEndPoint, LVDisplayInfo paramDisplayInfo)
        {
            mPoints = new PointF[2] {paramStartPoint, paramEndPoint};
            // The size is end minus start, so an end point left of or above the start gives a
            // negative value; for example, (50,10) to (20,40) gives width -30.
            RectangleF objectRectangle = new RectangleF(mPoints[0], new SizeF(mPoints[1].X - mPoints[0].X, mPoints[1].Y - mPoints[0].Y));
            mIsVisible = true;
            mIsFilled = true;
            mWidth = objectRectangle.Size.Width;
            mHeight = objectRectangle.Size.Height;
            // Zero also counts as invalid, so a line or a single point is rejected before any
            // child is created.
            if (mWidth <= 0 || mHeight <= 0)
            {	 
                throw new Exception("The given coordinates for the LVBanana object are invalid.");
            }
            // The index order is fixed, and RepositionBanana and RepositionShadow cast the
            // children by these positions: 0 and 2 must be LVEllipse and 1 must be LVRectangle.
            mLVVectorObjectArray = new LVVectorObject[3];
            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            // The shorter side sets the cap diameter. For (0,0) to (100,40) the shape is wider
            // than tall, so anEllipse1Size is 20 and the horizontal angles apply; a square falls
            // to the else branch and uses the vertical angles.
            if (mWidth > mHeight)
            {
                anEllipse1Size = mHeight / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = mWidth / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            // This constructor passes paramDisplayInfo to every part. Any new overload must
            // choose its display info on purpose.
            mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], new PointF(mPoints[0].X + anEllipse1Size*2, mPoints[0].Y + anEllipse1Size*2), paramDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, true), 0);
            // The rectangle is inset by the cap radius along the long axis, so it starts and ends
            // at the cap centres. Continuing (0,0)-(100,40): the first cap box is (0,0)-(40,40),
            // the rectangle is (20,0)-(80,40) and the second cap box is (60,0)-(100,40).
            if (mWidth > mHeight)
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X + anEllipse1Size, mPoints[0].Y), new PointF(mPoints[1].X - anEllipse1Size, mPoints[1].Y), paramDisplayInfo, true), 1);
            }
            else
            {
                // Vertical example: (0,0)-(30,90) gives radius 15 and a rectangle of
                // (0,15)-(30,75). A 40x40 square gives the zero-height rectangle (0,20)-(40,20).
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X, mPoints[0].Y + anEllipse1Size), new PointF(mPoints[1].X, mPoints[1].Y - anEllipse1Size), paramDisplayInfo, true), 1);
            }
            // The second cap's square box ends at mPoints[1] and reaches back one diameter, so its
            // far corner always matches the shape's end corner.
            mLVVectorObjectArray.SetValue(new LVEllipse(new PointF(mPoints[1].X - anEllipse1Size*2, mPoints[1].Y - anEllipse1Size*2), mPoints[1], paramDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, true), 2);

            // Enabled is set only after all three children exist.
            mIsEnabled = true;
        }

        /// <summary>
        /// Like the other constructors, this one sets mIsFilled.
        /// </summary>
        public LVBanana(PointF paramStartPoint, PointF paramEndPoint, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed)
        {
            // This uses the same validation and layout as the two-point constructor, but every
            // child also receives paramIsShadowed.
            mPoints = new PointF[2] {paramStartPoint, paramEndPoint};
            RectangleF objectRectangle = new RectangleF(mPoints[0], new SizeF(mPoints[1].X - mPoints[0].X, mPoints[1].Y - mPoints[0].Y));
            mIsVisible = true;
            mIsFilled = true;
            mWidth = objectRectangle.Size.Width;
            mHeight = objectRectangle.Size.Height;
            if (mWidth <= 0 || mHeight <= 0)
            {	 
                throw new Exception("The given coordinates for the LVBanana object are invalid.");
            }
            mLVVectorObjectArray = new LVVectorObject[3];
            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (mWidth > mHeight)
            {
                anEllipse1Size = mHeight / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = mWidth / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            // The one shadow flag goes to all three children, so they are either all shadowed or
            // none are.
            mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], new PointF(mPoints[0].X + anEllipse1Size*2, mPoints[0].Y + anEllipse1Size*2), paramDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, true, paramIsShadowed), 0);
            if (mWidth > mHeight)
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X + anEllipse1Size, mPoints[0].Y), new PointF(mPoints[1].X - anEllipse1Size, mPoints[1].Y), paramDisplayInfo, true, paramIsShadowed), 1);
            }
            else
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X, mPoints[0].Y + anEllipse1Size), new PointF(mPoints[1].X, mPoints[1].Y - anEllipse1Size), paramDisplayInfo, true, paramIsShadowed), 1);
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(new PointF(mPoints[1].X - anEllipse1Size*2, mPoints[1].Y - anEllipse1Size*2), mPoints[1], paramDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, true, paramIsShadowed), 2);

            mIsEnabled = true;
        }

        /// <summary>
        /// Builds the shape from a rectangle. Unlike the point constructors it checks no size, so a
        /// zero or negative width or height passes straight into the children.
        /// </summary>
        public LVBanana(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo)
        {
            mIsVisible = true;
            mIsFilled = true;
            mWidth = paramRectangleF.Size.Width;
            mHeight = paramRectangleF.Size.Height;
            // The end corner is location plus size; for example, location (5,5) with size 100x40
            // gives (105,45).
            mPoints = new PointF[2] {new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),  new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};
            mLVVectorObjectArray = new LVVectorObject[3];
            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (mWidth > mHeight)
            {
                anEllipse1Size = mHeight / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = mWidth / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], new PointF(mPoints[0].X + anEllipse1Size*2, mPoints[0].Y + anEllipse1Size*2), paramDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, true), 0);
            if (mWidth > mHeight)
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X + anEllipse1Size, mPoints[0].Y), new PointF(mPoints[1].X - anEllipse1Size, mPoints[1].Y), paramDisplayInfo, true), 1);
            }
            else
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X, mPoints[0].Y + anEllipse1Size), new PointF(mPoints[1].X, mPoints[1].Y - anEllipse1Size), paramDisplayInfo, true), 1);
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(new PointF(mPoints[1].X - anEllipse1Size*2, mPoints[1].Y - anEllipse1Size*2), mPoints[1], paramDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, true), 2);

            mIsEnabled = true;
        }

        /// <summary>
        /// This is the rectangle form with the shadow flag passed to all three children; the layout
        /// otherwise matches the constructor above.
        /// </summary>
        public LVBanana(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed)
        {
            mIsVisible = true;
            mIsFilled = true;
            mWidth = paramRectangleF.Size.Width;
            mHeight = paramRectangleF.Size.Height;
            mPoints = new PointF[2] {new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),  new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};
            mLVVectorObjectArray = new LVVectorObject[3];
            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (mWidth > mHeight)
            {
                anEllipse1Size = mHeight / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = mWidth / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], new PointF(mPoints[0].X + anEllipse1Size*2, mPoints[0].Y + anEllipse1Size*2), paramDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, true, paramIsShadowed), 0);
            if (mWidth > mHeight)
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X + anEllipse1Size, mPoints[0].Y), new PointF(mPoints[1].X - anEllipse1Size, mPoints[1].Y), paramDisplayInfo, true, paramIsShadowed), 1);
            }
            else
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X, mPoints[0].Y + anEllipse1Size), new PointF(mPoints[1].X, mPoints[1].Y - anEllipse1Size), paramDisplayInfo, true, paramIsShadowed), 1);
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(new PointF(mPoints[1].X - anEllipse1Size*2, mPoints[1].Y - anEllipse1Size*2), mPoints[1], paramDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, true, paramIsShadowed), 2);

            mIsEnabled = true;
        }

        /// <summary>
        /// Reads a banana from an XML element: an id attribute, Coordinate children with x, y and n
        /// attributes, and optional style children. The points are ordered by n and normalised to
        /// top-left and bottom-right. They are then styled from the parsed colors, and the three
        /// children are built as in the other constructors.
        /// </summary>
        public LVBanana(XmlNode paramXmlNode)
        {
            // A fresh en-US format with "." as the decimal separator makes every float parse
            // independent of the machine culture.
            NumberFormatInfo nfi = new CultureInfo("en-US",false).NumberFormat;
            nfi.NumberDecimalSeparator = ".";
            mIsVisible = true;

            ArrayList pointArrayList = new ArrayList();	//coordinates of points
            ArrayList pointNArrayList = new ArrayList();

            string lineStyle = "", PenColor = "", brushType = "", brushColor = "", objectStyle = "";
            float PenWidth = 0;
            bool isShadowed = false;
            // The id is read only when it is the element's first attribute. mName joins the
            // element name and the id with "_", and Export2Xml later cuts the name back at the
            // first underscore.
            if (paramXmlNode.Attributes[0].Name == "id")
            {
                mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
                mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
            }
            // Children with other names are skipped. A repeated style child overwrites the earlier
            // value, while each Coordinate adds another point.
            for (int counter = 0; counter < paramXmlNode.ChildNodes.Count; counter++)
            {
                if (paramXmlNode.ChildNodes[counter].Name == "Coordinate")
                {
                    // The y value is stored negated. Points are inserted at the front of the list,
                    // which reverses file order; the sort below then restores order by n.
                    pointArrayList.Insert(0, new PointF((float)Single.Parse(paramXmlNode.ChildNodes[counter].Attributes["x"].Value, nfi), -(float)Single.Parse(paramXmlNode.ChildNodes[counter].Attributes["y"].Value, nfi)));
                    pointNArrayList.Insert(0, Int32.Parse(paramXmlNode.ChildNodes[counter].Attributes["n"].Value));
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "LineStyle")
                {
                    lineStyle = paramXmlNode.ChildNodes[counter].Attributes["value"].Value;
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "ObjectStyle")
                {
                    objectStyle = paramXmlNode.ChildNodes[counter].Attributes["value"].Value;
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "Pen")
                {
                    PenColor = paramXmlNode.ChildNodes[counter].Attributes["color"].Value;
                    PenWidth = Single.Parse(paramXmlNode.ChildNodes[counter].Attributes["width"].Value, nfi);
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "Brush")
                {
                    brushColor = paramXmlNode.ChildNodes[counter].Attributes["color"].Value;
                    brushType = paramXmlNode.ChildNodes[counter].Attributes["brushType"].Value;
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "IsShadowed")
                {
                    // Only the exact text "TRUE" turns shadows on; any other value, including
                    // "true", leaves them off.
                    if(paramXmlNode.ChildNodes[counter].Attributes["value"].Value == "TRUE")
                    {
                        isShadowed = true;
                    }
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "Layer")
                {
                    Layer = Int32.Parse(paramXmlNode.ChildNodes[counter].Attributes["value"].Value);
                }
                else if(paramXmlNode.ChildNodes[counter].Name == "DrawingOrder")
                {
                    DrawingOrder = (float) Single.Parse(paramXmlNode.ChildNodes[counter].Attributes["value"].Value, nfi);
                }
            }

            // Sorting of the arrayList to put the points in the right order (n coordinate)
            for (int counter = 0 ; counter < pointArrayList.Count; counter++)
            {
                // For each i, every j is scanned and the pair is swapped when n[i] < n[j]. This
                // double loop leaves both lists in ascending n order, and the n list is swapped
                // alongside so each point stays with its number.
                for (int counter2 = 0 ; counter2 < pointArrayList.Count ; counter2++)
                {
                    if ((int)pointNArrayList[counter] < (int)pointNArrayList[counter2])
                    {
                        PointF tempPointF = (PointF)pointArrayList[counter];
                        pointArrayList[counter] = pointArrayList[counter2];
                        pointArrayList[counter2] = tempPointF;
                        int tempN = (int)pointNArrayList[counter];
                        pointNArrayList[counter] = pointNArrayList[counter2];
                        pointNArrayList[counter2] = tempN;
                    }
                }
            }

            // Put the elements in the points property
            mPoints = new PointF[pointArrayList.Count];
            for(int counter = 0; counter < pointArrayList.Count; counter++)
            {
                // At least two Coordinate children are needed for mPoints[0] and mPoints[1] below,
                // and only the first two after sorting define the box.
                mPoints.SetValue((PointF)pointArrayList[counter], counter);
            }
            // Swapping x and y separately makes mPoints[0] the top-left corner and mPoints[1] the
            // bottom-right. For example, (80,-10) and (20,-50) become (20,-50) and (80,-10), with
            // both flags set so Export2Xml can undo the swaps.
            if (mPoints[0].X > mPoints[1].X)
            {
                float tempX = mPoints[0].X;
                mPoints[0].X = mPoints[1].X;
                mPoints[1].X = tempX;
                XIsModified = true;
            }
            if (mPoints[0].Y > mPoints[1].Y)
            {
                float tempY = mPoints[0].Y;
                mPoints[0].Y = mPoints[1].Y;
                mPoints[1].Y = tempY;
                YIsModified = true;
            }
            // After normalising, the width and height are never negative, but either can be zero
            // when the two points share an x or y.
            mWidth = ((PointF)mPoints.GetValue(1)).X - ((PointF)mPoints.GetValue(0)).X;
            mHeight = ((PointF)mPoints.GetValue(1)).Y - ((PointF)mPoints.GetValue(0)).Y;
            
            // Creation of a new LVDisplayInfo object with the arguments read from the file
            ColorConverter colConvert = new ColorConverter();
            Color tempColor, tempBrushColor;
            int colorNumber;

            // A value that parses as hex is taken as a packed ARGB integer, so "FF0000FF" gives
            // alpha FF with blue FF. Anything else goes to ColorConverter, which handles names
            // such as "Red".
            if (Int32.TryParse(PenColor, NumberStyles.AllowHexSpecifier, null, out colorNumber))
            {
                tempColor = Color.FromArgb(Convert.ToInt32(PenColor,16));
            }
            else
            {
                tempColor = (Color)colConvert.ConvertFromString(PenColor);
            }
            if (Int32.TryParse(brushColor, NumberStyles.AllowHexSpecifier, null, out colorNumber))
            {
                tempBrushColor = Color.FromArgb(Convert.ToInt32(brushColor,16));
            }
            else
            {
                tempBrushColor = (Color)colConvert.ConvertFromString(brushColor);
            }

            // Only FULL and EMPTY set display info here; any other ObjectStyle value leaves
            // mLVDisplayInfo and mIsFilled as they are.
            if (objectStyle == "FULL")
            {
                mIsFilled = true;
                if (lineStyle == "NONE")
                {
                    // With no outline the pen color is still kept, in BorderColor, while the
                    // display info holds only the fill.
                    mLVDisplayInfo = new LVDisplayInfo(tempBrushColor, LVDisplayInfo.ColorMode.Fill);
                    BorderColor = tempColor;
                }
                else
                {
                    mLVDisplayInfo = new LVDisplayInfo(tempColor, tempBrushColor);
                    mLVDisplayInfo.PenWidth = PenWidth;
                }
            }
            else if (objectStyle == "EMPTY")
            {
                mIsFilled = false;
                if (lineStyle == "NONE")
                {
                    // An empty shape without an outline has nothing to draw, so it is marked
                    // invisible; the loop at the end of the constructor passes that state on to
                    // the children.
                    mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, Color.Transparent);
                    mIsVisible = false;
                }
                else
                {
                    mLVDisplayInfo = new LVDisplayInfo(tempColor, Color.Transparent);
                    mLVDisplayInfo.PenWidth = PenWidth;
                }
                // The brush color is kept in FillColor even though the shape is drawn unfilled, so
                // Export2Xml can write it back.
                FillColor = tempBrushColor;
            }
            // DOTTED is applied after the style branches, so it replaces whatever pen width they
            // set with a thin dashed pen.
            if(lineStyle == "DOTTED")
            {
                mLVDisplayInfo.PenDashStyle = DashStyle.Dash;
                mLVDisplayInfo.PenWidth = 0.01F;
            }

            // Draw the ellipse and rectangle

            mLVVectorObjectArray = new LVVectorObject[3];
            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (mWidth > mHeight)
            {
                anEllipse1Size = mHeight / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = mWidth / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            // The children receive the display info built above rather than a parameter, together
            // with the shadow flag read from IsShadowed.
            mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], new PointF(mPoints[0].X + anEllipse1Size*2, mPoints[0].Y + anEllipse1Size*2), mLVDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, true, isShadowed), 0);
            if (mWidth > mHeight)
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X + anEllipse1Size, mPoints[0].Y), new PointF(mPoints[1].X - anEllipse1Size, mPoints[1].Y), mLVDisplayInfo, true, isShadowed), 1);
            }
            else
            {
                mLVVectorObjectArray.SetValue(new LVRectangle(new PointF(mPoints[0].X, mPoints[0].Y + anEllipse1Size), new PointF(mPoints[1].X, mPoints[1].Y - anEllipse1Size), mLVDisplayInfo, true, isShadowed), 1);
            }
            mLVVectorObjectArray.SetValue(new LVEllipse(new PointF(mPoints[1].X - anEllipse1Size*2, mPoints[1].Y - anEllipse1Size*2), mPoints[1], mLVDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, true, isShadowed), 2);

            mIsEnabled = true;

            // The children already exist at this point, so the invisible state from the EMPTY/NONE
            // case has to be copied to each of them afterwards.
            if(!mIsVisible)
            {
                for(int counter = 0; counter < mLVVectorObjectArray.Length; counter++)
                {
                    ((LVVectorObject)mLVVectorObjectArray[counter]).IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Setting either dimension changes only the stored size, not mPoints, and then lays out
        /// the children again through RepositionBanana.
        /// </summary>
        public float Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
                RepositionBanana();
            }
        }

        public float Height
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
                RepositionBanana();
            }
        }

        /// <summary>
        /// Recomputes the three children's corners and sizes in place from Points and the current
        /// Width and Height, using the same layout rules as the constructors. The cap angles are
        /// chosen again, so the orientation can flip when the longer side changes.
        /// </summary>
        public void RepositionBanana()
        {

            float anEllipse1Size = 0, anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (Width > Height)
            {
                anEllipse1Size = Height / 2;
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1Size = Width / 2;
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            ((LVEllipse)VectorObjectArray.GetValue(0)).Points[0] = Points[0];
            ((LVEllipse)VectorObjectArray.GetValue(0)).Points[1] = new PointF(Points[0].X + anEllipse1Size*2, Points[0].Y + anEllipse1Size*2);
            ((LVEllipse)VectorObjectArray.GetValue(0)).StartAngle = anEllipse1StartAngle;
            ((LVEllipse)VectorObjectArray.GetValue(0)).Width = anEllipse1Size * 2;
            ((LVEllipse)VectorObjectArray.GetValue(0)).Height = anEllipse1Size * 2;
            // The rectangle's size is set explicitly. Along the long axis it is the full length
            // minus one diameter; for example, Width 100 and Height 40 give a rectangle 60 wide
            // and 40 high.
            if (Width > Height)
            {
                ((LVRectangle)VectorObjectArray.GetValue(1)).Points[0] = new PointF(Points[0].X + anEllipse1Size, Points[0].Y);
                ((LVRectangle)VectorObjectArray.GetValue(1)).Points[1] = new PointF(Points[1].X - anEllipse1Size, Points[1].Y);
                ((LVRectangle)VectorObjectArray.GetValue(1)).Width = Width - (anEllipse1Size) *2;
                ((LVRectangle)VectorObjectArray.GetValue(1)).Height = Height;
            }
            else
            {
                ((LVRectangle)VectorObjectArray.GetValue(1)).Points[0] = new PointF(Points[0].X, Points[0].Y + anEllipse1Size);
                ((LVRectangle)VectorObjectArray.GetValue(1)).Points[1] = new PointF(Points[1].X, Points[1].Y - anEllipse1Size);
                ((LVRectangle)VectorObjectArray.GetValue(1)).Width = Width;
                ((LVRectangle)VectorObjectArray.GetValue(1)).Height = Height - (anEllipse1Size) *2;
            }
            ((LVEllipse)VectorObjectArray.GetValue(2)).Points[0] = new PointF(Points[1].X - anEllipse1Size*2, Points[1].Y - anEllipse1Size*2);
            ((LVEllipse)VectorObjectArray.GetValue(2)).Points[1] = Points[1];
            ((LVEllipse)VectorObjectArray.GetValue(2)).StartAngle = anEllipse2StartAngle;
            ((LVEllipse)VectorObjectArray.GetValue(2)).Width = anEllipse1Size * 2;
            ((LVEllipse)VectorObjectArray.GetValue(2)).Height = anEllipse1Size * 2;
            // A non-null VectorObject on the first child is taken as the sign that shadows exist,
            // the same test Export2Xml uses, so bananas without shadows skip the rebuild.
            if (((LVVectorObject)VectorObjectArray.GetValue(0)).VectorObject != null)
            {
                RepositionShadow();
            }
        }

        /// <summary>
        /// Replaces each child's VectorObject with a fresh copy of that child, shifted and colored
        /// with the default shadow color. It reads the children's current corners, so
        /// RepositionBanana has to update them before this runs.
        /// </summary>
        public void RepositionShadow()
        {

            const float SHADOW_GRADIENT_WIDTH = 1F;

            float anEllipse1StartAngle = -1, anEllipse2StartAngle = -1;
            if (Width > Height)
            {
                anEllipse1StartAngle = START_ANGLE_HORIZONTAL_1;
                anEllipse2StartAngle = START_ANGLE_HORIZONTAL_2;
            }
            else
            {
                anEllipse1StartAngle = START_ANGLE_VERTICAL_1;
                anEllipse2StartAngle = START_ANGLE_VERTICAL_2;
            }
            PointF[] cornerPoints = new PointF[] {((LVEllipse)VectorObjectArray.GetValue(0)).Points[0], ((LVEllipse)VectorObjectArray.GetValue(0)).Points[1]};
            for(int counter = 0; counter < cornerPoints.Length; counter ++)
            {
                // SHADOW_GRADIENT_WIDTH / 20 is 0.05, so every corner moves 0.05 units in x and in
                // y; for example, (20,0) becomes (20.05,0.05).
                cornerPoints[counter].X += SHADOW_GRADIENT_WIDTH / 20;
                cornerPoints[counter].Y += SHADOW_GRADIENT_WIDTH / 20;
            }
            // The display info is cloned so that recoloring it for the shadow leaves the banana's
            // own pen and brush colors untouched. The same clone is passed to all three shadows.
            LVDisplayInfo tempDisplayInfo = (LVDisplayInfo)DisplayInfo.Clone();
            tempDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
            tempDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;		
            ((LVEllipse)VectorObjectArray.GetValue(0)).VectorObject = new LVEllipse(cornerPoints[0], cornerPoints[1], tempDisplayInfo, anEllipse1StartAngle, SWEEP_ANGLE, IsFilled);
            cornerPoints = new PointF[] {((LVRectangle)VectorObjectArray.GetValue(1)).Points[0], ((LVRectangle)VectorObjectArray.GetValue(1)).Points[1]};
            for(int counter = 0; counter < cornerPoints.Length; counter ++)
            {
                cornerPoints[counter].X += SHADOW_GRADIENT_WIDTH / 20;
                cornerPoints[counter].Y += SHADOW_GRADIENT_WIDTH / 20;
            }
            ((LVRectangle)VectorObjectArray.GetValue(1)).VectorObject = new LVRectangle(cornerPoints[0], cornerPoints[1], tempDisplayInfo, IsFilled);
            cornerPoints = new PointF[] {((LVEllipse)VectorObjectArray.GetValue(2)).Points[0], ((LVEllipse)VectorObjectArray.GetValue(2)).Points[1]};
            for(int counter = 0; counter < cornerPoints.Length; counter ++)
            {
                cornerPoints[counter].X += SHADOW_GRADIENT_WIDTH / 20;
                cornerPoints[counter].Y += SHADOW_GRADIENT_WIDTH / 20;
            }
            ((LVEllipse)VectorObjectArray.GetValue(2)).VectorObject = new LVEllipse(cornerPoints[0], cornerPoints[1], tempDisplayInfo, anEllipse2StartAngle, SWEEP_ANGLE, IsFilled);

        }

        /// <summary>
        /// Does nothing when the shape is invisible. Otherwise each child draws itself first, and
        /// then its shape is filled again with its own brush.
        /// </summary>
        public override void Draw(IDrawingEngine paramDrawingEngine)
        {
            if(mIsVisible)
            {
                Graphics grfx = paramDrawingEngine.GetGraphics();
                for(int counter = 0; counter < mLVVectorObjectArray.Length; counter++)
                {
                    ((LVVectorObject)mLVVectorObjectArray.GetValue(counter)).Draw(paramDrawingEngine);
                }
                for(int counter = 0; counter < mLVVectorObjectArray.Length; counter++)
                {
                    // The test compares the exact runtime type name, so a subclass of LVEllipse or
                    // LVRectangle would be drawn but not filled here.
                    if(mLVVectorObjectArray.GetValue(counter).GetType().Name == "LVEllipse")
                    {
                        // FillEllipse fills the whole ellipse box, not just the arc. The lock on
                        // the brush serialises this fill with any other code that locks the same
                        // brush object.
                        lock(((LVEllipse)mLVVectorObjectArray.GetValue(counter)).DisplayInfo.Brush)
                        {
                            grfx.FillEllipse(((LVEllipse)mLVVectorObjectArray.GetValue(counter)).DisplayInfo.Brush, ((LVEllipse)mLVVectorObjectArray.GetValue(counter)).Points[0].X, ((LVEllipse)mLVVectorObjectArray.GetValue(counter)).Points[0].Y, ((LVEllipse)mLVVectorObjectArray.GetValue(counter)).Width, ((LVEllipse)mLVVectorObjectArray.GetValue(counter)).Height);
                        }
                    }
                    else if(mLVVectorObjectArray.GetValue(counter).GetType().Name == "LVRectangle")
                    {
                        // The rectangle is filled from its first corner using its stored Width and
                        // Height, not its second corner.
                        lock (((LVRectangle)mLVVectorObjectArray.GetValue(counter)).DisplayInfo.Brush)
                        {
                            grfx.FillRectangle(((LVRectangle)mLVVectorObjectArray.GetValue(counter)).DisplayInfo.Brush, ((LVRectangle)mLVVectorObjectArray.GetValue(counter)).Points[0].X, ((LVRectangle)mLVVectorObjectArray.GetValue(counter)).Points[0].Y, ((LVRectangle)mLVVectorObjectArray.GetValue(counter)).Width, ((LVRectangle)mLVVectorObjectArray.GetValue(counter)).Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The box is built from mPoints[0] and the stored size, so after a Width or Height change
        /// it follows the new size even though mPoints[1] has not moved.
        /// </summary>
        public override RectangleF GetBoundingBox()
        {
            return new RectangleF(mPoints[0].X,mPoints[0].Y,mWidth,mHeight);
        }


        /// <summary>
        /// Verify if the coordinates are over the banana
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="rect">Rectangle object that specifies the display area</param>
        /// <param name="zoomFactor">Current zoom factor</param>
        /// <param name="currentX">Current horizontal scroll position</param>
        /// <param name="currentY">Current vertical scroll position</param>
        /// <param name="g">A Graphics object</param>
        /// <returns>True or false</returns>
        public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
        {
            // The test works in screen space: the point is made relative to rect, and the shape's
            // box is shifted by the scroll offsets and scaled by the zoom. Example: with
            // mPoints[0]=(10,10), size 100x40, zoom 2, no scroll and rect at (0,0), it hits for x
            // 20..220 and y 20..100, ends included. Only the box is tested, so box corners outside
            // the caps also count as over.
            if ((x - rect.Left >= (mPoints[0].X + currentX) * zoomFactor) && (x - rect.Left <= (mPoints[0].X + currentX + mWidth) * zoomFactor) && (y - rect.Top >= (mPoints[0].Y + currentY) * zoomFactor) && (y - rect.Top <= (mPoints[0].Y + currentY + mHeight) * zoomFactor))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create an XML node for the banana
        /// </summary>
        /// <param name="aXmlDoc">XML document used to create the node</param>
        /// <returns>XML node</returns>
        public override XmlNode Export2Xml(XmlDocument aXmlDoc)
        {
            //Create an XML node for the banana
            string tempLineStyle = "";
            // NONE, SOLID and DOTTED mirror the LineStyle values that the XML constructor reads,
            // and any dash style other than Solid is written as DOTTED.
            if (DisplayInfo.Pen == null)
            {
                tempLineStyle="NONE";
            }
            else
            {
                if (DisplayInfo.PenDashStyle==DashStyle.Solid)
                {
                    tempLineStyle="SOLID";
                }
                else
                {
                    tempLineStyle="DOTTED";
                }
            }
            bool tempIsShadowed = false;
            // The loop stops at the first child with a VectorObject; a shadow on any child marks
            // the whole banana as shadowed.
            for (int aPosVector=0; aPosVector < VectorObjectArray.Length && tempIsShadowed == false; aPosVector++)
            {
                if (((LVVectorObject)VectorObjectArray.GetValue(aPosVector)).VectorObject != null)
                {
                    tempIsShadowed = true;
                }
            }
            string tempIsFilled = "EMPTY";
            if (IsFilled)
            {
                tempIsFilled = "FULL";
            }
            // The points are copied so that undoing the load-time swaps below leaves mPoints
            // itself unchanged.
            PointF[] modifiedPointArray = new PointF[mPoints.Length];
            for (int counter = 0 ; counter < modifiedPointArray.Length ; counter++)
            {
                modifiedPointArray.SetValue(new PointF(((PointF)mPoints.GetValue(counter)).X, ((PointF)mPoints.GetValue(counter)).Y), counter);
            }
            // These swaps reverse the ones the XML constructor made, so the coordinates are
            // written out in the corner order they were read in.
            if (XIsModified)
            {
                float X = modifiedPointArray[0].X;
                modifiedPointArray[0].X = modifiedPointArray[1].X;
                modifiedPointArray[1].X = X;
            }
            if (YIsModified)
            {
                float Y = modifiedPointArray[0].Y;
                modifiedPointArray[0].Y = modifiedPointArray[1].Y;
                modifiedPointArray[1].Y = Y;
            }
            // The element name is the part of Name before the first underscore, as set by the XML
            // constructor. DrawingOrder uses the invariant culture, so its decimal point does not
            // depend on the machine culture.
            return LVVectorObjects2Xml.CreateVariousObjectNode(aXmlDoc, Name.Substring(0, Name.IndexOf("_")), Id.ToString(), modifiedPointArray, tempLineStyle, DisplayInfo.PenWidth, tempIsFilled, DisplayInfo.PenColor.Name.ToString().ToUpper(), FillColor.Name.ToString().ToUpper(), "SOLID", tempIsShadowed, Layer.ToString(), DrawingOrder.ToString(CultureInfo.InvariantCulture));
        }
    }
}
