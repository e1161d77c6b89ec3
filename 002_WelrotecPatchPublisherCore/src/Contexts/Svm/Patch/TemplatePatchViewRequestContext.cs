/*
 * Request context for the Template patch view. It carries only the smart group id, set once by the
 * constructor, and ViewType is always Template.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class TemplatePatchViewRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.Template;

        public string SmartGroupId { get; }

        public TemplatePatchViewRequestContext(string smartGroupId)
        {
            this.SmartGroupId = smartGroupId;
        }
    }
}
