namespace RaltaLia
{
	using System;

	/// <summary>
	/// Accepts only values of the given type or of a type derived from it. Null is refused.
	/// </summary>
	public class LVTypeValidater : IValidater
	{
		protected Type type;

		public LVTypeValidater(Type aType)
		{
			type = aType;
		}

		public Type Type
		{
			get
			{
				return type;
			}
		}

		public bool Validate(object val)
		{
			return val != null && type.IsInstanceOfType(val);
		}
	}
}
