// Stand-in for the UCI.NET v210 API assembly: the exception thrown when a request finds no connection.
using System;
using System.Runtime.Serialization;

namespace de.cyteren.integration.uci.net.v210
{
    [Serializable]
    public class UciNotConnectedException : Exception
    {
        public UciNotConnectedException() : base()
        {
        }

        public UciNotConnectedException(String message) : base(message)
        {
        }

        public UciNotConnectedException(String message, Exception innerException) : base(message, innerException)
        {
        }

        protected UciNotConnectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
