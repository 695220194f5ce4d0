namespace RaltaLia
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	/// <summary>
	/// Base of the float converters of the property grid (IncFloatTypeConverter and the like),
	/// which add the mouse-wheel steps. Typed text is read with either '.' or ',' as the decimal
	/// separator, whatever the culture, so "2.5" and "2,5" both give 2.5.
	/// </summary>
	class LVFloatTypeConverter : SingleConverter
	{
		public LVFloatTypeConverter()
		{
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				CultureInfo ci = culture == null ? CultureInfo.CurrentCulture : culture;
				string sep = ci.NumberFormat.NumberDecimalSeparator;
				string text = ((string)value).Trim().Replace(",", sep).Replace(".", sep);
				return float.Parse(text, NumberStyles.Float, ci);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
