/*
 * Requests details for one vulnerability id in a given language.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class SAIDDetailsPatchViewRequestContext : ISvmPatchSAIDViewRequestContext
    {
        public int VulnerabilityId { get; set; }
        public int LanguageId { get; set; }

        /// <summary>
        /// LanguageId defaults to 1 when omitted; both values stay settable.
        /// </summary>
        public SAIDDetailsPatchViewRequestContext(int vulnerabilityId, int languageId = 1)
        {
            VulnerabilityId = vulnerabilityId;
            LanguageId = languageId;
        }
    }
}
