namespace RaltaLia
{
	using System.ComponentModel;

	/// <summary>
	/// Base of the int converters of the property grid (IncIntTypeConverter and the like), which
	/// add the mouse-wheel steps. Text conversion is the one of Int32Converter.
	/// </summary>
	class LVIntTypeConverter : Int32Converter
	{
		public LVIntTypeConverter()
		{
		}
	}
}
