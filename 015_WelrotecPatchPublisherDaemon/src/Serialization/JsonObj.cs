/*
 * Types for the daemon's serialized data: a two-field deployment group and the task-type and
 * task-status enums. EnumMember values give the strings each member maps to when it is written by
 * name.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    // SpsPackageType, SpecialHandler, SpsPackageArchitecture and SpsScriptType stand in 002
    // (Welrotec.PatchPublisher.Core.Model.SPS) with the numbers the server sends.

    public struct DeploymentGroup
    {
        /// <summary>
        /// JSON names are snake_case, while the C# fields are PascalCase.
        /// </summary>
        [JsonProperty("server_id")]
        public string ServerId;
        [JsonProperty("group_id")]
        public string GroupId;
    }

    // SpsScript, RegistryValue and AdditionalPackage: see Welrotec.PatchPublisher.Core.Model.SPS (002).

    public enum TaskType
    {
        /// <summary>
        /// Has no EnumMember value. The members that follow take 1 to 9 implicitly.
        /// </summary>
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
        [EnumMember(Value = "agent_update")]
        DeployAgent,
        [EnumMember(Value = "delete_package")]
        DeletePackage,
        [EnumMember(Value = "sign_package")]
        SignPackage,
    }

    public enum DaemonTaskStatus
    {
        /// <summary>
        /// None maps to "pending" and Complete to "success", so the C# names differ from the text.
        /// </summary>
        [EnumMember(Value = "pending")]
        None,
        [EnumMember(Value = "success")]
        Complete,
        [EnumMember(Value = "failed")]
        Failed
    }
}
