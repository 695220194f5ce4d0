using System;
using System.Xml;
using System.Drawing.Imaging;

namespace RaltaLia.Drawing
{
	#region Imports
	using System.Drawing;
	using System.Collections;
	using System.Globalization;
	using System.Drawing.Drawing2D;
	#endregion

	/// <summary>
	/// Image object drawn from a bitmap file or a supplied Bitmap; mPoints[0] is the top-left
	/// corner and mPoints[1] the bottom-right, with mWidth and mHeight kept equal to their
	/// difference.
	/// </summary>
	internal class LVBmpImage : LVVectorObject
	{
        protected Bitmap cachedBitmap;
        protected Image originalImage;


        private Bitmap mBmp = null;
		private string mPath=null;
		private float mWidth ;
		private float mHeight;

        public string Path
        {
            set
            {
                mPath = value;
                // Setting the path loads the file at once, so a missing or unreadable file throws
                // here rather than at draw time; clearing the cache makes the next Draw rebuild it
                // from the new bitmap.
                mBmp = new Bitmap(mPath);
                cachedBitmap = null;
            }
            get { return mPath; }
        }

        public float Width
        {
            set
            {
                mWidth = value;
                // Only the far corner moves; mPoints[0] stays put, so a width of 40 with
                // mPoints[0].X = 10 gives mPoints[1].X = 50.
                mPoints[1].X = mPoints[0].X + mWidth;
            }
            get { return mWidth; }
        }

        public float Height
        {
            set
            {
                mHeight = value;
                mPoints[1].Y = mPoints[0].Y + mHeight;
            }
            get { return mHeight; }
        }

        /// <summary>
		/// Draws a Bitmap object using the Bitmap's RectangleF infos
		/// </summary>
		/// <param name="paramDrawingEngine">Drawing engine to use</param>
		public override void Draw(IDrawingEngine paramDrawingEngine)
		{
			// A null bitmap is skipped silently, which happens when the XML node had an empty
			// Path.
			if (mIsVisible && mBmp != null)
			{
				Graphics g = paramDrawingEngine.GetGraphics();
                if (cachedBitmap == null)
                {
                    originalImage = mBmp;
                    // The bitmap is copied once into a 32bpp premultiplied-alpha surface and
                    // reused on later draws, so a scaled draw does not repeat the pixel format
                    // conversion of the source image.
                    cachedBitmap = new Bitmap(originalImage.Width, originalImage.Height, PixelFormat.Format32bppPArgb);
                    Graphics newG = Graphics.FromImage(cachedBitmap);
                    newG.DrawImage(mBmp, 0, 0, originalImage.Width, originalImage.Height);
                    newG.Dispose();
                }

				g.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.High;
                // The image is stretched to mWidth by mHeight in drawing units, not drawn at its
                // pixel size.
                g.DrawImage(cachedBitmap, new RectangleF(new PointF(mPoints[0].X, mPoints[0].Y), new SizeF(mWidth, mHeight)));
            }
		}


		/// <summary>
		/// Creates a Bitmap object using the specified bounding points
		/// </summary>
		/// <param name="paramPoints">Bounding points</param>
		/// <param name="paramPath">Image Path</param>
		public LVBmpImage(PointF[] paramPoints, string paramPath)
			: base (paramPoints)
		{
			// Width and height come from the two corners, so paramPoints must hold at least two
			// points with the second below and to the right of the first, or the size is negative.
			this.mWidth = paramPoints[1].X - paramPoints[0].X;
            this.mHeight = paramPoints[1].Y - paramPoints[0].Y;
			this.mIsVisible = true;
			this.mPath = paramPath;
			this.mBmp = new Bitmap(this.mPath);
		}

		/// <summary>
		/// Creates a Bitmap object using the specified RectangleF and image path 
		/// </summary>
		/// <param name="paramRectangleF">Bitmap bounding rectangle</param>
		/// <param name="paramPath">Image path</param>
		public LVBmpImage(RectangleF paramRectangleF, string paramPath)
		{
            this.mIsVisible = true;
			this.mPath = paramPath;
			this.mBmp = new Bitmap(this.mPath);
			this.mWidth = paramRectangleF.Width;
			this.mHeight = paramRectangleF.Height;
            // The rectangle is turned into the same two-corner form the other constructors expect.
            this.mPoints = new PointF[] { new PointF(paramRectangleF.X, paramRectangleF.Y), new PointF(paramRectangleF.X + paramRectangleF.Width, paramRectangleF.Y + paramRectangleF.Height) };
		}

		/// <summary>
		/// Creates a Bitmap object using the specified bounding points and Bitmap object
		/// </summary>
		/// <param name="paramPoints">Bounding points</param>
		/// <param name="paramBmp">Bitmap object to draw</param>
		public LVBmpImage(PointF[] paramPoints, Bitmap paramBmp)
			: base (paramPoints)
		{
			this.mWidth = paramPoints[1].X - paramPoints[0].X;
			this.mHeight = paramPoints[1].Y - paramPoints[0].Y;
			this.mIsVisible = true;
			// The bitmap is kept by reference, so the caller must not dispose it while this object
			// can still be drawn.
			this.mBmp = paramBmp;
		}

