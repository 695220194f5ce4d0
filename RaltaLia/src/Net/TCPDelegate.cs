using System;

namespace RaltaLia.Net
{
    /// <summary>
    /// Handler used to process TCP receive
    /// </summary>
    /// <param name="tcpObject">The TCPBase responsible for this event</param>
    /// <param name="e">Arguments containing data in ByteBufferArray</param>
    internal delegate void ReceiveHandler(LVTcpBase tcpObject, LVTcpClientArgs e);
    /// <summary>
    /// Handler used to process error throw during TCP communications
    /// </summary>
    /// <param name="tcpObject">The TCPBase responsible for this event</param>
    /// <param name="e">Arguments containing exception information</param>
    internal delegate void ErrorHandler(LVTcpBase tcpObject, Exception e);
    /// <summary>
    /// Handler used to process a new connection on a TCP socket
    /// </summary>
    /// <param name="client"></param>
    internal delegate void ConnectionRequestHandler(System.Net.Sockets.Socket client);
}
