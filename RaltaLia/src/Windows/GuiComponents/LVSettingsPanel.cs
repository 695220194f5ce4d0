using System;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Base of the instruments' dockable settings panels: a property grid that shows, through a
	/// PropertyBag, the settings of one category. Each row reads and writes its LVSetting, so a
	/// change in the grid raises that setting's SettingChanged. Closing the panel only hides it.
	/// </summary>
	public class LVSettingsPanel : DockContent
	{
		protected PropertyGrid propertyGrid;

		public LVSettingsPanel()
		{
			propertyGrid = new LVPropertyGrid();
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.PropertySort = PropertySort.Categorized;
			propertyGrid.Name = "propertyGrid";
			Controls.Add(propertyGrid);
		}

		/// <summary>
		/// The bag the grid shows, built from the current settings; null when they are not
		/// available yet. The panel calls it when it loads and when the language changes.
		/// </summary>
		protected virtual PropertyBag InitializePropertyGrid()
		{
			return null;
		}

		/// <summary>
		/// Adds to the bag one row for each setting of the given category, under the setting's
		/// translated name, category and description, with its converter, editor and bounds.
		/// </summary>
		protected void ActivateSection(LVCommonSettings settings, PropertyBag bag, LVSettingCategory category)
		{
			Hashtable settingOfSpec = new Hashtable();
			foreach (LVSetting setting in settings)
			{
				if (Array.IndexOf(setting.SettingCategories, category) < 0)
					continue;
				PropertySpec spec = new PropertySpec(setting.Name, setting.Type, setting.Category, setting.Description);
				spec.ConverterTypeName = setting.ConverterTypeName;
				spec.EditorTypeName = setting.EditorTypeName;
				spec.Up = setting.Up;
				spec.Bottom = setting.Bottom;
				bag.Properties.Add(spec);
				settingOfSpec[spec] = setting;
			}
			bag.GetValue += delegate(object sender, PropertySpecEventArgs e)
			{
				LVSetting setting = (LVSetting)settingOfSpec[e.Property];
				if (setting != null)
					e.Value = setting.Value;
			};
			bag.SetValue += delegate(object sender, PropertySpecEventArgs e)
			{
				LVSetting setting = (LVSetting)settingOfSpec[e.Property];
				if (setting != null)
					setting.Value = e.Value;
			};
		}

		/// <summary>
		/// Sets the read-only state of the row with that name and category in the bag shown.
		/// </summary>
		protected void SetSettingReadOnly(bool readOnly, string name, string category)
		{
			PropertyBag bag = propertyGrid.SelectedObject as PropertyBag;
			if (bag == null)
				return;
			foreach (PropertySpec spec in bag.Properties)
			{
				if (spec.Name == name && spec.Category == category)
					spec.ReadOnly = readOnly;
			}
		}

		public void RefreshGrid()
		{
			LVThreadSafe.Refresh(propertyGrid);
		}

		/// <summary>
		/// Names and categories are translated, so the bag is built again in the new language.
		/// </summary>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);
			PropertyBag bag = InitializePropertyGrid();
			if (bag != null)
				propertyGrid.SelectedObject = bag;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (propertyGrid.SelectedObject == null)
				propertyGrid.SelectedObject = InitializePropertyGrid();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
