/*
 * Draws a logarithmic chart axis and converts between pixels and values on it. mMin, mMax and
 * mSpacing are exponents of mBase, so a pixel position is linear in the logarithm of the value it
 * stands for. GetAxisDataFromImgData and GetImgDataFromAxisData are inverses of each other. They
 * use the width for North and South axes and the height, counted up from the bottom, for East and
 * West axes. Draw places main ticks, logarithmically spaced minor ticks and non-overlapping labels
 * for the current orientation, hands the Invert case to DrawInverted, and both paths end with the
 * base class Draw.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Represents a logarithmic axis displayed on a <see cref="LVGraphic"/> control.
    /// </summary>
    class LVGraphicLogAxis : LVGraphicAxis
    {
        /// <summary>
        /// Defines the sub-grid spacing.
        /// </summary>
        protected int mSubSpacing;
        /// <summary>
        /// Defines the axe pow spacing.
        /// </summary>
        protected float mBase;

        /// <summary>
        /// The default constuctor of <see cref="LVGraphicLogAxis"/>
        /// </summary>
        public LVGraphicLogAxis()
            : base()
        {
            // Min and max are exponents, not values, so by default the axis runs from 10^0 to
            // 10^110. With a spacing of 10 exponents that gives (110 - 0) / 10 = 11 main
            // divisions.
            mMin = 0;
            mMax = 110;
            mSpacing = 10;
            // The drawing loops run k from 1 to mSubSpacing - 1, so the default of 10 gives nine
            // minor ticks inside each main division.
            mSubSpacing = 10;
            mBase = 10;
            // Main ticks are mLineLength pixels long and minor ticks mLineLength / 2, so 4 and 2
            // pixels by default.
            mLineLength = 4;
        }

        /// <summary>
        /// Gets or sets base (pow) of the axe.
        /// </summary>
        public float Base
        {
            // Every conversion and every label feeds this base to Math.Pow or Math.Log. A base of
            // 1 makes Math.Log return NaN, so positions only make sense for a positive base other
            // than 1.
            get { return mBase; }

            // The setter accepts any value without a check. The new base takes effect at the next
            // conversion or Draw call.
            set { mBase = value; }
        }

        /// <summary>
        /// Gets or sets sub-divisions per main divisions.
        /// </summary>
        public int SubSpacing
        {
            // Both drawing methods read this count as divisions, not ticks: a value of n draws n -
            // 1 minor ticks per main division.
            get { return mSubSpacing; }

            // Values of 1 or less leave the minor-tick loops empty, so the division by mSubSpacing
            // inside them is never reached.
            set { mSubSpacing = value; }
        }

        /// <summary>
        /// Returns axes data from an axis
        /// </summary>
        /// <param name="aImgData">An image data (x for horizontal axis and y for vertical axis)</param>
        public override float GetAxisDataFromImgData(int aImgData)
        {
            // Maps the pixel linearly onto the exponent range [mMin, mMax] and then raises mBase
            // to that exponent. This undoes GetImgDataFromAxisData for the same orientation and
            // window size.
            float lRange;
            float lData;
            if ((Orientation == Orientation.North) || (Orientation == Orientation.South))
            {
                // Example with width 300, mMin 0, mMax 3 and base 10: pixel 150 gives (3 / 300) *
                // 150 + 0 = 1.5, and 10^1.5 ≈ 31.6.
                lRange = (mMax - mMin);
                if (Invert)
                {
                    // In inverted mode the pixel is measured from the right edge, the inverse of
                    // the inverted branch of GetImgDataFromAxisData.
                    lData = (float)Math.Pow((double)mBase, (double)((lRange / WindowSize.Width) * (WindowSize.Width - aImgData) + mMin));
                }
                else
                {
                    lData = (float)Math.Pow((double)mBase, (double)((lRange / WindowSize.Width) * aImgData + mMin));
                }
            }
            else if ((Orientation == Orientation.East) || (Orientation == Orientation.West))
            {
                // Example with height 200, mMin 0, mMax 2 and base 10: pixel 50 from the top is
                // 150 up from the bottom, so (2 / 200) * 150 = 1.5 and the result is 10^1.5 ≈
                // 31.6.
                lRange = (mMax - mMin);
                // Vertical axes measure the pixel up from the bottom of the window, as
                // GetImgDataFromAxisData does. This branch does not look at Invert.
                lData = (float)Math.Pow((double)mBase, (double)((lRange / WindowSize.Height) * (WindowSize.Height - aImgData) + mMin));
            }
            else
            {
                // Any orientation other than the four compass values yields 0 rather than a value.
                lData = 0;
            }
            return lData;
        }

        /// <summary>
        /// Returns image data from an axis
        /// </summary>
        /// <param name="mAxisData">A static data</param>
        public override int GetImgDataFromAxisData(float mAxisData)
        {
            // Callers that use the one-argument form always get the out-of-bound reporting.
            return GetImgDataFromAxisData(mAxisData, true);
        }

        /// <summary>
        /// Returns image data from an axis
        /// </summary>
        /// <param name="mAxisData">A static data</param>
        /// <param name="aOutOfBoundCheck">Actvates the OutOfbound checks</param>
        public override int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck)
        {
            // Zero is mapped straight to pixel 0 because Math.Log(0) is negative infinity.
            // Negative values are not caught and make Math.Log return NaN, so only positive values
            // map to a useful pixel.
            if (mAxisData == 0)
            {
                return 0;
            }
            float lRange;
            int lImgData;
            if ((Orientation == Orientation.North) || (Orientation == Orientation.South))
            {
                lRange = (mMax - mMin);
                if (Invert)
                {
                    // Inverted horizontal axes measure from the right edge. With width 300, mMin
                    // 0, mMax 3 and base 10, the value 10 has log 1, giving 1 * 100 = 100 pixels,
                    // so 300 - 100 = 200.
                    lImgData = (int)(WindowSize.Width - (((float)Math.Log((double)mAxisData, (double)mBase) - mMin) * (WindowSize.Width / lRange)));
                }
                else
                {
                    // Normal horizontal axes measure from the left edge. With the same setup the
                    // value 100 has log 2, so it lands at 2 * (300 / 3) = 200.
                    lImgData = (int)(((float)Math.Log((double)mAxisData, (double)mBase) - mMin) * (WindowSize.Width / lRange));
                }
                // lImgData is passed to OutOfBoundEvent by value and returned unchanged. The
                // caller therefore always receives the raw pixel, even when it lies outside the
                // window.
                if (aOutOfBoundCheck)
                {
                    // The test is >=, so a value exactly at mBase^mMax, which maps to pixel Width,
                    // already raises the event. Only pixels 0 to Width - 1 count as inside.
                    if (lImgData >= WindowSize.Width)
                    {
                        OutOfBoundEvent(lImgData, WindowSize.Width, OutOfBoundOrientation.Width);
                    }

                    if (lImgData < 0)
                    {
                        OutOfBoundEvent(lImgData, 0, OutOfBoundOrientation.Width);
                    }
                }
            }
            else if ((Orientation == Orientation.East) || (Orientation == Orientation.West))
            {
                lRange = (mMax - mMin);
                // Vertical axes ignore Invert and count up from the bottom. With height 200, mMin
                // 0, mMax 2 and base 10, the value 10 gives 1 * 100 = 100, so the pixel is 200 -
                // 100 = 100.
                lImgData = WindowSize.Height - (int)((((float)Math.Log((double)mAxisData, (double)mBase) - mMin) * (WindowSize.Height / lRange)));
                if (aOutOfBoundCheck)
                {
                    // A value at mBase^mMin maps to pixel Height, which this >= test reports as
                    // out of bounds.
                    if (lImgData >= WindowSize.Height)
                    {
                        OutOfBoundEvent(lImgData, WindowSize.Height, OutOfBoundOrientation.Height);
                    }

                    if (lImgData < 0)
                    {
                        OutOfBoundEvent(lImgData, 0, OutOfBoundOrientation.Height);
                    }
                }
            }
            else
            {
                // Unknown orientations map every value to 0 and skip the bound checks.
                lImgData = 0;

            }
            return lImgData;
        }

        /// <summary>
        /// Draws the axe in the specified <see cref="Graphics"/>
        /// </summary>
        /// <param name="g">The target graphic object</param>
        public override void Draw(Graphics g)
        {
            int lMainDivisions;
            float lDivisionSpacing;
            float lSubDivisionSpacing;
            float lLabelPosition = 0;
            float lLastLabelPosition = 0;
            string lDrawString;
            SizeF lDrawStringSize;
            // The inverted path has its own layout code and calls base.Draw itself, so returning
            // here avoids drawing the axis twice.
            if (Invert)
            {
                DrawInverted(g);
                return;
            }
            // Adding 0.5 before the int cast rounds to the nearest count. A range of 105 with
            // spacing 10 gives 10.5 + 0.5 = 11 divisions, while 104 gives 10.9, truncated to 10. A
            // range under half a spacing gives 0 divisions, and then only the closing tick and
            // last label are drawn.
            lMainDivisions = (int)((mMax - mMin) / mSpacing + 0.5);




            // The switch has no default, so any other orientation draws no ticks or labels here
            // but still reaches base.Draw.
            switch (mOrientation)
            {
                case Orientation.North:

                    // Each main division gets an equal share of the width. Ticks line up with
                    // pixels from GetImgDataFromAxisData only when the range is an exact multiple
                    // of mSpacing, because then lMainDivisions * mSpacing equals mMax - mMin.
                    lDivisionSpacing = WindowSize.Width / (float)lMainDivisions;
                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        // The pen is locked only around each single DrawLine call, so code
                        // elsewhere that locks the same pen waits at most one line.
                        lock (mPen)
                        {
                            // A North axis draws its main ticks upward from the bottom edge of its
                            // window by mLineLength pixels.
                            g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i) + mLocation.X, WindowSize.Height + mLocation.Y), new Point((int)(lDivisionSpacing * i) + mLocation.X, WindowSize.Height - mLineLength + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        // The label size is measured once per division and is used both for the
                        // overlap test and for placing the text.
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            // The minor ticks mark evenly spaced values from 1 toward mBase,
                            // placed at their logarithm as a fraction of one division. With base
                            // 10 and 10 sub-divisions, k = 1 gives log10(0.9 * 1 + 1) = log10(1.9)
                            // ≈ 0.279 of the division, and k = 9 gives log10(9.1) ≈ 0.959. The
                            // ticks therefore crowd toward the end of each division.
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.X, WindowSize.Height + mLocation.Y), new Point((int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.X, WindowSize.Height - mLineLength / 2 + mLocation.Y));
                            }
                        }
                        // The first label is left-aligned at the start of the axis so that it
                        // cannot hang off the left end. Its right edge becomes the starting point
                        // for the overlap test.
                        if (i == 0)
                        {
                            lLabelPosition = mLocation.X;
                            lLastLabelPosition = (lLabelPosition + lDrawStringSize.Width);
                            lock (mTextPen)
                            {
                                g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                            }
                        }
                        else
                        {
                            // Every later label is centred horizontally on its tick.
                            lLabelPosition = mLocation.X + (lDivisionSpacing * i) - (lDrawStringSize.Width / 2);
                            // A label is skipped when its left edge would fall before the right
                            // edge of the last drawn label. For example, if the last right edge is
                            // 60 and a label 40 wide is centred at 70, its left edge is 50, so it
                            // is not drawn.
                            if (lLabelPosition >= lLastLabelPosition)
                            {
                                // The right edge is recorded before the window test. A label
                                // dropped for running past the end still blocks later ones, but
                                // those lie further right anyway.
                                lLastLabelPosition = lLabelPosition + lDrawStringSize.Width;
                                // A label whose right edge would pass the right end of the window
                                // is left out.
                                if ((lLastLabelPosition <= mLocation.X + WindowSize.Width))
                                {
                                    lock (mTextPen)
                                    {
                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                                    }
                                }
                            }
                        }
                    }
                    // The loop stops at i = lMainDivisions - 1, so the tick at the far right end
                    // is drawn separately here.
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height + mLocation.Y), new Point(WindowSize.Width + mLocation.X, WindowSize.Height - mLineLength + mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    // The final label shows mBase^mMax, right-aligned to the right end. It is
                    // drawn without the overlap test used for the division labels.
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - lDrawStringSize.Width, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                        }
                    }
                    break;
                // This case mirrors North: ticks hang down from the top edge of the window and
                // labels sit mLineLength + 2 pixels below that edge.
                case Orientation.South:

                    lDivisionSpacing = WindowSize.Width / (float)lMainDivisions;
                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        lock (mPen)
                        {
                            // A South tick runs from the top edge down to mLineLength; minor ticks
                            // below use half that length.
                            g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i) + mLocation.X, mLocation.Y), new Point((int)(lDivisionSpacing * i) + mLocation.X, mLineLength + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.X, mLocation.Y), new Point((int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.X, mLineLength / 2 + mLocation.Y));
                            }
                        }
                        // The overlap rules match the North case, and only the vertical placement
                        // of the text differs.
                        if (i == 0)
                        {
                            lLabelPosition = mLocation.X;
                            lLastLabelPosition = (lLabelPosition + lDrawStringSize.Width);
                            lock (mTextPen)
                            {

                                g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, mLineLength + 2 + mLocation.Y);
                            }
                        }
                        else
                        {
                            lLabelPosition = mLocation.X + (lDivisionSpacing * i) - (lDrawStringSize.Width / 2);
                            if (lLabelPosition >= lLastLabelPosition)
                            {
                                lLastLabelPosition = lLabelPosition + lDrawStringSize.Width;
                                if ((lLastLabelPosition <= mLocation.X + WindowSize.Width))
                                {
                                    lock (mTextPen)
                                    {

                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, mLineLength + 2 + mLocation.Y);
                                    }
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        // This is the closing tick at the right end, which the division loop never
                        // reaches.
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width + mLocation.X, mLineLength + mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The last value is right-aligned to the right end, below the ticks.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - lDrawStringSize.Width, mLineLength + 2 + mLocation.Y);
                        }
                    }
                    break;
                // West ticks hang left from the right edge of the window. Positions are counted up
                // from the bottom, as in GetImgDataFromAxisData, so values grow upward.
                case Orientation.West:

                    lDivisionSpacing = WindowSize.Height / (float)lMainDivisions;

                    // In the vertical cases lLastLabelPosition holds the top edge of the last
                    // drawn label. The i == 0 branch always replaces this starting value.
                    lLastLabelPosition = WindowSize.Height + mLocation.Y;


                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        lock (mPen)
                        {
                            g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            // The minor-tick fraction is the same as in the horizontal cases but
                            // is subtracted from the height, so the ticks crowd toward the top of
                            // each division.
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y), new Point(WindowSize.Width - mLineLength / 2 + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y));
                            }

                        }
                        if (i == 0)
                        {
                            // The first label is bottom-aligned to the bottom of the window so
                            // that it cannot drop below it.
                            lLabelPosition = WindowSize.Height - lDrawStringSize.Height + mLocation.Y;
                            lLastLabelPosition = lLabelPosition;
                            lock (mTextPen)
                            {

                                // West labels are right-aligned to end mLineLength pixels left of
                                // the window's right edge, just beside the ticks.
                                g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width - (mLineLength + lDrawStringSize.Width) + mLocation.X, lLabelPosition);
                            }
                        }
                        else
                        {
                            // Later labels are centred vertically on their tick.
                            lLabelPosition = (mLocation.Y + WindowSize.Height - (lDivisionSpacing * i) - (lDrawStringSize.Height / 2));

                            // A label is drawn only when its bottom edge is at or above the top of
                            // the last drawn label. For example, with a last top of 180 and a
                            // label 14 high centred at 175, the bottom is 168 + 14 = 182, which is
                            // more than 180, so the label is skipped.
                            if ((lLabelPosition + lDrawStringSize.Height) <= lLastLabelPosition)
                            {
                                lLastLabelPosition = lLabelPosition;
                                // The top edge must stay inside the window; unlike the horizontal
                                // cases, the new top is recorded even when the label is then not
                                // drawn.
                                if (lLastLabelPosition >= mLocation.Y)
                                {
                                    lock (mTextPen)
                                    {
                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width - (mLineLength + lDrawStringSize.Width) + mLocation.X, lLabelPosition);
                                    }
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        // This is the closing tick at the top end of the axis.
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The top value is right-aligned with a 2 pixel gap beside the tick,
                            // and its top edge sits on the top of the window.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - (mLineLength + 2 + lDrawStringSize.Width), mLocation.Y);
                        }
                    }
                    break;
                // East mirrors West: ticks point right from the left edge of the window and labels
                // start mLineLength pixels to the right.
                case Orientation.East:

                    lDivisionSpacing = WindowSize.Height / (float)lMainDivisions;

                    lLastLabelPosition = WindowSize.Height + mLocation.Y;


                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        lock (mPen)
                        {
                            g.DrawLine(mPen, new Point(mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y), new Point(mLineLength + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point(mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y), new Point(mLineLength / 2 + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y));
                            }

                        }
                        if (i == 0)
                        {
                            lLabelPosition = WindowSize.Height - lDrawStringSize.Height + mLocation.Y;
                            lLastLabelPosition = lLabelPosition;
                            lock (mTextPen)
                            {
                                // The first label is bottom-aligned at the bottom of the window,
                                // right of its tick.
                                g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X, lLabelPosition);
                            }
                        }
                        else
                        {
                            lLabelPosition = (mLocation.Y + WindowSize.Height - (lDivisionSpacing * i) - (lDrawStringSize.Height / 2));

                            if ((lLabelPosition + lDrawStringSize.Height) <= lLastLabelPosition)
                            {
                                lLastLabelPosition = lLabelPosition;
                                if (lLastLabelPosition >= mLocation.Y)
                                {
                                    lock (mTextPen)
                                    {
                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X, lLabelPosition);
                                    }
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(mLocation.X, mLocation.Y), new Point(mLineLength + mLocation.X, mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The top value starts 2 pixels right of the tick length, level with
                            // the top edge.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X + 2, mLocation.Y);
                        }
                    }
                    break;
            }
            // The base class Draw runs only after all ticks and labels are drawn.
            base.Draw(g);
        }


        /// <summary>
        /// Draws the axe with its values running in the opposite direction.
        /// </summary>
        /// <param name="g">The target graphic object</param>
        public void DrawInverted(Graphics g)
        {
            int lMainDivisions;
            float lDivisionSpacing;
            float lSubDivisionSpacing;
            float lLabelPosition = 0;
            float lLastLabelPosition = 0;
            string lDrawString;
            SizeF lDrawStringSize;

            // The division count is rounded exactly as in Draw, so both layouts have the same
            // number of divisions.
            lMainDivisions = (int)((mMax - mMin) / mSpacing + 0.5);




            switch (mOrientation)
            {
                case Orientation.North:

                    lDivisionSpacing = WindowSize.Width / (float)lMainDivisions;
                    // The horizontal cases walk the divisions from last to first. Label i sits at
                    // Width - i * spacing, so this order visits the labels from left to right on
                    // screen, which the overlap test needs.
                    for (int i = lMainDivisions - 1; i >= 0; i--)
                    {
                        lock (mPen)
                        {
                            // The main tick positions are not mirrored. Because the ticks are
                            // evenly spaced, i * spacing for i from 0 to n - 1 plus the closing
                            // tick at Width covers the same set as Width - i * spacing.
                            g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i) + mLocation.X, WindowSize.Height + mLocation.Y), new Point((int)(lDivisionSpacing * i) + mLocation.X, WindowSize.Height - mLineLength + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            // The fraction matches Draw, but the tick is measured leftward from
                            // the right edge. The minor ticks therefore mirror those of Draw and
                            // crowd toward the left of each division.
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point((int)(WindowSize.Width - (lDivisionSpacing * i + lSubDivisionSpacing)) + mLocation.X, WindowSize.Height + mLocation.Y), new Point((int)(WindowSize.Width - (lDivisionSpacing * i + lSubDivisionSpacing)) + mLocation.X, WindowSize.Height - mLineLength / 2 + mLocation.Y));
                            }
                        }
                        // The label for mBase^(i * mSpacing + mMin) is centred at Width - i *
                        // spacing. With width 300 and 3 divisions, i = 2 is centred at 100 and i =
                        // 0 at 300, half past the right end.
                        lLabelPosition = (mLocation.X + WindowSize.Width - (lDivisionSpacing * i) - (lDrawStringSize.Width / 2));
                        // lLastLabelPosition starts at 0 from its declaration and is compared with
                        // absolute coordinates that include mLocation.X. There is no right-edge
                        // test here, so the label for mBase^mMin can extend past the right end.
                        if (lLabelPosition >= lLastLabelPosition)
                        {
                            lLastLabelPosition = lLabelPosition + lDrawStringSize.Width;
                            if (i == 0)
                            {
                                lock (mTextPen)
                                {
                                    g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                                }
                            }
                            else
                            {
                                lock (mTextPen)
                                {
                                    g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height + mLocation.Y), new Point(WindowSize.Width + mLocation.X, WindowSize.Height - mLineLength + mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        // With values running right to left, mBase^mMax belongs at the left end.
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The last value is left-aligned at the axis start without an overlap
                            // test against the division labels.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, mLocation.X, WindowSize.Height - (mLineLength + 2 + lDrawStringSize.Height) + mLocation.Y);
                        }
                    }
                    break;
                // This case is the inverted South axis: the same mirrored layout as North, with
                // ticks hanging from the top edge and labels below.
                case Orientation.South:

                    lDivisionSpacing = WindowSize.Width / (float)lMainDivisions;
                    for (int i = lMainDivisions - 1; i >= 0; i--)
                    {
                        lock (mPen)
                        {
                            g.DrawLine(mPen, new Point((int)(lDivisionSpacing * i) + mLocation.X, mLocation.Y), new Point((int)(lDivisionSpacing * i) + mLocation.X, mLineLength + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                // Minor ticks are mirrored from the right edge as in the inverted
                                // North case, but hang down from the top.
                                g.DrawLine(mPen, new Point((int)(WindowSize.Width - (lDivisionSpacing * i + lSubDivisionSpacing)) + mLocation.X, mLocation.Y), new Point((int)(WindowSize.Width - (lDivisionSpacing * i + lSubDivisionSpacing)) + mLocation.X, mLineLength / 2 + mLocation.Y));
                            }
                        }
                        lLabelPosition = (mLocation.X + WindowSize.Width - (lDivisionSpacing * i) - (lDrawStringSize.Width / 2));
                        if (lLabelPosition >= lLastLabelPosition)
                        {
                            lLastLabelPosition = lLabelPosition + lDrawStringSize.Width;
                            if (i == 0)
                            {
                                lock (mTextPen)
                                {
                                    g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, mLineLength + 2 + mLocation.Y);
                                }
                            }
                            else
                            {
                                lock (mTextPen)
                                {
                                    g.DrawString(lDrawString, mFont, mTextPen.Brush, lLabelPosition, mLineLength + 2 + mLocation.Y);
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width + mLocation.X, mLineLength + mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The mBase^mMax label goes at the left end, below the ticks.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, mLocation.X, mLineLength + 2 + mLocation.Y);
                        }
                    }
                    break;
                // The vertical inverted cases repeat Draw's West and East layouts unchanged, with
                // values growing upward. This agrees with both conversion methods, which also
                // ignore Invert for vertical axes.
                case Orientation.West:

                    lDivisionSpacing = WindowSize.Height / (float)lMainDivisions;

                    lLastLabelPosition = WindowSize.Height + mLocation.Y;


                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        lock (mPen)
                        {
                            g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y), new Point(WindowSize.Width - mLineLength / 2 + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y));
                            }

                        }
                        if (i == 0)
                        {
                            lLabelPosition = WindowSize.Height - lDrawStringSize.Height + mLocation.Y;
                            lLastLabelPosition = lLabelPosition;
                            lock (mTextPen)
                            {

                                g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width - (mLineLength + lDrawStringSize.Width) + mLocation.X, lLabelPosition);
                            }
                        }
                        else
                        {
                            lLabelPosition = (mLocation.Y + WindowSize.Height - (lDivisionSpacing * i) - (lDrawStringSize.Height / 2));

                            if ((lLabelPosition + lDrawStringSize.Height) <= lLastLabelPosition)
                            {
                                lLastLabelPosition = lLabelPosition;
                                if (lLastLabelPosition >= mLocation.Y)
                                {
                                    lock (mTextPen)
                                    {
                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width - (mLineLength + lDrawStringSize.Width) + mLocation.X, lLabelPosition);
                                    }
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(WindowSize.Width + mLocation.X, mLocation.Y), new Point(WindowSize.Width - mLineLength + mLocation.X, mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, WindowSize.Width + mLocation.X - (mLineLength + 2 + lDrawStringSize.Width), mLocation.Y);
                        }
                    }
                    break;
                // Like West above, this repeats the non-inverted East layout exactly.
                case Orientation.East:

                    lDivisionSpacing = WindowSize.Height / (float)lMainDivisions;

                    lLastLabelPosition = WindowSize.Height + mLocation.Y;


                    for (int i = 0; i < lMainDivisions; i++)
                    {
                        lock (mPen)
                        {
                            g.DrawLine(mPen, new Point(mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y), new Point(mLineLength + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i) + mLocation.Y));
                        }
                        // draw division label
                        lDrawString = Math.Pow((double)mBase, (double)(i * mSpacing + mMin)).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        for (int k = 1; k < mSubSpacing; k++)
                        {
                            lSubDivisionSpacing = (float)Math.Log(((mBase - 1) / mSubSpacing) * k + 1, (double)mBase) * lDivisionSpacing;
                            lock (mPen)
                            {
                                g.DrawLine(mPen, new Point(mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y), new Point(mLineLength / 2 + mLocation.X, WindowSize.Height - (int)(lDivisionSpacing * i + lSubDivisionSpacing) + mLocation.Y));
                            }

                        }
                        if (i == 0)
                        {
                            lLabelPosition = WindowSize.Height - lDrawStringSize.Height + mLocation.Y;
                            lLastLabelPosition = lLabelPosition;
                            lock (mTextPen)
                            {
                                g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X, lLabelPosition);
                            }
                        }
                        else
                        {
                            lLabelPosition = (mLocation.Y + WindowSize.Height - (lDivisionSpacing * i) - (lDrawStringSize.Height / 2));

                            if ((lLabelPosition + lDrawStringSize.Height) <= lLastLabelPosition)
                            {
                                lLastLabelPosition = lLabelPosition;
                                if (lLastLabelPosition >= mLocation.Y)
                                {
                                    lock (mTextPen)
                                    {
                                        g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X, lLabelPosition);
                                    }
                                }
                            }
                        }
                    }
                    lock (mPen)
                    {
                        g.DrawLine(mPen, new Point(mLocation.X, mLocation.Y), new Point(mLineLength + mLocation.X, mLocation.Y));
                    }

                    lDrawStringSize = new SizeF(0, 0);
                    if (mShowLastNumber)
                    {
                        lDrawString = Math.Pow((double)mBase, (double)mMax).ToString(mFormat);
                        lDrawStringSize = g.MeasureString(lDrawString, mFont);
                        lock (mTextPen)
                        {
                            // The top value sits 2 pixels right of the tick length, level with the
                            // top edge.
                            g.DrawString(lDrawString, mFont, mTextPen.Brush, mLineLength + mLocation.X + 2, mLocation.Y);
                        }
                    }
                    break;
            }
            // The inverted path ends with the base class Draw, just as Draw does after its own
            // layout.
            base.Draw(g);
        }
    }
}
