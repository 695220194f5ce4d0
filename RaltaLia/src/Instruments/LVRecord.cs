namespace RaltaLia.Instruments
{
	/// <summary>
	/// A setting that an instrument lists in the data table (GetTableSetting).
	/// </summary>
	internal class LVRecordSetting
	{
	}

	/// <summary>
	/// A row of values that an instrument adds to the data table (GetTableData).
	/// </summary>
	internal class LVRecordData
	{
	}
}
