/*
 * Action parameters held as optional strings: the application and package identifiers, the name,
 * the version and the product code. Members left null are omitted from the JSON, so an action
 * writes only the members it sets.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Parameters
	{
		[JsonProperty("application_identifier", NullValueHandling = NullValueHandling.Ignore)]
		public string ApplicationIdentifier { get; set; }

		[JsonProperty("application_name", NullValueHandling = NullValueHandling.Ignore)]
		public string ApplicationName { get; set; }

		[JsonProperty("package_identifier", NullValueHandling = NullValueHandling.Ignore)]
		public string PackageIdentifier { get; set; }

		[JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
		public string Version { get; set; }

		[JsonProperty("product_code", NullValueHandling = NullValueHandling.Ignore)]
		public string ProductCode { get; set; }
	}
}
