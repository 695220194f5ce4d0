namespace RaltaLia
{
	using System;

	/// <summary>
	/// Describes one property shown by a PropertyBag: its name, type, grid category and
	/// description, the converter and editor the grid uses, and its read-only state. Up and Bottom
	/// are the bounds used by the mouse-wheel converters; null means no bound.
	/// </summary>
	public class PropertySpec
	{
		protected string name;
		protected Type type;
		protected string category;
		protected string description;
		protected string converterTypeName;
		protected string editorTypeName;
		protected bool readOnly;
		protected object up;
		protected object bottom;

		public PropertySpec(string aName, Type aType, string aCategory, string aDescription)
		{
			name = aName;
			type = aType;
			category = aCategory;
			description = aDescription;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public Type Type
		{
			get
			{
				return type;
			}
		}

		public string Category
		{
			get
			{
				return category;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
		}

		/// <summary>
		/// Assembly-qualified name of the TypeConverter, or null for the type's own.
		/// </summary>
		public string ConverterTypeName
		{
			get
			{
				return converterTypeName;
			}
			set
			{
				converterTypeName = value;
			}
		}

		/// <summary>
		/// Assembly-qualified name of the UITypeEditor, or null for the type's own.
		/// </summary>
		public string EditorTypeName
		{
			get
			{
				return editorTypeName;
			}
			set
			{
				editorTypeName = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
			}
		}

		public object Up
		{
			get
			{
				return up;
			}
			set
			{
				up = value;
			}
		}

		public object Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}
	}
}
