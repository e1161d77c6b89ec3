/*
 * Defines the JSON shapes for VPM patch subscriptions. VpmSubscribePatchData is the body sent to
 * subscribe: vpm_data lists the chosen packages as VPMSubscriptionData entries, each with id,
 * version and product name. Alongside these it carries connection ids, trigger flags, score
 * thresholds, silent parameters and Intune or SCCM deployment lists. VpmSubscriptionDetailsData
 * holds one stored subscription with a single vpm_id, status and timestamps. Both implement
 * ISubscribePatchData. Unlike the SPS classes, neither carries a CVSS4 score.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public class VpmSubscribePatchData : ISubscribePatchData
    {
        /// <summary>
        /// Only these two lists are created here, so callers can Add to them at once. The Intune
        /// and SCCM lists stay null until assigned or deserialized.
        /// </summary>
        public VpmSubscribePatchData()
        {
            VPMSubscriptionData = new List<VPMSubscriptionData>();
            ConnectionIds = new List<int>();
        }

        [JsonProperty("always_trigger")]
        public string AlwaysTrigger { get; set; }

        /// <summary>
        /// This class carries both a single connection_id string and the connection_details list of
        /// int ids.
        /// </summary>
        [JsonProperty("connection_id")]
        public string ConnectionId { get; set; }

        /// <summary>
        /// The int scores keep 0 when the JSON holds null, and they are always written, as 0 if
        /// never set.
        /// </summary>
        [JsonProperty("vuln_cvss3_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCvss3Score { get; set; }

        [JsonProperty("vuln_criticality", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCriticality { get; set; }

        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityThreatScore { get; set; }

        [JsonProperty("force_trigger")]
        public string ForceTrigger { get; set; }

        [JsonProperty("custom_naming")]
        public string CustomNaming { get; set; }

        [JsonProperty("silent_param")]
        public string SilentParam { get; set; }

        [JsonProperty("connection_details")]
        public List<int> ConnectionIds { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// Each entry names one VPM package and version to subscribe to. The top-level Version
        /// belongs to the subscription itself.
        /// </summary>
        [JsonProperty("vpm_data")]
        public List<VPMSubscriptionData> VPMSubscriptionData { get; set; }

        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> IntuneAssignmentConnections  { get; set; }
        
        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments  { get; set; }
    }

    /// <summary>
    /// Holds the details of one stored VPM subscription. It adds status, publish_asap,
    /// silent_switches and created/updated timestamps, all strings, and names its package by a
    /// single vpm_id rather than a list.
    /// </summary>
    public class VpmSubscriptionDetailsData : ISubscribePatchData
    {
        [JsonProperty("always_trigger")]
        public string AlwaysTrigger { get; set; }

        [JsonProperty("connection_id")]
        public string ConnectionId { get; set; }

        [JsonProperty("created_on")]
        public string CreatedOn { get; set; }

        [JsonProperty("publish_asap")]
        public string PublishAsap { get; set; }

        [JsonProperty("silent_switches")]
        public string SilentSwitches { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("updated_on")]
        public string UpdatedOn { get; set; }

        [JsonProperty("vuln_cvss3_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCvss3Score { get; set; }

        [JsonProperty("vuln_criticality", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCriticality { get; set; }

        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityThreatScore { get; set; }

        [JsonProperty("custom_naming")]
        public string CustomNaming { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }
        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> IntuneAssignmentConnections { get; set; }
        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments  { get; set; }
    }

    /// <summary>
    /// Holds one item of the vpm_data list sent when subscribing.
    /// </summary>
    public class VPMSubscriptionData
    {
        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }
    }
}
