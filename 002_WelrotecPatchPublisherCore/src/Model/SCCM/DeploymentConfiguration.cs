using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.SCCM
{
    /// <summary>
    /// What the ConfigMgr plug-in does after publishing: distribute the content to the selected
    /// points and groups and, when ManageDeployments is set, deploy to the selected collection.
    /// Action is "Install" or "Uninstall"; Purpose is "Required" or "Available".
    /// </summary>
    public class DeploymentConfiguration
    {
        [JsonProperty("manage_deployments")]
        public bool ManageDeployments { get; set; }

        [JsonProperty("collection_id")]
        public string SelectedCollectionId { get; set; }

        [JsonProperty("collection_name")]
        public string SelectedCollectionName { get; set; }

        /// <summary>
        /// A CollectionType value.
        /// </summary>
        [JsonProperty("collection_type")]
        public int SelectedCollectionType { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("purpose")]
        public string Purpose { get; set; }

        /// <summary>
        /// Distribution point NAL paths.
        /// </summary>
        [JsonProperty("distribution_points")]
        public List<string> SelectedDistributionPoints { get; set; } = new List<string>();

        [JsonProperty("distribution_groups")]
        public List<string> SelectedDistributionGroups { get; set; } = new List<string>();

        /// <summary>
        /// Site of the distribution points; when empty the plug-in asks the AdminService.
        /// </summary>
        [JsonProperty("site_code")]
        public string SiteCode { get; set; }
    }
}
