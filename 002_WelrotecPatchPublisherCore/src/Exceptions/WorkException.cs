/*
 * Serializable exception pair in the standard constructor shape, each passing its arguments
 * unchanged to the base. WorkExecutionException derives from WorkException, so catching
 * WorkException covers both.
 */
namespace Welrotec.PatchPublisher.Core.Exceptions
{
    using System;

    [Serializable]
    public class WorkException : Exception
    {
        public WorkException() : base()
        {
        }

        public WorkException(string message) : base(message)
        {
        }

        public WorkException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor, used to rebuild the exception from stored data.
        /// </summary>
        protected WorkException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
    /// <summary>
    /// Adds no members; catch it alone to handle only execution failures.
    /// </summary>
    [Serializable]
    public class WorkExecutionException : WorkException
    {
        public WorkExecutionException() : base()
        {
        }

        public WorkExecutionException(string message) : base(message)
        {
        }

        public WorkExecutionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected WorkExecutionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

}
