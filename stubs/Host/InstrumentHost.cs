// Stand-in for the main application that hosts the instruments, which is not in the first
// commit: its part for one instrument. It makes the instrument's form, app and form proxy, joins
// the form to the module once the form has loaded, hands it the workstation's settings and the
// state it saved at the last close, and runs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVAnalogOutput;
using RaltaLia.Instruments.DigitalOutputModule;
using RaltaLia.Instruments.LVSvc;
using RaltaLia.Instruments.VelleNo;

namespace Host
{
	internal class InstrumentHost
	{
		/// <summary>
		/// The version of the state this host writes: the instruments restore all of it from 3.19.
		/// </summary>
		public const string DaiVersion = "3.19";

		public string Language = "en";
		public BraviBexGlobal.ACNetwork Network = BraviBexGlobal.ACNetwork.Net120_60;
		public BraviBexGlobal.UnitsEnum Units = BraviBexGlobal.UnitsEnum.International;

		private readonly string name;
		private readonly bool connected;
		private readonly string statePath;
		private Action join;
		private Action run;

		public BraviBexDaiController Controller { get; private set; }
		public Form Form { get; private set; }
		public LVApp App { get; private set; }
		public LVAppFormProxy Proxy { get; private set; }

		/// <summary>
		/// The facade on the modules: Simulation, or Connect (the device). Its 9063 thread runs
		/// once the modules are found (connected).
		/// </summary>
		public static BraviBexDaiController CreateController(bool simulation, out bool connected)
		{
			return CreateController(simulation ? ModuleConnectionMode.Simulation : ModuleConnectionMode.Connect, out connected);
		}

		public static BraviBexDaiController CreateController(ModuleConnectionMode mode, out bool connected)
		{
			BraviBexDaiController controller = new BraviBexDaiController();
			controller.SetConnectionMode(mode);
			controller.SetModule9063Index(0);
			connected = controller.InitModules();
			if (connected)
				controller.StartThread9063();
			return controller;
		}

		/// <summary>
		/// Makes the instrument and subscribes to its events; call it on the thread that runs it.
		/// </summary>
		public InstrumentHost(string instrument, BraviBexDaiController controller, bool connected, string stateFolder)
		{
			name = instrument;
			this.connected = connected;
			Controller = controller;
			statePath = Path.Combine(stateFolder, instrument + ".state");
			switch (instrument)
			{
				case "LVAnalogOutput1":
				case "LVAnalogOutput2":
					int index = instrument == "LVAnalogOutput1" ? 0 : 1;
					LVAnalogOutputModuleForm form = new LVAnalogOutputModuleForm(IntPtr.Zero, index);
					LVAnalogOutput app = index == 0 ? (LVAnalogOutput)new LVAnalogOutput1(form, index) : new LVAnalogOutput2(form, index);
					Proxy = new LVAnalogOutputFormProxy(form, index);
					app.AskingData += OnAskingData;
					join = () => { form.SetModule9063Index(0, controller); form.SetMaster(true); };
					run = app.run;
					Form = form;
					App = app;
					break;
				case "DigitalOutputModule":
					DigitalOutputModuleForm doForm = new DigitalOutputModuleForm(IntPtr.Zero);
					DigitalOutputModule doApp = new DigitalOutputModule(doForm, 0);
					Proxy = new DigitalOutputModuleFormProxy(doForm);
					doApp.AskingData += OnAskingData;
					join = () => { doApp.Module9067Index = 0; };
					run = doApp.run;
					Form = doForm;
					App = doApp;
					break;
				case "LVSvc":
					LVSvcModuleForm svcForm = new LVSvcModuleForm(IntPtr.Zero);
					LVSvc svc = new LVSvc(svcForm, 0);
					Proxy = new LVSvcFormProxy(svcForm);
					join = () => { controller.OpenSvc(); svcForm.SetModule9063Index(0, controller); };
					run = svc.run;
					Form = svcForm;
					App = svc;
					break;
				case "VelleNo":
					VelleNoEmsModule meteringModule = new VelleNoEmsModule(IntPtr.Zero);
					meteringModule.Initialize();
					VelleNo metering = new VelleNo(meteringModule);
					VelleNoModuleForm meteringForm = (VelleNoModuleForm)meteringModule.ModuleForm;
					Proxy = new VelleNoFormProxy(meteringForm);
					join = () => { meteringForm.SetModule9063Index(0, controller); };
					run = metering.run;
					Form = meteringForm;
					App = metering;
					break;
				default:
					throw new ArgumentException("No instrument " + instrument);
			}
			((IInstrument)App).Loaded += OnLoaded;
			((IInstrument)App).Closing += OnClosing;
			if (App is ISavingStateInstrument)
				((ISavingStateInstrument)App).SavingState += OnSavingState;
			if (App is IOpcInstrument)
				((IOpcInstrument)App).NotifyingOpcServer += OnNotifyingOpcServer;
			if (App is IRangeEI)
				((IRangeEI)App).RangeUpdateNeeded += OnRangeUpdateNeeded;
		}

