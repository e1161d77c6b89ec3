/*
 * SPS package kinds numbered 1 to 14, each with an explicit value. Descriptions give display text
 * for the first five.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum SpsPackageType
    {
        /// <summary>
        /// Install shows as "Update", not "Install".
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
        /// <summary>
        /// VendorPatch and the kinds after it have no Description attribute.
        /// </summary>
        VendorPatch = 6,
        // The desktop program's further wizard kinds (numbers after the server's).
        File = 7,
        Byop = 8,
        SPEvaluation = 9,
        AdHocPatching = 10,
        ApplicationLibrary = 11,
        ApplicationTemplate = 12,
        ProductTemplates = 13,
        PatchSubscriptions = 14
    }
}
