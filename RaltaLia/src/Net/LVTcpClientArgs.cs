using System;

namespace RaltaLia.Net
{
    /// <summary>
    /// Arguments of a TCP receive: the bytes received, in ByteBufferArray
    /// </summary>
    internal class LVTcpClientArgs : EventArgs
    {
        private byte[] byteBufferArray;

        public LVTcpClientArgs(byte[] buffer)
        {
            byteBufferArray = buffer;
        }

        public byte[] ByteBufferArray
        {
            get
            {
                return byteBufferArray;
            }
        }
    }
}
