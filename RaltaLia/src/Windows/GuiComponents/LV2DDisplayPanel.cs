/*
 * Paints layered vector drawings into an off-screen bitmap and copies that bitmap onto the panel.
 * Each paint sets a translate-then-scale transform from the current offset and zoom on the
 * bitmap's context. Every layer whose zoom range includes the current zoom then draws itself, and
 * the context is disposed once the bitmap is shown.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using RaltaLia.Drawing;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LV2DDisplayPanel.
	/// </summary>
	internal class LV2DDisplayPanel: LV2DDisplayPanelBase
	{
		public LV2DDisplayPanel()
		{}
		protected override void OnPaint(PaintEventArgs e)
		{
			if(mImage == null)
			{
				// Created once, at the client size of the first paint, and reused afterwards.
				mImage =  new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			}
			// A new graphics context each paint, as the one of the last paint was disposed.
			mGraphicContext = Graphics.FromImage(mImage);
			mGraphicsContainer = mGraphicContext.BeginContainer();
			mGraphicContext.Clear(Color.Transparent);
			if(mAntiAlias == true)
			{
				mGraphicContext.SmoothingMode =SmoothingMode.AntiAlias;
				mGraphicContext.TextRenderingHint = TextRenderingHint.AntiAlias;
			}

			Matrix myMatrix = new Matrix();
			// Translate is applied before scale, so a point x maps to (x + mCurrentX) *
			// mZoomFactor; with an offset of 10 and a zoom of 2, x = 5 lands at 30.
			myMatrix.Translate(mCurrentX, mCurrentY, MatrixOrder.Append);
			myMatrix.Scale(mZoomFactor, mZoomFactor, MatrixOrder.Append);

			mGraphicContext.Transform = myMatrix;

			for(int i=0; i< mLVGraphicLayerColl.Count; i++)
			{
				if(((LVGraphicLayer)mLVGraphicLayerColl[i]).MinVisibleZoom <= mZoomFactor && ((LVGraphicLayer)mLVGraphicLayerColl[i]).MaxVisibleZoom >= mZoomFactor)
					((LVGraphicLayer)mLVGraphicLayerColl[i]).Draw(this);
			}

			mGraphicContext.EndContainer(mGraphicsContainer);
			e.Graphics.DrawImage(mImage, this.ClientRectangle);
			mGraphicContext.Dispose();
		}
	}
}
