using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
namespace RaltaLia.Settings
{
	/// <summary>
	/// Converts a <see cref="System.Double"/> hour value to a string
	/// in the <c>hh:mm:ss</c> time format.
	/// </summary>
	class TimeConverter : DoubleConverter, IStepConverter, IValidator
	{
		/// <summary>
		/// Increments and decrements the value with the mouse wheel,
		/// using the coarse step, or the fine step when Ctrl is pressed.
		/// </summary>
		/// <param name="delta">The wheel delta.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="ctrl">if set to <c>true</c> if the Ctrl key is pressed during the mouse wheel rotation.</param>
		/// <param name="modifier">The modifier.</param>
		public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
		{
			// Wheel stepping uses the Validate method below, which returns the value unchanged.
			StepHelper.MouseWheel(delta, ctrl, modifier, Step, Validate);
		}
		/// <summary>
		/// Provides a control implementing parameter stepping using custom
		/// programmer defined methods.
		/// </summary>
		/// <param name="val">The value to increment or decrement.</param>
		/// <param name="step">The value to step (interval).</param>
		/// <param name="nbSteps">The number of steps to take.</param>
		/// <returns>
		/// The value incremented or decremented.
		/// </returns>
		public object Step(object val, object step, int nbSteps)
		{
			if ((val is double) && (step is double))
			{
				// Both the value and the step must be boxed doubles; a step of 0.25 with three
				// steps adds 0.75 hours.
				return (double)val + ((double)step) * nbSteps;
			}
			throw new Exception("Mauvais Type");
		}
		/// <summary>
		/// Value validation made by the modifier
		/// </summary>
		/// <param name="obj">Value</param>
		/// <param name="modifier">Modifier</param>
		/// <returns>a new validated value</returns>
		public object Validate(object obj, SettingModifier modifier)
		{
			return obj;
		}
		/// <summary>
		/// Converts a time string in the hh:mm:ss format to a number of hours,
		/// limited to the validation range if one is specified.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The number of hours if conversion succeedes, otherwise the result of the base conversion.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Common info
				string v = (string)value;
				string[] valArray;
				List<int> valIntTime = new List<int>();
				char[] valCharMem;
				string valCountTemp = "";
				ValidationAttribute validationAttr;
				double number;
				try
				{
					// Spaces are removed before splitting, and the RemoveEmptyEntries option drops
					// empty fields, so "1::30" is read as two fields.
					v = v.Replace(" ", "");
					valArray = v.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < 3; i++)
					{
						if (i < valArray.Length)
						{
							valCharMem = valArray[i].ToCharArray();
							valCountTemp = "";
							for (int j = 0; j < valCharMem.Length; j++)
							{
								// Only ASCII digits are kept, so a minus sign or decimal point is
								// dropped; a field with no digits makes Convert.ToInt32 throw,
								// which falls back to the base conversion.
								if (valCharMem[j] == '0' ||
									valCharMem[j] == '1' ||
									valCharMem[j] == '2' ||
									valCharMem[j] == '3' ||
									valCharMem[j] == '4' ||
									valCharMem[j] == '5' ||
									valCharMem[j] == '6' ||
									valCharMem[j] == '7' ||
									valCharMem[j] == '8' ||
									valCharMem[j] == '9')
								{
									valCountTemp += valCharMem[j].ToString();
								}
							}
							valIntTime.Add(Convert.ToInt32(valCountTemp));
						}
						else
						{
							// Missing fields are inserted as zeros at the front, so the fields
							// present are right-aligned: "30" is read as 0:00:30 and "5:30" as
							// 0:05:30.
							valIntTime.Insert(0, 0);
						}
					}
					// Seconds above 59 carry into minutes, and minutes then carry into hours; for
					// example, 0:90:75 becomes 1:31:15.
					if (valIntTime[2] > 59)
					{
						int nbMin = (int)valIntTime[2];
						valIntTime[2] = valIntTime[2] % 60;
						valIntTime[1] = valIntTime[1] + (nbMin / 60);
					}
					if (valIntTime[1] > 59)
					{
						int nbHour = (int)valIntTime[1];
						valIntTime[1] = valIntTime[1] % 60;
						valIntTime[0] = valIntTime[0] + (nbHour / 60);
					}

					// The result is a number of hours; for example, 1:30:36 gives 1 + 30/60 +
					// 36/3600, which is 1.51.
					number = valIntTime[0] + (((double)valIntTime[1]) / 60) + (((double)valIntTime[2]) / 3600);

					//validation against the range limits
					validationAttr = (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)];
					if (validationAttr != null)
					{
						if (number < (double)validationAttr.Bottom)
						{
							number = (double)validationAttr.Bottom;
						}
						if (number > (double)validationAttr.Up)
						{
							number = (double)validationAttr.Up;
						}
					}
				}
				catch
				{
					return base.ConvertFrom(context, culture, value);
				}
				return number;
			}
			return base.ConvertFrom(context, culture, value);
		}
		/// <summary>
		/// Converts a double hour value to a time format hh:mm:ss.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The value converted to a string in the hh:mm:ss format.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			ValidationAttribute validationAttr = (context != null && context.PropertyDescriptor != null) ? ((ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)]) : null;
			if (value is double)
			{
				// The value is rounded to whole seconds first, so 1.51 hours becomes 5436 seconds
				// and displays as 01:30:36.
				double round = Math.Round((double)value * (double)3600);
				int hour = 0;
				int min = 0;
				int sec = 0;
				sec = (int)(round % 60);
				min = (int)((round - sec) / 60 % 60);
				hour = (int)((((round - sec) / 60) - min) / 60);
				// The hour field uses at least two digits and is never wrapped at 24, so 30 hours
				// displays as 30:00:00.
				return hour.ToString("#00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}//class
}//namespace
