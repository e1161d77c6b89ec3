/*
 * Six condition kinds: existence and non-existence for applications, files and registry entries.
 * Each member's Description repeats its own name.
 */
using System.ComponentModel;

namespace WorkspaceOneConverter.Enums
{
    public enum CriteriaType
    {
        [Description("AppExists")]
        AppExists,

        [Description("AppDoesNotExist")]
        AppDoesNotExist,

        [Description("FileExists")]
        FileExists,

        [Description("FileDoesNotExist")]
        FileDoesNotExist,

        [Description("RegistryExists")]
        RegistryExists,

        [Description("RegistryDoesNotExist")]
        RegistryDoesNotExist
    }
}
