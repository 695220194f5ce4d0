namespace RaltaLia
{
	using System;
	using System.Reflection;
	using RaltaLia.Localization;

	/// <summary>
	/// One value of an LVCommonSettings, found there by its id. The three keys give the translated
	/// name, grid category and description; the setting categories say which panels show it.
	/// Assigning Value checks it with the validaters, then raises SettingChanged when it differs.
	/// </summary>
	public class LVSetting
	{
		protected object currentValue;
		protected object defaultValue;
		protected int id;
		protected string nameKey;
		protected string categoryKey;
		protected string descriptionKey;
		protected Type type;
		protected LVSettingCategory[] settingCategories;
		protected string editorTypeName;
		protected string converterTypeName;
		private IValidater typeValidater;
		private LVDomainValidater domainValidater;
		private Assembly resAssembly;

		public event EventHandler SettingChanged;

		#region Constructors

		/// <summary>
		/// A setting with no translation keys, category or validater, kept only by the program.
		/// </summary>
		public LVSetting(object aValue, int aId, Type aType)
			: this(aValue, aId, null, null, null, aType, new LVSettingCategory[0], null, null, null, null)
		{
		}

		public LVSetting(object aValue, int aId, Type aType, LVSettingCategory aCategory)
			: this(aValue, aId, null, null, null, aType, ToArray(aCategory), null, null, null, null)
		{
		}

		public LVSetting(object aValue, int aId, string aNameKey, string aCategoryKey, string aDescriptionKey,
			Type aType, LVSettingCategory aCategory, string aEditorTypeName, LVTypeValidater aTypeValidater)
			: this(aValue, aId, aNameKey, aCategoryKey, aDescriptionKey, aType, ToArray(aCategory), aEditorTypeName, aTypeValidater, null, null)
		{
		}

		/// <summary>
		/// aConverterTypeName is an assembly-qualified type name, such as
		/// "RaltaLia.Inc1FloatTypeConverter, RaltaLia", used by the property grid.
		/// </summary>
		public LVSetting(object aValue, int aId, string aNameKey, string aCategoryKey, string aDescriptionKey,
			Type aType, LVSettingCategory aCategory, string aEditorTypeName, LVTypeValidater aTypeValidater,
			LVDomainValidater aDomainValidater, string aConverterTypeName)
			: this(aValue, aId, aNameKey, aCategoryKey, aDescriptionKey, aType, ToArray(aCategory), aEditorTypeName, aTypeValidater, aDomainValidater, aConverterTypeName)
		{
		}

		protected LVSetting(object aValue, int aId, string aNameKey, string aCategoryKey, string aDescriptionKey,
			Type aType, LVSettingCategory[] aCategories, string aEditorTypeName, LVTypeValidater aTypeValidater,
			LVDomainValidater aDomainValidater, string aConverterTypeName)
		{
			currentValue = aValue;
			defaultValue = aValue;
			id = aId;
			nameKey = aNameKey;
			categoryKey = aCategoryKey;
			descriptionKey = aDescriptionKey;
			type = aType;
			settingCategories = aCategories == null ? new LVSettingCategory[0] : aCategories;
			editorTypeName = aEditorTypeName;
			typeValidater = aTypeValidater;
			domainValidater = aDomainValidater;
			converterTypeName = aConverterTypeName;
		}

		protected static LVSettingCategory[] ToArray(LVSettingCategory aCategory)
		{
			return aCategory == null ? new LVSettingCategory[0] : new LVSettingCategory[] { aCategory };
		}

		#endregion

		#region Properties

		public int Id
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// A value refused by a validater throws LVValidaterException and is not stored.
		/// </summary>
		public object Value
		{
			get
			{
				return currentValue;
			}
			set
			{
				if (typeValidater != null && !typeValidater.Validate(value))
					throw new LVValidaterException(string.Format("{0} : {1} ({2})", Name, value, type));
				if (domainValidater != null && !domainValidater.Validate(value))
					throw new LVValidaterException(string.Format("{0} : {1} [{2} ; {3}]", Name, value, domainValidater.Bottom, domainValidater.Up));

				if (!Object.Equals(currentValue, value))
				{
					currentValue = value;
					OnSettingChanged(EventArgs.Empty);
				}
			}
		}

		public object DefaultValue
		{
			get
			{
				return defaultValue;
			}
		}

		public Type Type
		{
			get
			{
				return type;
			}
		}

		/// <summary>
		/// Translated name; the key itself when the table lacks it, "" without a key.
		/// </summary>
		public string Name
		{
			get
			{
				return GetText(nameKey);
			}
		}

		/// <summary>
		/// Translated category under which a property grid lists the setting.
		/// </summary>
		public string Category
		{
			get
			{
				return GetText(categoryKey);
			}
		}

		public string Description
		{
			get
			{
				return GetText(descriptionKey);
			}
		}

		public LVSettingCategory[] SettingCategories
		{
			get
			{
				return settingCategories;
			}
		}

		public string EditorTypeName
		{
			get
			{
				return editorTypeName;
			}
		}

		public string ConverterTypeName
		{
			get
			{
				return converterTypeName;
			}
		}

		/// <summary>
		/// Lower bound of the domain validater, null without one.
		/// </summary>
		public object Bottom
		{
			get
			{
				return domainValidater == null ? null : domainValidater.Bottom;
			}
		}

		/// <summary>
		/// Upper bound of the domain validater, null without one.
		/// </summary>
		public object Up
		{
			get
			{
				return domainValidater == null ? null : domainValidater.Up;
			}
		}

		/// <summary>
		/// The assembly whose translation table holds the keys. LVCommonSettings sets it to the
		/// assembly of the settings class that holds the setting.
		/// </summary>
		internal Assembly ResAssembly
		{
			get
			{
				return resAssembly == null ? typeof(LVSetting).Assembly : resAssembly;
			}
			set
			{
				resAssembly = value;
			}
		}

		#endregion

		/// <summary>
		/// Sets the read-only state of the setting's entry in the bag, found by name and category.
		/// A setting that is not in the bag is left alone.
		/// </summary>
		public static void SetStateSetting(PropertyBag bag, bool readOnly, LVSetting setting)
		{
			string name = setting.Name;
			string category = setting.Category;
			foreach (PropertySpec spec in bag.Properties)
			{
				if (spec.Name == name && spec.Category == category)
				{
					spec.ReadOnly = readOnly;
				}
			}
		}

		protected virtual void OnSettingChanged(EventArgs e)
		{
			if (SettingChanged != null)
				SettingChanged(this, e);
		}

		protected string GetText(string key)
		{
			if (key == null || key == "")
				return "";
			string text = LVLanguage.GetText(key, ResAssembly);
			return (text == null || text == "") ? key : text;
		}
	}
}
