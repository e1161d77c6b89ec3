/*
 * Maps an advisory description text to JSON. Its description_ properties bind to the shared
 * text_text, text_type_value and text_type_name keys, and each is dropped from output when null.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public  class Description
    {

        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string description_text_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string description_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string description_text_type_name { get; set; }
    }
}
