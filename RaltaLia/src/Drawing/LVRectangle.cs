using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace RaltaLia.Drawing {
    /// <summary>
    /// Classe LVRectangle
    /// Cette classe hérite de LVVectorObjet
    /// Elle permet de créer un rectangle.
    /// </summary>
    internal class LVRectangle : LVVectorObject {
        #region Variables membre de la classe

        /// <summary>
        /// Largeur du rectangle
        /// </summary>
        private float mWidth;

        /// <summary>
        /// Hauteur du rectangle
        /// </summary>
        private float mHeight;

        #endregion Variables membre de la classe

        #region Propriétés de la classe

        /// <summary>
        /// Largeur du rectangle
        /// </summary>
        public float Width {
            get { return mWidth; }
            set {
                mWidth = value;
                mPoints[1].X = mPoints[0].X + mWidth;
                // A size change is copied to the shadow so it keeps the same size. The shadow's
                // position is not moved here.
                if (VectorObject != null) {
                    ((LVRectangle)VectorObject).Width = mWidth;
                }
            }
        }

        /// <summary>
        /// Hauteur du rectangle
        /// </summary>
        public float Height {
            get { return mHeight; }
            set {
                mHeight = value;
                mPoints[1].Y = mPoints[0].Y + mHeight;
                // Same as Width: the shadow's height follows this one.
                if (VectorObject != null) {
                    ((LVRectangle)VectorObject).Height = mHeight;
                }
            }
        }

        #endregion Propriétés de la classe

        #region Méthodes de la classe

        /// <summary>
        /// Fonction servant à dessiner le rectangle sur le Graphics
        /// </summary>
        /// <param name="paramDrawingEngine">IDrawingEngine - Sert à obtenir le Graphics sur lequel on dessine</param>
        public override void Draw(IDrawingEngine paramDrawingEngine) {
            // Drawing order matters: the shadow's outline and fill go first, then this rectangle's
            // fill, then its outline, so the outline always stays on top of the fill.
            if (mIsVisible) {
                Graphics g = paramDrawingEngine.GetGraphics();
                if (mLVVectorObject != null && mLVDisplayInfo.Pen != null) {
                    // Pens and brushes are locked while drawing because they may be shared with
                    // other threads that draw or edit the same display info.
                    lock (mLVVectorObject.DisplayInfo.Pen) {
                        g.DrawRectangle(mLVVectorObject.DisplayInfo.Pen, mLVVectorObject.Points[0].X, mLVVectorObject.Points[0].Y, (((LVRectangle)mLVVectorObject).mWidth), (((LVRectangle)mLVVectorObject).mHeight));
                    }
                }

                // The shadow is filled only when this rectangle is filled, whatever the shadow's
                // own filled flag says.
                if (mIsFilled) {
                    if (mLVVectorObject != null)
                        lock (mLVVectorObject.DisplayInfo.Brush) {
                            g.FillRectangle(mLVVectorObject.DisplayInfo.Brush, mLVVectorObject.Points[0].X, mLVVectorObject.Points[0].Y, (((LVRectangle)mLVVectorObject).mWidth), (((LVRectangle)mLVVectorObject).mHeight));
                        }

                    lock (mLVDisplayInfo.Brush) {
                        g.FillRectangle(mLVDisplayInfo.Brush, mPoints[0].X, mPoints[0].Y, (mWidth), (mHeight));
                    }
                }
                if (mLVDisplayInfo.Pen != null) {
                    lock (mLVDisplayInfo.Pen) {
                        g.DrawRectangle(mLVDisplayInfo.Pen, mPoints[0].X, mPoints[0].Y, (mWidth), (mHeight));
                    }
                }
            }
        }

        #endregion Méthodes de la classe

        #region Constructeurs de la classe

        /// <summary>
        /// Constructeur pour un rectangle sans ombre
        /// </summary>
        /// <param name="paramStartPointF">PointF - Le point de départ du rectangle [0]</param>
        /// <param name="paramEndPointF">PointF - Le point d'arrivée (fin) du rectangle [0]</param>
        /// <param name="paramDisplayInfo">LVDisplayInfo - Les informations d'affichage de l'objet vectoriel</param>
        /// <param name="paramIsFilled">Bool - Detemine si l'objet est rempli ou non [false]</param>
        public LVRectangle(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled)
            : base(paramDisplayInfo) {
            mIsVisible = true;
            mIsEnabled = true;
            mIsFilled = paramIsFilled;
            // Width and height are taken straight from end minus start with no reordering, so an
            // end point to the left of or above the start gives a negative size.
            mWidth = paramEndPointF.X - paramStartPointF.X;
            mHeight = paramEndPointF.Y - paramStartPointF.Y;
            mPoints = new PointF[] { paramStartPointF, paramEndPointF };
        }

        /// <summary>
        /// Constructeur pour un rectangle avec ombre
        /// </summary>
        /// <param name="paramStartPointF">PointF - Le point de départ du rectangle [0]</param>
        /// <param name="paramEndPointF">PointF - Le point d'arrivée (fin) du rectangle [0]</param>
        /// <param name="paramDisplayInfo">LVDisplayInfo - Les informations d'affichage de l'objet vectoriel</param>
        /// <param name="paramIsFilled">Bool - Detemine si l'objet est rempli ou non [false]</param>
        /// <param name="paramIsShadowed">Bool - Detemine si l'objet possède une ombre ou non [false]</param>
        public LVRectangle(PointF paramStartPointF, PointF paramEndPointF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled, bool paramIsShadowed)
            : base(paramDisplayInfo) {
            mIsVisible = true;
            mIsEnabled = true;
            mIsFilled = paramIsFilled;
            mWidth = paramEndPointF.X - paramStartPointF.X;
            mHeight = paramEndPointF.Y - paramStartPointF.Y;
            // The shadow is a filled copy offset by 0.05 on both axes. It uses a clone of the
            // display info recolored to the default shadow color, so later color changes on this
            // object do not reach it.
            if (paramIsShadowed) {
                mShadowCoord = new PointF(0.05f, 0.05f);
                RectangleF tmpShadowRectangleF = new RectangleF(paramStartPointF.X, paramStartPointF.Y, mWidth, mHeight);
                tmpShadowRectangleF.Offset(mShadowCoord.X, mShadowCoord.Y);
                LVDisplayInfo tmpDisplayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
                tmpDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                tmpDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                mLVVectorObject = new LVRectangle(tmpShadowRectangleF, tmpDisplayInfo, true);
            }
            mPoints = new PointF[] { paramStartPointF, paramEndPointF };
        }

        /// <summary>
        /// Constructeur pour un rectangle sans ombre
        /// </summary>
        /// <param name="paramRectangleF">RectangleF - Sert à déterminer les coordonnées de départ et d'arrivée du rectangle [0]</param>
        /// <param name="paramDisplayInfo">LVDisplayInfo - Les informations d'affichage de l'objet vectoriel</param>
        /// <param name="paramIsFilled">Bool - Detemine si l'objet est rempli ou non [false]</param>
        public LVRectangle(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled)
            : base(paramDisplayInfo) {
            mIsVisible = true;
            mIsEnabled = true;
            mIsFilled = paramIsFilled;
            mWidth = paramRectangleF.Width;
            mHeight = paramRectangleF.Height;
            // The second point is rebuilt from location plus size, so both points stay consistent
            // with mWidth and mHeight.
            mPoints = new PointF[] { new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
                                                 new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};

        }

        /// <summary>
        /// Constructeur pour un rectangle avec ombre
        /// </summary>
        /// <param name="paramRectangleF">RectangleF - Sert à déterminer les coordonnées de départ et d'arrivée du rectangle [0]</param>
        /// <param name="paramDisplayInfo">LVDisplayInfo - Les informations d'affichage de l'objet vectoriel</param>
        /// <param name="paramIsFilled">Bool - Detemine si l'objet est rempli ou non [false]</param>
        /// <param name="paramIsShadowed">Bool - Detemine si l'objet possède une ombre ou non [false]</param>
        public LVRectangle(RectangleF paramRectangleF, LVDisplayInfo paramDisplayInfo, bool paramIsFilled, bool paramIsShadowed)
            : base(paramDisplayInfo) {
            mIsVisible = true;
            mIsEnabled = true;
            mIsFilled = paramIsFilled;
            mWidth = paramRectangleF.Width;
            mHeight = paramRectangleF.Height;
            if (paramIsShadowed) {
                mShadowCoord = new PointF(0.05f, 0.05f);
                RectangleF tmpShadowRectangleF = new RectangleF(paramRectangleF.X, paramRectangleF.Y, mWidth, mHeight);
                tmpShadowRectangleF.Offset(mShadowCoord.X, mShadowCoord.Y);
                LVDisplayInfo tmpDisplayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
                tmpDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                tmpDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                mLVVectorObject = new LVRectangle(tmpShadowRectangleF, tmpDisplayInfo, true);
            }
            mPoints = new PointF[] { new PointF(paramRectangleF.Location.X, paramRectangleF.Location.Y),
                                                 new PointF(paramRectangleF.Location.X + mWidth, paramRectangleF.Location.Y + mHeight)};

        }

        /// <summary>
        /// Constructeur qui sert à charger un objet de type LVRectangle
        /// contenu dans un document XML
        /// </summary>
        /// <param name="paramXmlNode">XmlNode - Le noeud d'un document XML sur lequel on récupère les infos</param>
        public LVRectangle(XmlNode paramXmlNode) {
            // A fixed culture with "." as the decimal separator makes float parsing independent of
            // the machine's regional settings, so "0.5" never reads as 5.
            CultureInfo providerLV = new CultureInfo("en-US", false);
            providerLV.NumberFormat.NumberDecimalSeparator = ".";
            mIsVisible = true;
            ArrayList tmpPoints = new ArrayList();
            ArrayList tmpIndexes = new ArrayList();
            string tmpLineStyle = "";
            string tmpPenColor = "";
            float tmpPenWidth = 0;
            string tmpBrushColor = "";
            string tmpFillType = "";
            string tmpObjectStyle = "";
            bool tmpShadowed = false;

            // The id and the "element_id" name are read only when "id" is the first attribute.
            // Export2Xml cuts the name at its first "_" to get the element name back.
            if (paramXmlNode.Attributes[0].Name.Equals("id")) {
                mId = Convert.ToInt32(paramXmlNode.Attributes["id"].Value);
                mName = paramXmlNode.Name + "_" + paramXmlNode.Attributes["id"].Value;
            }
            for (int i = 0; i < paramXmlNode.ChildNodes.Count; i++) {
                if (paramXmlNode.ChildNodes[i].Name.Equals("Coordinate")) {
                    // Coordinates are inserted at the front, so the list ends up in reverse
                    // document order; the "n" attribute is kept in step with it so the sort below
                    // can restore the intended order. Y is negated on read, so a stored y of 2.5
                    // becomes -2.5 in canvas space.
                    tmpPoints.Insert(0, new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value, providerLV), -float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value, providerLV)));
                    tmpIndexes.Insert(0, int.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("LineStyle")) {
                    tmpLineStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("ObjectStyle")) {
                    tmpObjectStyle = paramXmlNode.ChildNodes[i].Attributes["value"].Value;
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("Pen")) {
                    tmpPenColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
                    tmpPenWidth = float.Parse(paramXmlNode.ChildNodes[i].Attributes["width"].Value, providerLV);
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("Brush")) {
                    tmpBrushColor = paramXmlNode.ChildNodes[i].Attributes["color"].Value;
                    tmpFillType = paramXmlNode.ChildNodes[i].Attributes["brushType"].Value;
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("IsShadowed")) {
                    // Only the exact uppercase text "TRUE" turns the shadow on; any other value
                    // leaves it off.
                    if (paramXmlNode.ChildNodes[i].Attributes["value"].Value == "TRUE")
                        tmpShadowed = true;
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("Layer")) {
                    Layer = int.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
                } else if (paramXmlNode.ChildNodes[i].Name.Equals("DrawingOrder")) {
                    DrawingOrder = float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, providerLV);
                }
            }
            // Sorting Coords in ascending order
            for (int j = 0; j < tmpPoints.Count; j++) {
                for (int k = 0; k < tmpPoints.Count; k++) {
                    if ((int)tmpIndexes[j] < (int)tmpIndexes[k]) {
                        PointF tmpPointF = (PointF)tmpPoints[j];
                        tmpPoints[j] = tmpPoints[k];
                        tmpPoints[k] = tmpPointF;
                        int tmpInt = (int)tmpIndexes[j];
                        tmpIndexes[j] = tmpIndexes[k];
                        tmpIndexes[k] = tmpInt;
                    }
                }
            }

            mPoints = new PointF[tmpPoints.Count];
            for (int j = 0; j < tmpPoints.Count; j++) {
                mPoints.SetValue((PointF)tmpPoints[j], j);
            }

            // fix the reverted X coord
            if (mPoints[0].X > mPoints[1].X) {
                float revX = mPoints[0].X;
                mPoints[0].X = mPoints[1].X;
                mPoints[1].X = revX;
                XIsModified = true;
            }

            // fix y coord revert as well
            if (mPoints[0].Y > mPoints[1].Y) {
                float revY = mPoints[0].Y;
                mPoints[0].Y = mPoints[1].Y;
                mPoints[1].Y = revY;
                YIsModified = true;
            }

            // Both values are non-negative here because of the swaps above. For example, points
            // (1, -3) and (4, -1) give a width of 3 and a height of 2.
            mWidth = ((PointF)mPoints.GetValue(1)).X - ((PointF)mPoints.GetValue(0)).X;
            mHeight = ((PointF)mPoints.GetValue(1)).Y - ((PointF)mPoints.GetValue(0)).Y;
            ColorConverter colorConversion = new ColorConverter();
            Color tmpPenColorFromCode;
            Color tmpBrushColorFromCode;

            // A color string made only of hex digits is read as a packed ARGB integer. The alpha
            // comes from the highest byte, so a six-digit value yields alpha 0. Any other string
            // goes through ColorConverter, which throws if it does not recognize the text.
            if (int.TryParse(tmpPenColor, System.Globalization.NumberStyles.AllowHexSpecifier, provider: null, out int resultPen)) {
                tmpPenColorFromCode = Color.FromArgb(Convert.ToInt32(tmpPenColor, 16));
            } else {
                tmpPenColorFromCode = (Color)colorConversion.ConvertFromString(tmpPenColor);
            }

            if (int.TryParse(tmpBrushColor, System.Globalization.NumberStyles.AllowHexSpecifier, provider: null, out int resultBrush)) {
                tmpBrushColorFromCode = Color.FromArgb(Convert.ToInt32(tmpBrushColor, 16));
            } else {
                tmpBrushColorFromCode = (Color)colorConversion.ConvertFromString(tmpBrushColor);
            }

            // If ObjectStyle is neither FULL nor EMPTY, mLVDisplayInfo is left unset here, and the
            // DOTTED step below then relies on whatever the base class holds.
            if (tmpObjectStyle == "FULL") {
                mIsFilled = true;
                if (tmpLineStyle == "NONE") {
                    // si on veut pas de bordure
                    mLVDisplayInfo = new LVDisplayInfo(tmpBrushColorFromCode, LVDisplayInfo.ColorMode.Fill);
                    // on ajoute une bordure de la même couleur que le fill
                    this.BorderColor = tmpPenColorFromCode;
                } else {
                    mLVDisplayInfo = new LVDisplayInfo(tmpPenColorFromCode, tmpBrushColorFromCode);
                    mLVDisplayInfo.PenWidth = tmpPenWidth;
                }
            } else if (tmpObjectStyle == "EMPTY") {
                mIsFilled = false;
                if (tmpLineStyle == "NONE") {
                    // si on veut pas de bordure
                    mLVDisplayInfo = new LVDisplayInfo(Color.Transparent, Color.Transparent);
                    mIsVisible = false;
                } else {
                    // s'il y a une bordure, on prend la couleur et l'epaisseur provenant du XML
                    mLVDisplayInfo = new LVDisplayInfo(tmpPenColorFromCode, LVDisplayInfo.ColorMode.Outline);
                    mLVDisplayInfo.PenWidth = tmpPenWidth;
                }
                this.FillColor = tmpBrushColorFromCode;
            }
            // A dotted line always ends up dashed at width 0.01, replacing any pen width read from
            // the XML. This step runs after the style branches so it applies to both FULL and
            // EMPTY.
            if (tmpLineStyle == "DOTTED") {
                mLVDisplayInfo.PenDashStyle = DashStyle.Dash;
                mLVDisplayInfo.PenWidth = 0.01f;
            }

            mIsEnabled = true;

            // An invisible rectangle (EMPTY with no line) never gets a shadow. The shadow is the
            // same rectangle shifted by 0.05 on both axes, filled or not like its owner, and drawn
            // in the default shadow color.
            if (tmpShadowed && mIsVisible) {
                PointF[] tmpShadowPoints = new PointF[] { mPoints[0], mPoints[1] };
                for (int j = 0; j < tmpShadowPoints.Length; j++) {
                    tmpShadowPoints[j].X += 0.05f;
                    tmpShadowPoints[j].Y += 0.05f;
                }

                LVDisplayInfo tmpDisplayInfo = (LVDisplayInfo)mLVDisplayInfo.Clone();
                tmpDisplayInfo.PenColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                tmpDisplayInfo.BrushColor = LVDisplayInfo.DEFAULTSHADOWCOLOR;
                mLVVectorObject = new LVRectangle(tmpShadowPoints[0], tmpShadowPoints[1], tmpDisplayInfo, mIsFilled);
            }
        }
        #endregion Constructeurs de la classe

        #region Methodes publiques

        /// <summary>
        /// Retourne un objet RectangleF, étant la région occupée par l'objet vectoriel
        /// </summary>
        /// <returns>RectangleF - Les régions occupées par l'objet</returns>
        public override RectangleF GetBoundingBox() {
            // The box starts at Points[0] and is only correct when width and height are
            // non-negative, as they are after loading from XML.
            return new RectangleF(mPoints[0].X, mPoints[0].Y, mWidth, mHeight);
        }

        /// <summary>
        /// Vérifie si une coordonnée dans le système de coordonnées du PictureBox est sur un rectangle.
        /// Permet de déterminer si l'on est positionné sur l'objet lors du déplacement d'un objet
        /// </summary>
        /// <param name="x">int - La coordonee en X dans le systeme de coordonnees du PictureBox</param>
        /// <param name="y">int - La coordonee en Y dans le systeme de coordonnees du PictureBox</param>
        /// <param name="rect">Rectangle - Sert à déterminer les décalages x et y possible dans le PictureBox</param>
        /// <param name="zoomFactor">float - Sert à déterminer le niveau de zoom entre le PictureBox et le PictureMap</param>
        /// <param name="currentX">float - Sert à déterminer le pan entre le PictureBox et le PictureMap sur l'axe des x</param>
        /// <param name="currentY">float - Sert à déterminer le pan entre le PictureBox et le PictureMap sur l'axe des y</param>
        /// <param name="g">Graphics - Permet de récupérer la bonne instance du Graphics</param>
        /// <returns>boolean - Retourne vrai si l'on est sur l'objet</returns>
        public override Boolean IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, Graphics g) {
            // Converts the canvas corners to control pixels through pan then zoom, and tests with
            // inclusive edges. It assumes Points[0] is the top-left corner. For example, with zoom
            // 2, pan 0, rect.Left 10 and X from 1 to 4, a mouse x from 12 to 18 is inside.
            if (((x - rect.Left) >= (Points[0].X + currentX) * zoomFactor) &&
                ((x - rect.Left) <= (Points[1].X + currentX) * zoomFactor) &&
                ((y - rect.Top) >= (Points[0].Y + currentY) * zoomFactor) && ((y - rect.Top) <= (Points[1].Y + currentY) * zoomFactor)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exporte les caractéristique d'un objet en un XmlNode
        /// </summary>
        /// <param name="aXmlDoc">XmlDocument - Permet de manipuler le contenu de son objet pour
        /// le transcrire dans un XML
        /// </param>
        /// <returns>XmlNode - Retourne l'objet modifier en XML qui sera ajouter au document principal</returns>
        public override XmlNode Export2Xml(XmlDocument aXmlDoc) {
            string tmpLineStyle = "";
            // A missing pen is saved as NONE, and any non-solid dash style is saved as DOTTED.
            if (this.DisplayInfo.Pen is null) {
                tmpLineStyle = "NONE";
            } else {
                if (this.DisplayInfo.PenDashStyle == DashStyle.Solid) {
                    tmpLineStyle = "SOLID";
                } else {
                    tmpLineStyle = "DOTTED";
                }
            }
            bool tmpIsShadowed = false;
            // The shadow flag is saved from whether a shadow object exists, not from any separate
            // setting.
            if (this.VectorObject != null)
                tmpIsShadowed = true;
            string tmpBrushType = "EMPTY";
            if (this.IsFilled)
                tmpBrushType = "FULL";
            float tmpPenWidth = 0f;
            if (this.DisplayInfo.Pen != null)
                tmpPenWidth = this.DisplayInfo.PenWidth;
            else
                tmpPenWidth = 0f;

            PointF[] tmpPointFArray = new PointF[mPoints.Length];
            for (int i = 0; i < tmpPointFArray.Length; i++) {
                tmpPointFArray.SetValue(new PointF(((PointF)mPoints.GetValue(i)).X, ((PointF)mPoints.GetValue(i)).Y), i);
            }
            // Reverses the swaps made on load on a copy of the points, so a saved file keeps the
            // corner order it was read with while mPoints stays normalized.
            if (XIsModified) {
                float tmpPoint0X = tmpPointFArray[0].X;
                tmpPointFArray[0].X = tmpPointFArray[1].X;
                tmpPointFArray[1].X = tmpPoint0X;
            }
            if (YIsModified) {
                float tmpPoint0Y = tmpPointFArray[0].Y;
                tmpPointFArray[0].Y = tmpPointFArray[1].Y;
                tmpPointFArray[1].Y = tmpPoint0Y;
            }
            // Colors are written by their uppercase name, and the drawing order uses the invariant
            // culture so that it reads back with the "." separator.
            return LVVectorObjects2Xml.CreateVariousObjectNode(aXmlDoc, this.Name.Substring(0, this.Name.IndexOf("_")), this.Id.ToString(), tmpPointFArray, tmpLineStyle, tmpPenWidth, tmpBrushType, this.BorderColor.Name.ToString().ToUpper(), this.FillColor.Name.ToString().ToUpper(), "SOLID", tmpIsShadowed, this.Layer.ToString(), this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
        }
        #endregion Methodes publiques
    }
}
