/*
 * Shows a SettingCollection in the grid as the number of its visible items in brackets; for
 * example, three items with one hidden give "[2]".
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Globalization;

namespace RaltaLia.Settings
{
	class SettingCollectionConverter:ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		
		{
			if (destType == typeof(string))
			{
				Type t = value.GetType();
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(SettingCollection<>))
				{
					int nb = 0;
					for (int i = 0; i < ((CollectionBase)value).Count; i++)
					{
						// GetModifier takes the position as text, so each item is checked through
						// its descriptor; an item without one is not counted.
						if (((ISetting)value).GetModifier(i.ToString()) != null && ((ISetting)value).GetModifier(i.ToString()).IsBrowsable)
							nb++;
					}
					return "[" + nb.ToString() + "]";
				}
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
