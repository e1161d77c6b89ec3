/*
 * Holds host counts from JSON: all hosts, those with and without an agent, and those with newest,
 * outdated or older agents. Each count is a separate property, and nothing here checks that the
 * parts add up to the total.
 */
using Newtonsoft.Json;
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SvmHostAgentDetail
    {
        [JsonProperty("numberOfHosts")]
        public int NumberOfHosts { get; set; }

        [JsonProperty("numberOfHostsWithAgent")]
        public int NumberOfHostsWithAgent { get; set; }

        [JsonProperty("numberOfHostsWithoutAgent")]
        public int NumberOfHostsWithoutAgent { get; set; }

        [JsonProperty("numberOfHostsWithNewestAgent")]
        public int NumberOfHostsWithNewestAgent { get; set; }

        [JsonProperty("numberOfHostsWithOutdatedAgent")]
        public int NumberOfHostsWithOutdatedAgent { get; set; }

        [JsonProperty("numberOfHostsWithOlderAgent")]
        public int NumberOfHostsWithOlderAgent { get; set; }
    }
}
