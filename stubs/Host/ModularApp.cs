// Stand-in for the main application that hosts the instruments, which is not in the first
// commit: its modular start. Host.exe with no instrument shows the function selector with the
// modules of the assemblies beside the program and runs the window of the one chosen.
using System;
using System.Threading;
using RaltaLia;
using RaltaLia.GarmeTec.Acq;
using RaltaLia.Instruments.LVGraph;
using RaltaLia.Instruments.VelleNo;

namespace Host
{
	internal class ModularApp : LVModularApp
	{
		private readonly bool simulation;

		/// <summary>
		/// With simulation (Host.exe -simulation) the metering reads simulated modules.
		/// </summary>
		public ModularApp(bool simulation)
		{
			this.simulation = simulation;
			foreach (Type type in GetExternalModuleTypes(typeof(LVModule)))
				if (!type.IsAbstract)
					mModules.Add(LVModule.GetModuleInfo(type));
		}

		/// <summary>
		/// The chosen module's instrument is then built around its form, as for one instrument:
		/// the host subscribes to it, and joins the metering to the modules, in the connection
		/// mode chosen in the selector (or simulated), once its form has loaded.
		/// </summary>
		public override bool DoFunctSelection()
		{
			if (!base.DoFunctSelection())
				return false;
			if (CurrentModule is LVGraphModule)
				new LVGraph((LVGraphModule)CurrentModule).Loaded += delegate { };
			else if (CurrentModule is VelleNoModule)
			{
				VelleNoModule module = (VelleNoModule)CurrentModule;
				bool connected;
				BraviBexDaiController controller = InstrumentHost.CreateController(simulation ? ModuleConnectionMode.Simulation : module.ConnectionMode, out connected);
				VelleNo metering = new VelleNo(module);
				metering.Loaded += e => ((VelleNoModuleForm)module.ModuleForm).SetModule9063Index(0, controller);
				metering.Closing += e => controller.StopThread9063();
				Thread console = new Thread(() => Program.ReadCommands(controller, null));
				console.IsBackground = true;
				console.Start();
			}
			return true;
		}
	}
}
