namespace RaltaLia.Instruments
{
	/// <summary>
	/// Marks the state of an instrument that the host saves and hands back (SavingState,
	/// ISerializableProxy).
	/// </summary>
	public interface IEmsSerializable
	{
	}

	/// <summary>
	/// Data of an instrument that a data instrument copies over (IDataInstrument.CopyAllTo).
	/// </summary>
	public interface IDataApp
	{
	}
}
