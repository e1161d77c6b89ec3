/*
 * Requests the SPS patch information view for one template within a smart group.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class SvmSpsPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.SpsPatchInformation;
        public string SmartGroupId { get; }
        /// <summary>
        /// Settable after construction, while SmartGroupId is fixed.
        /// </summary>
        public string TemplateId { get; set; }

        public SvmSpsPatchViewRequestContext(string smartGroupId, string templateId)
        {
            SmartGroupId = smartGroupId;
            TemplateId = templateId;
        }
    }
}
