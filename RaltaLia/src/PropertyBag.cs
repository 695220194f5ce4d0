/*
 * The bag describes itself to the component model: every call to GetProperties builds a new
 * PropertySpecDescriptor for each spec in the list, with attributes taken from that spec. A
 * descriptor holds no value. A read raises GetValue on the bag and returns whatever the handler
 * put into the event's Value. A write raises SetValue with the new value. Because the descriptors
 * are rebuilt on each call, changes to Properties show on the next call. Everything not about
 * properties falls back to the default type description of the bag.
 */
namespace RaltaLia
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// An object for a PropertyGrid whose properties are the PropertySpec entries of Properties.
	/// The grid reads a value through the GetValue event and writes one through SetValue.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		#region PropertySpecDescriptor

		/// <summary>
		/// Shows one PropertySpec to the grid; the component passed in is not used.
		/// </summary>
		private class PropertySpecDescriptor : PropertyDescriptor
		{
			/// <summary>
			/// The bag whose events serve every read and write; the descriptor only forwards to it.
			/// </summary>
			private PropertyBag bag;
			private PropertySpec spec;

			public PropertySpecDescriptor(PropertySpec aSpec, PropertyBag aBag, Attribute[] attributes)
				: base(aSpec.Name, attributes)
			{
				bag = aBag;
				spec = aSpec;
			}

			public override Type ComponentType
			{
				get
				{
					// The bag's runtime type, so a subclass of PropertyBag reports its own type.
					return bag.GetType();
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return spec.ReadOnly;
				}
			}

			public override Type PropertyType
			{
				get
				{
					return spec.Type;
				}
			}

			/// <summary>
			/// Reset is never offered, which is why ResetValue below does nothing.
			/// </summary>
			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(spec, null);
				bag.OnGetValue(e);
				// With no GetValue handler, or one that leaves Value alone, this returns null.
				return e.Value;
			}

			public override void ResetValue(object component)
			{
			}

			public override void SetValue(object component, object value)
			{
				// The handler gets the value as the grid passes it; nothing here checks it against
				// spec.Type.
				PropertySpecEventArgs e = new PropertySpecEventArgs(spec, value);
				bag.OnSetValue(e);
			}

			/// <summary>
			/// No value counts as changed from a default.
			/// </summary>
			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Handed out by reference through Properties, so callers add and remove specs on this list
		/// directly.
		/// </summary>
		protected List<PropertySpec> properties = new List<PropertySpec>();

		/// <summary>
		/// Internal, so only code in this assembly can handle reads and writes.
		/// </summary>
		internal event PropertySpecEventHandler GetValue;

		internal event PropertySpecEventHandler SetValue;

		public PropertyBag()
		{
		}

		public List<PropertySpec> Properties
		{
			get
			{
				return properties;
			}
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			if (GetValue != null)
				GetValue(this, e);
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null)
				SetValue(this, e);
		}

		#region ICustomTypeDescriptor Members

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			// No property is marked as the default one.
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// Goes through the filtered form with an empty filter, so both forms give the same
			// rows.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			// The attributes filter is not applied: each spec yields one descriptor whatever is
			// asked.
			List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
			foreach (PropertySpec spec in properties)
			{
				List<Attribute> attrs = new List<Attribute>();
				// Each optional field adds its attribute only when set; a spec with a null
				// Category goes to the grid's default group.
				if (spec.Category != null)
					attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
					attrs.Add(new DescriptionAttribute(spec.Description));
				if (spec.ConverterTypeName != null)
					attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));
				if (spec.EditorTypeName != null)
					attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(UITypeEditor)));
				// Added even when false, matching IsReadOnly on the descriptor.
				attrs.Add(new ReadOnlyAttribute(spec.ReadOnly));
				// Mono's PropertyGrid looks a category up among the rows by their shown name, so a
				// row named like a category would take in that category's rows: its shown name
				// gets a trailing space.
				if (properties.Exists(delegate(PropertySpec other) { return other.Category == spec.Name; }))
					attrs.Add(new DisplayNameAttribute(spec.Name + " "));
				descriptors.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
			}
			return new PropertyDescriptorCollection(descriptors.ToArray());
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		#endregion
	}
}
