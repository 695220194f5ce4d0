/////////////////////////////////////////////////////////////////////////////////

using System;
using RaltaLia.Localization;

///////////////////////////////////////////////////////////////////////////////


namespace RaltaLia.Windows.Forms
{
    ////////////////////////////////////////////////////////////////////////////
    //CLASS   LVGraphicSymbol()
    ////////////////////////////////////////////////////////////////////////////
    //
    //Description
    //
    //This class defines LVGraphicDrawable objects, which are covered by larges iconic symbol. 
    //This graphics represent a digital signal composed of logic levels framed by progressive and regressive edges.
    //
    //
    //Description of the required reference files:
    //
    //  LVGraphicSymbol.cs 
    //  LVGraphicDrawable.cs
    //
    //Inheritance : LVGraphicDrawable
    //
    ////////////////////////////////////////////////////////////////////////////

	internal class LVGraphicSymbol:LVGraphicDrawable
	{
        /// <summary>
        /// Draws a sequence of short values as a bus-style waveform. Each value fills bitWidth
        /// units of the horizontal axis, with its hexadecimal text written inside the band. The
        /// values live in an ArrayList guarded by locking the list; AddData appends, and
        /// MaxDataNumber, unless it is -1, trims the oldest entries so at most that many remain.
        /// Draw maps positions through both axes, so both must be set first, merges neighbouring
        /// equal values into one band, and then calls the base Draw.
        /// </summary>
        private LVGraphicAxis horizontalAxis;
		private LVGraphicAxis verticalAxis;	
		
		/// <summary>
		/// Draw unboxes each entry as a short, so anything stored here, including lists passed
		/// through the Data setter, must hold boxed shorts.
		/// </summary>
		private System.Collections.ArrayList data;
		private string id;
		private System.Drawing.Font font;
		/// <summary>
		/// la taille maximums du nombre de donnée à conserver en mémoire
		/// la valeur -1 signifit marche infini
		/// </summary>
		private int maxDataNumber = -1;
		/// <summary>
		/// Width of one value in axis units. Because it is an int, the quarter points bitWidth/4
		/// and 3*bitWidth/4 truncate: with 1 both are 0 and the edges are vertical, and with 4 they
		/// are 1 and 3.
		/// </summary>
		private int bitWidth = 1;

		public LVGraphicSymbol():base()
		{
			font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif,12,System.Drawing.FontStyle.Bold);
			data = new System.Collections.ArrayList();
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public System.Collections.ArrayList Data
		{
			get
			{
				// Returns the stored list itself, and the lock ends as soon as the getter returns.
				lock(data)
				{
					return data;
				}
			}
			set
			{
				// The lock is taken on the list being replaced.
				lock(data)
				{
					data = value;
				}
			}
		}
		
		public LVGraphicAxis HorizontalAxis
		{
			get
			{
				return horizontalAxis;
			}
			set
			{		
				horizontalAxis = value;
			}
		}

		public int MaxDataNumber 
		{
			get
			{
				return maxDataNumber;
			}
			set
			{
				maxDataNumber = value;
				lock(data)
				{
					// Keeps the newest entries: with 10 stored and a limit of 4, the first 6 are
					// removed. A limit of 0 empties the list, and -1 disables trimming.
					if ((data.Count > maxDataNumber) && ( maxDataNumber != -1))
					{
						data.RemoveRange(0, data.Count - maxDataNumber);
					}
				}
			}
		}

		public int BitWidth
		{
			get
			{
				return bitWidth;
			}
			set
			{
				bitWidth = value;
			}
		}

		public LVGraphicAxis VerticalAxis
		{
			get
			{
				return verticalAxis;
			}
			set
			{		
				verticalAxis = value;
			}
		}

		public virtual void ClearData()
		{
			lock(data)
			{
				data.Clear();
			}
		}

		
        public override void Draw(System.Drawing.Graphics g)
		{
			
			System.Drawing.Point basepoint;
			System.Drawing.Point pointTop;
			System.Drawing.Point downPoint;
			System.Drawing.Point downBasePoint;
			System.Drawing.Point pointDown;
			System.Drawing.Point mainPoint;
			System.Drawing.Point endPoint;
			System.Drawing.Point endBasePoint;
			System.Drawing.Point startPoint;
			//Draw
			lock(data)
			{

                // The band starts at x 0 with its outline between levels 0.8 and 0.4. Each value
                // then widens to levels 1 and 0.2 and narrows back, unless the next value is
                // equal.
                mainPoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(0),
                    verticalAxis.GetImgDataFromAxisData(0.8f));
				
                basepoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(0),
                    verticalAxis.GetImgDataFromAxisData(0.4f));


				g.DrawLine(mPen, mainPoint, basepoint);
				startPoint = mainPoint;

