/*
 * Carries the scores, the CVSS vector string and the CVE reference of one CVE, serialized with
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Cve
    {

        /// <summary>
        /// The four scores are non-nullable doubles, so NullValueHandling.Ignore only acts on
        /// reading: a JSON null leaves the score at 0. On writing, a score is always emitted, as 0
        /// when it was never set.
        /// </summary>
        [JsonProperty("BaseScore", NullValueHandling = NullValueHandling.Ignore)]
        public double BaseScore { get; set; }

        [JsonProperty("ImpactSubscore", NullValueHandling = NullValueHandling.Ignore)]
        public double ImpactSubscore { get; set; }

        [JsonProperty("ExploitabilitySubscore", NullValueHandling = NullValueHandling.Ignore)]
        public double ExploitabilitySubscore { get; set; }

        [JsonProperty("OverallScore", NullValueHandling = NullValueHandling.Ignore)]
        public double OverallScore { get; set; }

        [JsonProperty("cvss_vector", NullValueHandling = NullValueHandling.Ignore)]
        public string cvss_vector { get; set; }

        [JsonProperty("cve_reference", NullValueHandling = NullValueHandling.Ignore)]
        public string cve_reference { get; set; }
    }
}
