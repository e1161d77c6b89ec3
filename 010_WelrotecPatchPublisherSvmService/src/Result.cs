/*
 * Maps a JSON reply with success, error_code and data keys onto typed properties.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.SvmService {
    public class Result {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
