/*
 * Holds one impact entry of an advisory, read from or written to JSON by Newtonsoft.Json, with
 * every value kept as a string. Each property uses NullValueHandling.Ignore. A null property is
 * therefore left out when serializing, and a JSON null leaves the property as it was when
 * deserializing.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class AdvisoryImpact
    {
        [JsonProperty("impact_type_id", NullValueHandling = NullValueHandling.Ignore)]
        public string impact_type_id { get; set; }

        [JsonProperty("impact_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string impact_type_name { get; set; }

        [JsonProperty("lang_id", NullValueHandling = NullValueHandling.Ignore)]
        public string lang_id { get; set; }

        [JsonProperty("impact_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string impact_type_value { get; set; }

        [JsonProperty("impact_type_info_id", NullValueHandling = NullValueHandling.Ignore)]
        public string impact_type_info_id { get; set; }

        [JsonProperty("vuln_id", NullValueHandling = NullValueHandling.Ignore)]
        public string vuln_id { get; set; }
    }
}
