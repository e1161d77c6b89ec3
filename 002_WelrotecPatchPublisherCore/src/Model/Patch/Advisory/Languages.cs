/*
 * Flags which of three languages apply, as JSON booleans. A JSON null leaves a flag false, and all
 * three are always written.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class Languages
    {
        [JsonProperty("english", NullValueHandling = NullValueHandling.Ignore)]
        public bool english { get; set; }

        [JsonProperty("danish", NullValueHandling = NullValueHandling.Ignore)]
        public bool danish { get; set; }

        [JsonProperty("german", NullValueHandling = NullValueHandling.Ignore)]
        public bool german { get; set; }
    }
}
