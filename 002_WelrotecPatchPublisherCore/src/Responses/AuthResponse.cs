/*
 * JSON reply fields: a refresh token, a temporary token and the agent id, which maps to DaemonId.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Responses
{
    using Welrotec.PatchPublisher;

    [JsonObject]
    public class AuthResponse
    {
        [JsonProperty("refresh_token")]
        public string RefreshToken;

        [JsonProperty("temp_token")]
        public string TempToken;

        [JsonProperty("agent_id")]
        public string DaemonId;
    }
}
