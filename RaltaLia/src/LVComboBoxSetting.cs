namespace RaltaLia
{
	using System;

	/// <summary>
	/// A setting whose value is one of a fixed list: the members of an enum, or the strings given.
	/// The index of a value is its position in that list.
	/// </summary>
	public class LVComboBoxSetting : LVSetting
	{
		protected Array items;

		/// <summary>
		/// The choices are the members of aEnumType in declaration order, shown in a property grid
		/// by their translated [Description] keys.
		/// </summary>
		public LVComboBoxSetting(object aValue, int aId, string aNameKey, string aCategoryKey, string aDescriptionKey,
			Type aEnumType, LVSettingCategory aCategory)
			: base(aValue, aId, aNameKey, aCategoryKey, aDescriptionKey, aEnumType, ToArray(aCategory),
				null, null, null, typeof(LVEnumTypeConverter).AssemblyQualifiedName)
		{
			items = Enum.GetValues(aEnumType);
		}

		/// <summary>
		/// The choices are aItems. aListType is the converter that offers them in a property grid
		/// (a TypeConverter whose standard values are the same list).
		/// </summary>
		public LVComboBoxSetting(object aValue, int aId, string aNameKey, string aCategoryKey, string aDescriptionKey,
			Type aListType, string[] aItems, LVSettingCategory[] aCategories, string aEditorTypeName, LVTypeValidater aTypeValidater)
			: base(aValue, aId, aNameKey, aCategoryKey, aDescriptionKey, typeof(string), aCategories,
				aEditorTypeName, aTypeValidater, null, aListType.AssemblyQualifiedName)
		{
			items = aItems;
		}

		/// <summary>
		/// Position of aValue in the list, -1 when it is not there.
		/// </summary>
		public int GetIndexFromValue(object aValue)
		{
			return Array.IndexOf(items, aValue);
		}

		/// <summary>
		/// Assigns the list entry at aIndex, which raises SettingChanged when it differs.
		/// </summary>
		public void SetValueFromIndex(int aIndex)
		{
			Value = items.GetValue(aIndex);
		}
	}
}
