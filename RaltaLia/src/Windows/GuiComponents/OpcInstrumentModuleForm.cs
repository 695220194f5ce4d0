using RaltaLia.Instruments;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Main form of an instrument that the OPC server can drive: the server's data reach it
	/// through UpdateFromOpc (called by the instrument's form proxy).
	/// </summary>
	public class OpcInstrumentModuleForm : InstrumentModuleForm
	{
		/// <summary>
		/// Empty hook that derived modules override to apply the data the OPC server sent.
		/// </summary>
		public virtual void UpdateFromOpc(IDataInstrument data) {}
	}
}
