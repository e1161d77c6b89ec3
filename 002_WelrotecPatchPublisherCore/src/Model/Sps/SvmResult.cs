/*
 * Reads an error code and a success flag; an absent or null key leaves 0 or false.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmResult
    {
        [JsonProperty("error_code", NullValueHandling = NullValueHandling.Ignore)]
        public int ErrorCode;

        [JsonProperty("success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }
    }
}
