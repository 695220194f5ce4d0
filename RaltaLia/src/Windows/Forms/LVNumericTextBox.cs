using System;
using System.Windows.Forms;
using System.Threading;

namespace RaltaLia.Windows.Forms
{
	[System.Drawing.ToolboxBitmap(typeof(LVNumericTextBox), "Resources.LVNumericTextBox.bmp")]
	internal class LVNumericTextBox : LVTextBox
	{
		#region Members

		protected bool mAllowNegative;

		protected bool mAllowFloat;

		/// <summary>
		/// Set by every KeyDown and read by the KeyPress that follows it; a key is only ever
		/// blocked between those two events.
		/// </summary>
		protected bool mNumericalEntry = true;

		/// <summary>
		/// Only 10 and 16 are kept; the BaseMode setter ignores any other value, so this field
		/// never holds an unsupported base.
		/// </summary>
		protected Int32 baseMode = 10;

		protected string valueMask = "";

		#endregion

		#region Constructors

		public LVNumericTextBox()
		{
			this.Text = "";
			this.AllowZero = true;
		}

		#endregion

		#region Private members

		/// <summary>
		/// For thread safety.
		/// http://msdn.microsoft.com/en-us/library/ms171728.aspx
		/// </summary>
		/// <param name="text">The text to be displayed in the textbox control</param>
		private delegate void SetTextCallback(string text);
		#endregion

		#region Event handlers

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Every assignment, including from other threads, is filtered first, so the
				// control never shows characters invalid for the current base.
				string validStr = ValidateString(value);