		/// <summary>
		/// Shows the instrument; returns when it has closed.
		/// </summary>
		public void Run()
		{
			run();
		}

		private void OnLoaded(LVInstrumentEventArgs e)
		{
			join();
			Proxy.SetLanguage(Language);
			Proxy.SetACNetwork(Network);
			Proxy.UnitsChanged((int)Units);
			Proxy.SetConnectionState(Controller.GetModuleSerialNumber(), connected ? BraviBexGlobal.ConnectionState.Connected : BraviBexGlobal.ConnectionState.Disconnected);
			// The packages the keys of the first 9063 and 8960 unlock: none without a key.
			List<BraviBexFunctionality> modules9063 = ModuleFunctionality.GetModuleFunctionality(BraviBexGlobal.Module.Module9063);
			List<BraviBexFunctionality> modules8960 = ModuleFunctionality.GetModuleFunctionality(BraviBexGlobal.Module.Module8960);
			int packages8960 = 0;
			if (modules8960.Count > 0)
				foreach (int feature in modules8960[0].functionality)
					if (feature >= 0)
						packages8960 |= 1 << feature;
			Proxy.AvailablePackages(modules9063.Count > 0 ? modules9063[0].functionality : new int[0], packages8960);
			IEmsSerializable saved = LoadState();
			if (saved != null)
				Proxy.SetSettings(saved, DaiVersion);
		}

		private IEmsSerializable LoadState()
		{
			if (!File.Exists(statePath))
				return null;
			try
			{
				using (Stream stream = File.OpenRead(statePath))
					return (IEmsSerializable)new BinaryFormatter().Deserialize(stream);
			}
			catch (SerializationException ex)
			{
				Console.Error.WriteLine("The saved state of " + name + " was not read: " + ex.Message);
				return null;
			}
		}

		private void OnSavingState(LVSavedStateEventArgs e)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(statePath));
			using (Stream stream = File.Create(statePath))
				new BinaryFormatter().Serialize(stream, e.SavedState);
		}

		/// <summary>
		/// Sets the input ranges the instrument asks for (E3, E4, I3, I4 are indexes 2 and 3) and
		/// hands all eight back to it (E1-E4, then I1-I4).
		/// </summary>
		private void OnRangeUpdateNeeded(int value, int module9063Index)
		{
			switch ((BraviBexGlobal.RangeSelection)value)
			{
				case BraviBexGlobal.RangeSelection.SVCModeOverI:
					Controller.SetInputRangeE(2, BraviBexGlobal.InputRangeE.High);
					Controller.SetInputRangeE(3, BraviBexGlobal.InputRangeE.High);
					break;
				case BraviBexGlobal.RangeSelection.SVCModeFixed:
					Controller.SetInputRangeE(3, BraviBexGlobal.InputRangeE.High);
					Controller.SetInputRangeI(2, BraviBexGlobal.InputRangeI.Low);
					Controller.SetInputRangeI(3, BraviBexGlobal.InputRangeI.Low);
					break;
				case BraviBexGlobal.RangeSelection.SVCMode:
					Controller.SetInputRangeE(3, BraviBexGlobal.InputRangeE.High);
					break;
				case BraviBexGlobal.RangeSelection.SVCModeWithoutAngle:
					Controller.SetInputRangeE(3, BraviBexGlobal.InputRangeE.Low);
					break;
			}
			int[] ranges = new int[8];
			for (int i = 0; i < 4; i++)
			{
				ranges[i] = (int)Controller.GetInputRangeSettingE(i);
				ranges[4 + i] = (int)Controller.GetInputRangeSettingI(i);
			}
			Proxy.RangeChanged(ranges, module9063Index);
		}

		/// <summary>
		/// The instrument queued its last commands as it closed (an analog output stops first):
		/// they leave before the threads stop.
		/// </summary>
		private void OnClosing(LVInstrumentEventArgs e)
		{
			if (connected)
				Controller.WaitCommands9063Sent(2000);
			Controller.StopThread9063();
		}

		private void OnAskingData(LVInstrumentEventArgs e)
		{
			Console.WriteLine(name + " asks for data");
		}

		/// <summary>
		/// No OPC server runs here: what the instrument sends it is shown on the console.
		/// </summary>
		private void OnNotifyingOpcServer(OpcServerEventArgs e)
		{
			Console.WriteLine(name + " notifies the OPC server: " + e.DataInst.GetType().Name + (e.InitialData ? " (initial)" : ""));
		}
	}
}
