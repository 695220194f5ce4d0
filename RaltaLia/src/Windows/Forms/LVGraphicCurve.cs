using System.Drawing;
using System.Collections;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Represents a curve, could be linear or not
	/// </summary>
	internal class LVGraphicCurve : LVGraphicDrawable
	{
		/// <summary>
		/// Reference to the horizontal axis
		/// </summary>
		protected LVGraphicAxis mHorizontalAxis;

		/// <summary>
		/// Reference to the vertical axis
		/// </summary>
		protected LVGraphicAxis mVerticalAxis;

		/// <summary>
		/// Data, index 0 = horizontal parameter, index 1 = vertical parameter. Point
		/// value are in graphic unit system.
		/// </summary>
		protected ArrayList mData;

		/// <summary>
		/// Maximum data number
		/// </summary>
		protected int mMaxDataNumber = -1;
		
		/// <summary>
		/// Maximum in vertical range for curve values.
		/// </summary>
		private float maxValue = float.MinValue;

		/// <summary>
		///  Minimum in vertical range for curve values.
		/// </summary>
		private float minValue = float.MaxValue;

		/// <summary>
		///  Curve Id.
		/// </summary>
		protected string mId;


		/// <summary>
		/// True to draw horizontal and vertical lines between points
		/// </summary>
		protected bool squared = false;

		/// <summary>
		/// True to draw only in left to right direction
		/// </summary>
		protected bool leftToRight = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public LVGraphicCurve() : base()
		{
			// Init
			mData = new ArrayList();
		}

		/// <summary>
		/// Gets or sets the curve id.
		/// </summary>
		public string Id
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


		/// <summary>
		/// Does left to right only.
		/// </summary>
		public bool TraceLeftToRightOnly
		{
			get
			{
				return leftToRight;
			}
			set
			{
				leftToRight = value;
			}
		}

		/// <summary>
		/// Gets or Sets the data
		/// </summary>
		public ArrayList Data
		{
			get 
			{
				lock(mData)
				{
					return mData;
				}
			}
			set 
			{
				// This locks the old list, not the new one, so a caller holding the new list's
				// lock is not excluded.
				lock(mData)
				{	
					mData = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the horizontal axis
		/// </summary>
		public LVGraphicAxis HorizontalAxis
		{
			get
			{
				return mHorizontalAxis;
			}
			set
			{
				mHorizontalAxis = value;
			}
		}

		/// <summary>
		/// Gets or sets the max that can be displayed
		/// </summary>
		/// <remarks>-1 for unlimited number</remarks>
		public int MaxDataNumber
		{
			get
			{
				return mMaxDataNumber;
			}
			set
			{
				// Any value other than -1 caps the history, so 0 empties the list on the next trim
				// and a negative cap other than -1 would make RemoveRange fail; -1 is the only "no
				// limit" value.
				mMaxDataNumber = value;
				lock(mData)
				{
					if(mData.Count > mMaxDataNumber && mMaxDataNumber != -1)
					{
						// Remove oldest values
						mData.RemoveRange(0, mData.Count - mMaxDataNumber);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the vertical axis
		/// </summary>
		public LVGraphicAxis VerticalAxis
		{
			get
			{
				return mVerticalAxis;
			}
			set
			{
				mVerticalAxis = value;
			}
		}

		/// <summary>
		/// True if the curve should be squared
		/// </summary>
		public bool Squared
		{
			get
			{
				return squared;
			}
			set
			{
				squared = value;
			}
		}

		/// <summary>
		///  Gets curve max value on vertical range. Returns Float.NaN if curve has no data.
		/// </summary>
		public float MaxValue
		{
			get
			{
				
				// With no data the sentinels would read as extreme values, so NaN is returned
				// instead.
				if(mData.Count > 0)
				{
					return maxValue;
				}
				return float.NaN;
			}
		}

		/// <summary>
		///  Gets curve min value on vertical range. Returns Float.NaN if curve has no data.
		/// </summary>
		public float MinValue
		{
			get
			{
				if(mData.Count > 0)
				{
					return minValue;
				}
				return float.NaN;
			}
		}

		/// <summary>
		/// Clears all data
		/// </summary>
		public virtual void ClearData()
		{
			lock(mData)
			{
				mData.Clear();
				// These sentinels make the first added Y become both min and max.
				maxValue = float.MinValue;
				minValue = float.MaxValue;
			}
		}

		/// <summary>
		/// Draws the curves
		/// </summary>
		/// <param name="g">Graphic where the curve will be drawn</param>
		public override void Draw(Graphics g)
		{
			lock(mData)
			{
				Point p, pNext, p1;
				// Stops one short of the end because each pass joins point i to point i+1; zero or
				// one point draws no line.
				for(int i = 0; i < mData.Count-1; i++)
				{
					// Get points
					p = new Point(mHorizontalAxis.GetImgDataFromAxisData(((PointF)mData[i]).X), mVerticalAxis.GetImgDataFromAxisData(((PointF)mData[i]).Y));
					pNext = new Point(mHorizontalAxis.GetImgDataFromAxisData(((PointF)mData[i+1]).X), mVerticalAxis.GetImgDataFromAxisData(((PointF)mData[i+1]).Y));

					// Draw this line only if left to right or (if the point is after the first)
					if(!leftToRight || pNext.X >= p.X)
					{
						// A failing DrawLine or axis conversion for one segment is swallowed so
						// the other segments still draw.
						try
						{
							lock(mPen)
							{
								if(squared)
								{
									//  2
									// 1
									p1 = new Point(pNext.X, p.Y);
									g.DrawLine(mPen, p, p1);
									g.DrawLine(mPen, p1, pNext);
								}
								else
								{
									g.DrawLine(mPen, p, pNext);
								}
							}
						}
						catch
						{
						}
					}
				}
			}

			// Parent will draw all children, at last
			base.Draw (g);
		}

		/// <summary>
		/// Adds data
		/// </summary>
		/// <param name="x">X data</param>
		/// <param name="y">Y data</param>
		public virtual void AddData(float x, float y)
		{
			lock(mData)
			{
				mData.Add(new PointF(x, y));
				// The min and max only ever widen; points trimmed by the cap do not shrink them,
				// only ClearData resets them.
				if(y > maxValue)
				{
					maxValue = y;
				}
				if(y < minValue)
				{
					minValue = y;
				}
				// Oldest points are at the front, so trimming removes from index 0 and keeps the
				// newest MaxDataNumber points.
				if(mData.Count > mMaxDataNumber && mMaxDataNumber != -1)
				{
					// Remove oldest values
					mData.RemoveRange(0, mData.Count - mMaxDataNumber);
				}
			}
		}

		/// <summary>
		/// Clones data
		/// </summary>
		public ArrayList CloneData()
		{
			// New PointF values are built from each point's coordinates; this loop runs while
			// holding the data lock.
			ArrayList Ret = new ArrayList(); // A new data structure where new PointF will be stored

			// Copy all the data
			lock(mData)
			{
				for(int i = 0; i < mData.Count; i++)
				{
					float x = ((PointF)mData[i]).X;
					float y = ((PointF)mData[i]).Y;
					Ret.Add(new PointF(x, y));
				}
			}
			return Ret;

		}

		/// <summary>
		/// Gets the Y value at a given X, using linear interpolation between the neighbouring points
		/// </summary>
		/// <param name="x">X data</param>
		public float GetYAtXPosition(float x)
		{
			// This value is returned when no point has X at or beyond the requested X, or when the
			// lookup throws.
			float Ret = -1000000;

			int i = 0;
			try
			{
				lock(mData)
				{
					for(; i < mData.Count; i++)
					{
						if(((PointF)mData[i]).X == x)
						{
							Ret = ((PointF)mData[i]).Y;
							break;
						}
						else if (((PointF)mData[i]).X > x)
						{
							// An X before the first point takes the first point's Y rather than
							// extrapolating.
							if(i == 0)
							{
								Ret = ((PointF)mData[i]).Y;
								break;
							}

							PointF p1 = (PointF)mData[i];
							PointF p2 = (PointF)mData[i-1];

							// Li==(y2-y1)/(x2-x1)
							// G==yi-xi*Li
							// y = Li*x+G
							float Li = (p1.Y - p2.Y)/(p1.X - p2.X);
							float G = (p1.Y - p1.X * Li);
							
							Ret = Li * x + G;

							break;
						}
					}
				}
			}
			catch
			{
			}

			return Ret;
		}
	}
}
