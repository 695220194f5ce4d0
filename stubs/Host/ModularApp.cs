// Stand-in for the main application that hosts the instruments, which is not in the first
// commit: its modular start. Host.exe with no instrument shows the function selector with the
// modules of the assemblies beside the program and runs the window of the one chosen.
using System;
using RaltaLia;
using RaltaLia.Instruments.LVGraph;
using RaltaLia.Instruments.VelleNo;

namespace Host
{
	internal class ModularApp : LVModularApp
	{
		public ModularApp()
		{
			foreach (Type type in GetExternalModuleTypes(typeof(LVModule)))
				if (!type.IsAbstract)
					mModules.Add(LVModule.GetModuleInfo(type));
		}

		/// <summary>
		/// The chosen module's instrument is then built around its form, as for one instrument.
		/// </summary>
		public override bool DoFunctSelection()
		{
			if (!base.DoFunctSelection())
				return false;
			if (CurrentModule is LVGraphModule)
				new LVGraph((LVGraphModule)CurrentModule);
			else if (CurrentModule is VelleNoModule)
				new VelleNo((VelleNoModule)CurrentModule);
			return true;
		}
	}
}
