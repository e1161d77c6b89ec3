using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace TaniumPlugin.Models
{
    /// <summary>
    /// Body of the Deploy deployments call: an ongoing deployment of one software package to
    /// computer groups.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TaniumDeployData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int ContentSetId { get; set; }
        public int SoftwarePackageId { get; set; }
        public int DeployedObjectEditId { get; set; }
        /// <summary>"update" or "installOrUpdate".</summary>
        public string Operation { get; set; }
        public Target Target { get; set; }
        /// <summary>"ongoing" or "single".</summary>
        public string Type { get; set; }
        public bool UseTaniumClientTimeZone { get; set; }
        public DateTime StartTime { get; set; }
        public bool Restart { get; set; }
        public bool DownloadImmediately { get; set; }
        public bool EussAvailableBeforeStart { get; set; }
        public bool OverrideMaintenanceWindows { get; set; }
        public string StatusLabel { get; set; }
        public string PreNotification { get; set; }
        public string PostNotification { get; set; }
        /// <summary>IANA name of the publisher's time zone.</summary>
        public string IssuerTimezone { get; set; }
    }

    /// <summary>
    /// Who a deployment reaches; the member names are the JSON names.
    /// </summary>
    public class Target
    {
        public List<int> computerGroupIds { get; set; }
        public List<int> questionGroupIds { get; set; }
        public List<int> limitingGroupIds { get; set; }
    }

    /// <summary>
    /// Body of the content set creation call.
    /// </summary>
    public class ContentSetModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
