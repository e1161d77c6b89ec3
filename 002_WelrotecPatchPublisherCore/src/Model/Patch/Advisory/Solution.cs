/*
 * Maps a solution text to JSON. Its solution_ properties read and write the shared text_text,
 * text_type_value and text_type_name keys, and a null is dropped.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Solution
    {
        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string solution_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string solution_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string solution_text_type_name { get; set; }
    }
}
