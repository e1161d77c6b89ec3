/*
 * Maps an other-references text to JSON. It uses the same text_text, text_type_value and
 * text_type_name keys as the sibling text classes and omits null values.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class OtherReferences
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string other_references_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string other_references_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string other_references_text_type_name { get; set; }
    }
}
