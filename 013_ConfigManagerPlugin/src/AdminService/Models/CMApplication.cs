using Newtonsoft.Json;
using System;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents the SMS_ApplicationLatest model exposed by SCCM AdminService
    /// </summary>
    public class CMApplication
    {
        /// <summary>
        /// Unique ID of the application
        /// </summary>
        [JsonProperty("ModelName")]
        public string ModelName { get; set; }

        /// <summary>
        /// Display name of the application
        /// </summary>
        [JsonProperty("LocalizedDisplayName")]
        public string LocalizedDisplayName { get; set; }

        /// <summary>
        /// Localized description of the application
        /// </summary>
        [JsonProperty("LocalizedDescription")]
        public string LocalizedDescription { get; set; }

        /// <summary>
        /// Manufacturer of the application (optional)
        /// </summary>
        [JsonProperty("Manufacturer")]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Version of the application (optional)
        /// </summary>
        [JsonProperty("SoftwareVersion")]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// XML definition of the application (SDMPackage)
        /// </summary>
        [JsonProperty("SDMPackageXML")]
        public string SDMPackageXML { get; set; }

        /// <summary>
        /// ConfigurationItem ID of the application
        /// </summary>
        [JsonProperty("CI_ID")]
        public int CI_ID { get; set; }

        /// <summary>
        /// Unique ID of the application
        /// </summary>
        [JsonProperty("CI_UniqueID")]
        public string CI_UniqueID { get; set; }

        /// <summary>
        /// Whether the application is expired
        /// </summary>
        [JsonProperty("IsExpired")]
        public bool IsExpired { get; set; }

        /// <summary>
        /// Whether the application is superseded
        /// </summary>
        [JsonProperty("IsSuperseded")]
        public bool IsSuperseded { get; set; }

        /// <summary>
        /// The version of the SDMPackage format
        /// </summary>
        [JsonProperty("SDMPackageVersion")]
        public int SDMPackageVersion { get; set; }

        /// <summary>
        /// Whether this is the latest version of the application
        /// </summary>
        [JsonProperty("IsLatest")]
        public bool IsLatest { get; set; }

        /// <summary>
        /// Whether the application is enabled
        /// </summary>
        [JsonProperty("IsEnabled")]
        public bool IsEnabled { get; set; } = true;
    }
}
