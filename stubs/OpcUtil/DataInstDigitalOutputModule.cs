// Stand-in for the OPC data library (OpcUtil), which is not available here: the data of the
// Digital Output instrument as the OPC server and the instrument exchange them, one switch for
// each of its 24 outputs.
using System;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;

namespace OpcUtil.LVDacEms
{
	[Serializable]
	public class DataInstDigitalOutputModule : IDataInstrument, IDataApp
	{
		private readonly OpcBool[] switches = new OpcBool[24];

		public DataInstDigitalOutputModule()
		{
			for (int i = 0; i < switches.Length; i++)
				switches[i] = new OpcBool();
		}

		public OpcBool Output1StartSwitch { get { return switches[0]; } }
		public OpcBool Output2StartSwitch { get { return switches[1]; } }
		public OpcBool Output3StartSwitch { get { return switches[2]; } }
		public OpcBool Output4StartSwitch { get { return switches[3]; } }
		public OpcBool Output5StartSwitch { get { return switches[4]; } }
		public OpcBool Output6StartSwitch { get { return switches[5]; } }
		public OpcBool Output7StartSwitch { get { return switches[6]; } }
		public OpcBool Output8StartSwitch { get { return switches[7]; } }
		public OpcBool Output9StartSwitch { get { return switches[8]; } }
		public OpcBool Output10StartSwitch { get { return switches[9]; } }
		public OpcBool Output11StartSwitch { get { return switches[10]; } }
		public OpcBool Output12StartSwitch { get { return switches[11]; } }
		public OpcBool Output13StartSwitch { get { return switches[12]; } }
		public OpcBool Output14StartSwitch { get { return switches[13]; } }
		public OpcBool Output15StartSwitch { get { return switches[14]; } }
		public OpcBool Output16StartSwitch { get { return switches[15]; } }
		public OpcBool Output17StartSwitch { get { return switches[16]; } }
		public OpcBool Output18StartSwitch { get { return switches[17]; } }
		public OpcBool Output19StartSwitch { get { return switches[18]; } }
		public OpcBool Output20StartSwitch { get { return switches[19]; } }
		public OpcBool Output21StartSwitch { get { return switches[20]; } }
		public OpcBool Output22StartSwitch { get { return switches[21]; } }
		public OpcBool Output23StartSwitch { get { return switches[22]; } }
		public OpcBool Output24StartSwitch { get { return switches[23]; } }

		public void CopyAllTo(IDataApp dataApp)
		{
			CopyValues(dataApp);
		}

		/// <summary>
		/// Copies the 24 switches.
		/// </summary>
		public void CopyValues(IDataApp dataApp)
		{
			DataInstDigitalOutputModule target = (DataInstDigitalOutputModule)dataApp;
			for (int i = 0; i < switches.Length; i++)
				target.switches[i].Value = switches[i].Value;
		}

		public IDataInstrument ConvertOpcToData()
		{
			DataInstDigitalOutputModule data = new DataInstDigitalOutputModule();
			CopyAllTo(data);
			return data;
		}

		public Type GetProxyType()
		{
			return typeof(IEmsOpcDigitalOutputModuleProxy);
		}

		/// <summary>
		/// The outputs hold no port of the OPC server, so there is nothing to release.
		/// </summary>
		public void Disconnect()
		{
		}
	}
}
