/*
 * Carries the values collected for one package, serialized under camelCase keys plus three
 * snake_case keys for the connection and deployment lists. Because it implements IPatchWizardData,
 * it can be passed wherever that interface is expected.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsPatchWizardPackageData : IPatchWizardData
    {
        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("customNaming")]
        public bool CustomNaming { get; set; }

        [JsonProperty("deploy")]
        public int Deploy { get; set; }

        /// <summary>
        /// Json.NET reads this from a GUID string; a missing key leaves Guid.Empty.
        /// </summary>
        [JsonProperty("guid")]
        public Guid PackageGuid { get; set; }

        [JsonProperty("minVersion")]
        public string MinVersion { get; set; }

        [JsonProperty("package")]
        public string Package { get; set; }

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("packageType")]
        public int PackageType { get; set; }

        [JsonProperty("patchedVersion")]
        public string PatchedVersion { get; set; }

        /// <summary>
        /// This is text here, while SpsPatchInfo keeps product_id as an int, so copying between the
        /// two needs a conversion.
        /// </summary>
        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("secureVersion")]
        public string SecureVersion { get; set; }

        [JsonProperty("sha1")]
        public string Sha1 { get; set; }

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

        [JsonProperty("xmlText")]
        public string XmlText { get; set; }

        /// <summary>
        /// Starts empty, unlike the two lists below, which stay null until JSON or a caller fills
        /// them; code that reads AssignmentConnections or SCCMDeployments must check for null.
        /// </summary>
        [JsonProperty("connection_id")]
        public List<int> ConnectionIds { get; set; } = new List<int>();

        [JsonProperty("assignment_connections")]
        public List<IntuneAssignmentsModel> AssignmentConnections { get; set; }

        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments { get; set; }
    }
}
