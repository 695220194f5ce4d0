/*
 * Draws a polar grid and converts between polar data values and pixel positions in the window. The
 * two pixel-mapping methods and Draw all size the plot from the shorter window side less
 * mBorderLength and center it along the longer side. The mapping methods are what cursors and
 * curves use to place their points. Draw paints the outer arc first. When ShowGrid is set, it then
 * adds the inner rings, their value labels and the radii, and last it writes the angle labels.
 * Angles are in degrees, and radial values run from Min at the center to Max on the outer circle,
 * or the reverse when ScaleInverted is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPolarAxis : LVGraphicAxis
	{
		protected float mAngularMin = 0;
		protected float mAngularMax = 360;
		/// <summary>
		/// Degrees between main radii and between angle labels; DrawRadius and DrawPolarGraduation
		/// divide the angular range by it.
		/// </summary>
		protected float mAngularSpacing = 45;
		/// <summary>
		/// Screen angle in degrees where AngularMin is drawn, counted counter-clockwise from the
		/// right, so 90 puts it at the top.
		/// </summary>
		protected float mZeroPosition = 0;
		/// <summary>
		/// Pixels kept free between the window edge and the plot, room for the angle labels.
		/// </summary>
		protected int mBorderLength = 25;
		/// <summary>
		/// When true, Max sits at the center and Min on the outer circle, both in the mapping and
		/// in the ring labels.
		/// </summary>
		protected bool mScaleInverted = false;
		/// <summary>
		/// When true, DrawCirclesGraduations repeats each ring label on the opposite side of the
		/// center.
		/// </summary>
		protected bool scaleDoubled = false;
		protected LVRotationDir mRotationDir = LVRotationDir.CounterClockwise;
		protected Color mBorderColor = Color.Black;
		/// <summary>
		/// Pen for the outer arc and the closing radius; the BorderColor setter recolors this same
		/// object instead of replacing it.
		/// </summary>
		protected Pen mBorderPen;
		protected Color mAngularTextColor = Color.Black;
		protected Pen mAngularTextPen;
		/// <summary>
		/// Extra pixels added to the distance of the angle labels beyond the outer circle.
		/// </summary>
		protected float mAngularGradOffset = 0;
		protected bool mAngularUnitsEnabled = false;
		protected string mAngularUnits = UnitsDegrees;
		protected bool grid = true;
		/// <summary>
		/// Parts each ring spacing is split into; values above 1 add half-width sub-rings.
		/// </summary>
		protected int nbSubSpacing = 1;
		/// <summary>
		/// Parts each angular spacing is split into; values above 1 add half-width sub-radii.
		/// </summary>
		protected int nbAngSubSpacing = 1; 

		public LVGraphicPolarAxis() : base()
		{
			mBorderPen = new Pen(mBorderColor);
			mAngularTextPen = new Pen(mAngularTextColor);
		}
		
		/// <summary>
		/// Releases the two pens created in the constructor; the setters only change their Color,
		/// so these are the same objects.
		/// </summary>
		~LVGraphicPolarAxis()
		{
			mBorderPen.Dispose(); 
			mAngularTextPen.Dispose();
		}

		public bool ScaleInverted
		{
			get { return mScaleInverted;		}
			set { mScaleInverted = value;	}
		}

		public bool ScaleDoubled
		{
			get { return scaleDoubled;		}
			set { scaleDoubled = value;	}
		}
		
		public LVRotationDir RotationDir
		{
			get { return mRotationDir;		}
			set { mRotationDir = value; 		}
		} 

		public float AngularSpacing
		{
			get { return mAngularSpacing;	}
			set { mAngularSpacing = value;	}
		}

		public int SubSpacing
		{
			get { return nbSubSpacing;	}
			set { nbSubSpacing = value;	}
		}

		public int AngularSubSpacing
		{
			get { return nbAngSubSpacing;	}
			set { nbAngSubSpacing = value;	}
		}

		public float AngularMin
		{
			get { return mAngularMin;	}
			set { mAngularMin = value;	}
		}

		public float AngularMax
		{
			get { return mAngularMax;	}
			set { mAngularMax = value;	}
		}

		public float ZeroPosition
		{
			get { return mZeroPosition;	}
			set { mZeroPosition = value;	}
		}
		
		public int BorderLength
		{
			get { return mBorderLength; }
			set { mBorderLength = value; }
		}
		
		public Color BorderColor
		{
			get { return mBorderColor; }
			set 
			{ 
				mBorderColor = value;
				// Draw methods lock the same pen while drawing with it, so the color change does
				// not happen mid-draw.
				lock(mBorderPen)
				{
					mBorderPen.Color = mBorderColor;
				}
			}
		}
		
		public Color AngularTextColor
		{
			get { return mAngularTextColor; }
			set 
			{ 
				mAngularTextColor = value; 
				lock(mAngularTextPen)
				{
					mAngularTextPen.Color = mAngularTextColor;
				}
			}
		}
		
		public string AngularUnits
		{
			get { return mAngularUnits; }
			set { mAngularUnits = value; }
		}

		public float AngularOffset
		{
			get { return mAngularGradOffset; }
			set { mAngularGradOffset = value; }
		}
		
		public bool ShowAngularUnits
		{
			get { return mAngularUnitsEnabled; } 
			set { mAngularUnitsEnabled = value; }
		}

		public bool ShowGrid
		{
			get { return grid; } 
			set { grid = value; }
		}

		/// <summary>
		/// Suffixes for AngularUnits; DrawPolarGraduation appends the chosen one to the numeric
		/// format.
		/// </summary>
		public static string UnitsDegrees
		{
			get { return " °"; }
		}

		public static string UnitsRad
		{
			get { return " rad"; }
		}

		public override float GetAxisDataFromImgData(int aImgData)
		{
			return 0f;
		}

		public override int GetImgDataFromAxisData(float mAxisData)
		{
			return 0;
		}

		public override int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck)
		{
			return 0;
		}

		/// <summary>
		/// Inverts GetImgDataFromAxisData, returning the angle in degrees as X and the radial value
		/// as Y. Take a 400x300 window, border 25, Min 0, Max 100 and spacing 25: deltaScale is 4,
		/// diff is (int)(125/4)=31, the center is (199,149) and meter is 124. Pixel (323,149) then
		/// gives deltaX 100, deltaY 0, theta 0 and r 100 when ZeroPosition and AngularMin are 0.
		/// The angle comes from Atan2 and is not wrapped into AngularMin..AngularMax.
		/// </summary>
		public PointF GetAxisDataFromImgData(Point aImgPoint)
		{
			// Ring spacings in the radial range; diff becomes whole pixels per spacing, so the
			// plotted radius is deltaScale*diff pixels.
			float deltaScale = ( mMax - mMin ) / mSpacing;
			int diff, dx = 0, dy = 0;
			Point center = new Point( 0, 0 );
			SizeF meter = new SizeF( 0, 0 );
			// The shorter side sets the size; dx or dy centers the square plot along the longer
			// side.
			if ( WindowSize.Height > WindowSize.Width )
			{
				diff = ( int ) ( ( WindowSize.Width/2f - mBorderLength )/deltaScale );

				dy = ( WindowSize.Height - WindowSize.Width )/2;
			}
			else
			{
				diff = ( int ) ( ( WindowSize.Height/2f - mBorderLength )/deltaScale );

				dx = ( WindowSize.Width - WindowSize.Height )/2;
			}
			// A window smaller than twice the border gives a negative step; clamping it collapses
			// the plot to its center.
			if (diff < 0)
				diff = 0;

			center = new Point((int)(mBorderLength + dx + deltaScale * diff),(int)(mBorderLength + dy + deltaScale * diff));
			meter  = new SizeF(deltaScale * diff,deltaScale * diff);

			// Equals (px - cx) * range / meter, the pixel offset from the center in data units;
			// the y line flips the sign so up is positive.
			double deltaX = ( aImgPoint.X - center.X + meter.Width )*Math.Abs(mMax - mMin )/meter.Width - Math.Abs(mMax - mMin);
			double deltaY = ( -aImgPoint.Y + center.Y + meter.Height )*Math.Abs(mMax - mMin )/meter.Height - Math.Abs(mMax - mMin);

			double theta;
			// Counter-clockwise undoes the forward +ZeroPosition - AngularMin shift, and clockwise
			// negates the screen angle first.
			if (mRotationDir == LVRotationDir.CounterClockwise)
			{
				theta = ( Math.Atan2(deltaY,deltaX) )*(180)/Math.PI - (mZeroPosition-mAngularMin);
			}
			else
			{
                theta = (-Math.Atan2(deltaY, deltaX)) * (180) / Math.PI + (mZeroPosition - mAngularMin);
			}


			double r;
			// Inverted scales count inward from Max, so the distance from the center is subtracted
			// from it.
			if (mScaleInverted)// SCALE IS INVERTED ****
				r = mMax - Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
			else	// SCALE IS NOT INVERTED ****
				r = Math.Sqrt(deltaX*deltaX+deltaY*deltaY) + mMin;

			return new PointF( (float) theta, (float) r);
		}

		public PointF GetAxisDataFromImgData(int aImgX, int aImgY)
		{
			return GetAxisDataFromImgData(new Point(aImgX, aImgY));
		}

		/// <summary>
		/// Maps an angle in degrees and a radial value to a pixel. With the same 400x300 window
		/// (center 199,149, meter 124), Min 0 and Max 100, angle 0 and radius 100 give theta 0, x
		/// 200 and y 100. These scale by 1.24 and shift by center minus meter to (323,149), 124
		/// pixels right of the center. Values outside Min..Max are not clamped and can land outside
		/// the window.
		/// </summary>
		public Point GetImgDataFromAxisData(float lAngle, float lRadius)
		{
			float x = 0, y = 0;
			float deltaScale = ( mMax - mMin ) / mSpacing;
			int diff, dx = 0, dy = 0;
			Point center = new Point( 0, 0 );
			SizeF meter = new SizeF( 0, 0 );
			if ( WindowSize.Height > WindowSize.Width )
			{
				diff = ( int ) ( ( WindowSize.Width/2f - mBorderLength )/deltaScale );

				dy = ( WindowSize.Height - WindowSize.Width )/2;
			}
			else
			{
				diff = ( int ) ( ( WindowSize.Height/2f - mBorderLength )/deltaScale );

				dx = ( WindowSize.Width - WindowSize.Height )/2;
			}
			if (diff < 0)
				diff = 0;

			center = new Point((int)(mBorderLength + dx + deltaScale * diff),(int)(mBorderLength + dy + deltaScale * diff));
			meter  = new SizeF(deltaScale * diff,deltaScale * diff);
			
			float theta;
			// Clockwise negates the data angle; in both cases ZeroPosition is where AngularMin
			// appears.
			if (mRotationDir == LVRotationDir.CounterClockwise)
			{
				theta = (float)((Math.PI) * (lAngle + mZeroPosition - mAngularMin) / 180);
			}
			else
			{
				theta = (float)((Math.PI) * (mZeroPosition - mAngularMin - lAngle) / 180);
			}

			// x and y span 0..2*(Max-Min) with the center at Max-Min; -Sin makes positive angles
			// go up on the y-down screen.
			if (mScaleInverted)// SCALE IS INVERTED ****
			{
				x = (float)( ( mMax - lRadius )*Math.Cos(theta) + mMax - mMin);
				y = (float)( ( mMax - lRadius )*(-Math.Sin(theta)) + mMax - mMin);
			
			}
			else
			{
				x = (float)( ( lRadius - mMin )*Math.Cos(theta) + mMax - mMin);
				y = (float)( ( lRadius - mMin )*(-Math.Sin(theta)) + mMax - mMin);
			
			}
			
			// Scales data units to pixels at meter per Max-Min, then moves the origin to the
			// plot's top-left corner, center minus meter.
			return new Point((int)(x * (meter.Width * 2 / ((mMax - mMin) * 2)))+(int)(center.X - meter.Width),(int)(y*(meter.Height * 2 /((mMax - mMin) * 2)))+(int)(center.Y - meter.Height));
		}

		/// <summary>
		/// Draws with its own radius: half the shorter side, less the border and 5 more pixels. It
		/// returns without drawing when that radius is not positive. direction is -1 for
		/// counter-clockwise because GDI+ angles grow clockwise on a y-down screen.
		/// </summary>
		public override void Draw(Graphics g)
		{
			int diff = 0;
			float windowRadius = 0;
			float direction = (mRotationDir == LVRotationDir.CounterClockwise)?(-1):1;
			
			Point center = new Point(0, 0);

			if (WindowSize.Height > WindowSize.Width)
			{
				windowRadius = WindowSize.Width / 2f - mBorderLength-5;
				diff = (WindowSize.Height - WindowSize.Width) / 2;
				center.X = (int)(mBorderLength + windowRadius);
				center.Y = (int)(mBorderLength + diff + windowRadius);

			}
			else
			{
				windowRadius = WindowSize.Height / 2f - mBorderLength-5;
				diff = ((int)(WindowSize.Width - WindowSize.Height) / 2);
				center.X = (int)(mBorderLength + diff + windowRadius);
				center.Y = (int)(mBorderLength + windowRadius);
			}

			if (windowRadius <= 0)
				return;

			// The outer arc is drawn even with the grid off; the flag only adds rings, ring labels
			// and radii.
			DrawCircles(g, center, windowRadius, direction);

			if(grid)
			DrawCirclesGraduations(g, center, windowRadius, direction);

			if(grid)
			DrawRadius(g, center, windowRadius, direction);

			DrawPolarGraduation(g, center, windowRadius, direction);
		}

		 
		/// <summary>
		/// Draws one arc per ring spacing, outermost first with the border pen, then inner rings
		/// with mPen and sub-rings with a half-width copy of it. With Min 0, Max 100 and spacing
		/// 25, deltaScale is 4, so the rings have radii of 4, 3, 2 and 1 spacings, each spacing at
		/// least 1 pixel.
		/// </summary>
		private void DrawCircles(Graphics g, PointF center, float radius, float direction)
		{
			Pen subSpacingPen = (Pen)mPen.Clone();
			subSpacingPen.Width = (mPen.Width / 2);

			float deltaScale = (mMax - mMin) / mSpacing;
			float spacing = Math.Max(1, (float)(radius / deltaScale) );

			for (int i = 0; i < deltaScale; i++)
			{
				if (grid || i == 0)
				{
					float x = center.X - radius + i * spacing;
					float y = center.Y - radius + i * spacing;
					float width = (deltaScale - i) * 2 * spacing;
					float height = (deltaScale - i) * 2 * spacing;
					// Arcs start at AngularMin offset by ZeroPosition, negated for GDI+, and sweep
					// the angular range, e.g. -360 counter-clockwise for 0..360.
					float startAngle = -1 * (float) (mAngularMin + mZeroPosition);
					
					float sweepAngle = direction * (float) (mAngularMax - mAngularMin);
	                
					if (i == 0)
					{
						lock (mBorderPen) 
						{
							g.DrawArc(mBorderPen, new RectangleF(x, y, width, height), startAngle, sweepAngle);
						}
					}
					else
					{
						lock (mPen) 
						{
							g.DrawArc(mPen, new RectangleF(x, y, width, height), startAngle, sweepAngle);
						}
					}
					
					float subSpacing = spacing / nbSubSpacing;
					
					// Sub-rings sit k sub-steps inside ring i; with SubSpacing 1 none are drawn.
					for (int k = 1; k < nbSubSpacing; k++)
					{
						width = 2 * ((deltaScale - i) * spacing - k * subSpacing);
						height = width;
						x = center.X - width / 2;
						y = center.Y - height / 2;

						lock (subSpacingPen) 
						{
							g.DrawArc(subSpacingPen, new RectangleF(x, y, width, height), startAngle, sweepAngle);
						}
					}
				}
			}
		}

		/// <summary>
		/// Labels each ring along the ZeroPosition ray, with the spacing truncated to whole pixels.
		/// Without inversion, the outer ring shows Max and inner rings step down (100, 75, 50, 25
		/// for 0..100 by 25). Inverted scales start at Min instead, and the center value is never
		/// labelled.
		/// </summary>
		private void DrawCirclesGraduations(Graphics g, PointF center, float radius, float direction)
		{
			String currentString;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Far;

			float deltaScale = (mMax - mMin) / mSpacing;
			float spacing = (int) (radius / deltaScale);

			for (int i = 0; i < deltaScale; i++)
			{
				SizeF stringSize;
				float xCenter, xTranslate, xDepl;
				float yCenter, yTranslate, yDepl;
				if(mScaleInverted)
				{
					float currentVal = i * (float) mSpacing + mMin;
				    currentString = currentVal.ToString(mFormat);
				}
				else
				{
					float currentVal = mMax - i * (float) mSpacing;
				    currentString = currentVal.ToString(mFormat);
				}
				stringSize = g.MeasureString(currentString,mFont);
			    xCenter = center.X;
				yCenter = center.Y;
				// The same ray serves every label, negated for the y-down screen.
				float currentAngle = (float) ((Math.PI * -mZeroPosition) / 180);

				xTranslate = (float)( Math.Cos(currentAngle) );
				yTranslate = (float)( Math.Sin(currentAngle) );

				// Places the label just inside ring i on that ray, pulled in by half the text size
				// so it stays within the ring.
				xDepl = xCenter +  stringSize.Width/2 + ( (deltaScale - i)*spacing - stringSize.Width/2 )*xTranslate - System.Math.Abs( stringSize.Width/2 * yTranslate );
				yDepl = yCenter - stringSize.Height/2 + ( (deltaScale - i)*spacing - ( stringSize.Height/2 + 2 ) )*yTranslate  + System.Math.Abs( stringSize.Height/2 * xTranslate );

				lock (mTextPen) 
				{
					g.DrawString(currentString,mFont,mTextPen.Brush,(int)xDepl,(int)yDepl,stringFormat);
				}
				// The mirrored copy flips the sign of the ray terms, putting the label on the
				// opposite side of the center.
				if (scaleDoubled)
				{
					xDepl = xCenter +  stringSize.Width/2 - ( (deltaScale - i)*spacing - stringSize.Width/2 )*xTranslate - System.Math.Abs( stringSize.Width/2 * yTranslate );
					yDepl = yCenter - stringSize.Height/2 - ( (deltaScale - i)*spacing - ( stringSize.Height/2 + 2 ) )*yTranslate   + System.Math.Abs( stringSize.Height/2 * xTranslate );

					lock (mTextPen) 
					{
						g.DrawString(currentString,mFont,mTextPen.Brush,(int)xDepl,(int)yDepl,stringFormat);
					}
				}
				
				// Units are written once, beside the outermost ring's label.
				if (i == 0 && mUnitsEnabled)
				{
					stringSize = g.MeasureString(mUnits,mFont);

					xDepl = xCenter - stringSize.Width/2 - stringSize.Width/2*xTranslate + deltaScale*spacing*xTranslate  + System.Math.Abs( stringSize.Width/2 * yTranslate );
					yDepl = yCenter - stringSize.Height/2 + ( deltaScale*spacing - (stringSize.Height/2 + 2) )*yTranslate  - System.Math.Abs( stringSize.Height/2 * xTranslate );

					lock (mTextPen) 
					{
						g.DrawString(mUnits, mFont, mTextPen.Brush, (int)xDepl,(int)yDepl);

					}
				}
			}
		}

		/// <summary>
		/// Draws a radius every AngularSpacing degrees from the zero ray, with i running up to and
		/// including range/spacing. For 0..360 by 45 that gives nine lines, the last over the
		/// first. That last line uses the border pen, and it exists only when the range is a whole
		/// multiple of the spacing.
		/// </summary>
		private void DrawRadius(Graphics g, PointF center, float radius, float direction)
		{
			float remainder = (mAngularMax - mAngularMin) / mAngularSpacing;
			
			Pen subSpacingPen = (Pen)mPen.Clone();
			subSpacingPen.Width = (mPen.Width / 2);

			for (int i = 0; i <= remainder; i++)
			{
				float gradAngle = (float) ( direction*i*mAngularSpacing - mZeroPosition )/180 * (float) Math.PI;
				float xTranslate = (float) Math.Cos(gradAngle);
				float yTranslate = (float) Math.Sin(gradAngle);

				PointF start = new PointF(center.X, center.Y);
				PointF end = new PointF((int)(center.X + radius * xTranslate), (int)(center.Y + radius * yTranslate));
									
				if (i == remainder)
				{
					lock (mBorderPen) 
					{
						g.DrawLine(mBorderPen, start, end);	
					}
				}
				else
				{
					lock (mPen) 
					{
						g.DrawLine(mPen, start, end);	
					}
				}

				float subSpacing = mAngularSpacing / nbAngSubSpacing;
				for (int k = 1; k < nbAngSubSpacing; k++)
				{
					// Each sub-line sits k sub-steps past main line i, measured from ZeroPosition
					// in the same way as the main line.
					gradAngle = (float) ( direction*(i*mAngularSpacing + k*subSpacing) - mZeroPosition )/180 * (float) Math.PI;
					xTranslate = (float) Math.Cos(gradAngle);
					yTranslate = (float) Math.Sin(gradAngle);

					end = new PointF((int)(center.X + radius * xTranslate), (int)(center.Y + radius * yTranslate));

					lock (subSpacingPen) 
					{
						g.DrawLine(subSpacingPen, start, end);
					}
				}
			}
		}

		/// <summary>
		/// Writes one angle label per main radius, stopping before the end of the range so 360 does
		/// not overprint 0. Labels sit at radius + 6 + half the text width + AngularOffset along
		/// each ray.
		/// </summary>
		private void DrawPolarGraduation(Graphics g, PointF center, float radius, float direction)
		{
			String currentString;
			float remainder = (mAngularMax - mAngularMin) / mAngularSpacing;

			for (int i = 0; i < remainder; i++)
			{
				float val = i * mAngularSpacing + mAngularMin;
				// A range starting at -180 shows that label as 180.
				if (val == -180)
					val = 180;

				// The units suffix becomes part of the numeric format string, so ToString prints
				// it after the number.
				if (mAngularUnitsEnabled)
				    currentString = val.ToString(mFormat + mAngularUnits);
				else	
					currentString = val.ToString(mFormat);

				float gradAngle = (float)Math.PI * (direction * i * mAngularSpacing - mZeroPosition) / 180;
				float xTranslate = (float) Math.Cos(gradAngle);
				float yTranslate = (float) Math.Sin(gradAngle);
				
				SizeF stringSize = g.MeasureString(currentString,mFont);
				float xDepl = center.X - stringSize.Width/2 + 2 + (radius + 6 + stringSize.Width/2 + mAngularGradOffset) * xTranslate;
				float yDepl = center.Y - stringSize.Height/2 + (radius + 6 + stringSize.Width/4 + mAngularGradOffset) * yTranslate;

				lock (mAngularTextPen) 
				{
					g.DrawString(currentString,mFont,mAngularTextPen.Brush,(int)xDepl,(int)yDepl);
				}
			}
		}
	}
}
