/*
 * Installer kinds. Windows kinds run from 1 to 7 and macOS kinds from 10 to 12.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public enum VpmDeploymentType
    {
        /// <summary>
        /// Unknown is -1. An unset value is 0, which matches no member.
        /// </summary>
        [Description("Unknown")]
        Unknown = -1,

        [Description("EXE")]
        Exe = 1,

        [Description("MSI")]
        Msi = 2,

        [Description("MSIX")]
        Msix = 3,

        [Description("MSP")]
        Msp = 4,

        [Description("MSU")]
        Msu = 5,

        [Description("Portable")]
        Portable = 6,

        /// <summary>
        /// WinOthers and MacOthers both show "Others", so display text alone cannot tell them
        /// apart.
        /// </summary>
        [Description("Others")]
        WinOthers = 7,

        [Description("DMG")]
        Dmg = 10,

        [Description("PKG")]
        Pkg = 11,

        [Description("Others")]
        MacOthers = 12
    }
}
