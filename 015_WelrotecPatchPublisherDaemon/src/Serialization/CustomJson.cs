using Welrotec.PatchPublisher.Core.Model.SPS;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    /// <summary>
    /// Represents a parsed string for an enum value.
    /// If the parser doesn't recognize the string value, Value gets TEnum.MaxValue.
    /// In that case, Text holds the string which the parser didn't recognize.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public struct EnumString<TEnum>
    {
        /// <summary>
        /// Holds the parsed enum, or the fallback value passed to the converter when the string was
        /// not recognized.
        /// </summary>
        public TEnum Value;
        /// <summary>
        /// Null when Value was parsed from a recognized name; otherwise the raw JSON string, so it
        /// can be written back unchanged.
        /// </summary>
        public string Text;

        public EnumString(TEnum value, string text)
        {
            Value = value;
            Text = text;
        }

        private string DebuggerDisplay
        {
            get
            {
                if (Text == null)
                {
                    // A null Text means the name was recognized, so the enum value alone is shown.
                    return $"{Value}";
                }

                // Text is only set on the fallback path, so its presence marks an unrecognized
                // name.
                return $"{Text} (unknown)";
            }
        }
    }

    /// <summary>
    /// This type parses a JSON string into an enum, just like StringEnumConverter.
    ///
    /// But if it can't parse the string (due to an unrecognized string value), then
    /// instead of throwing an exception, it parses the value as TEnum.MaxValue, and
    /// the enum value also retains the string.
    ///
    /// Operates on EnumString rather than the enum type itself.
    /// This way, C# code doesn't have to deal with the Unknown value.
    /// </summary>
    public class StringEnumFallbackConverter<TEnum> : StringEnumConverter
    {
        /// <summary>
        /// Acts as the marker for unrecognized strings when reading, and as the test for writing
        /// Text back out.
        /// </summary>
        private readonly TEnum unknownValue;

        /// <summary>
        /// The fallback value should not be a real enum member the server sends, or WriteJson would
        /// write Text, which is null for recognized names.
        /// </summary>
        public StringEnumFallbackConverter(TEnum fallbackValue)
        {
            unknownValue = fallbackValue;
        }

        public override bool CanConvert(Type objectType)
        {
            // Only EnumString of this TEnum is handled; a bare TEnum is left to other converters.
            return objectType == typeof(EnumString<TEnum>);
        }

        /// <summary>
        /// Reads as TEnum through the base converter, then wraps the result, so recognized names
        /// keep a null Text.
        /// </summary>
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            try
            {
                // The base converter is asked for typeof(TEnum), not objectType, because
                // objectType is the EnumString wrapper.
                return new EnumString<TEnum>((TEnum)base.ReadJson(reader, typeof(TEnum), existingValue, serializer), null);
            }
            catch (Newtonsoft.Json.JsonSerializationException)
            {
                // reader.Value is the token that failed to parse; a null token would throw here
                // instead of falling back.
                return new EnumString<TEnum>(unknownValue, reader.Value.ToString());
            }
        }

        /// <summary>
        /// Round-trips unrecognized names: the stored Text is written instead of the fallback enum
        /// name.
        /// </summary>
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            var enumString = (EnumString<TEnum>)value;
            // Equals boxes the value; a recognized value equal to the fallback is also written as
            // its Text, which would be null.
            if (unknownValue.Equals(enumString.Value))
            {
                writer.WriteValue(enumString.Text);
            }
            else
            {
                // Recognized values are written by the base converter as their enum name.
                base.WriteJson(writer, enumString.Value, serializer);
            }
        }
    }

    /// <summary>
    /// JSON string response from polling for tasks.
    /// </summary>
    /// <remarks>
    /// A default <c>TasksResponse</c> is a valid but "empty" response.
    /// </remarks>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public partial class TasksResponse
    {
        /// <summary>
        /// Optional polling interval requested by the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("poll_interval", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public int? PollInterval;

        /// <summary>
        /// Whether the request succeeded.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("success")]
        public bool Success;

        /// <summary>
        /// Error code.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("error")]
        public int Error;

        /// <summary>
        /// Message from the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public string Message;

        /// <summary>
        /// Shown in the debugger only; a non-null Tokens means the server sent fields this class
        /// does not declare.
        /// </summary>
        private string DebuggerDisplay
        {
            get
            {
                if (Tokens != null)
                {
                    // Tasks may be null if set explicitly, hence the null-conditional Count.
                    return $"{Tasks?.Count} Tasks; {Tokens.Count} unexpected fields";
                }

                // Tasks starts as an empty list and a JSON null is ignored, so a missing "tasks"
                // gives zero tasks.
                return $"{Tasks?.Count} Tasks";
            }
        }

        /// <summary>
        /// Array of JSON response objects describing tasks that the server wants agents to execute.
        /// This is null or empty if there are no tasks waiting.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tasks", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<TaskResponse> Tasks { get; set; } = new List<TaskResponse>();
    }

    /// <summary>
    /// JSON task object to post a task result.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public partial class TaskResponse
    {
        /// <summary>
        /// Task identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("task_id")]
        public string TaskId;

        /// <summary>
        /// Parsed task type.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TaskType TaskType;

        /// <summary>
        /// Task-specific data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public JToken Data;

        /// <summary>
        /// TaskType is filled from the task_type converter, so an unknown type shows as the
        /// fallback value.
        /// </summary>
        private string DebuggerDisplay => $"{TaskType} ({TaskId})";
    }

    /// <summary>
    /// JSON object giving the local update URL.
    /// </summary>
    public class UpdateTaskData
    {
        /// <summary>
        /// URL where the agent will find the Patch file later.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("update_url")]
        public string UpdateUrl;

        /// <summary>
        /// MD5 of the update .exe, directly in uppercase hex.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hash")]
        public string Hash;
    }

    /// <summary>
    /// JSON object requesting a list of groups from targeted servers.
    /// </summary>
    /// <remarks>
    /// Empty is equivalent to requesting all groups.
    /// </remarks>
    public class GetGroupsTaskData
    {
        /// <summary>
        /// Optional foreign key into the Smart Groups database table.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("servers")]
        public IEnumerable<ServerIdentifier> Servers;

        /// <summary>
        /// Wraps the given identifiers as-is; no identifiers is the same as asking for all groups.
        /// </summary>
        internal static GetGroupsTaskData FromServers(params ServerIdentifier[] servers)
        {
            return new GetGroupsTaskData { Servers = servers };
        }

        /// <summary>
        /// Select is lazy, so each server's id and name are read when Servers is enumerated, for
        /// example on serialization, not here.
        /// </summary>
        internal static GetGroupsTaskData FromServers(params Wsus.IWsusApi[] servers)
        {
            // Each entry takes both the server id and the server name.
            return new GetGroupsTaskData { Servers = System.Linq.Enumerable.Select(servers, s => ServerIdentifier.FromServer(s)) };
        }
    }

    /// <summary>
    /// Either field may be left out of the JSON when null, but at least one should be set so the
    /// server can be identified.
    /// </summary>
    public struct ServerIdentifier
    {
        /// <summary>
        /// Server name. Omittable when ServerId is set and not empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Server ID (UUID)/
        /// Omittable when ServerName is set and not empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_id", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerId;

        /// <summary>
        /// Reads ServerId and ServerName from the live server object, so it needs a connected
        /// IWsusApi.
        /// </summary>
        internal static ServerIdentifier FromServer(Wsus.IWsusApi server)
        {
            // ServerId is written as the standard hyphenated Guid string.
            return new ServerIdentifier { ServerId = server.ServerId.ToString(), ServerName = server.ServerName };
        }

        /// <summary>
        /// With no name given, ServerName is null and is dropped from the JSON by its
        /// DefaultValueHandling.
        /// </summary>
        internal static ServerIdentifier FromInfo(Guid id, string name = null)
        {
            // Guid.ToString() gives the "D" format, for example
            // 00000000-0000-0000-0000-000000000000 for Guid.Empty.
            return new ServerIdentifier { ServerId = id.ToString(), ServerName = name };
        }
    }

    /// <summary>
    /// JSON object describing a request to approve a package for installation.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{PackageId},{PackageRevision} on {ServerName}")]
    public class PackageApprovalTaskData
    {
        /// <summary>
        /// The name of the server connection
        /// </summary>
        [Newtonsoft.Json.JsonProperty("connection_name")]
        public string ConnectionName;

        /// <summary>
        /// Optional server ID (UUID)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_id")]
        public string ServerId;

        /// <summary>
        /// Use this server's default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Package GUID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public Guid PackageId;

        /// <summary>
        /// Intune Package GUID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("intune_package_id")]
        public Guid IntunePackageId;

        /// <summary>
        /// Package revision number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_revision", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public int PackageRevision;

        /// <summary>
        /// Publish this package to a set of smart groups on the server.
        /// Note: Intune does not use these values
        /// </summary>
        [Newtonsoft.Json.JsonProperty("target_groups", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public IEnumerable<string> TargetGroups;

        /// <summary>
        /// Publish this Intune package to Intune group
        /// </summary>
        [Newtonsoft.Json.JsonProperty("assignment_connections", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Core.Model.Intune.IntuneAssignmentsModel> AssignmentConnections { get; set; } = new List<Core.Model.Intune.IntuneAssignmentsModel>();
    }

    /// <summary>
    /// JSON object describing a request to remove a package from the local WSUS server.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{PackageId} on {ServerName}")]
    public class DeletePackageTaskData
    {
        /// <summary>
        /// Optional server ID (UUID)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_id")]
        public string ServerId;

        /// <summary>
        /// Use this server's default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Package GUID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public Guid PackageId;
    }

    /// <summary>
    /// JSON object describing a request to check the status of a package on a server.
    /// For a missing package, set all fields as usual except PackageStatus=null.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{PackageId},{PackageRevision} on {ServerName}")]
    public class PackageStatusTaskData
    {
        /// <summary>
        /// Optional server ID (UUID).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_id")]
        public string ServerId;

        /// <summary>
        /// Use this server's default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Package GUID or FAKE-GUID_<patch product code>
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public string PackageId;

        /// <summary>
        /// Package revision number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_revision", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public int PackageRevision;
    }

    /// <summary>
    /// JSON object describing a request for the agent to sign a package and stage it locally with SPS if needed.
    /// After this task, the package will have a local URL for later publish.
    /// </summary>
    public class SignPackageTaskData
    {
        /// <summary>
        /// Remote URI for downloading this package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("url")]
        public Uri PackageUri;

        /// <summary>
        /// Name of the package file to download, and name of the file in the extracted folder.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("file_name")]
        public string PackageFilename;

        /// <summary>
        /// SHA1 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hash")]
        public string PackageSha1Hash;

        /// <summary>
        /// MD5 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("md5")]
        public string PackageMd5Hash;

        /// <summary>
        /// Override a GUID which can be used to request other tasks about this specific package on a server.
        /// Generate a GUID for this field if it's empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public Guid PackageGuid;

        /// <summary>
        /// Type of catalog, used only to configure prerequisite scripts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("publish_type")]
        public SpsPackageType SpsPackageType;

        /// <summary>
        /// Type of SPS script to use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sps_script")]
        public SpsScript? SpsScript;

        /// <summary>
        /// Override an array of child packages (optional).
        /// The master package or downloads folder is <c>string.Empty</c>, and then all children are sub paths from there.
        /// Create this child package folder and leave their GUID <c>string.Empty</c>.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additional_packages", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<AdditionalPackage> AdditionalPackages { get; set; } = new List<AdditionalPackage>();
    }

    /// <summary>
    /// A JSON request to deploy an agent build.
    /// </summary>
    public class DeployAgentTaskData
    {
        /// <summary>
        /// URI for remote-hosted .exe
        /// </summary>
        [Newtonsoft.Json.JsonProperty("url")]
        public Uri AgentUri;

        /// <summary>
        /// Optional local path, directly on the host, to use instead of the URI.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("local_path")]
        public string AgentLocalPath;

        /// <summary>
        /// Version of the Daemon to be installed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("version")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.VersionConverter))]
        public Version AgentVersion;

        /// <summary>
        /// Installed file name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("file_name")]
        public string Filename;

        /// <summary>
        /// Groups to automatically join.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("groups")]
        public IEnumerable<DeploymentGroup> Groups;
    }
}
