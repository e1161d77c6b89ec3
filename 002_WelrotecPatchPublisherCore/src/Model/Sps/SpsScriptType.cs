/*
 * Script languages. The member names double as file extensions, and the descriptions give display
 * names.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum SpsScriptType
    {
        [Description("Javascript")]
        js = 0,

        [Description("PowerShell")]
        ps1 = 1,

        [Description("VBScript")]
        vbs = 2,
    }
}
