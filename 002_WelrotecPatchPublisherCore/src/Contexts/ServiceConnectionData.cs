/*
 * Holds a service connection's name and host name as plain settable strings.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class ServiceConnectionData
    {
        public string ServiceConnectionName { get; set; }
        public string ServiceHostName { get; set; }

        public ServiceConnectionData(string serviceConnectionName, string serviceHostName)
        {
            ServiceConnectionName = serviceConnectionName;
            ServiceHostName = serviceHostName;
        }
    }
}
