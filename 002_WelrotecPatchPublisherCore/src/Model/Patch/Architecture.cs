/*
 * Patch architecture values, each with a display text. The numbers are explicit and not
 * contiguous, so casting from int depends on them.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public enum Architecture
    {
        /// <summary>
        /// Unknown is -1 and shows as an empty string. Because 0 is Either32Or64Bit, an unset value
        /// means either 32-bit or 64-bit, not unknown.
        /// </summary>
        [Description("")]
        Unknown = -1,

        [Description("32 / 64-bit")]
        Either32Or64Bit = 0,

        [Description("Windows")]
        Windows = 20,

        [Description("Windows 32-bit")]
        Windows32Bit = 21,

        [Description("Windows 64-bit")]
        Windows64Bit = 22,

        [Description("Mac Intel 32-bit / 64-bit")]
        MacIntel32BitAnd64Bit = 38,

        [Description("64-bit")]
        Only64Bit = 66,

        [Description("ARM64")]
        Arm64 = 70,

        [Description("Universal (ARM64 + x86_64)")]
        Universal = 71,
    }
}
