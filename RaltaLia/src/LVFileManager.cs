namespace RaltaLia
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using System.Runtime.Serialization.Formatters.Binary;
	using Microsoft.Win32;

	/// <summary>
	/// Keeps the open documents and the list of the most recently used (MRU) files.
	/// A document's id is its slot: closing a document empties its slot, so the ids of the others
	/// do not move, and the next document takes the first empty slot. NumberOfFiles counts the
	/// slots up to the last one in use, so this[id] is null for a closed id below it.
	/// Methods that open a document return its id, or -1 on failure.
	/// The MRU list, most recent first, is kept in the user's registry under
	/// Software\Zallevia Didactic\(program name)\(persist name).
	/// </summary>
	class LVFileManager
	{
		protected ArrayList files = new ArrayList();
		protected ArrayList mruFiles = new ArrayList();
		protected int nbRecentFiles;
		protected string recentFilesPersistName;
		protected int currentId = -1;
		protected int docNumber;
		protected string newFileDefaultExt = "";

		/// <summary>
		/// Raised when the MRU list is loaded or changes; the sender is this manager.
		/// </summary>
		public event EventHandler MRUListChanged;

		/// <summary>
		/// Passes on ParamChanged of the open documents, with their id.
		/// </summary>
		public event FileEventHandler FileParamChanged;

		/// <param name="aNbRecentFiles">Maximum number of files in the MRU list.</param>
		/// <param name="aRecentFilesPersistName">Key name under which the MRU list is kept.</param>
		public LVFileManager(int aNbRecentFiles, string aRecentFilesPersistName)
		{
			nbRecentFiles = aNbRecentFiles;
			recentFilesPersistName = aRecentFilesPersistName;
		}

		#region Properties

		public LVFile this[int aFileId]
		{
			get
			{
				if (aFileId < 0 || aFileId >= files.Count)
					return null;
				return (LVFile)files[aFileId];
			}
		}

		public int NumberOfFiles
		{
			get
			{
				return files.Count;
			}
		}

		/// <summary>
		/// Id of the document opened, created or chosen last; -1 when none is open.
		/// </summary>
		public int CurrentID
		{
			get
			{
				return currentId;
			}
			set
			{
				currentId = value;
			}
		}

		/// <summary>
		/// Extension given to new documents, with its leading dot.
		/// </summary>
		public string NewFileDefaultExt
		{
			get
			{
				return newFileDefaultExt;
			}
			set
			{
				newFileDefaultExt = value;
			}
		}

		/// <summary>
		/// Full paths of the MRU list, most recent first.
		/// </summary>
		public string[] MRUFiles
		{
			get
			{
				return (string[])mruFiles.ToArray(typeof(string));
			}
		}

		#endregion

		/// <summary>
		/// With aReadable, the file must also open for reading.
		/// </summary>
		public static bool IsFileExists(string aFileName, bool aReadable)
		{
			if (aFileName == null || !File.Exists(aFileName))
				return false;
			if (!aReadable)
				return true;
			try
			{
				using (FileStream stream = File.OpenRead(aFileName))
				{
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 1 for the first new document, then 2, 3...
		/// </summary>
		public int GetNextDocNumber()
		{
			return ++docNumber;
		}

		#region Documents

		/// <summary>
		/// Adds a new document, which has never been saved.
		/// </summary>
		public int New(LVFile aFile)
		{
			aFile.NeverBeenSaved = true;
			aFile.Modified = false;
			return Add(aFile);
		}

		/// <summary>
		/// Opens a file saved by Save. A file already open gives the id it has.
		/// </summary>
		public int Open(string aFileName)
		{
			int id = FindOpen(aFileName);
			if (id >= 0)
			{
				currentId = id;
				return id;
			}

			LVFile file;
			try
			{
				using (FileStream stream = new FileStream(aFileName, FileMode.Open, FileAccess.Read))
				{
					file = new BinaryFormatter().Deserialize(stream) as LVFile;
				}
			}
			catch (Exception)
			{
				return -1;
			}
			if (file == null)
				return -1;
			return AddOpened(file, aFileName);
		}

		/// <summary>
		/// Opens a file of an older format as a document of aType (LVFile or a subclass).
		/// </summary>
		public int OpenObselete(string aFileName, Type aType)
		{
			LVFile file = (LVFile)Activator.CreateInstance(aType);
			if (!file.ReadObsolete(aFileName))
				return -1;
			return AddOpened(file, aFileName);
		}

		/// <summary>
		/// Reads a file of another program into a new document of aType. The document keeps the
		/// file's name with the default extension, and has never been saved.
		/// </summary>
		public int Import(string aFileName, Type aType)
		{
			LVFile file = (LVFile)Activator.CreateInstance(aType);
			if (!file.Import(aFileName))
				return -1;
			file.Directory = Path.GetDirectoryName(aFileName);
			file.Name = Path.GetFileNameWithoutExtension(aFileName);
			file.Extension = newFileDefaultExt;
			file.NeverBeenSaved = true;
			file.Modified = true;
			return Add(file);
		}

		/// <summary>
		/// Writes the document in the other program's format of aType; false when the document is
		/// not of that type or cannot be exported.
		/// </summary>
		public bool Export(int aFileId, string aFileName, Type aType)
		{
			LVFile file = this[aFileId];
			if (file == null || !aType.IsInstanceOfType(file))
				return false;
			return file.Export(aFileName);
		}

		/// <summary>
		/// Writes the document to its own path. A read-only file throws UnauthorizedAccessException.
		/// </summary>
		public void Save(int aFileId)
		{
			LVFile file = this[aFileId];
			Write(file, file.FullName);
			file.Modified = false;
			file.NeverBeenSaved = false;
			AddToMRU(file.FullName);
		}

		/// <summary>
		/// Writes the document to aFileName, which becomes its path. On failure it keeps the path
		/// it had.
		/// </summary>
		public void SaveAs(int aFileId, string aFileName)
		{
			LVFile file = this[aFileId];
			Write(file, aFileName);
			SetPath(file, aFileName);
			file.Modified = false;
			file.NeverBeenSaved = false;
			AddToMRU(aFileName);
		}

		public void Close(int aFileId)
		{
			LVFile file = this[aFileId];
			if (file == null)
				return;
			file.ParamChanged -= new FileEventHandler(OnFileParamChanged);
			files[aFileId] = null;
			// Empty slots at the end are dropped, so NumberOfFiles ends after the last document.
			while (files.Count > 0 && files[files.Count - 1] == null)
				files.RemoveAt(files.Count - 1);
			if (currentId == aFileId)
				currentId = files.Count - 1;
		}

		#endregion

		#region MRU list

		public void LoadMRUList()
		{
			mruFiles.Clear();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
			{
				if (key != null)
				{
					for (int i = 0; i < nbRecentFiles; i++)
					{
						string fileName = key.GetValue("File" + i) as string;
						if (fileName != null && fileName != "")
							mruFiles.Add(fileName);
					}
				}
			}
			OnMRUListChanged();
		}

		public void SaveMRUList()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
			{
				for (int i = 0; i < nbRecentFiles; i++)
				{
					if (i < mruFiles.Count)
						key.SetValue("File" + i, mruFiles[i]);
					else
						key.DeleteValue("File" + i, false);
				}
			}
		}

		/// <summary>
		/// Puts the file first in the MRU list, dropping the oldest past the maximum.
		/// </summary>
		protected void AddToMRU(string aFileName)
		{
			string fullName = Path.GetFullPath(aFileName);
			for (int i = mruFiles.Count - 1; i >= 0; i--)
			{
				if (String.Compare((string)mruFiles[i], fullName, true) == 0)
					mruFiles.RemoveAt(i);
			}
			mruFiles.Insert(0, fullName);
			while (mruFiles.Count > nbRecentFiles)
				mruFiles.RemoveAt(mruFiles.Count - 1);
			OnMRUListChanged();
		}

		protected string RegistryPath
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				string appName = entry == null ? "RaltaLia" : entry.GetName().Name;
				return @"Software\Zallevia Didactic\" + appName + @"\" + recentFilesPersistName;
			}
		}

		#endregion

		protected virtual void OnMRUListChanged()
		{
			if (MRUListChanged != null)
				MRUListChanged(this, EventArgs.Empty);
		}

		private void OnFileParamChanged(object sender, FileEventArgs e)
		{
			if (FileParamChanged != null)
				FileParamChanged(this, new FileEventArgs(files.IndexOf(sender), e.ParamId));
		}

		private int AddOpened(LVFile aFile, string aFileName)
		{
			SetPath(aFile, aFileName);
			aFile.ReadOnly = (File.GetAttributes(aFileName) & FileAttributes.ReadOnly) != 0;
			aFile.NeverBeenSaved = false;
			aFile.Modified = false;
			int id = Add(aFile);
			AddToMRU(aFileName);
			return id;
		}

		private int Add(LVFile aFile)
		{
			int id = files.IndexOf(null);
			if (id < 0)
				id = files.Add(aFile);
			else
				files[id] = aFile;
			aFile.ParamChanged += new FileEventHandler(OnFileParamChanged);
			currentId = id;
			return id;
		}

		private int FindOpen(string aFileName)
		{
			string fullName = Path.GetFullPath(aFileName);
			for (int i = 0; i < files.Count; i++)
			{
				LVFile file = (LVFile)files[i];
				if (file != null && !file.NeverBeenSaved && String.Compare(Path.GetFullPath(file.FullName), fullName, true) == 0)
					return i;
			}
			return -1;
		}

		private static void SetPath(LVFile aFile, string aFileName)
		{
			aFile.Directory = Path.GetDirectoryName(Path.GetFullPath(aFileName));
			aFile.Name = Path.GetFileNameWithoutExtension(aFileName);
			aFile.Extension = Path.GetExtension(aFileName);
		}

		private static void Write(LVFile aFile, string aFileName)
		{
			using (FileStream stream = new FileStream(aFileName, FileMode.Create, FileAccess.Write))
			{
				new BinaryFormatter().Serialize(stream, aFile);
			}
		}
	}
}
