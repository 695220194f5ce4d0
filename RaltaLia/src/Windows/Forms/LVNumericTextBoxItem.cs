/*
 * Wraps an LVNumericTextBox as a list item. The constructor creates and styles the textbox, hooks
 * its TextChanged, LostFocus, EnterKeyPressed and KeyPress events, and subscribes to language
 * translation. The numeric properties pass straight through to the textbox, and LostFocus and
 * EnterKeyPressed are re-raised with the item as sender. KeyPress adds Ctrl+C, which copies the
 * numeric value, and Ctrl+V, which fits the clipboard number to the box's float and sign settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVNumericTextBoxItem.
	/// </summary>
	internal class LVNumericTextBoxItem : LVTextBoxItem
	{
		#region Public methods
		public LVNumericTextBoxItem(Form paramParentForm)
		{
			// The control is created first because every later line and every property casts
			// mControl to LVNumericTextBox.
			mControl = new LVNumericTextBox();
			Font myFont = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
			this.mControl.Font = myFont;
			this.mControl.Text = "";
			this.mControl.BackColor = Color.White;
			this.mControl.Enabled = true;
			((TextBox)mControl).TextChanged += new EventHandler(LVTextBoxItem_TextChanged);
			((TextBox)mControl).BorderStyle = BorderStyle.Fixed3D;
			((TextBox)mControl).AutoSize = false;

			((LVNumericTextBox)mControl).LostFocus += new EventHandler(LVNumericTextBoxItem_LostFocus);
			((LVNumericTextBox)mControl).EnterKeyPressed += new EventHandler(LVNumericTextBoxItem_EnterKeyPressed);
			((LVNumericTextBox)mControl).KeyPress += new KeyPressEventHandler(LVNumericTextBoxItem_KeyPress);

			//v.4.8
			//################Translate#####################
			this.mParentForm = paramParentForm;
			// The static Translate event will call OnTranslate on this item each time LVLanguage
			// raises it.
			RaltaLia.Localization.LVLanguage.Translate += new System.EventHandler(this.OnTranslate);
			//#############################################
		}
		#endregion

		#region Public Events

		/// <summary>
		/// RaltaLia.Windows.Forms.LVNumericTextBoxItem.LostFocus Event
		/// </summary>
		public event EventHandler LostFocus;

		/// <summary>
		/// RaltaLia.Windows.Forms.LVNumericTextBoxItem.EnterKeyPressed Event
		/// </summary>
		public event EventHandler EnterKeyPressed;
		#endregion

		/// <summary>
		/// Creates no control, so NumericValue, AllowFloat and AllowNegative, which cast mControl,
		/// need one to be assigned some other way.
		/// </summary>
		public LVNumericTextBoxItem()
		{ }

		#region Public Properties

		public float NumericValue
		{
			get
			{
				// The textbox getter validates its Text and writes it back before converting, so
				// reading this value can change the displayed text.
				return ((LVNumericTextBox)mControl).NumericValue;
			}
			set
			{
				((LVNumericTextBox)mControl).NumericValue = value;
			}
		}

		public bool AllowFloat
		{
			get
			{
				return ((LVNumericTextBox)mControl).AllowFloat;
			}
			set
			{
				((LVNumericTextBox)mControl).AllowFloat = value;
			}
		}

		public bool AllowNegative
		{
			get
			{
				return ((LVNumericTextBox)mControl).AllowNegative;
			}
			set
			{
				((LVNumericTextBox)mControl).AllowNegative = value;
			}
		}
		#endregion Public Properties

		#region Merged code
		#region Implementation
		#region Event Handler
		/// <summary>
		/// Re-raised with the item, not the inner textbox, as sender.
		/// </summary>
		private void LVNumericTextBoxItem_LostFocus(object sender, EventArgs e)
		{
			if (LostFocus != null)
			{
				LostFocus(this, new EventArgs());
			}
		}

		private void LVNumericTextBoxItem_EnterKeyPressed(object sender, EventArgs e)
		{
			if (EnterKeyPressed != null)
			{
				EnterKeyPressed(this, new EventArgs());
			}
		}

		private void LVNumericTextBoxItem_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Check for CTRL + c
			if (Control.ModifierKeys.HasFlag(Keys.Control) && e.KeyChar == (char)3)
			{
				// Ctrl+C arrives as character 3, and the parsed value is copied rather than the
				// raw text; the return skips the paste check.
				Clipboard.SetText(NumericValue.ToString());
				return;
			}

			// Check for CTRL + v
			if (Control.ModifierKeys.HasFlag(Keys.Control) && e.KeyChar == (char)22)
			{
				float newVal;
				// The TryParse result is not checked, so text that does not parse leaves newVal at
				// 0.
				float.TryParse(System.Windows.Forms.Clipboard.GetText(), out newVal);

				// A zero, whether parsed or left by a failed parse, leaves the current value
				// unchanged.
				if (newVal == 0)
				{
					return;
				}

				// The pasted value is fitted to the box's rules: with negatives disallowed the
				// sign is dropped, and with floats disallowed the value is cast to Int32, which
				// truncates toward zero. For example, -2.7 becomes -2.7, 2.7, -2 or 2 in these
				// four branches, in order.
				if (AllowFloat == true && AllowNegative == true)
				{
					NumericValue = newVal;
				}
				else if (AllowFloat == true && AllowNegative == false)
				{
					NumericValue = Math.Abs(newVal);
				}
				else if (AllowFloat == false && AllowNegative == true)
				{
					NumericValue = (Int32)newVal;
				}
				else if (AllowFloat == false && AllowNegative == false)
				{
					NumericValue = Math.Abs((Int32)newVal);
				}
			}
		}
		#endregion Event Handler
		#endregion Implementation
		#endregion Merged code
	}
}
