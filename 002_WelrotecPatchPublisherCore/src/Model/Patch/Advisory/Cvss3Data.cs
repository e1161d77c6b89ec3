/*
 * Holds CVSS3 score values for JSON. Four are doubles that fall back to 0 on a JSON null and are
 * always written.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Cvss3Data
    {

        [JsonProperty("BaseScore", NullValueHandling = NullValueHandling.Ignore)]
        public double BaseScore { get; set; }

        [JsonProperty("BaseThreatScore", NullValueHandling = NullValueHandling.Ignore)]
        public double BaseThreatScore { get; set; }

        [JsonProperty("TemporalScore", NullValueHandling = NullValueHandling.Ignore)]
        public double TemporalScore { get; set; }

        [JsonProperty("OverallScore", NullValueHandling = NullValueHandling.Ignore)]
        public double OverallScore { get; set; }

        /// <summary>
        /// EnvScore is a string, unlike the other scores. It is omitted from output when null and
        /// is read back exactly as sent.
        /// </summary>
        [JsonProperty("EnvScore", NullValueHandling = NullValueHandling.Ignore)]
        public string EnvScore { get; set; }
    }

}
