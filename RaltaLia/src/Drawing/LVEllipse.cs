using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// LVEllipse objects draw ellipses and circles.
	/// 
	/// LVEllipses can be drawn in special modes: pie and shadowed ellipse.
	/// Pie can be used to draw:
	///		- pie
	///		- chord
	///		- arc
	/// 
	/// Ellipses are defined by starting point and ending point, which doesn't
	/// correspond to the two coordinates of the Points array, which point to the upper leftmost
	/// and the lower rightmost points of the circle's corner bounding box.
	/// 
	/// Also, width and height attributes are kept in order to simplify construction for
	/// regular circles and faster redrawing.
	/// </summary>
	class LVEllipse : LVVectorObject
	{
		#region Private Constant Fields
		/// <summary>
		/// Sentinel meaning no pie angles were given; while StartAngle equals it, Draw uses
		/// DrawEllipse/FillEllipse instead of DrawPie/FillPie.
		/// </summary>
		private const float NO_ANGLE	= -1.0f; 
		#endregion

		#region Private Variables
		private float mWidth;
		private float mHeight;
		/// <summary>
		/// Both angles stay at NO_ANGLE unless a Chord/Arc/Pie constructor sets them, so plain
		/// ellipses never take the pie path.
		/// </summary>
		private float mStartAngle		= NO_ANGLE;
		private float mSweepAngle		= NO_ANGLE;
		#endregion

		#region Public Properties
		public float Width
		{
			set
			{
				mWidth = value;
			}
			get
			{
				return mWidth;
			}
		}

		public float Height
		{
			set
			{
				mHeight = value;
			}
			get
			{
				return mHeight;
			}
		}

		public float StartAngle
		{
			set
			{
				mStartAngle = value;
			}
			get
			{
				return mStartAngle;
			}
		}

		public float SweepAngle
		{
			set
			{
				mSweepAngle = value;
			}
			get
			{
				return mSweepAngle;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Paint order is shadow outline, shadow fill, own fill, own outline, so the shadow sits
		/// beneath the ellipse and the outline stays above its own fill. The shadow lives in
		/// mLVVectorObject and is assumed to be an LVEllipse by the casts.
		/// </summary>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if(mIsVisible)
			{
				Graphics currentGraphics = paramDrawingEngine.GetGraphics();
				
				// The pen test is made on this object's display info, while the shadow's own pen
				// is what gets drawn and locked.
				if (mLVVectorObject != null && mLVDisplayInfo.Pen != null)
				{
					// The choice between ellipse and pie follows this object's angle, not the
					// shadow's, so the shadow takes the same shape kind as its owner.
					if(mStartAngle == NO_ANGLE)
					{
						// Pens and brushes are locked because GDI+ objects may not be used from
						// several threads at once.
						lock(mLVVectorObject.DisplayInfo.Pen)
						{
							currentGraphics.DrawEllipse(mLVVectorObject.DisplayInfo.Pen, mLVVectorObject.Points[0].X,
								mLVVectorObject.Points[0].Y, ((LVEllipse)mLVVectorObject).mWidth, ((LVEllipse)mLVVectorObject).mHeight);
						}
					}
					else
					{
						lock(mLVVectorObject.DisplayInfo.Pen)
						{
							currentGraphics.DrawPie(mLVVectorObject.DisplayInfo.Pen, mLVVectorObject.Points[0].X,
								mLVVectorObject.Points[0].Y, ((LVEllipse)mLVVectorObject).mWidth, ((LVEllipse)mLVVectorObject).mHeight,
								((LVEllipse)mLVVectorObject).mStartAngle, ((LVEllipse)mLVVectorObject).mSweepAngle);
						}
					}
				}

				if(mIsFilled)
				{
					if(mStartAngle == NO_ANGLE)
					{
						if(mLVVectorObject != null)
						{
							lock(mLVVectorObject.DisplayInfo.Brush)
							{
								currentGraphics.FillEllipse(mLVVectorObject.DisplayInfo.Brush, mLVVectorObject.Points[0].X,
									mLVVectorObject.Points[0].Y, ((LVEllipse)mLVVectorObject).mWidth, ((LVEllipse)mLVVectorObject).mHeight);
							}
						}

						// No null check here: a filled ellipse must have a brush, or lock throws.
						lock(mLVDisplayInfo.Brush)
						{
							currentGraphics.FillEllipse(mLVDisplayInfo.Brush, mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
						}
					}
					else
					{
						if(mLVVectorObject != null)
						{
							lock(mLVVectorObject.DisplayInfo.Brush)
							{
								currentGraphics.FillPie(mLVVectorObject.DisplayInfo.Brush,
									mLVVectorObject.Points[0].X, mLVVectorObject.Points[0].Y, ((LVEllipse)mLVVectorObject).mWidth,
									((LVEllipse)mLVVectorObject).mHeight, ((LVEllipse)mLVVectorObject).mStartAngle,
									((LVEllipse)mLVVectorObject).mSweepAngle);
							}
						}

						lock(mLVDisplayInfo.Brush)
						{
							currentGraphics.FillPie(mLVDisplayInfo.Brush, mPoints[0].X, mPoints[0].Y, mWidth, mHeight,
								mStartAngle, mSweepAngle);
						}
					}
				}

				if (mLVDisplayInfo.Pen != null)
				{
					if(mStartAngle == NO_ANGLE)
					{
						lock(mLVDisplayInfo.Pen)
						{
							currentGraphics.DrawEllipse(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
						}
					}
					else
					{
						lock(mLVDisplayInfo.Pen)
						{
							currentGraphics.DrawPie(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y, mWidth, mHeight,
								mStartAngle, mSweepAngle);
						}
					}
				}
			}
		}
		#endregion

		#region Constructors/Destructors
		/// <summary>
		/// Constructs a standard ellipse.
		/// </summary>
		public LVEllipse(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo,
						 bool paramIsFilled) : base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			// Width and height come straight from end minus start, so an end point above or left
			// of the start gives negative sizes; callers pass the upper-left corner first.
			mWidth			= paramEndPointF.X - paramStartPointF.X; 
			mHeight			= paramEndPointF.Y - paramStartPointF.Y; 
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] { paramStartPointF, paramEndPointF };
		}

		/// <summary>
		/// Constructs a standard ellipse.
		/// </summary>
		public LVEllipse(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo,
						 bool paramIsFilled, bool paramIsShadowed) : base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramEndPointF.X - paramStartPointF.X; 
			mHeight			= paramEndPointF.Y - paramStartPointF.Y;

			if(paramIsShadowed)
			{
				// The shadow offset is 0.05 units in both axes, in drawing coordinates before
				// zoom.
				mShadowCoord = new PointF(0.05f, 0.05f);

				RectangleF shadowRect = new RectangleF(paramStartPointF.X, paramStartPointF.Y, mWidth, mHeight);
				shadowRect.Offset(mShadowCoord.X, mShadowCoord.Y);				

				// The display info is cloned so that turning the shadow grey does not change the
				// owner's colours.
				LVDisplayInfo displayInfo		= (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;

				// The shadow is always filled, whatever the owner's fill setting.
				mLVVectorObject = new LVEllipse(shadowRect,	displayInfo, true);	// true: filled, always
			}
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] { paramStartPointF, paramEndPointF };
		}

		/// <summary>
		/// Constructs an ellipse in Chord, Arc, and Pie mode.
		/// </summary>
		public LVEllipse(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo,
						 float paramStartAngle, float paramSweepAngle, bool paramIsFilled) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramEndPointF.X - paramStartPointF.X; 
			mHeight			= paramEndPointF.Y - paramStartPointF.Y; 
			mStartAngle		= paramStartAngle;
			mSweepAngle		= paramSweepAngle;
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] { paramStartPointF, paramEndPointF };
		}
		
		/// <summary>
		/// Constructs an ellipse in Chord, Arc, and Pie mode.
		/// </summary>
		public LVEllipse(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo,
						 float paramStartAngle, float paramSweepAngle, bool paramIsFilled, bool paramIsShadowed) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramEndPointF.X - paramStartPointF.X; 
			mHeight			= paramEndPointF.Y - paramStartPointF.Y; 
			mStartAngle		= paramStartAngle;
			mSweepAngle		= paramSweepAngle;

			// This overload sets no mShadowCoord, unlike the other shadowed constructors; the
			// shadow is still placed 0.05 units off and keeps the same pie angles.
			if(paramIsShadowed)
			{
				LVDisplayInfo displayInfo		= (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;

				mLVVectorObject = new LVEllipse(new PointF(paramStartPointF.X + 0.05f, paramStartPointF.Y + 0.05f),
											   new PointF(paramEndPointF.X + 0.05f, paramEndPointF.Y + 0.05f),
											   displayInfo, mStartAngle, mSweepAngle, true);
			}
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] { paramStartPointF, paramEndPointF };
		}
		
		public LVEllipse(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramRectangleF.Width;
			mHeight			= paramRectangleF.Height;
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] {
								new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
								new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight) };
		}
		
		public LVEllipse(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo,
						 bool paramIsFilled, bool paramIsShadowed) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramRectangleF.Width;
			mHeight			= paramRectangleF.Height;

			if(paramIsShadowed)
			{
				mShadowCoord = new PointF(0.05f, 0.05f);

				RectangleF shadowRect = new RectangleF(paramRectangleF.X, paramRectangleF.Y, mWidth, mHeight);
				shadowRect.Offset(mShadowCoord.X, mShadowCoord.Y);				

				LVDisplayInfo displayInfo		= (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;

				mLVVectorObject = new LVEllipse(shadowRect,	displayInfo, true);	// true: filled, always
			}
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] {
								new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
								new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight) };
		}
		
		public LVEllipse(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo,
						 float paramStartAngle, float paramSweepAngle, bool paramIsFilled) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramRectangleF.Width;
			mHeight			= paramRectangleF.Height;
			mStartAngle		= paramStartAngle;
			mSweepAngle		= paramSweepAngle;
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] {
								new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
								new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight) };
		}
		
		public LVEllipse(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo,
						 float paramStartAngle, float paramSweepAngle, bool paramIsFilled, bool paramIsShadowed) :
			base(paramDisplayInfo)
		{
			mIsVisible		= true;
			mIsEnabled		= true;
			mIsFilled		= paramIsFilled;

			mWidth			= paramRectangleF.Width;
			mHeight			= paramRectangleF.Height;
			mStartAngle		= paramStartAngle;
			mSweepAngle		= paramSweepAngle;
			
			// Point being the upper leftmost point of the ellipse's box corners
			mPoints			= new PointF[] {
								new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
								new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight) };

			// Here the shadow keeps the same pie angles, so a shadowed pie made from a rectangle
			// casts a shadow of the same shape.
			if(paramIsShadowed)
			{
				mShadowCoord = new PointF(0.05f, 0.05f);

				RectangleF shadowRect = new RectangleF(paramRectangleF.X, paramRectangleF.Y, mWidth, mHeight);
				shadowRect.Offset(mShadowCoord.X, mShadowCoord.Y);				

				LVDisplayInfo displayInfo		= (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor			= LVDisplayInfo.DEFAULTSHADOWCOLOR;

				mLVVectorObject = new LVEllipse(shadowRect,	displayInfo, mStartAngle, mSweepAngle, true);	// true: filled, always
			}
		}

		/// <summary>
		/// Constructs a LVEllipse from a Xml node.
		/// </summary>
		public LVEllipse(System.Xml.XmlNode paramXmlNode)
		{
			// Use this CultureInfo to convert the string representation of a number to its floating-point number equivalent
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			// A fixed "." decimal separator lets files read the same on any machine culture, e.g.
			// "1.5" is parsed as 1.5 rather than 15.
			nfi.NumberDecimalSeparator = ".";
			
			// Load properties from the XmlNode and store them in these variables
			mIsVisible = true;
			ArrayList arrayOfCoordinates = new ArrayList();
			ArrayList arrayOfCoordinateNumbers = new ArrayList();
			string styleLine = "";
			string penColor = "";
			float penWidth = 0.0f;
			string brushColor = "";
			string brushType = "";
			string objectStyle = "";
			float radius = 0.0f;
			bool shadowed = false;

			// Get circle ID and name
			if (paramXmlNode.Attributes[0].Name == "id")
			{
				mId = System.Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
				mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
			}

			// Load properties
			for (int attrib = 0; attrib < paramXmlNode.ChildNodes.Count; attrib++)
			{
				if (paramXmlNode.ChildNodes[attrib].Name == "Coordinate")
				{
					// Y is negative in Xml
					arrayOfCoordinates.Insert(0, new PointF(
						float.Parse(paramXmlNode.ChildNodes[attrib].Attributes["x"].Value, nfi),
						float.Parse(paramXmlNode.ChildNodes[attrib].Attributes["y"].Value, nfi) * -1));
					arrayOfCoordinateNumbers.Insert(0, int.Parse(paramXmlNode.ChildNodes[attrib].Attributes["n"].Value));
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "LineStyle")
				{
					styleLine = paramXmlNode.ChildNodes[attrib].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "Pen")
				{
					penColor = paramXmlNode.ChildNodes[attrib].Attributes["color"].Value;
					penWidth = float.Parse(paramXmlNode.ChildNodes[attrib].Attributes["width"].Value, nfi);
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "Brush")
				{
					brushColor = paramXmlNode.ChildNodes[attrib].Attributes["color"].Value;
					brushType = paramXmlNode.ChildNodes[attrib].Attributes["brushType"].Value;
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "ObjectStyle")
				{
					objectStyle = paramXmlNode.ChildNodes[attrib].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "IsShadowed")
				{
					if (paramXmlNode.ChildNodes[attrib].Attributes["value"].Value == "TRUE")
					{
						shadowed = true;
					}
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "Radius")
				{
					radius = float.Parse(paramXmlNode.ChildNodes[attrib].Attributes["value"].Value, nfi);
				}

				else if (paramXmlNode.ChildNodes[attrib].Name == "Layer")
				{
					// Layer and DrawingOrder are plain integer and float values in the file; the
					// integer is parsed with the current culture.
					this.Layer = int.Parse(paramXmlNode.ChildNodes[attrib].Attributes["value"].Value);
				}
				else if (paramXmlNode.ChildNodes[attrib].Name == "DrawingOrder")
				{
					this.DrawingOrder = float.Parse(paramXmlNode.ChildNodes[attrib].Attributes["value"].Value, nfi);
				}
			}

			// Sort the coordinates
			if (radius == 0)
			{
				// Swaps whenever the entry at the outer index ranks below the one at the inner
				// index, which leaves the list in ascending "n" order.
				for (int sortCount = 0; sortCount < arrayOfCoordinates.Count; sortCount++)
				{
					for (int sortCount2 = 0; sortCount2 < arrayOfCoordinates.Count; sortCount2++)
					{
						if ((int)arrayOfCoordinateNumbers[sortCount] < (int)arrayOfCoordinateNumbers[sortCount2])
						{
							PointF tempPoint = (PointF)arrayOfCoordinates[sortCount];
							arrayOfCoordinates[sortCount] = arrayOfCoordinates[sortCount2];
							arrayOfCoordinates[sortCount2] = tempPoint;

							int tempCoord = (int)arrayOfCoordinateNumbers[sortCount];
							arrayOfCoordinateNumbers[sortCount] = arrayOfCoordinateNumbers[sortCount2];
							arrayOfCoordinateNumbers[sortCount2] = tempCoord;
						}
					}
				}
			}

			// Form PointF array
			mPoints = new PointF[arrayOfCoordinates.Count];
			for (int sortCount = 0; sortCount < arrayOfCoordinates.Count; sortCount++)
			{
				mPoints.SetValue((PointF)arrayOfCoordinates[sortCount], sortCount);
			}

			// Normalises the corners so point 0 is upper-left. The flags record each axis swap so
			// Export2Xml can restore the file order; e.g. corners (5,2) and (1,4) become (1,2) and
			// (5,4) with XIsModified set.
			if (radius == 0)
			{
				// Needs at least two Coordinate entries; with fewer, indexing point 1 throws.
				if (mPoints[0].X > mPoints[1].X)
				{
					float tempX = mPoints[0].X;
					mPoints[0].X = mPoints[1].X;
					mPoints[1].X = tempX;
					this.XIsModified = true;
				}

				if (mPoints[0].Y > mPoints[1].Y)
				{
					float tempY = mPoints[0].Y;
					mPoints[0].Y = mPoints[1].Y;
					mPoints[1].Y = tempY;
					this.YIsModified = true;
				}
				// Set width and height
				mWidth = ((PointF)mPoints.GetValue(1)).X - ((PointF)mPoints.GetValue(0)).X;
				mHeight = ((PointF)mPoints.GetValue(1)).Y - ((PointF)mPoints.GetValue(0)).Y;
			}
			// If circle is drawn by radius, upper left coordinates are calculated
			else
			{
				// Converts the centre into the upper-left box corner; e.g. centre (10,10), radius
				// 3 gives corner (7,7) with width and height 6.
				mPoints[0].X = mPoints[0].X - radius;
				mPoints[0].Y = mPoints[0].Y - radius;

				mWidth	= radius * 2;
				mHeight = radius * 2;
			}

			ColorConverter myColorConverter = new ColorConverter();
			Color penConvertedColor;
			Color brushConvertedColor;

			// Is Pen a hex or a named color
			int hexNumber = 0;
			// A value that parses as hex, such as "FF0000FF", is read as a full ARGB value, so a
			// missing alpha byte makes the colour transparent. Anything else is read as a colour
			// name such as "RED". An empty string reaches ColorConverter.
			if (int.TryParse(penColor, System.Globalization.NumberStyles.AllowHexSpecifier,
				null, out hexNumber) == true)
			{
				penConvertedColor = Color.FromArgb(System.Convert.ToInt32(penColor, 16));
			}
			else
			{
				penConvertedColor = (Color)myColorConverter.ConvertFromString(penColor);
			}

			// Is Brush a hex or a named color
			if (int.TryParse(brushColor, System.Globalization.NumberStyles.AllowHexSpecifier,
				null, out hexNumber) == true)
			{
				brushConvertedColor = Color.FromArgb(System.Convert.ToInt32(brushColor, 16));
			}
			else
			{
				brushConvertedColor = (Color)myColorConverter.ConvertFromString(brushColor);
			}

			// Set colors depending on object type
			if (objectStyle == "FULL")
			{
				mIsFilled = true;

				// Draw only brush with pen the same color
				if (styleLine == "NONE")
				{
					// With no line style the display info holds only the fill; the pen colour is
					// still kept in BorderColor so export writes it back.
					LVDisplayInfo displayInfoTemp = new LVDisplayInfo(brushConvertedColor, LVDisplayInfo.ColorMode.Fill);
					mLVDisplayInfo = displayInfoTemp;
					this.BorderColor = penConvertedColor;
				}
				// Draw pen and brush
				else
				{
					LVDisplayInfo displayInfoTemp = new LVDisplayInfo(penConvertedColor, brushConvertedColor);
					mLVDisplayInfo = displayInfoTemp;
					mLVDisplayInfo.PenWidth = penWidth;
				}
			}
			else if (objectStyle == "EMPTY")
			{
				mIsFilled = false;

				// Don't draw pen
				if (styleLine == "NONE")
				{
					LVDisplayInfo displayInfoTemp = new LVDisplayInfo(Color.Transparent, Color.Transparent);
					mLVDisplayInfo = displayInfoTemp;
					// An EMPTY shape with no line draws nothing, so it is hidden, and the check
					// below also skips making its shadow.
					mIsVisible = false;
				}
				// Draw pen and no brush
				else
				{
					LVDisplayInfo displayInfoTemp = new LVDisplayInfo(penConvertedColor, LVDisplayInfo.ColorMode.Outline);
					mLVDisplayInfo = displayInfoTemp;
					mLVDisplayInfo.PenWidth = penWidth;
				}
				// The brush colour is stored even though nothing is filled, so export keeps it.
				this.FillColor = brushConvertedColor;
			}

			// Check pen dash style
			if (styleLine == "DOTTED")
			{
				// Dotted lines always get width 0.01, overriding the Pen width read from the file.
				mLVDisplayInfo.PenDashStyle = DashStyle.Dash;
				mLVDisplayInfo.PenWidth = 0.01f;
			}

			mIsEnabled = true;

			// Create a shadowed circle
			if (shadowed == true && mIsVisible)
			{
				PointF[] shadowPoints = null;
				if (radius == 0)
				{
					shadowPoints = new PointF[] { mPoints[0], mPoints[1] };
				}
				else
				{
					// For a radius circle only the corner is shifted; the far corner is rebuilt
					// from the radius below.
					shadowPoints = new PointF[] { mPoints[0] };
				}
				for (int count = 0; count < shadowPoints.Length; count++)
				{
					shadowPoints[count].X += 0.05F;
					shadowPoints[count].Y += 0.05F;
				}
				
				// Copy same display information
				LVDisplayInfo displayInfo = (LVDisplayInfo)this.mLVDisplayInfo.Clone();

				// Set it grey
				displayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

				if (radius == 0)
				{
					mLVVectorObject = new LVEllipse(shadowPoints[0], shadowPoints[1], displayInfo, mIsFilled);
				}
				else
				{
					mLVVectorObject = new LVEllipse(shadowPoints[0],
						new PointF(shadowPoints[0].X + radius * 2, shadowPoints[0].Y + radius * 2), displayInfo, mIsFilled);
				}
			}
		}
		#endregion

		#region LVGraphicObject Members
		/// <summary>
		/// Gets the bounding box of the ellipse.
		/// </summary>
		public override RectangleF GetBoundingBox()
		{
			return new RectangleF(mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
		}
		
		/// <summary>
		/// Hit test on the ellipse equation: (dx/rx)^2 + (dy/ry)^2 &lt;= 1 means inside. Screen
		/// coordinates are (point + pan offset) * zoom. A zero radius divides by zero, which gives
		/// Infinity or NaN and so a miss.
		/// </summary>
		public override bool IsPointOver(int x, int y,  System.Drawing.Rectangle rect, float zoomFactor,
			float currentX, float currentY, System.Drawing.Graphics g)
		{
			// Get absolute mouse position on screen
			Point point = new Point(x - rect.Left, y - rect.Top);
			double relevantPointRatio;
		
			if(Points.Length > 1)
			{
				float radiusX;
				float radiusY;
				int center_X;
				int center_Y;
				// With two points the radii are truncated to whole pixels; e.g. corners at x 0 and
				// 10 with zoom 1.5 give rx 7, not 7.5.
				radiusX = (int)((((Points[1].X + currentX) * zoomFactor) - ((Points[0].X + currentX) * zoomFactor)) / 2);
				radiusY = (int)((((Points[1].Y + currentY) * zoomFactor) - ((Points[0].Y + currentY) * zoomFactor)) / 2);
				center_X = (int)(((Points[0].X + currentX) * zoomFactor) + radiusX);
				center_Y = (int)(((Points[0].Y + currentY) * zoomFactor) + radiusY);
				relevantPointRatio = Math.Pow((point.X - center_X), 2)/Math.Pow(radiusX, 2) +
									 Math.Pow((point.Y - center_Y), 2)/Math.Pow(radiusY, 2);

			}
			else
			{
				float radiusX;
				float radiusY;
				int center_X;
				int center_Y;
				radiusX = (Width * zoomFactor) / 2;
				radiusY = (Height * zoomFactor) / 2;
				center_X = (int)(((Points[0].X + currentX) * zoomFactor) + radiusX);
				center_Y = (int)(((Points[0].Y + currentY) * zoomFactor) + radiusY);
				relevantPointRatio = Math.Pow((point.X - center_X), 2) / Math.Pow(radiusX, 2) +
									 Math.Pow((point.Y - center_Y), 2) / Math.Pow(radiusY, 2);
			}

			if(relevantPointRatio <= 1)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Converts object to an Xml node.
		/// </summary>
		public override System.Xml.XmlNode Export2Xml(System.Xml.XmlDocument aXmlDoc)
		{
			// Determine penDashStyle
			string lineStyle = "";
			if (this.DisplayInfo.Pen == null)
			{
				lineStyle = "NONE";
			}
			else if (this.DisplayInfo.PenDashStyle == DashStyle.Solid)
			{
				lineStyle = "SOLID";
			}
			else
			{
				lineStyle = "DOTTED";
			}

			// Determine if shadowed
			bool shadowedObject = false;
			if (this.VectorObject != null)
			{
				shadowedObject = true;
			}
			
			// Determine object style
			string objStyle = "EMPTY";
			if (this.IsFilled)
			{
				objStyle = "FULL";
			}

			// Determine pen point width
			float penWidth = 0.0f;
			if (this.DisplayInfo.Pen != null)
			{
				penWidth = this.DisplayInfo.PenWidth;
			}

			// Find coordinates of the circle object
			PointF[] objPoints = new PointF[mPoints.Length];
			// Moves each corner by half the width and half the height to store the centre that
			// the circle entry expects. The entry holds one radius, half the width.
			for (int count = 0; count < objPoints.Length; count++)
			{
				objPoints.SetValue(new PointF(((PointF)mPoints.GetValue(count)).X + (float)(Width/2f),
					((PointF)mPoints.GetValue(count)).Y + (float)(Height/2f)), count);
			}
			// Restores the corner order swapped on load, so the file keeps its original point
			// sequence.
			if (XIsModified)
			{
				float tempX = objPoints[0].X;
				objPoints[0].X = objPoints[1].X;
				objPoints[1].X = tempX;
			}
			if (YIsModified)
			{
				float tempY = objPoints[0].Y;
				objPoints[0].Y = objPoints[1].Y;
				objPoints[1].Y = tempY;
			}

			// Export node
			return LVVectorObjects2Xml.CreateCircleObjectNode(
				aXmlDoc,
				this.Name.Substring(0, this.Name.IndexOf("_")),
				this.Id.ToString(),
				objPoints[0],
				lineStyle,
				1.0f,
				objStyle,
				(float)(Width/2f),
				this.BorderColor.Name.ToString().ToUpper(),
				penWidth,
				this.FillColor.Name.ToString().ToUpper(),
				"SOLID",
				shadowedObject,
				Layer.ToString(),
				DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}
		#endregion
	}
}
