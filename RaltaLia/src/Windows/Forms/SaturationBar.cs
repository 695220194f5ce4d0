/*
 * Draws a horizontal gauge from 0% to MAXVALUE% (200%) with a marker at the current Value. The bar
 * is solid left color below 30%, blends to the middle color by 90%, stays middle color to 100%,
 * blends to the right color by 150%, then is solid right color. AdjustDrawingObject turns these
 * percentages into pixel rectangles and gradient brushes at construction and on every resize, and
 * OnPaint draws only from that stored state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Summary description for SaturationBar.
    /// </summary>
    internal class SaturationBar : System.Windows.Forms.UserControl
    {
        #region Drawing Objects
        /// <summary>
        /// Current reading on the 0..MAXVALUE scale; the Value setter keeps it inside that range.
        /// </summary>
        private float value;
        /// <summary>
        /// The two halves of the bar, 0-100% and 100-200%; with an odd BarWidth the right half gets
        /// the extra pixel.
        /// </summary>
        private Rectangle leftRectangle, rightRectangle;
        /// <summary>
        /// Pixel spans of the two color transitions, 30-90% and 100-150%, used both to size the
        /// gradient brushes and to place the solid fills around them.
        /// </summary>
        private Rectangle leftGradiantRectangle, rightGradiantRectangle;
        private SolidBrush leftBrush, middleBrush, rightBrush;
        /// <summary>
        /// Rebuilt on each resize because a LinearGradientBrush is bound to the rectangle it was
        /// created with.
        /// </summary>
        private LinearGradientBrush leftGradiantBrush, rightGradiantBrush;
        Pen pen = new Pen(Color.Black, 1F);
        SolidBrush textBrush = new SolidBrush(Color.Black);
        private System.ComponentModel.IContainer components;
        #endregion

        #region Property

        private Color leftColor = Color.FromArgb(255, 255, 64);
        private Color middleColor = Color.FromArgb(64, 255, 64);
        private Color rightColor = Color.FromArgb(255, 64, 64);
        /// <summary>
        /// Gradient limits on the 0..200 scale; the position properties below use the same numbers
        /// as literals, and OnPaint uses startRightGradient for the 100% tick.
        /// </summary>
        private const float startLeftGradient = 30;
        private const float endLeftGradient = 90;
        private const float startRightGradient = 100;
        private const float endRightGradient = 150;
        /// <summary>
        /// Inset in pixels on each side, which is why BarWidth and BarHeight subtract 30 from the
        /// client size.
        /// </summary>
        private const int BORDER = 15;
        private const int MAXVALUE = 200;
        /// <summary>
        /// Half the base width of the triangular marker drawn above the bar.
        /// </summary>
        private const int INDICATORSIZE = 5;

        #endregion

        #region Constructor and Destructor
        public SaturationBar()
        {

            // These brushes must exist before InitializeComponent: setting Size there raises
            // OnResize, and its AdjustDrawingObject call sets their Color.
            leftBrush = new SolidBrush(leftColor);
            middleBrush = new SolidBrush(middleColor);
            rightBrush = new SolidBrush(rightColor);
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;

            AdjustDrawingObject();

        }
        #endregion

        #region Events Handlers
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Rectangles and gradient brushes are stored in pixels, so they must follow the new
            // client size before the next paint.
            AdjustDrawingObject();
        }

        #endregion

        #region Methods

        private void AdjustDrawingObject()
        {

            // Example at the default 177x51 size: BarWidth 147 and BarHeight 21, so the left half
            // spans x 15 to 88 and the right half 88 to 162.
            leftRectangle = new Rectangle(BORDER, BORDER, BarWidth / 2, BarHeight);
            rightRectangle = new Rectangle(leftRectangle.Right, BORDER, BarWidth - leftRectangle.Width, BarHeight);

            // With BarWidth 147 the left transition runs from x 37 to 81 and the right one from 88
            // to 125.
            leftGradiantRectangle = new Rectangle(StartLeftGradientPos, leftRectangle.Top, EndLeftGradientPos - StartLeftGradientPos, leftRectangle.Height);
            rightGradiantRectangle = new Rectangle(StartRightGradientPos, rightRectangle.Top, EndRightGradientPos - StartRightGradientPos, rightRectangle.Height);

            if (leftGradiantBrush != null) leftGradiantBrush.Dispose();
            leftGradiantBrush = new LinearGradientBrush(leftGradiantRectangle, leftColor, middleColor, LinearGradientMode.Horizontal);

            if (rightGradiantBrush != null) rightGradiantBrush.Dispose();
            rightGradiantBrush = new LinearGradientBrush(rightGradiantRectangle, middleColor, rightColor, LinearGradientMode.Horizontal);

            leftBrush.Color = leftColor;
            middleBrush.Color = middleColor;
            rightBrush.Color = rightColor;

            Refresh();
        }

        #endregion

        #region OnPaint and sub-paint routine
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SizeF textSize;
            string text = "0%";
            string middleText = 100.ToString() + "%";
            string rightText = MAXVALUE.ToString() + "%";

            // Each half is first filled with its gradient, then the solid fills below paint over
            // the parts outside the transitions.
            e.Graphics.FillRectangle(leftGradiantBrush, leftRectangle);
            e.Graphics.FillRectangle(rightGradiantBrush, rightRectangle);

            e.Graphics.FillRectangle(
                leftBrush,
                new Rectangle(
                    leftRectangle.Left,
                    leftRectangle.Top,
                    leftGradiantRectangle.Left - leftRectangle.Left + 1,
                    leftRectangle.Height)
            );

            // Covers 90% to 100% with the middle color; the extra pixel reaches one column past
            // the 100% line into the right half.
            e.Graphics.FillRectangle(
                middleBrush,
                new Rectangle(leftGradiantRectangle.Right,
                leftRectangle.Top,
                rightGradiantRectangle.Left - leftGradiantRectangle.Right + 1,
                leftRectangle.Height)
            );

            e.Graphics.FillRectangle(
                rightBrush,
                new Rectangle(
                    rightGradiantRectangle.Right,
                    rightRectangle.Top,
                    rightRectangle.Right - rightGradiantRectangle.Right,
                    rightRectangle.Height)
            );

            e.Graphics.DrawRectangle(pen, BORDER, BORDER, BarWidth, BarHeight);
            //Percent
            e.Graphics.DrawLine(pen, new Point(GetPercentPos(75), leftRectangle.Top), new Point(GetPercentPos(75), leftRectangle.Bottom));
            // Ticks mark 75% and, here, 100%, the line between the two halves.
            e.Graphics.DrawLine(pen, new Point(GetPercentPos(startRightGradient), leftRectangle.Top), new Point(GetPercentPos(startRightGradient), leftRectangle.Bottom));

            // Labels sit 2 pixels under the bar: 0% at its left edge, 100% centered on the middle,
            // 200% right-aligned to the end.
            e.Graphics.DrawString(text, this.Font, textBrush, new Point(leftRectangle.Left, leftRectangle.Bottom + 2));
            textSize = e.Graphics.MeasureString(middleText, this.Font);
            e.Graphics.DrawString(middleText, this.Font, textBrush, new Point(rightRectangle.Left - (int)(textSize.Width / 2), rightRectangle.Bottom + 2));
            textSize = e.Graphics.MeasureString(rightText, this.Font);
            e.Graphics.DrawString(rightText, this.Font, textBrush, new Point(rightRectangle.Right - (int)textSize.Width, rightRectangle.Bottom + 2));

            // The marker is a vertical line at ValuePos plus a triangle whose tip touches the bar
            // top and whose base lies 10 pixels higher.
            e.Graphics.DrawLine(pen, new Point(ValuePos, leftRectangle.Top), new Point(ValuePos, leftRectangle.Bottom));
            Point[] points = new Point[3];
            points[0] = new Point(ValuePos, leftRectangle.Top);
            points[1] = new Point(ValuePos - INDICATORSIZE, leftRectangle.Top - 10);
            points[2] = new Point(ValuePos + INDICATORSIZE, leftRectangle.Top - 10);
            e.Graphics.FillPolygon(textBrush, points);

        }

        #endregion

        #region Cooked Properties

        protected int BarWidth
        {
            get
            {
                return ClientRectangle.Width - 30;
            }
        }

        protected int BarHeight
        {
            get
            {
                return ClientRectangle.Height - 30;
            }
        }

        protected int StartLeftGradientPos
        {
            get
            {
                // Percent-to-pixel mapping used by all position properties: the fraction of the
                // 200% scale times BarWidth, truncated, plus BORDER; for example, 30% of 147 is
                // 22.05, which gives x 37.
                return (int)(BarWidth * (30 / 200F)) + BORDER;
            }
        }

        protected int EndLeftGradientPos
        {
            get
            {
                return (int)(BarWidth * (90 / 200F)) + BORDER;
            }
        }

        protected int StartRightGradientPos
        {
            get
            {
                return (int)(BarWidth * (100 / 200F)) + BORDER;
            }
        }

        protected int EndRightGradientPos
        {
            get
            {
                return (int)(BarWidth * (150 / 200F)) + BORDER;
            }
        }
        protected int GetPercentPos(float percent)
        {
            return (int)(BarWidth * (percent / 200F)) + BORDER;

        }

        public float Value
        {
            get
            {
                return value;
            }
            // Out-of-range values are clamped to 0 or MAXVALUE. Setting this invalidates the
            // control, so the marker moves on the next paint.
            set
            {
                this.value = value;
                if (this.value < 0)
                {
                    this.value = 0;
                }
                if (this.value > MAXVALUE)
                {
                    this.value = MAXVALUE;
                }
                Invalidate();
            }
        }

        protected int ValuePos
        {
            get
            {
                // value is a float, so value / MAXVALUE divides as a fraction; a value of 50 with
                // BarWidth 147 gives 36.75, truncated to 36, plus 15 is x 51.
                return (int)(BarWidth * (value / MAXVALUE)) + BORDER;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SaturationBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SaturationBar";
            this.Size = new System.Drawing.Size(177, 51);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
