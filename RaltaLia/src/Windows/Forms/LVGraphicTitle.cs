using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    class LVGraphicTitle : LVGraphicDrawable
    {
        // Title to be drawn.
        private string text = "";
        // Position.
        private Point textLocation;
        // Rotation.
        private float textOrientation;
        // Font settings.
        private Font textFont;
        // To use to draw the text.
        private Pen textPen;
		//Tells if when you draw it, it draws center
		private bool centered = true;

        #region .Net specific

        public LVGraphicTitle()
        {

            this.text = "Title";
            this.textLocation = new Point(0, 0);
            this.textOrientation = 0;
            this.textFont = new Font("Arial", 14);
            this.textPen = new Pen(Color.Black, 1);
        }
        #endregion

        #region Drawing functions

        public override void Draw(Graphics g)
        {
			int x, y;
			// Centring applies only to unrotated text; rotated titles are drawn at TextLocation.
			if (centered && textOrientation == 0)
			{	
				// Example: a window 400 wide and text 120 wide give x = 140. Without
				// ParentGraphics TextSize is zero, so the text starts at the middle.
				x = (int)(this.WindowSize.Width / 2 - this.TextSize().Width / 2);
	            y = this.textLocation.Y;
			}
			else
			{
				x = this.textLocation.X;
                y = this.textLocation.Y;
			}
            // Rotating title if needed
            g.RotateTransform(textOrientation);

            // RotateTransform turns about the Graphics origin, not the text location, so x and y
            // are in rotated coordinates. The reverse rotation after drawing restores the
            // transform for later drawables. Only the pen's Brush is used.
            lock (textPen)
                g.DrawString(this.text, textFont, textPen.Brush, x, y);

            // Rotating title back to it's original position.
            g.RotateTransform(-textOrientation);
        }
        #endregion

        #region Accessors

        public string Text
        {
            set
            {
                this.text = value;
            }
            get { return this.text; }
        }

        public Point TextLocation
        {
            set { this.textLocation = value; }
            get { return this.textLocation; }
        }

        public float TextOrientation
        {
            set { this.textOrientation = value; }
            get { return this.textOrientation; }
        }


        public Font TextFont
        {
            set { this.textFont = value; }
            get { return this.textFont; }
        }

        public Pen TextPen
        {
            set { this.textPen = value; }
            get { return this.textPen; }
        }

         /// <summary>
        /// Return the size of the text
        /// </summary>
        public SizeF TextSize()
        {
            // Measuring needs ParentGraphics; without it the size is zero.
            if (ParentGraphics != null)
                return ParentGraphics.MeasureString(this.text, this.textFont);
            else
                return new SizeF(0,0);
        }

        /// <summary>
        /// Sets the text color.
        /// </summary>
        public Color TextColor
        {
            // Changes the colour of the current pen object, which may be one passed in through
            // TextPen.
            set { this.textPen.Color = value; }
            get { return this.textPen.Color; }
        }

		
		/// <summary>
        /// Sets and Gets the Centered property
        /// When true the Text for a non-oriented text 
		///  will be centered horizontally in the window.
        /// </summary>
        public bool Centered
        {
            set { this.centered = value; }
            get { return this.centered; }
        }

		
        #endregion
    }
}
