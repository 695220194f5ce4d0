namespace RaltaLia.Acq
{
    using System.Runtime.Remoting.Lifetime;
    using System;

    /// <summary>
    /// Lease sponsor for remoted objects. Each time a lease asks for renewal, it is extended by 365
    /// days.
    /// </summary>
    class LVSponsor : System.MarshalByRefObject, ISponsor
	{
		//sponsorFromServer est un simple sponsor, on peut en mettre autant qu'on veut
		//chaque sponsor est call√© un count-down et met √† jour le lease time
		public TimeSpan Renewal(ILease lease)
		{
			return (TimeSpan.FromDays(365));
		}
		//AppDomain.CreateInstance called on Process A to create a new remoteObject
		//(chapitre 19) initializes the InitializeLifetimeService in methode Invoke-
		//Member using the LifetimeService value returned in step 2.
		//Pour r√©cuperer le sponsor sur l'objet remote object, il faut surcharger la
		//methode InitializeLifetimeService dans la class remoteObject afin de
		//retourner null.
		public override object InitializeLifetimeService()
		{
			// A null lifetime service means this sponsor's own lease never expires, so it stays
			// reachable when leases call back for renewal.
			return null;
		} 
    }
}
