/*
 * Represents a piece of text drawn either at an anchor point or inside a rectangle, optionally
 * with an offset copy underneath in the shadow color. Objects are built from a point array, a
 * rectangle, a single point or an XML node. The XML path parses font, color, justification, layer
 * and container settings into an LVDisplayInfo and subtracts the font size from the anchor's y.
 * Draw paints the attached shadow object first and then this text, locking brush and font around
 * each call. IsPointOver hit-tests a screen point against the measured text box placed by the
 * format's alignment. Export2Xml maps the display settings back to the keywords the XML
 * constructor reads and undoes the anchor shift on a copy.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Summary description for LVVectorText.
	/// </summary>
	internal class LVVectorText : LVVectorObject
	{
		/// <summary>
		/// Text drawn by Draw and used by the bounding box and the hit test; the XML constructor
		/// fills it from the Text child's value attribute.
		/// </summary>
		string mString;  
		/// <summary>
		/// Only one of mRectangleF and mPointF is used at a time: Draw picks the rectangle overload
		/// when mIsRectangleF is true and the point overload otherwise.
		/// </summary>
		RectangleF mRectangleF;
		PointF mPointF;
		bool mIsRectangleF;
		/// <summary>
		/// Stays -1 unless a TextContainer child or the Order setter supplies a value; Export2Xml
		/// writes it as it is.
		/// </summary>
		private int mOrder = -1;
		/// <summary>
		/// Read from the TextContainer child's id attribute; it stays null when there is no such
		/// child.
		/// </summary>
		private string mTextContainerId;
		/// <summary>
		/// Get the Text of the LVVectorText
		/// </summary>
		public string Text 
		{
			get { return mString; }
			set {mString = value; }
		}
		/// <summary>
		/// Get the RectangleF of the LVVectorText
		/// </summary>
		public RectangleF RectangleF 
		{
			get { return mRectangleF; }
			set {mRectangleF = value; }
		}
		/// <summary>
		/// Get the PointF of the LVVectorText
		/// </summary>
		public PointF PointF 
		{
			get { return mPointF; }
			set {mPointF = value; }
		}
		/// <summary>
		/// Get whether the Text is rectangular
		/// </summary>
		public bool IsRectangleF 
		{
			get { return mIsRectangleF; }
			// Flipping this only changes which stored geometry Draw uses; it neither converts
			// between PointF and RectangleF nor updates mPoints.
			set {mIsRectangleF = value; }
		}
        /// <summary>
        /// Get TextContainerId attribute value of the LVVectorText
        /// </summary>
        public string TextContainerId
        {
            get { return mTextContainerId; }
            set { mTextContainerId = value; }
        }

        /// <summary>
        /// Get Order attribute value of the LVVectorText
        /// </summary>
        public int Order 
        { 
            get { return mOrder; } 
            set { mOrder = value; } 
        }

		#region Drawing Methods
		/// <summary>
		/// Paints the LVVectorText
		/// </summary>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			// An invisible object draws nothing, its shadow included.
			if (mIsVisible)
			{
				Graphics graphics = paramDrawingEngine.GetGraphics();
                // Four branches: with or without a StringFormat, crossed with point or rectangle.
                // Each draws the shadow first when one is present, so the main text paints over
                // it.
                if (mLVDisplayInfo.StringFormat == null)
                {
                    if (IsRectangleF == false)
                    {
                        // mLVVectorObject holds the offset shadow copy built by the shadowed
                        // constructors. Drawing it before this text puts it underneath. The cast
                        // needs it to be an LVVectorText, which is what each constructor here
                        // creates.
                        if (mLVVectorObject != null)
                        {
                            // Brush is locked before Font here and in every other branch. Keeping
                            // one lock order means two drawing threads sharing the same brush and
                            // font cannot deadlock on each other.
                            lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush)
                            {
                                lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font)
                                {
                                    graphics.DrawString(((LVVectorText)mLVVectorObject).mString,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush,
                                        ((LVVectorText)mLVVectorObject).mPointF);

                                }
                            }
                        }
                        // The main text goes at its anchor point with the default layout.
                        lock (mLVDisplayInfo.Brush)
                        {
                            lock (mLVDisplayInfo.Font)
                            {
                                graphics.DrawString(mString, mLVDisplayInfo.Font,
                                    mLVDisplayInfo.Brush, mPointF);

                            }
                        }
                    }
                    else
                    {
                        // Drawing into a rectangle lets GDI+ wrap the text within the rectangle's
                        // bounds.
                        if (mLVVectorObject != null)
                        {
                            lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush)
                            {
                                lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font)
                                {
                                    graphics.DrawString(((LVVectorText)mLVVectorObject).mString,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush,
                                        ((LVVectorText)mLVVectorObject).mRectangleF);

                                }
                            }
                        }
                        lock (mLVDisplayInfo.Brush)
                        {
                            lock (mLVDisplayInfo.Font)
                            {
                                graphics.DrawString(mString, mLVDisplayInfo.Font,
                                    mLVDisplayInfo.Brush, mRectangleF);
                            }
                        }
                    }
                }
                else
                {
                    // With a format, its Alignment and LineAlignment decide where the text sits
                    // relative to the anchor; for example, center/center puts the anchor in the
                    // middle of the text.
                    if (IsRectangleF == false)
                    {
                        if (mLVVectorObject != null)
                        {
                            lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush)
                            {
                                lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font)
                                {
                                    graphics.DrawString(((LVVectorText)mLVVectorObject).mString,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush,
                                        ((LVVectorText)mLVVectorObject).mPointF,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.StringFormat);

                                }
                            }
                        }
                        lock (mLVDisplayInfo.Brush)
                        {
                            lock (mLVDisplayInfo.Font)
                            {
                                graphics.DrawString(mString, mLVDisplayInfo.Font,
                                    mLVDisplayInfo.Brush, mPointF, mLVDisplayInfo.StringFormat);
                            }
                        }
                    }
                    else
                    {
                        if (mLVVectorObject != null)
                        {
                            lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush)
                            {
                                lock (((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font)
                                {
                                    graphics.DrawString(((LVVectorText)mLVVectorObject).mString,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Font,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.Brush,
                                        ((LVVectorText)mLVVectorObject).mRectangleF,
                                        ((LVVectorText)mLVVectorObject).mLVDisplayInfo.StringFormat);
                                }
                            }
                        }
                        // Only the rectangle-with-format path sets word ellipsis trimming, so text
                        // that overflows the rectangle ends at a whole word followed by an
                        // ellipsis. The setting is written into this object's StringFormat and
                        // stays set after the call.
                        mLVDisplayInfo.StringFormat.Trimming = StringTrimming.EllipsisWord;
                        lock (mLVDisplayInfo.Brush)
                        {
                            lock (mLVDisplayInfo.Font)
                            {
                                graphics.DrawString(mString, mLVDisplayInfo.Font,
                                    mLVDisplayInfo.Brush, mRectangleF, mLVDisplayInfo.StringFormat);
                            }
                        }
                    }
                }
			}
		}
		#endregion

        #region Constructors
        /// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramPoints">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		public LVVectorText(PointF[] paramPoints, string paramString, LVDisplayInfo paramDisplayInfo):base(paramPoints,paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			// A second point turns the text into a rectangle spanning the first two points. For
			// example, (10,20) and (110,60) give x 10, y 20, width 100, height 40. Further points
			// are ignored, and an empty array fails at paramPoints[0].
			if (paramPoints.Length > 1)
			{
				mRectangleF = new RectangleF(paramPoints[0].X,paramPoints[0].Y,paramPoints[1].X - paramPoints[0].X,paramPoints[1].Y - paramPoints[0].Y);
				mIsRectangleF = true;
			}
			else
			{
				// With a single point, that point becomes the drawing anchor.
				mPointF = new PointF(paramPoints[0].X,paramPoints[0].Y);
				mIsRectangleF = false;
			}
		}
		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramPoints">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		/// <param name="paramIsShadowed">Whether the text has a shadow</param>
		public LVVectorText(PointF[] paramPoints, string paramString, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed):base(paramPoints,paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			if (paramPoints.Length > 1)
			{
				mRectangleF = new RectangleF(paramPoints[0].X,paramPoints[0].Y,paramPoints[1].X - paramPoints[0].X,paramPoints[1].Y - paramPoints[0].Y);
				mIsRectangleF = true;
			}
			else
			{
				mPointF = new PointF(paramPoints[0].X,paramPoints[0].Y);
				mIsRectangleF = false;
			}
			// The shadow copy is built with the non-shadowed constructor, which does not create a
			// further offset copy of its own.
			if (paramIsShadowed)
			{
                // Cloning the array copies the PointF values, so shifting the clone leaves the
                // caller's array and this object's points unchanged.
                PointF[] shadowedPoints =(PointF[])paramPoints.Clone();
				for(int i=0; i<shadowedPoints.Length; i++)
				{
					// Every point moves by 0.05 in x and y, so (10,20) becomes (10.05,20.05). A
					// rectangle shadow therefore keeps its size.
					shadowedPoints[i].X += 0.05f;
					shadowedPoints[i].Y += 0.05f;
				}
				// The display info is cloned and only its brush color is changed, so the shadow
				// keeps this text's font and format settings.
				LVDisplayInfo shadowedInfo = (LVDisplayInfo)DisplayInfo.Clone();
				shadowedInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
					
				mLVVectorObject = new LVVectorText(shadowedPoints, paramString, shadowedInfo);
			}
		}
		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramRectangleF">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		public LVVectorText(RectangleF paramRectangleF, string paramString, LVDisplayInfo paramDisplayInfo):base(paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			mRectangleF = paramRectangleF;
			mIsRectangleF = true;
			// mPoints gets the top-left and bottom-right corners, the same two-point form the
			// PointF[] constructor turns back into a rectangle. For example, rectangle
			// (10,20,100,40) gives (10,20) and (110,60).
			mPoints=new PointF[2] { new PointF(mRectangleF.Location.X,mRectangleF.Location.Y), new PointF(mRectangleF.Location.X+mRectangleF.Width,mRectangleF.Y+mRectangleF.Height)};
		}
		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramRectangleF">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		/// <param name="paramIsShadowed">Whether the text has a shadow</param>
		public LVVectorText(RectangleF paramRectangleF, string paramString, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed):base(paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			mRectangleF = paramRectangleF;
			mIsRectangleF = true;
			mPoints= new PointF[2] {new PointF(mRectangleF.X, mRectangleF.Y), new PointF(mRectangleF.X + mRectangleF.Width, mRectangleF.Y + mRectangleF.Height)};
			
			if (paramIsShadowed)
			{
				// A copy is offset rather than mRectangleF itself, because RectangleF.Offset
				// changes the value it is called on; this keeps the main text in place.
				RectangleF shadowedRect = new RectangleF(this.mRectangleF.X,this.mRectangleF.Y,this.mRectangleF.Width,this.mRectangleF.Height);

				shadowedRect.Offset(0.05f, 0.05f);
				LVDisplayInfo shadowedInfo = (LVDisplayInfo)DisplayInfo.Clone();
				shadowedInfo.BrushColor=LVDisplayInfo.DEFAULTSHADOWCOLOR;
						
				mLVVectorObject = new LVVectorText(shadowedRect, paramString, shadowedInfo);
			}
		}
		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramPointF">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		public LVVectorText(PointF paramPointF, string paramString, LVDisplayInfo paramDisplayInfo):base(paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			mPointF = paramPointF;
			mIsRectangleF = false;
			// The single anchor is stored in mPoints, which GetBoundingBox and IsPointOver read.
			mPoints=new PointF[1] { new PointF(paramPointF.X,paramPointF.Y)};
		}

		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramPointF">Coordinates of the text</param>
		/// <param name="paramString">Text</param>
		/// <param name="paramDisplayInfo">Display properties of the text</param>
		/// <param name="paramIsShadowed">Whether the text has a shadow</param>
		public LVVectorText(PointF paramPointF, string paramString, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed):base(paramDisplayInfo)
		{
			mIsVisible = true;
			mString = paramString;
			mPointF = paramPointF;
			mIsRectangleF = false;
			mPoints=new PointF[1] { new PointF(paramPointF.X,paramPointF.Y)};
			if (paramIsShadowed)
			{
                // PointF is a value type, so shadowedPoint is a copy and adding mShadowCoord to it
                // leaves mPoints[0] unchanged. This overload offsets by mShadowCoord rather than
                // by the fixed 0.05 the other shadowed constructors use.
                PointF shadowedPoint = mPoints[0];
				shadowedPoint.X += mShadowCoord.X;
				shadowedPoint.Y += mShadowCoord.Y;

				LVDisplayInfo shadowedInfo = (LVDisplayInfo)DisplayInfo.Clone();
				shadowedInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
						
				mLVVectorObject = new LVVectorText(shadowedPoint, paramString, shadowedInfo);
			}
		}

		/// <summary>
		/// LVVectorText constructor
		/// </summary>
		/// <param name="paramXmlNode">XMl node that defines the text</param>
		public LVVectorText(XmlNode paramXmlNode)
		{
			// Parsing with an en-US format whose decimal separator is "." makes "12.5" read the
			// same whatever the current culture. Layer and Order use int.Parse without it.
			NumberFormatInfo nfi = new CultureInfo("en-US",false).NumberFormat;
			nfi.NumberDecimalSeparator = ".";

			mIsVisible = true;
			
			// These locals keep their defaults when the matching child is absent. A missing
			// Justification falls to the centered default below, and a missing Font leaves fSize
			// at 0.
			string strText="";
			string strJustification="";
			string strFont="";
			float fSize=0;
			string color="";
			string strFontStyle="";
			bool bolShadowed = false;

			// Children are matched by element name in any order. An unknown child is ignored, and
			// a repeated one overwrites the earlier value.
			for (int i=0;i<paramXmlNode.ChildNodes.Count;i++)
			{
				// The id check sits inside the loop, so it runs once per child and is skipped when
				// the node has no children. mName becomes the element name, an underscore and the
				// id, which Export2Xml later splits at the underscore.
				if (paramXmlNode.Attributes[0].Name == "id")
				{
					mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
					mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
				}
				if (paramXmlNode.ChildNodes[i].Name == "Coordinate")
				{
					// The y value is negated as it is read, so x="5" y="30" gives (5,-30).
					mPointF = new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value,nfi),-float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value,nfi));
				}
				else if (paramXmlNode.ChildNodes[i].Name == "Text")
				{
					strText = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[i].Name == "Justification")
				{
					strJustification = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[i].Name == "Font")
				{
					strFont = paramXmlNode.ChildNodes[i].Attributes["name"].Value;
					fSize = float.Parse(paramXmlNode.ChildNodes[i].Attributes["size"].Value,nfi);
					color  = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					strFontStyle = paramXmlNode.ChildNodes[i].Attributes["style"].Value;
				}
				else if (paramXmlNode.ChildNodes[i].Name == "IsShadowed")
				{
					// Only the exact uppercase value TRUE turns the shadow on.
					if (paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
					{
						bolShadowed = true;
					}
				}	
				else if (paramXmlNode.ChildNodes[i].Name == "Layer")
				{
					this.Layer = int.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
				}
				else if (paramXmlNode.ChildNodes[i].Name == "DrawingOrder")
				{
					this.DrawingOrder = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value,nfi);
				}
                else if (paramXmlNode.ChildNodes[i].Name == "TextContainer")
                {
					this.TextContainerId = paramXmlNode.ChildNodes[i].Attributes["id"].Value;
					// Order keeps its -1 default when there is no TextContainer child.
					this.Order = int.Parse(paramXmlNode.ChildNodes[i].Attributes["order"].Value);
                }
                
            }
            mString = strText;
       		// The font size is subtracted from y, so y -30 with size 12 becomes -42; Export2Xml
       		// adds FontSize back on a copy before writing. The adjusted point becomes the single
       		// entry of mPoints.
       		mPointF.Y = mPointF.Y - fSize;
			mPoints = new PointF[1]{mPointF};
			FontFamily  fontFamily = new FontFamily(strFont);
			FontStyle fontStyle;
			// Style keywords must match exactly, and only one style can be chosen; any other
			// value, including a missing one, gives Regular.
			if (strFontStyle == "BOLD")
			{
				fontStyle = FontStyle.Bold;
			}
			else if (strFontStyle == "ITALIC")
			{
				fontStyle = FontStyle.Italic;
			}
			else if (strFontStyle == "UNDERLINE")
			{
				fontStyle = FontStyle.Underline;
			}
			else if (strFontStyle == "STRIKEOUT")
			{
				fontStyle = FontStyle.Strikeout;
			}
			else
			{
				fontStyle = FontStyle.Regular;
			}
			// The size is in pixels, the same value that was subtracted from the anchor's y above.
			Font font = new Font(fontFamily,fSize,fontStyle,GraphicsUnit.Pixel);

			StringFormat stringFormat  = new System.Drawing.StringFormat();
			
			// LineAlignment sets the vertical placement and Alignment the horizontal one relative
			// to the anchor. Export2Xml maps the pairs back to these keywords, so a known keyword
			// round-trips. An unknown or missing value falls to center/center.
			switch (strJustification)
			{
				case "TOPLEFT":
					//Anchor point = top left
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Alignment = StringAlignment.Near;
					break;
				case "TOPCENTER":
					//Anchor point = top center
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case "TOPRIGHT":
					//Anchor point = top right
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Alignment = StringAlignment.Far;
					break;
				case "MIDDLELEFT":
					//Anchor point = center left
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Near;
					break;
				case "MIDDLECENTER":
					//Anchor point = center center
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case "MIDDLERIGHT":
					//Anchor point = center right
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Far;
					break;
				case "BOTTOMLEFT":
					//Anchor point = bottom left
					stringFormat.LineAlignment = StringAlignment.Far;
					stringFormat.Alignment = StringAlignment.Near;
					break;
				case "BOTTOMCENTER":
					//Anchor point = bottom center
					stringFormat.LineAlignment = StringAlignment.Far;
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case "BOTTOMRIGHT":
					//Anchor point = bottom right
					stringFormat.LineAlignment = StringAlignment.Far;
					stringFormat.Alignment = StringAlignment.Far;
					break;
				default:
					//Anchor point = center center
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Center;
					break;
			}

			ColorConverter colorConverter = new ColorConverter();

			int x;
			Color c;
			// A string that parses as hex, such as "FFFF0000", is read as a packed ARGB integer:
			// alpha FF, red FF, green 00, blue 00. Anything else goes to ColorConverter, which
			// accepts names such as "Red".
			if(int.TryParse(color, System.Globalization.NumberStyles.AllowHexSpecifier, null, out x))
				c = Color.FromArgb(Convert.ToInt32(color, 16));
			else
			  c = (Color)colorConverter.ConvertFromString(color);

			// The display info is built from the parsed color, font and format.
			mLVDisplayInfo=new LVDisplayInfo(c,font,stringFormat);
			mIsEnabled = true;
            
			// The shadow is set up last, once the font, format and color above exist, from a clone
			// of the display info recolored to the shadow color.
			if (bolShadowed)
			{
				LVDisplayInfo shadowedInfo = (LVDisplayInfo)DisplayInfo.Clone();
				shadowedInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
					
				if (this.mIsRectangleF)
				{
					RectangleF shadowedRect = new RectangleF(this.mRectangleF.X,this.mRectangleF.Y,this.mRectangleF.Width,this.mRectangleF.Height);
					shadowedRect.Offset(0.05f, 0.05f);
			
					mLVVectorObject = new LVVectorText(shadowedRect, mString, shadowedInfo);
				}
				else
				{
					// The shadow point starts from the size-shifted anchor and moves by 0.05 in x
					// and y, so (5,-42) becomes (5.05,-41.95).
					PointF shadowedPoint = new PointF(this.mPointF.X,this.mPointF.Y);
					shadowedPoint.X += 0.05f;
					shadowedPoint.Y += 0.05f;
				
					mLVVectorObject = new LVVectorText(shadowedPoint, mString, shadowedInfo);
				}
			}
		}
#endregion
		/// <summary>
		/// Aggregates the Bounding Box informations of all sub componenents in an array and returns it
		/// </summary>
		public override RectangleF GetBoundingBox()
		{
            // Each character is treated as FontSize wide, and the box is centered on the anchor's
            // x whatever the alignment, with the anchor's y as the top and FontSize as the height.
            // For example, "ABCD" at size 10 with anchor (100,50) gives x 80, y 50, width 40,
            // height 10.
            return new RectangleF(mPoints[0].X - mString.Length * mLVDisplayInfo.FontSize / 2, mPoints[0].Y, mString.Length * mLVDisplayInfo.FontSize, mLVDisplayInfo.FontSize); 
		}

		public override bool IsPointOver(int x, int y,Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g) // for text
		{
						
			// Ascent and descent come from the Regular style's design metrics, scaled to FontSize
			// by the em height. For example, size 20 with cell ascent 1600, cell descent 448 and
			// em height 2048 gives ascent 15.625, and descent then holds ascent plus descent, 20,
			// the full line height.
			int cellAscent = DisplayInfo.FontFamily.GetCellAscent(FontStyle.Regular);
			float ascent = (DisplayInfo.FontSize * cellAscent) / DisplayInfo.Font.FontFamily.GetEmHeight(FontStyle.Regular);
			int cellDescent = DisplayInfo.FontFamily.GetCellDescent(FontStyle.Regular);
			float descent = (DisplayInfo.FontSize * cellDescent) / DisplayInfo.Font.FontFamily.GetEmHeight(FontStyle.Regular) + ascent; 
			// GenericTypographic measures without the extra padding the default format adds. The
			// 1000 layout width makes longer text wrap before it is measured.
			StringFormat format = StringFormat.GenericTypographic;
            SizeF sizeF;
            // The font is locked as in Draw, so measuring does not overlap drawing with the same
            // font.
            lock (DisplayInfo.Font)
            {
                sizeF = g.MeasureString(Text, DisplayInfo.Font, 1000, format);
            }

            // Both sizes are scaled by zoomFactor so they can be compared with screen coordinates.
            float Width = (sizeF.Width) * zoomFactor;
            float Height = descent * zoomFactor;

            bool CorrectX = false;
            bool CorrectY = false;

            // The mouse x is made relative to rect and compared to the anchor's zoomed screen x,
            // (Points[0].X + currentX) * zoomFactor. Near puts the text to the right of the
            // anchor, Far to the left and Center half each way. For example, anchor 100, currentX
            // 0, zoom 2, Width 60 and Center accept 170 to 230.
            if (DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
            {
                if (x - rect.Left >= (Points[0].X + currentX) * zoomFactor && x - rect.Left <= ((Points[0].X + currentX) * zoomFactor) + Width)
                {
                    CorrectX = true;
                }
            }
            else if (DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
            {
                if (x - rect.Left >= ((Points[0].X + currentX) * zoomFactor) - Width && x - rect.Left <= (Points[0].X + currentX) * zoomFactor)
                {
                    CorrectX = true;
                }
            }
            else
            {
                if (x - rect.Left >= ((Points[0].X + currentX) * zoomFactor) - (Width / 2) && x - rect.Left <= ((Points[0].X + currentX) * zoomFactor) + (Width / 2))
                {
                    CorrectX = true;
                }
            }

            // The same test runs vertically: Near extends down from the anchor by Height, Far
            // extends up, and Center goes half each way.
            if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near)
            {
                if (y - rect.Top >= (Points[0].Y + currentY) * zoomFactor && y - rect.Top <= ((Points[0].Y + currentY) * zoomFactor) + Height)
                {
                    CorrectY = true;
                }
            }
            else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far)
            {
                if (y - rect.Top >= ((Points[0].Y + currentY) * zoomFactor) - Height && y - rect.Top <= (Points[0].Y + currentY) * zoomFactor)
                {
                    CorrectY = true;
                }
            }
            else
            {
                if (y - rect.Top >= ((Points[0].Y + currentY) * zoomFactor) - (Height / 2) && y - rect.Top <= ((Points[0].Y + currentY) * zoomFactor) + (Height / 2))
                {
                    CorrectY = true;
                }
            }

            // Both axes must match, and the box includes its edges.
            if (CorrectX & CorrectY)
            {
                return(true);
            }
            else
            {
                return(false);
            }
		}

		/// <summary>
		/// Converts the vectorObject object to xml node
		/// </summary>
		/// <param name="aXmlDoc">The XML document</param>
		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			// The shadow flag comes from whether an attached shadow object exists, not from a
			// stored setting.
			bool mIsShadowed = false;
			if(VectorObject!=null)
			{
				mIsShadowed = true;
			}

			// This is the inverse of the XML constructor's justification switch; an alignment pair
			// not listed keeps MIDDLECENTER.
			string gJust = "MIDDLECENTER";
			if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near && DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
			{
				gJust = "TOPLEFT";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near && DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
			{
				gJust = "TOPCENTER";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Near && DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
			{
				gJust = "TOPRIGHT";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center && DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
			{
				gJust = "MIDDLELEFT";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center && DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
			{
				gJust = "MIDDLECENTER";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Center && DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
			{
				gJust = "MIDDLERIGHT";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far && DisplayInfo.StringFormat.Alignment == StringAlignment.Near)
			{
				gJust = "BOTTOMLEFT";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far && DisplayInfo.StringFormat.Alignment == StringAlignment.Center)
			{
				gJust = "BOTTOMCENTER";
			}
			else if (DisplayInfo.StringFormat.LineAlignment == StringAlignment.Far && DisplayInfo.StringFormat.Alignment == StringAlignment.Far)
			{
				gJust = "BOTTOMRIGHT";
			}

			// Exact equality means a combined style, such as Bold with Italic, is written as
			// REGULAR.
			string strFontStyle ="REGULAR";
			if (DisplayInfo.FontStyle==FontStyle.Bold)
			{
				strFontStyle="BOLD";
			}
			else if (DisplayInfo.FontStyle==FontStyle.Italic)
			{
				strFontStyle="ITALIC";
			}
			else if (DisplayInfo.FontStyle==FontStyle.Underline)
			{
				strFontStyle="UNDERLINE";
			}
			else if (DisplayInfo.FontStyle==FontStyle.Strikeout)
			{
				strFontStyle="STRIKEOUT";
			}
			
			// This undoes the -fSize shift from the XML constructor on a copy of mPoints, so the
			// live object keeps its anchor.
			PointF[] exportPoints = (PointF[])mPoints.Clone();
			exportPoints[0] = new PointF (mPoints[0].X, mPoints[0].Y + DisplayInfo.FontSize);
			// Name must contain an underscore, as the XML constructor builds it, because the
			// element name is the part before it. The font family and color names are upper-cased;
			// a color built from hex has a name such as ffff0000, written as FFFF0000, which the
			// constructor reads back as hex. DrawingOrder uses the invariant culture so its
			// decimal separator matches what the constructor parses.
			return(LVVectorObjects2Xml.CreateTextObjectNode(aXmlDoc,Name.Substring(0,Name.IndexOf("_")),Id.ToString(),exportPoints,Text,gJust,DisplayInfo.FontFamily.Name.ToString().ToUpper(),DisplayInfo.FontSize,DisplayInfo.ActiveBrushColor.Name.ToString().ToUpper(),strFontStyle,mIsShadowed,Layer.ToString(),DrawingOrder.ToString(CultureInfo.InvariantCulture),null, TextContainerId, Order.ToString()));
		}
	}
}
