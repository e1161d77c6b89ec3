/*
 * Holds three settable strings with no serialization attributes.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class HostConfigRequestContext
    {
        public string SecureValue { get; set; }
        public string EndOfLifeValue { get; set; }
        public string InsecureValue { get; set; }
    }
}
