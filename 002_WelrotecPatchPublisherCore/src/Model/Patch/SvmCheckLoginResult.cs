/*
 * Maps a login-check JSON response: a success flag, version and agent connection details, module
 * enable flags, a configuration block and a nested Settings object of three integer ids.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmCheckLoginResult
    {
        public class Settings
        {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("account_id")]
            public int AccountId { get; set; }

            [JsonProperty("cst_id")]
            public int CstId { get; set; }
        }

        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("CSIAVersion")]
        public string CsiaVersion { get; set; }


        [JsonProperty("agentUID")]
        public string AgentUid { get; set; }

        [JsonProperty("agent_host")]
        public string AgentHost { get; set; }

        /// <summary>
        /// Kept as a string exactly as the JSON supplies it, not parsed to a number.
        /// </summary>
        [JsonProperty("agent_port")]
        public string AgentPort { get; set; }

        [JsonProperty("isVPMModuleEnabled")]
        public bool IsVpmModuleEnabled { get; set; }

        [JsonProperty("isThreatModuleEnabled")]
        public bool IsThreatModuleEnabled { get; set; }
        /// <summary>
        /// The JSON key "configuration" binds to the Data property, so code reading the
        /// configuration must use Data.
        /// </summary>
        [JsonProperty("configuration")]
        public ConfigureViewData Data { get; set; }

        [JsonProperty("settings")]
        public Settings SettingsData{ get; set; }
    }
}
