/*
 * Package kinds whose Description text matches a file extension; Unknown is -1.
 */
using System.ComponentModel;

namespace WorkspaceOnePlugin.Enums
{
    internal enum PackageType
    {
        [Description("Unknown")]  Unknown = -1,
        [Description("msi")]      Msi = 0,
        [Description("exe")]      Exe = 1
    }
}
