/*
 * Identifies the vulnerability and language to view, as the JSON keys vuln_id and lang_id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public interface ISvmPatchSAIDViewRequestContext
    {
        /// <summary>
        /// Both ids are int and so never null, so the ignore setting never drops them. A value of 0
        /// is still written.
        /// </summary>
        [JsonProperty("vuln_id", NullValueHandling = NullValueHandling.Ignore)]
        int VulnerabilityId { get; set; }

        [JsonProperty("lang_id", NullValueHandling = NullValueHandling.Ignore)]
        int LanguageId { get; set; }
    }
}
