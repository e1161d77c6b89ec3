/*
 * Maps a rating reason text to JSON. Its rating_reason_ properties bind to the common text_text,
 * text_type_value and text_type_name keys and are omitted when null.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public   class RatingReason
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string rating_reason_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string rating_reason_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string rating_reason_text_type_name { get; set; }
    }
}
