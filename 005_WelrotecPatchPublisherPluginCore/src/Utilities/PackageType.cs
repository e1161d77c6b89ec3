/*
 * Lists the package types by numeric code, each tagged with a Description that holds its file
 * extension or a label. Three download variants also carry a CustomDescription with the base
 * extension. The enum has no Flags attribute, and several codes below 2048, such as 5, 24 and
 * 1032, are not single bits.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Plugin.Core.Utilities
{
    /// <summary>
    /// Package types
    /// </summary>

    public enum PackageType
    {
        [Description("Unknown")]
        eptUnknown = -1,

        [Description("msi")]
        eptMSI = 0,

        [Description("osc")]
        eptOSC = 1,

        [Description("exe")]
        eptEXE = 2,

        [Description("ncp")]
        eptNCP = 4,

        [Description("msu")]
        eptMSU = 5,

        /// <summary>
        /// A Description can hold several comma-separated extensions, and this one lists three.
        /// </summary>
        [Description("sft,osd,appv")]
        eptAppV = 24,

        [Description("profile")]
        eptCitrix = 40,

        [Description("thinapp")]
        eptThinApp = 72,

        [Description("thinapp 5")]
        eptThinApp5 = 1032,

        [Description("html")]
        eptWebApp = 1024,

        [Description("appx")]
        eptAppx = 2048,

        [Description("ipa")]
        eptIOS = 4096,

        [Description("ipsw")]
        eptIPSW = 8192,

        [Description("apk")]
        eptAPK = 16384,

        [Description("plist,mobileconfig")]
        eptEnterprisePolicy = 32768,

        /// <summary>
        /// CustomDescription holds ipa, the same extension as eptIOS, while Description keeps the
        /// separate ipadl label.
        /// </summary>
        [CustomDescription("ipa")]
        [Description("ipadl")]
        eptIOSDL = 65536,

        [CustomDescription("apk")]
        [Description("apkdl")]
        eptAPKDL = 131072,

        [CustomDescription("appx")]
        [Description("appxdl")]
        eptAPPXDL = 262144,

        [Description("xapdl")]
        eptXAPDL = 524288,

        [Description("zip")]
        eptWebDeploy = 1048576,

        [Description("pkg")]
        eptPKG = 2097152,

        [Description("dmg")]
        eptDMG = 4194304,

        [Description("appdl")]
        eptAppDL = 8388608,

        [Description("project centennial appx")]
        eptAppxC = 16777216,

        [Description("ps1")]
        eptPS1 = 33554432,

        [Description("msix")]
        eptMSIX = 67108864,

        [Description("intunewin")]
        eptIntunewin = 134217728,

        [Description("7z")]
        ept7z = 268435456,

        /// <summary>
        /// This member shares the zip Description with eptWebDeploy, so the description alone does
        /// not tell the two apart.
        /// </summary>
        [Description("zip")]
        eptZip = 536870912,
    }
}
