/*
 * Maps an extended solution text to JSON. The extended_solution_ properties bind to the shared
 * text_text, text_type_value and text_type_name keys and are skipped when null.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class ExtendedSolution
    {

        [JsonProperty("text_text", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_solution_text { get; set; }

        [JsonProperty("text_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_solution_text_type_value { get; set; }

        [JsonProperty("text_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string extended_solution_text_type_name { get; set; }
    }
}
