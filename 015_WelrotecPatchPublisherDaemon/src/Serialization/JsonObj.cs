using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    /// <summary>
    /// The numeric values are set explicitly, so serialized numbers stay stable.
    /// </summary>
    public enum SpsPackageType
    {
        Install = 0,
        Uninstall = 1,
        Custom = 2,
        AgentDeployment = 3
    }
    public enum SpecialHandler
    {
        None = 0,
        SimplifyLanguages = 1,
        /// <summary>
        /// There is no value 2.
        /// </summary>
        RebootRequired = 3
    }
    /// <summary>
    /// Written with these exact lower-case names.
    /// </summary>
    public enum SpsPackageArchitecture
    {
        only32, only64, both32and64
    }
    /// <summary>
    /// Written with these exact lower-case names. The Type field below writes them as strings.
    /// </summary>
    public enum SpsScriptType
    {
        vbs, js, ps1
    }

    /// <summary>
    /// Pairs a server id with a target group id on that server.
    /// </summary>
    public struct DeploymentGroup
    {
        [JsonProperty("server_id")]
        public string ServerId;
        [JsonProperty("group_id")]
        public string GroupId;
    }

    [JsonObject]
    public struct SpsScript
    {
        [JsonProperty("type"),JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SpsScriptType Type;
        [JsonProperty("script")]
        public string Script;
    }

    [JsonObject]
    public struct RegistryValue
    {
        [JsonProperty("key")]
        public string Key;
        [JsonProperty("value")]
        public string Value;
        /// <summary>
        /// Null means the key is not forced to the 32-bit or the 64-bit registry view.
        /// </summary>
        [JsonProperty("key64")]
        public bool? Key64;
    }

    [JsonObject]
    public struct AdditionalPackage
    {
        [JsonProperty("download_url")]
        public Uri PackageUri;
        [JsonProperty("filename")]
        public string PackageFilename;
        [JsonProperty("sha1")]
        public string PackageSha1Hash;
        [JsonProperty("md5")]
        public string PackageMd5Hash;
        [JsonProperty("local_path")]
        public string PackageLocalPath;
    }

    /// <summary>
    /// The EnumMember strings are the task type names on the wire. Unknown has no name, so a type
    /// that is not recognized can map to it.
    /// </summary>
    public enum TaskType
    {
        Unknown = 0,
        [EnumMember(Value = "update_daemon")]
        UpdateDaemon,
        [EnumMember(Value = "get_groups")]
        GetGroups,
        [EnumMember(Value = "publish_package")]
        PublishPackage,
        [EnumMember(Value = "approve_package")]
        ApprovePackage,
        [EnumMember(Value = "get_info_package")]
        GetInfoPackage,
        [EnumMember(Value = "get_info_all_packages")]
        GetInfoAllPackages,
        /// <summary>
        /// Sent as "agent_update", not as "deploy_agent".
        /// </summary>
        [EnumMember(Value = "agent_update")]
        DeployAgent,
        [EnumMember(Value = "delete_package")]
        DeletePackage,
        [EnumMember(Value = "sign_package")]
        SignPackage,
    }

    /// <summary>
    /// On the wire, None is written as "pending" and Complete as "success".
    /// </summary>
    public enum DaemonTaskStatus
    {
        [EnumMember(Value = "pending")]
        None,
        [EnumMember(Value = "success")]
        Complete,
        [EnumMember(Value = "failed")]
        Failed
    }
}
