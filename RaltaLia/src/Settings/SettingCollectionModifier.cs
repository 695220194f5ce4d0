/*
 * Property descriptor that presents one item of a SettingCollection as a grid property. It finds
 * its item by Id on each use, so reordering the collection does not detach it, and it names itself
 * "#" plus the current position. Attributes are rebuilt on every read from the item's General*
 * texts and the local flags. Each flag setter that changes a value asks the collection to raise
 * RefreshNotification so the grid can redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace RaltaLia.Settings
{
	class SettingCollectionModifier<T> : PropertyDescriptor, IDisposable where T : ExpandableSetting
	{
		#region Constructeur
		public SettingCollectionModifier(SettingCollection<T> coll, int index, string id)
			: base("#" + index.ToString(), null)
		{
			collection = coll;
			this.id = id;
		}
		#endregion


		#region Variable
		private SettingCollection<T> collection;
		protected bool disposed = false;
		#endregion

		#region Attribut
		private int Index
		{
			get
			{
				// Linear search by Id that returns -1 once the item has left the collection.
				// Example: after the item before it is removed, position 3 becomes 2 and Name
				// becomes "#2".
				for (int i = 0; i < collection.Count; i++)
				{
					if (collection[i].Id == id)
						return i;
				}
				return -1;
			}
		}
		/// <summary>
		/// id en cours
		/// </summary>
		private string id = "";
		/// <summary>
		/// Visible dans le PropertyGrid
		/// </summary>
		private bool visible = true;
		/// <summary>
		/// readOnly dans le PropertyGrid
		/// </summary>
		private bool readOnly = false;
		/// <summary>
		/// Internationalisable
		/// </summary>
		private bool localizable = false;
		/// <summary>
		/// Represente le type de la classe de conversion
		/// </summary>
		private Type typeConverter = null;
		/// <summary>
		/// Represente le type de l'editor UI
		/// </summary>
		private Type typeEditor = null;
		/// <summary>
		/// La classe éditeur est drived de cettre Base Class
		/// </summary>
		private Type typeEditorBase = null;
		private bool serializable = false;

		private Attribute[] GetAttributes()
		{
			List<Attribute> a = new List<Attribute>();
			int index = Index;
			if (index >= 0 && index < collection.Count)
			{
				// An empty General* text adds no attribute, so the grid keeps its default display
				// name, category or description.
				if (collection[index].GeneralDisplayName != "")
				{
					a.Add(new DisplayNameAttribute(collection[index].GeneralDisplayName));
				}
				if (collection[index].GeneralCategory != "")
				{
					a.Add(new CategoryAttribute(collection[index].GeneralCategory));
				}

				if (collection[index].GeneralDescription != "")
				{
					a.Add(new DescriptionAttribute(collection[index].GeneralDescription));
				}
				// An editor attribute needs both the editor type and its base type; with only one
				// of them set, none is added.
				if (typeEditor != null && typeEditorBase != null)
				{
					a.Add(new EditorAttribute(typeEditor, typeEditorBase));
				}
				// Browsable comes from Visible, which GetProperties and the collection converter
				// read through IsBrowsable.
				a.Add(new BrowsableAttribute(visible));
				a.Add(new ReadOnlyAttribute(readOnly));
				a.Add(new LocalizableAttribute(localizable));
				if (serializable)
				{
					a.Add(new SerializableAttribute());
				}
				if (typeConverter != null)
				{
					a.Add(new TypeConverterAttribute(typeof(ExpandableSettingConverter)));
				}
			}
			// An item that can't be found yields an empty array.
			return a.ToArray();
		}
		#endregion

		#region Surcharge
		public override AttributeCollection Attributes
		{
			get
			{
				// A fresh collection is built on each read, so changes to the item's texts show on
				// the grid's next query.
				return new AttributeCollection(GetAttributes());
			}
		}
		#endregion

		#region Méthode PropertyDescriptor

		#region IDisposable Members
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				// Only marks the descriptor as disposed; it holds nothing to release.
				disposed = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override Type ComponentType
		{
			get { return collection.GetType(); }
		}

		public override object GetValue(object component)
		{
			// The value shown is the item itself, looked up by Id at read time.
			return collection[Index];
		}

		public override bool IsReadOnly
		{
			get { return readOnly; }
		}

		public override string Name
		{
			get { return "#" + Index.ToString(); }
		}

		public override Type PropertyType
		{
			get { return collection[Index].GetType(); }
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}

		public override void SetValue(object component, object value)
		{

		}
		#endregion

		#region Fonctionnalité bis
		/// <summary>
		/// readOnly dans le PropertyGrid
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				if (readOnly != value)
				{
					readOnly = value;
					// The refresh is raised only on a real change, so setting the same value again
					// does not redraw the grid.
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return readOnly;
			}
		}


		/// <summary>
		/// Visible dans le PropertyGrid
		/// </summary>
		public bool Visible
		{
			set
			{
				if (visible != value)
				{
					visible = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return visible;
			}
		}


		/// <summary>
		/// Internationalisable
		/// </summary>
		public bool Localizable
		{
			set
			{
				if (localizable != value)
				{
					localizable = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return localizable;
			}
		}


		public Type TypeConverter
		{
			set
			{
				if (typeConverter != value)
				{
					typeConverter = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return typeConverter;
			}
		}

		public Type TypeEditor
		{
			set
			{
				if (typeEditor != value)
				{
					typeEditor = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return typeEditor;
			}
		}

		public Type TypeEditorBase
		{
			set
			{
				if (typeEditorBase != value)
				{
					typeEditorBase = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return typeEditorBase;
			}
		}
		public TypeConverter Converter
		{
			get
			{
				if (typeConverter == null)
				{
					return null;
				}
				Object o = null;
				// A new converter instance is built on every read from the type's public
				// parameterless constructor; without such a constructor, null is returned.
				ConstructorInfo ci = typeConverter.GetConstructor(new Type[] { });
				if (ci != null)
					o = ci.Invoke(new object[] { });
				// A type that is not a TypeConverter makes this cast throw.
				return (TypeConverter)o;
			}
		}

		public bool Serializable
		{
			set
			{
				if (serializable != value)
				{
					serializable = value;
					collection.SendRefreshNotification();
				}
			}
			get
			{
				return serializable;
			}
		}
		#endregion

	}
}
