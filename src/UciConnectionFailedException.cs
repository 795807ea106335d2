/*
 * Reports a failed connection attempt with an integer reason code alongside the usual message and
 * inner exception; since it derives from UciNotConnectedException, handlers for that type also
 * catch it. The code survives serialization because GetObjectData stores it under a fixed key
 * before the base data, and the protected constructor reads it back under that same key, so both
 * strings must stay identical.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using de.cyteren.integration.uci.net.v210;

namespace de.cyteren.integration.uci.net.v21.client
{
    [Serializable]
    public class UciConnectionFailedException : UciNotConnectedException, ISerializable
    {
        /// <summary>
        /// Known reason codes run 1 to 6; the constructors store any int without checking it
        /// against this list.
        /// </summary>
        public static class Codes
        {
            public const int TRANSPORT_FAILURE = 1;
            public const int UNKNOWN_HOST = 2;
            public const int AUTHENTICATION_FAILED = 3;
            public const int NO_UCI_SERVER = 4;
            public const int LOGIN_FAILED = 5;
            public const int SETTING_SERVICES_FAILED = 6;
        }

        private int code;
        public int Code { get { return code; } }

        public UciConnectionFailedException(int code) : base()
        {
            this.code = code;
        }

        public UciConnectionFailedException(int code, String message) : base(message)
        {
            this.code = code;
        }

        public UciConnectionFailedException(int code, String message, Exception innerException) : base(message, innerException)
        {
            this.code = code;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("UciConnectionFailedException.Code", this.code);
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Used when deserializing; GetInt32 throws SerializationException if the stream holds no
        /// entry under the code key.
        /// </summary>
        protected UciConnectionFailedException(
            SerializationInfo info,
            StreamingContext context
            ) : base(info, context)
        {
            this.code = info.GetInt32("UciConnectionFailedException.Code");
        }
    }
}
