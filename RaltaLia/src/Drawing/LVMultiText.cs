/*
 * Builds a block of text inside a rectangle from an XML element and draws it through an
 * LVTextContainer. The container holds a frame LVRectangle at slot 0 and an LVVectorText at slot
 * 1, and both share one LVDisplayInfo. The constructor turns the element's justification, font,
 * style and colour strings into a StringFormat, a Font and a Color. Export2Xml maps those objects
 * back to the same strings. Most properties forward to the inner vectorText, while the box's
 * origin, width and height live in mPoints, mWidth and mHeight. GetBoundingBox and IsPointOver use
 * only those fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Corner handling follows the same sorting and ordering rules as the image object, except that
    /// no swap flags are recorded, so export writes the corners in sorted order.
    /// </summary>
    internal class LVMultiText : LVVectorObject
    {
        #region Private members
        /// <summary>
        /// Holds the string and alignment that are drawn. Text, Location, PointF, RectangleF and
        /// IsRectangleF all read or write it.
        /// </summary>
        LVVectorText vectorText;
        /// <summary>
        /// Owns the drawing: Draw sends everything to it, and the Width and Height setters reach
        /// the frame through its VectorObjectArray.
        /// </summary>
        LVTextContainer textContainer;
        /// <summary>
        /// The frame rectangle, built with the same rectangle and display info as the text.
        /// </summary>
        LVRectangle rectangle;
        /// <summary>
        /// The single LVDisplayInfo shared by the text, the frame and mLVDisplayInfo, so a change
        /// through any of them shows in all three.
        /// </summary>
        LVDisplayInfo displayInfo;
        /// <summary>
        /// Two slots: the frame at index 0 and the text at index 1.
        /// </summary>
        LVVectorObject[] vectorObject;
        protected bool mDoTranslation = true; // if true will do the translation at drawing runtime
        /// <summary>
        /// Read from a TraductionKey child element and written back through TranslationId on
        /// export.
        /// </summary>
        private string mtraductionKey = "";
        /// <summary>
        /// Cached box size that GetBoundingBox and IsPointOver use together with mPoints[0].
        /// </summary>
        private float mWidth;
        private float mHeight;
        #endregion

        #region Public properties
        /// <summary>
        /// Sets or gets the text associated to the element
        /// </summary>
        public string Text
        {
            set
            {
                // The value is stored on the inner text object; this class keeps no copy of its
                // own.
                vectorText.Text = value;
            }
            get
            {
                return vectorText.Text;
            }
        }

        /// <summary>
        ///Sets the location of the text
        /// </summary>
        public PointF Location
        {
            set
            {
                // Writes the same inner field as the PointF setter.
                vectorText.PointF = value;
            }
        }

        /// <summary>
        ///Returns wether the text is displayed in a rectangle or not
        /// </summary>
        public bool IsRectangleF
        {
            get
            {
                return vectorText.IsRectangleF;
            }
            set
            {
                vectorText.IsRectangleF = value;
            }
        }

        /// <summary>
        /// Sets the rectangle associated to the text
        /// </summary>
        public RectangleF RectangleF
        {
            set
            {
                vectorText.RectangleF = value;
            }
            get
            {
                return vectorText.RectangleF;
            }
        }

        /// <summary>
        /// Sets the point associated to the text
        /// </summary>
        public PointF PointF
        {
            set
            {
                vectorText.PointF = value;
            }
            get
            {
                return vectorText.PointF;
            }
        }

        /// <summary>
        ///Sets or gets the Translation key to do the Traduction
        /// </summary>
        public string TranslationId
        {
            set
            {
                mtraductionKey = value;
            }
            get
            {
                return mtraductionKey;
            }
        }

        /// <summary>
        /// Gets the display info (colors and font) of the vector text
        /// </summary>
        public override LVDisplayInfo DisplayInfo
        {
            get { return vectorText.DisplayInfo; }
        }

        /// <summary>
        /// If true will do the translation at drawing time
        /// </summary>
        public bool DoTranslation
        {
            set
            {
                mDoTranslation = value;
            }
            get
            {
                return mDoTranslation;
            }
        }

        /// <summary>
        /// Gets the text container
        /// </summary>
        public LVTextContainer TextContainer
        {
            get
            {
                return textContainer;
            }
        }

        public float Height
        {
            get { return mHeight; }
            set
            {
                // Resizes only the frame at slot 0, by casting it to LVRectangle, plus the cached
                // height; mPoints and the text's own rectangle are not changed.
                mHeight = value;
                ((LVRectangle)textContainer.VectorObjectArray[0]).Height = mHeight;
            }
        }

        public float Width
        {
            get { return mWidth; }
            set
            {
                // Same as Height, for the width.
                mWidth = value;
                ((LVRectangle)textContainer.VectorObjectArray[0]).Width = mWidth;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a multitext item from a Xml node
        /// </summary>
        /// <param name="paramXmlNode">Node to construct multitext item</param>
        public LVMultiText(XmlNode paramXmlNode)
        {
            // Creates a NumberFormatInfo associated with the en-US culture.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            // The '.' separator makes coordinates, font size and DrawingOrder parse the same way
            // whatever the machine's culture.
            nfi.NumberDecimalSeparator = ".";

            mIsVisible = true;
            System.Collections.ArrayList pointArrList = new System.Collections.ArrayList();
            System.Collections.ArrayList nArrList = new System.Collections.ArrayList();
            // Every text setting starts empty or zero, so an element that lacks a child keeps
            // these defaults: no text, size 0, and centred text because of the switch default.
            string text = "";
            string fontFamily = "";
            float fontSize = 0;
            string colorString = "";
            string fontStyle = "";
            string alignment = "";

            // The id is read only when it is the first attribute; the underscore joining name and
            // id is what Export2Xml splits on.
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
                    // Inserted at the front with y negated; the n values added next act as sort
                    // keys.
                    pointArrList.Insert(0, new PointF(
                        Single.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, nfi),
                        -1 * Single.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, nfi)));
                    nArrList.Insert(0, Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Text")
                {
                    // A literal backslash followed by P in this value is turned into a newline
                    // once the children are parsed, and Export2Xml turns newlines back into that
                    // pair.
                    text = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Justification")
                {
                    alignment = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Font")
                {
                    // A Font child must carry all four attributes (name, size, color and style).
                    fontFamily = paramXmlNode.ChildNodes[i].Attributes["name"].Value;
                    fontSize = Single.Parse(paramXmlNode.ChildNodes[i].Attributes["size"].Value, nfi);
                    colorString = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
                    fontStyle = paramXmlNode.ChildNodes[i].Attributes["style"].Value;
                }
                else if (paramXmlNode.ChildNodes[i].Name == "LineStyle")
                {
                    string lineStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Pen")
                {
                    string penColorString = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
                    float penWidth = Single.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, nfi);
                }
                else if (paramXmlNode.ChildNodes[i].Name == "TraductionKey")
                {
                    // Stored directly in the field behind TranslationId.
                    this.mtraductionKey = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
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

            // retire carriage return if not in the good format
            text = text.Replace("\\P", "\n");

            // sort array list of points
            for (int i = 0; i < pointArrList.Count; i++)
            {
                // The exchange sort leaves points in ascending n order, so the point listed with
                // the lowest n becomes mPoints[0].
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

            // Needs at least two Coordinate children, because index 1 is read just below.
            mPoints = new PointF[pointArrList.Count];
            for (int i = 0; i < pointArrList.Count; i++)
            {
                mPoints.SetValue((PointF)pointArrList[i], i);
            }

            // verify that points are in the good order
            if (mPoints[0].X > mPoints[1].X)
            {
                // Puts the smaller X first so that the width below is zero or positive.
                float temp = mPoints[0].X;
                mPoints[0].X = mPoints[1].X;
                mPoints[1].X = temp;
            }
            if (mPoints[0].Y > mPoints[1].Y)
            {
                // Puts the smaller Y first, giving the top edge in the stored coordinates.
                float temp = mPoints[0].Y;
                mPoints[0].Y = mPoints[1].Y;
                mPoints[1].Y = temp;
            }

            // Sizes are taken from the ordered corners; for example, corners (2,-8) and (6,-3)
            // give a width of 4 and a height of 5.
            mWidth = ((PointF)mPoints.GetValue(1)).X - ((PointF)mPoints.GetValue(0)).X;
            mHeight = ((PointF)mPoints.GetValue(1)).Y - ((PointF)mPoints.GetValue(0)).Y;

            // A generic monospace family is the fallback when the named family cannot be created.
            FontFamily fontF = new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace);

            try
            {
                // The FontFamily constructor throws when the name is not an installed family, so
                // the fallback above stays in place.
                fontF = new FontFamily(fontFamily);
            }
            catch (Exception)
            {
                // for unsupported logo fonts, show the company name instead
                if (fontFamily.ToUpper() == "CYLEMEX" || fontFamily.ToUpper() == "RALTALIA")
                {
                    // For these two family names, the text and size are replaced as well, and the
                    // monospace family is kept.
                    text = "Zallevia Didactic";
                    fontSize = (float)0.07;
                }
            }

            // Only these exact upper-case words are recognised; anything else, including mixed
            // case or combined styles, gives Regular.
            FontStyle fontSt = FontStyle.Regular;
            if (fontStyle == "BOLD")
            {
                fontSt = FontStyle.Bold;
            }
            else if (fontStyle == "ITALIC")
            {
                fontSt = FontStyle.Italic;
            }
            else if (fontStyle == "UNDERLINE")
            {
                fontSt = FontStyle.Underline;
            }
            else if (fontStyle == "STRIKEOUT")
            {
                fontSt = FontStyle.Strikeout;
            }
            else
            {
                fontSt = FontStyle.Regular;
            }

            // The size is read in pixels, so a value such as 0.07 is in the drawing's own units
            // and not in points.
            Font font2 = new Font(fontF, fontSize, fontSt, GraphicsUnit.Pixel);

            StringFormat stringFormat = new StringFormat();
            // The first word of the value sets the vertical alignment (LineAlignment) and the
            // second word sets the horizontal alignment (Alignment); Near, Center and Far map to
            // top/left, middle/centre and bottom/right.
            switch (alignment)
            {
                case "TOPLEFT":
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case "TOPCENTER":
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case "TOPRIGHT":
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
                case "MIDDLELEFT":
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case "MIDDLECENTER":
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case "MIDDLERIGHT":
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
                case "BOTTOMLEFT":
                    stringFormat.LineAlignment = StringAlignment.Far;
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case "BOTTOMCENTER":
                    stringFormat.LineAlignment = StringAlignment.Far;
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case "BOTTOMRIGHT":
                    stringFormat.LineAlignment = StringAlignment.Far;
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
                default:
                    // An unknown or missing justification centres the text both ways.
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
            }

            ColorConverter colorConverter = new ColorConverter();
            Color textColor = Color.Black;

            int colorNumber;
            // A string that is entirely hex digits is read as a 32-bit ARGB value. For example,
            // FF0000FF gives opaque blue, while a six-digit FF0000 has a zero alpha byte and so is
            // fully transparent.
            if (int.TryParse(colorString, System.Globalization.NumberStyles.AllowHexSpecifier, null, out colorNumber))
            {
                textColor = Color.FromArgb(System.Convert.ToInt32(colorString, 16));
            }
            else
            {
                // Any other string, such as a colour name, goes through ColorConverter, which
                // throws if it does not recognise the value.
                textColor = (Color)colorConverter.ConvertFromString(colorString);
            }

            // One display-info object carries the colour, font and alignment for both the text and
            // the frame.
            displayInfo = new LVDisplayInfo(textColor, font2, stringFormat);
            RectangleF rect = new RectangleF(((PointF)mPoints.GetValue(0)).X, ((PointF)mPoints.GetValue(0)).Y, mWidth, mHeight);
            // The text is laid out in the same rectangle that GetBoundingBox reports.
            vectorText = new LVVectorText(rect, text, displayInfo);
            // The frame uses the same rectangle and display info as the text.
            rectangle = new LVRectangle(rect, displayInfo, false);

            // Keeps the base class's display info pointing at the same shared object.
            mLVDisplayInfo = displayInfo;

            vectorObject = new LVVectorObject[2];
            vectorObject.SetValue(rectangle, 0);
            vectorObject.SetValue(vectorText, 1);
            // The frame sits at slot 0 and the text at slot 1; the Width and Height setters rely
            // on that order.
            this.textContainer = new LVTextContainer(vectorObject);
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Draw the text associated to the element 
        /// </summary>
        /// <param name="paramDrawingEngine">IDrawingEngine to draw on</param>
        public override void Draw(IDrawingEngine paramDrawingEngine)
        {
            if (mIsVisible)
            {
                // Drawing goes through the container, which holds both the frame and the text.
                textContainer.Draw(paramDrawingEngine);
            }
        }

        public override RectangleF GetBoundingBox()
        {
            // Built from the origin and the cached size.
            return (new RectangleF(((PointF)mPoints.GetValue(0)).X, ((PointF)mPoints.GetValue(0)).Y, mWidth, mHeight));
        }


        /// <summary> 
        /// Verify if a given pair (x, y) is over the text (in screen coordinates)
        /// </summary>
        /// <param name="x">Abscisse to test</param>
        /// <param name="y">Ordinate to test</param>
        /// <param name="rect"></param>
        /// <param name="zoomFactor"></param>
        /// <param name="currentX"></param>
        /// <param name="currentY"></param>
        /// <param name="g"></param>
        /// <returns>True if point (x, y) is over the element, false if not</returns>
        public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
        {
            float width, height;
            bool isXOver = false, isYOver = false;

            // The box size is scaled once, then added to the scaled origin.
            width = mWidth * zoomFactor;
            height = mHeight * zoomFactor;

            // With an origin X of 4, currentX 1, zoom 3, width 10 and rect.Left 50, any x from 65
            // to 95 counts as over the box, both ends included.
            if (x - rect.Left >= (((PointF)mPoints.GetValue(0)).X + currentX) * zoomFactor &&
               x - rect.Left <= (((PointF)mPoints.GetValue(0)).X + currentX) * zoomFactor + width)
            {
                isXOver = true;
            }
            // The same inclusive test along Y, measured from rect.Top.
            if (y - rect.Top >= (((PointF)mPoints.GetValue(0)).Y + currentY) * zoomFactor &&
                y - rect.Top <= (((PointF)mPoints.GetValue(0)).Y + currentY) * zoomFactor + height)
            {
                isYOver = true;
            }
            return isXOver && isYOver;
        }

        public override XmlNode Export2Xml(XmlDocument aXmlDoc)
        {
            // Export vector objects to Xml

            bool visibleBox = false;
            // The box counts as visible whenever the inherited VectorObject member is set.
            if (this.VectorObject != null)
            {
                visibleBox = true;
            }
            // justification
            string justification = "MIDDLECENTER";

            // Reverses the constructor's mapping. Any combination not listed keeps the
            // MIDDLECENTER default.
            if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
            {
                justification = "TOPLEFT";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
            {
                justification = "TOPCENTER";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
            {
                justification = "TOPRIGHT";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
            {
                justification = "MIDDLELEFT";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
            {
                justification = "MIDDLECENTER";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
            {
                justification = "MIDDLERIGHT";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
            {
                justification = "BOTTOMLEFT";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
            {
                justification = "BOTTOMCENTER";
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far &&
                DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
            {
                justification = "BOTTOMRIGHT";
            }

            // fontstyle
            string fontStyle = "REGULAR";
            // Exact equality means a combined style, such as bold with italic, is written as
            // REGULAR.
            if (DisplayInfo.FontStyle == FontStyle.Bold)
            {
                fontStyle = "BOLD";
            }
            else if (DisplayInfo.FontStyle == FontStyle.Italic)
            {
                fontStyle = "ITALIC";
            }
            else if (DisplayInfo.FontStyle == FontStyle.Underline)
            {
                fontStyle = "UNDERLINE";
            }
            else if (DisplayInfo.FontStyle == FontStyle.Strikeout)
            {
                fontStyle = "STRIKEOUT";
            }

            // The colour name is written upper-cased. A colour built from an ARGB value has a hex
            // name, which the import's hex branch reads back, while a named colour goes through
            // ColorConverter. The corners are written in their sorted order, with y still negated
            // as stored.
            return LVVectorObjects2Xml.CreateTextObjectNode(aXmlDoc, Name.Substring(0, Name.IndexOf("_")), Id.ToString(), // name, id
                                                       this.mPoints, // points         
                                                       Text.Replace("\n", "\\P"), // text
                                                       justification, // justification                                                      
                                                       DisplayInfo.FontFamily.Name.ToString().ToUpper(),
                                                       DisplayInfo.FontSize,// font size
                                                       DisplayInfo.ActiveBrushColor.Name.ToString().ToUpper(), // font color
                                                       fontStyle, // font style
                                                       visibleBox,
                                                       Layer.ToString(),
                                                       DrawingOrder.ToString(CultureInfo.InvariantCulture),
                                                       TranslationId, null, null);
        }
        #endregion


    }

}
