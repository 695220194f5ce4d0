namespace RaltaLia
{
	using System;

	/// <summary>
	/// Accepts values from Bottom to Up, both included. The bounds compare with the value through
	/// IComparable, so they must be of the value's own type (float bounds for a float setting).
	/// </summary>
	public class LVDomainValidater : IValidater
	{
		protected IComparable bottom;
		protected IComparable up;

		public LVDomainValidater(IComparable aBottom, IComparable aUp)
		{
			bottom = aBottom;
			up = aUp;
		}

		public IComparable Bottom
		{
			get
			{
				return bottom;
			}
		}

		public IComparable Up
		{
			get
			{
				return up;
			}
		}

		public bool Validate(object val)
		{
			if (val == null)
				return false;
			return bottom.CompareTo(val) <= 0 && up.CompareTo(val) >= 0;
		}
	}
}
