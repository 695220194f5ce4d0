/*
 * Fits its layered drawing to the client area and paints it through a screen-sized buffer.
 * FitToWindow computes a zoom for each axis from the drawing's bounding box, clamps both, and
 * keeps the smaller as the uniform zoom. It then sets the offset so the drawing is centered or,
 * when stretching is allowed, so each axis fills on its own. The fitted size and origin in
 * mLargeur, mHauteur, mX and mY tell OnPaint where to copy the buffer. They start at -1 so the
 * first paint fits before drawing, and size changes refit when AutoResize is on.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using RaltaLia.Drawing;

namespace  RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LVAdvancedDisplayPanel.
	/// </summary>
	internal class LVAdvancedDisplayPanel : LV2DDisplayPanel
	{
		protected bool mAutoResize;
		protected int mMargin;
		protected bool mAllowStretch;

		private float mLargeur;
		private float mHauteur;
		private float mX;
		private float mY;
		private float mZoomX;
		private float mZoomY;

		public LVAdvancedDisplayPanel():base()
		{
			// Lets the control do all of its own painting, through a double buffer, inside the
			// paint message.
			this.SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer,true);

			mMaxZoomFactor = 4000;
			mMinZoomFactor = 1;

			mAutoResize = true;
			mAllowStretch = false;

			mMargin = 5;
			
			this.BorderStyle = BorderStyle.Fixed3D;

			// All four at -1 means no fit has run yet; OnPaint checks this so that it fits on its
			// first call.
			mLargeur = -1;
			mHauteur = -1;
			mX = -1;
			mY = -1;

			mZoomX = mZoomFactor;
			mZoomY = mZoomFactor;
		}

		public void FitToWindow()
		{
			// Without layers or a parent, nothing changes.
			if (this.mLVGraphicLayerColl.Count > 0 && this.Parent != null)
			{	
				RectangleF bBox = LVDrawingBoundingBox.GetDrawingBoundingBox(this.mLVGraphicLayerColl);
				float eWidth = bBox.Width;
				float eHeight = bBox.Height;

				// Example: a 400x300 client and a 200x50 bounding box give zoomX 2 and zoomY 6, so
				// after clamping to [mMinZoomFactor, mMaxZoomFactor] the uniform zoom is 2.
				mZoomX = (float) this.ClientSize.Width / eWidth;
				mZoomY = (float) this.ClientSize.Height / eHeight;

				if (mZoomX < mMinZoomFactor)
					mZoomX = mMinZoomFactor;
				else if (mZoomX > mMaxZoomFactor)
					mZoomX = mMaxZoomFactor;

				if (mZoomY < mMinZoomFactor)
					mZoomY = mMinZoomFactor;
				else if (mZoomY > mMaxZoomFactor)
					mZoomY = mMaxZoomFactor;

				if (mZoomX > mZoomY)
					mZoomFactor = mZoomY;
				else 
					mZoomFactor = mZoomX;

				float bBoxX = bBox.X;
				float bBoxY = bBox.Y;

				if(mAllowStretch)
				{
					// When stretched, each axis uses its own zoom and fills the client area, so no
					// centering term is added.
					mCurrentX =   (float) this.ClientRectangle.X / mZoomX- bBoxX ;	
					mCurrentY =   (float) this.ClientRectangle.Y / mZoomY - bBoxY;
				}
				else
				{
					// The offset is in drawing units: it moves the box origin to zero and adds
					// half the spare space. With the numbers above, mCurrentY = -bBoxY +
					// (300/2-50)/2 = -bBoxY+50, which the zoom of 2 turns into 100 pixels,
					// centering the 100-pixel-tall drawing in 300.
					mCurrentX =   (float) this.ClientRectangle.X / mZoomFactor- bBoxX + (float) (this.ClientSize.Width / mZoomFactor - eWidth) / 2;	
					mCurrentY =   (float) this.ClientRectangle.Y / mZoomFactor - bBoxY + (float) (this.ClientSize.Height / mZoomFactor - eHeight) / 2;
				}

				// Fitted pixel size of the drawing, used by OnPaint when it copies the buffer.
				mLargeur = eWidth * mZoomFactor;
				mHauteur = eHeight * mZoomFactor;

				mX = this.ClientRectangle.X;
				mY = this.ClientRectangle.Y;


				this.Invalidate();
			}
		}

		public void FitToWindow(object paramObject)
		{
			if (paramObject != null && this.Parent != null)
			{	
				RectangleF bBox;
				// Anything that is not an LVVectorObject is cast to LVGraphicLayer, so any other
				// type throws InvalidCastException.
				if(paramObject is LVVectorObject)
					bBox = ((LVVectorObject)paramObject).GetBoundingBox();
				else
					bBox = LVDrawingBoundingBox.GetDrawingBoundingBox(new ArrayList() {(LVGraphicLayer) paramObject});

				float eWidth = bBox.Width;
				float eHeight = bBox.Height;

				// Adding a quarter of the size leaves a margin: a 200-wide box in a 400-wide
				// client gets zoom 400/250 = 1.6 instead of 2. Centering below still uses the
				// unpadded size, so the margin is split evenly on both sides.
				mZoomX = (float) this.ClientSize.Width / (eWidth + ((float) bBox.Width / 4));
				mZoomY = (float) this.ClientSize.Height / (eHeight + ((float) bBox.Height / 4));

				if (mZoomX < mMinZoomFactor)
					mZoomX = mMinZoomFactor;
				else if (mZoomX > mMaxZoomFactor)
					mZoomX = mMaxZoomFactor;

				if (mZoomY < mMinZoomFactor)
					mZoomY = mMinZoomFactor;
				else if (mZoomY > mMaxZoomFactor)
					mZoomY = mMaxZoomFactor;

				if (mZoomX > mZoomY)
					mZoomFactor = mZoomY;
				else 
					mZoomFactor = mZoomX;

				float bBoxX = bBox.X;
				float bBoxY = bBox.Y;

				if(mAllowStretch)
				{
					mCurrentX =   (float) this.ClientRectangle.X / mZoomX- bBoxX ;	
					mCurrentY =   (float) this.ClientRectangle.Y / mZoomY - bBoxY;
				}
				else
				{
					mCurrentX =   (float) this.ClientRectangle.X / mZoomFactor - bBoxX + (float) (this.ClientSize.Width / mZoomFactor - eWidth) / 2;	
					mCurrentY =   (float) this.ClientRectangle.Y / mZoomFactor - bBoxY + (float) (this.ClientSize.Height / mZoomFactor - eHeight) / 2;
				}

				mLargeur = eWidth * mZoomFactor;
				mHauteur = eHeight * mZoomFactor;

				mX = this.ClientRectangle.X;
				mY = this.ClientRectangle.Y;

				this.Invalidate();
			}
		}


		public void SetZoomBounds(float min, float max)
		{
			// Scales the given bounds by how many times the drawing fits on the primary screen:
			// min by width, max by height. A 1920x1080 screen and a 960x540 drawing turn min 1 and
			// max 4 into 2 and 8. The current zoom is not refit here.
			Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
			RectangleF drawingBounds = LVDrawingBoundingBox.GetDrawingBoundingBox(mLVGraphicLayerColl);
			mMinZoomFactor = min * (screenBounds.Width / drawingBounds.Width);
			mMaxZoomFactor = max * (screenBounds.Height / drawingBounds.Height);
		}

		public bool AutoResize
		{
			get{return mAutoResize;}
			set{mAutoResize = value;}
		}

		public int Margin
		{
			get{return mMargin;}
			set{mMargin = value;}
		}

		public bool AllowStretch
		{
			get{return mAllowStretch;}
			set
			{
				mAllowStretch = value;
				// Refits at once so the new mode takes effect.
				FitToWindow();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			if(mAutoResize)
				FitToWindow();
			base.OnSizeChanged (e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(mLargeur == -1 && mHauteur == -1 && mX == -1 && mY == -1)
			{
				FitToWindow();
			}

			if (mImage == null)
			{
				// The buffer and its context are created once, at primary-screen size, and kept
				// across paints, so any client up to the screen's size needs no new bitmap; the
				// base Dispose releases the context.
				Size screenSize = Screen.PrimaryScreen.Bounds.Size;
				mImage = new Bitmap(screenSize.Width, screenSize.Height);
				mGraphicContext = Graphics.FromImage(mImage);
			}

			mGraphicsContainer = mGraphicContext.BeginContainer();
			mGraphicContext.Clear(Color.Transparent);
			if(mAntiAlias == true)
			{
				mGraphicContext.SmoothingMode =SmoothingMode.AntiAlias;
				mGraphicContext.TextRenderingHint = TextRenderingHint.AntiAlias;
			}

			Matrix myMatrix = new Matrix();

			myMatrix.Translate(mCurrentX, mCurrentY, MatrixOrder.Append);
			// Layer visibility below still compares against mZoomFactor, even when stretching uses
			// the separate per-axis zooms.
			if(mAllowStretch)
				myMatrix.Scale(mZoomX, mZoomY, MatrixOrder.Append);
			else
				myMatrix.Scale(mZoomFactor, mZoomFactor, MatrixOrder.Append);
			
			mGraphicContext.Transform = myMatrix;

			for(int i=0; i< mLVGraphicLayerColl.Count; i++)
			{
				if(((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom <= mZoomFactor && ((LVGraphicLayer)mLVGraphicLayerColl[i]).MaxVisibleZoom >= mZoomFactor)
					((LVGraphicLayer)mLVGraphicLayerColl[i]).Draw(this);
			}

			mGraphicContext.EndContainer(mGraphicsContainer);
			// Copies the buffer without scaling, at the fitted origin mX, mY.
			e.Graphics.DrawImageUnscaled(mImage, (int)mX, (int)mY, (int) mLargeur, (int) mHauteur);
		}
	}
}
