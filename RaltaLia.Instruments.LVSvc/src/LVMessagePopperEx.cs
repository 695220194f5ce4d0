using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// A message that pops up above the other windows without blocking them, with one button.
	/// The button closes it and raises ButtonClick.
	/// </summary>
	internal class LVMessagePopperEx : Form
	{
		public delegate void LVMessagePopperExEvent();

		public static event LVMessagePopperExEvent ButtonClick;

		private LVMessagePopperEx(string message, string button)
		{
			Label label = new Label();
			label.Text = message;
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			Button ok = new Button();
			ok.Text = button;
			ok.Dock = DockStyle.Bottom;
			ok.Click += new EventHandler(OnButtonClick);
			this.Controls.Add(label);
			this.Controls.Add(ok);
			this.ClientSize = new Size(300, 110);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
		}

		public static void Show(string message, string button)
		{
			new LVMessagePopperEx(message, button).Show();
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			this.Close();
			if (ButtonClick != null)
				ButtonClick();
		}
	}
}
