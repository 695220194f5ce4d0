/*
 * Draws a phasor diagram: a polar grid of four rings and two axes, one line per phasor whose
 * length is its RMS value in grid divisions and whose angle is its phase, and a ring of degree
 * labels with ticks. Draw first calls InitGraph, which sizes and centres the diagram from
 * WindowSize; Draw then uses the resulting mainRadius and mainCenter for every shape. The
 * constructors copy the RMS, phase, per-phasor division and colour arrays, and Draw reads them on
 * each repaint. Center and ExternalRadius report the geometry from the last Draw, so they hold
 * defaults before the first paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;

namespace RaltaLia.Windows.Forms
{
	internal class LVGraphicPhasor : LVGraphicAxis
	{
		//Attributs
		private int border;      //border around the pahsor graoh
		/// <summary>
		/// The constructors set this to 21, so border is 63 and ExternalRadius adds 42 pixels to
		/// mainRadius.
		/// </summary>
		private int borderOffset;//offset on each side of border
		private Point mainCenter;
		private Point mainPos;
		private int mainRadius;
		/// <summary>
		/// Sized from the RMS array; it is null after the parameterless constructor, and then Draw
		/// paints only the grid and the angle labels.
		/// </summary>
		private Point[] phasorpoint;
		/// <summary>
		/// Stored as the given division divided by 1000, so a div of 100000 is kept as 100.
		/// </summary>
		private double[] unitdiv;
        private double[] pha;
        private double[] rms;
        private Color[] Couleurs;
        /// <summary>
        /// Left as an empty Color unless the five-argument constructor sets it; Draw then keeps the
        /// black pen from InitGraph for the grid.
        /// </summary>
        private Color Graph;

		public Point Center
		{
			get{return mainCenter;}
		}
		
		public int ExternalRadius
		{
			// For example, a mainRadius of 102 gives an external radius of 144.
			get{return mainRadius + borderOffset*2;}
		}
		//constructor
		public LVGraphicPhasor():base()
		{
			borderOffset = 21;
			border = 3*borderOffset;
			mainCenter = new Point();
			mainPos = new Point();
			
			mFont = new Font( SystemFonts.DefaultFont.ToString(), 11.0f, FontStyle.Bold );
		}
        /// <summary>
        /// The loop runs over the RMS length and indexes phase and div at the same positions.
        /// </summary>
        public LVGraphicPhasor(double[] RMS, double[] phase, double[] div)
            : base()
        {
            phasorpoint = new Point[RMS.Length];
            unitdiv = new double[div.Length];
            pha = new double[phase.Length];
            rms = new double[RMS.Length];
            for (int i = 0; i < phasorpoint.Length; i++)
            {
                rms[i] = RMS[i];
                pha[i] = phase[i];
                unitdiv[i] = div[i] / 1000.0;
            }

            borderOffset = 21;
            border = 3 * borderOffset;
            mainCenter = new Point();
            mainPos = new Point();

            mFont = new Font(SystemFonts.DefaultFont.ToString(), 11.0f, FontStyle.Bold);
        }

        /// <summary>
        /// The colours are indexed per phasor, so Draw gives each line its own colour.
        /// </summary>
        public LVGraphicPhasor(double[] RMS, double[] phase, double[] div, Color[] Couleur)
            : base()
        {
            phasorpoint = new Point[RMS.Length];
            unitdiv = new double[div.Length];
            pha = new double[phase.Length];
            rms = new double[RMS.Length];
            Couleurs = new Color[Couleur.Length];
            for (int i = 0; i < phasorpoint.Length; i++)
            {
                rms[i] = RMS[i];
                pha[i] = phase[i];
                unitdiv[i] = div[i] / 1000.0;
                Couleurs[i] = Couleur[i];
            }

            borderOffset = 21;
            border = 3 * borderOffset;
            mainCenter = new Point();
            mainPos = new Point();

            mFont = new Font(SystemFonts.DefaultFont.ToString(), 11.0f, FontStyle.Bold);
        }

        /// <summary>
        /// Graphique colours the grid, the axes, the ticks and the angle labels.
        /// </summary>
        public LVGraphicPhasor(double[] RMS, double[] phase, double[] div, Color[] Couleur, Color Graphique)
            : base()
        {
            phasorpoint = new Point[RMS.Length];
            unitdiv = new double[div.Length];
            pha = new double[phase.Length];
            rms = new double[RMS.Length];
            Couleurs = new Color[Couleur.Length];
            Graph = new Color();
            for (int i = 0; i < phasorpoint.Length; i++)
            {
                rms[i] = RMS[i];
                pha[i] = phase[i];
                unitdiv[i] = div[i] / 1000.0;
                Couleurs[i] = Couleur[i];
            }
            Graph = Graphique;
            borderOffset = 21;
            border = 3 * borderOffset;
            mainCenter = new Point();
            mainPos = new Point();

            mFont = new Font(SystemFonts.DefaultFont.ToString(), 11.0f, FontStyle.Bold);
        }
		//methods

		override public void Draw( Graphics g )
		{
            // b ends up as the outer radius of the diagram: mainRadius, but never below
            // mlengthPPoints (25).
            int a,b;
            int mlengthPPoints = 25;
            int degreetextxpos = 0;
            int degreetextypos = 0;
            Point ppoints = new Point();
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            SolidBrush fontBrush = new SolidBrush(TextColor);
            mPen.Width = 2;
            int phasorCount = (phasorpoint != null) ? phasorpoint.Length : 0;
            int[] indice = new int[phasorCount];
            double[] rmsmod = new double[phasorCount];
            bool[] arrow = new bool[phasorCount];
		
			InitGraph( g );

			try
			{
                //admin color graph
                
                if (!Graph.IsEmpty)
                {
                    mPen.Color = Graph;
                }
                
           
				//posit radius for the main round
				if(mainRadius > mlengthPPoints)
				{
					// Every grid ring, axis, phasor scale and label ring is measured from b, so a
					// very small window still yields a 25-pixel diagram.
					b = mainRadius;
				}
				else
				{
					b = mlengthPPoints;
				}
                //draw main graph points
                g.DrawEllipse(mPen, mainCenter.X, mainCenter.Y, 1, 1);

				//draw backgroung round
				for(int i = 1;i <= 4;i++)
				{
					// The diameter is (b/2)*i with integer division, so ring i has a radius near
					// i*b/4. For b = 102 the diameters are 51, 102, 153 and 204, and the outermost
					// ring meets the axes, which run b pixels from the centre.
					g.DrawEllipse(mPen, mainCenter.X - (b /2*i)/2, mainCenter.Y - (b /2*i)/2,(b /2*i) ,(b /2*i));
				}
                //draw axis
				g.DrawLine(mPen,mainCenter.X -b , mainCenter.Y,mainCenter.X + b ,mainCenter.Y );
				g.DrawLine(mPen,mainCenter.X ,mainCenter.Y - b ,mainCenter.X ,mainCenter.Y + b );
                
                //draw magnitude

                if (phasorpoint != null)
                {
                    for (int i = 0; i < phasorpoint.Length; i++)
                    {
                        indice[i] = i;
                        // The length is measured in divisions: an RMS of 230 with a stored
                        // division of 100 gives 2.3 divisions, which falls between the second and
                        // third rings.
                        rmsmod[i] = (double)(rms[i] / unitdiv[i]);
                        arrow[i] = true;
                        // Anything over four divisions is clipped to the outer ring, and its
                        // arrowhead is dropped so the clipped line looks different.
                        if (rmsmod[i] > 4)
                        {
                            rmsmod[i] = 4.0;
                            arrow[i] = false;
                        }
                    }

                    //sort the size of the phasors
                    for (int i = 0; i < phasorpoint.Length - 1; i++)
                    {
                        double rmsValue = rms[indice[i]];
                        for (int j = i + 1; j < phasorpoint.Length; j++)
                        {
                            if (rms[indice[j]] > rmsValue)
                            {
                                int tempIndice = indice[i];
                                indice[i] = indice[j];
                                indice[j] = tempIndice;

                                rmsValue = rms[indice[i]];
                            }
                        }
                    }


                    AdjustableArrowCap capfleche = new AdjustableArrowCap(5, 5);

                    for (int i = 0; i < phasorpoint.Length; i++)
                    {
                        int index = indice[i];
                        // Each division is b/4 pixels, so 2.3 divisions at phase 0 with b = 102
                        // gives X = 58.
                        phasorpoint[index].X = (int)(Math.Cos(pha[index] * Math.PI / 180.0) * ((b / 4.0)) * (rmsmod[index]));
                        phasorpoint[index].Y = (int)(Math.Sin(pha[index] * Math.PI / 180.0) * (b /4.0) * (rmsmod[index]));
                        if (Couleurs != null)
                        {
                            mPen.Color = Couleurs[index];
                        }
                        mPen.Width = 2;
                        if (arrow[index])
                        {
                            mPen.CustomEndCap = capfleche;
                        }
                        else
                        {
                            mPen.EndCap = LineCap.NoAnchor;
                        }
                        // Y is subtracted because screen Y grows downward, so a positive phase
                        // turns counter-clockwise.
                        g.DrawLine(mPen, mainCenter.X, mainCenter.Y, mainCenter.X + phasorpoint[index].X, mainCenter.Y - phasorpoint[index].Y);

                        // The pen is set back to black, width 1 and no end cap after each phasor,
                        // so no cap or colour carries over to the next one.
                        mPen.Color = Color.Black;
                        mPen.Width = 1;
                        mPen.EndCap = LineCap.NoAnchor;
                    }
                    
                }

                //draw angle
                if (!Graph.IsEmpty)
                {
                    mPen.Color = Graph;
                    fontBrush.Color = Graph;
                }
				// The loop steps every 5 degrees from 180 down to -175, so ±180 is labelled only
				// once. Label points lie on radius b; since screen Y grows downward, a negative i
				// lies above the centre.
				for(int i=180; i > -180; i-=5)
				{					
					//calcul the position of the text 
					ppoints.X = (int)(Math.Cos(i*Math.PI/180)*b);
					ppoints.Y = (int)(Math.Sin(i*Math.PI/180)*b);
					
					//translation
					g.TranslateTransform(mainCenter.X + ppoints.X,mainCenter.Y +  ppoints.Y);
					//degree condition for the x positioning of the string
					if(Math.Abs(i) > 90)
					{
						// Labels on the left half are shifted 19 pixels left and labels on the
						// right half 13 pixels right, while ±90 stays centred.
						degreetextxpos = -19;
					}
					else
					if(Math.Abs(i) < 90)
					{
						degreetextxpos = 13;
					}
					else
					{
						degreetextxpos = 0;
					}
					
					// degree condition for the y positioning of the string
					if((i == 180)||(i == 0))	
					{
						degreetextypos = -10;
					}
					else
					if(i < 0)
					{
						// Labels on the upper half are lifted 16 pixels so they sit outside the
						// ring.
						degreetextypos  = -16;
					}
					else
					if(i > 0)
					{
						degreetextypos = 0;
					}
					
					//draw the text and the lines
					if(i == 180)//in case of 180
					{
						g.DrawString("±180", mFont,fontBrush,degreetextxpos,degreetextypos,sf);
						// After rotating by i+90, the segment from (0,0) to (0,5) becomes a
						// 5-pixel tick pointing toward the centre.
						g.RotateTransform(i+90);
						g.DrawLine(mPen,0,0,0,5);
					}
					else if(b>= 100 && b < 200 && i%30 == 0)
					{
						// The label is -i, so points drawn above the horizontal axis read as
						// positive angles, matching the phasor direction. The label spacing grows
						// with the radius: every 45 degrees below b = 100, every 30 degrees up to
						// 199, and every 10 degrees from 200.
						g.DrawString((-1*i).ToString(),mFont,fontBrush,degreetextxpos,degreetextypos,sf);
						g.RotateTransform(i+90);
						g.DrawLine(mPen,0,0,0,5);
					}
					else if(b < 100 && i%45 == 0)
					{
						g.DrawString((-1*i).ToString(),mFont,fontBrush,degreetextxpos,degreetextypos,sf);
						g.RotateTransform(i+90);
						g.DrawLine(mPen,0,0,0,5);
					}
					else if(b >= 200 && i%10 == 0)
					{
						g.DrawString((-1*i).ToString(),mFont,fontBrush,degreetextxpos,degreetextypos,sf);
						g.RotateTransform(i+90);
						g.DrawLine(mPen,0,0,0,5);
					}
					//reset the transaltion
					g.ResetTransform();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Exceptions are caught here and in Draw, so a failure leaves whatever was already drawn.
		/// </summary>
		private void InitGraph( Graphics g )
		{
			try
			{
				//find the smallest side to base off the size of the graph
				mainRadius = (int)(Math.Min(WindowSize.Height, WindowSize.Width) *0.55 - border);
				
				//set position of x and y
				mainCenter.X = WindowSize.Width / 2;
				mainCenter.Y = WindowSize.Height / 2;
				
				//set main round position
				mainPos.X = WindowSize.Width / 2 - mainRadius;
				mainPos.Y = WindowSize.Height / 2 - mainRadius;

				// General Stuff
				mPen.Color = Color.Black;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;


			}
			catch
			{
			}
		}

		public override float GetAxisDataFromImgData( int aImgData )
		{
			// Returns 0 for every pixel value.
			return 0.0f;
		}
	
		public override int GetImgDataFromAxisData( float mAxisData )
		{
			return GetImgDataFromAxisData( mAxisData, true );
		}
		override public int GetImgDataFromAxisData( float mAxisData, bool aOutOfBoundCheck )
		{
			// Values below 1 map to pixel 0.
			if( mAxisData < 1.0 )
			{
				return(0);
			}

			// Computes R - 2*(R - trunc(R*v/(v+1))). With R = 100, v = 1 gives 0 and v = 3 gives
			// 50, and the result approaches R as v grows.
			int lPix = mainRadius - 2 * (mainRadius - (int)(((float)mainRadius * mAxisData) / (mAxisData + 1.0f)));
			if(aOutOfBoundCheck)
			{
				if(lPix > mainRadius)
				{
					// Raised only when the bound check is requested and the pixel value exceeds
					// mainRadius.
					OutOfBoundEvent( lPix, mainRadius, OutOfBoundOrientation.Width );
				}
			}

			return lPix;
		}
	}
}
