/*
 * Draws an open polyline through mPoints, optionally on top of an offset shadow copy held in
 * mLVVectorObject, with small filled triangles as arrowheads at the first and last points. It is
 * built either from a point array and display info (optionally with a shadow offset) or from an
 * XML node. The XML path sorts Coordinate children by their "n" attribute, negates y and parses
 * colours as hex ARGB or colour names. Hit testing maps each segment through the current offset
 * and zoom and checks the mouse point against a band of 3 units around it. Export2Xml writes back
 * the line type, arrows, pen colour, shadow flag, layer and drawing order in the form the XML
 * constructor reads.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;
using System.Drawing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Classe implementant une polyline.
	/// </summary>
	internal class LVPolyline : LVVectorObject
	{
		/// <summary>
		/// Arrowhead size in drawing units: the base of the triangle sits 0.1 back from the tip
		/// along the segment and spreads 0.025 to each side, so the base is 0.05 wide.
		/// </summary>
		private const float CORRECTIF_LONGUEUR = 0.1f;
		private const float CORRECTIF_LARGEUR = 0.025f;

		/// <summary>
		/// Only the XML constructor or the HasStartArrow/HasEndArrow setters turn these on; the
		/// other constructors set them to false.
		/// </summary>
		private bool mHasStartArrow;
		private bool mHasEndArrow;

		/// <summary>
		/// Dessine le vecteur en utilisant le  IDrawingEngine passé en paramètre
		/// </summary>
		/// <param name="paramDrawingEngine"></param>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			// A hidden polyline draws nothing: no shadow, no line and no arrowheads.
			if(mIsVisible)
			{
				Graphics lGraphics = paramDrawingEngine.GetGraphics();

				// The shadow is drawn before the main line so the main line ends up on top of it;
				// the cast holds because every constructor here that creates a shadow creates an
				// LVPolyline.
				if(mLVVectorObject != null)
				{
                    lock (((LVPolyline)mLVVectorObject).DisplayInfo.Pen)
                    {
                        lGraphics.DrawLines(((LVPolyline)mLVVectorObject).DisplayInfo.Pen, ((LVPolyline)mLVVectorObject).mPoints);
                    }
				}

                // The pen object is used as the lock while drawing, the same way the shadow's pen
                // is locked above.
                lock (mLVDisplayInfo.Pen)
                {
                    lGraphics.DrawLines(mLVDisplayInfo.Pen, mPoints);
                }

				// The start arrow looks only at the first segment, mPoints[0] to mPoints[1], so it
				// needs at least two points. Equal Y means horizontal, and any other segment takes
				// the vertical branch, including diagonal ones.
				if(mHasStartArrow)
				{
					//dessiner une fleche qui pointe vers O
					float lCoordPoint2PositifX;
					float lCoordPoint3PositifX;
					float lCoordPoint2PositifY;
					float lCoordPoint3PositifY;

					//le vecteur est horizontal
					if(mPoints[0].Y == mPoints[1].Y)
					{
						// The tip stays on mPoints[0] and the base is moved back toward
						// mPoints[1]. Example: mPoints[0]=(2,1) and mPoints[1]=(0,1) give the
						// triangle (2,1), (1.9,1.025), (1.9,0.975).
						if(mPoints[0].X > mPoints[1].X)
						{
							lCoordPoint2PositifX = mPoints[0].X - CORRECTIF_LONGUEUR;
							lCoordPoint3PositifX = mPoints[0].X - CORRECTIF_LONGUEUR;
							lCoordPoint2PositifY = mPoints[0].Y + CORRECTIF_LARGEUR;
							lCoordPoint3PositifY = mPoints[0].Y - CORRECTIF_LARGEUR;
						}
						else
						{
							lCoordPoint2PositifX = mPoints[0].X + CORRECTIF_LONGUEUR;
							lCoordPoint3PositifX = mPoints[0].X + CORRECTIF_LONGUEUR;
							lCoordPoint2PositifY = mPoints[0].Y + CORRECTIF_LARGEUR;
							lCoordPoint3PositifY = mPoints[0].Y - CORRECTIF_LARGEUR;
						}
					}
						//le vecteur est vertical
					else
					{
						//le vecteur pointe vers le haut
						if(mPoints[0].Y > mPoints[1].Y)
						{
							// When the first point has the larger Y, the base is placed 0.1 lower
							// in Y and spread 0.025 on each side in X.
							lCoordPoint2PositifX = mPoints[0].X - CORRECTIF_LARGEUR;
							lCoordPoint3PositifX = mPoints[0].X + CORRECTIF_LARGEUR;
							lCoordPoint2PositifY = mPoints[0].Y - CORRECTIF_LONGUEUR;
							lCoordPoint3PositifY = mPoints[0].Y - CORRECTIF_LONGUEUR;
						}
						else
						{
							lCoordPoint2PositifX = mPoints[0].X - CORRECTIF_LARGEUR;
							lCoordPoint3PositifX = mPoints[0].X + CORRECTIF_LARGEUR;
							lCoordPoint2PositifY = mPoints[0].Y + CORRECTIF_LONGUEUR;
							lCoordPoint3PositifY = mPoints[0].Y + CORRECTIF_LONGUEUR;
						}
					}
					
					// The triangle's tip is the first point itself, and the other two points form
					// the base.
					PointF[] Points = {new PointF(mPoints[0].X, mPoints[0].Y),
										  new PointF(lCoordPoint2PositifX, lCoordPoint2PositifY),
										  new PointF(lCoordPoint3PositifX, lCoordPoint3PositifY)};

					// The arrow is filled with the pen colour so it matches the line. A new brush
					// is made on every draw and disposed right after use.
					SolidBrush lSolidBrush = new SolidBrush(mLVDisplayInfo.PenColor);
					lGraphics.FillPolygon(lSolidBrush, Points);
					lSolidBrush.Dispose();
				}

				// This mirrors the start arrow, using the last segment from mPoints[Length-2] to
				// mPoints[Length-1], so it also needs at least two points.
				if(mHasEndArrow)
				{
					//dessiner une fleche au dernier point
					float lCoordPoint2PositifX;
					float lCoordPoint3PositifX;
					float lCoordPoint2PositifY;
					float lCoordPoint3PositifY;

					//le vecteur est horizontal
					if(mPoints[mPoints.Length-1].Y == mPoints[mPoints.Length-2].Y)
					{
						// When the last point is to the right of the previous one, the base is 0.1
						// to the left of the tip. Example: (0,0) then (3,0) gives (3,0),
						// (2.9,0.025), (2.9,-0.025).
						if(mPoints[mPoints.Length-1].X > mPoints[mPoints.Length-2].X)
						{
							lCoordPoint2PositifX = mPoints[mPoints.Length-1].X - CORRECTIF_LONGUEUR;
							lCoordPoint3PositifX = mPoints[mPoints.Length-1].X - CORRECTIF_LONGUEUR;
							lCoordPoint2PositifY = mPoints[mPoints.Length-1].Y+CORRECTIF_LARGEUR;
							lCoordPoint3PositifY = mPoints[mPoints.Length-1].Y-CORRECTIF_LARGEUR;
						}
						else
						{
							lCoordPoint2PositifX = mPoints[mPoints.Length-1].X + CORRECTIF_LONGUEUR;
							lCoordPoint3PositifX = mPoints[mPoints.Length-1].X + CORRECTIF_LONGUEUR;
							lCoordPoint2PositifY = mPoints[mPoints.Length-1].Y + CORRECTIF_LARGEUR;
							lCoordPoint3PositifY = mPoints[mPoints.Length-1].Y - CORRECTIF_LARGEUR;
						}
					}
						//le vecteur est vertical
					else
					{
						//le vecteur pointe vers le haut
						if(mPoints[mPoints.Length-1].Y > mPoints[mPoints.Length-2].Y)
						{
							// When the last point has the larger Y, the base is 0.1 lower in Y
							// than the tip.
							lCoordPoint2PositifX = mPoints[mPoints.Length-1].X - CORRECTIF_LARGEUR;
							lCoordPoint3PositifX = mPoints[mPoints.Length-1].X + CORRECTIF_LARGEUR;
							lCoordPoint2PositifY = mPoints[mPoints.Length-1].Y - CORRECTIF_LONGUEUR;
							lCoordPoint3PositifY = mPoints[mPoints.Length-1].Y - CORRECTIF_LONGUEUR;
						}
						else
						{
							lCoordPoint2PositifX = mPoints[mPoints.Length-1].X - CORRECTIF_LARGEUR;
							lCoordPoint3PositifX = mPoints[mPoints.Length-1].X + CORRECTIF_LARGEUR;
							lCoordPoint2PositifY = mPoints[mPoints.Length-1].Y + CORRECTIF_LONGUEUR;
							lCoordPoint3PositifY = mPoints[mPoints.Length-1].Y + CORRECTIF_LONGUEUR;
						}
					}
					
					PointF[] lPoints = {new PointF(mPoints[mPoints.Length-1].X, mPoints[mPoints.Length-1].Y),
										  new PointF(lCoordPoint2PositifX, lCoordPoint2PositifY),
										  new PointF(lCoordPoint3PositifX, lCoordPoint3PositifY)};

					// A separate brush in the pen colour, disposed after filling.
					SolidBrush lSolidBrush = new SolidBrush(mLVDisplayInfo.PenColor);
					lGraphics.FillPolygon(lSolidBrush, lPoints);
					lSolidBrush.Dispose();
				}
			}
		}

		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		/// <param name="paramPoints">Coordonnées de la polyline</param>
		/// <param name="paramDisplayInfo">Propriété d'affichage de la polyline</param>
		public LVPolyline(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo):
			base(paramPoints, paramDisplayInfo)
		{
			// This plain constructor never builds a shadow, so mLVVectorObject is left as the base
			// sets it.
			mIsVisible= true;
			mIsEnabled = true;
			this.mHasStartArrow = false;
			this.mHasEndArrow = false;
		}

        /// <summary>
        /// Constructeur 
        /// </summary>
        /// <param name="paramPoints">Coordonnées de la polyline</param>
        /// <param name="paramDisplayInfo">Propriétés d'affichage de la polyline</param>
        /// <param name="paramShadowCoord">Coordonnée de la polyline ombre</param>		
        public LVPolyline(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo, PointF paramShadowCoord) :
            base(paramPoints, paramDisplayInfo)
        {
            mIsVisible = true;
            mIsEnabled = true;

            mHasStartArrow = false;
            mHasEndArrow = false;

            // The offset is stored even when it produces no shadow.
            mShadowCoord = paramShadowCoord;

            // A shadow is built only when both offset components are non-zero; an offset such as
            // (0.05, 0) produces none.
            if (mShadowCoord.X != 0 && mShadowCoord.Y != 0)
            {
                //LVPolyline
                PointF[] pointsShadow = (PointF[])paramPoints.Clone();
                for (int i = 0; i < pointsShadow.Length; i++)
                {
                    pointsShadow[i].X += paramShadowCoord.X;
                    pointsShadow[i].Y += paramShadowCoord.Y;
                }

                // The shadow takes a clone of the display info with its pen set to
                // DEFAULTSHADOWCOLOR. The two-argument constructor is used, so the shadow has no
                // arrows and no shadow of its own.
                LVDisplayInfo displayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
                displayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

                mLVVectorObject = new LVPolyline(pointsShadow, displayInfo);
            }
        }

		/// <summary>
		/// Constructeur par XML Node
		/// </summary>
		/// <param name="paramXmlNode">Objet XmlNode</param>
		public LVPolyline(XmlNode paramXmlNode)
		{
			// Numbers are parsed with "." as the decimal separator, so the XML reads the same
			// whatever the machine's culture is.
			NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
			provider.NumberDecimalSeparator = ".";

			mIsVisible = true;

			ArrayList pointsArrayList = new ArrayList();
			ArrayList numeroArrayList = new ArrayList();

			string penType = "";
			bool hasStartArrow = false;
			bool hasEndArrow = false;

			string lPenColor = "";
			float lPenWidth = 0;

			bool isShadow = false;


			//determiner le id et le nom
			if(paramXmlNode.Attributes[0].Name == "id")
			{
				// The id and name are set only when the node's first attribute is "id". Export2Xml
				// later takes the part of mName before the first "_" as the element name.
				mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
				mName = paramXmlNode.Name +"_"+ paramXmlNode.Attributes["id"].Value;
			}

			//aller chercher toutes les coordonnees
			for(int i = 0; i < paramXmlNode.ChildNodes.Count; i++)
			{
				if(paramXmlNode.ChildNodes[i].Name == "Coordinate")
				{
					// Each Coordinate is inserted at the front with its y negated. Its "n" value
					// goes to the same index in numeroArrayList so the sort below can move both
					// lists together.
					pointsArrayList.Insert(0, new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, provider), -float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, provider)));
					numeroArrayList.Insert(0, int.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if(paramXmlNode.ChildNodes[i].Name == "LineStyle")
				{
					penType = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
				else if(paramXmlNode.ChildNodes[i].Name == "StartArrow")
				{
					if(paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
					{
						hasStartArrow = true;
					}
				}
				else if(paramXmlNode.ChildNodes[i].Name == "EndArrow")
				{
					if(paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
					{
						hasEndArrow = true;
					}
				}
				else if(paramXmlNode.ChildNodes[i].Name == "Pen")
				{
					lPenColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
					lPenWidth = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, provider);
				}
				else if(paramXmlNode.ChildNodes[i].Name == "ObjectStyle")
				{
					string borderStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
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
					// Every i is compared with every j, and a pair is swapped whenever n[i] <
					// n[j]; this leaves the list in ascending n order. Example: n=[3,1,2] becomes
					// [1,3,2] at i=1 and [1,2,3] at i=2. Equal n values are never swapped.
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


			// The sorted points are copied into mPoints, which drawing, hit testing and export all
			// read.
			mPoints = new PointF[pointsArrayList.Count];

			for(int i = 0; i < pointsArrayList.Count; i++)
			{
				mPoints.SetValue((PointF)(pointsArrayList[i]),i);
			}


			if(hasStartArrow)
			{
				mHasStartArrow = true;
			}

			if(hasEndArrow)
			{
				mHasEndArrow = true;
			}

			
			//pour obtenir la couleur dans le format Color a partir du String du fichier xml
			ColorConverter lColorConverter = new ColorConverter();
			Color lPenFormatColor;

			int test;

			// A colour string that parses as hex is used directly as a 32-bit ARGB value, so
			// "FF0000FF" is opaque blue, while a six-digit value has alpha 0. Any other string is
			// resolved by ColorConverter, for example as a colour name.
			if(Int32.TryParse(lPenColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out test))
			{
				lPenFormatColor = Color.FromArgb(Convert.ToInt32(lPenColor, 16));
			}
			else
			{
				lPenFormatColor = (Color)(lColorConverter.ConvertFromString(lPenColor));
			}


			//determiner le type de trait. Si la polyline a NONE on la rend invisible puisque
			//on ne peut pas mettre de trait transparent pour qu'elle soit seulement une fleche
			if(penType == "NONE")
			{
				// A "NONE" line style hides the whole polyline, arrows included, and also stops
				// the shadow below from being created.
				mIsVisible = false;

				this.BorderColor = lPenFormatColor;
			}
			else
			{
				// Any style other than NONE gets an outline-only display info with the pen width
				// read from the Pen element.
				this.mLVDisplayInfo = new LVDisplayInfo(lPenFormatColor, LVDisplayInfo.ColorMode.Outline);

				this.mLVDisplayInfo.PenWidth = lPenWidth;
			}

			if(penType == "DOTTED"){
				
				// DOTTED switches the pen to dashes and replaces the width read from Pen with
				// 0.01.
				this.mLVDisplayInfo.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				this.mLVDisplayInfo.PenWidth = 0.01f;
			}


			mIsEnabled = true;


			// The XML path uses a fixed shadow offset of 0.05 on both axes, applied to the already
			// negated coordinates.
			if(isShadow && this.mIsVisible)
			{
				//LVPolyline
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

				// The shadow copies the display info with only the pen colour changed; it gets no
				// arrows.
				LVDisplayInfo displayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
				displayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;

				mLVVectorObject = new LVPolyline(points, displayInfo);
			}
		}
												
		public override RectangleF GetBoundingBox()
		{
			// The box starts from the first point, so an empty mPoints cannot be handled here.
			// Example: (0,0) and (2,-1) give the box (0,-1) with width 2 and height 1.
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
		/// intercepte la polyline
		/// </summary>
		/// <param name ="x"> x du point passé en paramètre   </param>
		/// <param name ="y"> y du point passé en paramètre   </param>
		/// <param name ="Rectangle rect"> Rectangle de l'écran   </param>
		/// <param name="zoomFactor">Le Zoom qui est concidéré au niveau du controle.</param>
		/// <param name="currenteX">L'offset en x a utilisé dans le control.</param>
		/// <returns >Un booléen représentant si le point scruté est sur la polyline  </returns>
		public override bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g)
		{
			//conversion du point d'informations
			PointF lPosition1;
			PointF lPosition2;
			
			bool intercepte = false;

			// Each segment is converted to control coordinates as (point + offset) * zoom.
			// Example: X=1, currentX=0.5 and zoom 10 give 15, which is compared with the raw mouse
			// x and y.
			for(int i = 0; i < mPoints.Length - 1; i++)
			{   
				lPosition1 = new PointF((mPoints[i].X + (currentX)) * zoomFactor , (mPoints[i].Y + (currentY)) *zoomFactor);
				lPosition2 = new PointF((mPoints[i + 1].X + (currentX)) * zoomFactor , (mPoints[i + 1].Y + (currentY)) *zoomFactor);

				// Vérifie si un point est sur la ligne courante
				if((lPosition1.X == lPosition2.X))
				{
					//Inverser l'axe pour les lignes verticales pour une meilleure précision
					if(PointOnLine(y, x, new PointF(lPosition1.Y, lPosition1.X), new PointF(lPosition2.Y, lPosition2.X)))
					{
						// For a vertical segment the axes are swapped so PointOnLine's slope
						// divides by the Y difference instead of a zero X difference.
						intercepte = true;
					}
				}
				else 
				{
					if(PointOnLine(x, y, lPosition1, lPosition2))
					{
						intercepte = true;
					}
				}
			}

			// The loop does not stop at the first hit; the result is true if any segment matched.
			return intercepte;
		}

		/// <summary>
		/// Changing the arrow flags affects the next Draw and the next export; any existing shadow
		/// is left unchanged.
		/// </summary>
		public bool HasStartArrow
		{
			get{return this.mHasStartArrow;}
			set{this.mHasStartArrow = value;}
		}

		public bool HasEndArrow
		{
			get{return this.mHasEndArrow;}
			set{this.mHasEndArrow = value;}
		}

		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			string lLineType = "";

			// NONE is exported when there is no pen, SOLID for a solid dash style and DOTTED for
			// anything else, matching the values the XML constructor reads.
			if(DisplayInfo.Pen == null)
			{
				lLineType = "NONE";
			}
			else if(DisplayInfo.PenDashStyle == DashStyle.Solid)
			{
				lLineType = "SOLID";
			}
			else
			{
				lLineType = "DOTTED";
			}


			bool isShadow = false;

			// The shadow flag is exported as true whenever a shadow object exists, whatever offset
			// produced it.
			if(this.VectorObject != null)
			{
				isShadow = true;
			}


			// The arrow flags become "TRUE"/"FALSE", matching the constructor's check. Color.Name
			// gives a known colour's name or else its ARGB hex digits, and once uppercased both go
			// back through the constructor's hex-or-name parsing.
			return LVVectorObjects2Xml.CreateSegmentObjectNode(aXmlDoc, this.Name.Substring(0, this.Name.IndexOf("_")), this.Id.ToString(), this.mPoints, lLineType, this.DisplayInfo.PenWidth, this.HasStartArrow.ToString().ToUpper(), this.HasEndArrow.ToString().ToUpper(), this.DisplayInfo.PenColor.Name.ToString().ToUpper(), isShadow, this.Layer.ToString(), this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}

		#region Custom Methods

		/// <summary>
		/// Tests whether (x,y) lies within 3 units of the segment: first inside its Y range, then
		/// inside its X range, then near the line's y value at x.
		/// </summary>
		private bool PointOnLine(int x, int y, PointF point1, PointF point2)
		{
			bool toReturn = false;
			float slope;
			float intercep;
			float ordinateLigne;

			PointF leftPoint;
			PointF rightPoint;

			//Ordonner les points, le point avec y en haut est le point de départ
			if(point1.Y > point2.Y)
			{
				// Despite the names, leftPoint is the endpoint with the smaller Y and rightPoint
				// the one with the larger Y.
				leftPoint = point2;
				rightPoint = point1;
			}
			else
			{
				leftPoint = point1;
				rightPoint = point2;
			}

			// The Y range is widened by 3 on each side so that points near a horizontal segment
			// still pass this test.
			if((y >=leftPoint.Y-3) && (y <=rightPoint.Y+3))
			{
				// Both branches use the same line equation and differ only in which endpoint
				// bounds the X range. Example: (0,0) to (10,10) with mouse (5,7): slope 1, line y
				// 5, and 7 lies within 2..8, so it is a hit.
				if(leftPoint.X > rightPoint.X)
				{
					if((x >=(rightPoint.X-3)) && (x <=(leftPoint.X+3)))
					{
						//Cas ou la ligne est séparé par le bas.
						slope = ((rightPoint.Y-leftPoint.Y)/(rightPoint.X-leftPoint.X));
						intercep = leftPoint.Y - (slope * leftPoint.X);

						ordinateLigne = (slope *x + intercep);
					
						if((y >= ordinateLigne - 3) && (y <= ordinateLigne+3))
						{
							toReturn = true;
						}
					}
				}
				else		// Autre cas ou la ligne est séparé par le haut.
				{
					if((x >=(leftPoint.X-3))&& (x <=(rightPoint.X+3)))
					{
						// A zero-length segment gives 0/0, a NaN slope, so every comparison below
						// fails and the segment is never hit.
						slope = ((rightPoint.Y-leftPoint.Y)/(rightPoint.X-leftPoint.X));
						intercep = leftPoint.Y - (slope * leftPoint.X);

						ordinateLigne = (slope *x + intercep);

						if((y >= ordinateLigne -3) && (y <= ordinateLigne+3)) 
						{
							toReturn = true;
						}
					}
				}
			}
			// The result is false whenever any of the three range checks fails.
			return toReturn;
		}
        #endregion
    }
}
