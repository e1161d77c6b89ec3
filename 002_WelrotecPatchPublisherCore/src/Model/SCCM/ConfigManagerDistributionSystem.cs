using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.SCCM
{
    public class ConfigManagerDistributionSystem : IDistributionSystem
    {
        public string ConnectionName { get; set; }

        /// <summary>
        /// Fixed id of the ConfigMgr plug-in (013). Computed, so it is not read from JSON.
        /// </summary>
        public string PluginId => "94846A8F-D51E-4AC1-A647-A5B0F6164440";

        public string ConnectionSettings { get; set; }

        public DistributionSystemType DistributionType => DistributionSystemType.SCCMConnection;

        /// <summary>
        /// Host name of the SMS provider that serves the AdminService.
        /// </summary>
        [JsonProperty("server_id")]
        public string ServerId { get; set; }

        [JsonProperty("site_code")]
        public string SiteCode { get; set; }

        /// <summary>
        /// A ServerPlatformAuthenticationType value; also the index in the auth type combo box.
        /// </summary>
        [JsonProperty("distribution_auth_type")]
        public int DistributionAuthType { get; set; }

        /// <summary>
        /// AuthCredentials keeps the password encrypted.
        /// </summary>
        [JsonProperty("distribution_auth_credentials")]
        public AuthCredentials DistributionAuthCredentialsValue { get; set; }

        [JsonProperty("content_location_path")]
        public string ContentLocationPath { get; set; }

        [JsonProperty("content_location_auth_type")]
        public int ContentLocationAuthType { get; set; }

        [JsonProperty("content_auth_credentials")]
        public AuthCredentials ContentAuthCredentialsValue { get; set; }

        [JsonProperty("use_secure_connection")]
        public bool UseSecureConnection { get; set; }

        /// <summary>
        /// The content share is reached with the distribution credentials.
        /// </summary>
        [JsonProperty("use_distribution_credentials")]
        public bool UseDistributionCredentials { get; set; }

        [JsonProperty("deployment_configuration")]
        public DeploymentConfiguration DeploymentConfiguration { get; set; }

        public ConfigManagerDistributionSystem()
        { }

        public ConfigManagerDistributionSystem(string connectionName, string serverId, string siteCode,
            int distributionAuthType, string distributionUserName, string distributionPassword,
            string contentLocationPath, int contentLocationAuthType, string contentUserName, string contentPassword,
            bool useSecureConnection)
        {
            this.ConnectionName = connectionName;
            this.ServerId = serverId;
            this.SiteCode = siteCode;
            this.DistributionAuthType = distributionAuthType;
            // Through the Password setter, so the passwords are stored encrypted immediately.
            this.DistributionAuthCredentialsValue = new AuthCredentials { Username = distributionUserName, Password = distributionPassword };
            this.ContentLocationPath = contentLocationPath;
            this.ContentLocationAuthType = contentLocationAuthType;
            this.ContentAuthCredentialsValue = new AuthCredentials { Username = contentUserName, Password = contentPassword };
            this.UseSecureConnection = useSecureConnection;
        }
    }
}
