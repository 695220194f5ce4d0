/*
 * Turns a drawing panel into an interactive viewer. The user can pan, zoom with the wheel, keys, a
 * held button or a dragged rectangle, rotate, scroll with the arrow keys and step back through
 * saved views. Probe images can be dragged from a toolbar onto test points in the drawing.
 * Painting renders the layers into an off-screen bitmap through a world matrix built from the
 * recorded rotations, the offset (mCurrentX, mCurrentY) and the zoom, then draws the probes on top
 * in screen pixels. The mouse handlers share the gesture flags mMove, mButtonZoom, mRotate and
 * mWinZoom: OnMouseDown sets one, OnMouseMove applies it and OnMouseUp clears it, and most other
 * navigation is refused while any flag is set. Probe state changes and clicks on named interactive
 * objects are reported to the host through events.
 */
#region namespace

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;



using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

#endregion

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// The class is not declared partial, so the fields and helpers used here but not declared here
    /// (mImage, mGraphicContext, mLVGraphicLayerColl, mZoomFactor, the zoom limits, mIa, GetObject,
    /// GetObjectOrder, GetGraphics, FitToWindow) come from LVAdvancedDisplayPanel or its ancestors.
    /// </summary>
    internal class LVInteractiveDisplayPanel : LVAdvancedDisplayPanel
    {
        #region Declaration


        #region LVPreviousView

        /// <summary>
        /// One saved view: the zoom factor and the two offsets. SaveThisView pushes these and
        /// PreviousView restores them; rotation is not part of a saved view.
        /// </summary>
        protected class LVPreviousView
        {
            protected float mX;
            protected float mY;
            /// <summary>
            /// Defaults to 1 so that a view built with the parameterless constructor means no
            /// scaling rather than a zero zoom.
            /// </summary>
            protected float mZoomFactor = 1.0F;

            public LVPreviousView()
            {

            }

            public LVPreviousView(float zoomFactor, float x, float y)
            {
                mZoomFactor = zoomFactor;
                mX = x;
                mY = y;
            }

            #region Properties

            public float ZoomFactor
            {
                get
                {
                    return mZoomFactor;
                }
                set
                {
                    mZoomFactor = value;
                }
            }

            public float X
            {
                get
                {
                    return mX;
                }
                set
                {
                    mX = value;
                }
            }

            public float Y
            {
                get
                {
                    return mY;
                }
                set
                {
                    mY = value;
                }
            }

            #endregion
        }

        #endregion

        #region MouseMode

        /// <summary>
        /// The Mode setter sets a cursor only for Pan, Zoom, ZoomWindow, Interaction, OverProbe and
        /// Select; entering Rotate or Probe leaves the current cursor as it is.
        /// </summary>
        public enum MouseMode { Pan, Zoom, ZoomWindow, Rotate, Probe, Interaction, OverProbe, Select };

        #endregion

        #region ProbeState

        /// <summary>
        /// Probe lifecycle as driven by this class: DragProbe sets Dragging; StickProbe sets
        /// Sticked near a compatible test point; DockProbe on mouse up sets Docked. A left press on
        /// a docked probe gives DockedDragOrSelected, which becomes Selected on release or
        /// DockedDragging on the next move. Escape, Delete and the release methods return a probe
        /// to NotInUse.
        /// </summary>
        public enum ProbeState { NotInUse, Dragging, Sticked, Docked, DockedDragging, Selected, DockedDragOrSelected };

        #endregion

        #region ProbeEnd

        /// <summary>
        /// Which point of the probe bitmap is its tip, the point placed on a test point's dock
        /// position.
        /// </summary>
        public enum ProbeEnd { TopLeft, TopRight, BottomLeft, BottomRight, Center };

        #endregion

        #region ProbeGrab

        /// <summary>
        /// Which point of the probe bitmap sits under the mouse pointer while the probe is being
        /// dragged.
        /// </summary>
        public enum ProbeGrab { TopLeft, TopRight, BottomLeft, BottomRight, Center };

        #endregion

        #region LVProbe

        /// <summary>
        /// One probe slot. Its index in mProbes is the probe number passed in every
        /// LVProbeEventArgs, so slots must keep their order while probes are in use.
        /// </summary>
        public class LVProbe
        {
            #region Declaration

            protected LVProbeImage mImage;
            protected ProbeState mState;
            /// <summary>
            /// Test point the probe is stuck or docked to. Null until StickProbe first assigns it,
            /// and kept after undocking.
            /// </summary>
            protected LVTestPoint mTP;

            #endregion

            #region Constructor

            /// <summary>
            /// A new probe starts unused with no test point, so it is neither drawn nor hit-tested
            /// until DragProbe is called.
            /// </summary>
            public LVProbe(LVProbeImage image)
            {
                mImage = image;
                mState = ProbeState.NotInUse;
            }

            #endregion

            #region Properties

            public LVProbeImage ProbeImage
            {
                get
                {
                    return mImage;
                }
                set
                {
                    mImage = value;
                }
            }

            public ProbeState State
            {
                get
                {
                    return mState;
                }
                set
                {
                    mState = value;
                }
            }

            public LVTestPoint TP
            {
                get
                {
                    return mTP;
                }
                set
                {
                    mTP = value;
                }
            }

            #endregion
        }

        #endregion

        #region LVProbeImage

        /// <summary>
        /// Holds the normal and selected bitmaps of a probe and its two anchors. Its methods
        /// convert between the bitmap's top-left corner, its tip and its grab point, using the
        /// normal image's width and height.
        /// </summary>
        public class LVProbeImage
        {
            #region Declaration

            protected Bitmap mImage;
            protected Bitmap mSelectedImage;
            protected ProbeEnd mExtremity;
            protected ProbeGrab mGrab;
            /// <summary>
            /// Treated as a bit mask: StickProbe accepts a test point only if every bit of this
            /// value is set in the test point's Instruments. The value is also reported in docking
            /// events.
            /// </summary>
            protected LVInstruments mInstrument;

            #endregion

            #region Constructor

            public LVProbeImage(Bitmap image, Bitmap selectedImagemage, ProbeEnd extremity, ProbeGrab grab, LVInstruments instrument)
            {
                mExtremity = extremity;
                mImage = image;
                mSelectedImage = selectedImagemage;
                mGrab = grab;
                mInstrument = instrument;
            }

            #endregion

            #region Properties

            public Bitmap Image
            {
                get
                {
                    return mImage;
                }
                set
                {
                    mImage = value;
                }
            }

            public Bitmap SelectedImage
            {
                get
                {
                    return mSelectedImage;
                }
                set
                {
                    mSelectedImage = value;
                }
            }

            public ProbeEnd Extremity
            {
                get
                {
                    return mExtremity;
                }
                set
                {
                    mExtremity = value;
                }
            }

            public ProbeGrab Grab
            {
                get
                {
                    return mGrab;
                }
                set
                {
                    mGrab = value;
                }
            }

            public LVInstruments Instrument
            {
                get
                {
                    return mInstrument;
                }
                set
                {
                    mInstrument = value;
                }
            }

            #endregion

            /// <summary>
            /// The point is relative to the image's top-left corner. It counts as a hit only inside
            /// the bitmap and on a fully opaque pixel, so transparent or translucent margins around
            /// the probe shape let clicks pass through.
            /// </summary>
            public bool IsPointOnProbe(Point point)
            {
                if (point.X < 0 ||
                    point.X >= mImage.Width ||
                    point.Y < 0 ||
                    point.Y >= mImage.Height)
                {
                    return false;
                }

                // Alpha must be exactly 255; antialiased edge pixels with lower alpha are not
                // hits.
                if (mImage.GetPixel(point.X, point.Y).A != 255)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Converts the screen point where the tip must sit into the top-left corner at which
            /// to draw the image. Example: with a 32 by 32 image, BottomRight and a tip at (100,
            /// 100), the image is drawn from (68, 68).
            /// </summary>
            public Point ExtremityFromPoint(Point origine)
            {
                Point p;

                switch (Extremity)
                {
                    case ProbeEnd.BottomLeft:
                        p = new Point(origine.X, origine.Y - Image.Height);
                        break;
                    case ProbeEnd.BottomRight:
                        p = new Point(origine.X - Image.Width, origine.Y - Image.Height);
                        break;
                    case ProbeEnd.Center:
                        // Integer halves: an image 33 pixels wide is offset by 16, not 16.5.
                        p = new Point(origine.X - Image.Width / 2, origine.Y - Image.Height / 2);
                        break;
                    case ProbeEnd.TopLeft:
                        p = origine;
                        break;
                    case ProbeEnd.TopRight:
                        p = new Point(origine.X - Image.Width, origine.Y);
                        break;
                    default:
                        p = origine;
                        break;
                }

                return p;
            }

            /// <summary>
            /// Same conversion as ExtremityFromPoint, but for the grab anchor: from the pointer
            /// position to the drawing corner. Example: Center grab, 32 by 32 image, pointer at
            /// (50, 50) gives (34, 34). DrawProbes uses it to draw the probe that is being dragged.
            /// </summary>
            public Point GrabFromPoint(Point origine)
            {
                Point p;

                switch (Grab)
                {
                    case ProbeGrab.BottomLeft:
                        p = new Point(origine.X, origine.Y - Image.Height);
                        break;
                    case ProbeGrab.BottomRight:
                        p = new Point(origine.X - Image.Width, origine.Y - Image.Height);
                        break;
                    case ProbeGrab.Center:
                        p = new Point(origine.X - Image.Width / 2, origine.Y - Image.Height / 2);
                        break;
                    case ProbeGrab.TopLeft:
                        p = origine;
                        break;
                    case ProbeGrab.TopRight:
                        p = new Point(origine.X - Image.Width, origine.Y);
                        break;
                    default:
                        p = origine;
                        break;
                }

                return p;
            }

            /// <summary>
            /// Finds where the tip lies while the pointer holds the grab point. The first switch
            /// goes from grab to top-left corner as GrabFromPoint does; the second adds the tip's
            /// offset from that corner. Example: 32 by 32 image, Center grab, BottomLeft tip,
            /// pointer (50, 50): corner (34, 34), tip (34, 66). OnMouseMove searches for test
            /// points near this tip, not near the pointer.
            /// </summary>
            public Point ExtremityFromGrab(Point grab)
            {
                Point extremity;

                switch (Grab)
                {
                    case ProbeGrab.BottomLeft:
                        extremity = new Point(grab.X, grab.Y - Image.Height);
                        break;
                    case ProbeGrab.BottomRight:
                        extremity = new Point(grab.X - Image.Width, grab.Y - Image.Height);
                        break;
                    case ProbeGrab.Center:
                        extremity = new Point(grab.X - Image.Width / 2, grab.Y - Image.Height / 2);
                        break;
                    case ProbeGrab.TopLeft:
                        extremity = grab;
                        break;
                    case ProbeGrab.TopRight:
                        extremity = new Point(grab.X - Image.Width, grab.Y);
                        break;
                    default:
                        extremity = grab;
                        break;
                }

                // The offsets added here are the reverse of those subtracted by
                // OrigineFromExtremity for the same ProbeEnd.
                Point finalExtremity;

                switch (Extremity)
                {
                    case ProbeEnd.BottomLeft:
                        finalExtremity = new Point(extremity.X, extremity.Y + Image.Height);
                        break;
                    case ProbeEnd.BottomRight:
                        finalExtremity = new Point(extremity.X + Image.Width, extremity.Y + Image.Height);
                        break;
                    case ProbeEnd.Center:
                        finalExtremity = new Point(extremity.X + Image.Width / 2, extremity.Y + Image.Height / 2);
                        break;
                    case ProbeEnd.TopLeft:
                        finalExtremity = extremity;
                        break;
                    case ProbeEnd.TopRight:
                        finalExtremity = new Point(extremity.X + Image.Width, extremity.Y);
                        break;
                    default:
                        finalExtremity = extremity;
                        break;
                }

                return finalExtremity;
            }

            /// <summary>
            /// Tip position to top-left corner, with the same arithmetic as ExtremityFromPoint. The
            /// hit tests in OnMouseDown and OnMouseMove use it to turn the pointer into
            /// image-relative coordinates for IsPointOnProbe.
            /// </summary>
            public Point OrigineFromExtremity(Point extremity)
            {
                Point p;

                switch (Extremity)
                {
                    case ProbeEnd.BottomLeft:
                        p = new Point(extremity.X, extremity.Y - Image.Height);
                        break;
                    case ProbeEnd.BottomRight:
                        p = new Point(extremity.X - Image.Width, extremity.Y - Image.Height);
                        break;
                    case ProbeEnd.Center:
                        p = new Point(extremity.X - Image.Width / 2, extremity.Y - Image.Height / 2);
                        break;
                    case ProbeEnd.TopLeft:
                        p = extremity;
                        break;
                    case ProbeEnd.TopRight:
                        p = new Point(extremity.X - Image.Width, extremity.Y);
                        break;
                    default:
                        p = extremity;
                        break;
                }

                return p;
            }
        }

        #endregion

        /// <summary>
        /// Upper bound of the drag rotation: OnMouseMove wraps the angle from 359 to 0 and from
        /// below 0 to 359, one degree per move event.
        /// </summary>
        public const float MAX_ANGLE = 359F;
        public const float MIN_ANGLE = 0F;

        /// <summary>
        /// Backing field of Mode. Assign through Mode where a cursor change and a ViewModeChanged
        /// event are wanted.
        /// </summary>
        protected MouseMode mMode;

        protected Cursor mCursorPan;
        protected Cursor mCursorGrab;
        protected Cursor mCursorZoom;
        protected Cursor mCursorZoomWindow;
        protected Cursor mCursorPutProbe;
        protected Cursor mCursorSelect;

        /// <summary>
        /// Index in mProbes of the probe that is being dragged or was last pressed, or -1 for none.
        /// Every state check on it assumes it stays below mProbes.Count.
        /// </summary>
        protected int mDragProbeIndice = -1;
        /// <summary>
        /// LVProbe instances, rebuilt only by SetProbeImages.
        /// </summary>
        protected ArrayList mProbes;
        /// <summary>
        /// Last pointer position in client pixels. OnMouseLeave sets it to (-1, -1), and DrawProbes
        /// then skips the dragged image because it needs both coordinates above 0.
        /// </summary>
        protected Point mCursorPosition;
        /// <summary>
        /// Index of the last probe found under the pointer. It is not reset when the pointer leaves
        /// a probe, so it still names the last hit probe.
        /// </summary>
        protected int mOverProbe = -1;
        /// <summary>
        /// Mode to return to when a probe drag ends, saved before Mode is switched to Probe.
        /// </summary>
        protected MouseMode mLastMode;

        /// <summary>
        /// Names of objects that can be clicked; each is looked up with GetObject and hit-tested on
        /// every hover and click.
        /// </summary>
        protected ArrayList mInteractiveObjects;
        /// <summary>
        /// Name of the topmost object found by the latest hit test. Interaction events report it,
        /// including double clicks, which run no hit test of their own.
        /// </summary>
        protected string InteractiveObject;
        /// <summary>
        /// Button of the latest press. OnDoubleClick needs it because its EventArgs carries no
        /// button.
        /// </summary>
        protected MouseButton mLastButton;

        /// <summary>
        /// Stack of LVPreviousView with the newest entry at index 0. With mMaxPreviousViews left at
        /// -1, SaveThisView records nothing.
        /// </summary>
        protected ArrayList mPreviousViews;
        protected int mMaxPreviousViews = -1;

        /// <summary>
        /// True: gestures track the screen position of the pointer, which OnMouseMove wraps around
        /// the desktop edges. False: client coordinates are used and the pointer is confined to the
        /// panel while a button is held.
        /// </summary>
        protected bool mIsContinuousScreen;

        /// <summary>
        /// Reference point of the current gesture. Pan, button zoom and rotation reset it on every
        /// move so that the deltas are per event; during a window zoom it is the top-left corner of
        /// the rubber band.
        /// </summary>
        protected float mMouseDownX;
        protected float mMouseDownY;

        /// <summary>
        /// Paint routine called by OnPaint. Both constructors set it to PaintFading; PaintNormal is
        /// reached only through Print.
        /// </summary>
        private Painter mPainter;
        /// <summary>
        /// Set per layer inside PaintFading when the zoom lies outside the layer's visible range
        /// but within the fading margin.
        /// </summary>
        private bool mLayerFading;
        private bool mMove;
        private bool mWinZoom;
        private bool mButtonZoom;
        private bool mRotate;
        /// <summary>
        /// Pointer movement since mMouseDownX and mMouseDownY, or the width and height of the
        /// rubber band during a window zoom.
        /// </summary>
        private float mMouseMoveX;
        private float mMouseMoveY;
        /// <summary>
        /// Anchor of the gesture. For button zoom it is the fixed point in panel pixels; for
        /// rotation it is the pivot in world units; for window zoom it is the press point.
        /// </summary>
        private float mOrigMouseDownX;
        private float mOrigMouseDownY;
        /// <summary>
        /// Shift halves panning speed and makes button-zoom steps one sixth as large; Ctrl held
        /// with a left press starts a pan in any mode.
        /// </summary>
        private bool mShiftKeyPressed;
        private bool mCtrlKeyPressed;
        /// <summary>
        /// Cursor shown before Ctrl switched to the pan cursor, restored when Ctrl is released.
        /// </summary>
        private Cursor mLastCursor;
        /// <summary>
        /// Set by each rotate move so that the next paint adds the angle not yet recorded and draws
        /// the pivot marker; the paint clears it again.
        /// </summary>
        private bool mIsRotate;
        #endregion

        #region Constructor
        /// <summary>
        /// Enables double-buffered owner drawing, sets every cursor to the arrow until the host
        /// assigns its own, uses a zoom step of 15 and starts in Pan mode. Pointer wrapping stays
        /// off.
        /// </summary>
        public LVInteractiveDisplayPanel()
        {
            SetStyle(ControlStyles.UserPaint
                     | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.DoubleBuffer, true);
            mPainter = new Painter(PaintFading);

            mCursorPan = Cursors.Arrow;
            mCursorGrab = Cursors.Arrow;
            mCursorZoom = Cursors.Arrow;
            mCursorZoomWindow = Cursors.Arrow;
            mCursorPutProbe = Cursors.Arrow;
            mCursorSelect = Cursors.Arrow;

            ZoomStepFactor = 15;
            mAutoResize = false;
            mMode = MouseMode.Pan;

            mProbes = new ArrayList();
            mCursorPosition = new Point(-1, -1);

            mInteractiveObjects = new ArrayList();
            mLastButton = MouseButton.Left;

            mPreviousViews = new ArrayList();

            mLastCursor = Cursors.Arrow;

        }

        /// <summary>
        /// Like the parameterless constructor, but also sets pointer wrapping from mouseWrap,
        /// creates a fresh layer collection and turns on antialiasing.
        /// </summary>
        public LVInteractiveDisplayPanel(bool mouseWrap)
        {
            mIsContinuousScreen = mouseWrap;
            SetStyle(ControlStyles.UserPaint
                     | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.DoubleBuffer, true);
            mPainter = new Painter(PaintFading);

            mLVGraphicLayerColl = new ArrayList();
            mCursorPan = Cursors.Arrow;
            mCursorGrab = Cursors.Arrow;
            mCursorZoom = Cursors.Arrow;
            mCursorZoomWindow = Cursors.Arrow;
            mCursorPutProbe = Cursors.Arrow;
            mCursorSelect = Cursors.Arrow;

            ZoomStepFactor = 15;
            mAutoResize = false;
            mAntiAlias = true;
            mMode = MouseMode.Pan;

            mProbes = new ArrayList();
            mCursorPosition = new Point(-1, -1);

            mInteractiveObjects = new ArrayList();
            mLastButton = MouseButton.Left;

            mPreviousViews = new ArrayList();

            mLastCursor = Cursors.Arrow;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Renders the current view with PaintNormal (no layer fading) into a new bitmap the size
        /// of the client area, probes included. The caller owns and must dispose the returned
        /// bitmap. The off-screen bitmap is created first if no paint has happened yet.
        /// </summary>
        public Bitmap Print()
        {
            Bitmap b = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            Graphics g = Graphics.FromImage(b);
            PaintNormal(new PaintEventArgs(g, ClientRectangle));
            g.Dispose();
            return b;
        }

        #region Public

        /// <summary>
        /// Pushes the current view before fitting, so PreviousView can return to it.
        /// </summary>
        public void FitToWindowSaveView()
        {
            SaveThisView();
            FitToWindow();
        }
        #endregion

        #endregion

        #region Properties

        public Cursor CursorPan
        {
            get
            {
                return mCursorPan;
            }
            set
            {
                mCursorPan = value;
            }
        }

        public Cursor CursorGrab
        {
            get
            {
                return mCursorGrab;
            }
            set
            {
                mCursorGrab = value;
            }
        }

        public Cursor CursorZoom
        {
            get
            {
                return mCursorZoom;
            }
            set
            {
                mCursorZoom = value;
            }
        }

        public Cursor CursorZoomWindow
        {
            get
            {
                return mCursorZoomWindow;
            }
            set
            {
                mCursorZoomWindow = value;
            }
        }

        public Cursor CursorPutProbe
        {
            get
            {
                return mCursorPutProbe;
            }
            set
            {
                mCursorPutProbe = value;
            }
        }

        public Cursor CursorSelect
        {
            get
            {
                return mCursorSelect;
            }
            set
            {
                mCursorSelect = value;
            }
        }

        /// <summary>
        /// Stores the value without clamping it to MinZoomFactor and MaxZoomFactor and without
        /// repainting; callers must call Invalidate themselves.
        /// </summary>
        public float ZoomFactor
        {
            get
            {
                return mZoomFactor;
            }
            set
            {
                mZoomFactor = value;
            }
        }

        public float MinZoomFactor
        {
            get
            {
                return mMinZoomFactor;
            }
            set
            {
                mMinZoomFactor = value;
            }
        }

        public float MaxZoomFactor
        {
            get
            {
                return mMaxZoomFactor;
            }
            set
            {
                mMaxZoomFactor = value;
            }
        }

        /// <summary>
        /// Amount added to or subtracted from the zoom per wheel notch, numpad key or button-zoom
        /// move; it also scales the alpha formula in PaintFading.
        /// </summary>
        public float ZoomStepFactor
        {
            get
            {
                return mZoomStepFactor;
            }
            set
            {
                mZoomStepFactor = value;
            }
        }

        /// <summary>
        /// Only Matrix33, the alpha multiplier, is changed, once per faded layer.
        /// </summary>
        private ColorMatrix mColorMatrix = new ColorMatrix();
        /// <summary>
        /// How far, in zoom units, outside a layer's visible range the layer is still drawn, fading
        /// out with distance.
        /// </summary>
        private float mFadingFactor = 1F;

        public float FadingFactor
        {
            get
            {
                return mFadingFactor;
            }
            set
            {
                mFadingFactor = value;
            }
        }

        /// <summary>
        /// World offset applied after rotation and before scaling, so a world point x appears at
        /// screen x = (x + CurrentX) * ZoomFactor when there is no rotation.
        /// </summary>
        public float CurrentX
        {
            get
            {
                return mCurrentX;
            }
            set
            {
                mCurrentX = value;
            }
        }

        public float CurrentY
        {
            get
            {
                return mCurrentY;
            }
            set
            {
                mCurrentY = value;
            }
        }

        public float XModifier
        {
            get
            {
                return mXModifier;
            }
            set
            {
                mXModifier = value;
            }
        }

        public float YModifier
        {
            get
            {
                return mYModifier;
            }
            set
            {
                mYModifier = value;
            }
        }

        /// <summary>
        /// mOldAngle is the angle already recorded in the rotation lists; mAngle minus mOldAngle is
        /// the part not yet recorded.
        /// </summary>
        private float mAngle;
        private float mOldAngle;

        /// <summary>
        /// Assigning a different angle records the change as a rotation about the world point at
        /// the panel's centre, so every later paint replays it. Example: width 800, zoom 2,
        /// CurrentX 100 gives a pivot x of 800 / 2 / 2 - 100 = 100.
        /// </summary>
        public float Angle
        {
            get
            {
                return mAngle;
            }
            set
            {
                mAngle = value;

                if ((mAngle - mOldAngle) != 0)
                {
                    mOrigMouseDownX = Width / 2 / mZoomFactor - mCurrentX;
                    mOrigMouseDownY = Height / 2 / mZoomFactor - mCurrentY;

                    PointF pointRotation = new PointF(mOrigMouseDownX, mOrigMouseDownY);
                    mRotatePointFArray.Add(pointRotation);
                    mRotateAngleArray.Add(mAngle - mOldAngle);
                    // Catching up mOldAngle keeps the next assignment from recording this change a
                    // second time.
                    mOldAngle = Angle;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Every assignment raises ViewModeChanged, even when the mode does not change. OnMouseMove
        /// assigns Mode on each hover move, so handlers must be cheap.
        /// </summary>
        public MouseMode Mode
        {
            get
            {
                return mMode;
            }
            set
            {
                mMode = value;

                switch (value)
                {
                    case MouseMode.Pan:
                        Cursor = mCursorPan;
                        break;
                    case MouseMode.Zoom:
                        Cursor = mCursorZoom;
                        break;
                    case MouseMode.ZoomWindow:
                        Cursor = mCursorZoomWindow;
                        break;
                    case MouseMode.Interaction:
                        Cursor = Cursors.Arrow;
                        break;
                    case MouseMode.OverProbe:
                        Cursor = mCursorPutProbe;
                        break;
                    case MouseMode.Select:
                        Cursor = Cursors.Arrow;
                        break;
                }

                if (ViewModeChanged != null)
                {
                    ViewModeChanged(this, value);
                }
            }
        }

        public ArrayList InteractiveObjects
        {
            get
            {
                return mInteractiveObjects;
            }
            set
            {
                mInteractiveObjects = value;
            }
        }

        /// <summary>
        /// Replaces every probe with a new unused one, one per image in the same order, and clears
        /// the drag index. Docked probes are dropped without UnDockedProbe or toolbar events.
        /// </summary>
        public void SetProbeImages(LVProbeImage[] images)
        {
            mProbes.Clear();

            for (int i = 0; i < images.Length; i++)
            {
                mProbes.Add(new LVProbe(images[i]));
            }

            mDragProbeIndice = -1;
        }

        /// <summary>
        /// Only a Docked or Selected probe is removed: it becomes NotInUse, the mode returns to
        /// mLastMode, the toolbar event is raised with test point 0 and no instrument, and then
        /// UnDockedProbe reports the test point and instrument it held. An index out of range, or
        /// any other state, only causes a refresh.
        /// </summary>
        public void DeleteProbe(int probeIndice)
        {
            if (probeIndice >= 0 && probeIndice < mProbes.Count)
            {
                if (((LVProbe)mProbes[probeIndice]).State == ProbeState.Docked ||
                    ((LVProbe)mProbes[probeIndice]).State == ProbeState.Selected)
                {
                    ((LVProbe)mProbes[probeIndice]).State = ProbeState.NotInUse;
                    Mode = mLastMode;

                    if (ReplaceProbeInToolBar != null)
                    {
                        ReplaceProbeInToolBar(
                            this,
                            new LVProbeEventArgs(
                                probeIndice,
                                0,
                                LVInstruments.None));
                    }

                    if (UnDockedProbe != null)
                    {
                        UnDockedProbe(
                                this,
                                new LVProbeEventArgs(
                                    probeIndice,
                                    ((LVProbe)mProbes[probeIndice]).TP.TP,
                                    ((LVProbe)mProbes[probeIndice]).ProbeImage.Instrument));
                    }
                }
            }

            Refresh();
        }

        /// <summary>
        /// Runs DeleteProbe on every index, so each docked or selected probe raises its own pair of
        /// events and each one restores the mode.
        /// </summary>
        public void DeleteAllProbes()
        {
            for (int i = 0; i < mProbes.Count; i++)
            {
                DeleteProbe(i);
            }
        }

        #region Release Draging Probe

        /// <summary>
        /// Cancels a drag in progress without docking. A probe taken from a docked position
        /// (DockedDragging) is not re-docked; no UnDockedProbe is raised here because OnMouseMove
        /// raised it when that drag began.
        /// </summary>
        public void ReleaseDragingProbe()
        {
            if (mDragProbeIndice >= 0)
            {
                if (((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.Dragging ||
                    ((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.DockedDragging)
                {
                    ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.NotInUse;
                    Mode = mLastMode;

                    if (ReplaceProbeInToolBar != null)
                    {
                        ReplaceProbeInToolBar(
                            this,
                            new LVProbeEventArgs(
                                mDragProbeIndice,
                                0,
                                LVInstruments.None));
                    }
                }
            }

            Refresh();

        }
        #endregion

        /// <summary>
        /// Starts dragging the probe at probeIndice, used when it is taken from the toolbar. The
        /// current mode is saved before Mode becomes Probe; saving it afterwards would make the
        /// restore return to Probe.
        /// </summary>
        public void DragProbe(int probeIndice)
        {
            if (probeIndice < mProbes.Count && mProbes.Count > 0)
            {
                Cursor = mCursorPutProbe;

                mDragProbeIndice = probeIndice;
                ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.Dragging;
                mLastMode = Mode;
                Mode = MouseMode.Probe;

            }
        }

        /// <summary>
        /// Capacity of the view stack; 0 or a negative value turns off saving in SaveThisView.
        /// </summary>
        public int MaxPreviousViews
        {
            get
            {
                return mMaxPreviousViews;
            }
            set
            {
                mMaxPreviousViews = value;
            }
        }

        /// <summary>
        /// Pops the newest saved view and repaints. PreviousViewsEmpty is raised whenever the stack
        /// is empty after the call, including when there was nothing to pop.
        /// </summary>
        public void PreviousView()
        {
            if (mPreviousViews.Count > 0)
            {
                mZoomFactor = ((LVPreviousView)mPreviousViews[0]).ZoomFactor;
                mCurrentX = ((LVPreviousView)mPreviousViews[0]).X;
                mCurrentY = ((LVPreviousView)mPreviousViews[0]).Y;

                mPreviousViews.RemoveAt(0);

                Invalidate();
            }

            if (PreviousViewsEmpty != null && mPreviousViews.Count < 1)
            {
                PreviousViewsEmpty(this, new EventArgs());
            }
        }

        /// <summary>
        /// Parallel lists: pivot j in world units and angle change j in degrees. Both paint
        /// routines replay every pair in order, so they must always grow together, as in the Angle
        /// setter and OnMouseUp.
        /// </summary>
        ArrayList mRotatePointFArray = new ArrayList();
        ArrayList mRotateAngleArray = new ArrayList();

        /// <summary>
        /// When the assigned menu is an LVDrawingContextMenu it is given the form that contains
        /// this panel, which needs a non-null Parent at assignment time. A non-null menu also gets
        /// a Popup handler that reports what lies under the pointer.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                return base.ContextMenu;
            }
            set
            {
                base.ContextMenu = value;

                if (base.ContextMenu is LVDrawingContextMenu)
                {
                    ((LVDrawingContextMenu)base.ContextMenu).ParentForm = Parent.FindForm();
                }

                if (base.ContextMenu != null)
                {
                    base.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Receives the mode passed to the Mode setter on every assignment.
        /// </summary>
        public event ViewModeChangedEventHandler ViewModeChanged;
        /// <summary>
        /// PreviousViewsEmpty and PreviousViewsNotEmpty let the host enable or disable a
        /// previous-view command: NotEmpty fires when the stack grows to one entry, Empty after
        /// PreviousView leaves it empty.
        /// </summary>
        public event EventHandler PreviousViewsEmpty;
        public event EventHandler PreviousViewsNotEmpty;
        public event EventHandler InteractiveMouseClick;
        /// <summary>
        /// Raised with test point 0 and LVInstruments.None whenever a probe goes back to NotInUse,
        /// so the host can show it again in its toolbar.
        /// </summary>
        public event EventHandler ReplaceProbeInToolBar;
        /// <summary>
        /// Raised with the probe's test point and instrument when a docked probe is removed or
        /// picked up again.
        /// </summary>
        public event EventHandler UnDockedProbe;
        /// <summary>
        /// Raised by DockProbe with the test point and instrument once the probe is docked.
        /// </summary>
        public event EventHandler DockedProbe;
        /// <summary>
        /// Raised when an LVDrawingContextMenu opens, with the objects under the pointer and the
        /// index of the hovered probe.
        /// </summary>
        public event EventHandler DrawingContextMenuPop;
        #endregion

        #region Overrides

        #region protected
        /// <summary>
        /// Keeps the view steady when the panel is resized. A horizontal pass compares the old
        /// width with the new one and a vertical pass the old height; each moves the offset and
        /// proposes a zoom, H or V, and the proposals are merged, clamped and stored. Sizes below 1
        /// by 1 are ignored, so a minimized panel is later compared with its size before
        /// minimizing.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
			if (Width >= 1 && Height >= 1)
            {
                // Before the first paint there is no bitmap, so the current size becomes the
                // previous size and neither pass changes anything.
                if (mImage == null)
                {
                    mPreviousScreenWidth = Width;
                    mPreviousScreenHeight = Height;
                }

                float tempZoomFactorV = mZoomFactor;
                float tempZoomFactorH = mZoomFactor;

                if (mPreviousScreenWidth < Width)
                {
                    // The old width still fits within the new height, so only the offset moves:
                    // half the added width, in world units. Example: width 400 to 600 at zoom 2
                    // adds 200 / 2 / 2 = 50 to CurrentX.
                    if (mPreviousScreenWidth >= Height)
                    {
                        mCurrentX += (Width - mPreviousScreenWidth) / 2f / tempZoomFactorH;
                    }
                    else
                    {
                        // Otherwise the zoom grows with the width ratio, capped at the maximum,
                        // and tempZoomFactor keeps the zoom from before so that CurrentY can be
                        // corrected.
                        float tempZoomFactor = tempZoomFactorH;
                        if (Width <= Height)
                        {
                            if (tempZoomFactorH * ((float)Width / mPreviousScreenWidth) > mMaxZoomFactor)
                            {
                                tempZoomFactorH = mMaxZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorH *= (float)Width / mPreviousScreenWidth;
                            }
                        }
                        else
                        {
                            if (tempZoomFactorH * ((float)Height / mPreviousScreenWidth) > mMaxZoomFactor)
                            {
                                tempZoomFactorH = mMaxZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorH *= (float)Height / mPreviousScreenWidth;
                            }
                            // When the panel is wider than tall, the extra width beyond a square,
                            // halved and converted to world units at the new zoom, is added to
                            // CurrentX.
                            mCurrentX += Math.Max(0, (Width - Height) / 2) / tempZoomFactorH;
                        }
                        // Simplifies to (Height/2)/new - (Height/2)/old, which keeps the world
                        // point at the vertical centre in place. Example: height 600, zoom 1 to 2:
                        // 300 / 2 - 300 / 1 = -150.
                        mCurrentY += Height / 2 - Height / 2 / tempZoomFactor - (Height / 2 - Height / 2 / tempZoomFactorH);
                    }

                }
                else if (mPreviousScreenWidth > Width)
                {
                    // The panel narrowed and the old width fits within the new height: the zoom
                    // shrinks by the width ratio, with a minimum, and the vertical centre is kept.
                    // Example: width 800 to 400 at zoom 2 gives zoom 1.
                    if (mPreviousScreenWidth <= Height)
                    {
                        float tempZoomFactor = tempZoomFactorH;
                        if (tempZoomFactorH / (mPreviousScreenWidth / ((float)Width)) < mMinZoomFactor)
                        {
                            tempZoomFactorH = mMinZoomFactor;
                        }
                        else
                        {
                            tempZoomFactorH /= mPreviousScreenWidth / ((float)Width);
                        }
                        mCurrentY += Height / 2 - Height / 2 / tempZoomFactor - (Height / 2 - Height / 2 / tempZoomFactorH);
                    }
                    else
                    {
                        if (Width >= Height)
                        {
                            // The new width is still at least the height, so only the offset
                            // shifts back by half the lost width.
                            mCurrentX -= (mPreviousScreenWidth - Width) / 2f / tempZoomFactorH;
                        }
                        else
                        {
                            float tempZoomFactor = tempZoomFactorH;

                            mCurrentX -= (mPreviousScreenWidth - Height) / 2f / tempZoomFactorH;

                            if (tempZoomFactorH / (Height / Width) < mMinZoomFactor)
                            {
                                tempZoomFactorH = mMinZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorH /= (Height / Width);
                            }

                            mCurrentY += Height / 2 - Height / 2 / tempZoomFactor - (Height / 2 - Height / 2 / tempZoomFactorH);
                        }
                    }
                }

                // The vertical pass mirrors the horizontal one with the roles of width and height
                // swapped, working on V and the previous height.
                if (mPreviousScreenHeight < Height)
                {
                    if (mPreviousScreenHeight >= Width)
                    {
                        mCurrentY += (Height - mPreviousScreenHeight) / 2f / tempZoomFactorV;
                    }
                    else
                    {
                        float tempZoomFactor = tempZoomFactorV;
                        if (Height <= Width)
                        {
                            if (tempZoomFactorV * ((float)Height / mPreviousScreenHeight) > mMaxZoomFactor)
                            {
                                tempZoomFactorV = mMaxZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorV *= (float)Height / mPreviousScreenHeight;
                            }
                        }
                        else
                        {
                            if (tempZoomFactorV * ((float)Width / mPreviousScreenHeight) > mMaxZoomFactor)
                            {
                                tempZoomFactorV = mMaxZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorV *= (float)Width / mPreviousScreenHeight;
                            }
                            mCurrentY += Math.Max(0, (Height - Width) / 2) / tempZoomFactorV;
                        }
                        mCurrentX += Width / 2 - Width / 2 / tempZoomFactor - (Width / 2 - Width / 2 / tempZoomFactorV);
                    }
                }
                else if (mPreviousScreenHeight > Height)
                {
                    if (mPreviousScreenHeight <= Width)
                    {
                        float tempZoomFactor = tempZoomFactorV;
                        if (tempZoomFactorV / (mPreviousScreenHeight / ((float)Height)) < mMinZoomFactor)
                        {
                            tempZoomFactorV = mMinZoomFactor;
                        }
                        else
                        {
                            tempZoomFactorV /= mPreviousScreenHeight / ((float)Height);
                        }

                        mCurrentX += Width / 2 - Width / 2 / tempZoomFactor - (Width / 2 - Width / 2 / tempZoomFactorV);
                    }
                    else
                    {
                        if (Height >= Width)
                        {
                            mCurrentY -= (mPreviousScreenHeight - Height) / 2f / tempZoomFactorV;
                        }
                        else
                        {
                            float tempZoomFactor = tempZoomFactorV;

                            mCurrentY -= (mPreviousScreenHeight - Width) / 2f / tempZoomFactorV;

                            if (tempZoomFactorV / (Width / Height) < mMinZoomFactor)
                            {
                                tempZoomFactorV = mMinZoomFactor;
                            }
                            else
                            {
                                tempZoomFactorV /= (Width / Height);
                            }

                            mCurrentX += Width / 2 - Width / 2 / tempZoomFactor - (Width / 2 - Width / 2 / tempZoomFactorV);
                        }
                    }
                }

                // If only one pass proposed a new zoom, that proposal is taken directly.
                if (tempZoomFactorH != mZoomFactor && tempZoomFactorV != mZoomFactor)
                {
                    mZoomFactor += (mZoomFactor - tempZoomFactorH) + (mZoomFactor - tempZoomFactorV);
                }
                else if (tempZoomFactorH != mZoomFactor)
                {
                    mZoomFactor = tempZoomFactorH;
                }
                else if (tempZoomFactorV != mZoomFactor)
                {
                    mZoomFactor = tempZoomFactorV;
                }

                // Whatever the passes produced, the stored zoom ends inside [mMinZoomFactor,
                // mMaxZoomFactor].
                if (mZoomFactor > mMaxZoomFactor)
                {
                    mZoomFactor = mMaxZoomFactor;
                }
                else if (mZoomFactor < mMinZoomFactor)
                {
                    mZoomFactor = mMinZoomFactor;
                }

                Invalidate();

                // Recorded after the adjustment, so the next resize is measured against this size.
                mPreviousScreenWidth = Width;
                mPreviousScreenHeight = Height;
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// All painting goes through the delegate chosen in the constructor, PaintFading in both
        /// cases.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            mPainter(e);
        }

        /// <summary>
        /// Draws the layers one at a time: each layer within its visible zoom range, widened by
        /// mFadingFactor on both sides, is drawn alone into the shared off-screen bitmap and then
        /// copied to the screen. A layer outside its true range is copied with reduced alpha.
        /// Probes are drawn last, directly on the screen.
        /// </summary>
        private void PaintFading(PaintEventArgs e)
        {
            if (mImage == null)
            {
                // The off-screen bitmap is sized to the primary screen and created once; this file
                // never reallocates it when the panel is resized.
                Size b = Screen.PrimaryScreen.Bounds.Size;
                mImage = new Bitmap(b.Width, b.Height);
                mGraphicContext = Graphics.FromImage(mImage);
                FitToWindow();
            }

            for (int i = 0; i < mLVGraphicLayerColl.Count; i++)
            {
                // Widened test. Example: a layer visible from 5 to 20 with fading 3 is drawn for
                // zooms 2 to 23; at zoom 22 the inner test fails, so it fades.
                if (((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom - mFadingFactor <= mZoomFactor &&
                ((LVGraphicLayer)mLVGraphicLayerColl[i]).MaxVisibleZoom + mFadingFactor >= mZoomFactor)
                {
                    if (((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom <= mZoomFactor &&
                    ((LVGraphicLayer)mLVGraphicLayerColl[i]).MaxVisibleZoom >= mZoomFactor)
                    {
                        mLayerFading = false;
                    }
                    else
                    {
                        mLayerFading = true;
                    }

                    // The container scopes the transform and smoothing settings, so the rubber
                    // band and the rotation marker drawn after EndContainer use plain client
                    // pixels.
                    mGraphicsContainer = mGraphicContext.BeginContainer();
                    // Clearing for every layer means each copy to the screen holds only that
                    // layer; earlier layers survive on e.Graphics, not in the bitmap.
                    mGraphicContext.Clear(Color.Transparent);

                    if (mAntiAlias)
                    {
                        mGraphicContext.SmoothingMode =
                                    System.Drawing.Drawing2D.
                                    SmoothingMode.AntiAlias;
                        mGraphicContext.TextRenderingHint =
                                        System.Drawing.Text.
                                        TextRenderingHint.AntiAlias;
                    }

                    if (mWorldMatrix == null)
                    {
                        mWorldMatrix = new System.Drawing.Drawing2D.Matrix();
                    }

                    // Order matters because every operation is appended: first the recorded
                    // rotations in world space, then any live rotation, then the offset, then the
                    // zoom, which gives screen = (rotated + offset) * zoom.
                    if (mRotatePointFArray.Count > 0)
                    {
                        for (int j = 0; j < mRotatePointFArray.Count; j++)
                        {

                            PointF pointRotation = new PointF();
                            pointRotation.X = ((PointF)mRotatePointFArray[j]).X;
                            pointRotation.Y = ((PointF)mRotatePointFArray[j]).Y;
                            float angle = (float)mRotateAngleArray[j];
                            mWorldMatrix.RotateAt(angle, pointRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                    }

                    // During a rotate drag the angle change not yet recorded is applied about the
                    // pivot, and the parent is repainted too, which requires a Parent.
                    if (mIsRotate)
                    {
                        PointF pointRotation = new PointF(mOrigMouseDownX, mOrigMouseDownY);
                        mWorldMatrix.RotateAt(mAngle - mOldAngle, pointRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
                        Parent.Invalidate();
                    }

                    mWorldMatrix.Translate(mCurrentX, mCurrentY,
                                            System.Drawing.Drawing2D.
                                            MatrixOrder.Append);

                    mWorldMatrix.Scale(mZoomFactor, mZoomFactor,
                                        System.Drawing.Drawing2D.
                                        MatrixOrder.Append);

                    // The shared matrix is reset straight after it is assigned, so the next layer
                    // builds its transform from the identity again.
                    mGraphicContext.Transform = mWorldMatrix;
                    mWorldMatrix.Reset();

                    ((LVGraphicLayer)
                    mLVGraphicLayerColl[i]).Draw(
                        this);

                    mGraphicContext.EndContainer(mGraphicsContainer);

                    // The rubber band is drawn in client pixels into the bitmap after each layer,
                    // so it appears in every layer's copy.
                    if (mWinZoom)
                    {
                        Pen p = new Pen(Color.Black, 1f);

                        Rectangle r =
                        new Rectangle((int)mMouseDownX,
                                        (int)mMouseDownY,
                                        (int)mMouseMoveX,
                                        (int)mMouseMoveY);

                        mGraphicContext.DrawRectangle(p, r);
                        p.Dispose();
                    }

                    if (mLayerFading)
                    {
                        float alfaChenel = 0;

                        if (((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom <= mZoomFactor)
                        {
                            // Both branches reduce to the distance outside the range times 256 /
                            // mFadingFactor, because mZoomStepFactor cancels. Example: max 20,
                            // zoom 22, fading 4: 2 * 256 / 4 = 128. The first branch covers zooms
                            // above the range, the second zooms below it.
                            alfaChenel = (mZoomFactor - ((LVGraphicLayer)mLVGraphicLayerColl[i]).MaxVisibleZoom) / mZoomStepFactor * (256 / (mFadingFactor / mZoomStepFactor));
                        }
                        else
                        {
                            alfaChenel = (((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom - mZoomFactor) / mZoomStepFactor * (256 / (mFadingFactor / mZoomStepFactor));
                        }

                        if (alfaChenel > 255)
                        {
                            alfaChenel = 255;
                        }

                        // 0.00392156863 is 1/255, so alpha is scaled by (255 - alfaChenel) / 255:
                        // opaque at the range edge and fully transparent once the distance reaches
                        // about the fading margin. Example: 128 gives about 0.5.
                        mColorMatrix.Matrix33 = 0.00392156863f * (255 - alfaChenel);
                        mIa.SetColorMatrix(mColorMatrix);
                        // Copies only the client-sized top-left part of the screen-sized bitmap,
                        // with the fading attributes applied.
                        e.Graphics.DrawImage(mImage, ClientRectangle, 0, 0, ClientRectangle.Width, ClientRectangle.Height, GraphicsUnit.Pixel, mIa);
                    }
                    else
                    {
                        e.Graphics.DrawImageUnscaled(mImage, ClientRectangle);
                    }

                }

                // After the last layer, whether or not it was visible, the bitmap is cleared and a
                // 3 pixel red dot is drawn at the pivot's screen position, (pivot + offset) *
                // zoom. Clearing mIsRotate means the marker shows only in the paint that follows a
                // rotate move.
                if (i == mLVGraphicLayerColl.Count - 1 && mIsRotate)
                {
                    mGraphicContext.Clear(Color.Transparent);
                    Brush brush = new SolidBrush(Color.Red);
                    mGraphicContext.FillEllipse(brush, (mOrigMouseDownX + mCurrentX) * mZoomFactor, (mOrigMouseDownY + mCurrentY) * mZoomFactor, 3, 3);
                    mIsRotate = false;
                    e.Graphics.DrawImage(mImage, ClientRectangle);
                }
            }
            // Probes go straight onto the screen after all layers, in screen pixels and outside
            // the world matrix.
            DrawProbes(e);
        }

        /// <summary>
        /// Draws all layers visible at the current zoom, with no fading, into the off-screen bitmap
        /// in one pass with a single transform, then copies it once. Only Print uses it.
        /// </summary>
        private void PaintNormal(PaintEventArgs e)
        {
            if (mImage == null)
            {
                Size b = Screen.PrimaryScreen.Bounds.Size;
                mImage = new Bitmap(b.Width, b.Height);
                mGraphicContext = Graphics.FromImage(mImage);
                FitToWindow();
            }

            mGraphicsContainer = mGraphicContext.BeginContainer();
            mGraphicContext.Clear(Color.Transparent);

            if (mAntiAlias)
            {
                mGraphicContext.SmoothingMode =
                            System.Drawing.Drawing2D.
                            SmoothingMode.
                            AntiAlias;

                mGraphicContext.TextRenderingHint =
                                System.Drawing.Text.
                                TextRenderingHint.
                                AntiAlias;
            }

            // A local matrix, built in the same order as in PaintFading: recorded rotations, live
            // rotation, offset, zoom.
            System.Drawing.Drawing2D.Matrix world =
            new System.Drawing.Drawing2D.Matrix();


            if (mRotatePointFArray.Count > 0)
            {
                for (int j = 0; j < mRotatePointFArray.Count; j++)
                {

                    PointF pointRotation = new PointF();
                    pointRotation.X = ((PointF)mRotatePointFArray[j]).X;
                    pointRotation.Y = ((PointF)mRotatePointFArray[j]).Y;
                    float angle = (float)mRotateAngleArray[j];
                    world.RotateAt(angle, pointRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
                }
            }

            if (mIsRotate)
            {
                PointF pointRotation = new PointF(mOrigMouseDownX, mOrigMouseDownY);
                world.RotateAt(mAngle - mOldAngle, pointRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
                Parent.Invalidate();
            }

            world.Translate(mCurrentX, mCurrentY,
                            System.Drawing.Drawing2D.
                            MatrixOrder.
                            Append);

            world.Scale(mZoomFactor, mZoomFactor,
                        System.Drawing.Drawing2D.
                        MatrixOrder.
                        Append);

            mGraphicContext.Transform = world;



            // Strict range check with no fading margin, unlike PaintFading.
            for (int i = 0; i < mLVGraphicLayerColl.Count; i++)
            {
                if (((LVGraphicLayer)mLVGraphicLayerColl[i]).
                    MinVisibleZoom <= mZoomFactor &&
                    ((LVGraphicLayer)mLVGraphicLayerColl[i]).
                    MaxVisibleZoom >= mZoomFactor)
                {
                    ((LVGraphicLayer)mLVGraphicLayerColl[i]).
                    Draw(this);
                }
            }

            mGraphicContext.EndContainer(mGraphicsContainer);

            // The pivot marker here is 2 pixels and is drawn outside the container, in client
            // pixels.
            if (mIsRotate)
            {
                Brush brush = new SolidBrush(Color.Red);
                mGraphicContext.FillEllipse(brush, (mOrigMouseDownX + mCurrentX) * mZoomFactor, (mOrigMouseDownY + mCurrentY) * mZoomFactor, 2, 2);
                mIsRotate = false;
            }

            if (mWinZoom)
            {
                Pen p = new Pen(Color.Black, 1f);

                Rectangle r =
                new Rectangle((int)mMouseDownX,
                                (int)mMouseDownY,
                                (int)mMouseMoveX,
                                (int)mMouseMoveY);

                mGraphicContext.DrawRectangle(p, r);
                p.Dispose();
            }

            e.Graphics.DrawImageUnscaled(mImage, ClientRectangle);


            DrawProbes(e);
        }

        /// <summary>
        /// Docked, stuck and press-pending probes are drawn with their tip on the dock position of
        /// their test point; selected probes use the selected bitmap. The dragged probe is drawn
        /// with its grab point under the pointer. DrawImageUnscaled takes only the rectangle's
        /// location, so the 32 by 32 size does not resize the bitmaps.
        /// </summary>
        private void DrawProbes(PaintEventArgs e)
        {
            Point p;
            for (int i = 0; i < mProbes.Count; i++)
            {
                if (((LVProbe)mProbes[i]).State == ProbeState.Docked ||
                    ((LVProbe)mProbes[i]).State == ProbeState.Sticked ||
                    ((LVProbe)mProbes[i]).State == ProbeState.DockedDragOrSelected)
                {
                    // A stuck probe is drawn at the test point's dock position, not at the
                    // pointer, which makes it snap visibly while dragged.
                    p = GetTPPosition(((LVProbe)mProbes[i]).TP);
                    p = ((LVProbe)mProbes[i]).ProbeImage.ExtremityFromPoint(p);

                    e.Graphics.DrawImageUnscaled(((LVProbe)mProbes[i]).ProbeImage.Image, new Rectangle(p, new Size(32, 32)));
                }

                if (((LVProbe)mProbes[i]).State == ProbeState.Selected)
                {
                    p = GetTPPosition(((LVProbe)mProbes[i]).TP);
                    p = ((LVProbe)mProbes[i]).ProbeImage.ExtremityFromPoint(p);

                    e.Graphics.DrawImageUnscaled(((LVProbe)mProbes[i]).ProbeImage.SelectedImage, new Rectangle(p, new Size(32, 32)));
                }
            }

            // A dragged probe is drawn only in Probe mode and only while the stored pointer
            // position has both coordinates above 0, so it disappears when the pointer leaves the
            // panel.
            if (mDragProbeIndice >= 0 && Mode == MouseMode.Probe && mCursorPosition.X > 0 && mCursorPosition.Y > 0)
            {
                if (((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.Dragging ||
                    ((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.DockedDragging)
                {
                    p = mCursorPosition;
                    p = ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.GrabFromPoint(p);

                    e.Graphics.DrawImageUnscaled(((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Image, new Rectangle(p, new Size(32, 32)));

                }
            }
        }

        /// <summary>
        /// The four arrow keys, with no modifier, count as input keys so that they reach OnKeyDown
        /// instead of moving focus to another control; every other key is left to the base class.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            bool inputKey = true;

            switch (keyData)
            {
                case Keys.Left:
                    break;
                case Keys.Up:
                    break;
                case Keys.Right:
                    break;
                case Keys.Down:
                    break;
                default:
                    inputKey = base.IsInputKey(keyData);
                    break;
            }

            return inputKey;
        }


        /// <summary>
        /// Marks the pointer as outside and repaints, which removes the dragged probe image.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            mCursorPosition.X = -1;
            mCursorPosition.Y = -1;

            base.OnMouseLeave(e);

            Invalidate();
        }

        /// <summary>
        /// Wheel zoom about the pointer, refused while a gesture is active. A view is saved first,
        /// even if the zoom then cannot change. Zooming in is skipped if one step would pass the
        /// maximum; zooming out stops at the minimum. Public so a host can forward wheel events
        /// with its own coordinates.
        /// </summary>
        public void MouseWheelRotate(int delta, int mouseX, int mouseY)
        {
            if (!mWinZoom && !mMove && !mButtonZoom && !mRotate)
            {
                SaveThisView();
                float factor = mZoomFactor;
                if (delta > 0)
                {
                    if (mZoomFactor + mZoomStepFactor <= mMaxZoomFactor)
                    {
                        mZoomFactor += mZoomStepFactor;
                    }
                }
                else
                {
                    if (mZoomFactor - mZoomStepFactor >= mMinZoomFactor)
                    {
                        mZoomFactor -= mZoomStepFactor;
                    }
                    else
                    {
                        mZoomFactor = mMinZoomFactor;
                    }
                }

                // Keeps the world point under the pointer fixed by adding mouse/new - mouse/old.
                // Example: x 200, zoom 15 to 30: 6.67 - 13.33 = -6.67, and 200 / 15 - c equals 200
                // / 30 - (c - 6.67).
                mCurrentX += mouseX - mouseX / factor - (mouseX - mouseX / mZoomFactor);
                mCurrentY += mouseY - mouseY / factor - (mouseY - mouseY / mZoomFactor);

                Invalidate();
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            MouseWheelRotate(e.Delta, e.X, e.Y);
        }

        /// <summary>
        /// Releasing Ctrl ends the temporary pan started by Ctrl with a left press and restores the
        /// earlier cursor, except in Select mode, where Ctrl never changed it.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                mCtrlKeyPressed = false;
                if (mMode != MouseMode.Select)
                {
                    Cursor = mLastCursor;
                    mMove = false;
                    mMouseMoveX = 0;
                    mMouseMoveY = 0;
                    mMouseDownX = 0;
                    mMouseDownY = 0;
                }
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                mShiftKeyPressed = false;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Keyboard navigation. KeyData includes the modifiers, so Home, the arrows and the numpad
        /// keys act only when pressed alone. Most branches are refused while a mouse gesture is
        /// active.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Home && !mWinZoom && !mMove && !mButtonZoom && !mRotate)            
            {
                SaveThisView();
                FitToWindow();
                Invalidate();
            }

            else if (e.KeyData == Keys.Left && !mWinZoom && !mMove && !mButtonZoom && !mRotate)
            {
                // Each arrow key scrolls by one twentieth of the drawing's bounding box in world
                // units. Left adds to CurrentX, which moves the drawing right. Example: a box 400
                // units wide moves by 20 units, which is 40 pixels at zoom 2.
                SaveThisView();
                RectangleF r = LVDrawingBoundingBox.GetDrawingBoundingBox(mLVGraphicLayerColl);
                mCurrentX += r.Width / 20;
                Invalidate();
            }

            else if (e.KeyData == Keys.Right && !mWinZoom && !mMove && !mButtonZoom && !mRotate)
            {
                SaveThisView();
                RectangleF r = LVDrawingBoundingBox.GetDrawingBoundingBox(mLVGraphicLayerColl);
                mCurrentX -= r.Width / 20;
                Invalidate();
            }

            else if (e.KeyData == Keys.Up && !mWinZoom && !mMove && !mButtonZoom && !mRotate)
            {
                SaveThisView();
                RectangleF r = LVDrawingBoundingBox.GetDrawingBoundingBox(mLVGraphicLayerColl);
                mCurrentY += r.Height / 20;
                Invalidate();
            }

            else if (e.KeyData == Keys.Down && !mWinZoom && !mMove && !mButtonZoom && !mRotate)
            {
                SaveThisView();
                RectangleF r = LVDrawingBoundingBox.GetDrawingBoundingBox(mLVGraphicLayerColl);
                mCurrentY -= r.Height / 20;
                Invalidate();
            }

            else if (e.KeyData == Keys.Add || e.KeyData == Keys.Subtract)
            {
                // Numpad plus and minus zoom about the panel centre, with the same limits as the
                // wheel.
                if (!mWinZoom && !mMove && !mButtonZoom && !mRotate)
                {
                    float factor = mZoomFactor;
                    SaveThisView();

                    if (e.KeyData == Keys.Add)
                    {
                        if (mZoomFactor + mZoomStepFactor <= mMaxZoomFactor)
                        {
                            mZoomFactor += mZoomStepFactor;
                        }
                    }
                    else if (e.KeyData == Keys.Subtract)
                    {
                        if (mZoomFactor - mZoomStepFactor >= mMinZoomFactor)
                        {
                            mZoomFactor -= mZoomStepFactor;
                        }
                        else
                        {
                            mZoomFactor = mMinZoomFactor;
                        }
                    }

                    // Same fixed-point correction as the wheel, with Width/2 as the anchor.
                    // Example: width 800, zoom 15 to 30: 400 / 30 - 400 / 15 = -13.33.
                    mCurrentX += Width / 2 - Width / 2 / factor - (Width / 2 - Width / 2 / mZoomFactor);
                    mCurrentY += Height / 2 - Height / 2 / factor - (Height / 2 - Height / 2 / mZoomFactor);

                    Invalidate();
                }
            }

            else if (e.KeyData == Keys.Delete || e.KeyData == Keys.Escape)
            {
                // Escape or Delete first cancels a probe drag in progress. Only if there was none,
                // every Selected probe is removed, raising UnDockedProbe before the toolbar event,
                // the reverse of DeleteProbe's order.
                if (!mWinZoom && !mMove && !mButtonZoom && !mRotate)
                {
                    bool dragProbeReleased = false;

                    if (mDragProbeIndice >= 0)
                    {
                        if (((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.Dragging ||
                            ((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.DockedDragging)
                        {
                            ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.NotInUse;
                            Mode = mLastMode;

                            if (ReplaceProbeInToolBar != null)
                            {
                                ReplaceProbeInToolBar(
                                    this,
                                    new LVProbeEventArgs(
                                        mDragProbeIndice,
                                        0,
                                        LVInstruments.None));
                            }

                            dragProbeReleased = true;
                        }
                    }

                    if (!dragProbeReleased)
                    {
                        for (int i = 0; i < mProbes.Count; i++)
                        {
                            if (((LVProbe)mProbes[i]).State ==
                                ProbeState.Selected)
                            {
                                ((LVProbe)mProbes[i]).State = ProbeState.NotInUse;

                                if (UnDockedProbe != null)
                                {
                                    UnDockedProbe(
                                        this,
                                        new LVProbeEventArgs(
                                            i,
                                            ((LVProbe)mProbes[i]).TP.TP,
                                            ((LVProbe)mProbes[i]).ProbeImage.Instrument));
                                }

                                if (ReplaceProbeInToolBar != null)
                                {
                                    ReplaceProbeInToolBar(
                                        this,
                                        new LVProbeEventArgs(
                                            i,
                                            0,
                                            LVInstruments.None));
                                }
                            }
                        }
                    }

                    Invalidate();
                }
            }

            else if (e.KeyCode == Keys.ControlKey)
            {
                // The first Ctrl press switches to the pan cursor and remembers the old one; key
                // repeat is ignored through mCtrlKeyPressed.
                if (!mCtrlKeyPressed && !mMove && !mButtonZoom && !mRotate && !mWinZoom)
                {
                    mCtrlKeyPressed = true;
                    if (mMode != MouseMode.Select)
                    {
                        mLastCursor = Cursor;
                        Cursor = mCursorPan;
                    }
                }
            }

            else if (e.KeyCode == Keys.ShiftKey)
            {
                if (mShiftKeyPressed == false)
                {
                    mShiftKeyPressed = true;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Press handling in order: take focus for key input, record the position and button,
        /// hit-test docked probes, begin a select or drag of a pressed probe, clear other
        /// selections, let a non-left press cancel a toolbar drag, confine the pointer, start the
        /// gesture for the mode, recentre on a middle click, then hit-test the interactive objects.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();

            mCursorPosition.X = e.X;
            mCursorPosition.Y = e.Y;

            if (e.Button == MouseButtons.Left)
            {
                mLastButton = MouseButton.Left;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                mLastButton = MouseButton.Middle;
            }
            else if (e.Button == MouseButtons.Right)
            {
                mLastButton = MouseButton.Right;
            }

            // && binds tighter than ||, so this reads (Pan with no gesture) or OverProbe.
            if (mMode == MouseMode.Pan &&
                !mWinZoom &&
                !mRotate &&
                !mButtonZoom &&
                !mMove ||
                mMode == MouseMode.OverProbe)
            {
                bool overProbe = false;

                for (int i = 0; i < mProbes.Count; i++)
                {
                    if (((LVProbe)mProbes[i]).State == ProbeState.Docked ||
                        ((LVProbe)mProbes[i]).State == ProbeState.Selected)
                    {
                        // Turns the pointer into coordinates relative to the probe image. The loop
                        // keeps the last hit, so with overlapping probes the higher index wins.
                        Point extremity = ((LVProbe)mProbes[i]).ProbeImage.OrigineFromExtremity(GetTPPosition(((LVProbe)mProbes[i]).TP));

                        extremity = new Point(e.X - extremity.X,
                                             e.Y - extremity.Y);

                        if (((LVProbe)mProbes[i]).ProbeImage.IsPointOnProbe(extremity))
                        {
                            overProbe = true;
                            mOverProbe = i;
                        }
                    }
                }

                if (overProbe)
                {
                    Mode = MouseMode.OverProbe;
                }
                else
                {
                    Mode = MouseMode.Pan;
                }
            }

            if (mMode == MouseMode.OverProbe &&
               e.Button == MouseButtons.Left)
            {
                // The press cannot yet tell a click from a drag: OnMouseMove turns this state into
                // DockedDragging, OnMouseUp into Selected.
                mDragProbeIndice = mOverProbe;
                ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.DockedDragOrSelected;
            }

            if (e.Button == MouseButtons.Left)
            {
                // The pressed probe is already DockedDragOrSelected, so only other selected probes
                // are returned to Docked.
                for (int i = 0; i < mProbes.Count; i++)
                {
                    if (((LVProbe)mProbes[i]).State == ProbeState.Selected)
                    {
                        ((LVProbe)mProbes[i]).State = ProbeState.Docked;
                    }
                }
            }

            else if (mDragProbeIndice >= 0)
            {
                // A right or middle press while a toolbar probe is being dragged cancels the drag
                // and returns the probe to the toolbar.
                if (((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.Dragging ||
                    ((LVProbe)mProbes[mDragProbeIndice]).State == ProbeState.DockedDragging)
                {
                    ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.NotInUse;
                    Mode = mLastMode;

                    if (ReplaceProbeInToolBar != null)
                    {
                        ReplaceProbeInToolBar(
                            this,
                            new LVProbeEventArgs(
                                mDragProbeIndice,
                                0,
                                LVInstruments.None));
                    }
                }
            }

            if(!mIsContinuousScreen)
            {
                // Keeps the pointer inside the panel until OnMouseUp lifts the confinement.
                Cursor.Clip = RectangleToScreen(ClientRectangle);
            }

            if (e.Button == MouseButtons.Left)
            {
                // Ctrl with a left press pans whatever the mode is.
                if (mCtrlKeyPressed)
                {
                    SaveThisView();

                    Cursor = mCursorGrab;
                    mMove = true;

                    // With wrapping on, the reference is in screen coordinates because OnMouseMove
                    // may move the pointer across the desktop.
                    if (mIsContinuousScreen)
                    {
                        mMouseDownX = Cursor.Position.X;
                        mMouseDownY = Cursor.Position.Y;
                    }
                    else
                    {
                        mMouseDownX = (float)e.X;
                        mMouseDownY = (float)e.Y;
                    }
                }
                else if (mMode == MouseMode.Pan)
                {
                    SaveThisView();

                    Cursor = mCursorGrab;
                    mMove = true;

                    if (mIsContinuousScreen)
                    {
                        mMouseDownX = Cursor.Position.X;
                        mMouseDownY = Cursor.Position.Y;
                    }
                    else
                    {
                        mMouseDownX = (float)e.X;
                        mMouseDownY = (float)e.Y;
                    }
                }

                else if (mMode == MouseMode.Zoom)
                {
                    SaveThisView();

                    mButtonZoom = true;

                    // The anchor for button zoom is the pointer position taken relative to the
                    // parent's location with fixed offsets, then clamped into the panel;
                    // OnMouseMove keeps this point fixed while zooming.
                    mOrigMouseDownX = Cursor.Position.X - (Parent.Left + 4);

                    if (mOrigMouseDownX < 0)
                    {
                        mOrigMouseDownX = 0;
                    }
                    else if (mOrigMouseDownX > Width)
                    {
                        mOrigMouseDownX = Width - 8;
                    }

                    mOrigMouseDownY = Cursor.Position.Y - (Parent.Top + 30);

                    if (mOrigMouseDownY < 0)
                    {
                        mOrigMouseDownY = 0;
                    }
                    else if (mOrigMouseDownY > Height)
                    {
                        mOrigMouseDownY = Height - 30;
                    }

                    if (mIsContinuousScreen)
                    {
                        mMouseDownY = Cursor.Position.Y - 1;
                    }
                    else
                    {
                        mMouseDownY = (float)e.Y - 1;
                    }
                }
                else if (mMode == MouseMode.Rotate)
                {
                    SaveThisView();
                    mRotate = true;

                    if (mIsContinuousScreen)
                    {
                        mMouseDownX = Cursor.Position.X;
                        mMouseDownY = Cursor.Position.Y;
                    }
                    else
                    {
                        mMouseDownX = (float)e.X;
                        mMouseDownY = (float)e.Y;
                    }
                    // Rotation pivot in world units: the inverse of the paint transform without
                    // its rotation, screen / zoom - offset.
                    mOrigMouseDownX = (Cursor.Position.X - (Parent.Left + 4)) / mZoomFactor - mCurrentX;
                    mOrigMouseDownY = (Cursor.Position.Y - (Parent.Top + 30)) / mZoomFactor - mCurrentY;

                }
                else if (mMode == MouseMode.ZoomWindow)
                {
                    SaveThisView();
                    mWinZoom = true;

                    // Window zoom records the press point; OnMouseMove turns it into a normalized
                    // rectangle and OnMouseUp zooms to it.
                    mOrigMouseDownX = e.X;
                    mOrigMouseDownY = e.Y;

                    mMouseMoveX = 0;
                    mMouseMoveY = 0;
                    mMouseDownX = e.X;
                    mMouseDownY = e.Y;
                }
            }

            else if (e.Button == MouseButtons.Middle)
            {
                // Middle click moves the world point under the pointer to the panel centre.
                // Example: width 800, click at x 500, zoom 2: CurrentX -= (500 - 400) / 2 = 50.
                if (!mWinZoom && !mMove && !mButtonZoom && !mRotate)
                {
                    SaveThisView();
                    mCurrentX -= (e.X - Width / 2) / mZoomFactor;
                    mCurrentY -= (e.Y - Height / 2) / mZoomFactor;
                }
            }

            if (Mode == MouseMode.Interaction)
            {
                bool checkIfIsOnObject = false;
                int higherOrder = -1;

                // Scans from the end of the list and keeps the object under the pointer with the
                // highest GetObjectOrder. The strict < means the later list entry wins a tie.
                for (int i = mInteractiveObjects.Count - 1 ; i >= 0; i--)
                {
                    if (GetObject((string)
                        mInteractiveObjects[i]).
                        IsPointOver(e.X, e.Y,
                                    ClientRectangle,
                                    ZoomFactor,
                                    CurrentX,
                                    CurrentY,
                                    GetGraphics()
                                    ) &&
                        higherOrder < GetObjectOrder((string)mInteractiveObjects[i]))
                    {
                        checkIfIsOnObject = true;
                        InteractiveObject = (string)mInteractiveObjects[i];
                        higherOrder = GetObjectOrder((string)mInteractiveObjects[i]);
                    }
                }

                if (checkIfIsOnObject)
                {
                    // Reassigning Mode raises ViewModeChanged even when the mode stays
                    // Interaction.
                    Mode = MouseMode.Interaction;
                }
                else
                {
                    Mode = MouseMode.Pan;
                }

                if (Mode == MouseMode.Interaction)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                                               MouseButton.Left,
                                               MouseEvent.MouseDown));
                        }
                    }
                    else if (e.Button == MouseButtons.Middle)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                                               MouseButton.Middle,
                                               MouseEvent.MouseDown));
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                                               MouseButton.Right,
                                               MouseEvent.MouseDown));
                        }
                    }
                }
            }
            Invalidate();

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Release handling: settle a press on a probe, end the active gesture, drop a dragged
        /// probe, lift the pointer confinement, and report interactive MouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {

            mCursorPosition.X = e.X;
            mCursorPosition.Y = e.Y;

            // A press on a docked probe that did not turn into a drag becomes Selected here, and
            // every other selected probe goes back to Docked. mOverProbe is the last probe
            // hovered, not reset.
            if (mOverProbe >= 0)
            {
                if (Mode == MouseMode.OverProbe ||
                    mMode == MouseMode.Pan)
                {
                    for (int i = 0; i < mProbes.Count; i++)
                    {
                        if (mOverProbe != i &&
                            ((LVProbe)mProbes[i]).State ==
                            ProbeState.Selected)
                        {
                            ((LVProbe)mProbes[i]).State = ProbeState.Docked;
                        }
                    }

                    if (((LVProbe)mProbes[mOverProbe]).State ==
                       ProbeState.DockedDragOrSelected)
                    {
                        ((LVProbe)mProbes[mOverProbe]).State = ProbeState.Selected;
                        Refresh();
                    }
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // Ending a pan shows the pan cursor, not the cursor saved by the Ctrl path;
                // OnKeyUp restores that one when Ctrl is released.
                if (mMove)
                {
                    Cursor = mCursorPan;
                    mMove = false;
                    mMouseMoveX = 0;
                    mMouseMoveY = 0;
                    mMouseDownX = 0;
                    mMouseDownY = 0;
                }
                else if (mButtonZoom)
                {
                    mButtonZoom = false;
                    mOrigMouseDownY = 0;
                    mMouseMoveY = 0;
                    mMouseDownY = 0;
                }
                else if (mRotate)
                {

                    // Commits the rotation: the pivot and the angle change are appended so every
                    // later paint replays them, and mOldAngle catches up so the next change starts
                    // from 0.
                    PointF pointRotation = new PointF(mOrigMouseDownX, mOrigMouseDownY);
                    mRotatePointFArray.Add(pointRotation);
                    mRotateAngleArray.Add(mAngle - mOldAngle);

                    mRotate = false;
                    mIsRotate = false;
                    mMouseDownX = 0;
                    mMouseDownY = 0;
                    mMouseMoveX = 0;
                    mOrigMouseDownX = 0;
                    mOrigMouseDownY = 0;
                    mOldAngle = mAngle;
                }
                else if (mWinZoom)
                {
                    // Scales the longer side of the rubber band, compared in pixels, to fill the
                    // matching panel side, and centres the band along the other side. Example:
                    // panel 800 by 600, band 200 by 100 at (100, 50), zoom 1: ratio 4, zoom 4,
                    // translY = (600 / 4 - 100) / 2 = 25, so the band's left edge lands at x 0 and
                    // the band is centred vertically.
                    float finalWidth = 0;
                    float finalHeight = 0;
                    float selectionSize = 0;
                    float translX = 0;
                    float translY = 0;
                    float initialZoomFactor = mZoomFactor;
                    float zoomFactor = 0;

                    if (mMouseMoveX >= mMouseMoveY)
                    {
                        finalWidth = Size.Width;
                        finalHeight = Size.Height;
                        selectionSize = mMouseMoveX;

                        // A click without dragging leaves the band 0 wide, so the ratio is
                        // infinite for floats and the zoom goes to the maximum.
                        zoomFactor = Size.Width / mMouseMoveX;

                        if (mZoomFactor * zoomFactor > mMaxZoomFactor)
                        {
                            mZoomFactor = mMaxZoomFactor;
                            zoomFactor = mZoomFactor / initialZoomFactor;
                        }
                        else
                        {
                            mZoomFactor *= zoomFactor;
                            zoomFactor = finalWidth / mMouseMoveX;
                        }

                        translY = ((finalHeight / zoomFactor) - mMouseMoveY) / 2;

                        if (translY < 0)
                        {
                            translY = 0;
                        }
                    }
                    else
                    {
                        finalWidth = Size.Height;
                        finalHeight = Size.Width;
                        selectionSize = mMouseMoveY;

                        zoomFactor = Size.Height / mMouseMoveY;

                        if (mZoomFactor * zoomFactor > mMaxZoomFactor)
                        {
                            mZoomFactor = mMaxZoomFactor;
                            zoomFactor = mZoomFactor / initialZoomFactor;
                        }
                        else
                        {
                            mZoomFactor *= zoomFactor;
                            zoomFactor = finalWidth / mMouseMoveY;
                        }

                        translX = ((finalHeight / zoomFactor) - mMouseMoveX) / 2;

                        if (translX < 0)
                        {
                            translX = 0;
                        }
                    }

                    // At the maximum the band cannot fill the panel, so it is also centred along
                    // its long side using the space left over.
                    if (mZoomFactor == mMaxZoomFactor)
                    {
                        if (translX == 0)
                        {
                            if (initialZoomFactor == mMaxZoomFactor)
                            {
                                translX = (finalWidth - selectionSize) / 2;
                            }
                            else
                            {
                                translX = ((finalWidth - selectionSize) / 2) / zoomFactor;
                            }
                        }
                        else if (initialZoomFactor == mMaxZoomFactor)
                        {
                            translY = (finalWidth - selectionSize) / 2;
                        }
                        else
                        {
                            translY = ((finalWidth - selectionSize) / 2) / zoomFactor;
                        }
                    }

                    // The offset moves in world units of the zoom that was in effect before this
                    // zoom, since the band was drawn at that zoom.
                    mCurrentX -= (mMouseDownX - translX) / initialZoomFactor;
                    mCurrentY -= (mMouseDownY - translY) / initialZoomFactor;

                    Invalidate();

                    mWinZoom = false;
                    mMouseMoveX = 0;
                    mMouseMoveY = 0;
                    mOrigMouseDownX = 0;
                    mOrigMouseDownY = 0;
                    mMouseDownX = 0;
                    mMouseDownY = 0;
                }

                else if (mDragProbeIndice >= 0 &&
                Mode == MouseMode.Probe)
                {
                    // A dropped probe is docked if it is stuck to a test point, or if it was
                    // picked up from a docked position, in which case it keeps its old test point.
                    // A probe still in Dragging keeps following the pointer.
                    if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                            ProbeState.Sticked)
                    {
                        DockProbe();
                    }
                    else if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                            ProbeState.DockedDragging)
                    {
                        DockProbe();
                    }

                    Refresh();
                }
            }

            if(!mIsContinuousScreen)
            {
                // An empty rectangle lifts the confinement set in OnMouseDown.
                Cursor.Clip = new Rectangle(0, 0, 0, 0);
            }

            // Repeats the OnMouseDown hit test at the release point and reports MouseUp for the
            // object found.
            if (Mode == MouseMode.Interaction)
            {
                bool checkIfIsOnObject = false;
                int higherOrder = -1;

                for (int i = mInteractiveObjects.Count - 1; i >= 0; i--)
                {
                    if (GetObject((string)mInteractiveObjects[i]).IsPointOver(e.X, e.Y, ClientRectangle, ZoomFactor, CurrentX, CurrentY, GetGraphics()) && higherOrder < GetObjectOrder((string)mInteractiveObjects[i]))
                    {
                        checkIfIsOnObject = true;
                        InteractiveObject = (string)mInteractiveObjects[i];
                        higherOrder = GetObjectOrder((string)mInteractiveObjects[i]);
                    }
                }

                if (checkIfIsOnObject)
                {
                    Mode = MouseMode.Interaction;
                }
                else
                {
                    Mode = MouseMode.Pan;
                }

                if (Mode == MouseMode.Interaction)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                               MouseButton.Left,
                               MouseEvent.MouseUp));
                        }
                    }
                    else if (e.Button == MouseButtons.Middle)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                               MouseButton.Middle,
                               MouseEvent.MouseUp));
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        if (InteractiveMouseClick != null)
                        {
                            InteractiveMouseClick(this,
                            new LVInteractionEventArgs(InteractiveObject,
                               MouseButton.Right,
                               MouseEvent.MouseUp));
                        }
                    }
                }
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Reports a double click on the object found by the latest hit test, with the button of
        /// the latest press.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (Mode == MouseMode.Interaction)
            {
                if (mLastButton == MouseButton.Left)
                {
                    if (InteractiveMouseClick != null)
                    {
                        InteractiveMouseClick(this,
                        new LVInteractionEventArgs(InteractiveObject,
                        MouseButton.Left,
                        MouseEvent.DoubleClick));
                    }
                }
                else if (mLastButton == MouseButton.Middle)
                {
                    if (InteractiveMouseClick != null)
                    {
                        InteractiveMouseClick(this,
                        new LVInteractionEventArgs(InteractiveObject,
                        MouseButton.Middle,
                        MouseEvent.DoubleClick));
                    }
                }
                else if (mLastButton == MouseButton.Right)
                {
                    if (InteractiveMouseClick != null)
                    {
                        InteractiveMouseClick(this,
                        new LVInteractionEventArgs(InteractiveObject,
                        MouseButton.Right,
                        MouseEvent.DoubleClick));
                    }
                }
            }

            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Computes pointer deltas, applies the active gesture, moves or sticks a dragged probe,
        /// and updates hover detection for interactive objects and probes, in that order.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // During a window zoom the deltas are computed later from the fixed press point.
            // Button zoom does not track X and rotation does not track Y.
            if (!mWinZoom)
            {
                if (!mButtonZoom)
                {

                    if (mIsContinuousScreen)
                    {
                        // The horizontal bounds of the whole desktop are the extremes over all
                        // screens, starting from 0.
                        Screen[] allScreens = Screen.AllScreens;
                        int minX = 0;
                        int maxX = 0;

                        for (int i = 0; i < allScreens.Length; i++)
                        {
                            Screen tempScreen = (Screen)allScreens.GetValue(i);

                            if (tempScreen.Bounds.X < minX)
                            {
                                minX = tempScreen.Bounds.X;
                            }
                            if (tempScreen.Bounds.X + tempScreen.Bounds.Width > maxX)
                            {
                                maxX = tempScreen.Bounds.X + tempScreen.Bounds.Width;
                            }
                        }

                        // Within 2 pixels of an edge the pointer jumps to the opposite edge, and
                        // the reference is moved with it, so the delta is about one pixel instead
                        // of a full desktop width.
                        if (Cursor.Position.X > maxX - 2)
                        {
                            Cursor.Position = new Point(minX + 2, Cursor.Position.Y);
                            mMouseDownX = Cursor.Position.X - 1;
                        }
                        else if (Cursor.Position.X < minX + 1)
                        {
                            Cursor.Position = new Point(maxX - 2, Cursor.Position.Y);
                            mMouseDownX = Cursor.Position.X + 1;
                        }

                        mMouseMoveX = Cursor.Position.X - mMouseDownX;
                    }
                    else
                    {
                        mMouseMoveX = (float)e.X - mMouseDownX;
                    }
                }

                if (!mRotate)
                {
                    if (mIsContinuousScreen)
                    {
                        Screen[] allScreens = Screen.AllScreens;
                        int minY = 0;
                        int maxY = 0;

                        for (int i = 0; i < allScreens.Length; i++)
                        {
                            Screen tempScreen = (Screen)allScreens.GetValue(i);

                            if (tempScreen.Bounds.Y < minY)
                            {
                                minY = tempScreen.Bounds.Y;
                            }
                            if (tempScreen.Bounds.Y + tempScreen.Bounds.Height > maxY)
                            {
                                maxY = tempScreen.Bounds.Y + tempScreen.Bounds.Height;
                            }
                        }

                        if (Cursor.Position.Y > maxY - 2)
                        {
                            Cursor.Position = new Point(Cursor.Position.X, minY + 2);
                            mMouseDownY = Cursor.Position.Y - 1;
                        }
                        else if (Cursor.Position.Y < minY + 1)
                        {
                            Cursor.Position = new Point(Cursor.Position.X, maxY - 2);
                            mMouseDownY = Cursor.Position.Y + 1;
                        }

                        mMouseMoveY = Cursor.Position.Y - mMouseDownY;
                    }
                    else
                    {
                        mMouseMoveY = (float)e.Y - mMouseDownY;
                    }
                }
            }

            // Pan moves the offset by the pixel delta divided by the zoom, halved with Shift.
            // Example: 40 pixels at zoom 4 gives 10 units, or 5 with Shift.
            if (mMove)
            {
                if (mShiftKeyPressed)
                {
                    mCurrentX += mMouseMoveX / mZoomFactor / 2;
                    mCurrentY += mMouseMoveY / mZoomFactor / 2;
                }
                else
                {
                    mCurrentX += mMouseMoveX / mZoomFactor;
                    mCurrentY += mMouseMoveY / mZoomFactor;
                }

                // Resetting the reference makes the next delta count only the movement since this
                // event.
                if (mIsContinuousScreen)
                {
                    mMouseDownX = Cursor.Position.X;
                    mMouseDownY = Cursor.Position.Y;
                }
                else
                {
                    mMouseDownX = (float)e.X;
                    mMouseDownY = (float)e.Y;
                }

                Invalidate();
            }

            else if (mButtonZoom)
            {
                // Moving up zooms in and moving down zooms out by one step per event, a sixth of a
                // step with Shift. The limit check always uses the full step, and zooming out
                // below the minimum is clamped.
                float factor = mZoomFactor;
                if (mMouseMoveY < 0)
                {
                    if (mZoomFactor + mZoomStepFactor <= mMaxZoomFactor)
                    {
                        if (mShiftKeyPressed)
                        {
                            mZoomFactor += mZoomStepFactor / 6;
                        }
                        else
                        {
                            mZoomFactor += mZoomStepFactor;
                        }
                    }
                }
                else if (mMouseMoveY > 0)
                {
                    if (mZoomFactor - mZoomStepFactor >= mMinZoomFactor)
                    {
                        if (mShiftKeyPressed)
                        {
                            mZoomFactor -= mZoomStepFactor / 6;
                        }
                        else
                        {
                            mZoomFactor -= mZoomStepFactor;
                        }
                    }
                    else
                    {
                        mZoomFactor = mMinZoomFactor;
                    }
                }

                // Same fixed-point correction as the wheel, using the anchor set at the press.
                mCurrentX += mOrigMouseDownX - mOrigMouseDownX / factor - (mOrigMouseDownX - mOrigMouseDownX / mZoomFactor);
                mCurrentY += mOrigMouseDownY - mOrigMouseDownY / factor - (mOrigMouseDownY - mOrigMouseDownY / mZoomFactor);

                if (mIsContinuousScreen)
                {
                    mMouseDownY = Cursor.Position.Y;
                }
                else
                {
                    mMouseDownY = (float)e.Y;
                }

                Invalidate();
            }
            else if (mRotate)
            {
                // One degree per move event in the direction of the horizontal movement, whatever
                // the distance moved, wrapping within 0 to 359.
                if (mMouseMoveX > 0)
                {
                    mAngle += 1;

                    if (mAngle > MAX_ANGLE)
                    {
                        mAngle = 0;
                    }
                }
                else if (mMouseMoveX < 0)
                {
                    mAngle -= 1;

                    if (mAngle < 0)
                    {
                        mAngle = MAX_ANGLE;
                    }
                }

                // Makes the next paint add the angle change not yet recorded and draw the pivot
                // marker.
                mIsRotate = true;

                if (mIsContinuousScreen)
                {
                    mMouseDownX = Cursor.Position.X;
                }
                else
                {
                    mMouseDownX = (float)e.X;
                }
                Invalidate();
            }
            else if (mWinZoom)
            {
                // Normalizes the rubber band: mMouseDownX and mMouseDownY become its top-left
                // corner and the deltas its width and height, whichever way the pointer was
                // dragged.
                mMouseMoveX = (float)e.X - mOrigMouseDownX;
                mMouseMoveY = (float)e.Y - mOrigMouseDownY;

                if (mMouseMoveX > 0)
                {
                    mMouseDownX = mOrigMouseDownX;
                    if (mMouseMoveY > 0)
                    {
                        mMouseDownY = mOrigMouseDownY;
                    }
                    if (mMouseMoveY < 0)
                    {
                        mMouseDownY = (float)e.Y;
                    }
                }
                else
                {
                    mMouseDownX = (float)e.X;
                    if (mMouseMoveY > 0)
                    {
                        mMouseDownY = mOrigMouseDownY;
                    }
                    else
                    {
                        mMouseDownY = (float)e.Y;
                    }
                }
                mMouseMoveX = System.Math.Abs(mMouseMoveX);
                mMouseMoveY = System.Math.Abs(mMouseMoveY);
                Invalidate();

            }

            // While a probe is dragged, the test point nearest its tip, not the pointer, is
            // searched for; StickProbe decides whether the probe can attach to it.
            if (mDragProbeIndice >= 0 && Mode == MouseMode.Probe &&
                (((LVProbe)mProbes[mDragProbeIndice]).State ==
                    ProbeState.Dragging ||
                ((LVProbe)mProbes[mDragProbeIndice]).State ==
                    ProbeState.DockedDragging))
            {
                Point extremity = ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.ExtremityFromGrab(new Point(e.X, e.Y));

                LVTestPoint TP =
                FindNearTestPoint(extremity.X, extremity.Y);

                if (TP != null)
                {
                    StickProbe(TP);
                }

                Invalidate();
            }
            else if (mDragProbeIndice >= 0 && Mode == MouseMode.Probe &&
                ((LVProbe)mProbes[mDragProbeIndice]).State ==
                    ProbeState.Sticked)
            {
                // A stuck probe comes loose when a single move is 10 pixels or more from the
                // previous position, which is updated only at the end of this method. Example: a
                // move of (6, 8) is exactly 10 and unsticks it.
                Point delta = new Point(e.X - mCursorPosition.X, e.Y - mCursorPosition.Y);

                if ((int)Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y) >= 10)
                {
                    UnStickProbe();
                }

                Invalidate();
            }

            else if (mDragProbeIndice >= 0)
            {
                // The first move after a press on a docked probe turns it into a drag:
                // UnDockedProbe is raised, the previous mode is saved, and the mode becomes Probe.
                if (Mode == MouseMode.OverProbe ||
                    mMode == MouseMode.Pan)
                {
                    if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                       ProbeState.DockedDragOrSelected)
                    {
                        ((LVProbe)mProbes[mDragProbeIndice]).State = ProbeState.DockedDragging;

                        if (UnDockedProbe != null)
                        {
                            UnDockedProbe(
                                        this,
                                        new LVProbeEventArgs(
                                            mDragProbeIndice,
                                            ((LVProbe)mProbes[mDragProbeIndice]).TP.TP,
                                            ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Instrument));
                        }


                        mLastMode = Mode;
                        Mode = MouseMode.Probe;
                        Invalidate();
                    }
                }
            }

            // Hover detection runs only with no button pressed in Pan mode, or in Interaction
            // mode; it uses the same topmost-by-order rule as OnMouseDown.
            if (mMode == MouseMode.Pan &&
                e.Button == MouseButtons.None ||
                mMode == MouseMode.Interaction)
            {
                bool checkIfIsOnObject = false;
                int higherOrder = -1;

                for (int i = mInteractiveObjects.Count - 1; i >= 0; i--)
                {
                    if (GetObject((string)mInteractiveObjects[i]).IsPointOver(e.X, e.Y, ClientRectangle, ZoomFactor, CurrentX, CurrentY, GetGraphics()) && higherOrder < GetObjectOrder((string)mInteractiveObjects[i]))
                    {
                        checkIfIsOnObject = true;
                        InteractiveObject = (string)mInteractiveObjects[i];
                        higherOrder = GetObjectOrder((string)mInteractiveObjects[i]);
                    }
                }

                if (checkIfIsOnObject)
                {
                    Mode = MouseMode.Interaction;
                }
                else
                {
                    Mode = MouseMode.Pan;
                }
            }

            // Runs after the interactive check; once that check has chosen Interaction this test
            // is skipped, so interactive objects take precedence over probes under the pointer.
            if (mMode == MouseMode.Pan &&
               e.Button == MouseButtons.None ||
               Mode == MouseMode.OverProbe)
            {
                bool overProbe = false;

                for (int i = 0; i < mProbes.Count; i++)
                {
                    if (((LVProbe)mProbes[i]).State == ProbeState.Docked ||
                        ((LVProbe)mProbes[i]).State == ProbeState.Selected)
                    {
                        Point extremity = ((LVProbe)mProbes[i]).ProbeImage.OrigineFromExtremity(GetTPPosition(((LVProbe)mProbes[i]).TP));

                        extremity = new Point(e.X - extremity.X,
                                             e.Y - extremity.Y);

                        if (((LVProbe)mProbes[i]).ProbeImage.IsPointOnProbe(extremity))
                        {
                            overProbe = true;
                            mOverProbe = i;
                        }
                    }
                }

                if (overProbe)
                {
                    Mode = MouseMode.OverProbe;
                }
                else
                {
                    Mode = MouseMode.Pan;
                }
            }

            // Updated only now, so that the unstick distance above is measured from the previous
            // event.
            mCursorPosition.X = e.X;
            mCursorPosition.Y = e.Y;

            // In Probe mode every move repaints so that the dragged image follows the pointer.
            if (Mode == MouseMode.Probe)
            {
                Invalidate();
            }

            base.OnMouseMove(e);
        }



        #endregion

        #endregion

        #region Utility Methods To Segregate

        /// <summary>
        /// Searches every layer for objects whose exact runtime type is LVTestPoint, so subclasses
        /// are skipped. Among those near (x, y) it returns the one at the smallest distance, or
        /// null if none is near. A tie keeps the first found.
        /// </summary>
        protected LVTestPoint FindNearTestPoint(int x, int y)
        {
            LVVectorObject vectorObject;
            LVTestPoint TP = null;

            float distance = -1;
            for (int i = 0; i < mLVGraphicLayerColl.Count; i++)
            {

                for (int j = 0; j < ((LVGraphicLayer)mLVGraphicLayerColl[i]).Count; j++)
                {
                    vectorObject = ((LVGraphicLayer)mLVGraphicLayerColl[i])[j];
                    if (typeof(LVTestPoint) == vectorObject.GetType())
                    {
                        if (IsPointNearTP((LVTestPoint)vectorObject, x, y))
                        {
                            // A negative distance marks that no candidate has been taken yet.
                            if (distance < 0)
                            {
                                TP = (LVTestPoint)vectorObject;
                                distance = GetDistanceFromPoint(TP, x, y);
                            }
                            else
                            {
                                if (GetDistanceFromPoint((LVTestPoint)vectorObject, x, y) < distance)
                                {
                                    TP = (LVTestPoint)vectorObject;
                                    distance = GetDistanceFromPoint(TP, x, y);
                                }
                            }
                        }
                    }
                }
            }
            return TP;
        }

        /// <summary>
        /// Distance as computed by the test point for the current zoom and offsets.
        /// </summary>
        public float GetDistanceFromPoint(LVTestPoint lTP, int x, int y)
        {
            return lTP.GetDistanceFromPoint(x, y, ZoomFactor, CurrentX, CurrentY);
        }

        /// <summary>
        /// True as soon as any probe is in a state other than NotInUse, including a probe that is
        /// only being dragged.
        /// </summary>
        public bool HasActiveProbes()
        {
            foreach (LVProbe probe in mProbes)
            {
                if (probe.State != ProbeState.NotInUse)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The named object must be a test point or missing; a name that is not found yields false.
        /// </summary>
        protected bool IsPointNearTP(string aName, int x, int y)
        {
            LVTestPoint lTP = (LVTestPoint)GetObject(aName);
            if (lTP != null)
            {
                return lTP.IsPointNearTP(x, y, ClientRectangle, ZoomFactor, CurrentX, CurrentY, GetGraphics());
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A name that is not found yields (0, 0) rather than an error.
        /// </summary>
        protected Point GetTPPosition(string aName)
        {
            LVTestPoint lTP = (LVTestPoint)GetObject(aName);
            if (lTP != null)
            {
                return lTP.
                GetDockPosition(ZoomFactor,
                                CurrentX,
                                CurrentY);
            }

            return new Point(0, 0);
        }

        protected bool IsPointNearTP(LVTestPoint TP, int x, int y)
        {
            return TP.IsPointNearTP(x, y, ClientRectangle,
            ZoomFactor, CurrentX, CurrentY, GetGraphics());
        }

        protected Point GetTPPosition(LVTestPoint TP)
        {
            return TP.GetDockPosition(ZoomFactor, CurrentX, CurrentY);
        }

        /// <summary>
        /// Returns a stuck probe to plain dragging and keeps its test point reference; only acts in
        /// Probe mode.
        /// </summary>
        protected void UnStickProbe()
        {
            if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                ProbeState.Sticked &&
                Mode == MouseMode.Probe)
            {
                ((LVProbe)mProbes[mDragProbeIndice]).State =
                ProbeState.Dragging;
            }
        }

        /// <summary>
        /// Sticks the dragged probe to TP only if TP supports all instrument bits of the probe and
        /// no other docked probe with the same instrument holds the same TP value. Example:
        /// Instruments 0b0110 accepts a probe of 0b0010 but not one of 0b1000.
        /// </summary>
        protected void StickProbe(LVTestPoint TP)
        {
            if (mDragProbeIndice >= 0 && Mode == MouseMode.Probe)
            {
                if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                    ProbeState.Dragging ||
                    ((LVProbe)mProbes[mDragProbeIndice]).State ==
                    ProbeState.DockedDragging)
                {
                    if ((TP.Instruments &
                        ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Instrument) ==
                            ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Instrument)
                    {
                        // A probe being re-dragged is in DockedDragging, not Docked, so it does
                        // not block sticking back to its own test point.
                        bool unique = true;
                        for (int i = 0; i < mProbes.Count; i++)
                        {
                            if (((LVProbe)mProbes[i]).State == ProbeState.Docked &&
                                ((LVProbe)mProbes[i]).TP.TP == TP.TP &&
                                ((LVProbe)mProbes[i]).ProbeImage.Instrument ==
                                ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Instrument)
                            {
                                unique = false;
                            }
                        }

                        if (unique)
                        {
                            ((LVProbe)mProbes[mDragProbeIndice]).TP = TP;
                            ((LVProbe)mProbes[mDragProbeIndice]).State =
                            ProbeState.Sticked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Docks a stuck or re-dragged probe that has a test point and raises DockedProbe.
        /// </summary>
        protected void DockProbe()
        {
            if (mDragProbeIndice >= 0 && Mode == MouseMode.Probe)
            {
                if (((LVProbe)mProbes[mDragProbeIndice]).State ==
                        ProbeState.DockedDragging ||
                        ((LVProbe)mProbes[mDragProbeIndice]).State ==
                        ProbeState.Sticked)
                {
                    if (((LVProbe)mProbes[mDragProbeIndice]).TP != null)
                    {
                        ((LVProbe)mProbes[mDragProbeIndice]).State =
                        ProbeState.Docked;

                        if (DockedProbe != null)
                        {
                            DockedProbe(
                                this,
                                new LVProbeEventArgs(
                                    mDragProbeIndice,
                                    ((LVProbe)mProbes[mDragProbeIndice]).TP.TP,
                                    ((LVProbe)mProbes[mDragProbeIndice]).ProbeImage.Instrument));
                        }
                    }
                }
            }
            // The mode is restored whether or not docking took place.
            Mode = mLastMode;
        }

        /// <summary>
        /// Pushes the current zoom and offsets onto the view stack, newest at index 0. When the
        /// stack is full the oldest entries, at the end, are removed first. Example: limit 3 with 3
        /// entries drops one and then inserts, leaving 3. Nothing is saved while the limit is 0 or
        /// below.
        /// </summary>
        protected void SaveThisView()
        {
            if (mMaxPreviousViews > 0)
            {
                while (mPreviousViews.Count >= mMaxPreviousViews)
                {
                    mPreviousViews.RemoveAt(mPreviousViews.Count - 1);
                }

                mPreviousViews.Insert(0, new LVPreviousView(mZoomFactor,
                                                    mCurrentX, mCurrentY));

                // The count becomes 1 only when the stack was empty before, so this marks the
                // empty to non-empty transition.
                if (mPreviousViews.Count == 1)
                {
                    if (PreviousViewsNotEmpty != null)
                    {
                        PreviousViewsNotEmpty(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Fires only for a menu of exactly type LVDrawingContextMenu. It collects every
        /// interactive object under the last pointer position, without the order filter used by
        /// clicks, and starts from the end of the list.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            if (ContextMenu.GetType() == typeof(LVDrawingContextMenu))
            {
                if (DrawingContextMenuPop != null)
                {
                    ArrayList names = new ArrayList();

                    for (int i = mInteractiveObjects.Count - 1; i >= 0; i--)
                    {
                        if (GetObject((string)mInteractiveObjects[i]).IsPointOver(mCursorPosition.X, mCursorPosition.Y, ClientRectangle, ZoomFactor, CurrentX, CurrentY, GetGraphics()))
                        {
                            names.Add((string)mInteractiveObjects[i]);
                        }
                    }

                    string[] nameTable;

                    // With nothing under the pointer, a single localized text stands in the name
                    // list, so the list passed on is never empty.
                    if (names.Count > 0)
                    {
                        nameTable = (string[])names.ToArray(typeof(string));
                    }
                    else
                    {

                        nameTable = new string[1];
                        nameTable[0] = LVLanguage.GetText("LKEY_1", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    int overProbeIndice;

                    // A probe index is passed only while the pointer is over a probe; otherwise
                    // -1.
                    if (Mode == MouseMode.OverProbe)
                    {
                        overProbeIndice = mOverProbe;
                    }
                    else
                    {
                        overProbeIndice = -1;
                    }

                    DrawingContextMenuPop(this, new LVContextMenuPopEventArgs(nameTable, overProbeIndice));
                }
            }
        }

        #endregion
    }
}
