/*
 * Wraps ServiceConnectionData as an IServiceConnectionContext for a connection test.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class ServiceConnectionTestConnectionContext : IServiceConnectionContext
    {
        public ServiceConnectionData ServiceConnectionData { get; }

        /// <summary>
        /// Stored as given and fixed afterwards.
        /// </summary>
        public ServiceConnectionTestConnectionContext(ServiceConnectionData serviceConnectionData)
        {
            ServiceConnectionData = serviceConnectionData;
        }
    }
}
