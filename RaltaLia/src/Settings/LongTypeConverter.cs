/*
 * Converts between long values and the text typed into a property grid, and steps values for the
 * mouse wheel. ConvertFrom strips spaces, keeps a leading minus and the digits, parses the result
 * and clamps it to the ValidationAttribute Bottom..Up range before the base Int64Converter parses
 * it. ConvertTo applies the attribute's Format when one is set.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RaltaLia.Settings
{
	class LongTypeConverter : Int64Converter, IStepConverter
	{
		public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
		{
			// No Validate delegate is passed because this converter implements only stepping.
			StepHelper.MouseWheel(delta, ctrl, modifier, new StepOperation(Step));
		}

		public object Step(object val, object step, int nbSteps)
		{
			if (val is long && step is long)
			{
				// Example: val 10, step 5 and nbSteps -3 give -5.
				return (long)val + ((long)step) * nbSteps;
			}
			else
				throw new Exception("Mauvais Type");
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				long longval;
				// Spaces are removed first, so "- 1 2a3" becomes "-12a3" and the loop keeps
				// "-123".
				string s = ((string)value).Replace(" ", "");
				char[] s_tab;
				s_tab = s.ToCharArray();
				s = "";
				for (int i = 0; i < s_tab.Length; i++)
				{
					//ajouter le signe
					if (s_tab[i] == '-' && i == 0)
						s += (s_tab[i].ToString());
					//ajouter le chiffre si possible
					if (s_tab[i] == '0' ||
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
						s += (s_tab[i].ToString());
				}
				if (s == "")
					s = "0";
				try
				{
					// A digit string too long for a long makes long.Parse throw; the catch then
					// hands the original input to the base converter.
					longval = long.Parse((string)s);
					ValidationAttribute v_attrib = (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)];
					if (v_attrib != null)
					{
						// Example: Bottom 1 and Up 100 turn "250" into 100, which is returned as
						// text parsed by the base converter.
						if (longval < (long)v_attrib.Bottom)
						{
							longval = (long)v_attrib.Bottom;
						}
						if (longval > (long)v_attrib.Up)
						{
							longval = (long)v_attrib.Up;
						}
						s = longval.ToString();
						return base.ConvertFrom(context, culture, s);

					}

				}
				catch
				{
					return base.ConvertFrom(context, culture, value);
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			ValidationAttribute v_attrib = (context != null && context.PropertyDescriptor != null) ? (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)] : null;
			if (value is long && v_attrib != null && v_attrib.Format != null && v_attrib.Format != "")
			{
				return ((long)value).ToString(v_attrib.Format).TrimStart(' ');
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
