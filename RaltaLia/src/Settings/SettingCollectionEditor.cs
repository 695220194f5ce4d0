/*
 * Collection editor dialog for settings collections. After the base builds its form, the title and
 * known controls, matched by Name at any depth, get translated text, and the cancel button and
 * properties label are hidden. Each newly created item is translated and asked to refresh before
 * it is returned.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RaltaLia.Settings
{
	class SettingCollectionEditor : CollectionEditor
	{
		CollectionForm cform;
		/// <summary>
		/// FormText and ListLabelText are read in CreateCollectionForm, so they must be set before
		/// it runs to affect that form.
		/// </summary>
		private string formText = RaltaLia.Settings.Resources.Translation.Strings.CollecitonEditorTitle;
		private string listLabelText = RaltaLia.Settings.Resources.Translation.Strings.CollecitonEditorMembersLabel;

		public SettingCollectionEditor(Type type)
			: base(type)
		{
		}

		protected override CollectionForm CreateCollectionForm()
		{
			cform = base.CreateCollectionForm();
			cform.Text = formText;

			for (int i = 0; i < cform.Controls.Count; i++)
			{
				TranslateControls(cform.Controls[i]);
			}
			return cform;
		}

		protected override object CreateInstance(Type itemType)
		{
			// Créer une instance de l'item
			object item;
			item = base.CreateInstance(itemType);


			// Only ISetting items are translated and refreshed; any other created object is
			// returned as is.
			if (typeof(ISetting).IsAssignableFrom(item.GetType()))
			{
				((ISetting)item).Translate();
				((ISetting)item).SendRefreshNotification();
			}
			return item;
		}

		private void TranslateControls(System.Windows.Forms.Control c)
		{

			string name = c.Name;
			// Names not listed here, and downButton, keep their text; the loop below reaches
			// controls nested in panels.
			switch (name)
			{
				case "addButton":
					{
						c.Text = Resources.Translation.Strings.CollecitonEditorAddButton;
					} 
					break;
				case "removeButton":
					{
						c.Text = Resources.Translation.Strings.CollecitonEditorRemoveButton;
					}
					break;
				case "okButton":
					{
						c.Text = Resources.Translation.Strings.CollecitonEditorOkButton;
					}
					break;
				case "cancelButton":
					{
						c.Text = Resources.Translation.Strings.CollecitonEditorCancelButton;
						c.Visible = false;
					}
					break;
				case "propertiesLabel":
					{
						c.Visible = false;
					}
					break;
				case "membersLabel":
					{
						c.Text = this.ListLabelText;
					}
					break;
				case "downButton":
					{
						;
					}
					break;
			}
			for (int i = 0; i < c.Controls.Count; i++)
			{
				TranslateControls(c.Controls[i]);
			}
		}


		public string FormText
		{
			get
			{
				return formText;
			}
			set
			{
				formText = value;
			}
		}
		public string ListLabelText
		{
			get
			{
				return listLabelText;
			}
			set
			{
				listLabelText = value;
			}
		}
	}
}
