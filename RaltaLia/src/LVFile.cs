namespace RaltaLia
{
	using System;
	using System.IO;

	/// <summary>
	/// A document handled by LVFileManager. The manager saves it in the program's own format by
	/// serializing the object, so a subclass keeps its content in serializable fields. Older
	/// formats, import and export are for subclasses to give; here they are not supported.
	/// A change of Name, Extension, Directory or one of the flags raises ParamChanged.
	/// </summary>
	[Serializable]
	class LVFile
	{
		public enum ParamId
		{
			Name,
			Extension,
			Directory,
			Modified,
			ReadOnly,
			NeverBeenSaved
		}

		protected string name = "";
		protected string extension = "";
		[NonSerialized]
		protected string directory = "";
		[NonSerialized]
		protected bool modified;
		[NonSerialized]
		protected bool readOnly;
		[NonSerialized]
		protected bool neverBeenSaved = true;

		/// <summary>
		/// The file id of the arguments is -1; LVFileManager gives the id when it passes it on.
		/// </summary>
		[field: NonSerialized]
		public event FileEventHandler ParamChanged;

		public LVFile()
		{
		}

		#region Properties

		/// <summary>
		/// File name without its directory and extension.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				OnParamChanged(ParamId.Name);
			}
		}

		/// <summary>
		/// Extension with its leading dot, such as ".dat"; "" for none.
		/// </summary>
		public string Extension
		{
			get
			{
				return extension;
			}
			set
			{
				extension = value == null ? "" : value;
				OnParamChanged(ParamId.Extension);
			}
		}

		public string Directory
		{
			get
			{
				return directory == null ? "" : directory;
			}
			set
			{
				directory = value;
				OnParamChanged(ParamId.Directory);
			}
		}

		/// <summary>
		/// Directory, name and extension together.
		/// </summary>
		public string FullName
		{
			get
			{
				return Path.Combine(Directory, name + extension);
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
				OnParamChanged(ParamId.Modified);
			}
		}

		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
				OnParamChanged(ParamId.ReadOnly);
			}
		}

		/// <summary>
		/// True for a new or imported document until it is first saved.
		/// </summary>
		public bool NeverBeenSaved
		{
			get
			{
				return neverBeenSaved;
			}
			set
			{
				neverBeenSaved = value;
				OnParamChanged(ParamId.NeverBeenSaved);
			}
		}

		#endregion

		#region Formats other than the program's own

		/// <summary>
		/// Reads the file in an older format into this document; false when it is not one.
		/// </summary>
		protected internal virtual bool ReadObsolete(string aFileName)
		{
			return false;
		}

		/// <summary>
		/// Reads a file of another program into this document; false when it cannot.
		/// </summary>
		protected internal virtual bool Import(string aFileName)
		{
			return false;
		}

		/// <summary>
		/// Writes this document in the format of another program; false when it cannot.
		/// </summary>
		protected internal virtual bool Export(string aFileName)
		{
			return false;
		}

		#endregion

		protected virtual void OnParamChanged(ParamId aParamId)
		{
			if (ParamChanged != null)
				ParamChanged(this, new FileEventArgs(-1, aParamId));
		}
	}
}
