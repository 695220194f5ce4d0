using System;
using System.Xml;

namespace RaltaLia.Drawing
{
	#region Imports
	using System.Drawing;
	using System.Collections;
	using System.Globalization;
	using System.Drawing.Drawing2D;
	#endregion

	/// <summary>
	/// Smoothed curve drawn through its points with a cardinal spline of the given tension,
	/// optionally with an offset shadow curve drawn beneath it.
	/// </summary>
	internal class LVCurve : LVVectorObject
	{
		private float tension;

		/// <summary>
		/// Draws a Curve using the curve's point info
		/// </summary>
		/// <param name="paramDrawingEngine">Drawing engine to use</param>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			if(mIsVisible)
			{
				Graphics g = paramDrawingEngine.GetGraphics();

				// The shadow curve is drawn first so the main curve lies on top of it.
				if(mLVVectorObject!=null)
				{
					// The pen is locked while in use because pens are shared objects and GDI+
					// objects cannot be used from two threads at once.
					lock (((LVCurve)this.mLVVectorObject).DisplayInfo.Pen)
					{
						g.DrawCurve(((LVCurve)this.mLVVectorObject).DisplayInfo.Pen, ((LVCurve)this.mLVVectorObject).mPoints, this.tension);
					}
				}
				lock (mLVDisplayInfo.Pen)
				{
					g.DrawCurve(mLVDisplayInfo.Pen, mPoints, this.tension);
				}
			}
		}

		/// <summary>
		/// Creates a LVCurve object using the specified array of points and a Display Info
		/// </summary>
		/// <param name="paramPoints">Curve Points</param>
		/// <param name="paramDisplayInfo">Display Info</param>
		public LVCurve(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo) : base (paramPoints, paramDisplayInfo)
		{
			this.mIsVisible = true;
			this.mIsEnabled = true;
		}
		
		/// <summary>
		/// Creates a LVCurve object using the specified array of points and a Display Info
		/// and allows to specify a shadow to draw by the specified coordinates
		/// </summary>
		/// <param name="paramPoints">Curve Points</param>
		/// <param name="paramDisplayInfo">Display Info</param>
		/// <param name="paramShadowCoord">Shadow coordinates, no shadow is drawn
		/// if X=0 and Y=0</param>
		public LVCurve(PointF[] paramPoints,LVDisplayInfo paramDisplayInfo,
			PointF paramShadowCoord):
			base(paramPoints,paramDisplayInfo)
		{
			this.mIsVisible = true;
			this.mIsEnabled = true;
			this.mShadowCoord = paramShadowCoord;

			// A shadow is made only when both offsets are non-zero, so an offset of (0, 2) draws
			// no shadow.
			if(this.mShadowCoord.X!=0 && this.mShadowCoord.Y!=0)
			{
				//Create shadow
				PointF[] points = (PointF[])paramPoints.Clone();

				for(int i=0;i<points.Length;i++)
				{
					points[i].X+=paramShadowCoord.X;
					points[i].Y+=paramShadowCoord.Y;
				}

				LVDisplayInfo info = 
					(LVDisplayInfo)mLVDisplayInfo.Clone();

				info.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

				this.mLVVectorObject = new LVCurve(points,info);
				
			}
		}

		/// <summary>
		/// Creates a LVCurve using the specified Xml Node
		/// </summary>
		/// <param name="paramXmlNode">LVCurve in Xml Node format</param>
		public LVCurve(XmlNode paramXmlNode)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			nfi.NumberDecimalSeparator = ".";

			this.mIsVisible = true;
			ArrayList pointInfo = new ArrayList();
			ArrayList pxInfo = new ArrayList();
			string lineStyle = "";
			string color = "";
			float penWidth = 0;
            bool hasShadow = false;

			if(paramXmlNode.Attributes[0].Name == "id")
			{
				this.mId=Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
				this.mName=paramXmlNode.Name+"_"+paramXmlNode.Attributes["id"].Value;
			}

