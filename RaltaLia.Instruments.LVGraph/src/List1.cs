using System.ComponentModel;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Choices of the X axis setting: the row number placeholder, then the column names handed
	/// by the data table. The property grid offers them through this converter.
	/// </summary>
	public class List1 : StringConverter
	{
		public static string[] listOfItems = new string[0];

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(listOfItems);
		}
	}
}
