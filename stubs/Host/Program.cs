// Stand-in for the main application that hosts the instruments, which is not in the first
// commit: Host.exe <instrument> [-simulation] starts one instrument as that application does.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.GarmeTec.PrivoTia;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVGraph;

[assembly: InternalsVisibleTo("RaltaLia.Tests")]

namespace Host
{
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			if (args.Length == 0 || args[0] == "-simulation")
			{
				// The modular start: the module chosen in the function selector, or nothing.
				System.Windows.Forms.Form form = new ModularApp(args.Length > 0).StartApp();
				if (form != null)
					System.Windows.Forms.Application.Run(form);
				return 0;
			}
			if (args[0].StartsWith("-"))
			{
				Console.Error.WriteLine("Host.exe [-simulation], Host.exe <instrument> [-simulation]   (instrument: LVAnalogOutput1, LVAnalogOutput2, DigitalOutputModule, LVSvc, VelleNo), or Host.exe LVGraph data.csv");
				return 1;
			}
			if (args[0] == "LVGraph")
			{
				RunGraph(args.Length > 1 ? args[1] : null);
				return 0;
			}
			bool simulation = Array.IndexOf(args, "-simulation") >= 0;
			bool connected;
			BraviBexDaiController controller = InstrumentHost.CreateController(simulation, out connected);
			string stateFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaltaLia", "Host");
			InstrumentHost host = new InstrumentHost(args[0], controller, connected, stateFolder);
			Thread console = new Thread(() => ReadCommands(host.Controller, host.Proxy));
			console.IsBackground = true;
			console.Start();
			host.Run();
			return 0;
		}

		/// <summary>
		/// The Graph plots the columns that a data table hands it, here those of a CSV file: the
		/// first row the names, the second the units, then the values (a '.' decimal point).
		/// </summary>
		private static void RunGraph(string csvPath)
		{
			LVGraphModule module = new LVGraphModule(IntPtr.Zero);
			LVGraph app = new LVGraph(module);
			IGraphProxy graph = (IGraphProxy)new LVGraphFactory().CreateInstance(typeof(IWindowsFormProxy), null);
			app.Loaded += delegate
			{
				if (csvPath == null)
					return;
				string[] lines = File.ReadAllLines(csvPath);
				string[] names = lines[0].Split(',');
				ArrayList columns = new ArrayList();
				for (int column = 0; column < names.Length; column++)
				{
					ArrayList cells = new ArrayList();
					for (int row = 2; row < lines.Length; row++)
						cells.Add(lines[row].Split(',')[column].Trim());
					columns.Add(cells);
				}
				graph.AddGraphSetting(new ArrayList(names), new ArrayList(lines[1].Split(',')));
				graph.AddGraphData(columns);
			};
			app.run();
		}

		/// <summary>
		/// The workstation settings that the main application sends to its instruments, typed on
		/// the console while the instrument runs: "units ImperialUS", "language fr". In simulation,
		/// "signal 0 60 170 30" gives input 0 (E1-4 0-3, I1-4 4-7, AI1-8 8-15) a sine of 60 Hz and
		/// 170 peak at 30 degrees. The modular start has no proxy: only signals.
		/// </summary>
		internal static void ReadCommands(BraviBexDaiController controller, LVAppFormProxy proxy)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ');
				if (words[0] == "signal" && words.Length >= 4)
				{
					BraviBexSignal signal = new BraviBexSignal();
					signal.frequency = double.Parse(words[2], CultureInfo.InvariantCulture);
					signal.amplitude = double.Parse(words[3], CultureInfo.InvariantCulture);
					if (words.Length > 4)
						signal.phase = double.Parse(words[4], CultureInfo.InvariantCulture);
					controller.SetSimulationParameter(int.Parse(words[1]), signal);
					continue;
				}
				if (words.Length != 2 || proxy == null)
					continue;
				BraviBexGlobal.UnitsEnum units;
				if (words[0] == "units" && Enum.TryParse(words[1], out units))
					proxy.UnitsChanged((int)units);
				else if (words[0] == "language")
					proxy.SetLanguage(words[1]);
			}
		}
	}
}
