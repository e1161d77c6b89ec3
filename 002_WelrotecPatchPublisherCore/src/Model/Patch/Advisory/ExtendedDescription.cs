/*
 * Maps an extended description text to JSON. Its three properties read and write the common
 * text_text, text_type_value and text_type_name keys, and a null is omitted.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class ExtendedDescription
    {

        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_description_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_description_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_description_text_type_name { get; set; }
    }
}
