/*
 * Carries wizard data of any type T together with the PublishType it is saved under.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class SavePatchWizardRequestContext<T> : ISavePatchWizardRequestContext<T>
    {
        public PublishType PublishType { get; set; }
        public T WizardData { get; set; }

        /// <summary>
        /// Stores both values unchanged; they remain settable afterwards.
        /// </summary>
        public SavePatchWizardRequestContext(PublishType publishType, T data)
        {
            PublishType = publishType;
            WizardData = data;
        }
    }
}
