/*
 * Draws a cursor marking one value on an axis: a full-length line across the window at the
 * position that Axis.GetImgDataFromAxisData converts to pixels. It can add a half-transparent band
 * around the line and filled triangles at both ends. Orientation chooses a horizontal line at that
 * y or a vertical line at that x, vertical by default. Setting Position raises PositionChanged,
 * and Axis must be set before Draw. The triangle pen and band brush are locked both by their
 * colour properties and by Draw, so colour changes and drawing do not overlap.
 */
using System;
using System.Drawing;
namespace RaltaLia.Windows.Forms
{
    internal class LVGraphicCursor : LVGraphicDrawable
    {
        protected Boolean mTriangles = true;
        public enum CursorOrientation { Horizontal, Vertical }
        protected Color mTriangleColor;
        protected Pen mTrianglePen;

        /// <summary>
        /// Position is in axis units, not pixels; mCursorWidth is the band thickness in pixels,
        /// centred on the line.
        /// </summary>
        protected float mPosition;
        protected float mCursorWidth = 20;
        protected SolidBrush wideBrush;

        /// <summary>
        /// Raised on every Position set, even when the value does not change.
        /// </summary>
        public event EventHandler PositionChanged;

        protected CursorOrientation mOrientation;
        protected LVGraphicAxis mAxis;
        protected Boolean mWideCursor;

        public LVGraphicCursor()
        {

            mTrianglePen = new Pen(Color.Black, 1);
            mTriangleColor = Color.Black;
            mOrientation = CursorOrientation.Vertical;
            // Relies on mPen already existing from the base constructor, which C# runs first; the
            // band starts as the line colour at alpha 128.
            wideBrush = new SolidBrush(Color.FromArgb(128, mPen.Color));

        }
        /// <summary>
        /// The finalizer releases the triangle pen and the band brush.
        /// </summary>
        ~LVGraphicCursor()
        {
            mTrianglePen.Dispose();
            wideBrush.Dispose();
        }
        #region Properties
        public LVGraphicAxis Axis
        {
            get { return mAxis; }
            set { mAxis = value; }
        }
        public float Position
        {
            get { return mPosition; }
            set { mPosition = value; PositionChanged?.Invoke(this, new EventArgs()); }
        }

        public Color TriangleColor
        {
            get
            {
                lock (mTrianglePen)
                {
                    return mTrianglePen.Color;
                }
            }
            set
            {
                lock (mTrianglePen)
                {
                    mTrianglePen.Color = value;
                }
            }
        }

        public Color WideBandColor
        {
            get
            {
                lock (wideBrush)
                {
                    return wideBrush.Color;
                }
            }
            set
            {
                lock (wideBrush)
                {
                    // Any incoming alpha is replaced by 128, so the getter always returns a colour
                    // with alpha 128.
                    wideBrush.Color = Color.FromArgb(128, value);
                }
            }
        }

        public Boolean DrawTriangles
        {
            get { return mTriangles; }
            set { mTriangles = value; }
        }

        public CursorOrientation Orientation
        {
            get { return mOrientation; }
            set { mOrientation = value; }
        }

        public Boolean WideCursor
        {
            get { return mWideCursor; }
            set { mWideCursor = value; }
        }

        public float CursorWidth
        {
            get { return mCursorWidth;}
            set { mCursorWidth = value; }
        }


        #endregion

        public override void Draw(Graphics g)
        {

            if (mOrientation == CursorOrientation.Horizontal)
            {
                if (WideCursor)
                {
                    lock (wideBrush)
                    {
                        // The band is filled before the line so the line is drawn over it; for
                        // example, a position mapped to y 100 with width 20 fills y 90 to 110.
                        g.FillRectangle(wideBrush, 0, Axis.GetImgDataFromAxisData(mPosition) - mCursorWidth / 2, WindowSize.Width, mCursorWidth);
                    }
                    
                }
                
                lock(mPen)
                {
                    g.DrawLine(mPen, new Point(0, Axis.GetImgDataFromAxisData(mPosition)), new Point(WindowSize.Width, Axis.GetImgDataFromAxisData(mPosition)));
                }

                // Each triangle points inward from a window edge, with its tip 10 px inside and a
                // 12 px base on the edge, centred on the cursor line.
                if (mTriangles)
                {
                    lock (mTrianglePen)
                    {
                        g.FillPolygon(
                        mTrianglePen.Brush,
                        new Point[] { 
				        new Point (10,Axis.GetImgDataFromAxisData(mPosition)),
				        new Point (0,Axis.GetImgDataFromAxisData(mPosition) - 6),
				        new Point (0,Axis.GetImgDataFromAxisData(mPosition) + 6)
				                    }
                        );
                    }
                        
                    lock (mTrianglePen)
                    {
                        g.FillPolygon(
                      mTrianglePen.Brush,
                      new Point[] { 
				        new Point (WindowSize.Width-10,Axis.GetImgDataFromAxisData(mPosition)),
				        new Point (WindowSize.Width,Axis.GetImgDataFromAxisData(mPosition)-6),
				        new Point (WindowSize.Width,Axis.GetImgDataFromAxisData(mPosition)+6)
				                    }
                      );
                    }

                }
            }
            else if (mOrientation == CursorOrientation.Vertical)
            {
                if (WideCursor)
                {
                    lock (wideBrush)
                    {
                        g.FillRectangle(wideBrush, Axis.GetImgDataFromAxisData(mPosition) - mCursorWidth / 2, 0, mCursorWidth, WindowSize.Height);
                    }
                    
                }
                lock(mPen)
                {
                    g.DrawLine(mPen, new Point(Axis.GetImgDataFromAxisData(mPosition), 0), new Point(Axis.GetImgDataFromAxisData(mPosition), WindowSize.Height));
                }


                // The same triangles turned to sit on the top and bottom edges, with their tips
                // pointing toward the middle of the window.
                if (mTriangles)
                {
                    lock (mTrianglePen)
                    {
                        g.FillPolygon(
                     mTrianglePen.Brush,
                     new Point[] { 
				        new Point (Axis.GetImgDataFromAxisData(mPosition),10),
				        new Point (Axis.GetImgDataFromAxisData(mPosition)-6,0),
				        new Point (Axis.GetImgDataFromAxisData(mPosition)+6,0)
				                    }
                     );
                    }
                        

                    lock (mTrianglePen)
                    {
                        g.FillPolygon(
                      mTrianglePen.Brush,
                      new Point[] { 
				        new Point (Axis.GetImgDataFromAxisData(mPosition),WindowSize.Height-10),
				        new Point (Axis.GetImgDataFromAxisData(mPosition)-6,WindowSize.Height),
				        new Point (Axis.GetImgDataFromAxisData(mPosition)+6,WindowSize.Height)

				                    }
                      );
                    }
                }
            }
            
            // The base drawing runs after the cursor has been painted.
            base.Draw(g);
        }
    }
}
