/*
 * Shows a color scale as a docked form: a row, or a column, of bordered color swatches with a
 * value label at each boundary between them, so n swatches get n+1 value labels. BuildGrid creates
 * all the labels and records them in the colors and values lists. ResizeScale moves those same
 * labels to fit the current client size and orientation. The indexers read and write swatch colors
 * and value text through the lists. Changing NumberOfValue rebuilds everything, while
 * VerticalScale and window resizes only move the labels that already exist.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for ColorScaleForm.
	/// </summary>
	internal class ColorScaleForm : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		/// <summary>
		/// Selects which list the two-argument indexer works on: swatch colors or value labels.
		/// </summary>
		public enum DataBox
		{
			Color = 0,
			Value = 1
		}

		//properties
		protected ArrayList colors;
		/// <summary>
		/// After BuildGrid these hold numberOfValue swatch labels and numberOfValue+1 value labels;
		/// the indexers and ResizeScale reach the labels only through these lists.
		/// </summary>
		protected ArrayList values;
		protected int border=20;
		protected int valueBoxWidth=30;
		protected Label unitsLabel;
		/// <summary>
		/// Number of swatches; it must be positive because both layout methods divide the available
		/// length by it.
		/// </summary>
		protected int numberOfValue=10;
		protected bool verticalScale=false;
		/// <summary>
		/// Numeric format used when the indexer writes a value; changing it does not reformat
		/// labels already written.
		/// </summary>
		protected string valueStringFilter="0.00";

		public int NumberOfValue
		{
			get{ return numberOfValue; }
			set
			{
				numberOfValue=value;
				BuildGrid();
			}
		}

		/// <summary>
		/// Returns a swatch color as its ARGB integer carried in a float, or a value label parsed
		/// as a number. An index at or past the end of the list reads as black or 0, and writes to
		/// it are ignored. Values are written with valueStringFilter and parsed back with
		/// Convert.ToSingle, both in the current culture.
		/// </summary>
		public float this[int index,DataBox box]
		{
			get
			{ 
				if(box==DataBox.Color)
					if(colors.Count>index)
						return ((Label)colors[index]).BackColor.ToArgb();
					else return Color.Black.ToArgb();
				else
					if(values.Count>index)
					return Convert.ToSingle(((Label)values[index]).Text);
				else return 0;
			}
			set
			{
				if(box==DataBox.Color)
				{
					if(colors.Count>index)((Label)colors[index]).BackColor=Color.FromArgb((int)value);
				}
				else
					if(values.Count>index)((Label)values[index]).Text=value.ToString(valueStringFilter);
			}
		}

		/// <summary>
		/// Same swatch access as the Color case above, but with Color values; it is again black
		/// beyond the list, and writes there are ignored.
		/// </summary>
		public Color this[int index]
		{
			get
			{ 
				if(colors.Count>index)
					return ((Label)colors[index]).BackColor;
				else return Color.Black;
			}
			set
			{
				if(colors.Count>index)
					((Label)colors[index]).BackColor=value;
			}
		}

		public string ValueStringFilter
		{
			get{ return valueStringFilter; }
			set{ valueStringFilter=value; }
		}

		/// <summary>
		/// Only repositions existing labels, so BuildGrid must already have created them.
		/// </summary>
		public bool VerticalScale
		{
			get{ return verticalScale;}
			set
			{
				verticalScale= value;
				ResizeScale();
			}

		}

		//Constructors

		public ColorScaleForm()
		{
			colors=new ArrayList();
			values=new ArrayList();

			InitializeComponent();
			// Needs colors and values created first, and the client size set by
			// InitializeComponent, since the layout is computed from that size.
			BuildGrid();
		}

		protected void BuildGrid()
		{
			//reinit the lists

			colors.Clear();
			values.Clear();
			// Removes every child control, including the previous units label, so the form holds
			// only the labels built below.
			this.Controls.Clear();

			//init local vars
			Label lab ;
			int step;

			//math section 
			
			if(verticalScale){
				// The vertical step comes from the height, reserving 25 pixels for the units label
				// at the top.
				step=(this.ClientSize.Height-border*2-25)/numberOfValue;
				unitsLabel=new Label();
				unitsLabel.Location=new Point (30,5);
				unitsLabel.Size=new Size(this.ClientSize.Width-10,20);
				unitsLabel.TextAlign=ContentAlignment.MiddleLeft;
				unitsLabel.TabIndex=0;
				unitsLabel.Text="";
				this.Controls.Add(unitsLabel);
			}
			else{
				// With the default 360-pixel client width, a border of 20 and 10 swatches, step is
				// (360-40-40)/10 = 28; the extra 40 leaves room for the units label after the last
				// value.
				step=(this.ClientSize.Width-border*2-40)/numberOfValue;
				unitsLabel=new Label();
				// Placed just right of the last value label: 20+10*28-15+30+5 = 320 with the
				// defaults.
				unitsLabel.Location=new Point (border+numberOfValue*step-(int)((float)valueBoxWidth/2)+valueBoxWidth+5,31+0);
				unitsLabel.Size=new Size(35,20);
				unitsLabel.TextAlign=ContentAlignment.MiddleLeft;
				unitsLabel.TabIndex=0;
				unitsLabel.Text="";
				this.Controls.Add(unitsLabel);
			}


			for(int i=0;i<numberOfValue;i++)
			{
				//build and add the label to the form	
				lab = new Label();
				if(verticalScale)
				{
					// The extra 20 keeps the swatches below the units label at the top.
					lab.Location=new Point(10,border+i*step+20);
					lab.Size =new Size(20,step);
				}
				else
				{
					lab.Location=new Point(border+i*step,10);
					lab.Size =new Size(step,20);
				}
				lab.TabIndex=0;
				lab.Text="";
				lab.BorderStyle=BorderStyle.FixedSingle;
				lab.BackColor=Color.White;
				this.Controls.Add(lab);
				//add the label to the colors list
				colors.Add(lab);
				//build and add the label to the form
				lab = new Label();
				if(verticalScale)
				{
					// Shifted up 10 pixels, half its height, so its text lines up with the
					// boundary between two swatches.
					lab.Location=new Point(31,border+i*step-10+20);
					lab.Size =new Size(this.ClientSize.Width-32,20);
					lab.TextAlign=ContentAlignment.MiddleLeft;
				}
				else
				{
					// Each value label is centered on the left edge of swatch i: with the
					// defaults, x = 20+28i-15 and the width is 30.
					lab.Location=new Point(border+i*step-(int)((float)valueBoxWidth/2),31);
					lab.Size =new Size(valueBoxWidth,20);
					lab.TextAlign=ContentAlignment.TopCenter;
				}
				lab.TabIndex=0;
				lab.Text="";
				this.Controls.Add(lab);
				//add the label to the values list
				values.Add(lab);
			}

			//build and add the last value label
			lab = new Label();
			// This extra label marks the far edge of the last swatch, at position i =
			// numberOfValue.
			if(verticalScale)
			{
				lab.Location=new Point(31,border+numberOfValue*step-10+20);
				lab.Size =new Size(this.ClientSize.Width-32,20);
				lab.TextAlign=ContentAlignment.MiddleLeft;
			}
			else
			{
				lab.Location=new Point(border+numberOfValue*step-(int)((float)valueBoxWidth/2),31);
				lab.Size =new Size(valueBoxWidth,20);
				lab.TextAlign=ContentAlignment.TopCenter;
			}
			lab.TabIndex=0;
			lab.Text="";
			this.Controls.Add(lab);
			//add the label to the values list
			values.Add(lab);


		}

		/// <summary>
		/// Recomputes step exactly as BuildGrid does and moves the existing labels; the count
		/// checks guard against lists shorter than numberOfValue.
		/// </summary>
		protected void ResizeScale()
		{
			//init local vars
			int step;

			//math section 
			
			if(verticalScale){
				step=(this.ClientSize.Height-border*2-25)/numberOfValue;

				unitsLabel.Location=new Point (30,5);
				unitsLabel.Size=new Size(this.ClientSize.Width-10,20);
			}
			else{
				step=(this.ClientSize.Width-border*2-40)/numberOfValue;

				unitsLabel.Location=new Point (border+numberOfValue*step-(int)((float)valueBoxWidth/2)+valueBoxWidth+5,31+0);
				unitsLabel.Size=new Size(35,20);
			}


			for(int i=0;i<numberOfValue;i++)
			{
				if(i<colors.Count)
				{
					if(verticalScale)
					{
						((Label)colors[i]).Location=new Point(10,border+i*step+20);
						((Label)colors[i]).Size =new Size(20,step);
					}
					else
					{
						((Label)colors[i]).Location=new Point(border+i*step,10);
						((Label)colors[i]).Size =new Size(step,20);
					}
				}
				if(i<values.Count)
				{
					if(verticalScale)
					{
						((Label)values[i]).Location=new Point(31,border+i*step-10+20);
						((Label)values[i]).Size =new Size(this.ClientSize.Width-32,20);
						((Label)values[i]).TextAlign=ContentAlignment.MiddleLeft;
					}
					else
					{
						((Label)values[i]).Location=new Point(border+i*step-(int)((float)valueBoxWidth/2),31);
						((Label)values[i]).Size =new Size(valueBoxWidth,20);
						((Label)values[i]).TextAlign=ContentAlignment.TopCenter;
					}
				}
			}

			// Repositions the closing value label, which sits at index numberOfValue.
			if(numberOfValue<values.Count)
			{
				if(verticalScale)
				{
					((Label)values[numberOfValue]).Location=new Point(31,border+numberOfValue*step-10+20);
					((Label)values[numberOfValue]).Size =new Size(this.ClientSize.Width-32,20);
					((Label)values[numberOfValue]).TextAlign=ContentAlignment.MiddleLeft;
				}
				else
				{
					((Label)values[numberOfValue]).Location=new Point(border+numberOfValue*step-(int)((float)valueBoxWidth/2),31);
					((Label)values[numberOfValue]).Size =new Size(valueBoxWidth,20);
					((Label)values[numberOfValue]).TextAlign=ContentAlignment.TopCenter;
				}
			}
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			ResizeScale();
		}

		/// <summary>
		/// Sets the starting client size that BuildGrid lays out from, and hooks Resize so the
		/// layout follows the window.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new Size(4, 13);
			this.ClientSize = new Size(360, 79);
			this.Name = "ColorScaleForm";
			this.mHelpProvider.SetShowHelp((System.Windows.Forms.Control)this, true);
			this.Resize += new System.EventHandler(this.OnResize);
		}
	}
}
