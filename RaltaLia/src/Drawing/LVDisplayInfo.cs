/*
 * Bundles the pen, brush, font and string format used to paint a shape, together with active and
 * inactive colors for the pen and brush. The constructors build a pen, a brush or both for the
 * chosen mode and call SetColor, which stores the given colors as active and a pale gray derived
 * from them as inactive. UpdateColor later copies one of those sets onto the live pen and brush.
 * Changes to the pen and brush lock on those objects, the same locks LVDataPoint.Draw takes before
 * drawing with them, and the finalizer disposes them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Drawing
{
	internal class LVDisplayInfo: ICloneable
	{
		#region Class constants
		/// <summary>
		/// Pen and brush color given to shadow copies.
		/// </summary>
		public static readonly Color DEFAULTSHADOWCOLOR = Color.Gray;
		#endregion



		#region Class attributes
		private Pen mPen;
		private SolidBrush mBrush;
		private Font mFont;
		private StringFormat mStringFormat;

		private Color mActiveBrushColor;
		private Color mInactiveBrushColor;
		private Color mActivePenColor;
		private Color mInactivePenColor;
		#endregion



		#region Object methods
		/// <summary>
		/// Returns a new display info with its own pen and brush in the same colors, dash style and
		/// width, plus the same active and inactive colors; the font and string format are shared
		/// by reference. Returns null when there is neither a pen nor a brush.
		/// </summary>
		public object Clone()
		{
			LVDisplayInfo out1;

			// Both objects are locked so their values are read together.
			if ((mPen != null)&&(mBrush != null))
			{
				lock(mPen)
				{
					lock(mBrush)
					{
                        out1 = new LVDisplayInfo(mPen.Color, mBrush.Color);
                        out1.mActiveBrushColor = mActiveBrushColor;
                        out1.mInactiveBrushColor = mInactiveBrushColor;
                        out1.mActivePenColor = mActivePenColor;
                        out1.mInactivePenColor = mInactivePenColor;
                        out1.PenDashStyle = mPen.DashStyle;
                        out1.PenWidth = mPen.Width;
                    }
                }

            }
            else if ((mPen == null) && (mBrush != null))
            {
                lock (mBrush)
                {
                    out1 = new LVDisplayInfo(mBrush.Color, ColorMode.Fill);
                    out1.mActiveBrushColor = mActiveBrushColor;
                    out1.mInactiveBrushColor = mInactiveBrushColor;
                }

            }
			else if ((mPen != null)&&(mBrush == null))
			{
				lock(mPen)
				{
						out1 = new LVDisplayInfo(mPen.Color, LVDisplayInfo.ColorMode.Outline);
                        out1.mActivePenColor = mActivePenColor;
                        out1.mInactivePenColor = mInactivePenColor;
                        out1.PenDashStyle = mPen.DashStyle;
                        out1.PenWidth = mPen.Width;
					
				}
			}
			else
			{
 				out1 = null;
			}


			// The font and string format are copied only onto a non-null clone.
			if(out1 != null && mFont != null)
			{
				lock(mFont)
				{
					out1.mFont = mFont;
					out1.mStringFormat = mStringFormat;

					out1.mFont = mFont;
					out1.mStringFormat = mStringFormat;

				out1.mFont = mFont;
					out1.mStringFormat = mStringFormat;
				
					
				}

			}
			
			return out1;
		}


		/// <summary>
		/// Only the pen and brush are disposed; the font, which Clone shares between instances, is
		/// left alone.
		/// </summary>
		~LVDisplayInfo()
		{

			if (mPen != null)
				mPen.Dispose() ;

			if (mBrush != null)
				mBrush.Dispose();
		}

		//parameter is either Active or Inactive
		public void UpdateColor(bool paramIsEnabled)
		{
			// True puts the active colors on the pen and brush, false the inactive grays; a
			// missing pen or brush is skipped.
			if (paramIsEnabled)
			{
				if (mBrush != null)
				{
					lock (mBrush)
					{
						mBrush.Color = ActiveBrushColor;
					}
				}
				if (mPen != null)
				{
					lock (mPen)
					{
						mPen.Color = ActivePenColor;
					}
				}
			}
			else
			{
				if (mBrush != null)
				{
					lock (mBrush)
					{
						mBrush.Color = InactiveBrushColor;
					}
				}
				if (mPen != null)
				{
					lock (mPen)
					{
						mPen.Color = InactivePenColor;
					}
				}
			}
		}

		
		/// <summary>
		/// Stores each color as active and derives an opaque gray inactive color from its channel
		/// average: gray = 245 + (average - 245) / 5 with integer division. Red (255,0,0) averages
		/// 85, giving 245 - 32 = 213; black gives 196 and white 247, so inactive colors stay in
		/// that pale range.
		/// </summary>
		public void SetColor(Color paramPenColor, Color paramBrushColor)
		{
			int tTemp;
			
			tTemp = paramBrushColor.R;
			tTemp += paramBrushColor.G;
			tTemp += paramBrushColor.B;

			tTemp = (245 + ((tTemp/3 - 245)/5));

			
			this.mInactiveBrushColor = Color.FromArgb(tTemp, tTemp, tTemp);
			
			this.mActiveBrushColor = paramBrushColor;

			
			tTemp = paramPenColor.R;
			tTemp += paramPenColor.G;
			tTemp += paramPenColor.B;

			tTemp = (245 + ((tTemp/3 - 245)/5));

			
			this.mInactivePenColor = Color.FromArgb(tTemp, tTemp, tTemp);
			
			this.mActivePenColor = paramPenColor;
		}


		/// <summary>
		/// Applies the same gray rule to one color: Outline sets the pen pair and returns, and any
		/// other mode sets the brush pair.
		/// </summary>
		public void SetColor(Color paramColor, ColorMode paramColorMode)
		{

			int tTemp;
			
			tTemp = paramColor.R;
			tTemp += paramColor.G;
			tTemp += paramColor.B;

			tTemp = (245 + ((tTemp/3 - 245)/5));
			
			
			if (paramColorMode == ColorMode.Outline)
			{
				this.mInactivePenColor = Color.FromArgb(tTemp, tTemp, tTemp);
			
				this.mActivePenColor = paramColor;
				return;
			}

			this.mInactiveBrushColor = Color.FromArgb(tTemp, tTemp, tTemp);

			this.mActiveBrushColor = paramColor;
		
		
		
		}



		#endregion

		
		//Given that ColorMode is either Fill or Outline
		public enum ColorMode{Outline, Fill};
		
		#region Constructors


		#region Properties

		public Pen Pen
		{
			// The lock is taken on the old object. While the field is null, the value is set without a lock.
			get{return this.mPen;} set{if (mPen == null) mPen = value; else lock(mPen) {mPen = value;}}
		}
		public SolidBrush Brush
		{
			get{return this.mBrush;} set{if (mBrush == null) mBrush = value; else lock(mBrush) {mBrush = value;}}
		}

		public Color PenColor
		{
			// With no pen, PenColor reads as White, PenWidth as 0 and PenDashStyle as Solid, and
			// their setters do nothing.
			get {if (mPen != null) return this.mPen.Color; return Color.White;}
			set {if (this.mPen != null) lock(mPen){ mPen.Color = value;}}
		}

		public float PenWidth
		{
			get {if (mPen != null) return this.mPen.Width; return 0;}
			set {if (this.mPen != null) lock(mPen){ mPen.Width = value;}}
		}
		

		public DashStyle PenDashStyle
		{
			get {if (mPen != null) return this.mPen.DashStyle; return DashStyle.Solid;}
			set {if (this.mPen != null) 
				{
							lock(mPen){ mPen.DashStyle = value;}
					}
				}
		}

		public Color BrushColor
		{
			get {if (mBrush != null) return this.mBrush.Color; return Color.White;}
			set {if (this.mBrush != null) 								
			lock(mBrush){ mBrush.Color = value;}}
		}
		public FontStyle FontStyle
		{
			// The font getters dereference mFont, so they need a font from a constructor that
			// takes one or from the Font setter; without one they throw NullReferenceException.
			get {return this.mFont.Style;}
		}

		public FontFamily FontFamily
		{
			get {return this.mFont.FontFamily;}
		}

		public float FontSize
		{
			get {return this.mFont.Size;}
		}

		public GraphicsUnit FontUnit
		{
			get {return this.mFont.Unit;}
		}

		public Font Font
		{
			get{return mFont;}
			set{
				if (mFont == null) mFont = value;
				else lock (mFont)
				{
					mFont = value;
				}
			}
		}

		public Color ShadowColor
		{
			get {return DEFAULTSHADOWCOLOR;}
		}

		public Color ActiveBrushColor
		{
			get {return mActiveBrushColor;} set {mActiveBrushColor = value;}
		}

		public Color InactiveBrushColor
		{
			get {return mInactiveBrushColor;} set {mInactiveBrushColor = value;}
		}

		public Color ActivePenColor
		{
			get {return mActivePenColor;} set {mActivePenColor = value;}
		}

		public Color InactivePenColor
		{
			get {return mInactivePenColor;} set {mInactivePenColor = value;}
		}

		public StringFormat StringFormat
		{
			get{ return mStringFormat;}
			set{ mStringFormat = value;}
		}
		#endregion


		#endregion


		public LVDisplayInfo(Color paramOutlineColor, Color paramFillColor)
		{

			// Both a pen and a brush exist, so Clone takes its first branch for display infos
			// built this way.
			this.mPen = new Pen(paramOutlineColor,0);
			this.mBrush = new SolidBrush(paramFillColor);
			
			SetColor(paramOutlineColor, paramFillColor);
			
		}
		
		public LVDisplayInfo(Color paramOutlineColor, Color paramFillColor, int penSize)
		{

			this.mPen = new Pen(paramOutlineColor, 0);
			this.PenWidth = penSize;
			this.mBrush = new SolidBrush(paramFillColor);
			
			SetColor(paramOutlineColor, paramFillColor);
			
		}
		
		public LVDisplayInfo(Color paramColor, ColorMode paramColorMode)
		{

			// Outline mode builds only a pen and leaves the brush null; Fill builds only a brush,
			// so setting PenWidth to 0 there has no effect.
			if (paramColorMode == ColorMode.Outline)
			{				
				this.mPen = new Pen(paramColor, 0);
				SetColor(paramColor, ColorMode.Outline);
				return;
			}
			
			this.mPen = null;
			
			this.mBrush = new SolidBrush(paramColor);
			this.PenWidth = 0;
			SetColor(paramColor, ColorMode.Fill);

			
		}
		
		/// <summary>
		/// Text form: a brush and a font, with no pen.
		/// </summary>
		public LVDisplayInfo(Color paramBrushColor, Font paramFont, StringFormat paramStringFormat)
		{
			this.mPen = null; 
			
			this.mBrush = new SolidBrush(paramBrushColor);
			SetColor(paramBrushColor, ColorMode.Fill);
			this.mFont = paramFont;
			this.mStringFormat = paramStringFormat;
		}
		
		public LVDisplayInfo(Color paramPenColor, Color paramBrushColor, Font paramFont, StringFormat paramStringFormat)
		{
			this.mPen = new Pen(paramPenColor, 0);
			this.mBrush = new SolidBrush(paramBrushColor);
			SetColor(paramPenColor, paramBrushColor);
			this.mFont = paramFont;
			this.mStringFormat = paramStringFormat;
		}
	}
}
