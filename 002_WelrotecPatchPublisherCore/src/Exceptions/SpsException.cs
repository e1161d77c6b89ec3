/*
 * Two serializable exception types with the standard four constructors, each passing its arguments
 * straight to the base. SdpException derives from SpsException, so a handler for SpsException also
 * catches it.
 */
namespace Welrotec.PatchPublisher.Core.Exceptions
{
    using System;

    [Serializable]
    public class SpsException : Exception
    {
        public SpsException() : base()
        {
        }

        public SpsException(string message) : base(message)
        {
        }

        public SpsException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, as [Serializable] exceptions require.
        /// </summary>
        protected SpsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Adds no members; only its type tells it apart from SpsException.
    /// </summary>
    [Serializable]
    public class SdpException : SpsException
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

        protected SdpException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

}
