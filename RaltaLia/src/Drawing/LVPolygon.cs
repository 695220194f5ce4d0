using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;
using System.Drawing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Classe implementant un polygone.
	/// </summary>
	internal class LVPolygon : LVVectorObject
	{
		/// <summary>
		/// Dessine le vecteur en utilisant le  IDrawingEngine passé en paramètre
		/// </summary>
		/// <param name="paramDrawingEngine"></param>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			// The shadow is drawn first so the polygon itself is painted over it.
			if(mIsVisible)
			{
				Graphics lGraphics = paramDrawingEngine.GetGraphics();
					
				if(mLVVectorObject != null && mLVDisplayInfo.Pen != null)
				{
                    // The shadow's outline is drawn only when this polygon also has a pen.
                    lock (((LVPolygon)mLVVectorObject).DisplayInfo.Pen)
                    {
                        lGraphics.DrawPolygon(((LVPolygon)mLVVectorObject).DisplayInfo.Pen, ((LVPolygon)mLVVectorObject).mPoints);
                    }
				}
										
				if(mIsFilled)
				{
					if(mLVVectorObject != null)
					{
                        lock (((LVPolygon)mLVVectorObject).DisplayInfo.Brush)
                        {
                            lGraphics.FillPolygon(((LVPolygon)mLVVectorObject).DisplayInfo.Brush, ((LVPolygon)mLVVectorObject).mPoints);
                        }
					}

                    // The fill is drawn before the outline below so the border stays visible on
                    // top of it.
                    lock (mLVDisplayInfo.Brush)
                    {
                        lGraphics.FillPolygon(mLVDisplayInfo.Brush, mPoints);
                    }
				}

				if(mLVDisplayInfo.Pen != null)
				{
                    lock (mLVDisplayInfo.Pen)
                    {
                        lGraphics.DrawPolygon(mLVDisplayInfo.Pen, mPoints);
                    }
				}
			}
		}

		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		/// <param name="paramPoints">Coordonnées du polygone</param>
		/// <param name="paramDisplayInfo">Propriété d'affichage du polygone</param>
		/// <param name="paramIsFilled">Indique si le polygone est rempli</param>
		public LVPolygon(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo, Boolean paramIsFilled):
            base(paramPoints, paramDisplayInfo)
		{
            mIsVisible = true;
            mIsEnabled = true;
            mIsFilled = paramIsFilled;
		}

        /// <summary>
        /// Constructeur 
        /// </summary>
        /// <param name="paramPoints">Coordonnées du polygone</param>
        /// <param name="paramDisplayInfo">Propriétés d'affichage du polygone</param>
        /// <param name="paramIsFilled">Indique si le polygone est rempli</param>
        /// <param name="paramIsShadowed">Indique si le polygone a une ombre</param>
        public LVPolygon(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo, bool paramIsFilled, bool paramIsShadowed) :
            base(paramPoints, paramDisplayInfo)
        {
            mIsVisible = true;
            mIsEnabled = true;

            mIsFilled = paramIsFilled;

            // The shadow is a copy of the points moved by mShadowCoord. The clone leaves the
            // caller's array unchanged. The shadow is always built unfilled.
            if (paramIsShadowed)
            {
                //LVPolygon
                PointF[] pointsShadow = (PointF[])paramPoints.Clone();
                for (int i = 0; i < pointsShadow.Length; i++)
                {
                    pointsShadow[i].X += mShadowCoord.X;
                    pointsShadow[i].Y += mShadowCoord.Y;
                }

                // The shadow copies this shape's display settings with only the colours replaced,
                // so its width and dash style match the polygon.
                LVDisplayInfo displayInfoShadow = (LVDisplayInfo)mLVDisplayInfo.Clone();
                displayInfoShadow.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                displayInfoShadow.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

                mLVVectorObject = new LVPolygon(pointsShadow, displayInfoShadow, false);
            }
        }

		/// <summary>
		/// Constructeur par XML Node
		/// </summary>
		/// <param name="paramXmlNode">Objet XmlNode</param>
		public LVPolygon(XmlNode paramXmlNode)
		{
			// Numbers in the file always use "." as the decimal separator, whatever the machine's
			// culture is.
			NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
			provider.NumberDecimalSeparator = ".";

            mIsVisible = true;

            ArrayList pointsArrayList = new ArrayList();
            ArrayList numeroArrayList = new ArrayList();

			string penType = "";
			float penWidth = 0;

			string borderStyle = "";

			string borderColor = "";
			string brushColor = "";

			bool isShadow = false;


			//determiner le id et le nom
			if(paramXmlNode.Attributes[0].Name == "id")
			{
                mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
                mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
			}

			//aller chercher toutes les coordonnees ainsi que le trait
			for(int i = 0; i < paramXmlNode.ChildNodes.Count; i++)
			{
				if(paramXmlNode.ChildNodes[i].Name == "Coordinate")
				{
                    // Y is negated to turn the file's upward Y axis into the screen's downward
                    // one; for example y="2" becomes -2. Inserting at index 0 reverses the
                    // document order, but the sort below puts it right again.
                    pointsArrayList.Insert(0, new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, provider), -float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, provider)));
                    numeroArrayList.Insert(0, int.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if(paramXmlNode.ChildNodes[i].Name == "LineStyle")
				{
					penType = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
                else if (paramXmlNode.ChildNodes[i].Name == "ObjectStyle")
                {
                    borderStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                }
				else if(paramXmlNode.ChildNodes[i].Name == "Pen")
				{
                    borderColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					penWidth = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, provider);
				}
				else if(paramXmlNode.ChildNodes[i].Name == "Brush")
				{
                    brushColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					string lBrushType = paramXmlNode.ChildNodes[i].Attributes["brushType"].Value;
				}
				else if(paramXmlNode.ChildNodes[i].Name == "IsShadowed")
				{
					if(paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
					{
						isShadow = true;
					}
				}
                else if (paramXmlNode.ChildNodes[i].Name == "Layer")
                {
                    Layer = int.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
                }
                else if (paramXmlNode.ChildNodes[i].Name == "DrawingOrder")
                {
                    DrawingOrder = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, provider);
                }
			}


			//Bubble sort en ordre croissant du vector de point
			for(int i = 0; i < pointsArrayList.Count; i++)
			{
				for(int j = 0; j < pointsArrayList.Count; j++)
				{
					if((int)numeroArrayList[i] < (int)numeroArrayList[j])
					{
						PointF tmpPointF = (PointF)pointsArrayList[i];

						pointsArrayList[i] = pointsArrayList[j];
						pointsArrayList[j] = tmpPointF;

						int tmpInt = (int)numeroArrayList[i];

						numeroArrayList[i] = numeroArrayList[j];
						numeroArrayList[j] = tmpInt;
					}
				}
			}

			mPoints = new PointF[pointsArrayList.Count];

			for(int i = 0; i < pointsArrayList.Count; i++)
			{
				mPoints.SetValue((PointF)(pointsArrayList[i]),i);
			}


			//pour obtenir la couleur dans le format Color a partir du String du fichier xml
			ColorConverter lColorConverter = new ColorConverter();
				
			Color lBorderColor;
			int test;

			// A value that parses as hex is read as packed ARGB; for example "FFFF0000" is opaque
			// red. Anything else is read as a colour name through ColorConverter.
			if(Int32.TryParse(borderColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out test))
			{
				lBorderColor = Color.FromArgb(Convert.ToInt32(borderColor, 16));
			}
			else
			{
                lBorderColor = (Color)(lColorConverter.ConvertFromString(borderColor));
			}

			Color lBrushColor;

			if(Int32.TryParse(brushColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out test))
			{
				lBrushColor = Color.FromArgb(Convert.ToInt32(brushColor, 16));
			}
			else
			{
				lBrushColor = (Color)(lColorConverter.ConvertFromString(brushColor));
			}
				

			//determiner le type de trait
			if(borderStyle == "FULL")
			{
				mIsFilled = true;
				
				if(penType == "NONE")
				{
					// With no border line, only the fill is drawn. The border colour is still kept
					// so it can be written back on export.
					this.mLVDisplayInfo = new LVDisplayInfo(lBrushColor, LVDisplayInfo.ColorMode.Fill);

					this.BorderColor = lBorderColor;
				}
				else
				{
					this.mLVDisplayInfo = new LVDisplayInfo(lBorderColor, lBrushColor);

					this.mLVDisplayInfo.PenWidth = penWidth;
				}
			}
			else if(borderStyle == "EMPTY")
			{
				this.mIsFilled = false;

				if(penType == "NONE")
				{
					// With no fill and no line there is nothing to draw, so the shape is hidden.
					// Because the shape is not visible, it also gets no shadow.
					this.mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, Color.Transparent);

                    this.mIsVisible = false;
				}
				else
				{
					this.mLVDisplayInfo = new LVDisplayInfo(lBorderColor, LVDisplayInfo.ColorMode.Outline);

					this.mLVDisplayInfo.PenWidth = penWidth;
				}

				// The fill colour is kept even though the shape is not filled, so export can write
				// it back.
				this.FillColor = lBrushColor;
			}


			// A dotted pen always gets a width of 0.01, whatever width the file gives.
			if(penType == "DOTTED")
			{
				this.mLVDisplayInfo.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				this.mLVDisplayInfo.PenWidth = 0.01f;
			}

			mIsEnabled = true;

            //ajouter l'ombre si le polygone doit en avoir une
			if(isShadow && this.mIsVisible)
			{
				//LVPolygon
				PointF[] points = new PointF[mPoints.Length];

				for(int i = 0; i < mPoints.Length; i++)
				{
					points[i] = mPoints[i];
				}

				for(int i = 0; i < points.Length; i++)
				{
					points[i].X += 0.05f;
					points[i].Y += 0.05f;
				}

				LVDisplayInfo displayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
				displayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

				mLVVectorObject = new LVPolygon(points, displayInfo, mIsFilled);
			}
		}
			
		/// <summary>
		/// Needs at least one point. The result is in drawing units, with Y already negated.
		/// </summary>
		public override RectangleF GetBoundingBox()
		{
			//parcours le polygon au complet pour determiner le min et le max pour X et Y

			float minX = mPoints[0].X;
			float minY = mPoints[0].Y;
			float maxX = mPoints[0].X;
			float maxY = mPoints[0].Y;

			for(int i = 0; i < mPoints.Length;i++)
			{
				if(minX > mPoints[i].X)
				{
					minX = mPoints[i].X;
				}
				if(minY > mPoints[i].Y)
				{
					minY = mPoints[i].Y;
				}
				if(maxX < mPoints[i].X)
				{
					maxX = mPoints[i].X;
				}
				if(maxY < mPoints[i].Y)
				{
					maxY = mPoints[i].Y;
				}
			}


			return new RectangleF(minX, minY, maxX-minX, maxY-minY);
		}

		/// <summary>
		/// Retourne un booléen qui indique si le point passé en paramètre
		/// intercepte le polygon
		/// </summary>
		/// <param name ="x"> x du point passé en paramètre   </param>
		/// <param name ="y"> y du point passé en paramètre   </param>
		/// <param name ="Rectangle rect"> Rectangle de l'écran   </param>
		/// <param name="zoomFactor">Le Zoom qui est concidéré au niveau du controle.</param>
		/// <param name="currenteX">L'offset en x a utilisé dans le control.</param>
		/// <returns >Un booléen représentant si le point scruté est filled  </returns>
		public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
		{
			// This is a winding-angle test. The signed angles between consecutive vertex vectors
			// add up to about ±2π when the point is inside the polygon and about 0 when it is
			// outside, so π is the threshold. Vertices are turned into control pixels with (p +
			// current) * zoom.
			float aAngle = 0;

			for(int i = 0; i < mPoints.Length; i++) 
			{
				// avoir les vecteurs entre le point du poly et le point choisi par l'utilisateur
				PointF lVector1 = new PointF(((mPoints[i].X + currentX) * zoomFactor) - (x-rect.Left) , ((mPoints[i].Y + currentY) * zoomFactor)-(y-rect.Top));
				// The index wraps around with modulo, so the last vertex pairs with the first and
				// the polygon is closed.
				PointF lVector2 = new PointF(((mPoints[(i + 1) % mPoints.Length].X + currentX) * zoomFactor) - (x-rect.Left) , ((mPoints[(i + 1) % mPoints.Length].Y + currentY) * zoomFactor)-(y-rect.Top));

				aAngle += Angle2D(new PointF(lVector1.X, lVector1.Y), new PointF(lVector2.X, lVector2.Y));
			}

			// Si l'angle total est plus petit que pi, donc le point n'est pas dans le polygon
			if(Math.Abs(aAngle) < Math.PI)
			{
				return false;
			}
			else
			{
				return true;
			}	
		}

		/// <summary>
		/// A null pen is exported as "NONE". A shadow is exported only when a shadow object exists.
		/// The element name is the part of Name before the first "_".
		/// </summary>
		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			string lineType = "";

			if(this.DisplayInfo.Pen == null)
			{
				lineType = "NONE";
			}
			else if(this.DisplayInfo.PenDashStyle == DashStyle.Solid)
			{
				lineType = "SOLID";
			}
			else
			{
				lineType = "DOTTED";
			}

			bool isShadow = false;

			if(this.VectorObject != null)
			{
				isShadow = true;
			}

			string borderStyle = "EMPTY";

			if (this.IsFilled)
			{
				borderStyle = "FULL";
			}

			return LVVectorObjects2Xml.CreateVariousObjectNode(aXmlDoc, this.Name.Substring(0, this.Name.IndexOf("_")),
				this.Id.ToString(), this.mPoints, lineType,
                this.DisplayInfo.PenWidth, borderStyle, this.DisplayInfo.PenColor.Name.ToString().ToUpper(),
                this.FillColor.Name.ToString().ToUpper(), "SOLID",
				isShadow, this.Layer.ToString(), this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}

		#region Custom Methods

		/// <summary>
		/// Calculate the Angle Between the two vectors (vector2 - vector1)
		/// </summary>
		/// <param name="vector1">PointF Vector1</param>
		/// <param name="vector2">PointF Vector2</param>
		private float Angle2D (PointF vector1, PointF vector2)
		{           

			// Returns the signed turn from vector1 to vector2, kept between -π and π. For example,
			// 170° to -170° gives +20° and not -340°.
			float lAngle = 0.0f;

			// initialize angle value
			float lRefAngle = (float)Math.Atan2(vector1.Y, vector1.X);
                
			//calcule l'angle final entre les deux vector
			lAngle = (float)Math.Atan2(vector2.Y, vector2.X) - lRefAngle;


			// s'assurer que l'angle est toujours entre PI & -PI
			while(lAngle > Math.PI)
			{
				lAngle -= (float)(2 * Math.PI);
			}
			while(lAngle < -Math.PI)
			{
				lAngle += (float)(2 * Math.PI);
			}

			return lAngle;
		}
		#endregion
	}
}
