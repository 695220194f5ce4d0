/*
 * Remotable factory that hands out the graph instrument, or a proxy around its main form, chosen
 * by the short name of the requested interface. For IInstrument it returns the running LVGraph
 * application; for IWindowsFormProxy it wraps that application's MainForm in an LVGraphFormProxy.
 * Any other name throws.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVGraph
{
	public sealed class LVGraphFactory : MarshalByRefObject, IFactory
	{
		private Hashtable mRemoteObjects=new Hashtable();

		public LVGraphFactory()
		{
			Trace.WriteLine("Création d'une instance de "+GetType().FullName);
		}
	
		public object CreateInstance(Type interfaceType, object[] args)
		{	
			string nomInterface=interfaceType.Name;
			object o=null;

			// Only Type.Name is compared, so the namespace of the requested interface plays no
			// part.
			switch(nomInterface)
			{
				case "IInstrument":	o=(LVGraph)LVApp.GetApp(typeof(LVGraph));
									break;
				case "IWindowsFormProxy":
									Form f=LVGraph.GetApp().MainForm;
									// With no main form, the method returns null instead of a
									// proxy.
									if(f!=null)
										o=new LVGraphFormProxy(f);
									break;
				default:			throw (new Exception("Le type "+interfaceType.FullName+" n'est pas connu de "+GetType().FullName));
			}
			return o;
		}
		

		public object GetInstanceOf(Type type)
		{
			throw new NotImplementedException();
		}
	

		// Création d'un nouvel enregistrement
		public object CreateMultiInstance(Type type , int index , object[] args)
		{
			// Returns null whatever the arguments.
			return null;
		}
		
		public object GetMultiInstanceOf(Type type , int index)
		{
			throw new NotImplementedException();
		}
		
		public int GetNbInstance(Type type)
		{
			throw new NotImplementedException();
		}	
		
		public void RemoveInstance(Type type, int index)
		{
			throw new NotImplementedException();
		}

		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting runtime never expires this object.
			return null; // L'objet ne "vit" que par les références du Client.
		}

	}
}
