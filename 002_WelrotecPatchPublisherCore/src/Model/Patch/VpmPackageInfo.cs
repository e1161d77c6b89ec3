/*
 * Describes one patch record read from JSON, together with a list of connection details. Every
 * member uses NullValueHandling.Ignore: when reading, a JSON null is skipped and the member keeps
 * its default, and when writing, null members are omitted. All members except VendorId and the
 * three lists are strings, including scores, counts and dates, so callers parse them where needed.
 * The class only maps data and computes nothing.
 */
using System;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class VpmPatchInfo
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("hash_key", NullValueHandling = NullValueHandling.Ignore)]
        public string HashKey { get; set; }

        [JsonProperty("product_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        [JsonProperty("secure_status", NullValueHandling = NullValueHandling.Ignore)]
        public string SecureStatus { get; set; }

        [JsonProperty("vuln_id", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnId { get; set; }

        [JsonProperty("vuln_title", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnTitle { get; set; }

        /// <summary>
        /// Kept as the raw string; unlike ProductSps, no label is derived from it here.
        /// </summary>
        [JsonProperty("vuln_criticality", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnCriticality { get; set; }

        /// <summary>
        /// A string here, while ProductSps maps the same key to an int, so non-numeric text is
        /// accepted here without a conversion error.
        /// </summary>
        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnThreatScore { get; set; }

        /// <summary>
        /// Stored unparsed; any date formatting happens outside this class.
        /// </summary>
        [JsonProperty("vuln_create_date", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnCreateDate { get; set; }

        /// <summary>
        /// A string, so numeric comparison or sorting needs parsing first; as text, "10" sorts
        /// before "9".
        /// </summary>
        [JsonProperty("vuln_count", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnCount { get; set; }

        [JsonProperty("vuln_zero_day", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnZeroDay { get; set; }

        [JsonProperty("vuln_solution_status", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnSolutionStatus { get; set; }

        [JsonProperty("vuln_cvss_score", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnCvssScore { get; set; }

        [JsonProperty("vuln_cvss3_score", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnCvss3Score { get; set; }

        [JsonProperty("vuln_overall_score", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnOverallScore { get; set; }

        [JsonProperty("vuln_where_type", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnWhereType { get; set; }

        [JsonProperty("vuln_impact_type", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnImpactType { get; set; }

        [JsonProperty("version_rule_id", NullValueHandling = NullValueHandling.Ignore)]
        public string VersionRuleId { get; set; }

        /// <summary>
        /// Versions stay strings; compared as text, "10.0" orders before "9.0", so version checks
        /// need real version parsing.
        /// </summary>
        [JsonProperty("secure_version", NullValueHandling = NullValueHandling.Ignore)]
        public string SecureVersion { get; set; }

        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string Version { get; set; }

        [JsonProperty("product_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        [JsonProperty("architecture", NullValueHandling = NullValueHandling.Ignore)]
        public string Architecture { get; set; }

        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public string Path { get; set; }

        [JsonProperty("missing_ms_kb", NullValueHandling = NullValueHandling.Ignore)]
        public string MissingMsKb { get; set; }

        [JsonProperty("psi_au", NullValueHandling = NullValueHandling.Ignore)]
        public string PsiAu { get; set; }

        [JsonProperty("direct_download", NullValueHandling = NullValueHandling.Ignore)]
        public string DirectDownload { get; set; }

        [JsonProperty("soft_type", NullValueHandling = NullValueHandling.Ignore)]
        public string SoftType { get; set; }

        /// <summary>
        /// The only scalar int in the class; Ignore turns a JSON null into 0, but non-numeric text
        /// still fails conversion.
        /// </summary>
        [JsonProperty("vendor_id", NullValueHandling = NullValueHandling.Ignore)]
        public int VendorId { get; set; }

        [JsonProperty("vendor_name", NullValueHandling = NullValueHandling.Ignore)]
        public string VendorName { get; set; }

        /// <summary>
        /// A single string, while UninstallSilentParams below is a list, so the two kinds of
        /// parameter have different shapes.
        /// </summary>
        [JsonProperty("silent_install_parameters", NullValueHandling = NullValueHandling.Ignore)]
        public string SilentInstallParameters { get; set; }

        [JsonProperty("minimum_version", NullValueHandling = NullValueHandling.Ignore)]
        public string MinimumVersion { get; set; }

        [JsonProperty("special_minimum_version", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecialMinimumVersion { get; set; }

        [JsonProperty("special_version", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecialVersion { get; set; }

        [JsonProperty("special_path", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecialPath { get; set; }

        [JsonProperty("special_handler", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecialHandler { get; set; }

        /// <summary>
        /// Elements are typed object, so each arrives as a JToken whose kind the caller has to
        /// check.
        /// </summary>
        [JsonProperty("product_name_regexp", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> ProductNameRegexp { get; set; }

        /// <summary>
        /// No initializer, so a missing key or a JSON null leaves null rather than an empty list.
        /// </summary>
        [JsonProperty("uninstall_silent_params", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> UninstallSilentParams { get; set; }

        [JsonProperty("created_at", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedAt { get; set; }

        [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore)]
        public string Filename { get; set; }

        [JsonProperty("signed", NullValueHandling = NullValueHandling.Ignore)]
        public string Signed { get; set; }

        [JsonProperty("uninstall_string", NullValueHandling = NullValueHandling.Ignore)]
        public string UninstallString { get; set; }

        [JsonProperty("md5", NullValueHandling = NullValueHandling.Ignore)]
        public string Md5 { get; set; }

        [JsonProperty("silent_param", NullValueHandling = NullValueHandling.Ignore)]
        public string SilentParam { get; set; }

        [JsonProperty("csi_major_warning", NullValueHandling = NullValueHandling.Ignore)]
        public string CsiMajorWarning { get; set; }

        /// <summary>
        /// A plain string here, unlike the sha1 member of SpsPackageInfo, which is an object with
        /// its own success flag.
        /// </summary>
        [JsonProperty("sha1", NullValueHandling = NullValueHandling.Ignore)]
        public string Sha1 { get; set; }

        /// <summary>
        /// Each array element becomes a DaemonConnectionDetail; the list is null when the key is
        /// absent, so callers check it before enumerating.
        /// </summary>
        [JsonProperty("connection_detail", NullValueHandling = NullValueHandling.Ignore)]
        public List<DaemonConnectionDetail> ConnectionDetail { get; set; }
    }

    /// <summary>
    /// One connection entry; every field is a string with the same null-skipping rule as the class
    /// above.
    /// </summary>
    public class DaemonConnectionDetail
    {
        [JsonProperty("daemon_id", NullValueHandling = NullValueHandling.Ignore)]
        public string DaemonId { get; set; }

        /// <summary>
        /// daemon_id, id and connection_id are mapped from separate keys, and nothing in this class
        /// relates them.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [JsonProperty("connection_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ConnectionName { get; set; }

        [JsonProperty("connection_type", NullValueHandling = NullValueHandling.Ignore)]
        public string ConnectionType { get; set; }

        [JsonProperty("connection_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ConnectionId { get; set; }
    }
}
