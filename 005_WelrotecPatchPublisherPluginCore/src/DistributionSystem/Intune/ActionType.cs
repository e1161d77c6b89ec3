/*
 * Lists the Intune assignment actions, each with a Description giving its display text.
 */
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune
{
    public enum ActionType
    {
        [Description("Available")]
        Available = 0,
        [Description("Required")]
        Required = 1,
        [Description("Uninstall")]
        Uninstall = 2,
    }
}
