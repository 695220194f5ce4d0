/*
 * Draws a linear numeric axis whose line can sit at a chosen zero position rather than an edge,
 * with major ticks, optional sub-ticks and value labels. It draws horizontally for Up/Down
 * orientation and vertically for Left/Right. Draw computes the division count and the pixel width
 * of one division into two fields, then calls the axis-line, tick and label methods in that order;
 * those methods read the fields, so they only give correct results after Draw has set them. The
 * line, tick and horizontal-label methods each recompute the same zero offset from
 * mDivInOtherAxis, mNoOtherDiv and mSpacing. Every drawing call locks mPen, so drawing never
 * overlaps other code that locks that pen.
 */
using System;
using System.Drawing;
namespace RaltaLia.Windows.Forms
{
    internal class LVGraphicCenterLinAxis : LVGraphicLinAxis
    {
        #region Private fields

        /// <summary>
        /// Number of major divisions, (mMax - mMin) / mSpacing, and the pixel length of one
        /// division; Draw writes both and the private draw methods read them.
        /// </summary>
        private float mDivisionNb;
        private float mDivisionWidth;

        /// <summary>
        /// When mDivInOtherAxis is 0 the axis line is centred. Otherwise these two values place it:
        /// height 200, mDivInOtherAxis 10, mSpacing 2 and mNoOtherDiv 2 give scale 5 and 40 px per
        /// step, so a horizontal line sits 80 px up from the bottom, at y offset 120.
        /// </summary>
        private int mDivInOtherAxis;
        private int mNoOtherDiv;

        /// <summary>
        /// When false, both tick methods skip the major tick at index round(divisions / 2).
        /// </summary>
        private Boolean drawCentralDivision = true;

        /// <summary>
        /// Horizontal ticks honour Over, Middle, Under and MiddleLong, and vertical ticks honour
        /// Left, Middle, Right and MiddleLong; any other value falls back to the Middle layout.
        /// Only Over, Middle and Under change where horizontal labels sit.
        /// </summary>
        public enum TicksPositionEnum
        {
            Over,
            Middle,
            Under,
            Left,
            Right,
            MiddleLong
        }
        /// <summary>
        /// Stored as an int and compared against cast enum values in the switch statements.
        /// </summary>
        private int ticksPosition = (int)TicksPositionEnum.Middle;
        /// <summary>
        /// Number of sub-intervals per division. Values 0 or 1 draw no sub-ticks, and 10 also adds
        /// a longer tick at the half-way point; the property that sets it has no getter.
        /// </summary>
        int mNbrSubDivision;

        #endregion

        #region Constructors

        #endregion

        #region Public Properties

        public int DivInOtherAxis
        {
            get { return mDivInOtherAxis; }
            set { mDivInOtherAxis = value; }
        }

        public int NoOtherDiv
        {
            get { return mNoOtherDiv; }
            set { mNoOtherDiv = value; }
        }

        public int NbrSubDivision
        {
            set { mNbrSubDivision = value; }
        }

        public TicksPositionEnum TicksPosition
        {
            set { ticksPosition = (int)value; }
        }

        public bool DrawCentralDivision
        {
            get { return drawCentralDivision; }
            set { drawCentralDivision = value; }
        }

        #endregion

        #region Public Methods
        public LVGraphicCenterLinAxis()
        {
            
        }

        public override void Draw(Graphics g)
        {
            // Example: mMin 0, mMax 10 and mSpacing 2 give 5 divisions, so in a 500 px wide window
            // each division is 100 px. Both fields must be set before the helpers below run.
            mDivisionNb = ((mMax - mMin) / mSpacing);

            switch (mOrientation)
            {
                case Orientation.Up:
                case Orientation.Down:
                    mDivisionWidth = (WindowSize.Width / mDivisionNb);
                    DrawHorizontalAxis(g);
                    DrawHorizontalDivision(g);
                    DrawHorizontalNumber(g);
                    break;
                case Orientation.Left:
                case Orientation.Right:
                    mDivisionWidth = (WindowSize.Height / mDivisionNb);
                    DrawVerticalAxis(g);
                    DrawVerticalDivision(g);
                    DrawVerticalNumber(g);
                    break;
                // Any other orientation draws nothing.
                default:
                    break;
            }

        }
        #endregion

