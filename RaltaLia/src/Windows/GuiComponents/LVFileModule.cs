using System;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// File module that owns the recent-files manager. It loads the list in Initialize and saves it
	/// in Dispose.
	/// </summary>
	internal abstract class LVFileModule : LVModule
	{
		protected LVFileManager fileManager;

		/// <summary>
		/// Default constructor
		/// </summary>
		public LVFileModule()
		{
			// By default it keeps five recent files under the key "MRU".
			fileManager = new LVFileManager(5, "MRU");
		}

		/// <summary>
		/// Constructs the module with a maximum number of recently opened files and a persistence key name.
		/// </summary>
		/// <param name="aNbRecentFiles">Maximum number of opened recent files to stores.</param>
		/// <param name="aRecentFilesPersistName">Key name used to persist recent opened files.</param>
		public LVFileModule(int aNbRecentFiles, string aRecentFilesPersistName)
		{
			fileManager = new LVFileManager(aNbRecentFiles, aRecentFilesPersistName);
		}

		public virtual int Initialize()
		{
			// The form is wired only when it is an LVFileModuleForm. Other forms get no
			// recent-files menu, but the list is still loaded.
			if (ModuleForm is LVFileModuleForm)
			{
				fileManager.MRUListChanged += new EventHandler(((LVFileModuleForm)ModuleForm).OnMRUFilesChanged);
				((LVFileModuleForm)ModuleForm).SetMRUManager(ref fileManager);
			}
			// Load MRU files list from the last time we ran the application.
			fileManager.LoadMRUList();
			return 0;
		}

		public override void Dispose()
		{
			fileManager.SaveMRUList();
			base.Dispose ();
		}

		/// <summary>
		/// gets a instance to the file manager encapsulated by this module.
		/// </summary>
		public LVFileManager FileManager
		{
			get
			{
				return fileManager;
			}
		}
	}
}
