using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
namespace RaltaLia.Settings
{
	/// <summary>
	/// Setting proxy class - used to encapsulate a property of object specified by
	/// the settings attribute to allow run-time modifications to the property values and behavior.
	/// </summary>
	public class SettingModifier : PropertyDescriptor, IDisposable 
	{
		/// <summary>
		/// True if object has been disposed
		/// </summary>
		protected bool disposed;
		/// <summary>
		/// If true then the property can't be modified.
		/// </summary>
		private bool readOnly;
		/// <summary>
		/// If true then the property will be visible in PropertyGrids.
		/// </summary>
		private bool visible;
		/// <summary>
		/// If true the property value can be localized for different cultures.
		/// </summary>
		private bool localizable;
		/// <summary>
		/// Order of the elements into their category.
		/// </summary>
		private int order;
		/// <summary>
		/// The Property Grid TypeConverter, it can format and validate 
		/// the property content and user input convertion.
		/// </summary>
		private Type typeConverter;
		/// <summary>
		/// Specifies the type of the visual editor that will be used by 
		/// the PropertyGrid to edit the property
		/// </summary>
		private Type typeEditor;
		/// <summary>
		/// Specifies the base type of the visual editor that will be used by 
		/// the PropertyGrid to edit the property
		/// </summary>
		private Type typeEditorBase;
		/// <summary>
		/// The validation type of the property value.
		/// </summary>
		private Type validationType;
		/// <summary>
		/// Minimal value of the theorical value range.
		/// </summary>
		private object bottom;
		/// <summary>
		/// Maximum value of the theorical value range.
		/// </summary>
		private object up;
		/// <summary>
		/// Coarse increment/decrement value.
		/// </summary>
		private object coarseStep;
		/// <summary>
		/// Fine increment/decrement value.
		/// </summary>
		private object fineStep;
		/// <summary>
		/// If true the property value can be reloaded.
		/// </summary>
		private bool reloadable;
		/// <summary>
		/// If true the property attributes can be reloaded.
		/// </summary>
		private bool reloadableAttr;
		/// <summary>
		/// If true the property value is serialized.
		/// </summary>
		private bool serializable;
		/// <summary>
		/// Default value of the property.
		/// </summary>
		private object defaultValue;
		/// <summary>
		/// The setting object owning the property.
		/// </summary>
		private Setting setting;
		/// <summary>
		/// Name of the property.
		/// </summary>
		private string propertyName;
		/// <summary>
		/// Category name.
		/// </summary>
		private string category = "";
		/// <summary>
		/// Display name.
		/// </summary>
		private string displayName = "";
		/// <summary>
		/// Description.
		/// </summary>
		protected string description = "";
		/// <summary>
		/// Name of the strings class.
		/// </summary>
		private string stringClass = "";
		/// <summary>
		/// Category key in the strings class.
		/// </summary>
		private string categoryKey = "";
		/// <summary>
		/// Name key in the strings class.
		/// </summary>
		private string nameKey = "";
		/// <summary>
		/// Description key in the strings class.
		/// </summary>
		private string descriptionKey = "";
		/// <summary>
		/// Display format.
		/// </summary>
		private string format = "";
		/// <summary>
		/// Specifies if the value loops to the other end of the value range
		/// when it goes past <see cref="Bottom"/> or <see cref="Up"/>.
		/// </summary>
		private bool loopStep = true;
		/// <summary>
		/// Specifies if the display format has to match the internal value,
		/// that means that the minimum, maximum and modification rounding
		/// values will be rounded to some value by the display format.
		/// (e.g.  Format should be "x.xx" to have a round that allow use of 
		/// value increment/decrement as it updates by 0.01)
		/// </summary>
		private bool formatAffectInternal = true;
		/// <summary>
		/// Allowed enum values.
		/// </summary>
		private object[] allowedEnumValues = new object[0];
		/// <summary>
		/// Initializes a modifier for the named property of the setting.
		/// </summary>
		/// <param name="setting">Setting owning the property</param>
		/// <param name="name">Name of the property</param>
		public SettingModifier(Setting setting, string name)
			: base(name, AttributesFromReflection(name, setting))
		{
			// The setting is stored before InitFromAttributes runs, because SetCategory,
			// SetDisplayName and SetDescription call setting.SendRefreshNotification and would
			// fail on a null setting.
			this.setting = setting;
			this.propertyName = name;
			InitFromAttributes();
			// The handler is registered on the setting itself, so SetValue finds it through
			// GetValueChangedHandler(setting) and every write ends in OnValueChanged.
			AddValueChanged(setting, OnValueChanged);
		}
		/// <summary>
		/// Copies the setting modifier.
		/// </summary>
		/// <returns>Copy of the setting modifier.</returns>
		public SettingCopy Copy()
		{
			// The copy captures the current property value as well as the metadata, so Paste can
			// restore both together.
			return new SettingCopy(this.propertyName)
			{
				Bottom = this.bottom,
				Category = this.category,
				CategoryKey = this.categoryKey,
				CoarseStep = this.coarseStep,
				DefaultValue = this.defaultValue,
				Description = this.description,
				DescriptionKey = this.descriptionKey,
				DisplayName = this.displayName,
				FineStep = this.fineStep,
				Format = this.format,
				Localizable = this.localizable,
				LoopStep = this.loopStep,
				NameKey = this.nameKey,
				Order = this.order,
				ReadOnly = this.readOnly,
				Reloadable = this.reloadable,
				ReloadableAttr = this.reloadableAttr,
				StringsClass = this.stringClass,
				TypeConverter = this.typeConverter,
				Up = this.up,
				ValidationType = this.validationType,
				Visible = this.visible,
				Serializable = this.serializable,
				Value = GetValue(setting),
				AllowedEnumValues = this.allowedEnumValues,
				TypeEditor = this.typeEditor,
				TypeEditorBase = this.typeEditorBase,
			};
		}
		/// <summary>
		/// Pastes the specified copy from.
		/// </summary>
		/// <param name="copyFrom">The copy from.</param>
		public void Paste(SettingCopy copyFrom)
		{
			this.bottom = copyFrom.Bottom;
			this.category = copyFrom.Category;
			this.categoryKey = copyFrom.CategoryKey;
			this.coarseStep = copyFrom.CoarseStep;
			this.defaultValue = copyFrom.DefaultValue;
			this.description = copyFrom.Description;
			this.descriptionKey = copyFrom.DescriptionKey;
			this.displayName = copyFrom.DisplayName;
			this.fineStep = copyFrom.FineStep;
			this.format = copyFrom.Format;
			this.localizable = copyFrom.Localizable;
			this.loopStep = copyFrom.LoopStep;
			this.nameKey = copyFrom.NameKey;
			this.order = copyFrom.Order;
			this.readOnly = copyFrom.ReadOnly;
			this.reloadable = copyFrom.Reloadable;
			this.reloadableAttr = copyFrom.ReloadableAttr;
			this.stringClass = copyFrom.StringsClass;
			this.typeConverter = copyFrom.TypeConverter;
			this.up = copyFrom.Up;
			this.validationType = copyFrom.ValidationType;
			this.visible = copyFrom.Visible;
			this.serializable = copyFrom.Serializable;
			// SetValue raises the value-changed handler, so the change notification and write
			// request run here, before AllowedEnumValues and the editor types are restored.
			SetValue(setting, copyFrom.Value);
			// The array reference is shared with the copy, not cloned, so changing its elements
			// affects both.
			this.allowedEnumValues = copyFrom.AllowedEnumValues;
			typeEditor = copyFrom.TypeEditor;
			typeEditorBase = copyFrom.TypeEditorBase;
		}
		/// <summary>
		/// Extracts attributes
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="setting">Setting</param>
		/// <returns>Attributes</returns>
		protected static Attribute[] AttributesFromReflection(string name, Setting setting)
		{
			// GetProperty returns null when no property of that name exists, and the
			// GetCustomAttributes call then throws, so the name must match a property declared on
			// the setting's type.
			object[] values = setting.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetCustomAttributes(false);
			List<Attribute> attributes = new List<Attribute>();
			foreach (object atts in values)
			{
				// GetCustomAttributes(false) returns objects, so only actual Attribute instances
				// are passed to the base descriptor.
				if (atts is Attribute)
				{
					attributes.Add(atts as Attribute);
				}
			}
			return attributes.ToArray();
		}
		/// <summary>
		/// Reads the same attributes as AttributesFromReflection, this time into the individual
		/// fields that the getters expose.
		/// </summary>
		protected void InitFromAttributes()
		{
			object[] atts = setting.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetCustomAttributes(false);
			AssignAttributeToVar(atts);
		}
		/// <summary>
		/// Assign an array of object to specific member variable
		/// </summary>
		/// <param name="attributes"></param>
		private void AssignAttributeToVar(object[] attributes)
		{
			foreach (object cat in attributes)
			{
				// Matching uses the exact type, so a subclass of any of these attributes is
				// ignored rather than applied.
				if (cat.GetType() == typeof(BrowsableAttribute))
				{
					this.visible = ((BrowsableAttribute)cat).Browsable;
				}
				else if (cat.GetType() == typeof(LocalizableAttribute))
				{
					this.localizable = ((LocalizableAttribute)cat).IsLocalizable;
				}
				else if (cat.GetType() == typeof(ReadOnlyAttribute))
				{
					this.readOnly = ((ReadOnlyAttribute)cat).IsReadOnly;
				}
				else if (cat.GetType() == typeof(CategoryAttribute))
				{
					// The Set methods raise a refresh notification only when the text actually
					// changes; an identical value causes no notification.
					SetCategory(((CategoryAttribute)cat).Category);
				}
				else if (cat.GetType() == typeof(DisplayNameAttribute))
				{
					SetDisplayName(((DisplayNameAttribute)cat).DisplayName);
				}
				else if (cat.GetType() == typeof(DescriptionAttribute))
				{
					SetDescription(((DescriptionAttribute)cat).Description);
				}
				else if (cat.GetType() == typeof(TranslationAttribute))
				{
					this.stringClass = ((TranslationAttribute)cat).StringsClass;
					this.order = ((TranslationAttribute)cat).Order;
					this.categoryKey = ((TranslationAttribute)cat).CategoryKey;
					this.nameKey = ((TranslationAttribute)cat).NameKey;
					this.descriptionKey = ((TranslationAttribute)cat).DescriptionKey;
				}
				else if (cat.GetType() == typeof(ValidationAttribute))
				{
					this.validationType = ((ValidationAttribute)cat).Type;
					this.bottom = ((ValidationAttribute)cat).Bottom;
					this.up = ((ValidationAttribute)cat).Up;
					this.format = ((ValidationAttribute)cat).Format;
					// LoopStep and FormatAffectInternal go through their property setters and can
					// raise a refresh notification during construction.
					this.LoopStep = ((ValidationAttribute)cat).LoopStep;
					this.FormatAffectInternal = ((ValidationAttribute)cat).FormatAffectInternal;
				}
				else if (cat.GetType() == typeof(TypeConverterAttribute))
				{
					// Type.GetType returns null for a name it cannot resolve in the calling
					// assembly or mscorlib, and Converter then returns null as well.
					this.typeConverter = Type.GetType(((TypeConverterAttribute)cat).ConverterTypeName);
				}
				else if (cat.GetType() == typeof(StepAttribute))
				{
					// Assigning through the properties can raise a refresh notification during
					// construction.
					this.CoarseStep = ((StepAttribute)cat).CoarseStep;
					this.FineStep = ((StepAttribute)cat).FineStep;
				}
				else if (cat.GetType() == typeof(SerializableAttribute))
				{
					// The mere presence of the attribute turns serialization on; nothing here
					// turns it off again.
					this.serializable = true;
				}
				else if (cat.GetType() == typeof(System.ComponentModel.DefaultValueAttribute))
				{
					this.defaultValue = ((System.ComponentModel.DefaultValueAttribute)cat).Value;
				}
				else if (cat.GetType() == typeof(AllowedEnumValuesAttribute))
				{
					this.allowedEnumValues = ((AllowedEnumValuesAttribute)cat).AllowedValues;
				}
				else if (cat.GetType() == typeof(System.ComponentModel.EditorAttribute))
				{
					// Both editor types must resolve, because GetAttributes only emits an
					// EditorAttribute when neither is null.
					typeEditor = Type.GetType(((System.ComponentModel.EditorAttribute)cat).EditorTypeName);
					typeEditorBase = Type.GetType(((System.ComponentModel.EditorAttribute)cat).EditorBaseTypeName);
				}
				else if (cat.GetType()==typeof(ReloadableAttribute))
				{
					reloadable = ((ReloadableAttribute)cat).Reloadable;
					reloadableAttr = ((ReloadableAttribute)cat).ReloadableAttr;
				}
			}
		}
		#region PropertyDescriptor implementation
		/// <summary>
		/// Attributes are rebuilt from the fields on every read, so changes made at run time appear
		/// without touching the base attribute array.
		/// </summary>
		protected override Attribute[] AttributeArray
		{
			get { return GetAttributes(); }
			// Assignments are parsed back into the fields instead of being stored, which keeps the
			// fields as the single source.
			set { AssignAttributeToVar(value); }
		}
		/// <summary>
		/// Get and prepare all the attributes in a list
		/// </summary>
		/// <returns>the resultant array</returns>
		private Attribute[] GetAttributes()
		{
			List<Attribute> value = new List<Attribute>();
			// Empty strings are left out, so the grid falls back to its own defaults rather than
			// showing blank headings or text.
			if (Category != "")
				value.Add(new CategoryAttribute(category));
			if (DisplayName != "")
				value.Add(new DisplayNameAttribute(displayName));
			if (Description != "")
				value.Add(new DescriptionAttribute(description));
			value.Add(new BrowsableAttribute(visible));
			value.Add(new ReadOnlyAttribute(readOnly));
			value.Add(new LocalizableAttribute(localizable));
			if (serializable)
			{
				value.Add(new SerializableAttribute());
			}
			// TranslationAttribute and StepAttribute are always emitted, even with empty keys or
			// null steps, so lookups of these types never return null.
			value.Add(new TranslationAttribute(stringClass, order, categoryKey, nameKey, descriptionKey));
			// TimeConverter looks up this attribute by type and clamps only when it is present, so
			// a null validation type also turns off its range limits.
			if (validationType != null)
			{
				value.Add(new ValidationAttribute(validationType, bottom, up, format, loopStep, formatAffectInternal));
			}
			value.Add(new StepAttribute(coarseStep, fineStep));
			if (typeConverter != null)
			{
				value.Add(new TypeConverterAttribute(typeConverter));
			}
			if (defaultValue != null)
			{
				value.Add(new System.ComponentModel.DefaultValueAttribute(defaultValue));
			}
			if (allowedEnumValues != null && allowedEnumValues.Length != 0)
			{
				value.Add(new AllowedEnumValuesAttribute(allowedEnumValues));
			}
			if (typeEditor != null && typeEditorBase != null)
			{
				value.Add(new System.ComponentModel.EditorAttribute(typeEditor, typeEditorBase));
			}
			return value.ToArray();
		}

