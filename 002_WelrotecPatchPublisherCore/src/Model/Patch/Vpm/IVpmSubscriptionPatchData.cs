/*
 * Adds VPM subscription data under the same JSON key, subscription_data, as the SPS variant.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public interface IVpmSubscriptionPatchData : ISupportPatchSubscription
    {
        [JsonProperty("subscription_data")]
        VpmSubscribePatchData VpmSubscribePatchData { get; set; }
    }
}
