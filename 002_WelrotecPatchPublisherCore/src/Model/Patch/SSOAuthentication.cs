/*
 * Holds a sign-in reply from JSON: whether it succeeded, a numeric response code, a reason text
 * and the address to redirect to.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SSOAuthentication
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("response")]
        public int Response { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("redirectUrl")]
        public string RedirectUrl { get; set; }
    }
}
