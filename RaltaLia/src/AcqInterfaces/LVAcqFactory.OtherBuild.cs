using System;
using RaltaLia.GarmeTec.Acq;

namespace RaltaLia.AcqInterfaces
{
	/// <summary>
	/// This internal class is used to instanciate the Acquisition specific class
	/// through the Factory interface
	/// </summary>
	internal class LVAcqFactory
	{
		/// <summary>
		/// Create an instance of an Acquisition component inside a specific appDomain
		/// </summary>
		/// <param name="assemblyPath">Path of the assembly</param>
		/// <returns>An instance of the acquisition class</returns>
		public static IFactory CreateInstance(string assemblyPath)
		{
			// Load the assembly and read its title
			System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
			// Throws if the assembly has no AssemblyTitle attribute, because element [0] of an
			// empty array is read. The title becomes the new domain's friendly name.
			string title = ((System.Reflection.AssemblyTitleAttribute)assembly
				.GetCustomAttributes(typeof( System.Reflection.AssemblyTitleAttribute ),false)[0]).Title;

			// Extracts the path to the acquisition components library
			string[] s = assemblyPath.Split('\\');
			string fileName = s[s.Length-1];
			// Strips the file name so only the directory, with its trailing backslash, remains.
			// Only backslash separators are handled.
			assemblyPath = assemblyPath.Remove(assemblyPath.Length - fileName.Length, fileName.Length);

			// Get the assembly name
			System.Reflection.AssemblyName assemblyName = assembly.GetName();
			string name = assemblyName.Name;

			// Define the AppDomain in which to load the acquisition system
			AppDomainSetup domainInfo = new AppDomainSetup();
			domainInfo.ApplicationBase = "file:///" + assemblyPath;
			System.Security.Policy.Evidence domainEvidence = System.AppDomain.CurrentDomain.Evidence;
			AppDomain domain = AppDomain.CreateDomain(title, domainEvidence, domainInfo);
			domain.InitializeLifetimeService();

			// Load specific type in another AppDomain
			domain.Load(assemblyName);

			// Find the name of the component implementing the IFactory AppDomain
			Type t = typeof(IFactory);
			Type[] types = assembly.GetTypes();
			string typeName = string.Empty;
			// The first type assignable to IFactory wins. The interface itself is also assignable,
			// so the order of GetTypes can matter. If nothing matches, typeName stays empty and
			// CreateInstanceAndUnwrap fails.
			foreach (Type aType in types)
			{
				if (t.IsAssignableFrom(aType))
				{
					typeName = aType.FullName;
					break;
				}
			}
			
			// The returned object lives in the other AppDomain. Calls on it go through a remoting
			// proxy.
			return (IFactory)domain.CreateInstanceAndUnwrap(name, typeName);
		}
	}
}
