/*
 * Ws1 publish outcome serialized by Json.NET: server, location group and uuid use keys prefixed
 * w1_, while package_id and error do not. Null fields are left out.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1
{
	public class Ws1Result : IPluginResult
	{
		[JsonProperty("package_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string PackageId;
		[JsonProperty("w1_server", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Server;
		[JsonProperty("w1_location_group_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string LocationGroupId;
		[JsonProperty("w1_uuid", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Uuid;
		[JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Error;
	}
}
