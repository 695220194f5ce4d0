using System;
using System.Management;


namespace Alletec.SysInfo
{
	#region InvalidVolumeException Class
	/// <summary>
	/// Thrown when the specified volume cannot be found for the given path.
	/// </summary>
	class InvalidVolumeException : ApplicationException
	{
		/// <summary>
		/// Initialize a new instance of the InvalidVolumeExceptionClass class.
		/// </summary>
		/// <param name="VolUri">The path that was specified.</param>
		public InvalidVolumeException(Uri VolUri)
			:base("Volume information could not be retreived for the path '" + VolUri.LocalPath + "'. Verify that the path is valid and ends in a trailing backslash, and try again.")
		{}
	}
	#endregion
	#region InvalidVolumeTypeException Class
	/// <summary>
	/// Thrown when the action cannot be performed becuase of the wrong volume type.
	/// </summary>
	class InvalidVolumeTypeException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the InvalidVolumeTypeException class.
		/// </summary>
		public InvalidVolumeTypeException()
			:base("This action cannot be performed because of the volume is of the wrong type.")
		{}
	}
	#endregion
	#region VolumeAccessException Class
	/// <summary>
	/// Thrown when the action cannot be performed becuase the volume cannot be accessed.
	/// </summary>
	class VolumeAccessException : ApplicationException
	{
		/// <summary>
		/// Carries no path and no inner exception, so the fixed message is all a catch site
		/// receives. A caller that needs to know which volume failed must keep track of it.
		/// </summary>
		public VolumeAccessException()
			:base("The volume could not be accessed and may be offline.")
		{}
	}
	#endregion
}
