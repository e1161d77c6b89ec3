using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.SCCM
{
    /// <summary>
    /// The deployment settings of a package on one ConfigMgr connection, as they travel in the SVM
    /// JSON under "sccm_deployments". The daemon matches it to its connection by ConnectionName.
    /// </summary>
    public class SCCMDeploymentModel
    {
        [JsonProperty("connection_id")]
        public int ConnectionId { get; set; }

        [JsonProperty("connection_name")]
        public string ConnectionName { get; set; }

        [JsonProperty("manage_deployments")]
        public bool ManageDeployments { get; set; }

        [JsonProperty("collection_id")]
        public string CollectionId { get; set; }

        [JsonProperty("collection_name")]
        public string CollectionName { get; set; }

        /// <summary>
        /// A CollectionType value.
        /// </summary>
        [JsonProperty("collection_type")]
        public int CollectionType { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("purpose")]
        public string Purpose { get; set; }

        [JsonProperty("distribution_points")]
        public List<string> DistributionPoints { get; set; } = new List<string>();

        [JsonProperty("distribution_groups")]
        public List<string> DistributionGroups { get; set; } = new List<string>();

        public override string ToString()
        {
            return $"ConnectionId={ConnectionId}, ConnectionName='{ConnectionName}', ManageDeployments={ManageDeployments}, Collection={CollectionName} ({CollectionId}), Action={Action}, Purpose={Purpose}";
        }
    }
}
