/*
 * Request context for the Byop patch view: ViewType is always Byop, and the constructor sets the
 * smart group id and package type once.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class ByopPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.Byop;

        public string SmartGroupId { get; }

        public string PackageType { get; }

        public ByopPatchViewRequestContext(string smartGroupId, string packageType)
        {
            this.SmartGroupId = smartGroupId;
            this.PackageType = packageType;
        }
    }
}
