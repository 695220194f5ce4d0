/*
 * Wraps one child label that fills the whole control and passes its mouse-down and drag events on
 * as the control's own events. Handlers attached to the control therefore still fire, even though
 * the label covers the control's surface and receives the input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Instruments.VelleNo
{
	public partial class DragAndDropLabel : UserControl
	{
		public DragAndDropLabel()
		{
			InitializeComponent();
		}

		public override string Text
		{
			get { return base.Text; }
			set 
			{ 
				// The inner label is what shows the text, so setting only base.Text would leave
				// the display unchanged.
				textLabel.Text = value;
				base.Text = value;
			}
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set 
			{ 
				textLabel.ForeColor = value;
				base.ForeColor = value;
			}
		}

		private void OnLabelMouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		private void OnLabelDragAndDrop(object sender, DragEventArgs e)
		{
			this.OnDragDrop(e);
		}

		private void OnLabelDragEnter(object sender, DragEventArgs e)
		{
			this.OnDragEnter(e);
		}

		private void OnLabelDragLeave(object sender, EventArgs e)
		{
			this.OnDragLeave(e);
		}

		private void OnLabelDragOver(object sender, DragEventArgs e)
		{
			this.OnDragOver(e);
		}
	}
}