        #region Private Methods

        private void DrawHorizontalAxis(Graphics g)
        {
            int zero;

            // zero is the y offset of the axis line within the window; without a division count
            // for the other axis, the line goes at half the height.
            if (mDivInOtherAxis == 0)
            {
                zero = (int)(WindowSize.Height / 2);
            }
            else
            {
                float scale;
                scale = ((float)mDivInOtherAxis / mSpacing);
                float pixelsBetweenDivisionForZero;
                pixelsBetweenDivisionForZero = (float)WindowSize.Height / scale;
                int divForZero;
                divForZero = mNoOtherDiv;
                // Subtracting from the height turns a distance measured upward from the bottom
                // into a GDI+ y offset, which grows downward.
                zero = WindowSize.Height - (int)(pixelsBetweenDivisionForZero * divForZero);
            }

            // The line spans the full window width at mLocation.Y + zero.
            lock (mPen)
            {
                g.DrawLine(mPen,
                    new Point(mLocation.X, mLocation.Y + zero),
                    new Point(WindowSize.Width + mLocation.X, mLocation.Y + zero));
            }
        }

        private void DrawVerticalAxis(Graphics g)
        {
            int zero;

            if (mDivInOtherAxis == 0)
            {
                // Vertical variant: the line is centred on the width when mDivInOtherAxis is 0.
                zero = (int)(WindowSize.Width / 2);
            }
            else
            {
                float scale;
                scale = ((float)mDivInOtherAxis / mSpacing);
                float pixelsBetweenDivisionForZero;
                pixelsBetweenDivisionForZero = (float)WindowSize.Width / scale;
                int divForZero;
                divForZero = mNoOtherDiv;
                // Unlike the horizontal case, the offset is measured from the left edge, so no
                // subtraction is needed.
                zero = (int)(pixelsBetweenDivisionForZero * divForZero);
            }

            lock (mPen)
            {
                g.DrawLine(mPen,
                    new Point(mLocation.X+zero, mLocation.Y),
                    new Point(mLocation.X+zero, WindowSize.Height + mLocation.Y));
               
            }
        }
        private void DrawHorizontalDivision(Graphics g)
        {
            // Major ticks run from y to y4 and sub-ticks from y2 to y3, all at the same zero that
            // DrawHorizontalAxis uses, recomputed here the same way.
            int x, x2, y, y2, y3, y4;
            int size = 0;
            int zero;

            if (mDivInOtherAxis == 0)
            {
                zero = (int)(WindowSize.Height / 2);
            }
            else
            {
                float scale;
                scale = ((float)mDivInOtherAxis / mSpacing);
                float pixelsBetweenDivisionForZero;
                pixelsBetweenDivisionForZero = (float)WindowSize.Height / scale;
                int divForZero;
                divForZero = mNoOtherDiv;
                zero = WindowSize.Height - (int)(pixelsBetweenDivisionForZero * divForZero);
            }

            // With line length L: Over draws major ticks 2L and sub-ticks L upward from the axis,
            // and Under draws the same downward. Middle draws both from zero-L to zero+L, while
            // MiddleLong spans zero-2L to zero+2L for major ticks and zero-L to zero+L for
            // sub-ticks.
            switch (ticksPosition)
            {
                case (int)TicksPositionEnum.Over:
                    y = mLocation.Y + zero;
                    y2 = mLocation.Y + zero;
                    y3 = mLocation.Y + zero - mLineLength;
                    y4 = mLocation.Y + zero - (2 * mLineLength);
                    break;
                case (int)TicksPositionEnum.Middle:
                    y = mLocation.Y + zero - mLineLength;
                    y2 = mLocation.Y + zero - mLineLength;
                    y3 = mLocation.Y + zero + mLineLength;
                    y4 = mLocation.Y + zero + mLineLength;
                    break;
                case (int)TicksPositionEnum.Under:
                    y = mLocation.Y + zero;
                    y2 = mLocation.Y + zero;
                    y3 = mLocation.Y + zero + mLineLength;
                    y4 = mLocation.Y + zero + (2 * mLineLength);
                    break;
                case (int)TicksPositionEnum.MiddleLong:
                    y = mLocation.Y + zero - (2 * mLineLength);
                    y2 = mLocation.Y + zero - mLineLength;
                    y3 = mLocation.Y + zero + mLineLength;
                    y4 = mLocation.Y + zero + (2 * mLineLength);
                    break;
                default:
                    y = mLocation.Y + zero - mLineLength;
                    y2 = mLocation.Y + zero - mLineLength;
                    y3 = mLocation.Y + zero + mLineLength;
                    y4 = mLocation.Y + zero + mLineLength;
                    break;

            }

            // Index of the central division, skipped when drawCentralDivision is false. Math.Round
            // rounds halves to even by default, so 4 or 5 divisions both give 2.
            size = (int)Math.Round((mMax - mMin) / mSpacing / 2);

            // Ticks start at the left edge with i = 0. Because the loop stops below mDivisionNb,
            // the right-hand end tick is drawn separately after it.
            for (int i = 0; i < mDivisionNb; i++)
            {
                x = (int)(mDivisionWidth * i);
                if (drawCentralDivision || i != size)
                {
                    
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(mLocation.X + x, y), new Point(mLocation.X + x, y4));
                    }
                }
                    

