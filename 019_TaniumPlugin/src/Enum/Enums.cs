using System.ComponentModel;

namespace TaniumPlugin.Enum
{
    /// <summary>
    /// File types
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// local-file
        /// </summary>
        [Description("local-file")]
        LocalFile,
        /// <summary>
        /// remote-file
        /// </summary>
        [Description("remote-file")]
        RemoteFile,
        /// <summary>
        /// remote-folder
        /// </summary>
        [Description("remote-folder")]
        RemoteFolder
    }

    /// <summary>
    /// Input architectures
    /// </summary>
    public enum InputArchitectures
    {
        /// <summary>
        /// both32and64
        /// </summary>
        [Description("both32and64")]
        Both32and64,
        /// <summary>
        /// only64
        /// </summary>
        [Description("only64")]
        Only64,
        /// <summary>
        /// only32
        /// </summary>
        [Description("only32")]
        Only32
    }

    /// <summary>
    /// Allowed architectures
    /// </summary>
    public enum AllowedArchitectures
    {
        /// <summary>
        /// x86
        /// </summary>
        [Description("x86")]
        Win86,
        /// <summary>
        /// x64
        /// </summary>
        [Description("x64")]
        Win64,
        /// <summary>
        /// arm64
        /// </summary>
        [Description("arm64")]
        Arm64
    }

    /// <summary>
    /// Filter operators
    /// </summary>
    public enum OperatorField
    {
        /// <summary>
        /// eq
        /// </summary>
        [Description("eq")]
        Equal,
        /// <summary>
        /// lt
        /// </summary>
        [Description("lt")]
        LessThan,
        /// <summary>
        /// notexist
        /// </summary>
        [Description("notexist")]
        NotExist,
        /// <summary>
        /// exist
        /// </summary>
        [Description("exist")]
        Exist,
        /// <summary>
        /// not_contains
        /// </summary>
        [Description("not_contains")]
        NotContains,
        /// <summary>
        /// not_regex
        /// </summary>
        [Description("not_regex")]
        NotRegex,
        /// <summary>
        /// regex
        /// </summary>
        [Description("regex")]
        Regex
    }

    /// <summary>
    /// Filter fields
    /// </summary>
    public enum FilterField
    {
        /// <summary>
        /// registry_key
        /// </summary>
        [Description("registry_key")]
        RegistryKey,
        /// <summary>
        /// file_version
        /// </summary>
        [Description("file_version")]
        FileVersion,
        /// <summary>
        /// installed_application_name
        /// </summary>
        [Description("installed_application_name")]
        InstalledApplicationName,
        /// <summary>
        /// installed_application_version
        /// </summary>
        [Description("installed_application_version")]
        InstalledApplicationVersion
    }
}
