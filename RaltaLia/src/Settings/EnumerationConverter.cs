/*
 * Lets a property grid edit an enum through localized names. The property shows as a closed
 * drop-down list, which the SettingModifier describing the property may narrow. Values are shown
 * as their translated text, and text that is typed or picked is mapped back by comparing it with
 * each member's translation. All text goes through EnumLocalization, so a member without a
 * translation shows as an empty string.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Collections;

namespace RaltaLia.Settings
{
    internal class EnumerationConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TypeConverter.StandardValuesCollection retValue = null;

            // Without a context the property type is unknown, so null is returned and no list is
            // offered.
            if (context != null)
            {
                Array values;
                Array allValues = Enum.GetValues(context.PropertyDescriptor.PropertyType);

                if (context.PropertyDescriptor is SettingModifier || typeof(SettingModifier).IsAssignableFrom(context.PropertyDescriptor.GetType()))
                {
                    // A null or empty AllowedEnumValues means no restriction. Otherwise the kept
                    // members stay in Enum.GetValues order, not in the order of the allowed list.
                    if (((SettingModifier)context.PropertyDescriptor).AllowedEnumValues == null)
                    {
                        values = allValues;
                    }
                    else if (((SettingModifier)context.PropertyDescriptor).AllowedEnumValues.Length == 0)
                    {
                        values = allValues;
                    }
                    else
                    {
                        ArrayList list = new ArrayList();
                        for (int i = 0; i < allValues.Length; i++)
                        {
                            if (IsValueContainedIn(((SettingModifier)context.PropertyDescriptor).AllowedEnumValues, allValues.GetValue(i)))
                            {
                                list.Add(allValues.GetValue(i));
                            }
                        }
                        values = list.ToArray();
                    }
                }
                else
                {
                    values = allValues;
                }
                retValue = new TypeConverter.StandardValuesCollection(values);
            }

            return retValue;
        }

        /// <summary>
        /// Matches by runtime type and ToString text instead of Equals. A boxed int 1 therefore
        /// never matches a member whose value is 1, while any boxed instance of the same enum
        /// member does.
        /// </summary>
        private bool IsValueContainedIn(object[] array, object value)
        {
            bool ret = false;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].GetType() == value.GetType() && array[i].ToString() == value.ToString())
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// True makes the list exclusive, so the grid offers only the listed values and no free
        /// text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns one label per member in Enum.GetValues order and uses the member name where no
        /// translation exists; for example, an untranslated member named Low gives "Low".
        /// </summary>
        public static string[] ConvertEnumToStringArray(Type type)
        {
            Array values = Enum.GetValues(type);
            string[] l_stringValues = new string[values.Length];

            for (int i = 0; i < values.Length; i++)
            {
                string temp = EnumLocalization.GetTranslatedText(values.GetValue(i));

                if (temp == string.Empty)
                {
                    temp = values.GetValue(i).ToString();
                }
                l_stringValues[i] = temp;
            }
            return l_stringValues;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only a string equal to some member's translated text selects that member. Any other
            // string, including a bare member name, returns the first value from Enum.GetValues.
            if (value.GetType() == typeof(string))
            {
                Array values = Enum.GetValues(context.PropertyDescriptor.PropertyType);

                for (int i = 0; i < values.Length; i++)
                {
                    if (EnumLocalization.GetTranslatedText(values.GetValue(i)) == value.ToString())
                    {
                        return values.GetValue(i);
                    }
                }
                return values.GetValue(0);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Every non-null, non-string value becomes its translated text, whatever the
            // destination type and whether or not a context is given; a string passes through
            // unchanged.
            if (destinationType == typeof(string))
            {
                if (value == null)
                {
                    return "";
                }
                else
                {
                    if (value.GetType() == typeof(string)) return value;

                    if (context != null)
                    {
                        return EnumLocalization.GetTranslatedText(value);
                    }
                    else
                    {
                        return EnumLocalization.GetTranslatedText(value);
                    }
                }
            }

            return EnumLocalization.GetTranslatedText(value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            // Enum sources are reported as convertible, but ConvertFrom handles only strings
            // itself and passes anything else to the base converter.
            if (sourceType.IsEnum) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }
    }
}
