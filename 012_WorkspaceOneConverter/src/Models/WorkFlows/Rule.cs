/*
 * One rule inside a condition group: a type, a criteria comparison and the operator linking it to
 * the next rule, with nulls omitted.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Rule
	{
		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonProperty("criteria", NullValueHandling = NullValueHandling.Ignore)]
		public Criteria Criteria { get; set; }

		[JsonProperty("connecting_operator", NullValueHandling = NullValueHandling.Ignore)]
		public string ConnectingOperator { get; set; }
	}
}
