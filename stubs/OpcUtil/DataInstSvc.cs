// Stand-in for the OPC data library (OpcUtil), which is not available here: the data of the
// static VAR compensator as the OPC server and the SVC instrument exchange them.
using System;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;

namespace OpcUtil.LVDacEms
{
	[Serializable]
	public class DataInstSvc : IDataInstrument, IDataApp
	{
		public OpcDouble FiringAngleKnob { get; } = new OpcDouble();
		public OpcDouble CommandKnob { get; } = new OpcDouble();
		public OpcBool StartStopSwitch { get; } = new OpcBool();
		public OpcDouble FiringAngleMeter { get; } = new OpcDouble();
		public OpcBool Tsc1Led { get; } = new OpcBool();
		public OpcBool Tsc2Led { get; } = new OpcBool();

		/// <summary>
		/// Copies the values and their limits.
		/// </summary>
		public void CopyAllTo(IDataApp dataApp)
		{
			DataInstSvc target = (DataInstSvc)dataApp;
			FiringAngleKnob.CopyTo(target.FiringAngleKnob);
			CommandKnob.CopyTo(target.CommandKnob);
			FiringAngleMeter.CopyTo(target.FiringAngleMeter);
			CopyValues(dataApp);
		}

		/// <summary>
		/// Copies the values alone.
		/// </summary>
		public void CopyValues(IDataApp dataApp)
		{
			DataInstSvc target = (DataInstSvc)dataApp;
			target.FiringAngleKnob.Value = FiringAngleKnob.Value;
			target.CommandKnob.Value = CommandKnob.Value;
			target.StartStopSwitch.Value = StartStopSwitch.Value;
			target.FiringAngleMeter.Value = FiringAngleMeter.Value;
			target.Tsc1Led.Value = Tsc1Led.Value;
			target.Tsc2Led.Value = Tsc2Led.Value;
		}

		public IDataInstrument ConvertOpcToData()
		{
			DataInstSvc data = new DataInstSvc();
			CopyAllTo(data);
			return data;
		}

		public Type GetProxyType()
		{
			return typeof(IEmsOpcSvcProxy);
		}

		/// <summary>
		/// The SVC holds no port, so there is nothing to release.
		/// </summary>
		public void Disconnect()
		{
		}
	}
}
