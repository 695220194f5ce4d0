/*
 * Carries the new ConnectState to connection-change handlers; the value is fixed at construction
 * and only readable afterwards.
 */
using System;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Summary description for ConnectEventArgs.
	/// </summary>
    internal class ConnectEventArgs : EventArgs
	{
		private ConnectState connectState;
		public ConnectEventArgs(ConnectState newState)
		{
			this.connectState = newState;
		}
		public ConnectState State {get{return connectState;}}
	}
}
