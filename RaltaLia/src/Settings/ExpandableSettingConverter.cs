/*
 * Shows an ExpandableSetting in the grid as its GeneralDisplayValue text while it stays
 * expandable; every other conversion goes to ExpandableObjectConverter.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System;
using System.Windows.Forms;

namespace RaltaLia.Settings
{
	class ExpandableSettingConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ExpandableSetting)
			{
				return ((ExpandableSetting)value).GeneralDisplayValue;
			}
			return base.ConvertTo(context, culture, value, destType);
		}

	}
}
