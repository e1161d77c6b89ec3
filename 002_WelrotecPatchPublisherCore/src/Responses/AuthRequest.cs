/*
 * JSON body naming this machine: its GUID, its host name and a daemon name.
 */
using Newtonsoft.Json;
using System;

namespace Welrotec.PatchPublisher.Core.Responses
{
    using Welrotec.PatchPublisher;

    [JsonObject]
    public class AuthRequest
    {
        [JsonProperty("machine_guid")]
        public string MachineGuid;

        [JsonProperty("hostname")]
        public string MachineName;

        [JsonProperty("name")]
        public string DaemonName;

        public AuthRequest(string machineGuid, string daemonName)
        {
            this.MachineGuid = machineGuid;
            this.MachineName = Environment.MachineName;
            // A null or whitespace daemon name falls back to the host name; for example, " " on
            // host BUILD01 gives "BUILD01".
            this.DaemonName = String.IsNullOrWhiteSpace(daemonName) ? MachineName : daemonName;
        }
    }
}
