namespace RaltaLia.Instruments.DigitalOutputModule
{
	/// <summary>
	/// Summary description for NAMESPACE.
	/// </summary>
	public class NAMESPACE
	{
		/// <summary>
		/// Empty constructor; the class holds no members.
		/// </summary>
		public NAMESPACE()
		{
		}
	}
}
