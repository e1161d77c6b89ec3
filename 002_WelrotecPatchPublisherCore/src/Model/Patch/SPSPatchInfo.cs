/*
 * Holds one vulnerability and patch record deserialized from JSON under the snake_case keys in its
 * attributes. It is a flat bag of properties with no logic: nothing is validated, converted or
 * defaulted, so an absent key leaves its property null, or 0 for the two int fields. Renaming a C#
 * property does not change the JSON, but editing an attribute string does.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsPatchInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("hash_key")]
        public string HashKey { get; set; }

        /// <summary>
        /// This is one of only two int properties; a JSON value that cannot convert to an integer
        /// makes deserialization fail, while every other scalar here is kept as raw text.
        /// </summary>
        [JsonProperty("product_id")]
        public int ProductId { get; set; }

        [JsonProperty("secure_status")]
        public string SecureStatus { get; set; }

        /// <summary>
        /// The scores, counts, dates and flags in this vuln_ group stay strings, so any numeric or
        /// date comparison needs the caller to parse them first.
        /// </summary>
        [JsonProperty("vuln_id")]
        public string VulnId { get; set; }

        [JsonProperty("vuln_title")]
        public string VulnTitle { get; set; }

        [JsonProperty("vuln_criticality")]
        public string VulnCriticality { get; set; }

        [JsonProperty("vuln_threat_score")]
        public string VulnThreatScore { get; set; }

        [JsonProperty("vuln_create_date")]
        public string VulnCreateDate { get; set; }

        [JsonProperty("vuln_count")]
        public string VulnCount { get; set; }

        [JsonProperty("vuln_zero_day")]
        public string VulnZeroDay { get; set; }

        [JsonProperty("vuln_solution_status")]
        public string VulnSolutionStatus { get; set; }

        [JsonProperty("vuln_cvss_score")]
        public string VulnCvssScore { get; set; }

        [JsonProperty("vuln_cvss3_score")]
        public string VulnCvss3Score { get; set; }

        [JsonProperty("vuln_overall_score")]
        public string VulnOverallScore { get; set; }

        [JsonProperty("vuln_where_type")]
        public string VulnWhereType { get; set; }

        [JsonProperty("vuln_impact_type")]
        public string VulnImpactType { get; set; }

        [JsonProperty("version_rule_id")]
        public string VersionRuleId { get; set; }

        [JsonProperty("secure_version")]
        public string SecureVersion { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("missing_ms_kb")]
        public string MissingMsKb { get; set; }

        [JsonProperty("psi_au")]
        public string PsiAu { get; set; }

        [JsonProperty("direct_download")]
        public string DirectDownload { get; set; }

        [JsonProperty("soft_type")]
        public string SoftType { get; set; }

        [JsonProperty("vendor_id")]
        public int VendorId { get; set; }

        [JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        [JsonProperty("silent_install_parameters")]
        public string SilentInstallParameters { get; set; }

        [JsonProperty("minimum_version")]
        public string MinimumVersion { get; set; }

        [JsonProperty("special_minimum_version")]
        public string SpecialMinimumVersion { get; set; }

        [JsonProperty("special_version")]
        public string SpecialVersion { get; set; }

        [JsonProperty("special_path")]
        public string SpeciaPath { get; set; }

        [JsonProperty("special_handler")]
        public string SpecialHandler { get; set; }

        /// <summary>
        /// These two lists have no initializer, so they are null when the key is absent and must be
        /// checked before enumerating.
        /// </summary>
        [JsonProperty("product_name_regexp")]
        public List<string> ProductNameRegexp { get; set; }

        [JsonProperty("uninstall_silent_params")]
        public List<string> UninstallSilentParams { get; set; }

        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }

        [JsonProperty("csi_major_warning")]
        public string CsiMajorWarning { get; set; }

        [JsonProperty("sha1")]
        public string Sha1 { get; set; }

        /// <summary>
        /// Unlike the other keys, this one is camelCase, and its value is kept as text rather than
        /// a bool.
        /// </summary>
        [JsonProperty("isRelevant")]
        public string IsRelevant { get; set; }
    }
}
