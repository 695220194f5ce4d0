/*
 * Holds (angle, radius) points and draws them on a polar axis as connected segments, optionally
 * closed back to the first point. AddData appends points, tracks running radius extremes and drops
 * the oldest points past MaxDataNumber. ShiftData rotates the radii across the fixed angles and
 * remembers the total shift applied.
 */
using System;
using System.Drawing;
using System.Collections;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPolarCurve : LVGraphicDrawable
	{
		protected LVGraphicPolarAxis mAxis;
		protected ArrayList mData;
		/// <summary>
		/// -1 means no limit; otherwise the oldest points beyond this count are removed.
		/// </summary>
		protected int mMaxDataNumber = -1;
		protected int offset;

		private bool circular = false;
		/// <summary>
		/// Shift last applied by ShiftData, counted in list positions.
		/// </summary>
		private int currentAngle = 0;

		/// <summary>
		/// Start at opposite extremes so the first AddData sets both.
		/// </summary>
		private float maxValue = Single.MinValue;
		private float minValue = Single.MaxValue;

		public LVGraphicPolarCurve() : base()
		{
			mData = new ArrayList();
		}

		public ArrayList Data
		{
			get { return mData; }
			set { mData = value; }
		}

		public LVGraphicPolarAxis Axis
		{
			get { return mAxis; }
			set { mAxis = value; }
		}

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		public bool Circular
		{
			get { return circular; }
			set { circular = value; }
		}

		/// <summary>
		/// Extremes of every radius added since the last ClearData, trimmed points included; NaN
		/// when the list is empty.
		/// </summary>
		public float MaxValue
		{
			get 
			{
				 if(mData.Count > 0)
					return maxValue;
				return Single.NaN;
			}
		}

		public float MinValue
		{
			get 
			{
				if (mData.Count > 0)
					return minValue;
				return Single.NaN;
			}
		}

		public int MaxDataNumber
		{
			get { return mMaxDataNumber; }

			set
			{
				mMaxDataNumber = value;
				if (mData.Count > mMaxDataNumber && mMaxDataNumber != -1 )
					mData.RemoveRange(0, mData.Count-mMaxDataNumber);
			}
		}

		private bool canBeShifted = true;
		public bool CanBeShifted
		{
			get { return canBeShifted; }
			set { canBeShifted = value; }
		}

		public virtual void ClearData()
		{
			mData.Clear();
			maxValue = Single.MinValue;
			minValue = Single.MaxValue;
		}

		/// <summary>
		/// A segment is skipped when either end maps outside the window.
		/// </summary>
		public override void Draw(Graphics g)
		{
			Point p1, p2;
			for (int i = 0; i < mData.Count - 1; i++)
			{
				p1 = mAxis.GetImgDataFromAxisData(((PointF)mData[i]).X, ((PointF)mData[i]).Y);
				p2 = mAxis.GetImgDataFromAxisData(((PointF)mData[i+1]).X, ((PointF)mData[i+1]).Y);

				if (p1.X >= 0 && p1.X <= WindowSize.Width && p2.X >= 0 && p2.X <= WindowSize.Width)
					if (p1.Y >= 0 && p1.Y <= WindowSize.Height && p2.Y >= 0 && p2.Y <= WindowSize.Height)
					{
						lock (mPen) 
						{
							g.DrawLine(mPen, p1, p2);
						}
					}
			}
			if (circular)
				if (mData.Count > 1)
				{
					p1 = mAxis.GetImgDataFromAxisData(((PointF)mData[mData.Count - 1]).X, ((PointF)mData[mData.Count - 1]).Y);
					p2 = mAxis.GetImgDataFromAxisData(((PointF)mData[0]).X, ((PointF)mData[0]).Y);

					if (p1.X >= 0 && p1.X <= WindowSize.Width && p2.X >= 0 && p2.X <= WindowSize.Width)
						if (p1.Y >= 0 && p1.Y <= WindowSize.Height && p2.Y >= 0 && p2.Y <= WindowSize.Height)
						{
							lock (mPen) 
							{
								g.DrawLine(mPen, p1, p2);
							}
						}
				}
			base.Draw(g);
		
		
		}

		public virtual void AddData(float theta, float r)
		{
			mData.Add(new PointF( theta, r));
			if (r > maxValue)
				maxValue = r;
			if (r < minValue)
				minValue = r;
			if (mData.Count > mMaxDataNumber && mMaxDataNumber != -1 )
					mData.RemoveRange(0, mData.Count-mMaxDataNumber);
		}

		/// <summary>
		/// Each point keeps its angle and takes the radius from (i - delta) positions, wrapping,
		/// where delta is shiftAngle minus the shift already applied. With four points and
		/// currentAngle 0, ShiftData(1) gives point 0 the radius of point 3 and point 1 that of
		/// point 0; a second ShiftData(1) changes nothing. Results go to a separate list first so
		/// no radius is read after being overwritten.
		/// </summary>
		public void ShiftData(int shiftAngle)
		{
			ArrayList dataShifted = new ArrayList();
			PointF pSS = new PointF(0, 0);
			int iSS;
			int aD = shiftAngle - currentAngle;

			if (!this.canBeShifted)
			{
				Console.WriteLine("Polar curve can not be shifted. Set property CanBeShifted to true");

				return;
			}

			currentAngle = shiftAngle;

			for (int i = 0; i < mData.Count; i++)
			{
				// C# % keeps the sign of the left operand, so negative indices are wrapped by
				// adding the count.
				iSS = (-aD + i) % mData.Count;
				if (iSS < 0)
					iSS = iSS + mData.Count;

				pSS.X = ((PointF)mData[i]).X;
				pSS.Y = ((PointF)mData[iSS]).Y;

				dataShifted.Add(pSS);
			}

			for (int i = 0; i < mData.Count; i++)
			{
				mData[i] = dataShifted[i];
			}
		}

		public void ClearCurrentAngle()
		{
			currentAngle = 0;
		}
	}
}
