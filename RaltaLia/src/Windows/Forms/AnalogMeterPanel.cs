/*
 * Draws a needle gauge on a WinForms user control: a 90-degree arc with evenly spaced ticks,
 * optional end, centre and units labels (or two bitmaps in place of the end labels), and a needle
 * whose angle follows Value. Every public setter stores its field and calls Refresh, so the whole
 * face is redrawn from the current fields by the Paint handler. The end and centre labels come
 * from Min and Max, while the needle is placed with ScaleMin and ScaleMax, so the two ranges can
 * differ. The two pens are shared between the setters and the paint code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    internal class AnalogMeterPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Pen for the needle; its colour follows NeedleColor.
        /// </summary>
        private Pen needlePen;
        /// <summary>
        /// Pen for the arc, the ticks and, through its Brush, the label text; OnForeColorChanged
        /// keeps its colour equal to ForeColor.
        /// </summary>
        private Pen backPen;

        private string unitsTag = "%";
        private double val;
        private double min = 0;
        private double max = 100;
        private double scaleMin = 0;
        private double scaleMax = 100;
        private bool showMinTag = true;
        private bool showMaxTag = true;
        private bool showCeterTag = false;
        private bool showNeedle = true;
        private bool showSymbols = false;
        private Color needleColor = Color.Black;
        /// <summary>
        /// Half the sweep of the scale in degrees: the scale runs from angle left of straight up to
        /// angle right of it, so 45 gives a 90-degree arc.
        /// </summary>
        private double angle = 45;
        /// <summary>
        /// Number of intervals on the scale; nbDivision + 1 ticks are drawn.
        /// </summary>
        private int nbDivision = 10;
        private int tickLength = 3;
        private int bigTickLength = 6;

        public AnalogMeterPanel()
        {
            // Both pens must exist before InitializeComponent, because setting ForeColor there
            // raises OnForeColorChanged, which writes to backPen.
            needlePen = new Pen(needleColor);
            backPen = new Pen(ForeColor);

            InitializeComponent();

            // ResizeRedraw makes the control repaint on every resize; the other styles make the
            // Paint handler draw the whole face into an off-screen buffer.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// The pens are released here rather than in Dispose(bool).
        /// </summary>
        ~AnalogMeterPanel()
        {
            needlePen.Dispose();
            backPen.Dispose();
        }

        public double Value
        {
            get { return val; }
            // Refresh invalidates and repaints at once, so each property assignment costs a full
            // redraw.
            set { val = value; Refresh(); }
        }

        public string UnitsTag
        {
            get { return unitsTag; }
            set { unitsTag = value; Refresh(); }
        }

        public double Min
        {
            get { return min; }
            set { min = value; Refresh(); }
        }

        public double Max
        {
            get { return max; }
            set { max = value; Refresh(); }
        }

        public double ScaleMin
        {
            get { return scaleMin; }
            set { scaleMin = value; Refresh(); }
        }

        public double ScaleMax
        {
            get { return scaleMax; }
            set { scaleMax = value; Refresh(); }
        }

        public bool ShowCeterTag
        {
            get { return showCeterTag; }
            set { showCeterTag = value; Refresh(); }
        }

        public bool ShowMinTag
        {
            get { return showMinTag; }
            set { showMinTag = value; Refresh(); }
        }

        public bool ShowMaxTag
        {
            get { return showMaxTag; }
            set { showMaxTag = value; Refresh(); }
        }

        public bool ShowNeedle
        {
            get { return showNeedle; }
            set { showNeedle = value; Refresh(); }
        }

        public bool ShowSymbols
        {
            get { return showSymbols; }
            set { showSymbols = value; Refresh(); }
        }

        public Color NeedleColor
        {
            get { return needleColor; }
            // Only the colour of the existing pen changes; the paint code keeps using the same Pen
            // instance.
            set { needleColor = value; lock(needlePen) { needlePen.Color = needleColor; } Refresh(); }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            // Keeps the arc, tick and label colour in step with ForeColor, including the Gray set
            // in InitializeComponent.
            lock (backPen) { backPen.Color = ForeColor; }
            Refresh();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // The radius is 2W / (5 sin(angle)), which makes the arc's chord 2r sin(angle) = 4W/5,
            // i.e. 80% of the client width for any angle. With the designer size 200x92 and angle
            // 45, r is about 113.1.
            double raduis = 2.0 * this.ClientRectangle.Width / (5.0 * Math.Cos(Math.PI / 2 - Math.PI * angle / 180));
            // Left edge of the circle's bounding square, centred horizontally; for width 200 this
            // is (int)(100 - 113.1) = -13, so the square reaches past the control.
            int left = (int)(this.ClientRectangle.Width / 2.0 - raduis);
            // The top of the bounding square sits 13/40 of the height down; for height 92 that is
            // 29, which puts the centre near y 142, below the control, so only the top of the
            // circle shows.
            int top = (int)(13.0 * this.ClientRectangle.Height / 40);

            // Rounded from the truncated left edge and the unrounded radius; for the example above
            // this is (100, 142).
            Point center = new Point((int)(Math.Round(left + raduis)), (int)(Math.Round(top + raduis)));

            // Start of the scale in radians; with y growing downward, larger angles turn clockwise
            // on screen. For angle 45 the start is 225 degrees (up and left of the centre) and
            // adding 2*angle reaches 315 degrees (up and right).
            double deltaAngle = Math.PI*(270-angle)/180;
            // Angle between neighbouring ticks: 2 * 45 / 10 gives 9 degrees.
            double tickValue = Math.PI*(2*angle/nbDivision)/180;

            lock (backPen)
            {
                // The arc spans 225 to 315 degrees, the range the ticks cover when angle is 45.
                e.Graphics.DrawArc(backPen, new Rectangle(left, top, (int)(2 * raduis), (int)(2 * raduis)), 225, 90);

                // Shadows the field of the same name; the field is read through this.tickLength.
                int tickLength;

                for (int i = 0; i <= nbDivision; i++) 
                {
                    // Both end ticks are long, and so is the middle tick when the division count
                    // is even (tick 5 of 10); with an odd count no tick falls on the middle.
                    if (i == 0 || i == nbDivision) 
                        tickLength = this.bigTickLength;
                    else if (nbDivision / 2 == i && nbDivision % 2 == 0)
                        tickLength = this.bigTickLength;
                    else
                        tickLength = this.tickLength;
                    

                    // Each tick runs outward from the arc, from radius r to r + tickLength along
                    // its own angle.
                    e.Graphics.DrawLine(backPen,
                        new Point((int)Math.Round(raduis * Math.Cos(deltaAngle + (i * tickValue))) + center.X,
                            (int)Math.Round(raduis * Math.Sin(deltaAngle + (i * tickValue))) + center.Y),
                        new Point((int)Math.Round((raduis + tickLength) * Math.Cos(deltaAngle + (i * tickValue))) + center.X,
                            (int)Math.Round((raduis + tickLength) * Math.Sin(deltaAngle + (i * tickValue))) + center.Y));
                }

                string centerText;
                SizeF textSize;
                if (this.showSymbols)
                {
                    // Loads the two images by name from a resource set in the control's own
                    // assembly on every paint; both are disposed and the resource set released
                    // once drawn.
                    System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager("RaltaLia.Windows.Forms.Bitmaps", this.GetType().Assembly);
                    Bitmap inductance = (Bitmap)resourceMan.GetObject("inductance");
                    Bitmap capacitance = (Bitmap)resourceMan.GetObject("capacitance");

                    // The first image is centred just below the left end of the scale, the second
                    // below the right end.
                    e.Graphics.DrawImage(inductance, new Point((int)Math.Round(raduis * Math.Cos(deltaAngle)) + center.X - inductance.Width / 2,
                        (int)Math.Round(raduis * Math.Sin(deltaAngle)) + center.Y + 6));
                    e.Graphics.DrawImage(capacitance, new Point((int)Math.Round(raduis * Math.Cos(deltaAngle + (2 * (Math.PI * angle / 180)))) + center.X - capacitance.Width / 2,
                        (int)Math.Round(raduis * Math.Sin(deltaAngle + (2 * (Math.PI * angle / 180)))) + center.Y + 4));
                    inductance.Dispose();
                    capacitance.Dispose();
                    resourceMan.ReleaseAllResources();

                    // In symbol mode the centre label is the fixed text "100".
                    centerText = 100.ToString();
                }
                else
                {
                    if (showMinTag)
                    {
                        textSize = e.Graphics.MeasureString(min.ToString(), this.Font);
                        // The label is centred horizontally on the scale's end point and placed 2
                        // pixels below it.
                        e.Graphics.DrawString(min.ToString(), this.Font, backPen.Brush, new Point((int)(Math.Round(raduis * Math.Cos(deltaAngle)) + center.X - (int)(textSize.Width / 2)),
                            (int)Math.Round(raduis * Math.Sin(deltaAngle)) + center.Y + 2));
                    }
                    if (showMaxTag)
                    {
                        textSize = e.Graphics.MeasureString(max.ToString(), this.Font);
                        e.Graphics.DrawString(max.ToString(), this.Font, backPen.Brush, new Point((int)(Math.Round(raduis * Math.Cos(deltaAngle + (2 * (Math.PI * angle / 180)))) + center.X - (int)(textSize.Width / 2)),
                            (int)Math.Round(raduis * Math.Sin(deltaAngle + (2 * (Math.PI * angle / 180)))) + center.Y + 2));
                    }
                    // Midpoint of Min and Max, rounded with Math.Round's default
                    // round-half-to-even rule, then cast to int: 0 and 100 give 50, while 0 and 5
                    // give 2.
                    centerText = ((int)(Math.Round((max - min) / 2 + min))).ToString();
                }
                if (showCeterTag)
                {
                    textSize = e.Graphics.MeasureString(centerText, this.Font);
                    // Placed above the top of the arc, clear of the middle long tick by
                    // bigTickLength + 2 pixels.
                    e.Graphics.DrawString(centerText, this.Font, backPen.Brush, new Point((int)Math.Round(raduis * Math.Cos(deltaAngle + Math.PI * angle / 180)) + center.X - (int)(textSize.Width / 2),
                        (int)Math.Round(raduis * Math.Sin(deltaAngle + Math.PI * angle / 180)) + center.Y - (int)textSize.Height - bigTickLength - 2));
                }

                if (unitsTag != "")
                {
                    textSize = e.Graphics.MeasureString(unitsTag, this.Font);
                    // Centred just below the top of the arc, beneath the spot used by the centre
                    // label.
                    e.Graphics.DrawString(unitsTag, this.Font, backPen.Brush, new Point((int)Math.Round(raduis * Math.Cos(deltaAngle + Math.PI * angle / 180)) + center.X - (int)(textSize.Width / 2),
                        (int)Math.Round(raduis * Math.Sin(deltaAngle + Math.PI * angle / 180)) + center.Y + 4));
                }

                // The span check avoids dividing by zero when ScaleMin equals ScaleMax; in that
                // case no needle is drawn.
                if (showNeedle && scaleMax - scaleMin != 0)
                {
                    // Fraction of the scale span turned into an angle from the start of the arc:
                    // ScaleMin 0, ScaleMax 100 and Value 75 give 0.75 * 90 = 67.5 degrees, so the
                    // needle points at 292.5. Values outside the scale range are not clamped and
                    // swing the needle past the ends.
                    double needleAngle = Math.PI * ((val - scaleMin) / (scaleMax - scaleMin)) * (2 * angle) / 180;

                    // The needle runs from the centre out to the tips of the long ticks.
                    e.Graphics.DrawLine(needlePen, center,
                        new Point((int)Math.Round((raduis + bigTickLength) * Math.Cos(deltaAngle + needleAngle)) + center.X,
                            (int)Math.Round((raduis + bigTickLength) * Math.Sin(deltaAngle + needleAngle)) + center.Y));
                }
            }
        }

        private void OnClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Repainting on resize comes from the ResizeRedraw style, not from this handler.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the designer container is disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AnalogMeterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Gray;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "AnalogMeterPanel";
            this.Size = new System.Drawing.Size(200, 92);
            this.Paint += new PaintEventHandler(this.OnPaint);
            this.Click += new System.EventHandler(this.OnClick);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
