using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;

namespace Welrotec.PatchPublisher.Core.Model
{
    /// <summary>
    /// An AdminStudio service connection as the settings keep it: its name and host, and the
    /// monitored directory that packages are copied to.
    /// </summary>
    public class ServiceConnection : IServiceConnection
    {
        public ServiceConnection()
        {
        }

        public ServiceConnection(string connectionName, string hostName)
        {
            ConnectionName = connectionName;
            HostName = hostName;
        }

        [JsonProperty("connection_name")]
        public string ConnectionName { get; set; }

        [JsonProperty("host_name")]
        public string HostName { get; set; }

        [JsonProperty("monitored_directory_path")]
        public string MonitoredDirectoryPath { get; set; }

        [JsonProperty("monitored_directory_enabled")]
        public bool MonitoredDirectoryEnabled { get; set; }

        [JsonProperty("monitored_directory_settings")]
        public MonitoredDirectoryContext MonitoredDirectorySettings { get; set; }

        [JsonProperty("service_type")]
        public ServiceConnectionType ServiceType { get; set; } = ServiceConnectionType.AdminStudio;
    }
}
