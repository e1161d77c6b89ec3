/*
 * Holds two per-app VPN profile UUIDs under snake_case JSON keys; both are null unless set.
 */
using Newtonsoft.Json;

namespace WorkspaceOnePlugin.AssigmentModels
{
    public class Tunnel
    {
        [JsonProperty("per_app_vpn_profile_uuid")]
        public string PerAppVpnProfileUuid { get; set; }

        [JsonProperty("afw_per_app_vpn_profile_uuid")]
        public string AfwPerAppVpnProfileUuid { get; set; }
    }
}
