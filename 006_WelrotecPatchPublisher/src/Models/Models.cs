using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    /// <summary>The SVM server's package languages ("data": { "rows": [...] }).</summary>
    public class PackageLanguages
    {
        [JsonProperty("rows")]
        public List<AvailableLanguages> Rows { get; set; } = new List<AvailableLanguages>();
    }

    /// <summary>One package language; IsSelected: chosen for VPM packages.</summary>
    public class AvailableLanguages
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("lcid")]
        public int Lcid { get; set; }

        [JsonProperty("is_selected")]
        public bool IsSelected { get; set; }
    }

    /// <summary>One installation on a host, as the SVM host scan results list it.</summary>
    public class HostScanData
    {
        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("secure_version")]
        public string SecureVersion { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("missing_ms_kb")]
        public string MissingMsKb { get; set; }

        [JsonProperty("soft_type")]
        public string SoftType { get; set; }

        [JsonProperty("direct_download")]
        public string DirectDownload { get; set; }

        [JsonProperty("vuln_id")]
        public string SAID { get; set; }

        [JsonProperty("vuln_criticality")]
        public string CriticalityText { get; set; }

        [JsonProperty("vuln_threat_score")]
        public int VulnerabilityThreatScore { get; set; }

        [JsonProperty("issued")]
        public string Issued { get; set; }

        [JsonProperty("vuln_count")]
        public int VulnerabilityCount { get; set; }

        [JsonProperty("vuln_cvss_score")]
        public string VulnerabilityCvssScore { get; set; }

        [JsonProperty("vuln_cvss3_score")]
        public string VulnerabilityCvss3Score { get; set; }

        [JsonProperty("vuln_cvss4_score")]
        public string VulnerabilityCvss4Score { get; set; }

        [JsonProperty("vuln_cvss_score_all")]
        public string VulnerabilityCvssScoreAll { get; set; }
    }

    /// <summary>The settings' SvmServerType number: 0 the cloud (SaaS) server, 1 an on-premises one.</summary>
    public static class SvmServerType
    {
        public const int Saas = 0;
        public const int OnPrem = 1;
    }

    /// <summary>VPM wizard data's packageType number (as SpsPackageType: 1 update, 2 uninstall).</summary>
    public static class VpmPackageType
    {
        public const int Update = 1;
        public const int Uninstall = 2;
    }

    /// <summary>VPM wizard data's deploy number: how the package finds the installed version.</summary>
    public static class VpmPackageLaunchContext
    {
        public const int DirectVersionKnowledge = 0;
        public const int IndirectVersionKnowledgeRequired = 1;
    }

    /// <summary>SPS wizard data's deploy number.</summary>
    public enum DeploymentMode
    {
        Silent = 0,
        Confirm = 1
    }

    /// <summary>Where a deployment was published (its name is what the deployment status lists).</summary>
    public enum DistributionTargetType
    {
        Wsus,
        Intune,
        Ws1,
        BigFix,
        ConfigMgr,
        Tanium
    }
}

namespace Welrotec.PatchPublisher.Core.Model.Intune
{
    /// <summary>An Intune assignment's group_category: a chosen group, or all devices / all users.</summary>
    public enum GroupCategory
    {
        NotSelected = 0,
        AllDevices = 1,
        AllUsers = 2
    }

    /// <summary>An Intune assignment's group_include_exclude.</summary>
    public enum GroupToggle
    {
        Excluded = 0,
        Included = 1
    }
}

namespace Welrotec.PatchPublisher.Core.Model
{
    /// <summary>An AdminStudio workflow (id and name) that a monitored directory can run.</summary>
    public class WorkflowItem
    {
        public string WorkflowId { get; set; }

        public string WorkflowName { get; set; }

        public override string ToString() => WorkflowName;
    }
}

namespace Welrotec.PatchPublisher.Core.Model.Ws1
{
    /// <summary>A certificate of the local machine's store, offered for Workspace ONE sign-in.</summary>
    public class LocalMachineCertificate
    {
        public LocalMachineCertificate(string thumbPrint, string subject, string store)
        {
            ThumbPrint = thumbPrint;
            Subject = subject;
            Store = store;
        }

        public bool Selected { get; set; }

        public string ThumbPrint { get; set; }

        public string Subject { get; set; }

        public string Store { get; set; }
    }
}
