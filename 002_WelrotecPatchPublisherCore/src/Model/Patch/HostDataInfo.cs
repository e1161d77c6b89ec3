/*
 * Json.NET fills this from the snake_case names in the JsonProperty attributes. The insecure,
 * patched, EOL and total counts are ints. Scan count, score, update time and no_zombie are kept as
 * raw strings.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    /// <summary>
    /// The "host" block of a host's scan result.
    /// </summary>
    public class HostDataInfo
    {
        [JsonProperty("host")]
        public string Host { get; set; }

        [JsonProperty("langroup")]
        public string LanGroup { get; set; }

        [JsonProperty("scan_type")]
        public string ScanType { get; set; }

        /// <summary>
        /// Kept as text, so this class parses nothing; callers that need a number must convert it
        /// themselves.
        /// </summary>
        [JsonProperty("no_scans")]
        public string NoScans { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("score")]
        public string Score { get; set; }

        /// <summary>
        /// An int property cannot hold null, so a JSON null here makes Json.NET throw, unlike the
        /// string fields.
        /// </summary>
        [JsonProperty("no_insecure")]
        public int NoInsecure { get; set; }

        [JsonProperty("no_patched")]
        public int NoPatched { get; set; }

        [JsonProperty("no_eol")]
        public int NoEol { get; set; }

        [JsonProperty("no_total")]
        public int NoTotal { get; set; }

        [JsonProperty("no_zombie")]
        public string NoZombie { get; set; }
    }
}
