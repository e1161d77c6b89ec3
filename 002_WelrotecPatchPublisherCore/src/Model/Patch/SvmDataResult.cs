/*
 * Wraps a JSON response of error code, success flag and a payload of type T;
 * NullValueHandling.Ignore lets a JSON null leave each member at its default rather than failing.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmDataResult<T>
    {
        [JsonProperty("error_code", NullValueHandling = NullValueHandling.Ignore)]
        public SvmConnectionErrorCode ErrorCode;

        [JsonProperty("success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }
    }
}
