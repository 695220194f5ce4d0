/*
 * Draws a vertical gauge as stacked colour bands that fill the control from the bottom, each band
 * taking its percentage of the height, with the fill cut off at a line set by Level relative to
 * MaxLevel. Each property setter stores its value and then forces a repaint. OnPaint draws the
 * bands through DrawBar and DrawColorBar, then draws the border on top. When Degradable is set,
 * gradient strips blend each pair of adjacent bands. ColorProportions must sum to 100 or its
 * setter throws, and SetItemSize rescales from the size and location captured by
 * InitializeSizeAndLocation, so that call has to come first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	[DefaultProperty("ColorProportions")]
	internal class LVGaugeControl : System.Windows.Forms.UserControl, IScadaItem
	{
        private System.Drawing.Size initSize;
        private System.Drawing.Point initLocation;
        private int maxLevel = 10;
        private int level = 10;
		private int widthBorder = 1;
		private bool isDegradable = true;
		private float itemSize = 100f;
		/// <summary>
		/// Holds ColorProportion items with the bottom band first; the constructor starts it empty,
		/// and an empty list draws no bands.
		/// </summary>
		private ArrayList m_colorProportion;
		private System.ComponentModel.IContainer components;

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics dc = e.Graphics;

			// Bar first and border second, so the border lines stay visible over the bands.
			DrawBar(dc);
			DrawBorder(dc);

			base.OnPaint(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Band heights and the level row are computed from the current Height on every paint,
			// so a resize has to trigger a full repaint.
			this.Invalidate();
		}

		#region -- Properties --
		#region ColorProportions
		[Category("Behavior"),
		Description("The contacts collection"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor(typeof(ColorProportionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
		]
		public ArrayList ColorProportions
		{
			set
			{
                Console.WriteLine("passage dans le set de la proprietes");
				// Validation runs before assignment, so a rejected list leaves the previous one in
				// place.
				ValidateCountProportion(value);
				m_colorProportion = value;
				RefreshThreadSafe();
			}
			get
			{
				return m_colorProportion;
			}
		}
        #endregion ColorProportions

        #region -- Degradable --
        public Boolean Degradable
        {
            get { return isDegradable; }
            set
            {
                isDegradable = value;
                RefreshThreadSafe();
            }
        }
		#endregion Degradable

		#region -- MaxLevel --
		public int MaxLevel
		{
			get { return maxLevel; }
			set
			{
				// Clamping to at least 1 keeps the division by maxLevel in DrawColorBar nonzero;
				// Level is pulled down if it now exceeds the new maximum.
				maxLevel = (value < 1) ? 1 : value;
				if (level > maxLevel) level = maxLevel;
				RefreshThreadSafe();
			}
		}
		#endregion MaxLevel

		#region -- Level --
		[Category("Configuration"),
		Description("Le niveau actuel de la jauge (par rapport au niveau max défini dans le constructeur"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int Level
		{
			get { return level; }
			set
			{
				// Values above MaxLevel are cut to MaxLevel; no lower bound is applied here.
				level = (value > maxLevel) ? maxLevel : value;
				RefreshThreadSafe();
			}
		}
		#endregion Level

		#region -- Bordure --
		[Category("Configuration"),
		Description("L'épaisseur de la bordure"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int WidthBorder
		{
			get { return widthBorder; }
			set
			{
                widthBorder = (value < 1) ? 1 : value;
				this.Refresh();
			}
        }

        /// <summary>
        /// Captures the unscaled size and position that SetItemSize multiplies against.
        /// </summary>
        public void InitializeSizeAndLocation()
        {
            initSize = this.Size;
            initLocation = this.Location;
        }

        /// <summary>
        /// Kept between gradient strips so each new brush can dispose of the one before it.
        /// </summary>
        private LinearGradientBrush GradiantBrush;

        /// <summary>
        /// itemSize is a percentage: with a captured size of 200x50 at (40,10), a value of 150
        /// gives 300x75 at (60,15). Before InitializeSizeAndLocation the captured size is 0x0,
        /// which collapses the control.
        /// </summary>
        public void SetItemSize(float value)
        {
            itemSize = value;
            this.Height = (int)(initSize.Height * itemSize / 100);
            this.Width = (int)(initSize.Width * itemSize / 100);
            this.Left = (int)(initLocation.X * itemSize / 100);
            this.Top = (int)(initLocation.Y * itemSize / 100);
        }
        #endregion Bordure


        #endregion -- Properties --

        #region Constructor

        public LVGaugeControl()
		{
			m_colorProportion = new ArrayList();
			maxLevel = 10;
			isDegradable = true;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion Constructor


		#region -- Méthodes privées --

        /// <summary>
        /// Top and left edges use the WidthBorder thickness and bottom and right edges a 1-pixel
        /// pen, all in a darkened BackColor.
        /// </summary>
        private void DrawBorder(Graphics dc)
        {
            Color color = System.Windows.Forms.ControlPaint.Dark(BackColor);
            Color color2 = System.Windows.Forms.ControlPaint.Dark(BackColor);
            Pen myPen = new Pen(color, widthBorder);
            dc.DrawLine(myPen, Width, 0, 0, 0);
            dc.DrawLine(myPen, 0, 0, 0, Height);

            myPen = new Pen(color2, 1);
            dc.DrawLine(myPen, 0, Height, Width, Height);
            dc.DrawLine(myPen, Width, Height, Width, 0);
        }

		private void DrawBar(Graphics dc)
		{
			int xBorder;
			int yBorder;
            int totalWidth;
            int totalHeight;

			// Drawing is skipped only when both dimensions are small; otherwise the bar starts at
			// the bottom row, Height - 1.
			if (this.Width > 4 || this.Height > 2)
			{
				xBorder = 1;
				yBorder = Height - 1;
			}
			else
			{
				return;
			}

			totalWidth = Width;
			totalHeight = Height;

			DrawColorBar(dc, xBorder, yBorder, totalWidth, totalHeight);
		}

		private void DrawColorBar(Graphics dc, int xBorder, int yBorder, int width, int height)
		{
			float elementHeight = 0;
			float y1 = yBorder;
			bool OutOfRange = false;
			// Pixel row of the fill limit, counted from the top: with MaxLevel 10, Level 7 and
			// Height 100 this is round(3/10*100) = 30.
			float levelHeight = (float)(System.Math.Round((double)(maxLevel - Level) / maxLevel * Height));
           
			if (m_colorProportion != null)
			{
				RectangleF[] posRects = new RectangleF[m_colorProportion.Count];
				int i = 0;

				// Bands stack upward from yBorder. With Height 100 (yBorder 99), level row 30 and
				// proportions 50/50, the first band spans rows 49 to 99. The second would start at
				// -1, so it is trimmed to start at 30 with height 19, and the loop stops.
				foreach (ColorProportion colorProp in m_colorProportion)
				{
					elementHeight = height * (float)(colorProp.Proportion / 100d);
					y1 -= elementHeight;
					if (y1 < levelHeight)
					{
						elementHeight -= (levelHeight - y1);
						y1 = levelHeight;
						OutOfRange = true;
					}

					posRects[i] = new RectangleF(xBorder, y1,width, elementHeight);
					dc.FillRectangle(new SolidBrush(colorProp.Color), posRects[i++]);
					if (OutOfRange)
						break;
				}

				if (isDegradable)
				{
					ColorProportion[] tabColorProp = new ColorProportion[m_colorProportion.Count];
					int j = 0;
					foreach (ColorProportion colorProp in m_colorProportion)
					{
						tabColorProp[j++] = colorProp;
					}
					OutOfRange = false;

					// Each strip is centred on the top edge of band j, with a height of two thirds
					// of the shorter neighbouring band. It blends from the upper band's colour at
					// its top to the lower band's colour at its bottom.
					for (j = 0; j < tabColorProp.Length - 1; j++)
					{
						float degradableHeight = 2 * (float)System.Math.Min(0.333333333333333 * posRects[j].Height, 0.333333333333333 * posRects[j + 1].Height);
						float y = posRects[j].Y - (float)(degradableHeight / 2.0);
						// A strip reaching the level row is moved down to start there, and it is
						// the last one drawn.
						if (y < levelHeight)
						{
							y = levelHeight;
							OutOfRange = true;
						}
						RectangleF rf = new RectangleF(xBorder, y - 1, width, degradableHeight + 1);
						if (GradiantBrush != null) GradiantBrush.Dispose();
						GradiantBrush = new LinearGradientBrush(rf, tabColorProp[j + 1].Color, tabColorProp[j].Color, LinearGradientMode.Vertical);
						dc.FillRectangle(GradiantBrush, xBorder, y, width, degradableHeight);
						if (OutOfRange)
							break;
					}

                }
			}
		}

		private void ValidateCountProportion(ArrayList prop)
		{
			int count = 0;

			// An empty list sums to 0 and is rejected as well.
			foreach (ColorProportion colorProp in prop)
			{
				count += colorProp.Proportion;
			}

			if (count != 100)
				throw new System.Exception("The sum of the proportions is not equal to 100");
		}
		#endregion

		#region -- Méthodes pour le thread safe --
		private delegate void RefreshDelegate();

		/// <summary>
		/// Off the UI thread the call re-posts itself through BeginInvoke and returns at once, so
		/// the repaint happens later on the control's thread; on the UI thread Refresh repaints
		/// synchronously.
		/// </summary>
		private void RefreshThreadSafe()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new RefreshDelegate(RefreshThreadSafe));
				return;
			}
			this.Refresh();
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// 
			// LVGaugeControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
