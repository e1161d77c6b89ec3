/*
 * Holds CVSS score values for JSON. BaseScore, TemporalScore and OverallScore are doubles that
 * stay 0 on a JSON null.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class CvssData
    {

        [JsonProperty("BaseScore", NullValueHandling = NullValueHandling.Ignore)]
        public double BaseScore { get; set; }

        [JsonProperty("TemporalScore", NullValueHandling = NullValueHandling.Ignore)]
        public double TemporalScore { get; set; }

        [JsonProperty("OverallScore", NullValueHandling = NullValueHandling.Ignore)]
        public double OverallScore { get; set; }

        /// <summary>
        /// This property reads and writes the JSON key ImpactSubscore, not a key named EnvScore.
        /// Like ExploitabilitySubscore below it, it keeps its value as a string.
        /// </summary>
        [JsonProperty("ImpactSubscore", NullValueHandling = NullValueHandling.Ignore)]
        public string EnvScore { get; set; }

        [JsonProperty("ExploitabilitySubscore", NullValueHandling = NullValueHandling.Ignore)]
        public string ExploitabilitySubscore { get; set; }
    }

}
