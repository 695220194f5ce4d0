namespace RaltaLia
{
	using System;
	using System.Collections;

	/// <summary>
	/// Settings of an application or module: a list of LVSetting found by id. Subclasses add their
	/// settings to mSettings in their constructor. Every change of a held setting calls
	/// OnSettingsChanged with that setting as sender.
	/// </summary>
	public class LVCommonSettings : IEnumerable
	{
		#region SettingList

		/// <summary>
		/// Keeps the settings in the order added and connects each one to OnSettingsChanged of its
		/// owner while it is held.
		/// </summary>
		protected class SettingList : CollectionBase
		{
			private LVCommonSettings owner;

			public SettingList(LVCommonSettings aOwner)
			{
				owner = aOwner;
			}

			public int Add(LVSetting setting)
			{
				return List.Add(setting);
			}

			public void Remove(LVSetting setting)
			{
				List.Remove(setting);
			}

			public LVSetting this[int index]
			{
				get
				{
					return (LVSetting)List[index];
				}
			}

			protected override void OnInsertComplete(int index, object value)
			{
				LVSetting setting = (LVSetting)value;
				// The keys of the setting are in the table of the assembly that defines the
				// settings class.
				setting.ResAssembly = owner.GetType().Assembly;
				setting.SettingChanged += new EventHandler(owner.OnSettingsChanged);
			}

			protected override void OnRemoveComplete(int index, object value)
			{
				((LVSetting)value).SettingChanged -= new EventHandler(owner.OnSettingsChanged);
			}

			protected override void OnClear()
			{
				foreach (LVSetting setting in InnerList)
					setting.SettingChanged -= new EventHandler(owner.OnSettingsChanged);
			}
		}

		#endregion

		protected SettingList mSettings;
		private Hashtable mSavedValues;

		public LVCommonSettings()
		{
			mSettings = new SettingList(this);
		}

		/// <summary>
		/// The setting with the given id, or null when none has it.
		/// </summary>
		public LVSetting this[int id]
		{
			get
			{
				foreach (LVSetting setting in mSettings)
				{
					if (setting.Id == id)
						return setting;
				}
				return null;
			}
		}

		public int Count
		{
			get
			{
				return mSettings.Count;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return mSettings.GetEnumerator();
		}

		/// <summary>
		/// Keeps the current value of every setting, for a later ReloadSettings.
		/// </summary>
		public void SaveSettings()
		{
			mSavedValues = new Hashtable();
			foreach (LVSetting setting in mSettings)
				mSavedValues[setting] = setting.Value;
		}

		/// <summary>
		/// Gives back to each setting the value kept by the last SaveSettings, which raises
		/// SettingChanged for those that changed since. Settings added since are left alone.
		/// </summary>
		public void ReloadSettings()
		{
			if (mSavedValues == null)
				return;
			// A copy is walked, since a handler of SettingChanged may add or remove settings.
			foreach (LVSetting setting in new ArrayList(mSettings))
			{
				if (mSavedValues.ContainsKey(setting))
					setting.Value = mSavedValues[setting];
			}
		}

		/// <summary>
		/// Called after a held setting changed; the sender is that setting.
		/// </summary>
		protected virtual void OnSettingsChanged(object sender, EventArgs args)
		{
		}
	}
}
