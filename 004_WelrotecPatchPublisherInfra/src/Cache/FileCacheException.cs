/*
 * Exception type for the file cache, carrying a message and an optional inner exception; the
 * protected constructor lets binary serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Infra.Cache
{
    [Serializable]
    public class FileCacheException : Exception
    {
        public FileCacheException()
        {
        }

        public FileCacheException(string message) : base(message)
        {
        }

        public FileCacheException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected FileCacheException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
