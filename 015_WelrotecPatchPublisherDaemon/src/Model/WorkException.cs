/*
 * Internal, serializable exceptions WorkException and its WorkExecutionException subtype, each
 * offering the usual message, inner-exception and deserialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Model
{
    [Serializable]
    class WorkException : Exception
    {
        public WorkException()
        {
        }

        public WorkException(string message) : base(message)
        {
        }

        public WorkException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when a serialized exception is rebuilt; it restores the exception's state from
        /// SerializationInfo through the base constructor.
        /// </summary>
        protected WorkException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// A catch for WorkException also catches this subtype, so a more specific handler must come
    /// first.
    /// </summary>
    [Serializable]
    class WorkExecutionException : WorkException
    {
        public WorkExecutionException()
        {
        }

        public WorkExecutionException(string message) : base(message)
        {
        }

        public WorkExecutionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected WorkExecutionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
