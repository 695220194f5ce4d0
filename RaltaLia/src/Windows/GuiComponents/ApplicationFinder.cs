/*
 * Scans a folder for DLLs and returns the types in them that derive from both a given module type
 * and LVModule. Deriving from MarshalByRefObject lets LVModularApp create it in a separate
 * application domain and call it through a proxy, so the DLLs are loaded in that domain.
 * SearchForModules also descends into every subfolder and lists those results first;
 * SearchForModulesInCurrentDirectory checks only the given folder.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.IO;

namespace RaltaLia.Windows.GuiComponents{

	class ApplicationFinder : MarshalByRefObject{
        public ApplicationFinder() { }
		public Type[] SearchForModules(string path, System.Type moduleType)
		{
			string[] directories, files;
			System.Collections.ArrayList availableTypes = new ArrayList();

			directories = Directory.GetDirectories(path);
			files = Directory.GetFiles(path);

			for(Int32 directoryIndex = 0; (directoryIndex < directories.Length); directoryIndex++)
			{
				// Subfolder results are added before this folder's own files.
				Type[] types = SearchForModules(directories[directoryIndex], moduleType);

				for(Int32 typeIndex = 0; (typeIndex < types.Length); typeIndex++)
				{
					availableTypes.Add(types[typeIndex]);
				}
			}

			for(Int32 fileIndex = 0; (fileIndex < files.Length); fileIndex++)
			{
				// ToLower makes the extension test case-insensitive, so ".DLL" also matches.
				if(files[fileIndex].ToLower().EndsWith(".dll"))
				{
					// A DLL that fails to load, or whose types cannot be read, is skipped silently
					// along with all the types it holds.
					try
					{
						Assembly application = Assembly.LoadFrom(files[fileIndex]);
						if(application != null)
						{
							Type[] assemblyTypes = application.GetTypes();

							for(Int32 assemblyTypeIndex = 0; (assemblyTypeIndex < assemblyTypes.Length); assemblyTypeIndex++)
							{
								// IsSubclassOf excludes a type itself, so moduleType is never
								// returned, only its subclasses.
								if(assemblyTypes[assemblyTypeIndex].IsSubclassOf(moduleType) && 
									assemblyTypes[assemblyTypeIndex].IsSubclassOf(typeof(LVModule)))
								{
									availableTypes.Add(assemblyTypes[assemblyTypeIndex]);
								}
							}
						}
					}
					catch
					{
					}
				}
			}
			return (Type[])availableTypes.ToArray(typeof(System.Type));
		}
		/// <summary>
		/// Same filter as SearchForModules, but files in subfolders are ignored.
		/// </summary>
		public Type[] SearchForModulesInCurrentDirectory(string path, System.Type moduleType)
		{
			string[] files;
			System.Collections.ArrayList availableTypes = new ArrayList();


			files = Directory.GetFiles(path);

			for(Int32 fileIndex = 0; (fileIndex < files.Length); fileIndex++)
			{
				if(files[fileIndex].ToLower().EndsWith(".dll"))
				{
					try
					{
						Assembly application = Assembly.LoadFrom(files[fileIndex]);
						if(application != null)
						{
							Type[] assemblyTypes = application.GetTypes();

							for(Int32 assemblyTypeIndex = 0; (assemblyTypeIndex < assemblyTypes.Length); assemblyTypeIndex++)
							{
								if(assemblyTypes[assemblyTypeIndex].IsSubclassOf(moduleType) && 
									assemblyTypes[assemblyTypeIndex].IsSubclassOf(typeof(LVModule)))
								{
									availableTypes.Add(assemblyTypes[assemblyTypeIndex]);
								}
							}
						}
					}
					catch
					{
					}
				}
			}
			return (Type[])availableTypes.ToArray(typeof(System.Type));
		}
	}
}
