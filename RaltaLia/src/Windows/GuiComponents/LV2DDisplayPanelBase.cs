/*
 * Holds an ordered list of graphic layers, plus the zoom, offset and drawing-context state shared
 * by the display panels, and answers the drawing-engine queries over those layers. Subclasses
 * supply OnPaint, which sets mGraphicContext before layers draw; GetGraphics hands that context
 * out. Object lookups scan the layers in list order and return the first match.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using RaltaLia.Drawing;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LV2DDisplayPanelBase.
	/// </summary>
	internal abstract class LV2DDisplayPanelBase : Panel, IDrawingEngine
	{
		/// <summary>
		/// Layers in drawing order; index 0 is drawn first.
		/// </summary>
		protected ArrayList mLVGraphicLayerColl = new ArrayList();
		
		/// <summary>
		/// Current uniform zoom; each paint compares it with every layer's visible zoom range.
		/// </summary>
		protected float mZoomFactor = 1;
		protected float mZoomStepFactor = 1;
		protected float mMaxZoomFactor = 8;
		protected float mMinZoomFactor = 1;

		/// <summary>
		/// Offset in drawing units, applied before the zoom in the paint transform.
		/// </summary>
		protected float mCurrentX;
		protected float mCurrentY;
		protected float mXModifier;
		protected float mYModifier;
		protected float mPreviousScreenWidth;
		protected float mPreviousScreenHeight;

		protected ImageAttributes mIa = new ImageAttributes();

		protected Matrix mWorldMatrix;
		protected Graphics mGraphicContext;
		protected Image mImage;
		protected GraphicsContainer mGraphicsContainer;

		protected bool mAntiAlias = true;
	
		protected abstract override void OnPaint(PaintEventArgs e);		

		public void AddLayer(LVGraphicLayer layer)
		{
			mLVGraphicLayerColl.Add(layer);
		}

		public void RemoveLayerAt(int layerIndex)
		{
			mLVGraphicLayerColl.RemoveAt(layerIndex);
		}

		public void RemoveAllLayers()
		{
			mLVGraphicLayerColl.RemoveRange(0,mLVGraphicLayerColl.Count);
		}

		/// <summary>
		/// Returns null for any index at or past the end, which lets callers loop until they get
		/// null.
		/// </summary>
		public LVGraphicLayer GetLayer(int index)
		{
			if (index < mLVGraphicLayerColl.Count)
			{
				return (LVGraphicLayer) mLVGraphicLayerColl[index];
			}
			else return null;
		}

		/// <summary>
		/// Returns the context of the paint in progress; LV2DDisplayPanel disposes it when each
		/// paint ends.
		/// </summary>
		public System.Drawing.Graphics GetGraphics()
		{
			return mGraphicContext;
		}

		public bool AntiAlias
		{
			set{mAntiAlias = value;}
			get{return mAntiAlias;}
		}

		public LVVectorObject GetObject(Type aType, int aId)
		{
			for(int i = 0; i < mLVGraphicLayerColl.Count; i++)
			{
				LVVectorObject aVectorObject = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObject(aType,aId);
				if(aVectorObject != null)
					return aVectorObject;
			}

			return null;
		}

		public LVVectorObject GetObject(string aName)
		{
			for(int i = 0; i < mLVGraphicLayerColl.Count; i++)
			{
				LVVectorObject aVectorObject = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObject(aName);
				if(aVectorObject != null)
					return aVectorObject;
			}
			return null;
		}

		/// <summary>
		/// Gives the object's position counted across all layers, where each earlier layer adds its
		/// full Count. With layers of 3 and 5 objects and the name at index 2 of the second layer,
		/// the result is 3+2 = 5; it is -1 if no layer has the name.
		/// </summary>
		public int GetObjectOrder(string aName)
		{
			int objectIndex = 0;
			int myIndex = -1;
			for(int i = 0; i < mLVGraphicLayerColl.Count; i++)
			{
				myIndex = ((LVGraphicLayer)mLVGraphicLayerColl[i]).GetObjectOrder(aName);
				if(myIndex < 0)
					objectIndex += ((LVGraphicLayer)mLVGraphicLayerColl[i]).Count;
				else
					return objectIndex + myIndex;	
			}
			return -1;
		}

		protected override void Dispose( bool disposing )
		{
			// The drawing context is released whether or not disposing is true.
			if(mGraphicContext != null)
				mGraphicContext.Dispose();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected System.ComponentModel.Container components;
	}
}
