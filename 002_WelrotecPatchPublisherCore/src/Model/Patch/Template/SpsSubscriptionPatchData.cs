/*
 * Wraps SpsSubscribePatchData under the JSON key subscription_data. The constructor creates the
 * inner object, so it is never null on a fresh instance.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Template
{
    public class SpsSubscriptionPatchData : ISpsSubscriptionPatchData
    {
        public SpsSubscriptionPatchData() {
            SpsSubscribePatchData = new SpsSubscribePatchData();
        }

        [JsonProperty("subscription_data")]
        public SpsSubscribePatchData SpsSubscribePatchData { get; set; }

    }
}
