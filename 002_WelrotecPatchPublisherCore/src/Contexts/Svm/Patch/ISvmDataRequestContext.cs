/*
 * Chooses which data to request. The enum currently has only TemplateDetail.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public interface ISvmDataRequestContext
    {
        SvmDataRequestType DataRequestType { get; }
    }
}
