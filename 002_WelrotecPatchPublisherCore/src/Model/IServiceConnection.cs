/*
 * Describes a service connection and the JSON keys its properties are written under. The kind enum
 * carries display names.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model
{
    /// <summary>
    /// Values start at 1, so an unset value of 0 matches no kind.
    /// </summary>
    public enum ServiceConnectionType
    {
        [Description("AdminStudio Service Connection")]
        AdminStudio = 1,

        [Description("Service Now")]
        ServiceNow = 2
    }

    /// <summary>
    /// Name, host and monitored directory can be set. ServiceType is read-only.
    /// </summary>
    public interface IServiceConnection
    {
        [JsonProperty("connection_name")]
        string ConnectionName { get; set; }

        [JsonProperty("host_name")]
        string HostName { get; set; }

        [JsonProperty("monitored_directory_path")]
        string MonitoredDirectoryPath { get; set; }

        [JsonProperty("service_type")]
        ServiceConnectionType ServiceType { get; }
    }
}
