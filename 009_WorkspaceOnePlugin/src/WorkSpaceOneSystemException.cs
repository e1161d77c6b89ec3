/*
 * Exception type the plugin raises for its own checks, such as an unsupported package extension or
 * empty mandatory properties. It adds nothing beyond the standard exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace WorkspaceOnePlugin
{
#pragma warning disable S3925 // "ISerializable" should be implemented correctly
    [Serializable]
#pragma warning restore S3925 // "ISerializable" should be implemented correctly
#pragma warning disable S3871 // Exception types should be "public" The reason for this is that PP comes from different context and it is declared as public class in manifest.cs
    internal class WorkspaceOneSystemException : Exception
#pragma warning restore S3871 // Exception types should be "public"
    {
        public WorkspaceOneSystemException()
        {
        }

        public WorkspaceOneSystemException(string message) : base(message)
        {
        }

        public WorkspaceOneSystemException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor paired with [Serializable]; it lets the runtime rebuild the
        /// exception from SerializationInfo.
        /// </summary>
        protected WorkspaceOneSystemException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
