using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents the SMS_DeploymentTypeLatest model exposed by SCCM AdminService
    /// </summary>
    public class CMDeploymentType
    {
        /// <summary>
        /// ConfigurationItem ID of the deployment type
        /// </summary>
        [JsonProperty("CI_ID")]
        public int CI_ID { get; set; }

        /// <summary>
        /// Unique ID of the deployment type
        /// </summary>
        [JsonProperty("CI_UniqueID")]
        public string CI_UniqueID { get; set; }

        /// <summary>
        /// Unique identifier of the deployment type
        /// </summary>
        [JsonProperty("ModelName")]
        public string ModelName { get; set; }

        /// <summary>
        /// Technology of the deployment type (Script, WindowsInstaller, etc.)
        /// </summary>
        [JsonProperty("Technology")]
        public string Technology { get; set; }

        /// <summary>
        /// Whether the deployment type is enabled
        /// </summary>
        [JsonProperty("IsEnabled")]
        public bool IsEnabled { get; set; }
    }
}
