using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum SpsPackageType
    {
        /// <summary>
        /// Install displays as "Update". Zero is not a member, so a default value matches nothing.
        /// </summary>
        [Description("Update")]
        Install = 1,

        [Description("Uninstall")]
        Uninstall = 2,

        [Description("Agent")]
        AgentDeployment = 3,

        [Description("Custom")]
        Custom = 4,

        [Description("Template")]
        Template = 5,
        VendorPatch = 6
    }
}
