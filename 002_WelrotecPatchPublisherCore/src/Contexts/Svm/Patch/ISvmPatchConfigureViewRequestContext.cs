/*
 * Selects a patch view type and a smart group for configuring a view.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
public interface ISvmPatchConfigureViewRequestContext
    {
        PatchViewType ViewType { get; }
        string SmartGroupId { get; }
    }
}
