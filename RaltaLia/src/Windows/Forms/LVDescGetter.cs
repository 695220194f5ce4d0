/*
 * Maps an enum value to the text of its Description attribute, then to that key's translation,
 * falling back to the key when no translation is found.
 */
using System.ComponentModel;

using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Reads the [Description("LKEY_n")] key of an enum value and its translated text.
	/// </summary>
	internal static class LVDescGetter
	{
		public static string GetDesc(object value)
		{
			// Combined flags or undefined numbers have no field of that name, so their ToString
			// name is returned instead.
			System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
			if (field == null)
				return value.ToString();
			object[] att = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
			return att.Length > 0 ? ((DescriptionAttribute)att[0]).Description : value.ToString();
		}

		public static string GetTranslateDesc(object value)
		{
			string key = GetDesc(value);
			string text = LVLanguage.GetText(key, value.GetType());
			return string.IsNullOrEmpty(text) ? key : text;
		}
	}
}