		/// <summary>
		/// Creates a Bitmap object using the specified RectangleF and Bitmap
		/// </summary>
		/// <param name="paramRectangleF">Bitmap bounding rectangle</param>
		/// <param name="paramBmp">Bitmap object to draw</param>
		public LVBmpImage(RectangleF paramRectangleF, Bitmap paramBmp)
		{
			this.mIsVisible = true;
			this.mBmp = paramBmp;
			this.mWidth = paramRectangleF.Width;
			this.mHeight = paramRectangleF.Height;
            this.mPoints = new PointF[] { new PointF(paramRectangleF.X, paramRectangleF.Y), new PointF(paramRectangleF.X + paramRectangleF.Width, paramRectangleF.Y + paramRectangleF.Height) };
		}

		/// <summary>
		/// Creates a LVBmpImage object using the specified Xml Node
		/// </summary>
		/// <param name="paramXmlNode"></param>
		public LVBmpImage(XmlNode paramXmlNode)
		{
			// Numbers in the XML always use a dot as decimal separator, whatever the culture of
			// the machine.
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			nfi.NumberDecimalSeparator = ".";

			this.mIsVisible = true;
			ArrayList pointInfo = new ArrayList();
			ArrayList pxInfo = new ArrayList();

			// The id is read only when it is the first attribute; otherwise mId and mName keep
			// their defaults and Export2Xml, which cuts the name at the underscore, cannot rebuild
			// the type name.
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
					// Y is negated because the XML uses an upward Y axis while the screen Y axis
					// points down; for example y = 2.5 becomes -2.5.
					pointInfo.Insert(0,new PointF(float.Parse(paramXmlNode.ChildNodes[i].Attributes["x"].Value,nfi),-float.Parse(paramXmlNode.ChildNodes[i].Attributes["y"].Value,nfi)));//to compensate for the change in Y axis
					// "n" gives the order of the corner; the points are inserted at the front, so
					// they come in reverse document order until sorted below.
					pxInfo.Insert(0, Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["n"].Value));
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Path")
				{
					this.mPath=paramXmlNode.ChildNodes[i].Attributes["value"].Value;
				}
				else if (paramXmlNode.ChildNodes[i].Name=="Layer")
				{
					this.Layer = Int32.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value);
				}
				else if (paramXmlNode.ChildNodes[i].Name=="DrawingOrder")
				{
					this.DrawingOrder= float.Parse(paramXmlNode.ChildNodes[i].Attributes["value"].Value, nfi);
				}
			}

			// This double loop leaves the points in ascending order of n, so the corner with the
			// smaller n becomes mPoints[0] however the Coordinate elements are ordered.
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
			// After negating Y the corners may be reversed; they are swapped so mPoints[0] is the
			// minimum, and the flags remember each swap so Export2Xml can restore the stored
			// order.
			if(this.mPoints[0].X > this.mPoints[1].X)
			{
				float temp = this.mPoints[0].X;
				this.mPoints[0].X = this.mPoints[1].X;
				this.mPoints[1].X = temp;
				this.XIsModified = true;
			}
			if(this.mPoints[0].Y > this.mPoints[1].Y)
			{
				float temp = this.mPoints[0].Y;
				this.mPoints[0].Y = this.mPoints[1].Y;
				this.mPoints[1].Y = temp;
				this.YIsModified = true;
			}

			//setting the width and height
			this.mWidth = this.mPoints[1].X-this.mPoints[0].X;
			this.mHeight = this.mPoints[1].Y-this.mPoints[0].Y;

			//setting the bitmap
			if (!string.IsNullOrEmpty(mPath))
			{
               this.mBmp = new Bitmap(mPath);
            }
		}

		/// <summary>
		/// returns the bounding rectangle for an image
		/// </summary>
		/// <returns></returns>
		public override RectangleF GetBoundingBox()
		{
			RectangleF boundingBox= new RectangleF(this.mPoints[0].X, this.mPoints[0].Y, this.mWidth, this.mHeight);
			return boundingBox;
		}

		/// <summary>
		/// Checks if the mouse position is within the image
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
			// The test compares screen pixels: each corner is shifted by the pan offset then
			// scaled, and x and y are made relative to the control rectangle; edges count as
			// inside.
			if((x-rect.Left)>=(Points[0].X+currentX)*zoomFactor&&(x-rect.Left)<=(Points[1].X+currentX)*zoomFactor&&(y-rect.Top)>=(Points[0].Y+currentY)*zoomFactor&&(y-rect.Top)<=(Points[1].Y+currentY)*zoomFactor)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exports the bitmap as an xml node
		/// </summary>
		/// <param name="aXmlDoc">XmlDocument for which creation the node will be added</param>
		/// <returns>An XmlNode element</returns>
		public override XmlNode Export2Xml(XmlDocument aXmlDoc)
		{
			PointF[] points = new PointF[this.mPoints.Length]; 

			for (int i =0; i<points.Length; i++)
			{
				// The points are copied so swapping corners for export does not change the drawn
				// geometry.
				points.SetValue(new PointF(((PointF)this.mPoints.GetValue(i)).X, ((PointF)this.mPoints.GetValue(i)).Y), i);
			}

            ////patch #2584, #2605 for order being changed - Modified in V 2.13.8.6---------
            if (this.XIsModified)
            {
                float temp = points[0].X;
                points[0].X = points[1].X;
                points[1].X = temp;
            }
            if (this.YIsModified)
            {
                float temp = points[0].Y;
                points[0].Y = points[1].Y;
                points[1].Y = temp; ;
            }
            ////-------------------------

			return LVVectorObjects2Xml.CreateImageObjectNode(aXmlDoc, Name.Substring(0, Name.IndexOf("_")), Id.ToString(), points,this.mPath,this.Layer.ToString(), this.DrawingOrder.ToString(CultureInfo.InvariantCulture));
		}
	}
}
