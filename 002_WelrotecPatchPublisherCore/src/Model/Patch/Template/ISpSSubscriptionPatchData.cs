/*
 * Adds SPS subscription data under the JSON key subscription_data to the subscription contract.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Template
{
    public interface ISpsSubscriptionPatchData : ISupportPatchSubscription
    {
        [JsonProperty("subscription_data")]
        SpsSubscribePatchData SpsSubscribePatchData { get; set; }
    }
}
