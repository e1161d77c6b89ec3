/*
 * Holds a customization response as JSON: a success flag, an error code, the "since" value read
 * into SyncDate, and the packages under "data". Packages is not initialized, so it is null when
 * "data" is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public class VpmCustomizationResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }

        [JsonProperty("since")]
        public string SyncDate { get; set; }

        [JsonProperty("data")]
        public IEnumerable<VpmCustomizaPackage> Packages { get; set; }
    }
}
