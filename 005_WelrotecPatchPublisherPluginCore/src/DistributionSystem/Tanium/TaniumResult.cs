/*
 * Tanium outcome serialized by Json.NET, with the error key mapped to ErrorMessage. Because
 * default values are ignored, null strings and arrays are omitted, and Id is omitted whenever it
 * is 0.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium
{
	public class TaniumResult : IPluginResult
	{
		[JsonProperty("file_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string FileId;
		[JsonProperty("package_name", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string PackageName;
		[JsonProperty("id", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int Id;
		[JsonProperty("computer_groups_name", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string[] ComputerGroupsName;
		[JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string ErrorMessage;
	}
}
