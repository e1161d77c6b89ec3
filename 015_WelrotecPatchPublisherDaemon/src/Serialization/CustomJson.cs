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
    /// JSON object describing a request to download a package and publish it to a remote WSUS server.
    /// </summary>
    public class PublishPackageTaskData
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
        /// Wsus server name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Remote URI for downloading this package.
        /// Now obsoleted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("url")]
        public Uri PackageUri;

        /// <summary>
        /// Name of package file on disk. Package extraction folder is an unextended file name (e.g. XXX.exe -> XXX)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filename")]
        public string PackageFilename;

        /// <summary>
        /// SPS standard path of the file in the downloads folder which SPS should patch in master package.
        /// In the usual case, this should be sps.js.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filename_extracted")]
        public string PackageExtractedFilePath;

        /// <summary>
        /// In the usual case, root_extracted_folder is: PM/ServerName/PackageId/RootExtractFolder
        /// </summary>
        [Newtonsoft.Json.JsonProperty("root_extracted_folder")]
        public string RootExtractedFolder;

        /// <summary>
        /// SHA1 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sha1")]
        public string PackageSha1Hash;

        /// <summary>
        /// MD5 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("md5")]
        public string PackageMd5Hash;

        /// <summary>
        /// Optional path in the extracted folder of the signed file, if it is in a subfolder.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("local_path")]
        public string PackageLocalPath;

        /// <summary>
        /// Name of package as shown on the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_name")]
        public string PackageName;

        /// <summary>
        /// Package description shown on the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_description")]
        public string PackageDescription;

        /// <summary>
        /// MSI command line arguments (optional).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_arguments")]
        public string PackageArguments;

        /// <summary>
        /// MSI uninstall command (optional).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uninstall_string", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UninstallCommandLine;

        /// <summary>
        /// For some system packages, a GUID, this is the (optional) install parameter to Execute() to install this package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_ref")]
        public string PackageRef;

        /// <summary>
        /// In some cases, getting an SPS package to install with its builtin rules alone is unreliable.
        /// If this is present, the agent should instead create an InstallableRule manually.
        /// The InstallableRule instead uses PackagePaths and/or PackageFiles.
        /// If both are present, use PackagePaths to ensure that the version detects correctly.
        /// These additional files should not have any GUIDs associated with them.
        /// If null or empty, ignore this field and use PackageFilename as the target of the rule only.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_files")]
        public List<string> PackageFiles;

        /// <summary>
        /// In some cases, getting an SPS package to install with its builtin rules alone is unreliable.
        /// If this is present, the agent should instead create an InstallableRule manually.
        /// The InstallableRule instead uses PackagePaths and/or PackageFiles.
        /// If both are present, use PackagePaths to ensure that the version detects correctly.
        /// If null or empty, ignore this field and use PackageFilename as the target of the rule only.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_paths")]
        public List<SpsPackagePath> PackagePaths;

        /// <summary>
        /// Architecture to send to the local agent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_system")]
        [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public SpsPackageArchitecture PackageSystem;

        /// <summary>
        /// A list of special handlers we need to add to patch this package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_handlers", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public List<SpecialHandler> SpecialHandlerIds;

        /// <summary>
        /// Use custom package name? Don't rename.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secunia_custom_naming")]
        public bool UseCustomNaming;

        /// <summary>
        /// MSP-only field to restrict which languages to install, based on SMBIOS.
        /// (For example, if the MSP can't update various language versions on the product.)
        /// If the LangID is 0 or absent, the MSP applies to all languages.
        /// If this restriction doesn't apply, instead set the LangID to 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_only_langs")]
        public List<int> PackageOnlyLangs;

        /// <summary>
        /// If this package creates an InstallableRule, should it be always-installable?
        /// </summary>
        [Newtonsoft.Json.JsonProperty("always_installable")]
        public bool IsAlwaysInstallable;

        /// <summary>
        /// Type of SPS script to use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sps_script")]
        public SpsScript? SpsScript;

        /// <summary>
        /// Product GUID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_id")]
        public string ProductId;

        /// <summary>
        /// Package GUID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public Guid PackageGuid;

        /// <summary>
        /// Module GUID of the vulnerability responsible for creating the package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vpm_id")]
        public string VendorPatchModuleId;

        /// <summary>
        /// Template id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("template_id")]
        public string TemplateId;

        /// <summary>
        /// Wizard id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("wizard_id")]
        public string WizardId;

        /// <summary>
        /// Optional product code.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_code")]
        public string ProductCode;

        /// <summary>
        /// Optional upgrade code.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("upgrade_code")]
        public string UpgradeCode;

        /// <summary>
        /// Optional product source.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_source")]
        public string ProductSource;

        /// <summary>
        /// Registry name of the product from the registry, if applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_name")]
        public string RegistryName;

        /// <summary>
        /// Registry version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_version")]
        public string RegistryVersion;

        /// <summary>
        /// Registry path of the software from the registry, if applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_path")]
        public string RegistryPath;

        /// <summary>
        /// Product name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_name")]
        public string ProductName;

        /// <summary>
        /// Base product name extracted from product name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("base_product_name")]
        public string BaseProductName;

        /// <summary>
        /// ARL Regex.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("arl_regex")]
        public string ArlRegex;

        /// <summary>
        /// Vendor of a standard ARL Regex.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("arl_vendor")]
        public string ArlVendor;

        /// <summary>
        /// Vendor name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vendor_name")]
        public string VendorName;

        /// <summary>
        /// Architecture.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("architecture")]
        public string Architecture;

        /// <summary>
        /// Patched version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("patched_version")]
        public string PatchedVersionString;

        /// <summary>
        /// The same patched version as a special typed object.
        /// Daemon ignores PatchedVersionString if both are present.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_version")]
        [Newtonsoft.Json.JsonConverter(typeof(EmptyVersionConverter))]
        public System.Version PatchedVersion;

        /// <summary>
        /// Minimum installed version for the package to be applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minimum_version")]
        public string MinInstalledVersionString;

        /// <summary>
        /// The same minimum version as a special typed object.
        /// Daemon ignores MinInstalledVersionString if both are present.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_minimum_version")]
        [Newtonsoft.Json.JsonConverter(typeof(EmptyVersionConverter))]
        public System.Version MinInstalledVersion;

        /// <summary>
        /// Criticality.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("criticality")]
        public int Criticality;

        /// <summary>
        /// Package type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("publish_type")]
        public SpsPackageType SpsPackageType;

        /// <summary>
        /// Other packages to publish.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additional_packages", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<AdditionalPackage> AdditionalPackages { get; set; } = new List<AdditionalPackage>();

        /// <summary>
        /// Publish this package to Intune and Co.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("assignment_connections", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Core.Model.Intune.IntuneAssignmentsModel> AssignmentConnections { get; set; } = new List<Core.Model.Intune.IntuneAssignmentsModel>();

        /// <summary>
        /// Publish this package to SCCM and Co.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sccm_deployments", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Core.Model.SCCM.SCCMDeploymentModel> SCCMDeployments { get; set; } = new List<Core.Model.SCCM.SCCMDeploymentModel>();

        /// <summary>
        /// Primary language code for this package. US English code is the fallback value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primary_language")]
        public int PrimaryLanguage = 1033;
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
