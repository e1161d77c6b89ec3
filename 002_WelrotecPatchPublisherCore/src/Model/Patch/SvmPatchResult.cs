/*
 * Wraps a paged response whose Data<T> holds a list of rows and a total count. No
 * NullValueHandling is set, so a JSON null for error_code or success fails conversion.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{

    public class SvmPatchResult<T>
    {
        [JsonProperty("error_code")]
        public SvmConnectionErrorCode ErrorCode;

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("data")]
        public Data<T> Data { get; set; }
    }

    public class Data<T>
    {

        [JsonProperty("rows")]
        public List<T> Rows { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
