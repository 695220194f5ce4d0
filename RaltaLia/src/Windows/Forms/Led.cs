/*
 * Shows a round, shaded LED followed by a text label on a WinForms user control. The circle's
 * diameter is the client height and the label sits to its right, so setting TextLED widens the
 * control to fit. OnPaint fills the circle with a radial gradient that is bright when LightedLED
 * is true and dark when it is false, both derived from LedColor. SetItemSize scales the control's
 * size and position from a snapshot that InitializeSizeAndLocation must have taken first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Description résumée de Led.
    /// </summary>
    internal class Led : System.Windows.Forms.UserControl, IScadaItem
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private bool lightedLED;
        private Color ledColor = Color.Green;
        private Pen pen = new Pen(Color.Black);
        private System.Windows.Forms.Label textLabel;
        /// <summary>
        /// Gap in pixels between the circle and the label.
        /// </summary>
        private const int TEXT_OFFSET = 10;
        /// <summary>
        /// Snapshot that SetItemSize treats as the 100% size and position.
        /// </summary>
        private Size initSize;
        private Point initLocation;
        /// <summary>
        /// Scale in percent; 100 means the snapshot size.
        /// </summary>
        private float itemSize = 100.0f;
        public Led()
        {
            //
            // Requis pour la prise en charge du concepteur Windows Forms
            //
            InitializeComponent();

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            // Set after InitializeComponent so the height loaded from the resources is known; puts
            // the label right of the circle, roughly centred vertically.
            textLabel.Location = new Point(this.ClientRectangle.Height + TEXT_OFFSET, this.ClientRectangle.Height / 2 - 5);
        }
        public Color LedColor
        {
            get { return ledColor; }
            set { ledColor = value; this.Refresh(); }
        }
        public bool LightedLED
        {
            get { return lightedLED; }
            set { lightedLED = value; this.Refresh(); }
        }
        public string TextLED
        {
            get { return textLabel.Text; }
            // The new client width is circle diameter + TEXT_OFFSET + label width, and the height
            // is unchanged.
            set { textLabel.Text = value; this.ClientSize = new Size(this.ClientRectangle.Height + TEXT_OFFSET + textLabel.Width, this.ClientRectangle.Height); this.Refresh(); }
        }
        public void InitializeSizeAndLocation()
        {
            // Must run before SetItemSize; otherwise the snapshot is empty and SetItemSize shrinks
            // the control to zero size at the origin.
            initSize = this.Size;
            initLocation = this.Location;
        }
        public void SetItemSize(float value)
        {
            itemSize = value;

            // Scales from the snapshot rather than the current size, so repeated calls don't
            // compound: a 100x20 control at (50,10) with value 150 becomes 150x30 at (75,15).
            this.Height = (int)((initSize.Height * itemSize) / 100);
            this.Width = (int)((initSize.Width * itemSize) / 100);
            this.Left = (int)((initLocation.X * itemSize) / 100);
            this.Top = (int)((initLocation.Y * itemSize) / 100);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Any exception while painting is swallowed, so the circle is simply not drawn for
            // that paint.
            try
            {
                Color color1 = Color.White;
                // Darker shades of LedColor for the unlit state: 55% for the centre and 25% for
                // the edge.
                Color color2 = Color.FromArgb((int)((ledColor.R) * 0.55), (int)(ledColor.G * 0.55), (int)(ledColor.B * 0.55));
                Color color3 = Color.FromArgb((int)((ledColor.R) * 0.25), (int)(ledColor.G * 0.25), (int)(ledColor.B * 0.25));

                Brush ledBrush;
                //
                int dimension = this.ClientRectangle.Height;
                Rectangle artRegion = new Rectangle(0, 0, dimension, dimension);
                GraphicsPath sphereGraphPath = new GraphicsPath();

                sphereGraphPath.AddEllipse(artRegion);

                ledBrush = new PathGradientBrush(sphereGraphPath);
                // Shifts the gradient centre toward the top-left: for a height of 20, (20 / 2) *
                // 0.75 puts it at (7.5, 7.5) instead of (10, 10).
                float cx = ((artRegion.Right - artRegion.Left) / 2) * 0.75F + artRegion.Left;
                float cy = ((artRegion.Bottom - artRegion.Top) / 2) * 0.75F + artRegion.Top;
                ((PathGradientBrush)ledBrush).CenterPoint = new PointF(cx, cy);
                // Lit: a white highlight fading to LedColor; unlit: the 55% shade fading to the
                // 25% shade.
                if (LightedLED)
                {
                    ((PathGradientBrush)ledBrush).CenterColor = color1;
                    ((PathGradientBrush)ledBrush).SurroundColors = new Color[] { ledColor };
                }
                else
                {
                    ((PathGradientBrush)ledBrush).CenterColor = color2;
                    ((PathGradientBrush)ledBrush).SurroundColors = new Color[] { color3 };
                }

                // One pixel less than the client height, so the outline's right and bottom edges
                // stay inside the client area.
                e.Graphics.FillEllipse(ledBrush, 0, 0, dimension - 1, dimension - 1);
                e.Graphics.DrawEllipse(pen, 0, 0, dimension - 1, dimension - 1);

                ledBrush.Dispose();
            }
            catch { }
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

        #region Code généré par le Concepteur de composants
        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Led));
			this.textLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textLabel
			// 
			resources.ApplyResources(this.textLabel, "textLabel");
			this.textLabel.Name = "textLabel";
			// 
			// Led
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textLabel);
			this.Name = "Led";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
