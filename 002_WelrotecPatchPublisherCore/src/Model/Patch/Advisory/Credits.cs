/*
 * Maps a credits text entry to JSON. Its three credits_ properties bind to the same text_text,
 * text_type_value and text_type_name keys as the other advisory text classes, and a null is
 * skipped.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Credits
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string credits_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string credits_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string credits_text_type_name { get; set; }
    }
}
