using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model
{
    public class WsusDistributionSystem : IDistributionSystem
    {
        public string ConnectionName { get; set; }

        /// <summary>
        /// Fixed id of the WSUS plug-in (016). Computed, so it is not read from JSON.
        /// </summary>
        public string PluginId => "D7877485-9B65-46F7-90AE-3C3EF0A9B819";

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.Wsus;

        /// <summary>
        /// Host name of the update server, without scheme or port.
        /// </summary>
        [JsonProperty("server")]
        public string Server { get; set; }

        [JsonProperty("use_secure_connection")]
        public bool UseSecureConnection { get; set; }

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("package_file_cleanup")]
        public bool PackageFileCleanup { get; set; }

        [JsonProperty("external_signing")]
        public bool ExternalSigning { get; set; }

        /// <summary>
        /// Names of the computer target groups that published updates are approved for.
        /// </summary>
        [JsonProperty("target_groups")]
        public string[] TargetGroups { get; set; }

        public WsusDistributionSystem()
        { }

        public WsusDistributionSystem(string connectionName, string server, bool useSecureConnection, int port)
        {
            this.ConnectionName = connectionName;
            this.Server = server;
            this.UseSecureConnection = useSecureConnection;
            this.Port = port;
        }
    }
}
