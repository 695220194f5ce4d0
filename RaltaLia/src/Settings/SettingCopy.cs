/*
 * Holds one setting's description and value. That covers display texts and their localization
 * keys, converter and editor types, validation bounds and format, step sizes, allowed enum values,
 * reload and serialization flags, and the default and current values. SettingCopy only stores what
 * it is given and checks nothing; every member except PropertyName can be read and written.
 * SettingCollectionCopy<T> redirects Value to one element of a SettingCollection<T>.
 */
using System;

namespace RaltaLia.Settings
{
	
	/// <summary>
	/// Classe pour gérer les paramètres.
	/// </summary>
	public class SettingCopy
    {
        /// <summary>
        /// Set by the constructor; it is the only member without a setter.
        /// </summary>
        private readonly string propertyName;
        private string category = "";
		private string displayName = "";
		protected string description = "";

		private bool readOnly = false;
		/// <summary>
		/// Defaults are hidden, writable, not localizable, order 0, empty strings, and null types
		/// and values.
		/// </summary>
		private bool visible = false;
		private bool localizable = false;
		private int order = 0;

		private string stringClass = "";
		private string categoryKey = "";
		private string nameKey = "";
		private string descriptionKey = "";

		private Type typeConverter = null;

		private Type typeEditor = null;
		private Type typeEditorBase = null;

		private Type validationType = null;
		/// <summary>
		/// Bounds, step sizes and values are plain objects, so nothing here checks that they share
		/// the setting's type.
		/// </summary>
		private object bottom = null;
		private object up = null; 
		private string format = "";
		/// <summary>
		/// LoopStep starts true; it is the only flag initialised to true.
		/// </summary>
		private bool loopStep = true;

		private object coarseStep = null;
		private object fineStep = null;
		
		/// <summary>
		/// Starts as an empty array rather than null, though the setter accepts null.
		/// </summary>
		private object[] allowedEnumValues = new object[0];

		private bool reloadable = false;
		private bool reloadableAttr = false;
		private bool serializable = false;
		
		private object defaultValue = null;
		private object val = null;

        public SettingCopy(string name)
        {
            propertyName = name;
        }

        public bool ReadOnly
		{
			get { return readOnly; }

			set { readOnly = value; }
		}

		public bool Visible
		{
			get { return visible; }

			set { visible = value; }
		}

		public bool Localizable
		{
			get { return localizable; }

			set { localizable = value; }
		}

		public string Category
		{
			get { return category; }

			set { category = value; }
		}

		public string DisplayName
		{
			get { return displayName; }

			set { displayName = value; }
		}

		public string Description
		{
			get { return description; }

			set { description = value; }
		}

		public int Order
		{
			get { return order; }

			set { order = value; }
		}


		public string StringsClass
		{
			get { return stringClass; }

			set { stringClass = value; }
		}

		public string CategoryKey
		{
			get { return categoryKey; }

			set { categoryKey = value; }
		}
		
		public string NameKey
		{
			get { return nameKey; }

			set { nameKey = value; }
		}

		public string DescriptionKey
		{
			get { return descriptionKey; }

			set { descriptionKey = value; }
		}

		public Type TypeConverter
		{
			get { return typeConverter; }

			set { typeConverter = value; }
		}

		public Type TypeEditor
		{
			get { return typeEditor; }

			set { typeEditor = value; }
		}

		public Type TypeEditorBase
		{
			get { return typeEditorBase; }

			set { typeEditorBase = value; }
		}

		public Type ValidationType
		{
			get { return validationType; }

			set { validationType = value; }
		}

		public object Bottom 
		{
			get { return bottom; }

			set { bottom = value; }
		}
		
		public object Up 
		{
			get { return up; }

			set { up = value; }
		}

		public string Format
		{
			get { return format; }

			set { format = value; }
		}

		public bool LoopStep
		{
			get { return loopStep; }

			set { loopStep = value; }
		}

		public object CoarseStep
		{
			get { return coarseStep; }

			set { coarseStep = value; }
		}

		public object FineStep
		{
			get { return fineStep; }

			set { fineStep = value; }
		}

		public object[] AllowedEnumValues
		{
			get { return allowedEnumValues; }

			set { allowedEnumValues = value; }
		}

		public bool Reloadable
		{
			get { return reloadable; }

			set { reloadable = value; }
		}

		public bool ReloadableAttr
		{
			get { return reloadableAttr; }

			set { reloadableAttr = value; }
		}

		public bool Serializable
		{
			get { return serializable; }

			set { serializable = value; }
		}
		
		public object DefaultValue
		{
			get { return defaultValue; }

			set { defaultValue = value; }
		}
		
		public object Value
		{
			get { return val; }

			set { val = value; }
		}

        public string PropertyName
        {
            get { return propertyName; }
        }
	}

    /// <summary>
    /// Restricted to ExpandableSetting types; its Value points at the slot of a
    /// SettingCollection&lt;T&gt; chosen by index.
    /// </summary>
    internal class SettingCollectionCopy<T> : SettingCopy where T : ExpandableSetting
    {
        public SettingCollectionCopy(string name) : base(name)
        {
        }

        private SettingCollection<T> collection = null;
        /// <summary>
        /// Zero-based position that Value reads and writes.
        /// </summary>
        private int index = 0;
       
        /// <summary>
        /// Declared with new, so it hides SettingCopy.Value instead of overriding it. Code that
        /// holds this object as a SettingCopy reads and writes the base field instead.
        /// </summary>
        public new object Value
        {
            get
            {
                if (this.collection != null)
                {
                    return this.collection[this.index];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                if (this.collection != null)
                {
                    // The setter changes nothing when there is no collection, when index is past
                    // the end, or when the value isn't a T, and it reports none of these cases.
                    if (this.collection.Count > this.index)
                    {
                        if (value is T)
                        {
                            this.collection[this.index] = (T)value;
                        }
                    }
                }
            }
        }

    }
	
}
