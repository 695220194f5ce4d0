// Stand-in for the main application that hosts the instruments, which is not in the first
// commit: its modular start. Host.exe with no instrument shows the function selector with the
// modules of the assemblies beside the program and runs the window of the one chosen.
using System;
using RaltaLia;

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
	}
}
