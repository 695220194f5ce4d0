namespace RaltaLia
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using RaltaLia.Windows.Forms;

	/// <summary>
	/// Shows the members of an enum setting by the translation of their [Description] key, and
	/// reads them back from that text.
	/// </summary>
	class LVEnumTypeConverter : EnumConverter
	{
		public LVEnumTypeConverter(Type type) : base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
				return LVDescGetter.GetTranslateDesc(value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (object member in Enum.GetValues(EnumType))
				{
					if (LVDescGetter.GetTranslateDesc(member) == (string)value)
						return member;
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
