/*
 * A fixed-size dialog built in code, with three stacked labels and an OK button. SoftName writes
 * its label directly, while Version and Year keep the raw value in the label's Tag and show it
 * with a prefix, so their getters return what was set.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// About box of an instrument: the caption is Title; it shows the software name, its version
	/// and the copyright years.
	/// </summary>
	public class LVAboutForm : LVForm
	{
		private Label softNameLabel = new Label();
		private Label versionLabel = new Label();
		private Label yearLabel = new Label();
		private Button okButton = new Button();

		public LVAboutForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 130);
			softNameLabel.SetBounds(12, 12, 276, 20);
			// A bold copy of the form's font as it is at construction; a later font change does
			// not reach this label.
			softNameLabel.Font = new Font(Font, FontStyle.Bold);
			versionLabel.SetBounds(12, 38, 276, 20);
			yearLabel.SetBounds(12, 62, 276, 20);
			okButton.SetBounds(213, 95, 75, 23);
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			AcceptButton = okButton;
			// Both Enter and Escape press the OK button, so the dialog always closes with
			// DialogResult.OK.
			CancelButton = okButton;
			Controls.AddRange(new Control[] { softNameLabel, versionLabel, yearLabel, okButton });
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string SoftName
		{
			get { return softNameLabel.Text; }
			set { softNameLabel.Text = value; }
		}

		public string Version
		{
			get { return versionLabel.Tag as string; }
			set
			{
				versionLabel.Tag = value;
				// For example, setting "2.1" shows "Version 2.1", while the getter returns "2.1"
				// from Tag.
				versionLabel.Text = "Version " + value;
			}
		}

		/// <summary>
		/// The copyright years, such as "2008, 2012".
		/// </summary>
		public string Year
		{
			get { return yearLabel.Tag as string; }
			set
			{
				yearLabel.Tag = value;
				yearLabel.Text = "\u00a9 " + value;
			}
		}
	}
}
