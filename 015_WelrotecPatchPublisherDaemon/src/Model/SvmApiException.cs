/*
 * Public, serializable exception types SvmApiException and its SvmApiAuthenticationException
 * subtype, each offering the usual message, inner-exception and deserialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Model
{
    [Serializable]
    public class SvmApiException : Exception
    {
        public SvmApiException()
        {
        }

        public SvmApiException(string message) : base(message)
        {
        }

        public SvmApiException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SvmApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Derives from SvmApiException, so a catch for the base also takes this one. A handler that
    /// treats it differently must be placed before the base catch.
    /// </summary>
    [Serializable]
    public class SvmApiAuthenticationException : SvmApiException
    {
        public SvmApiAuthenticationException()
        {
        }

        public SvmApiAuthenticationException(string message) : base(message)
        {
        }

        public SvmApiAuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SvmApiAuthenticationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
