namespace RaltaLia.Drawing
{
	/// <summary>
	/// Marker type used to find the assembly's resource namespace.
	/// </summary>
	class NAMESPACE
	{
	}
}
