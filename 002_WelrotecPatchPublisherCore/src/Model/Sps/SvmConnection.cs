/*
 * Maps a connection's id and name from JSON; ToString returns the name, which is null when the
 * name is absent.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmConnection
    {
        [JsonProperty("id")]
        public int ConnectionId { get; set; }

        [JsonProperty("name")]
        public string ConnectionName { get; set; }

        public override string ToString()
        {
            return ConnectionName;
        }
    }
}
