/*
 * Maps an original advisory text to JSON. Its original_advisory_ properties bind to the shared
 * text_text, text_type_value and text_type_name keys, and a null value is left out.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class OriginalAdvisory
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string original_advisory_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string original_advisory_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string original_advisory_text_type_name { get; set; }
    }
}
