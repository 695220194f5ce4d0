namespace RaltaLia
{
	using System;

	/// <summary>
	/// The property a PropertyBag reads or writes, and its value: filled in by the handler on a
	/// read, given to it on a write.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		protected PropertySpec property;
		protected object val;

		public PropertySpecEventArgs(PropertySpec aProperty, object aValue)
		{
			property = aProperty;
			val = aValue;
		}

		public PropertySpec Property
		{
			get
			{
				return property;
			}
		}

		public object Value
		{
			get
			{
				return val;
			}
			set
			{
				val = value;
			}
		}
	}
}
