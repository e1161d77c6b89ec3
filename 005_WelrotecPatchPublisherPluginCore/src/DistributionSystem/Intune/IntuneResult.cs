/*
 * Intune publish outcome serialized by Json.NET as package_id, intune_server and error, with null
 * fields omitted.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune
{
	public class IntuneResult : IPluginResult
	{
		[JsonProperty("package_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string PackageId;
		[JsonProperty("intune_server", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string IntuneServer;
		[JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string Error;
	}
}
