/*
 * Converts between axis values and pixel positions on a linear axis, and draws that axis's ticks,
 * number labels, units text and an optional header with GDI+. Draw picks one of three drawing
 * paths (inverted, start-at-zero or normal). Each path dispatches on orientation to a routine for
 * one side, and then the base class draws its own part. All routines read the shared fields mMin,
 * mMax and mSpacing together with the window size and location, so these must be set before
 * converting or drawing. A zero-width range or a zero spacing makes the float divisions give
 * infinite or NaN positions.
 */
namespace RaltaLia.Windows.Forms
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Linear axis: values are spread evenly, so each pixel stands for (mMax - mMin) divided by the
    /// window size along the axis.
    /// </summary>
    internal class LVGraphicLinAxis : LVGraphicAxis
    {
        // {{ constructor(s)

        public LVGraphicLinAxis() : base()
        {
            // The defaults give a range of 0 to 110 in steps of 10, which is 11 intervals, with
            // 4-pixel ticks.
            this.mMin = 0F;
            this.mMax = 110F;
            this.mSpacing = 10F;
            this.mLineLength = 4;
            // Normal drawing is the default. StartAtZero only matters when Invert is false; see
            // Draw.
            this.StartAtZero = false;
        }

        // }}

        // {{ method(s)

        // {{ public

        public bool StartAtZero
        {
            // When true and Invert is false, Draw places ticks at multiples of mSpacing counted
            // from zero instead of from mMin. Only South and West axes are drawn in that mode.
            get;
            set;
        }

        /// <summary>
        /// Converts a pixel offset inside the window into an axis value by linear interpolation
        /// between mMin and mMax. The pixel is not checked against the window, so offsets outside
        /// it extrapolate past the range.
        /// </summary>
        public override float GetAxisDataFromImgData(int aImgData)
        {
            float RangeBetweenMinAndMax;
            float AxisData;

            // North and South are horizontal axes, so pixels are measured along the width from the
            // left edge.
            if (this.Orientation == Orientation.North || this.Orientation == Orientation.South)
            {
                RangeBetweenMinAndMax = this.mMax - this.mMin;
                if (this.Invert == true)
                {
                    // Example with min 0, max 110, width 220: pixel 40 gives 110 - 0.5 * 40 = 90,
                    // so the left edge reads as the maximum.
                    AxisData = this.mMax - (RangeBetweenMinAndMax / this.WindowSize.Width) * aImgData;
                }
                else
                {
                    // Example with min 0, max 110, width 220: pixel 40 gives 0.5 * 40 + 0 = 20.
                    AxisData = ((RangeBetweenMinAndMax / this.WindowSize.Width) * aImgData + this.mMin);
                }
            }
            else
            {
                // East and West are vertical. Screen y grows downward, so the distance is taken
                // from the bottom (Height - pixel), which makes the bottom row read mMin. Invert
                // is not read in this branch.
                if (this.Orientation == Orientation.East || this.Orientation == Orientation.West)
                {
                    RangeBetweenMinAndMax = this.mMax - this.mMin;

                    // Example with min 0, max 110, height 220: pixel 40 gives 0.5 * (220 - 40) + 0
                    // = 90, and pixel 0 gives the maximum, 110.
                    AxisData = (RangeBetweenMinAndMax / this.WindowSize.Height) * (this.WindowSize.Height - aImgData) + this.mMin;
                }
                else 
                {
                    // Any other orientation value has no axis direction and maps to 0.
                    AxisData = 0;
                }
            }

            return AxisData;
        }

        /// <summary>
        /// Converts with out-of-bound reporting turned on.
        /// </summary>
        public override int GetImgDataFromAxisData(float mAxisData)
        {
            return this.GetImgDataFromAxisData(mAxisData, true);
        }

        /// <summary>
        /// Inverse of GetAxisDataFromImgData: scales the offset from mMin by pixels per unit and
        /// casts to int, which truncates toward zero. When aOutOfBoundCheck is true, a result
        /// outside [0, size) raises OutOfBoundEvent with the pixel and the nearest edge. The
        /// returned pixel is the unclamped one either way.
        /// </summary>
        public override int GetImgDataFromAxisData(float mAxisData, bool aOutOfBoundCheck)
        {
            float RangeBetweenMinAndMax;
            int ImgData;

            if (this.Orientation == Orientation.North || this.Orientation == Orientation.South)
            {
                RangeBetweenMinAndMax = this.mMax - this.mMin;
                if (this.Invert == true)
                {
                    // Example with min 0, max 110, width 220: value 90 gives 220 - 2 * 90 = 40,
                    // which matches the inverse conversion.
                    ImgData = (int)(this.WindowSize.Width - this.WindowSize.Width / RangeBetweenMinAndMax * (mAxisData - this.mMin));
                }
                else
                {
                    // Same example without inversion: 2 * 90 = 180. A value equal to mMax gives
                    // exactly Width, which the check below reports.
                    ImgData = (int)(this.WindowSize.Width / RangeBetweenMinAndMax * (mAxisData - this.mMin));
                }

                if (aOutOfBoundCheck == true)
                {
                    // The right limit is exclusive, because the last pixel inside the window is
                    // Width - 1.
                    if (ImgData >= this.WindowSize.Width)
                    {
                        this.OutOfBoundEvent(ImgData, this.WindowSize.Width, OutOfBoundOrientation.Width);
                    }

                    // Truncation moves fractions toward zero, so a result of -0.5 becomes 0 and is
                    // not reported. Only values at least one whole pixel left of the edge reach
                    // this branch.
                    if (ImgData < 0)
                    {
                        this.OutOfBoundEvent(ImgData, 0, OutOfBoundOrientation.Width);
                    }
                }
            }
            else
            {
                if (this.Orientation == Orientation.East || this.Orientation == Orientation.West)
                {
                    RangeBetweenMinAndMax = this.mMax - this.mMin;

                    // Only the scaled distance is truncated before it is subtracted from Height.
                    // Example with min 0, max 110, height 220: value 90 gives 220 - 180 = 40. A
                    // value equal to mMin gives Height itself, which the check below treats as out
                    // of bounds.
                    ImgData = this.WindowSize.Height - (int)(this.WindowSize.Height / RangeBetweenMinAndMax * (mAxisData - this.mMin));

                    if (aOutOfBoundCheck == true)
                    {
                        if (ImgData >= this.WindowSize.Height)
                        {
                            this.OutOfBoundEvent(ImgData, this.WindowSize.Height, OutOfBoundOrientation.Height);
                        }

                        if (ImgData < 0)
                        {
                            this.OutOfBoundEvent(ImgData, 0, OutOfBoundOrientation.Height);
                        }
                    }
                }
                else
                {
                    // An unknown orientation has no position; it returns 0 without any bounds
                    // report.
                    ImgData = 0;
                }
            }

            return ImgData;
        }

        #region Drawing

        /// <summary>
        /// Invert takes precedence over StartAtZero: an inverted axis always takes the inverted
        /// path, whatever StartAtZero holds. The base drawing runs last, so anything it paints
        /// lands over the ticks and labels drawn here.
        /// </summary>
        public override void Draw(Graphics g)
        {
            if (this.Invert == true)
            {
                this.DrawInverted(g);
            }
            else
            {
                if (this.StartAtZero == true)
                {
                    this.DrawStartAtZero(g);
                }
                else
                {
                    this.DrawNormal(g);
                }
            }

            base.Draw(g);
        }

        // }}

        // {{ private

        #region Drawing

        #region Normal

        private void DrawNormal(Graphics g)
        {
            // Dispatches on the mOrientation field. An unknown orientation draws nothing here.
            switch (this.mOrientation)
            {
                case Orientation.North:
                    this.DrawNorth(g);
                    break;
                case Orientation.South:
                    this.DrawSouth(g);
                    break;
                case Orientation.West:
                    this.DrawWest(g);
                    break;
                case Orientation.East:
                    this.DrawEast(g);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws a horizontal axis whose ticks rise from the bottom edge of the window, with labels
        /// above them, all offset by mLocation. The loop draws ticks at multiples of mSpacing from
        /// mMin. The right-edge tick, the mMax label and the units text are drawn after the loop.
        /// </summary>
        private void DrawNorth(Graphics g)
        {
            string NumText;
            SizeF NumSize;

            float PreviousNumberTopLeftX = 0;
            float NumberTopLeftX = 0;

            SizeF UnitsSize;

            // Number of intervals, which may be fractional. With the defaults (0, 110, 10) it is
            // 11, so a 220-pixel window places a tick every 20 pixels.
            float IterationCount = (this.mMax - this.mMin) / this.mSpacing;
            float HorizontalSpacingInPixels = (float)this.WindowSize.Width / IterationCount;

            // Runs ceil(count) times, so i = 0..10 for 11 intervals, and the right-edge tick is
            // left for after the loop. With a fractional count such as 10.5, the loop also stops
            // at i = 10, so the last loop tick sits half an interval short of the right edge.
            for (int i = 0; i < Math.Ceiling(IterationCount); i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    // Each tick is drawn before the label tests, so ticks are kept even when their
                    // labels are skipped for overlap. The pen is locked around each call that uses
                    // it.
                    g.DrawLine(this.mPen,
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.WindowSize.Height + this.mLocation.Y),
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.WindowSize.Height - this.mLineLength + this.mLocation.Y));
                }

                // The label for tick i is mMin + i * mSpacing formatted with mFormat; for example,
                // 30 for i = 3 with the defaults.
                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                // The first label is left-aligned at the window edge rather than centered, so it
                // does not run past the left edge. Its right end becomes the overlap limit for
                // later labels. If the first number is hidden, the limit stays 0.
                if (i == 0)
                {
                    if (this.mShowFirstNumber == true)
                    {
                        NumberTopLeftX = this.mLocation.X;
                        PreviousNumberTopLeftX = NumberTopLeftX + NumSize.Width;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX,
                            this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                        }
                    }
                }
                else
                {
                    // Later labels are centered on their tick. Example: a tick at 40 px with a 16
                    // px wide label gives a left edge 32 px to the right of mLocation.X.
                    NumberTopLeftX = this.mLocation.X + HorizontalSpacingInPixels * i - NumSize.Width / 2;

                    // PreviousNumberTopLeftX holds the right end of the last label kept. A label
                    // starting left of it would overlap, so it is skipped. The limit stays at the
                    // earlier label, so the next label is tested against it too.
                    if (NumberTopLeftX < PreviousNumberTopLeftX)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        // The limit advances even when mShowNumbers is false, so which labels get
                        // thinned out does not depend on whether they are shown.
                        PreviousNumberTopLeftX = NumberTopLeftX + NumSize.Width;
                    }

                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    if (this.mShowNumbers == true)
                    {
                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX,
                            this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                        }
                    }
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height + this.mLocation.Y),
                    new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height - this.mLineLength + this.mLocation.Y));
            }

            // Reset so that the units text below uses zero label height when the last number is
            // hidden.
            NumSize = new SizeF(0, 0);

            // The mMax label is right-aligned to the window's right edge and is not tested against
            // the overlap limit.
            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - NumSize.Width,
                        this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                // Calculate the starting draw point for the units text.
                UnitsSize = g.MeasureString(this.mUnits, this.mFont);
                // Adding the last number's height lifts the units text above that label instead of
                // onto it.
                UnitsSize.Height += NumSize.Height;

                lock (this.mTextPen)
                {
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                    this.WindowSize.Width + this.mLocation.X - UnitsSize.Width,
                    this.WindowSize.Height - (this.mLineLength + 2 + UnitsSize.Height) + this.mLocation.Y);
                }
            }
        }

        /// <summary>
        /// Mirror of DrawNorth in which ticks hang down from the window's top edge and labels sit 2
        /// pixels below the tick ends. Tick spacing, label thinning and the rules for the first and
        /// last labels match DrawNorth.
        /// </summary>
        private void DrawSouth(Graphics g)
        {
            string NumText;
            SizeF NumSize;

            float PreviousNumberTopLeftX = 0;
            float NumberTopLeftX = 0;

            SizeF UnitsSize;

            float IterationCount = (this.mMax - this.mMin) / this.mSpacing;
            float HorizontalSpacingInPixels = (float)this.WindowSize.Width / IterationCount;

            for (int i = 0; i < Math.Ceiling(IterationCount); i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    g.DrawLine(this.mPen,
                        new Point((int)(HorizontalSpacingInPixels * i + this.mLocation.X) , this.mLocation.Y),
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.mLineLength + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                if (i == 0)
                {
                    if (this.mShowFirstNumber == true)
                    {
                        NumberTopLeftX = this.mLocation.X;
                        PreviousNumberTopLeftX = NumberTopLeftX + NumSize.Width;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX,
                            (this.mLineLength + 2 + this.mLocation.Y));
                        }
                    }
                }
                else
                {
                    // Centered on the tick and thinned against the same right-end limit as in
                    // DrawNorth.
                    NumberTopLeftX = this.mLocation.X + HorizontalSpacingInPixels * i - NumSize.Width / 2;

                    if (NumberTopLeftX < PreviousNumberTopLeftX)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        PreviousNumberTopLeftX = NumberTopLeftX + NumSize.Width;
                    }

                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    if (this.mShowNumbers == true)
                    {
                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX,
                            (this.mLineLength + 2 + this.mLocation.Y));
                        }
                    }
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.WindowSize.Width + this.mLocation.X, this.mLocation.Y),
                    new Point(this.WindowSize.Width + this.mLocation.X, this.mLineLength + this.mLocation.Y));
            }

            // Zeroed so that the units line sits directly under the ticks when the last number is
            // hidden.
            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - NumSize.Width,
                        (this.mLineLength + 2 + this.mLocation.Y));
                }
            }

            if (this.mUnitsEnabled == true)
            {
                UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                lock (this.mTextPen)
                {
                    // The units text goes one label height below the mMax label, so the two stack
                    // at the right end.
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - UnitsSize.Width,
                        (this.mLineLength + 2 + this.mLocation.Y) + NumSize.Height);
                }
            }
        }

        /// <summary>
        /// Draws a vertical axis whose ticks point left from the window's right edge, with mMin at
        /// the bottom and labels to the left of the ticks. Labels are shrunk to fit the window
        /// width and thinned for vertical overlap. With UseHeader, the top loop tick also gets a
        /// centered header and a separator line.
        /// </summary>
        private void DrawWest(Graphics g)
        {
            string NumText;
            SizeF NumSize, UnitsSize;

            float NumberTopLeftY = 0;
            float NumberTopRightY = 0;

            float IterationCount = (this.mMax - this.mMin) / this.mSpacing;
            // Pixels per interval along the height; 20 pixels with the defaults and a 220-pixel
            // height.
            float VerticalSpacingInPixels = this.WindowSize.Height / IterationCount;
            // NumberTopRightY holds the top of the last label kept. It starts at the window's
            // bottom, so even when the first number is hidden, later labels cannot cross the
            // bottom edge.
            NumberTopRightY = this.WindowSize.Height + this.mLocation.Y;

            for (int i = 0; i < Math.Ceiling(IterationCount); i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    // Tick i sits i intervals above the bottom, because screen y grows downward.
                    g.DrawLine(this.mPen,
                        new Point((this.WindowSize.Width + this.mLocation.X),
                        (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y),
                        new Point((this.WindowSize.Width - this.mLineLength + this.mLocation.X),
                        (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);

                // Shrink the font size if the label of the number is too long.  If it is too long, it will intersect the graph.
                NumSize = g.MeasureString(NumText, this.mFont);
                Font NumFont = this.mFont;

                // Labels must fit between the window's left edge and the ticks. The font shrinks
                // 0.1 units per step until the label is narrower than the width minus 1.25 tick
                // lengths. If the width is too small for any size, the shrinking stops once
                // the size is 0.1 or less, still above zero, and the label is drawn at that size.
                while (NumSize.Width > this.WindowSize.Width - (this.mLineLength * 1.25F) && NumFont.Size > 0.1F)
                {
                    // Each step builds a new Font with the same family, style, unit and character
                    // set, only 0.1 smaller, and measures again. The font is chosen per label, so
                    // labels on one axis can end up at different sizes.
                    NumFont = new Font(NumFont.FontFamily, NumFont.Size - 0.1F, NumFont.Style, NumFont.Unit, NumFont.GdiCharSet, NumFont.GdiVerticalFont);
                    NumSize = g.MeasureString(NumText, NumFont);
                }

                // Draw the number
                if (i == 0)
                {
                    // The first label is bottom-aligned to the window so it stays inside, and its
                    // top becomes the overlap limit.
                    if (this.mShowFirstNumber == true)
                    {
                        NumberTopLeftY = this.WindowSize.Height - NumSize.Height + this.mLocation.Y;
                        NumberTopRightY = NumberTopLeftY;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - (this.mLineLength + NumSize.Width) + this.mLocation.X,
                            NumberTopLeftY);
                        }
                    }
                }
                else if (i == IterationCount - 1 && this.UseHeader == true)
                {
                    // use header
                    SizeF HeaderSize = g.MeasureString(this.Header, NumFont);

                    // Draw string header
                    lock (this.mTextPen)
                    {
                        // The header branch runs only when the float IterationCount equals i + 1
                        // exactly, that is, for a whole number of intervals. Width - hw - (Width -
                        // hw) / 2 equals (Width - hw) / 2, so the header is centered horizontally.
                        // Vertically it is centered on the point 0.7 intervals above tick i. With
                        // the defaults, i = 10 and the header's center sits 10.7 intervals above
                        // the bottom.
                        g.DrawString(this.Header, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - HeaderSize.Width - (this.WindowSize.Width - HeaderSize.Width) / 2 + this.mLocation.X,
                            this.WindowSize.Height - VerticalSpacingInPixels *(i + 0.7F) - (HeaderSize.Height / 2) + this.mLocation.Y);
                    }

                    // Draw horizontal line
                    lock (this.mPen)
                    {
                        // The separator runs across the full window width, half an interval above
                        // tick i, at i + 0.5 intervals from the bottom.
                        g.DrawLine(this.mPen,
                            new Point(this.mLocation.X, this.WindowSize.Height - (int)(VerticalSpacingInPixels * (i + 0.5F))),
                            new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height - (int)(VerticalSpacingInPixels * (i + 0.5F))));
                    }

                    // Draw the number
                    lock (this.mTextPen)
                    {
                        // In the header branch, the tick's number is centered on the tick, skips
                        // the overlap test and leaves NumberTopRightY unchanged.
                        g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - (this.mLineLength + NumSize.Width) + this.mLocation.X,
                            this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2 + this.mLocation.Y);
                    }

                }
                else
                {
                    // Other labels are centered vertically on their tick. Example: a tick 40 px
                    // above the bottom of a 220-pixel window with a 12 px tall label gives a top
                    // at 220 - 40 - 6 = 174 below mLocation.Y.
                    NumberTopLeftY = this.mLocation.Y + this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2;

                    // Labels advance upward, so a label overlaps the previous one when its bottom
                    // (top + height) lies below the previous label's top. Such a label is skipped.
                    if (NumberTopLeftY + NumSize.Height > NumberTopRightY)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        // The limit advances whether or not mShowNumbers is set, so hidden labels
                        // still thin out the same positions.
                        NumberTopRightY = NumberTopLeftY;
                    }

                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    if (this.mShowNumbers == true)
                    {
                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                                (this.WindowSize.Width - (this.mLineLength + 2 + NumSize.Width)) + this.mLocation.X,
                                NumberTopLeftY);
                        }
                    }
                }
            }

            // The top tick, at mMax, is drawn after the loop at the window's top edge.
            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point((this.WindowSize.Width + this.mLocation.X), this.mLocation.Y),
                    new Point((this.WindowSize.Width - this.mLineLength + this.mLocation.X), this.mLocation.Y));
            }

            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // The mMax label is top-aligned and right-aligned against the tick, in the
                // unshrunk mFont.
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - (this.mLineLength + 2 + NumSize.Width), this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                UnitsSize = g.MeasureString(this.mUnits, this.mFont);
                // Widening by the mMax label's width places the units text immediately left of
                // that label on the same top line.
                UnitsSize.Width += NumSize.Width;

                lock (this.mTextPen)
                {
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - (this.mLineLength + 2 + UnitsSize.Width), this.mLocation.Y);
                }
            }
        }

        /// <summary>
        /// Mirror of DrawWest with ticks pointing right from the window's left edge and labels 2
        /// pixels beyond the tick ends. No font shrinking or header handling is done here. Overlap
        /// thinning and the rules for the bottom and top labels match DrawWest.
        /// </summary>
        private void DrawEast(Graphics g)
        {
            string NumText;
            SizeF NumSize, UnitsSize;

            float NumberTopLeftY = 0;
            float NumberTopRightY = 0;

            float IterationCount = (this.mMax - this.mMin) / this.mSpacing;
            float VerticalSpacingInPixels = this.WindowSize.Height / IterationCount;
            NumberTopRightY = this.WindowSize.Height + this.mLocation.Y;

            for (int i = 0; i < Math.Ceiling(IterationCount); i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    // Tick i runs from the left edge outward, i intervals above the bottom.
                    g.DrawLine(this.mPen,
                        new Point(this.mLocation.X, (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y),
                        new Point(this.mLineLength + this.mLocation.X, (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                if (i == 0)
                {
                    if (this.mShowFirstNumber == true)
                    {
                        // The first label is bottom-aligned to the window, and its top becomes the
                        // overlap limit.
                        NumberTopLeftY = this.WindowSize.Height - NumSize.Height + this.mLocation.Y;
                        NumberTopRightY = NumberTopLeftY;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            (this.mLineLength + 2 + this.mLocation.X),
                            NumberTopLeftY);
                        }
                    }
                }
                else
                {
                    // Centered vertically on tick i. It is skipped when its bottom reaches below
                    // the top of the last label kept.
                    NumberTopLeftY = this.mLocation.Y + this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2;

                    if (NumberTopLeftY + NumSize.Height > NumberTopRightY)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        NumberTopRightY = NumberTopLeftY;
                    }

                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    if (this.mShowNumbers == true)
                    {
                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                                (this.mLineLength + 2 + this.mLocation.X),
                                NumberTopLeftY);
                        }
                    }
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.mLocation.X, this.mLocation.Y),
                    new Point(this.mLineLength + this.mLocation.X, this.mLocation.Y));
            }

            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        (this.mLineLength + this.mLocation.X + 2), this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                lock (this.mTextPen)
                {
                    // The units text follows the mMax label on the top line, starting at its right
                    // end. When the last number is hidden, NumSize is zero and the units start at
                    // the label column.
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.mLocation.X + this.mLineLength + 2 + NumSize.Width, this.mLocation.Y);
                }
            }
        }

        /// <summary>
        /// Calls the base class drawing directly, without the tick and label routines of this
        /// class's Draw override, so a derived class can run only the base part.
        /// </summary>
        protected void BaseDraw(Graphics g)
        {
            base.Draw(g);
        }

        #endregion

        #region Inverted

        /// <summary>
        /// Dispatches inverted drawing on mOrientation; unknown orientations draw nothing. It is
        /// protected, so derived classes can call it directly.
        /// </summary>
        protected void DrawInverted(Graphics g)
        {
            switch (this.mOrientation)
            {
                case Orientation.North:
                    this.DrawInvertedNorth(g);
                    break;
                case Orientation.South:
                    this.DrawInvertedSouth(g);
                    break;
                case Orientation.West:
                    this.DrawInvertedWest(g);
                    break;
                case Orientation.East:
                    this.DrawInvertedEast(g);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws a horizontal axis running from mMax at the left to mMin at the right, with ticks
        /// rising from the bottom edge. The interval count is rounded to a whole number. Interior
        /// ticks are drawn in descending order so labels are laid out left to right, and the end
        /// labels are placed after the loop.
        /// </summary>
        private void DrawInvertedNorth(Graphics g)
        {
            string NumText;
            SizeF NumSize, SSize, UnitsSize;

            float NumberTopLeftX = 0;
            float NumberTopRightX = 0;

            // Rounds to the nearest whole count: 10.4 becomes 10 and 10.5 becomes 11. The window
            // width is then divided into that many equal intervals.
            int IterationCount = (int)((this.mMax - this.mMin) / this.mSpacing + 0.5);
            float HorizontalSpacingInPixels = (float)this.WindowSize.Width / IterationCount;

            // Covers the interior ticks from i = count - 1 down to 1. The tick at the left edge, i
            // = 0, is not drawn, and the right-edge tick comes after the loop. Tick positions are
            // symmetric, so position i also serves as the mirrored tick for the label below.
            for (int i = IterationCount - 1; i > 0; i--)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    g.DrawLine(this.mPen,
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.WindowSize.Height + this.mLocation.Y),
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.WindowSize.Height - this.mLineLength + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                // The label for value mMin + i * mSpacing is centered at (count - i) intervals
                // from the left, which mirrors the axis. With the defaults, i = 10 (value 100)
                // lands 1 interval from the left and i = 1 (value 10) lands 10 intervals from the
                // left.
                NumberTopLeftX = HorizontalSpacingInPixels * (IterationCount - i) - NumSize.Width / 2 + this.mLocation.X;

                // As i falls, labels move rightward, so NumberTopRightX holds the right end of the
                // last label drawn, starting at 0. A label that begins left of it is skipped.
                // mShowNumbers is not read in this loop.
                if (NumberTopLeftX < NumberTopRightX)
                {
                    // Don't draw the number if it makes an overlap
                    continue;
                }
                else
                {
                    NumberTopRightX = NumberTopLeftX + NumSize.Width;
                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    lock (this.mTextPen)
                    {
                        g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX,
                            this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                    }
                }
            }

            // The mMin label goes at the right end only when units are off. It is pulled left by
            // the measured width of mUnits as well as its own width, so a non-empty mUnits string
            // still shifts it.
            if (this.mShowFirstNumber == true && this.mUnitsEnabled == false)
            {
                NumText = ((float)this.mMin).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                SSize = g.MeasureString(this.mUnits, this.mFont);

                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                    this.WindowSize.Width + this.mLocation.X - NumSize.Width - SSize.Width,
                    this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                }
            }

            // Draw the unit side tick
            lock (this.mPen)
            {
                g.DrawLine(this.mPen,
                new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height + this.mLocation.Y),
                new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height - this.mLineLength + this.mLocation.Y));
            }

            // Zeroed so that the units placement below uses no label height when the mMax label is
            // hidden.
            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    // The mMax label ends at the window's left edge and extends left of
                    // mLocation.X by its own width.
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.mLocation.X - NumSize.Width,
                        this.WindowSize.Height - (this.mLineLength + 2 + NumSize.Height) + this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                UnitsSize = g.MeasureString(this.mUnits, this.mFont);
                // Raises the units text at the right end by the height of the mMax label when that
                // label is shown.
                UnitsSize.Height += NumSize.Height;

                lock (this.mTextPen)
                {
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - UnitsSize.Width,
                        this.WindowSize.Height - (this.mLineLength + 2 + UnitsSize.Height) + this.mLocation.Y);
                }
            }
        }

        /// <summary>
        /// Same layout as DrawInvertedNorth, with ticks hanging down from the top edge and labels 2
        /// pixels below them: mMax on the left, mMin on the right, a rounded interval count, and
        /// interior labels thinned left to right.
        /// </summary>
        private void DrawInvertedSouth(Graphics g)
        {
            string NumText;
            SizeF NumSize, SSize, UnitsSize;

            float NumberTopLeftX = 0;
            float NumberTopRightX = 0;

            int IterationCount = (int)((this.mMax - this.mMin) / this.mSpacing + 0.5);
            float HorizontalSpacingInPixels = (float)this.WindowSize.Width / IterationCount;

            for (int i = IterationCount - 1; i > 0; i--)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    g.DrawLine(this.mPen,
                        new Point((int)(HorizontalSpacingInPixels * i + this.mLocation.X), this.mLocation.Y),
                        new Point((int)(HorizontalSpacingInPixels * i) + this.mLocation.X, this.mLineLength + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                // Mirrored label position, as in DrawInvertedNorth: value mMin + i * mSpacing is
                // centered at (count - i) intervals from the left.
                NumberTopLeftX = HorizontalSpacingInPixels * (IterationCount - i) - NumSize.Width / 2 + this.mLocation.X;

                if (NumberTopLeftX < NumberTopRightX)
                {
                    // Don't draw the number if it makes an overlap
                    continue;
                }
                else
                {
                    NumberTopRightX = NumberTopLeftX + NumSize.Width;
                    UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                    lock (this.mTextPen)
                    {
                        g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                            NumberTopLeftX, (this.mLineLength + 2 + this.mLocation.Y));
                    }
                }
            }

            if (this.mShowFirstNumber == true && this.mUnitsEnabled == false)
            {
                NumText = ((float)this.mMin).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                SSize = g.MeasureString(this.mUnits, this.mFont);

                lock (this.mTextPen)
                {
                    // The mMin label goes at the right end when units are off, leaving room for
                    // the measured width of mUnits.
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                    this.WindowSize.Width + this.mLocation.X - NumSize.Width - SSize.Width,
                    (this.mLineLength + 2 + this.mLocation.Y));
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.WindowSize.Width + this.mLocation.X, this.mLocation.Y),
                    new Point(this.WindowSize.Width + this.mLocation.X, this.mLineLength + this.mLocation.Y));
            }

            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    // The mMax label starts one label width to the right of mLocation.X.
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.mLocation.X + NumSize.Width, (this.mLineLength +  2 + this.mLocation.Y));
                }
            }

            if (this.mUnitsEnabled == true)
            {
                UnitsSize = g.MeasureString(this.mUnits, this.mFont);

                lock (this.mTextPen)
                {
                    // Units are right-aligned at the right end, one mMax-label height below the
                    // tick text line. NumSize is zero when that label is hidden.
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - UnitsSize.Width,
                        this.mLineLength + 2 + this.mLocation.Y + NumSize.Height);
                }
            }
        }

        /// <summary>
        /// Vertical axis with ticks pointing left from the right edge, shrunk labels and an
        /// optional header, laid out as in DrawWest with mMin at the bottom and mMax at the top. It
        /// differs in rounding the interval count to a whole number. Because of that, the integer
        /// header test matches the last loop tick for any count of 2 or more.
        /// </summary>
        private void DrawInvertedWest(Graphics g)
        {
            string NumText;
            SizeF NumSize;

            float NumberTopLeftY = 0;
            float NumberTopRightY = this.WindowSize.Height + this.mLocation.Y;

            // Rounded count; for example, 10.5 intervals become 11 evenly spaced intervals of
            // Height / 11 pixels.
            int IterationCount = (int)((this.mMax - this.mMin) / this.mSpacing + 0.5);
            float VerticalSpacingInPixels = (float)this.WindowSize.Height / IterationCount;

            for (int i = 0; i < IterationCount; i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    g.DrawLine(this.mPen,
                        new Point((this.WindowSize.Width + this.mLocation.X), (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y),
                        new Point((this.WindowSize.Width - this.mLineLength + this.mLocation.X), (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);
                Font NumFont = this.mFont;

                // Same shrink rule as DrawWest: the font gets 0.1 smaller per step until the label
                // is narrower than the width less 1.25 tick lengths, or the size drops to 0.1 or
                // below.
                while (NumSize.Width > this.WindowSize.Width - (this.mLineLength * 1.25F) && NumFont.Size > 0.1F)
                {
                    NumFont = new Font(NumFont.FontFamily, NumFont.Size - 0.1F, NumFont.Style, NumFont.Unit, NumFont.GdiCharSet, NumFont.GdiVerticalFont);
                    NumSize = g.MeasureString(NumText, NumFont);
                }

                if (i == 0)
                {
                    if (this.mShowFirstNumber == true)
                    {
                        // The first label is bottom-aligned, and its top becomes the overlap
                        // limit.
                        NumberTopLeftY = this.WindowSize.Height - NumSize.Height + this.mLocation.Y;
                        NumberTopRightY = NumberTopLeftY;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - (this.mLineLength + NumSize.Width) + this.mLocation.X, NumberTopLeftY);
                        }
                    }
                }
                else if (i == IterationCount - 1 && this.UseHeader == true)
                {
                    // use header
                    SizeF HeaderSize = g.MeasureString(this.Header, NumFont);

                    // Draw string header
                    lock (this.mTextPen)
                    {
                        // With an integer count, this branch is taken at the top loop tick
                        // whenever UseHeader is set and i is not 0. The header is centered
                        // horizontally at (Width - header width) / 2 and vertically on the point
                        // 0.7 intervals above tick i.
                        g.DrawString(this.Header, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - HeaderSize.Width - (this.WindowSize.Width - HeaderSize.Width) / 2 + this.mLocation.X,
                            this.WindowSize.Height - VerticalSpacingInPixels *(i + 0.7F) - (HeaderSize.Height / 2) + this.mLocation.Y);
                    }

                    // Draw horizontal line
                    lock (this.mPen)
                    {
                        // The separator spans the full width, half an interval above the top loop
                        // tick.
                        g.DrawLine(this.mPen,
                            new Point(this.mLocation.X, this.WindowSize.Height - (int)(VerticalSpacingInPixels * (i + 0.5F))),
                            new Point(this.WindowSize.Width + this.mLocation.X, this.WindowSize.Height - (int)(VerticalSpacingInPixels * (i + 0.5F))));
                    }

                    // Draw the number
                    lock (this.mTextPen)
                    {
                        // The number of the header tick is centered on the tick and is exempt from
                        // the overlap test.
                        g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                            this.WindowSize.Width - (this.mLineLength + NumSize.Width) + this.mLocation.X,
                            this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2 + this.mLocation.Y);
                    }

                }
                else
                {
                    // Centered on tick i, and skipped if its bottom falls below the top of the
                    // last label kept.
                    NumberTopLeftY = this.mLocation.Y + this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2;

                    if (NumberTopLeftY + NumSize.Height > NumberTopRightY)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        NumberTopRightY = NumberTopLeftY;
                        SizeF SSize = g.MeasureString(this.mUnits, this.mFont);

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, NumFont, this.mTextPen.Brush,
                                this.WindowSize.Width - (this.mLineLength + 2 + NumSize.Width) + this.mLocation.X,
                                NumberTopLeftY);
                        }
                    }
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.WindowSize.Width + this.mLocation.X, this.mLocation.Y),
                    new Point(this.WindowSize.Width - this.mLineLength + this.mLocation.X, this.mLocation.Y));
            }

            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    // The mMax label sits at the top edge, right-aligned against the tick, in the
                    // unshrunk font.
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - (this.mLineLength + 2 + NumSize.Width),
                        this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                SizeF SSize = g.MeasureString(this.mUnits, this.mFont);
                // Places the units text just left of the mMax label on the top line.
                SSize.Width += NumSize.Width;

                lock (this.mTextPen)
                {
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.WindowSize.Width + this.mLocation.X - (this.mLineLength + 2 + SSize.Width), this.mLocation.Y);
                }
            }
        }

        /// <summary>
        /// Vertical axis with ticks pointing right from the left edge and labels beyond them, mMin
        /// at the bottom and mMax at the top, using the rounded interval count. No font shrinking
        /// or header is applied.
        /// </summary>
        private void DrawInvertedEast(Graphics g)
        {
            string NumText;
            SizeF NumSize;
 
            float NumberTopLeftY = 0;
            float NumberTopRightY = this.WindowSize.Height + this.mLocation.Y;

            // Rounded to the nearest whole count, as in the other inverted routines.
            int IterationCount = (int)((this.mMax - this.mMin) / this.mSpacing + 0.5);
            float VerticalSpacingInPixels = (float)this.WindowSize.Height / IterationCount;

            for (int i = 0; i < IterationCount; i++)
            {
                // Draw the main tick
                lock (this.mPen)
                {
                    g.DrawLine(this.mPen,
                        new Point(this.mLocation.X, (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y),
                        new Point(this.mLineLength + this.mLocation.X, (this.WindowSize.Height - (int)(VerticalSpacingInPixels * i)) + this.mLocation.Y));
                }

                NumText = ((float)(i * this.mSpacing + this.mMin)).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                if (i == 0)
                {
                    if (this.mShowFirstNumber == true)
                    {
                        NumberTopLeftY = this.WindowSize.Height - NumSize.Height + this.mLocation.Y;
                        NumberTopRightY = NumberTopLeftY;

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush, this.mLineLength + 2 + this.mLocation.X, NumberTopLeftY);
                        }
                    }
                }
                else
                {
                    // Centered on tick i and thinned upward against NumberTopRightY, which starts
                    // at the window bottom.
                    NumberTopLeftY = this.mLocation.Y + this.WindowSize.Height - VerticalSpacingInPixels * i - NumSize.Height / 2;

                    if (NumberTopLeftY + NumSize.Height > NumberTopRightY)
                    {
                        // Don't draw the number if it makes an overlap
                        continue;
                    }
                    else
                    {
                        NumberTopRightY = NumberTopLeftY;
                        SizeF SSize = g.MeasureString(this.mUnits, this.mFont);

                        lock (this.mTextPen)
                        {
                            g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                                this.mLineLength + 2 + this.mLocation.X,
                                NumberTopLeftY);
                        }
                    }
                }
            }

            lock (this.mPen)
            {
                // Draw the unit side tick
                g.DrawLine(this.mPen,
                    new Point(this.mLocation.X, this.mLocation.Y),
                    new Point(this.mLineLength + this.mLocation.X, this.mLocation.Y));
            }

            NumSize = new SizeF(0, 0);

            if (this.mShowLastNumber == true)
            {
                // Draw the last number
                NumText = ((float)this.mMax).ToString(this.mFormat);
                NumSize = g.MeasureString(NumText, this.mFont);

                lock (this.mTextPen)
                {
                    g.DrawString(NumText, this.mFont, this.mTextPen.Brush,
                        this.mLineLength + this.mLocation.X + 2, this.mLocation.Y);
                }
            }

            if (this.mUnitsEnabled == true)
            {
                lock (this.mTextPen)
                {
                    // The units text follows the mMax label on the top line. NumSize is zero when
                    // that label is hidden.
                    g.DrawString(this.mUnits, this.mFont, this.mTextPen.Brush,
                        this.mLocation.X + this.mLineLength + 2 + NumSize.Width, this.mLocation.Y);
                }
            }
        }

        #endregion

        #region StartAtZero

        /// <summary>
        /// Places ticks at whole multiples of mSpacing measured from zero rather than from mMin, so
        /// labels read 0, plus or minus mSpacing, plus or minus twice mSpacing, and so on. The
        /// zero, positive and negative ticks are each drawn by their own routine behind their own
        /// range test. These routines take positions from the graphics origin and do not lock the
        /// pens.
        /// </summary>
        private void DrawStartAtZero(Graphics g)
        {
            // Only South and West have this layout. For other orientations nothing is drawn here,
            // and Draw goes straight on to the base drawing.
            if (this.mOrientation == Orientation.South || this.mOrientation == Orientation.West)
            {
                this.DrawZeroTickMark(g);
                this.DrawPositiveSideTickMarks(g);
                this.DrawNegativeSideTickMarks(g);
            }
        }

        private void DrawZeroTickMark(Graphics g)
        {
            // Zero gets a tick only when it lies inside the range, ends included. With min 10 and
            // max 110, the axis shows no 0.
            if (!this.IsZeroBetweenMinMax)
            {
                return;
            }

            if (this.mOrientation == Orientation.South)
            {
                this.DrawZeroTickMarkSouth(g);
            }
            else if (this.mOrientation == Orientation.West)
            {
                this.DrawZeroTickMarkWest(g);
            }
        }

        private void DrawZeroTickMarkSouth(Graphics g)
        {
            // The tick hangs down from y 0 at the pixel where value 0 falls.
            g.DrawLine(this.mPen,
                this.ZeroXLocation, 0,
                this.ZeroXLocation, this.mLineLength);

            StringFormat Format = new StringFormat { Alignment = StringAlignment.Center };
            // Centered text would put half of the 0 label outside the window at either end. So the
            // label is anchored at its start on the left edge and at its end on or past the right
            // edge.
            if (this.ZeroXLocation == 0)
            {
                Format.Alignment = StringAlignment.Near;
            }
            else if (this.ZeroXLocation >= this.mWindowSize.Width)
            {
                Format.Alignment = StringAlignment.Far;
            }

            // The label is the literal 0 rather than a formatted value, so mFormat does not apply
            // to it.
            g.DrawString(
                "0",
                this.mFont,
                this.mTextPen.Brush,
                this.ZeroXLocation,
                this.mLineLength + 2,
                Format);
        }

        private void DrawZeroTickMarkWest(Graphics g)
        {
            g.DrawLine(
                this.mPen,
                this.mWindowSize.Width, this.ZeroYLocation,
                this.mWindowSize.Width - this.mLineLength, this.ZeroYLocation);

            // Far alignment ends the label 2 pixels left of the tick's inner end.
            StringFormat Format = new StringFormat { Alignment = StringAlignment.Far };
            float TextXLocation = this.mWindowSize.Width - this.mLineLength - 2;
            // Font.Height is an int, so the half height is truncated before the label is centered
            // on the tick; for example, 13 gives 6.
            float TextYLocation = this.ZeroYLocation - (this.mFont.Height / 2);

            g.DrawString(
                "0",
                this.mFont,
                this.mTextPen.Brush,
                TextXLocation,
                TextYLocation,
                Format);
        }

        private void DrawPositiveSideTickMarks(Graphics g)
        {
            // Skipped when both bounds are zero or negative.
            if (!this.HasPositiveValues)
            {
                return;
            }

            if (this.mOrientation == Orientation.South)
            {
                this.DrawPositiveSideTickMarksSouth(g);
            }
            else if (this.mOrientation == Orientation.West)
            {
                this.DrawPositiveSideTickMarksWest(g);
            }
        }

        private void DrawPositiveSideTickMarksSouth(Graphics g)
        {
            float TickXLocation = 0;
            // Counts intervals from zero up to mMax; for example, 110 / 10 = 11. Ticks outside the
            // window are filtered in the loop, so when the minimum is above zero, the low
            // multiples fall off the left edge.
            float IterationCount = this.mMax / this.mSpacing;
            float HorizontalSpacingInPixels = this.SpacingXInPixels;
            StringFormat TextFormat = new StringFormat { Alignment = StringAlignment.Center };

            // Starts at 1 because zero has its own routine.
            for (int i = 1; i <= Math.Ceiling(IterationCount); i++)
            {
                // Example with min 10, max 110, spacing 10, width 200: zero sits at -20 and the
                // spacing is 20 pixels, so i = 1 lands at 0 and i = 11 at 200.
                TickXLocation = this.ZeroXLocation + HorizontalSpacingInPixels * i;

                // Only pixels in [0, width) are drawn. In the example, i = 11 at 200 is skipped.
                if (TickXLocation < 0 || TickXLocation >= this.mWindowSize.Width)
                {
                    // The tick x location is out of the graphing boundary
                    continue;
                }

                g.DrawLine(
                    this.mPen,
                    TickXLocation, 0,
                    TickXLocation, this.mLineLength);

                // The label is i multiples of mSpacing, independent of mMin, because ticks count
                // from zero.
                string TextToDraw = (this.mSpacing * i).ToString(this.mFormat);
                float TextXLocation = TickXLocation;
                float TextYLocation = this.mLineLength + 2;

                // TextFormat is reused across iterations, so the alignment is set on every pass. A
                // tick exactly at the left edge, like i = 1 in the example, gets its label
                // anchored at its start.
                if (TickXLocation == 0)
                {
                    TextFormat.Alignment = StringAlignment.Near;
                }
                else
                {
                    TextFormat.Alignment = StringAlignment.Center;
                }

                g.DrawString(
                    TextToDraw,
                    this.mFont,
                    this.mTextPen.Brush,
                    TextXLocation,
                    TextYLocation,
                    TextFormat);
            }
        }

        private void DrawPositiveSideTickMarksWest(Graphics g)
        {
            float TickYLocation = 0;
            // Counts intervals from zero up to mMax, stepping upward from the zero pixel.
            float IterationCount = this.mMax / this.mSpacing;
            float VerticalSpacingInPixels = this.SpacingYInPixels;
            StringFormat TextFormat = new StringFormat { Alignment = StringAlignment.Far };

            for (int i = 1; i <= Math.Ceiling(IterationCount); i++)
            {
                // Larger values lie higher on screen, so y decreases from the zero pixel. Example
                // with min -50, max 50, spacing 10, height 200: zero is at 100 and the spacing is
                // 20, so i = 5 lands at 0 and is still drawn.
                TickYLocation = this.ZeroYLocation - VerticalSpacingInPixels * i;

                // Pixels must lie in [0, height): a tick at 0 is kept, and one at height is not.
                if (TickYLocation < 0 || TickYLocation >= this.mWindowSize.Height)
                {
                    // The tick y location is out of the graphing boundary
                    continue;
                }

                g.DrawLine(
                    this.mPen,
                    this.mWindowSize.Width, TickYLocation,
                    this.mWindowSize.Width - this.mLineLength, TickYLocation);

                string TextToDraw = (this.mSpacing * i).ToString(this.mFormat);
                float TextXLocation = this.mWindowSize.Width - this.mLineLength - 2;
                // Centers the label on the tick using half the integer font height.
                float TextYLocation = TickYLocation - this.mFont.Height / 2;

                g.DrawString(
                    TextToDraw,
                    this.mFont,
                    this.mTextPen.Brush,
                    TextXLocation,
                    TextYLocation,
                    TextFormat);
            }
        }

        private void DrawNegativeSideTickMarks(Graphics g)
        {
            // Skipped when both bounds are zero or positive.
            if (!this.HasNegativeValues)
            {
                return;
            }

            if (this.mOrientation == Orientation.South)
            {
                this.DrawNegativeSideTickMarksSouth(g);
            }
            else if (this.mOrientation == Orientation.West)
            {
                this.DrawNegativeSideTickMarksWest(g);
            }
        }

        private void DrawNegativeSideTickMarksSouth(Graphics g)
        {
            float TickXLocation = 0;
            // Counts intervals from zero down to mMin. The absolute value makes the count
            // positive; for example, -50 / 10 gives 5.
            float IterationCount = Math.Abs(this.mMin / this.mSpacing);
            float HorizontalSpacingInPixels = this.SpacingXInPixels;
            StringFormat TextFormat = new StringFormat { Alignment = StringAlignment.Center };

            for (int i = 1; i <= Math.Ceiling(IterationCount); i++)
            {
                // Ticks step left from the zero pixel. Example with min -50, max 50, spacing 10,
                // width 200: zero is at 100 and the spacing is 20, so i = 5 lands at 0.
                TickXLocation = this.ZeroXLocation - HorizontalSpacingInPixels * i;

                if (TickXLocation < 0 || TickXLocation >= this.mWindowSize.Width)
                {
                    // The tick x location is out of the graphing boundary
                    continue;
                }

                g.DrawLine(
                    this.mPen,
                    this.ZeroXLocation - HorizontalSpacingInPixels * i, 0,
                    this.ZeroXLocation - HorizontalSpacingInPixels * i, this.mLineLength);

                // A negative multiple of mSpacing; for example, -50 for i = 5 in the example.
                string TextToDraw = (-this.mSpacing * i).ToString(this.mFormat);
                float TextXLocation = this.ZeroXLocation - HorizontalSpacingInPixels * i;
                float TextYLocation = this.mLineLength + 2;

                // A tick at exactly 0, like i = 5 in the example, gets its label anchored at the
                // left edge so it stays inside.
                if (TickXLocation == 0)
                {
                    TextFormat.Alignment = StringAlignment.Near;
                }
                else
                {
                    TextFormat.Alignment = StringAlignment.Center;
                }

                g.DrawString(
                    TextToDraw,
                    this.mFont,
                    this.mTextPen.Brush,
                    TextXLocation,
                    TextYLocation,
                    TextFormat);
            }
        }

        private void DrawNegativeSideTickMarksWest(Graphics g)
        {
            float TickYLocation = 0;
            // Counts intervals from zero down to mMin, as a positive number.
            float IterationCount = Math.Abs(this.mMin / this.mSpacing);
            float VerticalSpacingInPixels = this.SpacingYInPixels;
            StringFormat TextFormat = new StringFormat { Alignment = StringAlignment.Far };

            for (int i = 1; i <= Math.Ceiling(IterationCount); i++)
            {
                // Smaller values lie lower on screen, so y grows from the zero pixel. In the -50
                // to 50 example with height 200, i = 5 lands at 200 and is skipped by the test
                // below, so the -50 label is not drawn.
                TickYLocation = this.ZeroYLocation + VerticalSpacingInPixels * i;

                if (TickYLocation < 0 || TickYLocation >= this.mWindowSize.Height)
                {
                    // The tick y location is out of the graphing boundary
                    continue;
                }

                g.DrawLine(
                    this.mPen,
                    this.mWindowSize.Width, TickYLocation,
                    this.mWindowSize.Width - this.mLineLength, TickYLocation);

                string TextToDraw = (-this.mSpacing * i).ToString(this.mFormat);
                float TextXLocation = this.mWindowSize.Width - this.mLineLength - 2;
                float TextYLocation = TickYLocation - this.mFont.Height / 2;

                g.DrawString(
                    TextToDraw,
                    this.mFont,
                    this.mTextPen.Brush,
                    TextXLocation,
                    TextYLocation,
                    TextFormat);
            }
        }

        private float SpacingXInPixels
        {
            get
            {
                // Pixels per mSpacing step along the width, computed as width / range * spacing;
                // for example, 200 / 100 * 10 = 20. The int width divided by the float range gives
                // a float, so no integer truncation happens.
                return this.mWindowSize.Width / (this.mMax - this.mMin) * this.mSpacing;
            }
        }

        private float SpacingYInPixels
        {
            get
            {
                // Same calculation along the height; for example, height 200, range 100 and
                // spacing 10 give 20.
                return this.mWindowSize.Height / (this.mMax - this.mMin) * this.mSpacing;
            }
        }

        private float ZeroXLocation
        {
            get
            {
                // The pixel where value 0 falls, measured from the left: the offset of 0 from mMin
                // scaled by width / range. With min -50, max 50 and width 200 it is 100. With min
                // 10 and max 110 it is -20, left of the window.
                return -this.mWindowSize.Width * this.mMin / (this.mMax - this.mMin);
            }
        }

        private float ZeroYLocation
        {
            get
            {
                // The pixel row of value 0, measured from the top: height * min / range + height,
                // which equals the height minus the scaled offset of 0 from mMin. With min -50,
                // max 50 and height 200 it is 100. With min 0 it is the bottom row, height.
                return this.mWindowSize.Height * this.mMin / (this.mMax - this.mMin) + this.mWindowSize.Height;
            }
        }

        private bool IsZeroBetweenMinMax
        {
            get
            {
                // Inclusive at both ends, so a range that starts or ends at 0 still gets the zero
                // tick.
                return this.mMin <= 0 && this.mMax >= 0;
            }
        }

        private bool HasNegativeValues
        {
            get
            {
                // True when any part of the range lies below zero.
                return this.mMin < 0 || this.mMax < 0;
            }
        }

        private bool HasPositiveValues
        {
            get
            {
                // True when any part of the range lies above zero. A range of 0 to 0 has neither
                // side.
                return this.mMin > 0 || this.mMax > 0;
            }
        }

        #endregion

        #endregion

        #endregion

        // }}
    }
}
