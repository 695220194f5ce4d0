namespace RaltaLia
{
	using System;

	/// <summary>
	/// Thrown when a value is refused by a validater, with a message the user can read.
	/// </summary>
	public class LVValidaterException : Exception
	{
		public LVValidaterException(string message) : base(message)
		{
		}
	}
}
