/*
 * Event data that names a file by integer id and one of its parameters, with an optional index.
 * All three values can be changed after construction.
 */
namespace RaltaLia
{
	using System;
	
	class FileEventArgs : System.EventArgs
	{
		protected int fileId;
		protected LVFile.ParamId paramId;
		/// <summary>
		/// Stays -1 when the two-argument constructor is used, which marks that no index was given.
		/// </summary>
		protected int index = -1;

		public FileEventArgs(int aFileId, LVFile.ParamId aParamId)
		{
			fileId = aFileId;
			paramId = aParamId;
		}

		public FileEventArgs(int aFileId, LVFile.ParamId aParamId, int aIndex)
		{
			fileId = aFileId;
			paramId = aParamId;
			index = aIndex;
		}

		public int FileId
		{
			get
			{
				return fileId;
			}
			set
			{
				fileId = value;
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
		
		public LVFile.ParamId ParamId
		{
			get
			{
				return paramId;
			}
			set
			{
				paramId = value;
			}
		}
	}
}
