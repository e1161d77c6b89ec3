/*
 * Kinds of patch view. Unknown is 0 and so the default. The other values run from 1 to 12 in
 * order.
 */
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public enum PatchViewType
    {
        Unknown = 0,
        Sps = 1,
        Template = 2,
        Vpm = 3,
        Byop = 4,
        CustomScanRules = 5,
        PatchDeploymentStatus = 6,
        VpmPatchInformation = 7,
        SpsPatchInformation = 8,
        AgentDeployment = 9,
        Host = 10,
        SPSConfigureView = 11,
        VpmConfigure = 12
    }
}
