using System;
using System.Reflection;

namespace RaltaLia.AcqInterfaces
{
	/// <summary>
	/// Summary description for LVAcqFactory.
	/// </summary>
	internal class LVAcqFactory
	{
		/// <summary>
		/// Loads the plug-in in this domain to read its title and types, then creates the first
		/// IFactory implementation inside a new domain named after that title.
		/// </summary>
		public static IFactory CreateInstance(string assemblyPath)
		{
				//load the assembly
				Assembly assembly = Assembly.LoadFrom(assemblyPath);

				//get the product name
				string productName = ((AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;

				//get the domain base path
				string[] tabStr=assemblyPath.Split('\\');
				string path=tabStr[tabStr.Length-1];
				// Strips the file name, keeping the trailing backslash, e.g. C:\a\b.dll becomes
				// C:\a\.
				assemblyPath=assemblyPath.Remove(assemblyPath.Length-path.Length, path.Length);

				//create the new app domain
				AssemblyName assemblyName = assembly.GetName();
				string assemblyShortName = assemblyName.Name;

				AppDomainSetup appDomainSetup = new AppDomainSetup();
				appDomainSetup.ApplicationBase = @"file:///" + assemblyPath;

				System.Security.Policy.Evidence adevidence = AppDomain.CurrentDomain.Evidence; 
				AppDomain newDomain = AppDomain.CreateDomain(productName, adevidence, appDomainSetup);
				newDomain.InitializeLifetimeService();
				newDomain.Load(assemblyName);
				
                //look if the class we're looking for is loadable (if it's in this assembly)
				Type factoryType=typeof(IFactory);			
			
				Type[] alltypes=assembly.GetTypes();
				string classtoload=String.Empty;
				foreach(Type type in alltypes)
				{
					//load the instance
					if (factoryType.IsAssignableFrom(type))	
					{
						// Only the first matching type is used; if none matches, the class name
						// stays empty.
						classtoload=type.FullName;
						break;
					}
				}
				// The returned object is a proxy, so calls cross into the plug-in domain.
				return (IFactory) newDomain.CreateInstanceAndUnwrap(assemblyShortName, classtoload);
		}		
	}
}
