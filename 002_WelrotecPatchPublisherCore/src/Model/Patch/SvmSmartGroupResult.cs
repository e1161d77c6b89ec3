/*
 * Maps a JSON response holding a success flag and a data list of ProductSpsSmartGroup entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmSmartGroupResult
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("data")]
        public List<ProductSpsSmartGroup> Data { get; set; }
    }
}
