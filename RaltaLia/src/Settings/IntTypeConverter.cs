/*
 * Converts int settings for a property grid and adds mouse-wheel stepping through StepHelper. When
 * the property carries a ValidationAttribute, it also parses text leniently, clamps the result to
 * the attribute's Bottom and Up bounds, and displays the number through its Format.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Convertisseur pour les entiers.
    /// </summary>
    internal class IntTypeConverter : Int32Converter, IStepConverter
    {
        public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
        {
            StepHelper.MouseWheel(delta, ctrl, modifier, Step);
        }

        /// <summary>
        /// Applique le pas <code>step</code> passé en argument à l'entier passé
        /// en argument.
        /// </summary>
        /// <param name="val">Entier à incrémenter</param>
        /// <param name="step">Le pas sous forme d'entier</param>
        /// <param name="nbSteps">Le nombre de fois que l'on veut calculer la 
        /// fonction Step</param>
        /// <returns>La valeur incrémentée sous forme d'entier
        /// </returns>
        public object Step(object val, object step, int nbSteps)
        {
            if (val is int && step is int)
            {
                // Both the value and the step must be boxed ints; the product and the sum use int
                // arithmetic.
                return (int)val + ((int)step * nbSteps);
            }
            else
            {
                throw new Exception("Mauvais Type");
            }
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string rep = (string)value;
                if (rep != null)
                {
                    char[] repChar = rep.ToCharArray();
                    rep = "";
                    // Keeps a leading minus sign and the digits, skips every other character, and
                    // stops at the first '.' or ','. So "-12,7 kg" gives "-12" and "1 2 3" gives
                    // "123".
                    for (int i = 0; i < repChar.Length; i++)
                    {

                        if (repChar[i] == '-' && i == 0)
                            rep += repChar[i].ToString();

                        if (repChar[i] == '0' || repChar[i] == '1' || repChar[i] == '2' || repChar[i] == '3' || repChar[i] == '4' || repChar[i] == '5' || repChar[i] == '6' || repChar[i] == '7' || repChar[i] == '8' || repChar[i] == '9')
                            rep += repChar[i].ToString();

                        if (repChar[i] == '.' || repChar[i] == ',')
                            break;
                    }
                }

                // Text with no digits is read as 0.
                if (rep == "" || rep == "-")
                    rep = "0";

                try
                {
                    int ret = int.Parse(rep);

                    ValidationAttribute attr = (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)];
                    // Bottom and Up must hold boxed ints for these casts. Without the attribute
                    // the try block ends, and the unfiltered text goes to the base converter
                    // below.
                    if (attr != null)
                    {
                        if (ret < (int)attr.Bottom)
                        {
                            ret = (int)attr.Bottom;
                        }

                        if (ret > (int)attr.Up)
                        {
                            ret = (int)attr.Up;
                        }

                        rep = ret.ToString();

                        // The clamped number goes back through the base converter as text; for
                        // example, "150" with Up 100 returns 100.
                        return base.ConvertFrom(context, culture, (object)rep);
                    }
                }
                catch
                {
                    // Any failure above falls back to converting the original text. That includes
                    // int.Parse overflow, a null context, and bounds that aren't ints.
                    return base.ConvertFrom(context, culture, value);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            ValidationAttribute attribut = (context != null && context.PropertyDescriptor != null) ? (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)] : null;
            // With a non-empty Format the int is formatted with it whatever the destination type,
            // and leading spaces are trimmed; a Format of "000" turns 7 into "007".
            if (value is int && attribut != null && attribut.Format != null && attribut.Format != "")
            {
                return ((int)value).ToString(attribut.Format).TrimStart(' ');
            }
            else
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
