/*
 * Defines the JSON shapes for subscribing to template-based patches and for one stored
 * subscription's details. SpsSubscribePatchData is the request-side body: it lists the chosen
 * templates in sps_data, each an SpsTemplateData with its own id, name and version, together with
 * connection ids, trigger flags, score thresholds and Intune or SCCM deployment lists.
 * SpsSubscriptionDetailsData holds a single subscription as returned. It has one connection_id
 * string, plus status, timestamps and switches, and no template list. Flags and timestamps travel
 * as strings, while the four score fields are ints.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Template
{
    public class SpsSubscribePatchData : ISupportPatchSubscription
    {
        /// <summary>
        /// Both lists start empty so that callers can Add templates and connection ids without a
        /// null check. When Newtonsoft.Json fills an instance, it can add to these existing lists.
        /// IntuneAssignmentConnections and SCCMDeployments get no instance here, so they stay null
        /// until they are set or read from JSON.
        /// </summary>
        public SpsSubscribePatchData()
        {
            SpsTemplateData = new List<SpsTemplateData>();
            ConnectionIds = new List<int>();
        }

        [JsonProperty("always_trigger")]
        public string AlwaysTrigger { get; set; }


        /// <summary>
        /// The score fields are ints, so NullValueHandling.Ignore only keeps a JSON null from
        /// replacing the value, which stays 0. On output each score is always written, and an unset
        /// threshold goes out as 0.
        /// </summary>
        [JsonProperty("vuln_cvss3_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCvss3Score { get; set; }

        [JsonProperty("vuln_cvss4_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCvss4Score { get; set; }

        [JsonProperty("vuln_criticality", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCriticality { get; set; }

        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityThreatScore { get; set; }

        [JsonProperty("force_trigger")]
        public string ForceTrigger { get; set; }

        [JsonProperty("custom_naming")]
        public string CustomNaming { get; set; }

        /// <summary>
        /// The connection_details key carries a list of integer connection ids. The details class
        /// below instead carries a single connection_id string.
        /// </summary>
        [JsonProperty("connection_details")]
        public List<int> ConnectionIds { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("sps_data")]
        public List<SpsTemplateData> SpsTemplateData { get; set; }

        /// <summary>
        /// This list and SCCMDeployments have no NullValueHandling set. A null here therefore
        /// follows the serializer's own null setting, unlike the score fields.
        /// </summary>
        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> IntuneAssignmentConnections { get; set; }
        
        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments  { get; set; }
    }

    /// <summary>
    /// One entry in the sps_data list. Its version belongs to this template and is separate from
    /// the top-level Version of the subscription.
    /// </summary>
    public class SpsTemplateData
    {
        [JsonProperty("template_id")]
        public string TemplateId { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("template_name")]
        public string TemplateName { get; set; }
    }

    /// <summary>
    /// Holds one stored subscription's details. It shares the trigger, score, naming, version and
    /// deployment keys with SpsSubscribePatchData, but adds status, publish_asap, silent_switches
    /// and created/updated timestamps, all as strings.
    /// </summary>
    public class SpsSubscriptionDetailsData : ISubscribePatchData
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

        [JsonProperty("vuln_cvss4_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCvss4Score { get; set; }

        [JsonProperty("vuln_criticality", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityCriticality { get; set; }

        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityThreatScore { get; set; }

        [JsonProperty("custom_naming")]
        public string CustomNaming { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> IntuneAssignmentConnections { get; set; }
        
        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments  { get; set; }

    }
}
