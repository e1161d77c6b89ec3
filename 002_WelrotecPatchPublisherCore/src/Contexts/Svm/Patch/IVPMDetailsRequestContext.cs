/*
 * Request body fields sent as the JSON keys vpm_id and cstid.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public interface IVPMDetailsRequestContext
    {
        /// <summary>
        /// An int is never null, so vpm_id is always written, 0 included. Only Cstid is left out
        /// when it is null.
        /// </summary>
        [JsonProperty("vpm_id", NullValueHandling = NullValueHandling.Ignore)]
        int Vpm_id { get; set; }

        [JsonProperty("cstid", NullValueHandling = NullValueHandling.Ignore)]
        string Cstid { get; set; }
    }
}
