/*
 * Holds settings for distributing to SCCM, shaped for JSON with Newtonsoft. WizardData pairs one
 * DistributionSelectionData, which holds chosen distribution point and group objects with a
 * timestamp, with a list of SccmDeployment records, each giving a connection, a collection,
 * distribution targets, an action and a purpose.
 */
using ConfigManagerPlugin.AdminService.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    public class WizardData
    {
        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft uses the property's own name as the key,
        /// unlike the snake_case keys below; it stays null until assigned.
        /// </summary>
        public DistributionSelectionData DistributionSelections { get; set; }

        [JsonProperty("sccm_deployments")]
        public List<SccmDeployment> SccmDeployments { get; set; } = new List<SccmDeployment>();
    }

    /// <summary>
    /// Each attribute fixes a JSON key, so renaming a property keeps the stored format, but
    /// changing a key string stops older JSON from filling that property.
    /// </summary>
    public class SccmDeployment
    {
        [JsonProperty("connection_id")]
        public int ConnectionId { get; set; }

        [JsonProperty("manage_deployments")]
        public bool ManageDeployments { get; set; }

        [JsonProperty("collection_id")]
        public string CollectionId { get; set; }

        [JsonProperty("collection_name")]
        public string CollectionName { get; set; }

        [JsonProperty("collection_type")]
        public int CollectionType { get; set; }

        /// <summary>
        /// Kept as plain strings, unlike the CMDistributionPoint objects in
        /// DistributionSelectionData.
        /// </summary>
        [JsonProperty("distribution_points")]
        public List<string> DistributionPoints { get; set; } = new List<string>();

        [JsonProperty("distribution_groups")]
        public List<string> DistributionGroups { get; set; } = new List<string>();

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("purpose")]
        public string Purpose { get; set; }
    }

    public class DistributionSelectionData
    {
        public DateTime LastUpdated { get; set; }

        public List<CMDistributionPoint> SelectedDistributionPoints { get; set; } = new List<CMDistributionPoint>();
        public List<CMDistributionPointGroup> SelectedDistributionGroups { get; set; } = new List<CMDistributionPointGroup>();
    }
}