			//setting the pointsArray
			for (int i=0; i < paramXmlNode.ChildNodes.Count; i++)
			{
				if(paramXmlNode.ChildNodes[i].Name=="Coordinate")
				{
					// Y is negated to turn the upward XML axis into the downward screen axis;
					// points are inserted at the front and sorted by n below.
					pointInfo.Insert(0,new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value,nfi),-float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value,nfi)));//to compensate for the change in Y axis
					pxInfo.Insert(0, Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if (paramXmlNode.ChildNodes[i].Name=="LineStyle")
				{
					lineStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Pen")
				{
					color = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					penWidth = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, nfi);
				}
				else if (paramXmlNode.ChildNodes[i].Name=="ObjectStyle")
				{
					string style = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
                else if (paramXmlNode.ChildNodes[i].Name == "IsShadowed")
                {
                    if (paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
                    {
                        hasShadow = true;
                    }
                }
                else if (paramXmlNode.ChildNodes[i].Name == "TENSION")
                {
                    this.tension = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, nfi);
                }
                else if (paramXmlNode.ChildNodes[i].Name == "Layer")
                {
                    this.Layer = Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
                }
                else if (paramXmlNode.ChildNodes[i].Name == "DrawingOrder")
                {
                    this.DrawingOrder = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, nfi);
                }
            }

			//change sort the pointinfo array
			for (int i=0; i<pointInfo.Count; i++)
			{
				for (int j=0; j<pointInfo.Count; j++)
				{
					if((int)pxInfo[i]<(int)pxInfo[j])
					{
						//switch positions
						PointF tempPoint = (PointF) pointInfo[i];
						pointInfo[i]= pointInfo[j];
						pointInfo[j] =tempPoint;
						int tempInt= (int)pxInfo[i];
						pxInfo[i] = pxInfo[j];
						pxInfo[j] = tempInt;
					}
				}
			}

			this.mPoints = new PointF[pointInfo.Count];
			for (int i=0; i<pointInfo.Count; i++)
			{
				this.mPoints.SetValue((PointF)pointInfo[i],i);
			}

			ColorConverter colorConvert = new ColorConverter();
			Color clr;
			int interoImpaire;
			// A color made only of hex digits, such as FF00FF00, is read as an ARGB value;
			// anything else is taken as a color name.
			if (Int32.TryParse(color, System.Globalization.NumberStyles.AllowHexSpecifier, null, out interoImpaire))
			{
				clr = Color.FromArgb(Convert.ToInt32(color,16));
			}
			else
			{
				clr = (Color)colorConvert.ConvertFromString(color);
			}

			// With style NONE the curve is hidden and no display info is created, so a NONE curve
			// with IsShadowed gets no shadow, and Export2Xml then reads DisplayInfo as it stands.
			if(lineStyle=="NONE")
			{
				this.mIsVisible = false;
				this.BorderColor = clr;
			}
			else
			{
				this.mLVDisplayInfo = new LVDisplayInfo(clr,LVDisplayInfo.ColorMode.Outline);
				this.mLVDisplayInfo.PenWidth = penWidth;
			}

			// DOTTED needs the display info made in the branch above, which holds because DOTTED
			// is not NONE.
			if(lineStyle=="DOTTED")
			{
				this.mLVDisplayInfo.PenDashStyle = DashStyle.Dash;
				this.mLVDisplayInfo.PenWidth = 0.01f; //workaround Dash does not seem to work with value greater than 1
			}
			
			this.mIsEnabled = true;

            //test to see if we need a shadow
            if (hasShadow && this.mIsVisible)
            {
                PointF[] points = new PointF[this.mPoints.Length];
                for (int i = 0; i < this.mPoints.Length; i++)
                {
                    points[i] = this.mPoints[i];
                }
                for (int j = 0; j < points.Length; j++)
                {
                    points[j].X += 0.05f;
                    points[j].Y += 0.05f;
                }

                LVDisplayInfo info =
                    (LVDisplayInfo)mLVDisplayInfo.Clone();

                info.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

                this.mLVVectorObject = new LVCurve(points, info);
            }
        }

		
		/// <summary>
		/// Returns the bounding box for a curve
		/// </summary>
		/// <returns></returns>
		public override RectangleF GetBoundingBox()
		{
			float x1 = mPoints[0].X;
			float y1 = mPoints[0].Y;
			float x2 = mPoints[0].X;
			float y2 = mPoints[0].Y;
			for (int i=0; i<mPoints.Length; i++)
			{
				if (x1 > mPoints[i].X)
					x1 = mPoints[i].X;
				if (y1 > mPoints[i].Y)
					y1 = mPoints[i].Y;
				if (x2 < mPoints[i].X)
					x2 = mPoints[i].X;
				if (y2 < mPoints[i].Y)
					y2 = mPoints[i].Y;
			}			
			// The box spans all control points; a spline of high tension can bulge outside it.
			RectangleF boundingBox = new RectangleF(x1, y1, x2-x1, y2-y1);
			return boundingBox;
		}

		/// <summary>
		/// Checks if a point is within three pixels to a line segment
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="rect"></param>
		/// <param name="zoomFactor"></param>
		/// <param name="currentX"></param>
		/// <param name="currentY"></param>
		/// <returns></returns>
		public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
		{
			PointF point1;
			PointF point2;
			bool pointOnLine=false;
			// Hit testing follows the straight segments between control points, not the smoothed
			// curve, using a tolerance of three screen pixels.
			for(int i=0; i<mPoints.Length-1; i++)
			{
				point1 = new PointF((mPoints[i].X+currentX)*zoomFactor, (mPoints[i].Y+currentY)*zoomFactor);
				point2 = new PointF((mPoints[i+1].X+currentX)*zoomFactor, (mPoints[i+1].Y+currentY)*zoomFactor);
				if(point1.X == point2.X)
				{
					// For a vertical segment the slope would divide by zero, so x and y are
					// swapped and the segment is tested as a horizontal one.
					if (PointOnLine(y, x, new PointF(point1.Y, point1.X), new PointF(point2.Y, point2.X)))//on inverse x et y pour les lignes verticales
					{
						pointOnLine = true;
					}
				}
				else if(PointOnLine(x,y,point1,point2))
				{
					pointOnLine = true;
				}
			}
			return pointOnLine;
		}

		/// <summary>
		/// Exports the object to an Xml Node structure
		/// </summary>
		/// <param name="aXmlDoc"></param>
		/// <returns></returns>
		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			// The style name must match the values the XML constructor reads: NONE, SOLID or
			// DOTTED.
			string go="";
			if(this.DisplayInfo.Pen==null)
			{
				go = "NONE";
			}
			else if(this.DisplayInfo.PenDashStyle==DashStyle.Solid)
			{
				go = "SOLID";
			}
			else
			{
				go = "DOTTED";
			}
			bool hasShadow = false;
			// A shadow object present means IsShadowed is written as true; its offset is not
			// stored.
			if(this.VectorObject!=null)
			{
				hasShadow = true;
			}
			return LVVectorObjects2Xml.CreateCurveObjectNode(aXmlDoc,
				Name.Substring(0,Name.IndexOf("_")),
				Id.ToString(),
				this.mPoints, 
				go,
				this.DisplayInfo.PenWidth, 
				this.tension, 
				this.DisplayInfo.PenColor.Name.ToString().ToUpper(),
				hasShadow, this.Layer.ToString(), 
                this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}

			

		/// <summary>
		/// Returns or sets the curve's tension
		/// </summary>
		public float Tension
		{ 
			get{ 
					return this.tension;
				}
			set{
					this.tension = value;
				}
		}

		/// <summary>
		/// Returns true when (x, y) lies within three pixels of the segment's bounding box and
		/// within three pixels vertically of the line through both points; a steep line thus has a
		/// narrow horizontal tolerance.
		/// </summary>
		private bool PointOnLine(int x, int y, PointF point1, PointF point2)
		{
			float slope, yValue;
			float yIntercept;
			PointF topPoint, bottomPoint;
			bool PointOnLine = false;;
				 
			//Determining which point is at a higher pixel location
			if(point1.Y>point2.Y)
			{
				topPoint = point2;
				bottomPoint = point1;
			}
			else
			{
				topPoint = point1;
				bottomPoint = point2;
			}

			//Determining if the point's y pixel value is within the limits
			if(y >= (topPoint.Y-3) && y <= (bottomPoint.Y+3))
			{
				//Determining which point is left and adjusting the test accordingly
				if(topPoint.X>bottomPoint.X)
				{ //point2.X is left 
					//Determining if there is an x pixel coordinate around x
					if(x>=(bottomPoint.X-3) && x<=(topPoint.X+3))
					{
						//calculate the y value to validate the point is within the line
						slope = (bottomPoint.Y-topPoint.Y)/(bottomPoint.X - topPoint.X);
						yIntercept =  topPoint.Y - slope*topPoint.X;
						yValue = slope * x  + yIntercept;

						//Validate that the pixel value is within the limits of x
						if(y >= (yValue - 3) && y <= (yValue + 3))
						{
							PointOnLine = true;
						}
					}
				}
				else
				{	//point1.X is left
					//Determining if there is an x pixel coordinate around x
					if(x>=(topPoint.X-3) && x<=(bottomPoint.X + 3))
					{
						//calculate the y value to validate the point is within the line
						slope = (bottomPoint.Y-topPoint.Y)/(bottomPoint.X - topPoint.X);
						yIntercept =  topPoint.Y - slope*topPoint.X;
						yValue = slope * x  + yIntercept;

						//Validate that the pixel value is within the limits of x
						if(y >= (yValue - 3) && y <= (yValue + 3))
						{
							PointOnLine = true;
						}
					}
				}
			}		

			return(PointOnLine);
		}
	}
}
