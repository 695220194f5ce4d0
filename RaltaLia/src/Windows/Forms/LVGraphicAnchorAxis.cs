/*
 * Draws a linear axis whose ticks are aligned to an anchor value instead of to the minimum, so a
 * tick falls at Anchor and each tick label reads Anchor plus a whole multiple of the step. Draw
 * first derives the interval count and the anchor's fractional position along the axis. Then, per
 * orientation, it draws ticks and labels, the closing tick, the optional first and last values and
 * the units string, and finally calls BaseDraw. All other settings come from fields of
 * LVGraphicLinAxis, and Anchor takes effect on the next Draw.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Description résumée de LVGraphicAnchorAxis.
	/// </summary>
	internal class LVGraphicAnchorAxis : LVGraphicLinAxis
	{
		protected float mAnchor;

		/// <summary>
		/// Defaults give a 0 to 110 range in steps of 10 and 4-pixel ticks anchored at 0, with the
		/// separate minimum and maximum labels hidden.
		/// </summary>
		public LVGraphicAnchorAxis()
		{
			mMin = 0.0f;
			mMax = 110.0f;
			mSpacing = 10.0f;
			mLineLength = 4;
			mAnchor = 0.0f;
			mShowFirstNumber = false;
			mShowLastNumber = false;
		}

		public float Anchor
		{
			get
			{
				return mAnchor;
			}
			set
			{
				mAnchor = value;
			}
		}

		public override void Draw(Graphics g)
		{
			float spacing, xp, x = 0, xmax = 0;
			int i;
			SizeF sz, szAnchor;

			//calculate spacing
			spacing = (mMax - mMin) / mSpacing;
			// spacing holds the number of intervals, endCount the intervals above the anchor,
			// startCount those below it, and anchorRatio the anchor's fraction of the axis length.
			// With 0 to 110, step 10 and Anchor 25, this gives 11 intervals, endCount 8.5,
			// startCount 2.5 and anchorRatio about 0.227.
			float endCount = (mMax - Anchor) / mSpacing;
			float startCount = spacing - endCount;
			float anchorRatio = startCount / spacing;

			string s;

			switch (mOrientation)
			{
				case Orientation.North:
					xp = WindowSize.Width / spacing;
					// The tick index runs from -floor(startCount) to ceil(endCount) - 1, which is
					// -2 to 8 in the example, labelled 5 to 105. On a 220-pixel axis xp is 20 and
					// the anchor sits at pixel 50, so i = -2 lands at pixel 10, which is value 5
					// on the 0 to 110 scale.
					for (i = -(int)Math.Floor(startCount); i < Math.Ceiling(endCount); i++)
					{
						// Every use of mPen and mTextPen is wrapped in a lock on that object, so
						// it cannot overlap with other code holding the same lock.
						lock (mPen)
						{
							g.DrawLine(mPen,
								new Point((int)(xp * i) + mLocation.X + (int)(WindowSize.Width * anchorRatio),
								WindowSize.Height + mLocation.Y),
								new Point((int)(xp * i) + mLocation.X + (int)(WindowSize.Width * anchorRatio),
								WindowSize.Height - mLineLength + mLocation.Y));
						}
						s = (i * mSpacing + mAnchor).ToString(mFormat);
						sz = g.MeasureString(s, mFont);
						x = WindowSize.Width * anchorRatio + mLocation.X + xp * i - sz.Width / 2;
						// xmax is the right edge of the last accepted label. A label whose left
						// edge would fall before it is skipped to avoid overlap, and one reaching
						// into the units-width margin at the right end is not drawn.
						if (!(x < xmax))
						{
							xmax = x + sz.Width;
							szAnchor = g.MeasureString(mUnits, mFont);
							if (!(xmax > mLocation.X + WindowSize.Width - szAnchor.Width) && mShowNumbers)
							{
								lock (mTextPen)
								{
									g.DrawString(s, mFont, mTextPen.Brush, x,
										WindowSize.Height - (mLineLength + 2 + sz.Height) + mLocation.Y);
								}
							}
						}
					}

					lock (mPen)
					{
						// Closing tick at the right end, which the loop never reaches because its
						// last index is always below endCount.
						g.DrawLine(mPen, new Point(+WindowSize.Width + mLocation.X, WindowSize.Height + mLocation.Y), new Point(WindowSize.Width + mLocation.X, WindowSize.Height - mLineLength + mLocation.Y));
					}

					// szAnchor is reset so the units text gets no extra offset when neither end
					// value is shown; otherwise it keeps the size of the last end value measured.
					szAnchor = new SizeF(0.0f, 0.0f);
					if (mShowLastNumber)
					{
						s = mMax.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - szAnchor.Width, WindowSize.Height - (mLineLength + 2 + szAnchor.Height) + mLocation.Y);
						}
					}


					if (mShowFirstNumber)
					{
						s = mMin.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, mLocation.X, (float)(WindowSize.Height - (mLineLength + 2 + szAnchor.Height) + mLocation.Y));
						}
					}

					// The units are raised above the tick labels by adding the height held in
					// szAnchor.
					if (mUnitsEnabled)
					{
						sz = g.MeasureString(mUnits, mFont);
						sz.Height += szAnchor.Height;
						lock (mTextPen)
						{
							g.DrawString(mUnits, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - sz.Width, WindowSize.Height - (mLineLength + 2 + sz.Height) + mLocation.Y);
						}
					}

					break;

                // South mirrors North: ticks hang down from the top edge and labels sit below
                // them.
                case Orientation.South:
                    xp = WindowSize.Width / spacing;
					for (i = -(int)Math.Floor(startCount); i < Math.Ceiling(endCount); i++)
					{
						lock (mPen)
						{
							g.DrawLine(mPen, new Point((int)(xp * i) + mLocation.X + (int)(WindowSize.Width * anchorRatio), mLocation.Y),
								new Point((int)(xp * i) + mLocation.X + (int)(WindowSize.Width * anchorRatio), mLineLength + mLocation.Y));
						}
						s = (i * mSpacing + mAnchor).ToString(mFormat);
						sz = g.MeasureString(s, mFont);
						x = mLocation.X + WindowSize.Width * anchorRatio + xp * i - sz.Width / 2;
						if (!(x < xmax))
						{
							xmax = x + sz.Width;
							szAnchor = g.MeasureString(mUnits, mFont);
							if (!(xmax > mLocation.X + WindowSize.Width - szAnchor.Width) && mShowNumbers)
							{
								lock (mTextPen)
								{
									g.DrawString(s, mFont, mTextPen.Brush, x, mLineLength + 2 + mLocation.Y);
								}
							}
						}
					}
					
					// Unlike North, the closing tick here is drawn only when numbers are shown.
					if (mShowNumbers)
					{
						lock (mPen)
						{
							g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width + mLocation.X, mLineLength + mLocation.Y));
						}
					}
					
					szAnchor = new SizeF(0.0f, 0.0f);
					if (mShowLastNumber)
					{
						s = mMax.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - szAnchor.Width, mLineLength + 2 + mLocation.Y);
						}
					}
					
					if (mShowFirstNumber)
					{
						s = mMin.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, this.mLocation.X, mLineLength + 2 + mLocation.Y);
						}
					}
					// The units go below the end-value row, offset by the height held in szAnchor.
					if (mUnitsEnabled)
					{
						sz = g.MeasureString(mUnits, mFont);
						lock (mTextPen)
						{
							g.DrawString(mUnits, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - sz.Width, mLineLength + 2 + mLocation.Y + szAnchor.Height);
						}
					}
					break;

				// Vertical axis with ticks on the right edge pointing left. The tick row is
				// Height*(1 - anchorRatio) - xp*i, so larger values sit higher. xmax starts at the
				// bottom edge and then tracks the top of the last accepted label.
				case Orientation.West:
					xp = WindowSize.Height / spacing;
					xmax = WindowSize.Height + mLocation.Y;
					for (i = -(int)Math.Floor(startCount); i < Math.Ceiling(endCount); i++)
					{
						lock (mPen)
						{
							g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, (int)(WindowSize.Height * (1 - anchorRatio)) - (int)(xp * i) + mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, (int)(WindowSize.Height * (1 - anchorRatio)) - (int)(xp * i) + mLocation.Y));
						}
						
						s = (i * mSpacing + mAnchor).ToString(mFormat);
						sz = g.MeasureString(s, mFont);
						System.Drawing.Font fontHeader = mFont;
						// For the tick whose index equals spacing - 1, when UseHeader is set, the
						// Header text is centred across the width and a full-width line is drawn
						// half an interval above that tick. The tick's label is then drawn without
						// the overlap checks. Positions in this branch are measured from the
						// bottom edge and do not use anchorRatio.
						if (i == (spacing - 1) && this.UseHeader)
						{
							SizeF szHeader = g.MeasureString(Header, fontHeader);
							lock (mTextPen)
							{
								g.DrawString(Header, fontHeader, mTextPen.Brush, WindowSize.Width - (szHeader.Width + (WindowSize.Width - szHeader.Width) / 2) + mLocation.X, WindowSize.Height - (xp * (i + 0.7f)) - (szHeader.Height / 2) + mLocation.Y);
							}
							lock (mPen)
							{
								g.DrawLine(mPen, new Point(mLocation.X, WindowSize.Height - (int)(xp * (i + 0.5f))), new Point(WindowSize.Width + mLocation.X, WindowSize.Height - (int)(xp * (i + 0.5f))));
							}
							
							lock (mTextPen)
							{
								g.DrawString(s, fontHeader, mTextPen.Brush, WindowSize.Width - (mLineLength + sz.Width) + mLocation.X, WindowSize.Height - (xp * i) - (sz.Height / 2) + mLocation.Y);
							}
						}
						else
						{
							x = mLocation.Y + WindowSize.Height * (1 - anchorRatio) - (xp * i) - sz.Height / 2;
							// A label is accepted only if its bottom does not pass below the
							// previous label's top, and it is drawn only if its top stays below
							// the units-height margin at the top.
							if (!(x + sz.Height > xmax))
							{
								xmax = x;
								szAnchor = g.MeasureString(mUnits, mFont);
								if (!(xmax < mLocation.Y + szAnchor.Height) && mShowNumbers)
								{
									lock (mTextPen)
									{
                                        g.DrawString(s, fontHeader, mTextPen.Brush, WindowSize.Width - (mLineLength + 2 + sz.Width) + mLocation.X, x);
									}
								}
							}
						}
					}
					lock (mPen)
					{
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, mLocation.Y));
					}
					
					szAnchor = new SizeF(0.0f, 0.0f);
					// The minimum goes at the bottom of the axis and the maximum at the top, both
					// left of the ticks.
					if (mShowFirstNumber)
					{
						s = mMin.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - (mLineLength + 2 + szAnchor.Width), mLocation.Y + WindowSize.Height - szAnchor.Height);
						}
					}
					if (mShowLastNumber)
					{
						s = mMax.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - (mLineLength + 2 + szAnchor.Width), mLocation.Y);
						}
					}

					if (mUnitsEnabled)
					{
						sz = g.MeasureString(mUnits, mFont);
						// Units are shifted left by the width held in szAnchor, which clears the
						// maximum's label when that label is shown.
						sz.Width += szAnchor.Width;
						lock (mTextPen)
						{
							g.DrawString(mUnits, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - (mLineLength + 2 + sz.Width), mLocation.Y);
						}
					}
					break;

				// East mirrors West, with ticks on the left edge pointing right and labels to
				// their right.
				case Orientation.East:
					xp = WindowSize.Height / spacing;
                    xmax = WindowSize.Height + mLocation.Y;
					for (i = -(int)Math.Floor(startCount); i < Math.Ceiling(endCount); i++)
					{
						lock (mPen)
						{
							g.DrawLine(mPen, new Point(mLocation.X, (int)(WindowSize.Height * (1 - anchorRatio)) - (int)(xp * i) + mLocation.Y), new Point(mLineLength + mLocation.X, (int)(WindowSize.Height * (1 - anchorRatio)) - (int)(xp * i) + mLocation.Y));
						}

						s = (i * mSpacing + mAnchor).ToString(mFormat);
						sz = g.MeasureString(s, mFont);
						x = mLocation.Y + WindowSize.Height * (1 - anchorRatio) - (xp * i) - sz.Height / 2;
						if (!(x + sz.Height > xmax))
						{
							xmax = x;
							szAnchor = g.MeasureString(mUnits, mFont);
							if (!(xmax < mLocation.Y + szAnchor.Height) && mShowNumbers)
							{
								lock (mTextPen)
								{
									g.DrawString(s, mFont, mTextPen.Brush, (float)(mLineLength + 2 + mLocation.X), x);
								}
							}
						}
					}
					
					lock (mPen)
					{
						g.DrawLine(mPen, new Point(this.mLocation.X, mLocation.Y), new Point(mLineLength + mLocation.X, mLocation.Y));
					}
					
					szAnchor = new SizeF(0.0f, 0.0f);
					if (mShowFirstNumber)
					{
						s = mMin.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, mLineLength + mLocation.X + 2, WindowSize.Height - szAnchor.Height + mLocation.Y);
						}
					}
					if (mShowLastNumber)
					{
						s = mMax.ToString(mFormat);
						szAnchor = g.MeasureString(s, mFont);
						lock (mTextPen)
						{
							g.DrawString(s, mFont, mTextPen.Brush, mLineLength + mLocation.X + 2, mLocation.Y);
						}
					}
					// Units are placed on the top row, to the right of the end value, offset by
					// the width in szAnchor; that is the maximum's width when it is shown.
					if (mUnitsEnabled)
					{
						lock (mTextPen)
						{
							g.DrawString(mUnits, mFont, mTextPen.Brush, this.mLocation.X + mLineLength + 2 + szAnchor.Width, mLocation.Y);
						}
					}
					break;
				// Any other orientation draws nothing here, but BaseDraw still runs.
				default:
					break;
			}
			this.BaseDraw(g);
		}
	}
}
