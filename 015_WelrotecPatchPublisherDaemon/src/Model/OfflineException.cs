/*
 * Internal, serializable exception derived from NotImplementedException, so any handler catching
 * NotImplementedException or one of its bases also catches this type.
 */
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Model
{
    [Serializable]
    class OfflineException : NotImplementedException
    {
        public OfflineException()
        {
        }

        public OfflineException(string message) : base(message)
        {
        }

        public OfflineException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected OfflineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
