using System;
using System.Drawing;
using System.Collections;


namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Base class for all drawable object
	/// </summary>
	internal abstract class LVGraphicDrawable
	{
		/// <summary>
		/// List of object that this one contains
		/// </summary>
		protected ArrayList mObjectsList;

		/// <summary>
		/// Color of background
		/// </summary>
		protected Color mBackgroundColor;

		/// <summary>
		/// Drawing size
		/// </summary>
		protected Size mWindowSize;

		/// <summary>
		/// Size of the window where the paint will occur
		/// </summary>
		protected Size mVisibleWindowSize;
		/// <summary>
		/// May be negative or beyond the visible size when zoomed, since the image can lie outside
		/// the visible region.
		/// </summary>
		protected Point mVisibleWindowLocation;	// Location of image relative to visible window (mainly used when zooming, we can be outside visible region)
		protected bool mDoDraw = true;	// True to draw, else no visible

		/// <summary>
		/// Color of item
		/// </summary>
		protected Pen mPen;

		/// <summary>
		/// Graphic associated to the parent
		/// </summary>
		protected Graphics parentGraphics;

		/// <summary>
		/// Major and minor id.
		/// </summary>
		protected int majorId = -1;
		protected int minorId = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVGraphicDrawable()
		{
			mPen = new Pen(Color.Black, 1);
			mBackgroundColor = Color.White;
			mObjectsList = new ArrayList();
		}

		/// <summary>
		/// The finalizer disposes the pen, so a drawable must not share its pen with another
		/// object.
		/// </summary>
		~LVGraphicDrawable()
		{
			mPen.Dispose();
		}

		/// <summary>
		/// Gets or sets the background color
		/// Visibility of background is maind by the drawing device
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				return mBackgroundColor;
			}
			set
			{
				mBackgroundColor = value;
			}
		}

		public bool DoDraw
		{
			get
			{
				return mDoDraw;
			}
			set
			{
				mDoDraw = value;
			}
		}

		/// <summary>
		/// Gets or sets the item color
		/// </summary>
		public Color ItemColor
		{
			get
			{
				lock(mPen)
				{
					return mPen.Color;
				}
			}
			set
			{
				lock(mPen)
				{
					mPen.Color = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the line width
		/// </summary>
		public float LineWidth
		{
			get
			{
				lock(mPen)
				{
					return mPen.Width;
				}
			}
			set
			{
				lock(mPen)
				{
					mPen.Width = value;
				}
			}
		}


		/// <summary>
		/// Gets ot sets the window size
		/// </summary>
		public virtual Size WindowSize
		{
			get
			{
				return mWindowSize;
			}
			set
			{
				// Setting a size or location on a parent pushes the same value down to every
				// child, recursively.
				mWindowSize = value;
				for(int i = 0; i < mObjectsList.Count; i++)
				{
					((LVGraphicDrawable)mObjectsList[i]).WindowSize = value;
				}
			}
		}

		/// <summary>
		/// Gets ot sets the visible window size
		/// </summary>
		public virtual Size VisibleWindowSize
		{
			get
			{
				return mVisibleWindowSize;
			}
			set
			{
				mVisibleWindowSize = value;
				for(int i = 0; i < mObjectsList.Count; i++)
				{
					((LVGraphicDrawable)mObjectsList[i]).VisibleWindowSize = value;
				}
			}
		}

		/// <summary>
		/// Gets ot sets the visible window location
		/// </summary>
		public virtual Point VisibleWindowLocation
		{
			get
			{
				return mVisibleWindowLocation;
			}
			set
			{
				mVisibleWindowLocation = value;
				for(int i = 0; i < mObjectsList.Count; i++)
				{
					((LVGraphicDrawable)mObjectsList[i]).VisibleWindowLocation = value;
				}
			}
		}

		/// <summary>
		/// Draws the object
		/// </summary>
		/// <param name="g">Graphics where it must be drawn</param>
		public virtual void Draw(Graphics g)
		{
			// Draw its child object
			for(int i = 0; i < mObjectsList.Count; i++)
			{
				// Draw only visible one
				if(((LVGraphicDrawable)mObjectsList[i]).DoDraw)
				{
					((LVGraphicDrawable)mObjectsList[i]).Draw(g);
				}
			}
		}

		/// <summary>
		/// Object lists that this object contains
		/// </summary>
		public ArrayList Objects
		{
			get
			{
				return mObjectsList;
			}
		}
		
		/// <summary>
		///  Gets or sets major Id (used to differentiate class).
		/// </summary>
		public int MajorId
		{
			get
			{
				return majorId;
			}
			set
			{
				majorId = value;
			}
		}
		
		/// <summary>
		///  Gets or sets minor Id (used to differentiate class).
		/// </summary>
		public int MinorId
		{
			get
			{
				return minorId;
			}
			set
			{
				minorId = value;
			}
		}

		/// <summary>
		///  Gets or sets the graphic associated to the parent.
		/// </summary>
		public Graphics ParentGraphics
		{
			get
			{
				return parentGraphics;
			}
			set
			{
				parentGraphics = value;
			}
		}
	}
}
