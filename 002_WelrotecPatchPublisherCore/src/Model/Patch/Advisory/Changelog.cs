/*
 * Maps one changelog text entry to JSON. The C# names carry a change_ prefix, but the keys are the
 * shared text_text, text_type_value and text_type_name, so renaming a property leaves the JSON
 * unchanged.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Changelog
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string change_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string change_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string change_text_type_name { get; set; }
    }
}
