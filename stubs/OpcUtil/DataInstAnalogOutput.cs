// Stand-in for the OPC data library (OpcUtil), which is not available here: the data of one
// analog output (AO1 or AO2) as the OPC server and the Analog Output instrument exchange them.
using System;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;

namespace OpcUtil.LVDacEms
{
	public enum AoIndex { AO1, AO2 }

	[Serializable]
	public class DataInstAnalogOutput : IDataInstrument, IDataApp
	{
		public DataInstAnalogOutput(AoIndex index)
		{
			IndexAO = index;
		}

		public AoIndex IndexAO { get; set; }

		/// <summary>
		/// True while the instrument is the master, i.e. the output is controlled from outside.
		/// </summary>
		public bool ExternControl { get; set; }

		public OpcDouble Command { get; } = new OpcDouble();
		public OpcDouble Frequency { get; } = new OpcDouble();
		public OpcDouble Amplitude { get; } = new OpcDouble();
		public OpcBool Started { get; } = new OpcBool();

		/// <summary>
		/// Copies the channel, the control flag, the values and their limits.
		/// </summary>
		public void CopyAllTo(IDataApp dataApp)
		{
			DataInstAnalogOutput target = (DataInstAnalogOutput)dataApp;
			target.IndexAO = IndexAO;
			target.ExternControl = ExternControl;
			Command.CopyTo(target.Command);
			Frequency.CopyTo(target.Frequency);
			Amplitude.CopyTo(target.Amplitude);
			target.Started.Value = Started.Value;
		}

		/// <summary>
		/// Copies the values alone.
		/// </summary>
		public void CopyValues(IDataApp dataApp)
		{
			DataInstAnalogOutput target = (DataInstAnalogOutput)dataApp;
			target.Command.Value = Command.Value;
			target.Frequency.Value = Frequency.Value;
			target.Amplitude.Value = Amplitude.Value;
			target.Started.Value = Started.Value;
		}

		/// <summary>
		/// The same data, no longer under outside control.
		/// </summary>
		public IDataInstrument ConvertOpcToData()
		{
			DataInstAnalogOutput data = new DataInstAnalogOutput(IndexAO);
			CopyAllTo(data);
			data.ExternControl = false;
			return data;
		}

		public Type GetProxyType()
		{
			return typeof(IEmsOpcAnalogOutputProxy);
		}

		/// <summary>
		/// An analog output holds no port, so there is nothing to release.
		/// </summary>
		public void Disconnect()
		{
		}
	}
}