                for (int j= 1;j<mNbrSubDivision;j++)
                {
                    // With a division width of 100 and 4 sub-divisions, j = 1..3 puts sub-ticks at
                    // x + 25, 50 and 75.
                    x2 = x + (int)((mDivisionWidth / mNbrSubDivision) * j);
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(mLocation.X + x2, y2), new Point(mLocation.X + x2, y3));
                    }
                }

                // Extra half-way tick for tenths, drawn from y2 to the midpoint of y3 and y4.
                // Under MiddleLong with zero 100 and L 4 it ends at 106 instead of 104; under
                // Middle y3 equals y4, so it matches the other sub-ticks.
                if(mNbrSubDivision==10)
                {
                    x2 = x + (int)((mDivisionWidth / mNbrSubDivision) * 5);
                    lock(mPen)
                    {
                        g.DrawLine(mPen, new Point(mLocation.X + x2, y2), new Point(mLocation.X + x2, (y3 + y4) / 2));
                    }
                }
                
            }
            //add division at the end
            lock (mPen)
            {
                // Closing major tick at the right edge, drawn regardless of drawCentralDivision.
                g.DrawLine(mPen, new Point(mLocation.X + WindowSize.Width, y), new Point(mLocation.X + WindowSize.Width, y4));
            }


        }

        private void DrawVerticalDivision(Graphics g)
        {
            int x, x2, x3, x4, y, y2;
            int zero;

            if (mDivInOtherAxis == 0)
            {
                zero = (int)(WindowSize.Width / 2);
            }
            else
            {
                float scale;
                scale = ((float)mDivInOtherAxis / mSpacing);
                float pixelsBetweenDivisionForZero;
                pixelsBetweenDivisionForZero = (float)WindowSize.Width / scale;
                int divForZero;
                divForZero = mNoOtherDiv;
                zero = (int)(pixelsBetweenDivisionForZero * divForZero);
            }

            // Left draws ticks to the right of the axis, 2L long for major ticks and L long for
            // sub-ticks. Middle, MiddleLong and the fallback mirror the horizontal layouts along
            // x.
            switch (ticksPosition)
            {
                case (int)TicksPositionEnum.Left:
                    x = mLocation.X + zero;
                    x2 = mLocation.X + zero;
                    x3 = mLocation.X + zero + mLineLength;
                    x4 = mLocation.X + zero + (2 * mLineLength);
                    break;
                case (int)TicksPositionEnum.Middle:
                    x = mLocation.X + zero - mLineLength;
                    x2 = mLocation.X + zero - mLineLength;
                    x3 = mLocation.X + zero + mLineLength;
                    x4 = mLocation.X + zero + mLineLength;
                    break;
                case (int)TicksPositionEnum.Right:
                    x = mLocation.X + zero;
                    x2 = mLocation.X + zero;
                    x3 = mLocation.X + zero - mLineLength;
                    x4 = mLocation.X + zero + (2 * mLineLength);
                    break;
                case (int)TicksPositionEnum.MiddleLong:
                    x = mLocation.X + zero - (2 * mLineLength);
                    x2 = mLocation.X + zero - mLineLength;
                    x3 = mLocation.X + zero + mLineLength;
                    x4 = mLocation.X + zero + (2 * mLineLength);
                    break;
                default:
                    x = mLocation.X + zero - mLineLength;
                    x2 = mLocation.X + zero - mLineLength;
                    x3 = mLocation.X + zero + mLineLength;
                    x4 = mLocation.X + zero + mLineLength;
                    break;

            }

            int size = (int)Math.Round((mMax - mMin) / mSpacing / 2);
            for (int i = 0; i < mDivisionNb; i++)
            {
                // Distance of the division from the bottom. The draw calls flip it with
                // WindowSize.Height - y, so the lowest value sits at the bottom of the window.
                y = (int)(mDivisionWidth * i);
                if (drawCentralDivision || i != size)
                {
                    
                    lock (mPen)
                    {
                        g.DrawLine(mPen,
                            new Point(x, (WindowSize.Height - y) + mLocation.Y),
                            new Point(x4, (WindowSize.Height - y) + mLocation.Y));
                    }
                }
                

                for (int j = 1; j < mNbrSubDivision; j++)
                {
                    y2 = y + (int)((mDivisionWidth / mNbrSubDivision) * j);
                    lock (mPen)
                    {
                        g.DrawLine(mPen,
                            new Point(x2, (WindowSize.Height - y2) + mLocation.Y),
                            new Point(x3, (WindowSize.Height - y2) + mLocation.Y));
                    }
                }

                if(mNbrSubDivision==10)
                {
                    y2 = y + (int)((mDivisionWidth / mNbrSubDivision) * 5);
                    lock (mPen)
                    {
                        g.DrawLine(mPen,
                            new Point(x2, (WindowSize.Height - y2) + mLocation.Y),
                            new Point((x3 + x4) / 2, (WindowSize.Height - y2) + mLocation.Y));
                    }
                }
            }
            //add division at the end

            lock (mPen)
            {
                // Closing tick at the top edge, the position that corresponds to mMax.
                g.DrawLine(mPen,
                    new Point(x, mLocation.Y),
                    new Point(x4, mLocation.Y));
            }

            
        }

        private void DrawHorizontalNumber(Graphics g)
        {
            String str;
            SizeF size;
            int y;

            int zero;

            if (mDivInOtherAxis == 0)
            {
                zero = (int)(WindowSize.Height / 2);
            }
            else
            {
                float scale;
                scale = ((float)mDivInOtherAxis / mSpacing);
                float pixelsBetweenDivisionForZero;
                pixelsBetweenDivisionForZero = (float)WindowSize.Height / scale;
                int divForZero;
                divForZero = mNoOtherDiv;
                zero = WindowSize.Height - (int)(pixelsBetweenDivisionForZero * divForZero);
            }


            // Height of a sample character, used only by the Under case to lift labels above the
            // axis.
            size = g.MeasureString("0", mFont);
            // Over starts labels on the axis line, below the upward ticks. Middle and the fallback
            // place them 2 px under the tick ends. Under puts the label's bottom edge 1 px below
            // the axis line, so the text sits above the downward ticks.
            switch (ticksPosition)
            {
                case (int)TicksPositionEnum.Over:
                    y = mLocation.Y + zero;
                    break;
                case (int)TicksPositionEnum.Middle:
                    y = mLocation.Y + zero + mLineLength + 2;
                    break;
                case (int)TicksPositionEnum.Under:
                    y = mLocation.Y + zero - (int)size.Height + 1;
                    break;
                default:
                    y = mLocation.Y + zero + mLineLength + 2;
                    break;
            }
            

            for (int i = 0; i < mDivisionNb; i++)
            {
                // Label value for division i; for example, mMin 0 and mSpacing 2 give 0, 2, 4, 6
                // and 8, while mMax is drawn separately below.
                str = ((float)(i * mSpacing + mMin)).ToString(mFormat);
                

                size = g.MeasureString(str, mFont);
                // The first label is left-aligned on its tick so it stays inside the window; the
                // rest are centred on their ticks by subtracting half the measured width.
                if (i == 0)
                {
                    if (mShowFirstNumber == true)
                    {
                        lock (mPen)
                        {
                            g.DrawString(
                           str,
                           mFont,
                           mTextPen.Brush,
                           ((float)mDivisionWidth * i) + mLocation.X,
                           y);
                        }
                        
                    }
                }
                else
                {
                    if (mShowNumbers == true)
                    {
                        lock (mPen)
                        {
                            g.DrawString(
                            str,
                            mFont,
                            mTextPen.Brush,
                            ((float)mDivisionWidth * i) - size.Width / 2 + mLocation.X,
                            y);
                        }
                    }
                }
            }
            SizeF size2 = new SizeF(0, 0);
            // The mMax label is right-aligned to the window's right edge.
            if (mShowLastNumber == true)
            {
                str = ((double)mMax).ToString(mFormat);
                

                size2 = g.MeasureString(str, mFont);
                lock (mPen)
                {
                    g.DrawString(
                   str,
                   mFont,
                   mTextPen.Brush,
                   WindowSize.Width + mLocation.X - size2.Width,
                   y);
                }
                
            }
            // The units text is also right-aligned to the right edge, on the same row as the
            // labels.
            if (mUnitsEnabled == true)
            {
                SizeF size3 = g.MeasureString(mUnits, mFont);
                lock (mPen)
                {
                    g.DrawString(
                  mUnits,
                  mFont,
                  mTextPen.Brush,
                  WindowSize.Width + mLocation.X - size3.Width,
                  y);
                }
                
            }


        }
         
        private void DrawVerticalNumber(Graphics g)
        {
            String str;
            SizeF size;
            float x;

            // Vertical labels sit in a column L + 2 px right of the window's horizontal centre,
            // independent of where mDivInOtherAxis places the axis line.
            for (int i = 0; i < mDivisionNb; i++)
            {
                str = ((float)(i * mSpacing + mMin)).ToString(mFormat);
                size = g.MeasureString(str, mFont);
                // The first label's bottom edge sits on its tick at the bottom of the window so it
                // stays inside; the others are vertically centred on their ticks.
                if (i == 0)
                {
                    if (mShowFirstNumber == true)
                    {
                        lock (mPen)
                        {
                            g.DrawString(
                           str,
                           mFont,
                           mTextPen.Brush,
                           (mLineLength + 2) + mLocation.X + (WindowSize.Width / 2f),
                           WindowSize.Height - ((float)mDivisionWidth * i) - size.Height + mLocation.Y);
                        }
                        
                    }
                }
                else
                {
                    if (mShowNumbers == true)
                    {
                        lock (mPen)
                        {
                            g.DrawString(
                            str,
                            mFont,
                            mTextPen.Brush,
                            (mLineLength + 2) + mLocation.X + (WindowSize.Width / 2f),
                            WindowSize.Height - ((float)mDivisionWidth * i) - size.Height / 2 + mLocation.Y);
                        }
                       
                    }
                }
            }
            SizeF size2 = new SizeF(0, 0);
            // The mMax label is drawn at the top edge, 2 px further right than the other labels.
            if (mShowLastNumber == true)
            {
                x = (float)mMax;
                str = x.ToString(mFormat);
                size2 = g.MeasureString(str, mFont);
                lock (mPen)
                {
                    g.DrawString(
               str,
               mFont,
               mTextPen.Brush,
               (mLineLength + 2) + mLocation.X + (int)(WindowSize.Width / 2) + 2,
              mLocation.Y);
                }
                
            }
            // Units follow the mMax label on the same row, shifted right by its measured width.
            // When that label is hidden, size2 stays 0 and the units start at the label column.
            if (mUnitsEnabled == true)
            {
                SizeF size3 = g.MeasureString(mUnits, mFont);
                size3.Width = size3.Width + size2.Width;
                lock (mPen)
                {
                    g.DrawString(
               mUnits,
               mFont,
               mTextPen.Brush,
               (int)(WindowSize.Width / 2) + mLocation.X + mLineLength + 2 + size2.Width,
              mLocation.Y);
                }
                 
            }


        }

        #endregion
    }
}
