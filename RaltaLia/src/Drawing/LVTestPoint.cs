/*
 * Models a test point drawn as a square-bounded ellipse with a narrow vertical banana shape inside
 * it. The two shapes are the composite's children: index 0 is the LVEllipse and index 1 the
 * LVBanana. Each constructor sets mPoints[0] as the top-left corner and mPoints[1] as the opposite
 * corner, 2*radius away on both axes, and derives the banana's corners from the same radius; the
 * Radius setter rebuilds both children the same way. The XML constructor reads a center coordinate
 * plus styling, and Export2Xml writes the center back. Hit tests, the dock position and the
 * distance all use only the ellipse's box in screen coordinates.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Every constructor leaves the object visible and enabled, except the XML one, which hides the
	/// object and both its children when ObjectStyle is EMPTY and LineStyle is NONE.
	/// </summary>
	internal class LVTestPoint : LVComposite
	{
		/// <summary>
		/// Fractions of the radius that inset the banana, BIG_SIDE horizontally and SMALL_SIDE
		/// vertically from each corner; with radius 10 and top-left (0,0) the banana spans (8,2) to
		/// (12,18), a strip 4 wide and 16 tall centered in the 20 by 20 circle.
		/// </summary>
		const float SMALL_SIDE = 0.2f;
		const float BIG_SIDE = 0.8f;
		/// <summary>
		/// Half the side of the square box; each constructor and the Radius setter place mPoints[1]
		/// 2*mRadius from mPoints[0] on both axes.
		/// </summary>
		float mRadius;
        int _mTP;
        private LVInstruments mInstruments;

		
		/// <summary>
		/// Builds from a top-left corner and a radius; the ellipse takes the caller's display info,
		/// while the banana gets a silver fill whatever paramDisplayInfo says.
		/// </summary>
		public LVTestPoint(System.Drawing.PointF paramStartPointF, LVDisplayInfo paramDisplayInfo, float paramRadius)
		{
			mIsVisible = true;
			mRadius= paramRadius;
			mPoints =	new PointF[2];
			mPoints[0]=paramStartPointF;
			
			// Opposite corner of the bounding square; e.g. start (5,5) with radius 3 gives
			// (11,11).
			mPoints[1] = new PointF(paramStartPointF.X + (mRadius*2), paramStartPointF.Y + (mRadius*2));
			mLVVectorObjectArray = new LVVectorObject[2];
			mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], paramDisplayInfo, true), 0);  
			LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Silver, LVDisplayInfo.ColorMode.Fill);
			mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
													   new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
													   bananaDisplayInfo, false), 1);
            mIsEnabled = true;
		}

		/// <summary>
		/// Same as the three-argument constructor, but forwards paramIsShadowed to the ellipse,
		/// whose VectorObject being non-null is later read back as the shadow flag by Radius and
		/// Export2Xml.
		/// </summary>
		public LVTestPoint(System.Drawing.PointF paramStartPointF, LVDisplayInfo paramDisplayInfo, float paramRadius, bool paramIsShadowed)
		{
			mIsVisible = true;
			mRadius= paramRadius;
			mPoints =	new PointF[2];
			mPoints[0]=paramStartPointF;
			
			mPoints[1] = new PointF(paramStartPointF.X + (mRadius*2), paramStartPointF.Y + (mRadius*2));
			mLVVectorObjectArray = new LVVectorObject[2];
			mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], paramDisplayInfo, true, paramIsShadowed), 0);  
			LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Silver, LVDisplayInfo.ColorMode.Fill);
			mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
				new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
				bananaDisplayInfo, false), 1);
            mIsEnabled = true;
		}

		/// <summary>
		/// Takes the bounding box directly and derives the radius as half its width.
		/// </summary>
		public LVTestPoint(System.Drawing.RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo)
		{
			// Only a square with positive sides is accepted; e.g. 20 by 20 gives radius 10, while
			// 20 by 19 or 0 by 0 throws.
			if (paramRectangleF.Width > paramRectangleF.Height || paramRectangleF.Height > paramRectangleF.Width || paramRectangleF.Width <=0 || paramRectangleF.Height <=0){
				throw new Exception("The given coordinates for the LVTestPoint object are invalid.");
			}            

			mIsVisible = true;
			mPoints =	new PointF[2];
			mPoints[0] = new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y);
			mPoints[1] = new PointF(paramRectangleF.Location.X+paramRectangleF.Size.Width, paramRectangleF.Location.Y+paramRectangleF.Size.Height);

			mRadius = (mPoints[1].X - mPoints[0].X)/2;

			mLVVectorObjectArray = new LVVectorObject[2];
			mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], paramDisplayInfo, true), 0); 
			
			//link out is the gray banana that pops out of the testpoint					
			LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Silver, LVDisplayInfo.ColorMode.Fill);
			mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
				new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
				bananaDisplayInfo, false), 1);
            mIsEnabled = true;
		}

		/// <summary>
		/// Rectangle-based variant that also forwards paramIsShadowed to the ellipse.
		/// </summary>
		public LVTestPoint(System.Drawing.RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsShadowed)
		{
			if (paramRectangleF.Width > paramRectangleF.Height || paramRectangleF.Height > paramRectangleF.Width || paramRectangleF.Width <=0 || paramRectangleF.Height <=0){
				throw new Exception("The given coordinates for the LVTestPoint object are invalid.");
			}            

			mIsVisible = true;
			mPoints =	new PointF[2];
			mPoints[0] = new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y);
			mPoints[1] = new PointF(paramRectangleF.Location.X+paramRectangleF.Size.Width, paramRectangleF.Location.Y+paramRectangleF.Size.Height);

			mRadius = (mPoints[1].X - mPoints[0].X)/2;

			mLVVectorObjectArray = new LVVectorObject[2];
			mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], paramDisplayInfo, true, paramIsShadowed), 0); 
			
			//link out is the gray banana that pops out of the testpoint					
			LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Silver, LVDisplayInfo.ColorMode.Fill);
			mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
				new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
				bananaDisplayInfo, false), 1);
            mIsEnabled = true;
		}

		/// <summary>
		/// Rebuilds a test point from its XML element; child elements may come in any order,
		/// unknown children are ignored, and the Coordinate is taken as the circle's center.
		/// </summary>
		public LVTestPoint(XmlNode paramXmlNode)
		{
			// A fixed en-US format with '.' as the decimal separator keeps float parsing
			// independent of the machine's current culture.
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			nfi.NumberDecimalSeparator = ".";
			mIsVisible = true;
			ArrayList ptList = new ArrayList();
			ArrayList index = new ArrayList();
			string lineStyle="";
			string penColor="";
			float penWidth = 0;
			string brushColor ="";
			string polyType = "";
			string objectStyle = "";
			float mTopRadius = 0;
			bool isShadowed = false;
			// The id and the Name (element name, underscore, id) are set only when id is the first
			// attribute; Export2Xml later cuts Name at the first underscore to get the element
			// name back.
			if (paramXmlNode.Attributes[0].Name == "id")
			{
				mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
				mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
			}
			int i;
			for (i=0; i<paramXmlNode.ChildNodes.Count; i++)
			{
				if (paramXmlNode.ChildNodes[i].Name=="Coordinate")
				{
					// The y value is negated on read; each point is inserted at the front together
					// with its n attribute, so the two lists stay aligned for the sort below.
					ptList.Insert(0, new PointF((float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, nfi)), -float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, nfi)) );
					index.Insert(0, int.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if (paramXmlNode.ChildNodes[i].Name=="LineStyle")
				{
					lineStyle=paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}	
				else if (paramXmlNode.ChildNodes[i].Name=="ObjectStyle")
				{
					objectStyle=paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}	
				else if (paramXmlNode.ChildNodes[i].Name=="Pen")
				{
					penColor=paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					penWidth = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, nfi);
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Brush")
				{
					brushColor=paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					polyType=paramXmlNode.ChildNodes[i].Attributes["brushType"].Value;
				}	
				else if (paramXmlNode.ChildNodes[i].Name=="IsShadowed")
				{
					// Only the exact text TRUE turns shadowing on; any other value, including
					// lowercase, leaves it off.
					if (paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
					{
						isShadowed = true;
					}
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Radius")
				{
					mTopRadius=float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, nfi);
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Layer")
				{
					Layer = Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
				}
				else if (paramXmlNode.ChildNodes[i].Name=="DrawingOrder")
				{
					DrawingOrder = Single.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value,nfi);
				}
			}
				
			// The radius comes from the Radius child; without one it stays 0 and the ellipse
			// collapses to a point.
			mRadius = mTopRadius;
			//  Sort the coordinates by their index
			int a,b;
			// Swaps whenever index[a] < index[b] over the full range, which leaves both lists in
			// ascending n order; e.g. n values 3,1,2 end as 1,2,3, with their points moved
			// alongside.
			for(a=0; a< ptList.Count ; a++)
				for(b=0; b< ptList.Count ; b++)
				{
					if((int)index[a]<(int)index[b]) 
					{
						PointF p = (PointF)ptList[a];
						ptList[a]=ptList[b];
						ptList[b]=p;
						int j = (int) index[a];
						index[a]= index[b];
						index[b]=j;
					}
				}

			//  Copy the ArrayList into the points array.

			mPoints = new PointF[ptList.Count + 1];
			for(a=0; a<ptList.Count; a++)
				mPoints.SetValue((PointF)ptList[a], a);
			// The stored coordinate is the center, so subtracting the radius gives the top-left
			// corner, and point 1 is set 2*radius further on; e.g. center (10,5) with radius 2
			// gives (8,3) and (12,7). Any second coordinate read from the XML is overwritten by
			// this corner.
			mPoints[0].X -= mRadius;
			mPoints[0].Y -= mRadius;
			mPoints.SetValue(new PointF(mPoints[0].X + (mRadius*2), mPoints[0].Y + (mRadius*2)), 1);

			ColorConverter cc = new ColorConverter();
			int n;
			Color c1;
			// A color string that parses as hex is read as a packed ARGB value; anything else,
			// such as a known color name, goes through ColorConverter.
			if (int.TryParse(penColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out n))
			{
				c1 = Color.FromArgb(Convert.ToInt32(penColor, 16));
			}
			else
			{
				c1 = (Color)cc.ConvertFromString(penColor);
			}
			Color c2;
			if (int.TryParse(brushColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out n))
			{
				c2 = Color.FromArgb(Convert.ToInt32(brushColor, 16));
			}
			else
			{
				c2 = (Color)cc.ConvertFromString(brushColor);
			}
			// FULL means filled with the brush color; with LineStyle NONE the pen is made
			// transparent, but the pen color is still kept through BorderColor, which also calls
			// UpdateColor(true).
			if (objectStyle=="FULL")
			{
				mIsFilled = true;
				if (lineStyle=="NONE")
				{
					mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, c2);
					BorderColor = c1;
				}
				else
				{
					mLVDisplayInfo = new LVDisplayInfo(c1, c2);
					mLVDisplayInfo.PenWidth = penWidth;
				}
			}
			else if (objectStyle=="EMPTY")
			{
				mIsFilled = false;
				if (lineStyle=="NONE")
				{
					mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, Color.Transparent);
					mIsVisible = false;
				}
				else
				{
					mLVDisplayInfo = new LVDisplayInfo(c1, LVDisplayInfo.ColorMode.Outline);
					mLVDisplayInfo.PenWidth = penWidth;
				}
				FillColor = c2;
			}
			// DOTTED replaces any pen width from the Pen child with a fixed 0.01 and sets a dash
			// style.
			if (lineStyle=="DOTTED")
			{
				mLVDisplayInfo.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				mLVDisplayInfo.PenWidth = 0.01f;
			}

			mLVVectorObjectArray = new LVVectorObject[2];
			mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], mLVDisplayInfo, true, isShadowed), 0);  
			// Unlike the other constructors, and like the Radius setter, this banana uses black
			// and white display info instead of a silver fill.
			LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Black, Color.White, 0);
			mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
				new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
				bananaDisplayInfo, false), 1);
            mIsEnabled = true;
			// Hiding only this composite is not enough; each child also gets IsVisible set to
			// false.
			if (!mIsVisible)
			{
				for (int j=0; j<mLVVectorObjectArray.Length; j++)
				{
					mLVVectorObjectArray[j].IsVisible = false;
				}
			}
		}

		

		/// <summary>
		/// Setting the radius keeps mPoints[0] fixed, moves mPoints[1] and replaces both children.
		/// The ellipse keeps its display info and its shadow state, which is read from whether its
		/// VectorObject is set; the banana is recreated with black and white display info.
		/// </summary>
		public float Radius
		{
			get
			{
				return mRadius;
			}
			set
			{	
				// Store new value value here
				mRadius = value;
				mPoints.SetValue(new PointF(mPoints[0].X + mRadius*2, mPoints[0].Y + mRadius*2), 1);	
				bool isShadowed = false;
				if (((LVEllipse)mLVVectorObjectArray.GetValue(0)).VectorObject != null)
				{
					isShadowed = true;
				}
				mLVVectorObjectArray.SetValue(new LVEllipse(mPoints[0], mPoints[1], ((LVEllipse)mLVVectorObjectArray.GetValue(0)).DisplayInfo, true, isShadowed), 0);  
				LVDisplayInfo bananaDisplayInfo = new LVDisplayInfo(Color.Black, Color.White, 0);
				mLVVectorObjectArray.SetValue(new LVBanana(new PointF(mPoints[0].X + mRadius*(BIG_SIDE), mPoints[0].Y + mRadius*SMALL_SIDE), 
													   new PointF(mPoints[1].X - mRadius*(BIG_SIDE), mPoints[1].Y - mRadius*SMALL_SIDE),
													   bananaDisplayInfo, false), 1);
			}
		}

		/// <summary>
		/// Draws each child through its own Draw, then fills each ellipse again with its brush
		/// directly on the Graphics and draws each banana again, so the banana ends up over the
		/// ellipse fill. The brush stays locked during FillEllipse, so other code that locks the
		/// same brush cannot run alongside it.
		/// </summary>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if (mIsVisible)
			{
				System.Drawing.Graphics graphics = paramDrawingEngine.GetGraphics();
				for (int i=0; i<mLVVectorObjectArray.Length; i++)
				{
					((LVVectorObject)mLVVectorObjectArray.GetValue(i)).Draw(paramDrawingEngine);
				}
				for (int i=0; i<mLVVectorObjectArray.Length; i++)
				{
					if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVEllipse")
					{
						lock(((LVEllipse)mLVVectorObjectArray.GetValue(i)).DisplayInfo.Brush)
						{
							graphics.FillEllipse(((LVEllipse)mLVVectorObjectArray.GetValue(i)).DisplayInfo.Brush, ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X, ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y, ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Width, ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Height);
						}
					}
					else if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVBanana")
					{
						((LVBanana)mLVVectorObjectArray.GetValue(i)).Draw(paramDrawingEngine);
					}
				}
			}
        }

        /// <summary>
        /// Hit test against the ellipse's bounding box only, not the circle itself or the banana.
        /// The mouse position is taken relative to rect and compared with (corner + pan offset) *
        /// zoom; e.g. corner X 5, currentX 1, width 10 and zoom 2 accept x - rect.Left from 12 to
        /// 32.
        /// </summary>
        public override bool IsPointOver(int x, int y, System.Drawing.Rectangle rect, float zoomFactor, float currentX,
            float currentY, System.Drawing.Graphics g)
        {
            for (int i = 0; i < mLVVectorObjectArray.Length; i++)
            {
                if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVEllipse")
                {

                    if ((x - rect.Left) >= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX) * zoomFactor
                      && (x - rect.Left) <=
                      (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX +
                       ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Width) * zoomFactor
                      && (y - rect.Top) >= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY) * zoomFactor
                      &&
                      (y - rect.Top) <=
                      (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY +
                       ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Height) * zoomFactor)
                    {

                        return true;
                    }

                }


            }

            return false;
        }

		/// <summary>
		/// Same box test as IsPointOver, widened by 10 pixels on each side after zooming, so the
		/// example range 12..32 becomes 2..42.
		/// </summary>
		public bool IsPointNearTP(int x, int y, System.Drawing.Rectangle rect, float zoomFactor, float currentX, float currentY, System.Drawing.Graphics g){

			int OFFSET = 10;

			for (int i=0; i<mLVVectorObjectArray.Length; i++)
			{
				if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVEllipse")
				{

					if  ((x - rect.Left) >= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX) * zoomFactor - OFFSET
						&& (x - rect.Left) <= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Width) * zoomFactor + OFFSET
						&&(y - rect.Top) >= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY) * zoomFactor - OFFSET
						&& (y - rect.Top) <= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Height) * zoomFactor + OFFSET)
					{

						return true;
					}

				}
			}

			return false;
		}

		/// <summary>
		/// Returns the center of the ellipse's zoomed box rounded up to whole pixels, or (0,0) when
		/// there is no ellipse child; e.g. x1 12 and x2 32 give X 22, while 12 and 33 give 22.5,
		/// rounded up to 23.
		/// </summary>
		public Point GetDockPosition(float zoomFactor, float currentX, float currentY)
		{
			Point dock_position=new Point(0, 0);

			for (int i=0; i<mLVVectorObjectArray.Length; i++)
			{
				if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVEllipse")
				{

					float x1= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX) * zoomFactor;
					float x2= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Width) * zoomFactor;
					float y1= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY) * zoomFactor;
					float y2= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Height) * zoomFactor;

					dock_position.X=(int)System.Math.Ceiling(x1 + (x2 - x1)/2f);
					dock_position.Y=(int)System.Math.Ceiling(y1 + (y2 - y1)/2f);

					return dock_position;
				}
			}

			return dock_position;

		}


		/// <summary>
		/// Straight-line distance from (x, y) to the dock position, computed as in GetDockPosition;
		/// e.g. dock (22,10) and point (25,14) give 5. Here x and y are used as given, with no rect
		/// offset. Returns -1 when there is no ellipse.
		/// </summary>
		public float GetDistanceFromPoint(int x, int y, float zoomFactor, float currentX, float currentY)
		{
			Point dock_position=new Point(0, 0);

			for (int i=0; i<mLVVectorObjectArray.Length; i++)
			{
				if (mLVVectorObjectArray.GetValue(i).GetType().Name == "LVEllipse")
				{

					float x1= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX) * zoomFactor;
					float x2= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].X + currentX + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Width) * zoomFactor;
					float y1= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY) * zoomFactor;
					float y2= (((LVEllipse)mLVVectorObjectArray.GetValue(i)).Points[0].Y + currentY + ((LVEllipse)mLVVectorObjectArray.GetValue(i)).Height) * zoomFactor;

					dock_position.X=(int)System.Math.Ceiling(x1 + (x2 - x1)/2f);
					dock_position.Y=(int)System.Math.Ceiling(y1 + (y2 - y1)/2f);


					System.Double distance=System.Math.Sqrt(System.Math.Pow(dock_position.X-x, 2)+System.Math.Pow(dock_position.Y-y, 2));

					return (float)distance;
				}
			}

			return -1;

		}


        public int TP
        {
            get { return _mTP; }
            set { _mTP = value; }
        }

        public LVInstruments Instruments
        {
            get { return mInstruments; }
            set { mInstruments = value; }
        }

		public override XmlNode Export2Xml(System.Xml.XmlDocument aXmlDoc)
		{

			string penDashStyle="";
			
			// The line style is NONE without a pen, SOLID for a solid dash style and DOTTED for
			// any other, matching the values the XML constructor reads.
			if (DisplayInfo.Pen==null)
			{
				penDashStyle="NONE";
			}
			else
			{
				if (DisplayInfo.PenDashStyle==System.Drawing.Drawing2D.DashStyle.Solid)
				{
					penDashStyle="SOLID";
				}
				else
				{
					penDashStyle="DOTTED";
				}
			}


			bool isShadowed = false;
			// Shadowing is inferred from the ellipse having an attached VectorObject.
			if (((LVEllipse)mLVVectorObjectArray.GetValue(0)).VectorObject != null)
			{
				isShadowed = true;
			}
	
            string objectStyle="EMPTY";
            if (this.IsFilled==true)
                objectStyle="FULL";

			float penWidth=0;
			if (DisplayInfo.Pen!=null)
			{
				penWidth=DisplayInfo.PenWidth;
			}
			else
			{
				penWidth=0.00F;
			}
			
			PointF[] ptf = new PointF[mPoints.Length];
			// Each stored corner is shifted by the radius, so ptf[0] becomes the circle's center,
			// the form the XML constructor expects; e.g. corner (8,3) with radius 2 gives (10,5).
			for (int i = 0; i < ptf.Length; i++)
			{
			    ptf.SetValue(new PointF(((PointF)mPoints.GetValue(i)).X + this.Radius, ((PointF) mPoints.GetValue(i)).Y + this.Radius),i); 
			}

			// When XIsModified or YIsModified is set, the X or Y values of the first two points
			// are swapped before ptf[0] is written.
			if(this.XIsModified == true)
			{
				float tmpX = ptf[0].X;
				ptf[0].X = ptf[1].X;
				ptf[1].X = tmpX;
			}

			if(this.YIsModified == true)
			{
				float tmpY = ptf[0].Y;
				ptf[0].Y = ptf[1].Y;
				ptf[1].Y = tmpY;
			}


			// Only ptf[0] is written as the coordinate; the element name is the part of Name
			// before the first underscore, and colors are written as upper-cased color names.
			return LVVectorObjects2Xml.CreateCircleObjectNode(aXmlDoc,
															  this.Name.Substring(0, this.Name.IndexOf("_")), 
															  this.Id.ToString(),
													  
															  ptf[0],
															  penDashStyle,
															  1,
															  objectStyle,
															  this.Radius,
															  this.BorderColor.Name.ToString().ToUpper(),
															  penWidth,
															  this.FillColor.Name.ToString().ToUpper(),
															  "SOLID",
															  isShadowed,
															  this.Layer.ToString(),
															  this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}
		
	}
}