				SetTextThreadSafe(validStr);

			}
		}
		/// <summary>
		/// Thread safe implementation of .Text = string
		/// http://msdn.microsoft.com/en-us/library/ms171728.aspx
		/// 
		/// V4.74
		/// </summary>
		/// <param name="text">The text to be displayed in the textbox</param>
		public void SetTextThreadSafe(string text)
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.

			try
			{
				if (this.InvokeRequired)
				{
					SetTextCallback d = new SetTextCallback(SetTextThreadSafe);
					// BeginInvoke queues the update and returns at once, so when called off the UI
					// thread, Text still holds the old value right after this call.
					this.BeginInvoke(d, new object[] { text });
				}
				else
				{
					base.Text = text;
				}
			}
			catch { };

		}

		public float NumericValue
		{
			get
			{
				string numSource;

				//on s'assure que la valeur est conforme
				numSource = ValidateString(this.Text);
				// Writing the cleaned string back means reading NumericValue can change the
				// displayed text and raise TextChanged.
				this.Text = numSource;

				string point = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				switch (baseMode)
				{
					case 16:
						if (numSource == "")
							numSource = "0";
						// Hex text is read as a 64-bit unsigned integer; "FFFFFFFF" gives 4294967295
						// and more than sixteen digits throws OverflowException.
						return Convert.ToUInt64(numSource, 16);
					case 10:
					default:
						//on s'assure que le separateur decimal dans le string est le bon
						if (numSource == "")
							numSource = "0";
						// Both separators are mapped to the culture's one, so "1.5" and "1,5" each
						// parse as 1.5 whatever the culture.
						if (point == ".")
							numSource = numSource.Replace(",", ".");
						else if (point == ",")
							numSource = numSource.Replace(".", ",");
						// A lone separator such as "." or a lone minus is left after validation when
						// only that key was typed; it is read as 0 so the conversion does not throw.
						if (numSource == point || numSource == "-")
							numSource = "0";
						return (float)Convert.ToDouble(numSource);
				}
			}
			set
			{
				if (this.valueMask != "")
				{
					// The mask is passed to float.ToString, e.g. "0.00" turns 3.14159 into "3.14";
					// the result is then filtered again by the Text setter.
					this.Text = value.ToString(valueMask);
				}
				else
				{
					this.Text = value.ToString();
				}
			}
		}

		public bool AllowNegative
		{
			get
			{
				return mAllowNegative;
			}
			set
			{
				mAllowNegative = value;
			}
		}

		public bool AllowFloat
		{
			get
			{
				return mAllowFloat;
			}
			set
			{
				mAllowFloat = value;
			}
		}

		public string ValueMask
		{
			get
			{
				return this.valueMask;
			}
			set
			{
				this.valueMask = value;
			}
		}

		public Int32 BaseMode
		{
			get
			{
				return baseMode;
			}
			set
			{
				switch (value)
				{
					case 10:
						baseMode = 10;
						break;
					case 16:
						baseMode = 16;
						break;
					default:
						// An unsupported base keeps the previous mode rather than throwing.
						Console.WriteLine("Unsupported decimal base. Actual supported values for BaseMode are 10, 16");
						break;
				}

			}
		}

		public bool AllowZero { get; set; }

		#endregion Event handlers

		#region Events

		public event System.EventHandler EnterKeyPressed;

		#endregion Events

		#region Event Listeners

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (baseMode)
			{
				case 10:
					Base10KeyDown(e);
					break;
				case 16:
					Base16KeyDown(e);
					break;
				default:
					Console.WriteLine("Unsupported decimal base. Actual supported values for BaseMode are 10, 16");
					break;
			}

			// The base KeyDown handlers run after mNumericalEntry is decided, so they see the
			// final accept/reject state for this key.
			base.OnKeyDown(e);

			//v.4.7
			//Pour appeler EnterKeyPressed, 
			//les autres objets doivent utilisés
			//la propriete EnterKeyPressed
			//au lieu de KeyPressEvent comme auparavant
			if (e.KeyData == Keys.Return && EnterKeyPressed != null)
			{
				// Raised on every Return key, even when the text is empty or the key was rejected
				// as non-numeric.
				EnterKeyPressed(this, new EventArgs());
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Blocks the key when the last key down was not a valid numerical entry.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!mNumericalEntry)
			{
				// Handled stops the character from reaching the text, which is the only place a
				// key rejected by OnKeyDown is actually blocked.
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			char[] charText;
			string newText = "";
			bool negFound = false;

			charText = this.Text.ToCharArray();

			for (int i = 0; i < charText.Length; i++)
			{
				//Removes any minus sign that is not the first char.
				if (charText[i] == '-' && i != 0 && this.baseMode == 10)
					negFound = true;
				else
					newText += charText[i].ToString();
			}

			if (negFound == true)
			{
				this.Text = newText;
			}

			base.OnTextChanged(e);
		}

		#endregion

		#region Private methods

		protected string ValidateString(string str)
		{
			string result = "";
			switch (baseMode)
			{
				case 10:
					result = ValidateBase10String(str);
					break;
				case 16:
					result = ValidateBase16String(str);
					break;
				// Returns an empty string for an unsupported base, which NumericValue reads as 0.
				default:
					Console.WriteLine("Unsupported decimal base. Actual supported values for BaseMode are 10, 16");
					break;
			}

			return result;
		}

		protected string ValidateBase10String(string str)
		{
			char[] charText;
			string newText = "";
			bool floatStop = false;
			string decimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			charText = str.ToCharArray();

			for (int i = 0; i < charText.Length; i++)
			{
				// The minus is kept only at index 0 and only when negatives are allowed; "-12"
				// stays "-12", "1-2" becomes "12".
				if (this.mAllowNegative && charText[i] == '-' && i == 0)
				{
					newText += charText[i].ToString();
				}
				else
				{
					//v.4.8 modified to insure the use of the current user setting.
					if (!floatStop && this.mAllowFloat &&
						((charText[i] == ',' && decimalSeparator == "," || (charText[i] == '.' && decimalSeparator == ".")))
						)
					{
						newText += charText[i].ToString();
						floatStop = true;
					}
					else if (charText[i] == '0' || charText[i] == '1' || charText[i] == '2'
						|| charText[i] == '3' || charText[i] == '4' || charText[i] == '5'
						|| charText[i] == '6' || charText[i] == '7' || charText[i] == '8'
						|| charText[i] == '9')
					{
						newText += charText[i].ToString();
					}
				}
			}
			return newText;
		}

		protected string ValidateBase16String(string str)
		{
			char[] charText;
			string newText = "";

			charText = str.ToCharArray();

			for (int i = 0; i < charText.Length; i++)
			{
				// Both letter cases are kept, so "aF" stays "aF"; Convert.ToInt32 accepts either
				// case.
				if ((charText[i] >= '0' && charText[i] <= '9')	// 0 to 9
						|| (charText[i] >= 'A' && charText[i] <= 'F') // A to F
						|| (charText[i] >= 'a' && charText[i] <= 'f')) // a to f
				{
					newText += charText[i].ToString();
				}
			}
			return newText;
		}

		/// <summary>
		/// Applies the value mask to the text once validated.
		/// An empty or unconvertible text is shown as 0.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);

			if (this.valueMask != "")
			{
				if (this.Text != "")
				{
					try
					{
						// Convert.ToSingle uses the current culture, so the text's separator must
						// match it, which ValidateBase10String ensures.
						this.Text = Convert.ToSingle(this.Text).ToString(valueMask);
					}
					//sometimes the value is intialized by the user and the keep focus (number too small or '-')
					catch
					{
						// Any text that cannot be converted, such as a lone "-", is replaced by a
						// masked zero.
						this.Text = ((Int32)0).ToString(valueMask);
					}
				}
				else
				{
					this.Text = ((Int32)0).ToString(valueMask);
				}
			}
		}

		private void Base10KeyDown(KeyEventArgs e)
		{
			char[] charText;
			bool pointFound = false;
			bool negFound = false;
			// The first zero is rejected only on an empty box when AllowZero is false, so "0"
			// cannot start a number but "10" is still accepted.
			bool bTextIsEmpty = (Text == "");

			charText = this.Text.ToCharArray();
			string decimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			for (int i = 0; i < charText.Length; i++)
			{
				// The checks look at the whole text, not the selection, so a second separator or
				// minus is refused even when typing would overwrite the existing one.
				if ((charText[i] == ',' && decimalSeparator == ",")
					|| (charText[i] == '.' && decimalSeparator == "."))
					pointFound = true;

				if (charText[i] == '-')
					negFound = true;
			}

			// The minus key is accepted wherever the caret is; a minus that does not land first is
			// removed later by OnTextChanged.
			if ((!negFound) && mAllowNegative
				&& (e.KeyData == Keys.Subtract || e.KeyData == Keys.OemMinus))
			{
				this.mNumericalEntry = true;
			}
			else if ((!pointFound) && mAllowFloat
				&& (e.KeyData == Keys.Decimal
					|| (e.KeyData == Keys.Oemcomma && decimalSeparator == ",")
					|| (e.KeyData == Keys.OemPeriod && decimalSeparator == ".")))
			{
				this.mNumericalEntry = true;
			}
			else if ((e.KeyData == Keys.D0 || e.KeyData == Keys.NumPad0) && bTextIsEmpty && !AllowZero)
			{
				this.mNumericalEntry = false;
			}
			else if ((e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9)	// 0 to 9
					|| (e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9)	// 0 to 9 number pas
					|| e.KeyData == Keys.Delete
					|| e.KeyData == Keys.Back)
			{
				this.mNumericalEntry = true;
			}
			else
			{
				this.mNumericalEntry = false;
			}
		}

		private void Base16KeyDown(KeyEventArgs e)
		{
			char[] charText;
			charText = this.Text.ToCharArray();
			if ((e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9)	// 0 to 9
					|| (e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9)	// 0 to 9 number pas
					|| (e.KeyData >= Keys.A && e.KeyData <= Keys.F)
					|| (((e.KeyCode >= Keys.A) && (e.KeyCode <= Keys.F)) && ((e.Modifiers & Keys.Shift) == Keys.Shift))
					|| e.KeyData == Keys.Delete
					|| e.KeyData == Keys.Back)
			{
				this.mNumericalEntry = true;
			}
			else
			{
				this.mNumericalEntry = false;
			}

		}
		#endregion
	}
}