		/// <summary>
		/// Gets the collection of attributes applied to the proxy.
		/// </summary>
		/// <value>The collection of attributes for this member, or an empty collection if there are no attributes.</value>
		public override AttributeCollection Attributes
		{
			get
			{
				// A fresh collection is built on each access, so callers must not expect the same
				// instance twice.
				return new AttributeCollection(GetAttributes());
			}
		}
		/// <summary>
		/// Disposes off the instance.
		/// </summary>
		/// <param name="disposing">True if user disposing, otherwise deleted by GC.</param>
		private void Dispose(bool disposing)
		{
			// Nothing else is released; the flag only records that Dispose was called.
			if (!disposed)
			{
				this.disposed = true;
			}
		}
		/// <summary>
		/// Disposes the instance.
		/// </summary>
		public void Dispose()
		{
			// Dispose of all resources
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		/// <summary>
		/// Occurs when the property value changes.
		/// </summary>
		/// <remarks>You should send notification <b>only</b> when the property <b>really</b> change, 
		/// else it will only slow everything down and put a heavy trafic load.</remarks>
		public event SettingsHandler SettingsChanged;
		/// <summary>
		/// Override to hook on to the auto save ability, triggers a <see cref="SettingsChanged"/> event
		/// and sends a refresh notification.
		/// </summary>
		/// <param name="sender">The raised object that has sent the event.</param>
		/// <param name="args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		protected override void OnValueChanged(object sender, EventArgs args)
		{
			// The base call fires the handlers registered through AddValueChanged before
			// validation and the settings event run.
			base.OnValueChanged(sender, args);
			GenerateValueChangedEvent();
		}
		/// <summary>
		/// Notfies the setting has changed.
		/// </summary>
		internal void GenerateValueChangedEvent()
		{
			// Verify the value through our modifier
			if (Converter != null && Converter.GetType().GetInterfaces().Contains(typeof(IValidator)))
			{
				// A new converter instance is created on every Converter access, so the validator
				// here is separate from the one the Value setter used.
				object orgValue = this.Value;
				object newValue = ((IValidator)Converter).Validate(orgValue, this);
				// Equals is called on the validator's result, so Validate must not return null.
				if (!newValue.Equals(orgValue))
				{
					// Writing back through Value calls SetValue, which raises the change handler
					// and re-enters this method; the return stops the notification from being sent
					// twice.
					this.Value = newValue;
					return; // return because we will enter here again
				}
			}
			if (SettingsChanged != null)
			{
				SettingsChanged(setting, new SettingEventArgs(this));
			}
			// The setting is told to persist this property before the grid is refreshed.
			setting.ShouldWriteSetting(propertyName);
			setting.SendRefreshNotification();
		}
		/// <summary>
		/// Adds a new attribute into the current attribute collection.
		/// </summary>
		/// <param name="attributes">The original collection.</param>
		/// <param name="newAttribute">The new item to add in the collection.</param>
		/// <returns>The new collection containing new item.</returns>
		protected Attribute[] AddAttribute(Attribute[] attributes, Attribute newAttribute)
		{
			// Returns a new array one longer than the input; the original array is left untouched.
			Attribute[] arr = new Attribute[attributes.Length + 1];
			for (int i = 0; i < attributes.Length; ++i)
				arr[i] = attributes[i];
			arr[attributes.Length] = newAttribute;
			return arr;
		}
		#region public properties
		/// <summary>
		/// Gets or sets a value that specifies if the property can be modified.
		/// </summary>
		/// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				if (readOnly != value)
				{
					readOnly = value;
					setting.SendRefreshNotification();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property is visible in visual containers.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (visible != value)
				{
					visible = value;
					setting.SendRefreshNotification();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property value can be translated. 
		/// </summary>
		/// <value><c>true</c> if localizable; otherwise, <c>false</c>.</value>
		public bool Localizable
		{
			get
			{
				return localizable;
			}
			set
			{
				if (localizable != value)
				{
					localizable = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Sets the category.
		/// </summary>
		/// <param name="category">The category.</param>
		internal void SetCategory(string category)
		{
			if (this.category != category)
			{
				this.category = category;
				setting.SendRefreshNotification();
			}
		}
		/// <summary>
		/// Changes the name of the category.
		/// </summary>
		/// <param name="cat">The new category name.</param>
		/// <param name="key">The category key name from the resources file.</param>
		public void ChangeCategory(string cat, string key)
		{
			this.category = cat;
			this.categoryKey = key;
		}
		/// <summary>
		/// Changes the name of the category with a custom category with he same name.
		/// </summary>
		/// <param name="cat">The new category name.</param>
		/// <param name="key">The category key name from the resources file.</param>
		/// <param name="order">The number of carriage returnes used to put 
		/// the new category over the default category in the property grid list.</param>
		public void ChangeCategory(string cat, string key, int order)
		{
			this.order = order;
			// Each leading carriage return sorts the category earlier in the grid while it still
			// displays the same text; for example, order 2 gives "\r\r" followed by the name.
			string retpad = "";
			for (int i = 0; i < order; i++)
			{
				retpad += "\r";
			}
			// This method writes the field directly, so unlike SetCategory it raises no refresh
			// notification.
			this.category = retpad + cat;
			this.categoryKey = key;
		}
		/// <summary>
		/// Gets the Category name.
		/// </summary>
		/// <value>The category.</value>
		public override string Category
		{
			get
			{
				return category;
			}
		}
		/// <summary>
		/// Sets the name of the display.
		/// </summary>
		/// <param name="displayName">Display name.</param>
		public void SetDisplayName(string displayName)
		{
			if (this.displayName != displayName)
			{
				this.displayName = displayName;
				setting.SendRefreshNotification();
			}
		}
		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The name of the display.</value>
		public override string DisplayName
		{
			get
			{
				return displayName;
			}
		}
		/// <summary>
		/// Sets the description.
		/// </summary>
		/// <param name="description">The description.</param>
		public void SetDescription(string description)
		{
			if (this.description != description)
			{
				this.description = description;
				setting.SendRefreshNotification();
			}
		}
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public override string Description
		{
			get
			{
				return description;
			}
		}
		/// <summary>
		/// Gets or sets the strings class.
		/// </summary>
		/// <value>The name of the desired strings class.</value>
		public string StringsClass
		{
			get
			{
				return stringClass;
			}
			set
			{
				if (stringClass != value)
				{
					stringClass = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the category key.
		/// </summary>
		/// <value>The category key.</value>
		public string CategoryKey
		{
			get
			{
				return categoryKey;
			}
			set
			{
				if (categoryKey != value)
				{
					categoryKey = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the name key.
		/// </summary>
		/// <value>The name key.</value>
		public string NameKey
		{
			get
			{
				return nameKey;
			}
			set
			{
				if (nameKey != value)
				{
					nameKey = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the description key.
		/// </summary>
		/// <value>The description key.</value>
		public string DescriptionKey
		{
			get
			{
				return descriptionKey;
			}
			set
			{
				if (descriptionKey != value)
				{
					descriptionKey = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		public int Order
		{
			get
			{
				return order;
			}
			set
			{
				if (order != value)
				{
					order = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the type converter.
		/// </summary>
		/// <value>The type converter.</value>
		public Type TypeConverter
		{
			get
			{
				return typeConverter;
			}
			set
			{
				if (typeConverter != value)
				{
					typeConverter = value;
					setting.SendRefreshNotification();
				}
			}
		}

		/// <summary>
		/// Gets or sets the type editor.
		/// </summary>
		/// <value>The type of the editor.</value>
		public Type TypeEditor
		{
			get
			{
				return typeEditor;
			}
			set
			{
				if (typeEditor != value)
				{
					typeEditor = value;
					setting.SendRefreshNotification();
				}
			}
		}

		/// <summary>
		/// Gets or sets the type editor base.
		/// </summary>
		/// <value>The type editor base.</value>
		public Type TypeEditorBase
		{
			get
			{
				return typeEditorBase;
			}
			set
			{
				if (typeEditorBase != value)
				{
					typeEditorBase = value;
					setting.SendRefreshNotification();
				}
			}
		}

		/// <summary>
		/// Gets the new converter.
		/// </summary>
		/// <value>The converter.</value>
		public System.ComponentModel.TypeConverter Converter
		{
			get
			{ // return null is not converter exist
				// A null is returned when no converter type is set or it has no public
				// parameterless constructor.
				if (typeConverter == null)
					return null;
				Object converter = null;
				System.Reflection.ConstructorInfo constructor = typeConverter.GetConstructor(new Type[0]);
				if (constructor != null)
				{
					converter = constructor.Invoke(new Object[0]);
				}
				// The cast throws when the configured type is not a TypeConverter.
				return (System.ComponentModel.TypeConverter)converter;
			}
		}
		/// <summary>
		/// Gets or sets the type of the validation.
		/// </summary>
		/// <value>The type of the validation.</value>
		public Type ValidationType
		{
			get
			{
				return validationType;
			}
			set
			{
				if (validationType != value)
				{
					validationType = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the "minimum" acceptable value.
		/// </summary>
		/// <value>The bottom.</value>
		public object Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				// These are reference comparisons on boxed objects, so two equal numbers boxed
				// separately still count as a change and send a refresh.
				if (bottom != value)
				{
					bottom = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the "maximum" acceptable value.
		/// </summary>
		/// <value>The maximum value.</value>
		public object Up 
		{
			get
			{
				return up;
			}
			set
			{
				if (up != value)
				{
					up = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the display format.
		/// </summary>
		/// <value>The display format.</value>
		public string Format 
		{
			get
			{
				return format;
			}
			set
			{
				if (format != value)
				{
					format = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the value loops to the other
		/// end of the range when it goes past <see cref="Up"/> or <see cref="Bottom"/>.
		/// </summary>
		/// <value><c>true</c> if [loop step]; otherwise, <c>false</c>.</value>
		public bool LoopStep 
		{
			get
			{
				return loopStep;
			}
			set
			{
				if (loopStep != value)
				{
					loopStep = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value indicating 
		/// if the display format has to match the internal value,
		/// that means that the minimum, maximum and modification rounding
		/// values will be rounded to some value by the display format.
		/// (e.g.  Format should be "x.xx" to have a round that allow use of 
		/// value increment/decrement as it updates by 0.01)
		/// </summary>
		/// <value><c>true</c> if [format affect internal]; otherwise, <c>false</c>.</value>
		public bool FormatAffectInternal 
		{
			get
			{
				return formatAffectInternal;
			}
			set
			{
				if (formatAffectInternal != value)
				{
					formatAffectInternal = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the coarse step.
		/// </summary>
		/// <value>The coarse step.</value>
		public object CoarseStep 
		{
			get
			{
				return coarseStep;
			}
			set
			{
				if (coarseStep != value)
				{
					coarseStep = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the fine step.
		/// </summary>
		/// <value>The fine step.</value>
		public object FineStep 
		{
			get
			{
				return fineStep;
			}
			set
			{
				if (fineStep != value)
				{
					fineStep = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Get or sets the allowed enumeration values.
		/// </summary>
		/// <value>The allowed enum values.</value>
		public object[] AllowedEnumValues
		{
			get
			{
				return allowedEnumValues;
			}
			set
			{
				// As written, isChanged ends false whenever the setter runs, so the value is
				// always replaced and a refresh is always sent; a null value throws on its Length.
				bool isChanged = true;
				if (allowedEnumValues.Length != value.Length)
					isChanged = false;
				else
					for (int i = 0; i < value.Length && i < allowedEnumValues.Length; i++)
						isChanged = false;
				if (!isChanged)
				{
					allowedEnumValues = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [allow reload].
		/// </summary>
		/// <value><c>true</c> if [allow reload]; otherwise, <c>false</c>.</value>
		public bool Reloadable
		{
			get
			{
				return reloadable;
			}
			set
			{
				if (reloadable != value)
				{
					reloadable = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [allow reload attribute].
		/// </summary>
		/// <value><c>true</c> if [allow reload attribute]; otherwise, <c>false</c>.</value>
		public bool ReloadableAttr
		{
			get
			{
				return reloadableAttr;
			}
			set
			{
				if (reloadableAttr != value)
				{
					reloadableAttr = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [allow serialization].
		/// </summary>
		/// <value><c>true</c> if [allow serialization]; otherwise, <c>false</c>.</value>
		public bool Serializable
		{
			get
			{
				return serializable;
			}
			set
			{
				if (serializable != value)
				{
					serializable = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the default value.
		/// </summary>
		/// <value>The default value.</value>
		public object DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				if (defaultValue != value)
				{
					defaultValue = value;
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get
			{
				return GetValue(setting);
			}
			set
			{
				object _value = value;
				IComparator baseComparator = null;
				IValidator newComparator = null;
				if (Converter != null)
				{
					// The converter may implement IComparator, IValidator, both or neither, and
					// each role is used separately below.
					if (Converter.GetType().GetInterface(typeof(IComparator).FullName) != null)
					{
						baseComparator = (IComparator)Converter;
					}
					if (Converter.GetType().GetInterface(typeof(IValidator).FullName) != null)
					{
						newComparator = (IValidator)Converter;
					}
				}
				if (baseComparator != null)
				{
					// With looping, a value above Up wraps to Bottom and a value below Bottom
					// wraps to Up. Without looping, the value is clamped to that end. For example,
					// with a range of 0..10, the value 11 becomes 0 when looping and 10 when
					// clamped.
					if (LoopStep)
					{
						if (baseComparator.Compare(_value, Up) > 0)
							_value = Bottom;
						if (baseComparator.Compare(_value, Bottom) < 0)
							_value = Up;
					}
					else
					{
						if (baseComparator.Compare(_value, Up) > 0)
							_value = Up;
						if (baseComparator.Compare(_value, Bottom) < 0)
							_value = Bottom;
					}
					// Validation runs after the range is applied, so it can still move the value
					// out of the range.
					if (newComparator != null)
					{
						_value = newComparator.Validate(_value, this);
					}
					// The value is written only when it actually differs, which prevents a
					// needless notification and re-entry through GenerateValueChangedEvent.
					if (baseComparator.Compare(_value, Value) != 0)
					{
						SetValue(setting, _value);
						setting.SendRefreshNotification();
					}
				}
				else if (_value != null && _value.GetType().GetInterface(typeof(System.IComparable).FullName) != null
					&& Up != null && Bottom != null)
				{
					if (LoopStep)
					{
						if (CompareComparable((IComparable)_value, (IComparable)Up) > 0)
							_value = Bottom;
						if (CompareComparable((IComparable)_value, (IComparable)Bottom) < 0)
							_value = Up;
					}
					else
					{

						if (CompareComparable((IComparable)_value, (IComparable)Up) > 0)
							_value = Up;
						if (CompareComparable((IComparable)_value, (IComparable)Bottom) < 0)
							_value = Bottom;
					}
					if (newComparator != null)
					{
						_value = newComparator.Validate(_value, this);
					}
					if (CompareComparable((IComparable)_value, (IComparable)Value) != 0)
					{
						SetValue(setting, _value);
						setting.SendRefreshNotification();
					}
				}
				else
				{
					// With no range information the value is written unconditionally, even when it
					// is unchanged.
					SetValue(setting, _value);
					setting.SendRefreshNotification();
				}
			}
		}
		/// <summary>
		/// Compares two comparable values. Results are the same as those from IComparable.CompareTo().
		/// </summary>
		/// <param name="a">The A value</param>
		/// <param name="b">The B value</param>
		/// <returns>Same result as IComparable.CompareTo()</returns>
		static private int CompareComparable(IComparable a, IComparable b)
		{
			return a.CompareTo(b);
		}

		/// <summary>
		/// Gets the name of the property without the settings class prefix info.
		/// </summary>
		/// <value>The name of the property.</value>
		public string PropertyName
		{
			get
			{
				return propertyName;
			}
		}
		#endregion
		#region overridden inherited properties of PropertyDescriptor
		/// <summary>
		/// Gets the owner object type.
		/// </summary>
		/// <value>The setting object type.</value>
		public override Type ComponentType
		{
			get
			{
				return setting.GetType();
			}
		}
		/// <summary>
		/// <para>Gets a value indicating whether the property is read-only.</para>
		/// </summary>
		/// <value><c>true</c> if [IsReadOnly]; otherwise, <c>false</c>.</value>
		public override bool IsReadOnly
		{
			get
			{
				return readOnly;
			}
		}
		/// <summary>
		/// <para>Gets the type of the property.</para>
		/// </summary>
		/// <value></value>
		/// <returns>A <see cref="T:System.Type">Type</see> that represents the type of the property.</returns>
		public override Type PropertyType
		{
			get
			{
				// The type comes from the current value, so it can change with the value, and a
				// null value reports object.
				object prop = GetProperty(setting, this.propertyName);
				// a null value is reported as 'object'
				if (prop != null)
				{
					return prop.GetType();
				}
				return typeof(object);
			}
		}
		/// <summary>
		/// <para>Returns whether resetting the default value for the specified proxy on the component will change its value.
		/// In that case, if the user select the item in the PropertyGrid and press Shift+DEL
		/// All items where this occur will be selected and then reset to their default value.</para>
		/// </summary>
		/// <param name="component">The component to test for reset capability.</param>
		/// <returns><c>true</c> if [this] [can reset value] otherwise; <c>false</c>.</returns>
		public override bool CanResetValue(object component)
		{
			// not defined - cant't do
			if (defaultValue == null)
				return false;
			// if no differnce - no problem
			if (!defaultValue.Equals(this.Value))
				return true;
			return false;
		}
		/// <summary>
		/// <para>Gets the current value (of the property).</para>
		/// </summary>
		/// <param name="component">The component.</param>
		/// <returns>The value of a property for a given component.</returns>
		public override object GetValue(object component)
		{
			return SettingModifier.GetProperty(setting, this.propertyName);
		}
		/// <summary>
		/// <para>Resets the value for the the component to the default value.</para>
		/// </summary>
		/// <param name="component">The component with the property value that is to be reset to the default value.</param>
		public override void ResetValue(object component)
		{
			// Resetting bypasses the Value setter, so the default is stored without range clamping
			// or validation.
			if (CanResetValue(component))
				SetValue(component, defaultValue);
		}
		/// <summary>
		/// <para>Applies the default value for the  attribute of a setting.</para>
		/// </summary>
		public void ApplyDefaultValue()
		{
			ResetValue(setting);
		}
		/// <summary>
		/// <para>Sets the value.</para>
		/// </summary>
		/// <param name="component">The component with the property value that is to be set.</param>
		/// <param name="value">The new value.</param>
		public override void SetValue(object component, object value)
		{
			// The component argument is ignored; the value is always written to the setting this
			// modifier was built for.
			SetProperty(setting, this.propertyName, value);
			// Raising the handler after the write triggers OnValueChanged, which validates the
			// value and notifies listeners.
			EventHandler valueChangedHandler = GetValueChangedHandler(setting);
			if (valueChangedHandler != null)
				valueChangedHandler(this, new EventArgs());
		}
		/// <summary>
		/// <para>Determines if the property value should be persisted.</para>
		/// </summary>
		/// <param name="component">The <see cref="T:System.Object">Object</see> to test for serialization persistence capability.</param>
		/// <returns>
		/// <c>true</c> if [should serialize value] otherwise; <c>false</c>.
		/// </returns>
		public override bool ShouldSerializeValue(object component)
		{
			return serializable;
		}
		/// <summary>
		/// Gets a value indicating whether this <see cref="T:System.ComponentModel.PropertyDescriptor"/> should be browsable based on the setting of <see cref="T:System.ComponentModel.BrowsableAttribute"/>.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// true if this <see cref="T:System.ComponentModel.PropertyDescriptor"/> should be browsable based on the setting of <see cref="T:System.ComponentModel.BrowsableAttribute"/>; otherwise, false.
		/// </returns>
		public override bool IsBrowsable
		{
			get
			{
				return visible;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the value of this <see cref="T:System.ComponentModel.PropertyDescriptor"/> should be localized, as specified in the <see cref="T:System.ComponentModel.LocalizableAttribute"/>.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// true if the value of this <see cref="T:System.ComponentModel.PropertyDescriptor"/> should be localized; otherwise, false.
		/// </returns>
		public override bool IsLocalizable
		{
			get
			{
				return localizable;
			}
		}
		#endregion // PropertyDescriptor implementation
		#region Value generic get and set methods
		/// <summary>Gets the value of a property, specified by name, from the object <paramref name="obj"/>.</summary>
		/// <param name="obj">The object to test.</param>
		/// <param name="property">The name of the property to test.</param>
		/// <returns>The object that represents the value of the property.</returns>
		protected static object GetProperty(object obj, string property)
		{
			PropertyInfo observerType = obj.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			// Missing, write-only and indexed properties all read as null.
			if (observerType != null && observerType.CanRead && observerType.GetIndexParameters().Length == 0)
			{
				return observerType.GetValue(obj, null);
			}
			return null;
		}
		/// <summary>Sets the value, <paramref name="val"/>, of a property specified by the name, <paramref name="property"/>, of the object, <paramref name="obj"/>.</summary>
		/// <param name="obj">The object to use.</param>
		/// <param name="property">The name of the property to test.</param>
		/// <param name="val">The new value of the property.</param>
		protected static void SetProperty(object obj, string property, object val)
		{
			PropertyInfo observerType = obj.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			// Missing, read-only and indexed properties are silently not written.
			if (observerType != null && observerType.CanWrite && observerType.GetIndexParameters().Length == 0)
			{
				observerType.SetValue(obj, val, null);
			}
		}
		#endregion
	}
}
