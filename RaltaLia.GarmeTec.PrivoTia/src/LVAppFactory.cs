/*
 * Implements IFactory as a remotable object. Its creation and lookup methods all return null,
 * GetNbInstance reports zero and RemoveInstance does nothing. InitializeLifetimeService returning
 * null gives the object an infinite lease, so .NET Remoting never disconnects it for lease expiry.
 */
using System;
using System.Collections;
using RaltaLia.AcqInterfaces;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace RaltaLia.GarmeTec.PrivoTia
{
    public class LVAppFactory : System.MarshalByRefObject, IFactory
    {
        private Hashtable mRemoteObjects = new Hashtable();

        public LVAppFactory()
        { }

        #region IFactory Members

        /// <summary>
        /// Virtual, so a derived factory can supply real instances.
        /// </summary>
        public virtual object CreateInstance(System.Type interfaceType, object[] args) 
        {
            return null;
        }

        public object GetInstanceOf(System.Type type)
        {
            return null;
        }

        public object CreateMultiInstance(System.Type type, int index, object[] args)
        {
            return null;
        }

        public object GetMultiInstanceOf(System.Type type, int index)
        {
            return null;
        }

        public int GetNbInstance(System.Type type)
        {
            return 0;
        }

        public void RemoveInstance(Type type, int index)
        {
        }

        #endregion

        #region Service level management

        public override object InitializeLifetimeService() 
        {
            return null;
        }

        #endregion
    }
}
