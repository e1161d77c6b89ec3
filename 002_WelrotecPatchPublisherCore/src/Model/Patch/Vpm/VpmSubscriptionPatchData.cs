/*
 * Wraps VpmSubscribePatchData under the JSON key subscription_data. The constructor creates the
 * inner object, so a new wrapper is ready to fill.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public class VpmSubscriptionPatchData : IVpmSubscriptionPatchData
    {
        public VpmSubscriptionPatchData()
        {
            VpmSubscribePatchData = new VpmSubscribePatchData();
        }

        [JsonProperty("subscription_data")]
        public VpmSubscribePatchData VpmSubscribePatchData { get; set; }

 
    }
}
