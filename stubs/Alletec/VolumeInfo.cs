// Stand-in for the Alletec.SysInfo volume information library (outside code, not in the
// first commit): reads the type and label of a volume through System.IO.DriveInfo.
using System;
using System.IO;

namespace Alletec.SysInfo
{
	internal class VolumeInfo
	{
		private readonly DriveInfo drive;

		public VolumeInfo(Uri volumeUri)
		{
			drive = new DriveInfo(Path.GetPathRoot(volumeUri.LocalPath));
			if (!drive.IsReady && drive.DriveType == DriveType.NoRootDirectory)
				throw new InvalidVolumeException(volumeUri);
		}

		public VolumeTypes VolumeType
		{
			// VolumeTypes has the values of System.IO.DriveType.
			get { return (VolumeTypes)(int)drive.DriveType; }
		}

		public string Label
		{
			get
			{
				if (!drive.IsReady)
					throw new VolumeAccessException();
				return drive.VolumeLabel;
			}
		}
	}
}
