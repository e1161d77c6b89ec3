/*
 * A single comparison inside a rule, written as property, operator and value strings; any null
 * member is omitted when serialized.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Criteria
	{
		[JsonProperty("property", NullValueHandling = NullValueHandling.Ignore)]
		public string Property { get; set; }

		[JsonProperty("operator", NullValueHandling = NullValueHandling.Ignore)]
		public string Operator { get; set; }

		[JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
		public string Value { get; set; }
	}
}
