/*
 * Maps a script-fetch response whose success is inferred from the presence of a data object rather
 * than from a flag in the JSON.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsScriptResult
    {
        [JsonProperty("error_code",NullValueHandling = NullValueHandling.Ignore)]
        public SvmConnectionErrorCode ErrorCode;

        [JsonIgnore]
        public bool Success
        {
            // True whenever data deserialized, even if the Script inside it is null.
            get { return Data != null; }
        }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public SpsScript Data{ get; set; }

    }

    public class SpsScript
    {
        [JsonProperty("script", NullValueHandling = NullValueHandling.Ignore)]
        public string Script { get; set; }

    }
}
