using System;
using System.Net;
using System.Net.Sockets;

namespace RaltaLia.Net
{
    /// <summary>
    /// Base of the TCP endpoints: it raises the receive and error events with itself as sender.
    /// </summary>
    internal abstract class LVTcpBase
    {
        /// <summary>
        /// Raised with the bytes received
        /// </summary>
        public event ReceiveHandler DataReceived;
        /// <summary>
        /// Raised with the exception thrown during a communication
        /// </summary>
        public event ErrorHandler ErrorOccurred;

        protected virtual void OnDataReceived(LVTcpClientArgs e)
        {
            if (DataReceived != null)
                DataReceived(this, e);
        }

        protected virtual void OnErrorOccurred(Exception e)
        {
            if (ErrorOccurred != null)
                ErrorOccurred(this, e);
        }

        /// <summary>
        /// A TCP port of this machine that is free at the time of the call, chosen by the system.
        /// </summary>
        public static int FindAvailablePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
