/*
 * Exception types for the package publishing step. `SdpException` derives from `SpsException`, so
 * a handler for `SpsException` also catches package build failures. Each type has the usual
 * message, inner-exception and serialization constructors needed by `[Serializable]`.
 */
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.SPS
{
    [Serializable]
    internal class SpsException : Exception
    {
        public SpsException()
        {
        }

        public SpsException(string message) : base(message)
        {
        }

        public SpsException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SpsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    [Serializable]
    internal class SdpException : SpsException
    {
        public SdpException()
        {
        }

        public SdpException(string message) : base(message)
        {
        }

        public SdpException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SdpException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
