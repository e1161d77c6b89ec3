/*
 * Requests the VPM patch information view for one patch id in a smart group.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class PatchInformationRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.VpmPatchInformation;
        public string SmartGroupId { get; }
        /// <summary>
        /// Settable after construction, unlike SmartGroupId.
        /// </summary>
        public string VpmId { get; set; }

        public PatchInformationRequestContext(string smartGroupId, string vpmId)
        {
            SmartGroupId = smartGroupId;
            VpmId = vpmId;
        }
    }
}
