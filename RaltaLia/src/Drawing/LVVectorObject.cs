/*
 * Base for the drawable vector shapes, holding the corner points, display info, an optional
 * attached object, id and name, visibility, fill, enabled state, layer, drawing order and the X/Y
 * modified flags. Subclasses supply drawing, the bounding box, hit testing and XML export. The
 * color setters and the IsEnabled setter forward to the shared display info and call UpdateColor,
 * so mLVDisplayInfo must be set before they are used.
 */
using System.Drawing;
using System.Xml;

namespace RaltaLia.Drawing
{
	internal abstract class LVVectorObject : IDrawable
	{
		public const float OFFSET_X = 0.05f;
		public const float OFFSET_Y = 0.05f;

		protected PointF[] mPoints;
		protected LVDisplayInfo mLVDisplayInfo;
		protected LVVectorObject mLVVectorObject; //An object that has been added for shadow, circuit, or other purposes
		protected PointF mShadowCoord;
		protected int mId;
		protected string mName;
		protected bool mIsVisible;
		protected bool mIsFilled;
		protected bool mIsEnabled;
		protected int mLayer;
		protected float mDrawingOrder;
        protected bool mXIsModified;
        protected bool mYIsModified;

		/// <summary>
		/// The points array is kept by reference, so later edits to the caller's array change this
		/// object's shape.
		/// </summary>
		public LVVectorObject(PointF[] paramPoints, LVDisplayInfo paramDisplayInfo)
		{
			mPoints = paramPoints;
			mLVDisplayInfo = paramDisplayInfo;
		}

		public LVVectorObject(PointF[] paramPoints)
		{
			mPoints = paramPoints;
		}

		public LVVectorObject(LVDisplayInfo paramDisplayInfo)
		{
			mLVDisplayInfo = paramDisplayInfo;
		}

		/// <summary>
		/// Leaves points and display info null; subclasses such as LVTestPoint assign them in their
		/// own constructors.
		/// </summary>
		public LVVectorObject()
		{
		}

		public abstract void Draw(IDrawingEngine paramDrawingEngine);
		public abstract RectangleF GetBoundingBox();
		public abstract bool IsPointOver(int x, int y, Rectangle rect, float zoomFactor, float currentX, float currentY, System.Drawing.Graphics g);
		public abstract XmlNode Export2Xml(System.Xml.XmlDocument aXmlDoc);


		public virtual LVDisplayInfo DisplayInfo
		{
			get
			{
				return mLVDisplayInfo;
			}
		}

		/// <summary>
		/// LVTestPoint treats a non-null value on its ellipse as the shadow flag when rebuilding or
		/// exporting.
		/// </summary>
		public LVVectorObject VectorObject
		{
			get
			{
				return mLVVectorObject;
			}
			set
			{
				mLVVectorObject = value;
			}
		}

		public PointF[] Points
		{
			get
			{
				return mPoints;
			}
			set
			{
				mPoints = value;
			}
		}

		public PointF ShadowCoord
		{
			get
			{
				return mShadowCoord;
			}
			set
			{
				mShadowCoord = value;
			}
		}

		public int Id
		{
			get
			{
				return mId;
			}
			set
			{
				mId = value;
			}
		}

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return mIsVisible;
			}
			set
			{
				mIsVisible = value;
			}
		}

		public bool IsFilled
		{
			get
			{
				return mIsFilled;
			}
			set
			{
				mIsFilled = value;
			}
		}

		/// <summary>
		/// Reads and writes the active pen color; each color setter then refreshes the display info
		/// with UpdateColor(true).
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return mLVDisplayInfo.ActivePenColor;
			}
			set
			{
				mLVDisplayInfo.ActivePenColor = value;
				mLVDisplayInfo.UpdateColor(true);
			}
		}

		public Color FillColor
		{
			get
			{
				return mLVDisplayInfo.ActiveBrushColor;
			}
			set
			{
				mLVDisplayInfo.ActiveBrushColor = value;
				mLVDisplayInfo.UpdateColor(true);
			}
		}

		public Color BorderColorDisabled
		{
			get
			{
				return mLVDisplayInfo.InactivePenColor;
			}
			set
			{
				mLVDisplayInfo.InactivePenColor = value;
				mLVDisplayInfo.UpdateColor(true);
			}
		}

		public Color FillColorDisabled
		{
			get
			{
				return mLVDisplayInfo.InactiveBrushColor;
			}
			set
			{
				mLVDisplayInfo.InactiveBrushColor = value;
				mLVDisplayInfo.UpdateColor(true);
			}
		}

		public int Layer
		{
			get
            { 
				return mLayer;
  		    }
		    set
            { 
				mLayer = value;
            }
		}
		public float DrawingOrder
		{
			get
            { 
				return mDrawingOrder;
			}
			set
            { 
				mDrawingOrder = value;
            }
		}

        /// <summary>
        /// When this is set, LVTestPoint.Export2Xml swaps the X values of its first two points
        /// (and, for YIsModified, the Y values).
        /// </summary>
        public bool XIsModified
        {
            get
            {
                return mXIsModified;
            }
            set
            {
                mXIsModified = value;
            }
        }

        public bool YIsModified
        {
            get
            {
                return mYIsModified;
            }
            set
            {
                mYIsModified = value;
            }
        }

        /// <summary>
        /// Setting it also passes the new state to UpdateColor, so the display colors follow the
        /// enabled state.
        /// </summary>
        public virtual bool IsEnabled
		{
			get
			{
				return mIsEnabled;
			}
			set
			{
				mIsEnabled = value;
				mLVDisplayInfo.UpdateColor(mIsEnabled);
			}
		}
	}
}
