/*
 * WSUS publish outcome serialized by Json.NET as package_id, wsus_server and error, with null
 * fields omitted.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Wsus
{
	public class WsusResult : IPluginResult
	{
		[JsonProperty("package_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string PackageId;
		[JsonProperty("wsus_server", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string WsusServer;
		[JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Error;
	}
}
