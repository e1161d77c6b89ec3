/*
 * Maps a JSON object of package settings, product details and target connections onto a class that
 * implements IPatchWizardData. Most keys are camelCase, while connection_id,
 * assignment_connections and sccm_deployments use snake_case; each has its own JsonProperty, so
 * renaming a property does not change the JSON shape. Package and Sha1 are JsonIgnore and must be
 * filled in code.
 */
using System;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class VpmPatchWizardData : IPatchWizardData
    {
        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("customNaming")]
        public bool CustomNaming { get; set; }

        [JsonProperty("deploy")]
        public int Deploy { get; set; }

        /// <summary>
        /// Newtonsoft parses a GUID string here; malformed text or a JSON null fails, because Guid
        /// is a non-nullable struct.
        /// </summary>
        [JsonProperty("guid")]
        public Guid PackageGuid { get; set; }

        [JsonProperty("minVersion")]
        public string MinVersion { get; set; }

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("packageType")]
        public int PackageType { get; set; }

        [JsonProperty("patchedVersion")]
        public string PatchedVersion { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("secureVersion")]
        public string SecureVersion { get; set; }

        [JsonProperty("specialMinimumVersion")]
        public string SpecialMinimumVersion { get; set; }

        [JsonProperty("specialVersion")]
        public string SpecialVersion { get; set; }

        [JsonProperty("spsParams")]
        public string SpsParams { get; set; }

        [JsonProperty("vendorName")]
        public string VendorName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("versionRuleId")]
        public string VersionRuleId { get; set; }

        [JsonProperty("vpmId")]
        public string VpmId { get; set; }

        [JsonProperty("xmlText")]
        public string XmlText { get; set; }
        /// <summary>
        /// Starts as an empty list, so a missing key still gives an empty list; with default
        /// settings Newtonsoft adds parsed items to this existing list, and a JSON null replaces it
        /// with null.
        /// </summary>
        [JsonProperty("connection_id")]
        public List<int> ConnectionIds { get; set; } = new List<int>();

        /// <summary>
        /// AssignmentConnections and SCCMDeployments have no initializer, so either is null when
        /// its key is absent.
        /// </summary>
        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> AssignmentConnections { get; set; }

        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments { get; set; }

        /// <summary>
        /// Never read from or written to JSON; code must set Package and Sha1 after deserializing.
        /// </summary>
        [JsonIgnore]
        public string Package { get; set; }

        [JsonIgnore]
        public string Sha1 { get; set; }


    }
}
