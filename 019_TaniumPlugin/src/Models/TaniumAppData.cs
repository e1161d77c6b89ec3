using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace TaniumPlugin.Models
{
    /// <summary>
    /// Body of the Deploy software-package call (validateOnly, then create); names go out in
    /// camelCase as the Deploy API writes them.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TaniumAppData
    {
        public int SchemaVersion { get; set; }
        public int ContentSetId { get; set; }
        public string ProductVendor { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string Platform { get; set; }
        public string Source { get; set; }
        public string Description { get; set; }
        public bool InProgress { get; set; }
        public string Filename { get; set; }
        public SystemRequirement SystemRequirement { get; set; }
        public List<FileDetails> Files { get; set; }
        public List<DeployOperation> DeployOperations { get; set; }
        /// <summary>Null (sent as null) when the package has no install precondition.</summary>
        public PackageRule RequiredSoftware { get; set; }
        public PackageRule InstallVerification { get; set; }
        public PackageRule UpdateDetection { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class SystemRequirement
    {
        /// <summary>"x86", "x64", "arm64".</summary>
        public string[] AllowedArchitectures { get; set; }
        public int MinMemoryRequiredInKB { get; set; }
        public int MinSpaceRequiredInKB { get; set; }
    }

    /// <summary>
    /// A package file; Id is the temp file id the upload returned.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FileDetails
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>Lower-case hex SHA-256 of the file.</summary>
        public string Sha256 { get; set; }
        public long Size { get; set; }
        /// <summary>"local-file", "remote-file", "remote-folder".</summary>
        public string Type { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class DeployOperation
    {
        public string Name { get; set; }
        /// <summary>"install" or "update".</summary>
        public string Type { get; set; }
        public bool RequireFiles { get; set; }
        public List<Steps> Steps { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Steps
    {
        public string Type { get; set; }
        public string[] SuccessCodes { get; set; }
        public string OnFail { get; set; }
        public string CommandUser { get; set; }
        public int CommandTimeoutInMinutes { get; set; }
        public string CommandName { get; set; }
        public string CommandLine { get; set; }
    }

    /// <summary>
    /// A filter group: its sub-groups are joined with AND when AndFlag is set, else with OR.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class PackageRule
    {
        [JsonProperty("and")]
        public bool AndFlag { get; set; }
        public List<SubGroup> SubGroups { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class SubGroup
    {
        public Filter Filter { get; set; }
    }

    /// <summary>
    /// One check: Field (e.g. "file_version") Operator (e.g. "lt") Value, optionally refined by
    /// SecondOperator/SecondValue (e.g. the version an application name's entry is compared to).
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Filter
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
        public string SecondOperator { get; set; }
        public string SecondValue { get; set; }
    }
}
