/*
 * Presents the graph module's "Graph" settings in a property grid and keeps which fields can be
 * edited in step with the auto/manual scale choices and the graph type. All state is the module
 * settings object reached through LVGraph.GetApp().Module, which every method looks up again
 * rather than caching. The constructor subscribes OnSettingsChanged to the YScale, XScale and
 * GraphType settings; that handler toggles read-only fields by name and category and then
 * refreshes the grid. SetVariableList replaces the four axis combo settings with ones listing the
 * given variables, then builds a fresh PropertyBag, applies read-only state to it and hands it to
 * the grid on the UI thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using RaltaLia;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Instruments.LVGraph.Resources.Translation;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Settings panel for the graph module; it also supplies the translation resource manager for
	/// this assembly.
	/// </summary>
	public class LVGraphSettingsPanel : LVSettingsPanel, ITranslatableContainer
	{
		#region Constructors/destructor

		public LVGraphSettingsPanel() : base()
		{
			// The settings object is fetched before InitializeComponent so the event subscriptions
			// at the end can use it.
			LVGraphSettings settings = (LVGraphSettings)LVGraph.GetApp().Module.Settings;

			// Must run before the language registration below, because it creates
			// languageProvider.
			InitializeComponent();

			propertyGrid.ToolbarVisible = false;
			// Add the form to the language hashtable

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			// Applies the current thread's UI culture name to the panel after the provider is
			// registered.
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);

			// Each of these three subscriptions shares one handler, which tells them apart by the
			// sender's Id.
			settings[LVGraphSettings.Setting.YScale].SettingChanged	+=	new EventHandler(OnSettingsChanged);
			settings[LVGraphSettings.Setting.XScale].SettingChanged	+=	new EventHandler(OnSettingsChanged);
			settings[LVGraphSettings.Setting.GraphType].SettingChanged		+=	new EventHandler(OnSettingsChanged);
		}


		#endregion


		#region ITranslatableContainer Members

		public System.Resources.ResourceManager GetRessMgr()
		{
			// Looks up the translation resources for the assembly that contains this panel.
			return( LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly( )) );
		}
		
		#endregion

		/// <summary>
		/// Update the XAxis,YAxis1,YAxis2 and YAxis3 variables
		/// from the list given by parameter
		/// </summary>
		/// <param name="var">The variable's name List</param>
		public void SetVariableList(ArrayList var)
		{
			LVGraphModule module = LVGraph.GetApp().Module;
			LVGraphGraphicPanel panel = ((LVGraphModuleForm) module.ModuleForm).GraphGraphicPanel;
			LVGraphSettings settings = (LVGraphSettings)module.Settings;
			
			// Slot 0 holds a placeholder entry and the variables follow, shifted by one; for
			// example var = {"t", "U"} gives {Strings.LKEY_153, "t", "U"}, length 3.
			List1.listOfItems = new string[var.Count + 1];
			List1.listOfItems[0] = Strings.LKEY_153;
			for (int i = 0; i < var.Count; i++)
			{
				List1.listOfItems[i + 1] = (string) var[i];
			}

			// The old XAxis setting is removed and a new one added so that its choice list matches
			// the new items.
			settings.Remove((LVComboBoxSetting)settings[LVGraphSettings.Setting.XAxis]);
			
			LVComboBoxSetting set1 = new LVComboBoxSetting(
				List1.listOfItems[0], 0, "LKEY_101", "LKEY_100", "LKEY_102", typeof(List1), List1.listOfItems, new LVSettingCategory[] { new LVSettingCategory("Graph") }, null, null);
			settings.Add(set1);	
			// The panel's previous X selection is restored only if it is still a valid index; with
			// IndexX 3 and length 3 it is skipped and the new setting keeps its initial value, the
			// placeholder.
			if (panel.IndexX < List1.listOfItems.GetLength(0)) set1.SetValueFromIndex(panel.IndexX );


			// All three Y axes share List2, whose slot 0 holds the Strings.LKEY_152 placeholder
			// instead.
			List2.listOfItems = new string[var.Count + 1];
			List2.listOfItems[0] = Strings.LKEY_152;
			for (int i = 0; i < var.Count; i++)
			{
				List2.listOfItems[i + 1] = (string) var[i];
			}
			
			settings.Remove((LVComboBoxSetting)settings[LVGraphSettings.Setting.YAxis1]);
			LVComboBoxSetting set2 = new LVComboBoxSetting(
				List2.listOfItems[0], 1, "LKEY_103", "LKEY_100", "LKEY_104", typeof(List2), List2.listOfItems, new LVSettingCategory[] { new LVSettingCategory("Graph") }, null, null);
			settings.Add(set2);
			// Each Y axis restores its own stored index from the graphic panel under the same
			// bounds check.
			if (panel.IndexY1 < List2.listOfItems.GetLength(0)) set2.SetValueFromIndex(panel.IndexY1);

			settings.Remove((LVComboBoxSetting)settings[LVGraphSettings.Setting.YAxis2]);
			LVComboBoxSetting set3 = new LVComboBoxSetting(
				List2.listOfItems[0], 2, "LKEY_105", "LKEY_100", "LKEY_106", typeof(List2), List2.listOfItems, new LVSettingCategory[] { new LVSettingCategory("Graph") }, null, null);
			settings.Add(set3);
			if (panel.IndexY2 < List2.listOfItems.GetLength(0)) set3.SetValueFromIndex(panel.IndexY2);
	
			settings.Remove((LVComboBoxSetting)settings[LVGraphSettings.Setting.YAxis3]);
			LVComboBoxSetting set4 = new LVComboBoxSetting(
				List2.listOfItems[0], 3, "LKEY_107", "LKEY_100", "LKEY_108", typeof(List2), List2.listOfItems, new LVSettingCategory[] { new LVSettingCategory("Graph") }, null, null);
				settings.Add(set4);
			if (panel.IndexY3 < List2.listOfItems.GetLength(0)) set4.SetValueFromIndex(panel.IndexY3);

			// The bag is filled and its read-only state applied before it is handed to the grid,
			// so the grid never shows it with wrong editable fields.
			PropertyBag bag = new PropertyBag();
			ActivateSection(LVGraph.GetApp().Module.Settings, bag, new LVSettingCategory("Graph"));
			InitializeReadOnly(bag);
			SetPropertyGridSelectedObject(bag);
		}


		/// <summary>
		/// Called when an auto center or the graph type setting changes
		/// </summary>
		protected void OnSettingsChanged(object sender, EventArgs args)
		{
			LVGraphSettings settings = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			LVSetting iSetting;
			// The sender is cast to LVSetting and switched on its Id; any other Id changes nothing
			// but still reaches RefreshGrid.
			switch (((LVSetting)sender).Id)
			{
				case (int)LVGraphSettings.Setting.YScale:
					// In Auto the Y interval, maximum and minimum are locked read-only; in Manual
					// all three are unlocked.
					if ((AutoManualEnum)settings[LVGraphSettings.Setting.YScale].Value == AutoManualEnum.Auto )
					{
						iSetting = settings[LVGraphSettings.Setting.YInterval];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.YScaleMax];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.YScaleMin];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
					}
					else
					{
						iSetting = settings[LVGraphSettings.Setting.YInterval];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.YScaleMax];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.YScaleMin];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
					}
					break;

				case (int)LVGraphSettings.Setting.XScale:
					if ((AutoManualEnum)settings[LVGraphSettings.Setting.XScale].Value == AutoManualEnum.Auto )
					{
						iSetting = settings[LVGraphSettings.Setting.XInterval];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.XScaleMax];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.XScaleMin];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
					}
					else
					{
						iSetting = settings[LVGraphSettings.Setting.XInterval];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.XScaleMax];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
						iSetting = settings[LVGraphSettings.Setting.XScaleMin];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
					}
					break;

				case (int)LVGraphSettings.Setting.GraphType:
					// Y scale is forced to Auto and locked unless the type is LinLin or LogLin;
					// for example LinLog locks Y but leaves X editable.
					if ((LVGraphSettings.GraphType)settings[LVGraphSettings.Setting.GraphType].Value != LVGraphSettings.GraphType.LinLin      &&
						(LVGraphSettings.GraphType)settings[LVGraphSettings.Setting.GraphType].Value != LVGraphSettings.GraphType.LogLin)
					{
						settings[LVGraphSettings.Setting.YScale].Value = AutoManualEnum.Auto;

						iSetting = settings[LVGraphSettings.Setting.YScale];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
					}
					else
					{
						iSetting = settings[LVGraphSettings.Setting.YScale];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
					}

					// X scale is forced to Auto and locked unless the type is LinLin or LinLog, so
					// LogLin locks X and leaves Y editable; any type other than these three locks
					// both axes.
					if ((LVGraphSettings.GraphType)settings[LVGraphSettings.Setting.GraphType].Value != LVGraphSettings.GraphType.LinLin	&&
						(LVGraphSettings.GraphType)settings[LVGraphSettings.Setting.GraphType].Value != LVGraphSettings.GraphType.LinLog)
					{
						settings[LVGraphSettings.Setting.XScale].Value = AutoManualEnum.Auto;

						iSetting = settings[LVGraphSettings.Setting.XScale];
						SetSettingReadOnly(true,iSetting.Name, iSetting.Category);
					}
					else
					{
						iSetting = settings[LVGraphSettings.Setting.XScale];
						SetSettingReadOnly(false,iSetting.Name, iSetting.Category);
					}
					break;
			}
			// Called after every handled or unhandled change so the grid shows the new read-only
			// flags and values.
			RefreshGrid();
		}

		protected override PropertyBag InitializePropertyGrid()
		{
			// Returns null while the app or its module is not yet available; otherwise it builds
			// the bag the same way SetVariableList does, but does not assign it to the grid.
			if (LVGraph.GetApp() != null && LVGraph.GetApp().Module != null)
			{
				PropertyBag bag = new PropertyBag();
				ActivateSection(LVGraph.GetApp().Module.Settings, bag, new LVSettingCategory("Graph"));
				InitializeReadOnly(bag);
				return bag;
			}
			else
				return null;
		}

		protected void InitializeReadOnly(PropertyBag bag)
		{
			// Sets the state on the given bag entries through LVSetting.SetStateSetting, so it
			// works before the bag is shown.
			LVGraphSettings settings = (LVGraphSettings)LVGraph.GetApp().Module.Settings;
			LVSetting iSetting;
			bool bReadOnly;
			// Auto on an axis makes its interval, maximum and minimum read-only; Y is handled
			// first, then X.
			bReadOnly = ((AutoManualEnum)settings[LVGraphSettings.Setting.YScale].Value == AutoManualEnum.Auto);
			iSetting = settings[LVGraphSettings.Setting.YInterval];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
			iSetting = settings[LVGraphSettings.Setting.YScaleMax];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
			iSetting = settings[LVGraphSettings.Setting.YScaleMin];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
		
			bReadOnly = ((AutoManualEnum)settings[LVGraphSettings.Setting.XScale].Value == AutoManualEnum.Auto);
			iSetting = settings[LVGraphSettings.Setting.XInterval];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
			iSetting = settings[LVGraphSettings.Setting.XScaleMax];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
			iSetting = settings[LVGraphSettings.Setting.XScaleMin];
			LVSetting.SetStateSetting(bag, bReadOnly, iSetting);
		}

		delegate void SetPropertyGridSelectedObjectDelegate(PropertyBag settingsBag);
		private void SetPropertyGridSelectedObject(PropertyBag settingsBag)
		{
			// When called from a non-UI thread, the call is queued with BeginInvoke and this
			// method returns before the grid is updated.
			if (propertyGrid.InvokeRequired)
			{
				propertyGrid.BeginInvoke(
					new SetPropertyGridSelectedObjectDelegate(SetPropertyGridSelectedObject), 
					new object[] {settingsBag}); 
				return;
			}
			propertyGrid.SelectedObject = settingsBag;
		}

		#region Member variables

		private IContainer components = null;
		LVLanguagePropertyProvider languageProvider;
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Only the managed components container is disposed here, and only when disposing is
			// true.
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region XLVForm generated code
		/// <summary>
		/// Creates the components container and language provider, hides the grid's help pane, and
		/// points topic help at a .chm under the Program Files (x86) directory.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.HelpVisible = false;
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir()+@"\Zallevia Didactic\Helps\DataTableNET0.chm";
			// 
			// LVGraphSettingsPanel
			// 
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(200, 200);
			this.HelpFileName = "DataTableNET0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Settings Graph.htm");
			this.HelpKeyword = @"html/Settings Graph.htm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir()+@"\Zallevia Didactic\Helps\DataTableNET0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Name = "LVGraphSettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ResumeLayout(false);
		}
		#endregion
	}
	/// <summary>
	/// An empty class with only a parameterless constructor and no state.
	/// </summary>
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
