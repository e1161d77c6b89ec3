/*
 * JSON reply carrying a success flag, an error number, a message and an optional poll interval.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Responses
{
    public class SvmNewDaemonResponse
    {
        /// <summary>
        /// Null when the reply has no poll_interval, and left out of written JSON while null.
        /// </summary>
        [JsonProperty("poll_interval", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? PollInterval;

        [JsonProperty("success")]
        public bool Success;

        [JsonProperty("error")]
        public int Error;

        [JsonProperty("message")]
        public string Message;
    }
}
