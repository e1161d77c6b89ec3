/*
 * BigFix outcome serialized by Json.NET under snake_case keys; because default values are ignored,
 * a null field is left out of the JSON.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix
{
    public class BigFixResult : IPluginResult
    {
		[JsonProperty("fixlet_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string FixletID;
		[JsonProperty("bigfix_server", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string BigFixServer;
		[JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Error;
    }
}