				// Uses smaller 8 point text when the span between the 0.4 and 0.8 levels is under
				// 15 pixels, and 11 point otherwise.
				if((basepoint.Y - mainPoint.Y) < 15)
					font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif,8,System.Drawing.FontStyle.Bold);
				else
                    font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 11, System.Drawing.FontStyle.Bold);

				for (int i = 0; i < data.Count; i ++)
				{
					lock ( mPen )
					{
						bool masked = false;
						// Quarter and three-quarter points of value i: with bitWidth 4 and i=2
						// they are at 9 and 11, on levels 1 and 0.2.
						pointDown = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth + bitWidth / 4),
														verticalAxis.GetImgDataFromAxisData(1));
						pointTop = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth + bitWidth / 4),
														verticalAxis.GetImgDataFromAxisData(0.2f));
						downPoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ 3 * bitWidth / 4),
														verticalAxis.GetImgDataFromAxisData(1));
						downBasePoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ 3 * bitWidth / 4),
														verticalAxis.GetImgDataFromAxisData(0.2f));
						g.DrawLine(mPen, mainPoint, pointDown);
						g.DrawLine(mPen, basepoint, pointTop);
						// masked means the next value is equal, so the rails run straight to the
						// end of this slot with no crossing and the band continues into the next
						// slot.
						if ((i + 1 < data.Count) && ((short)data[i] ==(short) data[i + 1]))
						{
							masked = true;
						}
						if (masked == true)
						{
							endPoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ bitWidth),
														verticalAxis.GetImgDataFromAxisData(1));
							endBasePoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ bitWidth),
														verticalAxis.GetImgDataFromAxisData(0.2f));
							g.DrawLine(mPen, pointDown, endPoint);
							g.DrawLine(mPen, pointTop, endBasePoint);
							

						}
						else
						{
							// On a change of value, the rails return to 0.8 and 0.4 at the slot
							// end, and a vertical line closes the band there.
							endPoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ bitWidth),
														verticalAxis.GetImgDataFromAxisData(0.8f));
							endBasePoint = new System.Drawing.Point(horizontalAxis.GetImgDataFromAxisData(i * bitWidth
														+ bitWidth),
														verticalAxis.GetImgDataFromAxisData(0.4f));
							g.DrawLine(mPen, pointDown, downPoint);
							g.DrawLine(mPen, downPoint, endPoint);
							g.DrawLine(mPen, pointTop, downBasePoint);
							g.DrawLine(mPen, downBasePoint, endBasePoint);
							g.DrawLine(mPen, endPoint, endBasePoint);
							
						}

						// The next slot starts where this one ended, while startPoint keeps the
						// start of the current run of equal values.
						mainPoint = endPoint;
						basepoint = endBasePoint;


                        // The run's start and current end are converted back to axis units to
                        // choose where the text fits relative to Min and Max.
                        float pointDebutInUnit = horizontalAxis.GetAxisDataFromImgData(startPoint.X);
                        float pointFinInUnit = horizontalAxis.GetAxisDataFromImgData(mainPoint.X);


						// When the run covers the whole visible range, the text goes midway
						// between Min and Max.
						if (pointDebutInUnit < horizontalAxis.Min && pointFinInUnit > horizontalAxis.Max)
						{
							int min = horizontalAxis.GetImgDataFromAxisData(horizontalAxis.Min);
							int max = horizontalAxis.GetImgDataFromAxisData(horizontalAxis.Max);
							// {0:X} on a short prints its 16-bit form, so -1 shows as FFFF.
							string money =string.Format("{0:X}", (short)data[i]);

							// font.Height/2 is subtracted on both axes to centre the text roughly
							// on the computed point.
							int destX = min + (max - min) / 2 - font.Height / 2;
							int destY = pointDown.Y + (pointTop.Y - pointDown.Y) / 2 - font.Height / 2;
                            g.DrawString(money, font, mPen.Brush, destX, destY);
						}
						else if (pointDebutInUnit >= horizontalAxis.Min && pointFinInUnit <= horizontalAxis.Max && masked == false)
						{
							string money =string.Format("{0:X}", (short)data[i]);

							// For a run that is fully visible and ends here, the text is centred
							// between the run's start and end.
							int destX = startPoint.X + (mainPoint.X - startPoint.X) / 2 - font.Height / 2;
							int destY = pointDown.Y + (pointTop.Y - pointDown.Y) / 2 - font.Height / 2;
                            g.DrawString(money, font, mPen.Brush, destX, destY);
						}
						else if (pointDebutInUnit < horizontalAxis.Min && pointFinInUnit > horizontalAxis.Min && masked == false)
						{
							// For a run that starts left of Min and ends here, the text is centred
							// on its visible part, starting from Min.
							int min = horizontalAxis.GetImgDataFromAxisData(horizontalAxis.Min);
							string money =string.Format("{0:X}", (short)data[i]);

							int destX = min + (mainPoint.X - min) / 2 - font.Height / 2;
							int destY = pointDown.Y + (pointTop.Y - pointDown.Y) / 2 - font.Height / 2;
                            g.DrawString(money, font, mPen.Brush, destX, destY);
						}
						else if (pointDebutInUnit < horizontalAxis.Max && pointFinInUnit > horizontalAxis.Max)
						{
							// For a run crossing Max, the text is centred between the run's start
							// and Max.
							int max = horizontalAxis.GetImgDataFromAxisData(horizontalAxis.Max);
							string money =string.Format("{0:X}", (short)data[i]);

							int destX = startPoint.X + (max - startPoint.X) / 2 - font.Height / 2;
							int destY = pointDown.Y + (pointTop.Y - pointDown.Y) / 2 - font.Height / 2;
                            g.DrawString(money, font, mPen.Brush, destX, destY);
						}

						if (masked == false)
						{
							// Only a change of value starts a new run.
							startPoint = mainPoint;
						}
					}
				}
			}
            // Runs after the data lock is released.
            base.Draw(g);
        }
        
		public virtual void AddData(short bits)
		{
			lock(data)
			{
				data.Add(bits);
				// Drops the oldest entries once the count exceeds a limit other than -1.
				if (data.Count > maxDataNumber && maxDataNumber != -1)
				{
					data.RemoveRange(0, data.Count - maxDataNumber);
				}
			}
		}
	}
}
