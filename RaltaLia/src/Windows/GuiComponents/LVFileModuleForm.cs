using System;
using System.Windows.Forms;
using System.Reflection;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Form that handles file commands. Return codes: a file id of 0 or more on success, -1 on
	/// failure, and -2 when the user cancels the open dialog.
	/// </summary>
	internal class LVFileModuleForm : LVModuleForm
	{
		protected OpenFileDialog openFileDialog;
		protected SaveFileDialog saveFileDialog;
		protected OpenFileDialog importFileDialog;
		protected SaveFileDialog exportFileDialog;

		protected Type defaultFileType = typeof(LVFile);

		/// <summary>
		/// File MRU (Most Recently Used) manager.
		/// </summary>
		private MenuItem mruMenuItem;
		private LVFileManager mruManager;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LVFileModuleForm()
		{
			InitializeComponent();
		}

		#region Internal Methods

		/// <summary>
		/// Called when the MRU list of files changes.
		/// </summary>
		public void OnMRUFilesChanged(Object sender, EventArgs e)
		{
			string[] MRUFiles = null;
			if (sender is LVFileManager)
			{
				MRUFiles = ((LVFileManager)sender).MRUFiles;

				// An empty list disables the menu but leaves its old entries in place.
				if (MRUFiles.Length == 0)
				{
					mruMenuItem.Enabled = false;
				}
				else
				{
					mruMenuItem.Enabled = true;
					mruMenuItem.MenuItems.Clear();
					for (int i = 0; i < MRUFiles.Length; i++)
					{
						// Each menu entry's text is the full file path, which OnOpenRecentFile
						// uses to open the file.
						mruMenuItem.MenuItems.Add(i, new System.Windows.Forms.MenuItem(MRUFiles[i], new System.EventHandler(this.OnOpenRecentFile)));
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Sets the MRU (Most Recently Used) file manager.
		/// </summary>
		/// <remarks>
		/// I made this call necessary since the module does not have any knowledge
		/// of this form's MRU file manager which actually persists the recently opened
		/// file list. This form's module needs to know which file this form is about
		/// to open and therefore we need this call that can from the module without the need
		/// to cast the form to a MRUFileForm.
		/// </remarks>
		/// <param name="aFileMgr">Reference to a file manager pointer to use by this form.</param>
		public void SetMRUManager(ref LVFileManager aFileMgr)
		{
			mruManager = aFileMgr;
		}


		#region File Management Methods

		protected virtual int NewFile(LVFileManager aFileMgr, LVFile aFile)
		{
			aFile.Name = LVLanguage.GetText("LKEY_29", Assembly.GetExecutingAssembly()) + aFileMgr.GetNextDocNumber().ToString();
			aFile.Extension = aFileMgr.NewFileDefaultExt;

			return aFileMgr.New(aFile);
		}

		protected virtual int OpenFile(LVFileManager aFileMgr)
		{
			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// If the normal open fails, the file is tried again in the older format as
				// defaultFileType.
				int result = aFileMgr.Open(openFileDialog.FileName);
				if (result < 0)
				{
					result = aFileMgr.OpenObselete(openFileDialog.FileName, defaultFileType);
				}

				return result;
			}
			else
			{
				return -2; // User canceled dialog
			}
		}

		protected virtual int OpenRecentFile(LVFileManager aFileMgr, string aRecentFileName)
		{
			// A missing file returns -1 without any prompt.
			if (!LVFileManager.IsFileExists(aRecentFileName, true))
			{
				return -1;
			}

			int result = aFileMgr.Open(aRecentFileName);
			if (result < 0)
			{
				result = aFileMgr.OpenObselete(aRecentFileName, defaultFileType);
			}

			return result;
		}

		protected virtual void SaveFile(LVFileManager aFileMgr, int fileId)
		{
			if (fileId == -1)
			{
				return;
			}
			
			// Ids out of range are ignored without any message.
			if (aFileMgr.NumberOfFiles > 0 && fileId < aFileMgr.NumberOfFiles)
			{
				try
				{
					if (!aFileMgr[fileId].NeverBeenSaved)
					{
						aFileMgr.Save(fileId);
					}
					else
					{
						// A file that has never been saved always goes through Save As.
						aFileMgr[fileId].ReadOnly = false;
						SaveFileAs(aFileMgr, fileId);
					}
				}

				catch (UnauthorizedAccessException)
				{
					// This happens when saving the file as read-only.
					// The Save As dialog will be displayed instead to give the user a chance
					// to save it in another directory or with another name.
					aFileMgr[fileId].ReadOnly = true;
					SaveFileAs(aFileMgr, fileId);
				}
			}
		}

		/// <summary>
		/// Both branches call SaveFile, which itself picks between Save and Save As.
		/// </summary>
		protected virtual void SaveAllFile(LVFileManager aFileMgr)
		{
			for (int i = 0; i < aFileMgr.NumberOfFiles; i++)
			{
				if (aFileMgr[i] != null)
				{
					if (!aFileMgr[i].NeverBeenSaved)
					{
						SaveFile(aFileMgr, i);
					}
					else
					{
						SaveFile(aFileMgr, i);
					}
				}
			}
		}

		protected virtual void SaveFileAs(LVFileManager aFileMgr, int fileId)
		{
			bool retry;

			if (aFileMgr.NumberOfFiles > 0 && fileId < aFileMgr.NumberOfFiles)
			{
				// The loop repeats until a save succeeds or the user cancels the dialog. Only
				// UnauthorizedAccessException leads to a retry.
				do
				{
					retry = false;
					saveFileDialog.FileName = aFileMgr[fileId].Name;
					if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						try
						{
							aFileMgr.SaveAs(fileId, saveFileDialog.FileName);
							aFileMgr[fileId].ReadOnly = false;
							aFileMgr[fileId].NeverBeenSaved = false;
						}
						catch (UnauthorizedAccessException)
						{
							// This happens when saving the file as read-only.
							// Just tell the user the file couldn't be saved and ask him/her to retry.
							String errMsg = LVLanguage.GetText("LKEY_30", Assembly.GetAssembly(typeof(LVFileModuleForm)));
							MessageBox.Show(this, string.Format(errMsg, saveFileDialog.FileName), LVLanguage.GetText("LKEY_1", Assembly.GetEntryAssembly()));

							retry = true;
						}
					}
				} while (retry);
			}
		}

		protected virtual void CloseFile(LVFileManager aFileMgr, int fileId)
		{
			CloseFileWithResult(aFileMgr, fileId);
		}
		
		/// <summary>
		/// Returns the user's choice when the file was modified, and None otherwise, including for
		/// id -1 and ids out of range.
		/// </summary>
		protected virtual DialogResult CloseFileWithResult(LVFileManager aFileMgr, int fileId)
		{
			if (fileId == -1)
			{
				return DialogResult.None;
			}
			
			if (aFileMgr.NumberOfFiles > 0 && fileId < aFileMgr.NumberOfFiles)
			{
				if (aFileMgr[fileId].Modified) // If the document has been modified, the user is asked what to do
				{
					DialogResult ClosingResult = MessageBox.Show(this, string.Format(LVLanguage.GetText("LKEY_28", Assembly.GetExecutingAssembly()), aFileMgr[fileId].Name), Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
					switch (ClosingResult)
					{
						case System.Windows.Forms.DialogResult.Yes:
							// If this save is cancelled in Save As, the file stays open and
							// Cancel is returned.
							SaveFile(aFileMgr, fileId); //We save before closing
							if (aFileMgr[fileId].Modified)
							{
								ClosingResult = System.Windows.Forms.DialogResult.Cancel;
								break;
							}
							aFileMgr.Close(fileId);
							break;
						case System.Windows.Forms.DialogResult.No:
							aFileMgr.Close(fileId);
							break;
						case System.Windows.Forms.DialogResult.Cancel:
							break;
					}
					return ClosingResult;
				}
				else // The user is not inquired and the form is closed immediately
				{
					aFileMgr.Close(fileId);
				}
			}
			return DialogResult.None;
		}

		protected virtual void CloseAllFile(LVFileManager aFileMgr)
		{
			// Whether this loop visits every file depends on how Close shifts ids and
			// NumberOfFiles, which this code does not show.
			for (int i = 0; i < aFileMgr.NumberOfFiles;i++)
			{
				if (aFileMgr[i] != null)
				{
					CloseFile(aFileMgr, i);
				}
			}
		}

		protected virtual int ImportFile(LVFileManager aFileMgr)
		{
			if (importFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The file is first tried as a native file and only imported if that open fails.
				int result = aFileMgr.Open(importFileDialog.FileName);
				if (result < 0)
				{
					result = aFileMgr.Import(importFileDialog.FileName, defaultFileType);
				}

				return result;
			}

			return -1;
		}

		protected virtual void ExportFile(LVFileManager aFileMgr)
		{
			if (aFileMgr.NumberOfFiles > 0 && exportFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Only the current file is exported.
				aFileMgr.Export(aFileMgr.CurrentID, exportFileDialog.FileName, defaultFileType);
			}
		}

		#endregion //File Management Methods


		#region Browsers Settings Accessors

		/// <summary>
		/// Get/Set the initial directory to use by file browsers used by this form.
		/// </summary>
		protected string BrowserInitialDir
		{
			set
			{
				openFileDialog.InitialDirectory = value;
				saveFileDialog.InitialDirectory = value;
				importFileDialog.InitialDirectory = value;
				exportFileDialog.InitialDirectory = value;
			}
		}


		/// <summary>
		/// Gets/Sets the File Recently Used EMNU item used by this form.
		/// </summary>
		protected MenuItem MRUMenuItem
		{
			get
			{
				return mruMenuItem;
			}
			set
			{
				mruMenuItem = value;
			}
		}

		/// <summary>
		/// Get/Set the default extension to use by file browsers used by this form.
		/// </summary>
		protected string BrowserDefaultExt
		{
			set
			{
				openFileDialog.DefaultExt = value;
				saveFileDialog.DefaultExt = value;
			}
		}

		/// <summary>
		/// Get/Set the default extension to use by File Import/Export file browsers used by this form.
		/// </summary>
		protected string BrowserImportDefaultExt
		{
			set
			{
				importFileDialog.DefaultExt = value;
				exportFileDialog.DefaultExt = value;
			}
		}

		/// <summary>
		/// Get/Set the filter to use by the file browsers used by this form.
		/// </summary>
		protected string BrowserFilter
		{
			set
			{
				openFileDialog.Filter = value;
				saveFileDialog.Filter = value;
			}
		}

		/// <summary>
		///  Get/Set the filter to use by file Import/Export browsers used by this form.
		/// </summary>
		protected string BrowserImportFilter
		{
			set
			{
				importFileDialog.Filter = value;
				exportFileDialog.Filter = value;
			}
		}

		#endregion //Browsers Settings Accessors


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "LVFileModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);

		}
		#endregion

		private void OnOpenRecentFile(object sender, EventArgs e)
		{
			if (sender is MenuItem)
			{
				// mruManager stays null until SetMRUManager is called.
				OpenRecentFile(mruManager, ((MenuItem)sender).Text);
			}
		}

	}
}
