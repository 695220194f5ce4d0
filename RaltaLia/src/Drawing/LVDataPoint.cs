/*
 * Models a rectangular item drawn as a box with a filled top third and a white lower part ruled
 * into a grid, optionally with an offset gray copy of itself as a shadow. Objects are built from
 * two corner points, from a rectangle or from an XML node. The XML path parses coordinates, colors
 * and styles, then orders the corners so point 0 is the top-left, recording any swap so Export2Xml
 * can write the original corner order back. The shadow is a second LVDataPoint held in
 * mLVVectorObject; Draw paints it first, and the Width and Height setters pass new sizes on to it.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
namespace RaltaLia.Drawing
{
	internal class LVDataPoint: LVVectorObject
	{
		/// <summary>
		/// Draw and GetBoundingBox take the size from these fields, not from mPoints[1]; setting
		/// Width or Height does not move mPoints[1].
		/// </summary>
		private float mWidth;
		private float mHeight;

		public float Width{
			get{return mWidth;}
			set{
				
				mWidth = value;
				
				// When a shadow exists it gets the same width, so both rectangles stay the same
				// size; the shadow's position is left as it is.
				if (VectorObject != null )
					((LVDataPoint) VectorObject).Width = mWidth;
				
			}
		}
		public float Height{
			get{return mHeight;}
			set{
				
				mHeight = value;
				
				if (VectorObject != null )
					((LVDataPoint) VectorObject).Height = mHeight;
				
			}
		}

		private int mDP;
		public int DP
		{ get{ return mDP;}
			set{ mDP = value;}
		}
		
		/// <summary>
		/// Paints nothing unless visible. Inside a lock on this object's display info it draws the
		/// shadow outline and fill, then this rectangle's filled top third and white remainder, and
		/// last the outline with its dividing lines, so each step paints over the ones before it.
		/// </summary>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if (mIsVisible)
			{
				Graphics g = paramDrawingEngine.GetGraphics();

				lock (mLVDisplayInfo)
				{
					
					// Band sizes for the grid: with width 2 and height 3, h1 = 1, h2 = 2 and w2 =
					// 1, so the horizontal lines sit at y + 1 and y + 2 and the vertical line at x
					// + 1.
					float h1 = mHeight / 3;
					float h2 = 2* mHeight/3;
					float w2 = mWidth /2 ;

					// The shadow outline is drawn only when this object's own pen is set; the lock
					// is taken on the shadow's pen, which is the one drawn with.
					if (mLVVectorObject != null && mLVDisplayInfo.Pen != null)
					{
						lock(mLVVectorObject.DisplayInfo.Pen)
						{
							g.DrawRectangle(mLVVectorObject.DisplayInfo.Pen, mLVVectorObject.Points[0].X  , mLVVectorObject.Points[0].Y, ((LVDataPoint) mLVVectorObject).mWidth , ((LVDataPoint) mLVVectorObject).mHeight);
							
						}
					}

					

					if ( mIsFilled )
					{
						// The shadow fill goes down before this object's own shapes, so it shows
						// only where its 0.05 offset makes it stick out.
						if (mLVVectorObject != null)
						{
							lock(mLVVectorObject.DisplayInfo.Brush)
							{
								
								g.FillRectangle(mLVVectorObject.DisplayInfo.Brush, mLVVectorObject.Points[0].X  , mLVVectorObject.Points[0].Y, ((LVDataPoint) mLVVectorObject).mWidth , ((LVDataPoint) mLVVectorObject).mHeight);
								
							}
						}
						
						// Only the top third gets the display-info brush.
						lock(mLVDisplayInfo.Brush)
						{
							
							g.FillRectangle(mLVDisplayInfo.Brush, mPoints[0].X  , mPoints[0].Y, mWidth, h1);
							
						}
						// The white rectangle starts at h1 and is h2 tall, so h1 + h2 covers the
						// rest of the height and hides any shadow fill beneath it.
						SolidBrush whiteBrush = new SolidBrush(Color.White);
						g.FillRectangle(whiteBrush, mPoints[0].X  , mPoints[0].Y + h1, mWidth, h2);
						whiteBrush.Dispose();
						
						
					}

					if (mLVDisplayInfo.Pen != null )
					{
						lock(mLVDisplayInfo.Pen)
						{
							
							g.DrawRectangle(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
							// Horizontal lines at one and two thirds of the height, then a
							// vertical line at half the width from the first line to the bottom,
							// which splits the two lower bands into left and right cells.
							g.DrawLine(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y + h1, mPoints[0].X + mWidth, mPoints[0].Y + h1);
							g.DrawLine(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y + h2, mPoints[0].X + mWidth, mPoints[0].Y + h2);
							g.DrawLine(mLVDisplayInfo.Pen, mPoints[0].X + w2, mPoints[0].Y + h1, mPoints[0].X + w2, mPoints[0].Y + mHeight);
							
						}
					}
				}
			}
		}

		/// <summary>
		/// Width and height are end minus start with no reordering, so the caller must pass the
		/// top-left corner first for the sizes to come out positive.
		/// </summary>
		public LVDataPoint(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled):base(paramDisplayInfo)
		{	
			mIsVisible = true;
			mIsEnabled = true;
			mIsFilled = paramIsFilled;

			mWidth = paramEndPointF.X - paramStartPointF.X;
			mHeight = paramEndPointF.Y - paramStartPointF.Y;
			
			mPoints = new PointF[]{paramStartPointF, paramEndPointF};
		}
		
		public LVDataPoint(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled, bool paramIsShadowed):base(paramDisplayInfo)
		{
			mIsVisible = true;
			mIsEnabled = true;
			mIsFilled = paramIsFilled;
			mWidth = paramEndPointF.X - paramStartPointF.X;
			mHeight = paramEndPointF.Y - paramStartPointF.Y;

			// The shadow is a filled copy moved 0.05 right and down, stored in mShadowCoord, and
			// drawn with a clone of this display info whose pen and brush take the default shadow
			// color; it has no shadow of its own.
			if(paramIsShadowed)
			{
				mShadowCoord = new PointF(0.05F, 0.05F);

				RectangleF shadowRectangleF = new RectangleF(paramStartPointF.X, paramStartPointF.Y, mWidth, mHeight);
				shadowRectangleF.Offset(mShadowCoord.X, mShadowCoord.Y);
				LVDisplayInfo shadowLVDisplayInfo = (LVDisplayInfo) mLVDisplayInfo.Clone();
				shadowLVDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				shadowLVDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				mLVVectorObject = new LVDataPoint(shadowRectangleF, shadowLVDisplayInfo, true);
			}
			
			mPoints = new PointF[]{paramStartPointF, paramEndPointF};
			
		}

		public LVDataPoint(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled):base(paramDisplayInfo)
		{		
			mIsVisible = true;
			mIsEnabled = true;
			mIsFilled = paramIsFilled;

			mWidth = paramRectangleF.Width;
			mHeight = paramRectangleF.Height;
			
			// The second point is the rectangle's far corner, so mPoints has the same layout as in
			// the two-point constructors.
			mPoints = new PointF[]{new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),  new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};
		}

		public LVDataPoint(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled, bool paramIsShadowed):base(paramDisplayInfo)
		{
			
			mIsVisible = true;
			mIsEnabled = true;
			mIsFilled = paramIsFilled;
			mWidth = paramRectangleF.Width;
			mHeight = paramRectangleF.Height;
			
			

			// Same shadow setup as in the two-point shadowed constructor.
			if(paramIsShadowed)
			{
				mShadowCoord = new PointF(0.05F, 0.05F);

				RectangleF shadowRectangleF = new RectangleF(paramRectangleF.X, paramRectangleF.Y, mWidth, mHeight);
				shadowRectangleF.Offset(mShadowCoord.X, mShadowCoord.Y);
				
				LVDisplayInfo shadowLVDisplayInfo = (LVDisplayInfo) mLVDisplayInfo.Clone();
				shadowLVDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				shadowLVDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				
				mLVVectorObject = new LVDataPoint(shadowRectangleF, shadowLVDisplayInfo, true);
				
				
			}
			
			mPoints = new PointF[]{new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),  new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};
			

		}
		

			/// <summary>
			/// Reads child elements named Coordinate, LineStyle, ObjectStyle, Pen, Brush,
			/// IsShadowed, Layer and DrawingOrder; children with other names are ignored, and a
			/// later duplicate overwrites an earlier one.
			/// </summary>
			public LVDataPoint(XmlNode paramXmlNode)
		{
			// Floats are parsed with '.' as the decimal separator whatever the current culture, so
			// "1.5" reads as 1.5 everywhere.
			NumberFormatInfo myInfo = new CultureInfo("en-US", false).NumberFormat;
			myInfo.NumberDecimalSeparator = ".";

			mIsVisible = true; 

			System.Collections.ArrayList coordinateArrayList = new System.Collections.ArrayList();
			System.Collections.ArrayList coordinateNumberArrayList = new System.Collections.ArrayList();
			
			
			string lineStyle = "";
			string penColor = "";

			float penSize = 0;
			string brushColor = "";
			string brushType = "";
			string objectStyle = "";

			bool shadowed = false;
			
		
			// Id and Name are set only when "id" is the first attribute; Name ends in "_" plus the
			// id, and Export2Xml cuts Name at that underscore to get the element name back.
			if (paramXmlNode.Attributes[0].Name == "id")
			{
				mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
				mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value; // ID appended for nicer debugging
			}
			

			for(int i = 0; i < paramXmlNode.ChildNodes.Count ;i++)
			{

				if(paramXmlNode.ChildNodes[i].Name == "Coordinate")
				{
					// Y is negated on load. Each point is inserted at the front, which reverses
					// the list order until the sort below puts the points in order of their "n"
					// attribute.
					coordinateArrayList.Insert(0, new PointF(
						float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value , myInfo) ,
						-1 * float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value , myInfo) ) );
					
					
					coordinateNumberArrayList.Insert(0, int.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if(paramXmlNode.ChildNodes[i].Name == "LineStyle")
				{
						lineStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value; 
				}
				else if(paramXmlNode.ChildNodes[i].Name == "ObjectStyle")
				{
						objectStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value; 
				}
				else if(paramXmlNode.ChildNodes[i].Name == "Pen")
				{
						penColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
						
						penSize = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, myInfo);
				}
				else if(paramXmlNode.ChildNodes[i].Name == "Brush")
				{
						brushColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value; 
						brushType = paramXmlNode.ChildNodes[i].Attributes["brushType"].Value; 
				}
				else if(paramXmlNode.ChildNodes[i].Name == "IsShadowed")
				{
					if(paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
						{
						shadowed = true;
					}
				}
				else if(paramXmlNode.ChildNodes[i].Name == "Layer")
				{
					Layer = int.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
				}
				else if(paramXmlNode.ChildNodes[i].Name == "DrawingOrder")
				{
					DrawingOrder = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, myInfo);
				}

			}
			
			// Bubble sort des coordonnes des points
			for(int i = 0; i < coordinateArrayList.Count ;i++)
			{
				for(int j = 0; j < coordinateArrayList.Count ;j++)
				{
					// Comparing every pair and swapping when n[i] < n[j] leaves the lists in
					// ascending n: with n values 2, 1 the pass i = 1, j = 0 swaps them into 1, 2.
					// Points and numbers are swapped together so they stay paired.
					if( (int) coordinateNumberArrayList[i] < (int) coordinateNumberArrayList[j])
					{
						PointF tPointF = (PointF) coordinateArrayList[i];
						coordinateArrayList[i] = coordinateArrayList[j];
						coordinateArrayList[j] = tPointF;
					
						int tNoCoord = (int) coordinateNumberArrayList[i];
						coordinateNumberArrayList[i] = coordinateNumberArrayList[j];
						coordinateNumberArrayList[j] = tNoCoord;
					}
					
				}
			}


			
			// At least two coordinates are needed, since the steps below read mPoints[0] and
			// mPoints[1].
			mPoints = new PointF[coordinateArrayList.Count];
			for(int i = 0; i < coordinateArrayList.Count ;i++)
			{

					mPoints.SetValue((PointF)coordinateArrayList[i], i);
				

			}


			// Corners are normalized so point 0 holds the smaller X and the smaller Y. For
			// example, XML y values 2 and 5 become -2 and -5, so the Y values are swapped and
			// YIsModified is set for Export2Xml to undo.
			if(mPoints[0].X > mPoints[1].X)
			{
				float sTemp = mPoints[0].X;
				mPoints[0].X = mPoints[1].X;
				mPoints[1].X = sTemp;
				XIsModified = true;

				
			}

			if(mPoints[0].Y > mPoints[1].Y)
			{
				float sTemp = mPoints[0].Y;
				mPoints[0].Y = mPoints[1].Y;
				mPoints[1].Y = sTemp;
				YIsModified = true;
			}

			


			// The size is taken after normalizing, so for the first two corners it is never
			// negative here.
			mWidth = ((PointF)(mPoints.GetValue(1))).X - ((PointF)(mPoints.GetValue(0))).X;
			mHeight = ((PointF)(mPoints.GetValue(1))).Y - ((PointF)(mPoints.GetValue(0))).Y;
					
					
			System.Drawing.ColorConverter cc = new ColorConverter();						
			int ival;
			Color tPenColor;
			Color tBrushColor;

			

			// A color string that parses as hex is read as a packed ARGB value, so "FF00FF00"
			// gives opaque pure green; anything else, such as "Red", goes through ColorConverter.
			if (int.TryParse(penColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ival))
			{
				tPenColor = Color.FromArgb(Convert.ToInt32(penColor, 16));
			
			}
			else
			{
				tPenColor = (Color)cc.ConvertFromString( penColor );
			}

			
			if (int.TryParse(brushColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out ival))
			{
				tBrushColor = Color.FromArgb(Convert.ToInt32(brushColor, 16));
			
			}
			else
			{
				tBrushColor = (Color)cc.ConvertFromString( brushColor );
			}


			// FULL fills the shape. With line style NONE the display info gets a brush only and
			// the pen color is kept in BorderColor; otherwise both pen and brush are built and the
			// pen width comes from XML.
			if (objectStyle == "FULL")
			{
				mIsFilled = true;
				
				
				if (lineStyle == "NONE")
				{
					mLVDisplayInfo = new LVDisplayInfo(tBrushColor, LVDisplayInfo.ColorMode.Fill);
					this.BorderColor = tPenColor;
				}
					
				else
				{
					mLVDisplayInfo = new LVDisplayInfo(tPenColor, tBrushColor);
					mLVDisplayInfo.PenWidth = penSize;
					
				}
				

			}
			else if (objectStyle == "EMPTY")
			{
				// EMPTY never fills. With no line the object is made invisible, which stops Draw
				// and skips the shadow below; the brush color is kept in FillColor in both cases.
				mIsFilled = false;

				if (lineStyle == "NONE")
				{
					mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, Color.Transparent);
					mIsVisible = false;
				}
				else
				{
					mLVDisplayInfo = new LVDisplayInfo(tPenColor, LVDisplayInfo.ColorMode.Outline);
					mLVDisplayInfo.PenWidth = penSize;
				}

				this.FillColor = tBrushColor;
			}


			// DOTTED replaces the pen width from XML with a thin dashed pen; when the display info
			// has no pen, the PenDashStyle and PenWidth setters change nothing.
			if (lineStyle == "DOTTED")
			{
				mLVDisplayInfo.PenDashStyle = DashStyle.Dash;
				mLVDisplayInfo.PenWidth = 0.01F;
			}

			mIsEnabled = true;

			// The shadow copies the already normalized corners, moved 0.05 right and down, so the
			// two-point constructor receives the top-left corner first; the shadow is filled only
			// when this object is.
			if( shadowed && mIsVisible)
			{
				PointF[] shadowPoints = new PointF[] {mPoints[0], mPoints[1]};

				for(int i = 0; i < shadowPoints.Length ;i++)
				{
					shadowPoints[i].X += 0.05F;
					shadowPoints[i].Y += 0.05F;
				}

			
				LVDisplayInfo shadowLVDisplayInfo = (LVDisplayInfo) mLVDisplayInfo.Clone();
				shadowLVDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				shadowLVDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				mLVVectorObject = new LVDataPoint(shadowPoints[0], shadowPoints[1], shadowLVDisplayInfo, mIsFilled);
			}
			
		}
		
		/// <summary>
		/// Treats point 0 as the top-left corner, which the XML constructor's normalizing
		/// guarantees.
		/// </summary>
		public override RectangleF GetBoundingBox()
		{
			return new RectangleF(mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
		}
		
		
		/// <summary>
		/// Hit test in screen pixels: the cursor, taken relative to rect's top-left, is compared
		/// with the corners shifted by currentX/currentY and scaled by zoomFactor, edges included.
		/// With corners (1,1) and (3,2), no offset, zoom 10 and rect at the origin, x must be 10 to
		/// 30 and y 10 to 20.
		/// </summary>
		public override bool IsPointOver(int x,int y,Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
			{
				if((x-rect.Left)>=(this.Points[0].X+currentX)*zoomFactor && (x-rect.Left)<=(this.Points[1].X+currentX)*zoomFactor && (y-rect.Top)>=(this.Points[0].Y+currentY)*zoomFactor && (y-rect.Top)<=(this.Points[1].Y+currentY)*zoomFactor)
				{
					return true;
				}
				return false;
			}
			
			public override XmlNode Export2Xml(XmlDocument aXmlDoc)
			{
				string lineStyle = "";
				// No pen maps to NONE, and any dash style other than Solid maps to DOTTED.
				if (DisplayInfo.Pen == null)
					lineStyle = "NONE";
				else if (DisplayInfo.PenDashStyle == DashStyle.Solid)
					lineStyle = "SOLID";
				else
					lineStyle = "DOTTED";

				bool shadow = false;
				// The shadow flag is set whenever a shadow object exists.
				if ((VectorObject != null))
					shadow = true;
				
				string objectStyle = "EMPTY";
				if (IsFilled) objectStyle = "FULL";

				float outlineThickness=0.0f;
				outlineThickness=DisplayInfo.PenWidth;


				// The points are copied, so undoing the corner swaps below leaves mPoints
				// unchanged.
				PointF[] ptf = new PointF[mPoints.Length];
				for (int i=0; i<ptf.Length;i++)
					ptf.SetValue(new PointF( ((PointF)mPoints.GetValue(i)).X, ((PointF)mPoints.GetValue(i)).Y),i);
				


				// Reverses the swap made by the XML constructor, restoring the corner order as it
				// was read.
				if (XIsModified )
				{
					float sTemp = ptf[0].X;
					ptf[0].X = ptf[1].X;
					ptf[1].X = sTemp;
				}

				if (YIsModified )
				{
					float sTemp = ptf[0].Y;
					ptf[0].Y = ptf[1].Y;
					ptf[1].Y = sTemp;
				}


				// The element name is the part of Name before the first underscore. Colors go out
				// as upper-case Color.Name values, so a color built from an ARGB value is written
				// as its hex digits, such as FF00FF00. DrawingOrder uses the invariant culture, so
				// its decimal separator is '.'.
				return LVVectorObjects2Xml.CreateVariousObjectNode(aXmlDoc, Name.Substring(0, Name.IndexOf("_")),Id.ToString(), ptf, lineStyle, outlineThickness, objectStyle, this.BorderColor.Name.ToString().ToUpper(), this.FillColor.Name.ToString().ToUpper(), "SOLID", shadow, Layer.ToString(), DrawingOrder.ToString(CultureInfo.InvariantCulture));
			}

	}
}
