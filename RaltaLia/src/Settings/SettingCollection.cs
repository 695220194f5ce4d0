/*
 * Typed list of settings that exposes each item to a property grid as a pseudo property. Inserting
 * an item makes this collection its parent, creates a SettingCollectionModifier keyed by the
 * item's Id in settingTable and subscribes to the item's three notifications. Removal, clearing,
 * replacement or an item's destroy notification undoes this and disposes the modifier. The
 * collection relays item refresh and deep refresh events with the item as sender. The Refresh flag
 * gates the collection's own deep refresh and the refresh sent to newly inserted items, so batches
 * of changes need not redraw once per item.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace RaltaLia.Settings
{
	class SettingCollection<T>: CollectionBase, ISettingCollection, ICustomTypeDescriptor, ISetting where T : ExpandableSetting
	{

		#region Variable et constructeur
		private ISetting mySettingParent;
		bool refresh = true;
		protected bool disposed = false;

		public SettingCollection():base()
		{
		}
		#endregion

		#region Les fontions de CollectionBase
		public ISetting GetMySettingParent()
		{
			return mySettingParent;
		}
		public void SetMySettingParent(ISetting parent)
		{
			mySettingParent = parent;
		}
		/// <summary>
		/// Ajouter un élément à la liste
		/// </summary>
		/// <param name="setting">Elément à ajouter</param>
		public void Add(T setting)
		{
			List.Add(setting);
		}
		/// <summary>
		/// Insére un élément à l'index spécifié
		/// </summary>
		/// <param name="index">Index</param>
		/// <param name="setting">Elément à insérer</param>
		public void Insert(int index, T setting)
		{
			// Exceptions are swallowed: an out-of-range index or an item the list rejects leaves
			// the collection unchanged and reports nothing.
			try
			{
				List.Insert(index, setting);
			}
			catch (Exception)
			{
			}
		}
		public bool RemoveWithID(string id)
		{
			// Removes only the first item with this Id and returns false when none matches;
			// RemoveAt runs OnRemoveComplete, which unhooks the item and disposes its modifier.
			for (int i = 0; i < List.Count; i++)
			{
				if (((T)List[i]).Id == id)
				{
					List.RemoveAt(i);
					return true;
				}
			}
			return false;
		}
		public bool Remove(T setting)
		{
			return RemoveWithID(setting.Id);
		}


		public void Add(ExpandableSetting setting)
		{
			Add((T)setting);
		}
		public bool Remove(ExpandableSetting setting)
		{
			return (RemoveWithID(setting.Id));
		}

		public void PropagateSettingParent()
		{
			foreach (Setting sett in List)
			{
				sett.PropagateSettingParent();
			}
		}
		protected override void OnClear()
		{
			// Listeners hear about the clear before any item is detached, while the items can
			// still be read.
			if (ClearingAllElements != null)
				ClearingAllElements(this, new EventArgs());
			for (int i = 0; i < List.Count; i++)
			{
				// Each item loses its event handlers and its modifier; the items themselves are
				// not disposed here.
				if (List[i] is T || typeof(T).IsAssignableFrom(List[i].GetType()))
				{
					T setting = (T)List[i];
					string id = setting.Id;
					setting.RefreshNotification -= new EventHandler(ItemSetting_RefreshNotification);
					setting.DestroyNotification -= new EventHandler(ItemSetting_DestroyNotification);
					setting.DeepRefreshNotification -= new EventHandler(ItemSetting_DeepRefreshNotification);

					if (settingTable.ContainsKey(id))
					{
						settingTable[id].Dispose();
						settingTable.Remove(id);
					}
				}
			}
			base.OnClear();
			this.SendDeepRefreshNotification();
		}
		/// <summary>
		/// Se produit lorsqu'un élément est inséré dans l'instance de System.Collections.CollectionBase.
		/// </summary>
		/// <param name="index">Index de base zéro auquel commence l'insertion</param>
		/// <param name="value">Objet à insérer</param>
		protected override void OnInsertComplete(int index, object value)
		{
			// CollectionBase already rejects null in OnValidate, so value.GetType is reached only
			// with a real object.
			if (value is T || typeof(T).IsAssignableFrom(value.GetType()))
			{
				T setting = (T)value;
				setting.SetMySettingParent(this);
				// A second item whose Id is already in the table gets its parent set but no
				// modifier and no subscriptions, so it does not appear in GetProperties.
				if (!settingTable.ContainsKey(setting.Id))
				{
					// The modifier keeps the Id and finds its item again by Id, so later moves in
					// the list do not break it.
					settingTable.Add(setting.Id, new SettingCollectionModifier<T>(this, index, setting.Id));
					setting.RefreshNotification += new EventHandler(ItemSetting_RefreshNotification);
					setting.DestroyNotification += new EventHandler(ItemSetting_DestroyNotification);
					setting.DeepRefreshNotification += new EventHandler(ItemSetting_DeepRefreshNotification);

					if (refresh)
						setting.SendRefreshNotification();

				}


			}
			base.OnInsertComplete(index, value);
			this.SendDeepRefreshNotification();
			if (value is T || typeof(T).IsAssignableFrom(value.GetType()))
			{
				if (ElementInsertComplete != null)
				{
					// Raised after the deep refresh, with the item's Id and its insertion index.
					ElementInsertComplete(this, new OnInsertEventArgs(((T)value).Id, index));
				}
			}
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			if (value is T || typeof(T).IsAssignableFrom(value.GetType()))
			{
				T setting = (T)value;
				string id = setting.Id;
				setting.RefreshNotification -= new EventHandler(ItemSetting_RefreshNotification);
				setting.DestroyNotification -= new EventHandler(ItemSetting_DestroyNotification);
				setting.DeepRefreshNotification -= new EventHandler(ItemSetting_DeepRefreshNotification);

				// The table entry is dropped so a later item with the same Id can get a fresh
				// modifier.
				if (settingTable.ContainsKey(id))
				{
					settingTable[id].Dispose();
					settingTable.Remove(id);
				}
			}
			base.OnRemoveComplete(index, value);
			this.SendDeepRefreshNotification();	
		}
		public void OnRemoveElement(object value)
		{
			// Within this class RemoveElement is raised only here, not by the removal hooks, so
			// code that wants the event calls this method itself.
			if (value is T || typeof(T).IsAssignableFrom(value.GetType()))
			{
				if (RemoveElement != null)
				{
					RemoveElement(this, new OnRemoveEventArgs(((T)value).Id));
				}
			}
		}

		/// <summary>
		/// Définit ou obtient un élément de la liste à un index spécifique.
		/// </summary>
		
		public T this[int index]
		{
			get
			{
				if (index >= 0 && index < List.Count)
				{
					return (T)List[index];
				}
				else
					return default(T);
			}
			set
			{
				if (index >= 0 && index < List.Count)
				{
					object oldValue = List[index];
					// For an indexed set, CollectionBase runs OnSet and not the remove and insert
					// hooks, so they are called by hand to move the modifier and subscriptions
					// from the old item to the new one.
					List[index] = value;
					OnRemoveComplete(index, oldValue);
					OnInsertComplete(index, value);
				}
			}
		}
		public SettingCollectionModifier<T> this[string index]
		{
			get
			{
				int realIndex = 0;
				try
				{
					// The string is a position, not an Id: "2" gives the third item's modifier.
					// Text that is not a number, or a negative number (this[-1] returns null, so
					// .Id throws), ends in the catch and returns null.
					realIndex = Convert.ToInt32(index);
					if (realIndex < Count)
					{
						if (settingTable.ContainsKey(this[realIndex].Id))
							return (settingTable[this[realIndex].Id]);
					}
				}
				catch { }
				return null;
			}
		}
		public bool Refresh
		{
			get
			{
				return refresh;
			}
			set
			{
				refresh = value;
			}
		}
		#endregion

		#region Methode bis

		public PropertyDescriptor GetModifier(string id)
		{
			// The argument goes to the string indexer, so it is a position in text form despite
			// its name.
			return this[id];
		}

		public void Translate()
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].Translate();
			}
		}

		private void ItemSetting_RefreshNotification(object sender, EventArgs e)
		{
			// The item, not the collection, is passed on as sender, so listeners know which
			// setting changed.
			if( RefreshNotification != null)
				RefreshNotification(sender, e);
		}
		private void ItemSetting_DeepRefreshNotification(object sender, EventArgs e)
		{
			if (DeepRefreshNotification != null)
				DeepRefreshNotification(sender, e);
		}
		public void SendRefreshNotification()
		{
			if (RefreshNotification != null)
				RefreshNotification(this, new EventArgs());
		}
		public void SendDeepRefreshNotification()
		{
			// Suppressed while Refresh is false; SendRefreshNotification has no such check.
			if (!refresh)
				return;
			if (DeepRefreshNotification != null)
				DeepRefreshNotification(this, new EventArgs());
		}

		private void ItemSetting_DestroyNotification(object sender, EventArgs e)
		{

			// The item stays in the list and only its modifier and subscriptions go, so
			// GetProperties stops listing it while Count still includes it.
			if (sender is T || typeof(T).IsAssignableFrom(sender.GetType()))
			{
				T setting = (T)sender;
				string id = setting.Id;
				setting.RefreshNotification -= new EventHandler(ItemSetting_RefreshNotification);
				setting.DestroyNotification -= new EventHandler(ItemSetting_DestroyNotification);
				setting.DeepRefreshNotification -= new EventHandler(ItemSetting_DeepRefreshNotification);

				if (settingTable.ContainsKey(id))
				{
					settingTable[id].Dispose();
					settingTable[id] = null;
					settingTable.Remove(id);
				}
				if (RefreshNotification != null)
					RefreshNotification(sender, e);
			}
		}
		#endregion

		#region Evenement et delegate

		public event EventHandler RefreshNotification;
		public event EventHandler DeepRefreshNotification;
		public event EventHandler ClearingAllElements;

		public event InsertComplete ElementInsertComplete;
		public event RemoveElementHandler RemoveElement;

		#endregion

		#region Internal
		/// <summary>
		/// One descriptor per Id; an item has a modifier only if its Id was new to the table when
		/// it was inserted.
		/// </summary>
		Dictionary<string, SettingCollectionModifier<T>> settingTable = new Dictionary<string, SettingCollectionModifier<T>>();
		public static SettingCollectionModifier<T> Modify(SettingCollection<T> col, int index)
		{
			// Same lookup as the string indexer but with an int; returns null past the end or when
			// the item has no modifier.
			if (index < col.Count)
			{
				if (col.settingTable.ContainsKey(col[index].Id))
					return col.settingTable[col[index].Id];
			}
			return null;
		}
		#endregion

		#region Disposition
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					foreach (SettingCollectionModifier<T> setting in settingTable.Values)
					{
						setting.Dispose();
					}
					settingTable.Clear();
				}
			}
			this.disposed = true;
		}
		#endregion

		#region Methode ICustomTypeDescriptor

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			// Only the first item is looked at: the result is its modifier, or null when it has
			// none or the list is empty.
			foreach (T setting in this)
			{
				if (settingTable.ContainsKey(setting.Id))
					return (settingTable[setting.Id]);
				else
					return null;

			}
			return null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The collection owns every item descriptor, so the grid passes the collection to
			// GetValue.
			return this;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored and the same list of browsable items is returned.
			return GetProperties();
		}

		public PropertyDescriptorCollection GetProperties()
		{
			List<SettingCollectionModifier<T>> coll = new List<SettingCollectionModifier<T>>();

			foreach (T setting in this.List)
			{
				// Items without a modifier, or hidden through Visible, are left out; the rest keep
				// list order.
				if (settingTable.ContainsKey(setting.Id) && settingTable[setting.Id].IsBrowsable)
				{
					coll.Add(settingTable[setting.Id]);
				}
			}
			PropertyDescriptor[] pds = coll.ToArray();
			return new PropertyDescriptorCollection(pds);
		}
		#endregion
	}


	//
	// EventArgs pour les evenements de Insert d'element
	//
	class OnInsertEventArgs : EventArgs
	{
		private string id;
		private int index;

		public OnInsertEventArgs(string id, int index)
		{
			this.id = id;
			this.index = index;
		}

		#region les propriété
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}


		#endregion
	}
	class OnRemoveEventArgs : EventArgs
	{
			private string id;
			public OnRemoveEventArgs(string id)
			{
				this.id = id;
			}

			public string Id
			{
				get
				{
					return id;
				}
				set
				{
					id = value;
				}
			}
	}

}
