/*
 * Converts between double values and the text typed into a property grid, and steps values for the
 * mouse wheel. ConvertFrom filters the input through ValidateString, adapts the decimal separator
 * in StringAjusteToFloat, parses the text and clamps it to the property's ValidationAttribute
 * Bottom..Up range. The base DoubleConverter then parses the clamped text. ConvertTo formats with
 * the attribute's Format when one is set. MouseWheel hands Step and Validate to StepHelper, and
 * Validate rounds a value through its display format when the modifier says the format affects the
 * stored value.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RaltaLia.Settings
{
	class DoubleTypeConverter : DoubleConverter, IStepConverter, IValidator
	{
		public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
		{
			StepHelper.MouseWheel(delta, ctrl, modifier, new StepOperation(Step), new ValidateOperation(Validate));
		}

		public object Step(object val, object step, int nbSteps)
		{
			if (val is double && step is double)
			{
				// Example: val 1.5, step 0.25 and nbSteps -2 give 1.0, so a negative step count
				// moves the value down.
				return (double)val + ((double)step) * nbSteps;
			}
			else
				throw new Exception("Mauvais Type");
		}
		public object Validate(object obj, SettingModifier modifier)
		{
			if (modifier.FormatAffectInternal)
			{
				double val = (double)obj;
				if (obj is double)
				{
					try
					{
						if (modifier.Format != null && modifier.Format != "")
						{
							double v = (double)obj;
							// Round-trips through the format: 3.14159 with Format "0.00" becomes
							// "3.14" and then 3.14. If the formatted text can't be parsed back,
							// the empty catch below leaves obj unchanged.
							return double.Parse(v.ToString(modifier.Format));
						}
					}
					catch { }
				}
			}
			return obj;
		}


		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				double doubleval;
				string s = (string)value;
				s = StringAjusteToFloat(s);
				try
				{
					try
					{
						// Text that still fails to parse, such as a lone "e", becomes 0.0 and is
						// then clamped like any other value.
						doubleval = double.Parse((string)s);

					}
					catch { doubleval = 0.0; }
					// Any exception in the rest of this block, including a call with no context,
					// sends the untouched original string to the base converter instead.
					ValidationAttribute v_attrib = (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)];
					if (v_attrib != null)
					{
						// Example: with Bottom 0 and Up 10, typed "12" becomes 10, which is
						// written back to text for the base parse.
						if (doubleval < (double)v_attrib.Bottom)
						{
							doubleval = (double)v_attrib.Bottom;
						}
						if (doubleval > (double)v_attrib.Up)
						{
							doubleval = (double)v_attrib.Up;
						}
						s = doubleval.ToString();



					}


				}
				catch
				{
					return base.ConvertFrom(context, culture, value);
				}
				return base.ConvertFrom(context, culture, s);
			}
			else
				return base.ConvertFrom(context, culture, value);
		}

		private string StringAjusteToFloat(string s)
		{
			string s_out = ValidateString(s);
			CultureInfo provider = CultureInfo.CurrentCulture;
			String decimalseparator = provider.NumberFormat.NumberDecimalSeparator;
			if (s_out == "")
				s_out = "0";
			// Only a point or comma culture is adjusted, and ValidateString leaves at most one
			// separator, so at most one character is replaced.
			if (decimalseparator == ".")
			{
				s_out = s_out.Replace(",", ".");
			}
			else
				if (decimalseparator == ",")
			{
				s_out = s_out.Replace(".", ",");
			}
			return s_out;
		}

		/// <summary>
		/// Valide la chaine designe pour conserver les caracteres servant a contruire des double
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private string ValidateString(string s)
		{
			bool ChiffreModeValide = true;
			bool LettreModeValide = true;
			bool signe = true; //autorise les chiffre sychés
			char[] s_tab;
			string retour = "";
			bool pointChiffre = false;
			s_tab = s.ToCharArray();
			for (int i = 0; i < s_tab.Length; i++)
			{
				if (ChiffreModeValide && s_tab[i] == '-' && i == 0)
					retour += (s_tab[i].ToString());
				else
				{
					//ajouter les prefixes si possible
					if (signe && LettreModeValide)
					{
						if (s_tab[i] == 'E' || s_tab[i] == 'e')
						{
							retour += (s_tab[i].ToString());
							if (s_tab.Length > i + 1 && (s_tab[i + 1] == '-' || s_tab[i + 1] == '+'))
							{
								i++;
								retour += (s_tab[i].ToString());
							}
							continue;
						}
					}

					if (!pointChiffre && LettreModeValide)
					{
						if (s_tab[i] == '.' || s_tab[i] == ',')
						{
							retour += (s_tab[i].ToString());
							pointChiffre = true;
							continue;
						}
					}

					//ajouter le chiffre si possible
					if (
						s_tab[i] == '0' ||
						s_tab[i] == '1' ||
						s_tab[i] == '2' ||
						s_tab[i] == '3' ||
						s_tab[i] == '4' ||
						s_tab[i] == '5' ||
						s_tab[i] == '6' ||
						s_tab[i] == '7' ||
						s_tab[i] == '8' ||
						s_tab[i] == '9'
					)
						retour += (s_tab[i].ToString());
				}
			}

			return retour;
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			ValidationAttribute v_attrib = (context != null && context.PropertyDescriptor != null) ? (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)] : null;
			if (value is double && v_attrib != null && v_attrib.Format != null && v_attrib.Format != "")
			{
				return ((double)value).ToString(v_attrib.Format).TrimStart(' ');
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
	}


}
