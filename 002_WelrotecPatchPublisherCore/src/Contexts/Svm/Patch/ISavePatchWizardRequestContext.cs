/*
 * Saves wizard data of any type T, together with a publish type that can be set.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public interface ISavePatchWizardRequestContext<T>
    {
        PublishType PublishType { get; set; }
        T WizardData { get; set; }
    }
}
