/*
 * One condition group of a choice: a connecting operator, resource, type, a list of rules and a
 * negation flag. Negation is a non-nullable bool, so the null-ignore setting never drops it, and
 * false is still written.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class If
	{
		[JsonProperty("connecting_operator", NullValueHandling = NullValueHandling.Ignore)]
		public string ConnectingOperator { get; set; }

		[JsonProperty("resource", NullValueHandling = NullValueHandling.Ignore)]
		public string Resource { get; set; }

		[JsonProperty("negation", NullValueHandling = NullValueHandling.Ignore)]
		public bool Negation { get; set; }

		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonProperty("rules", NullValueHandling = NullValueHandling.Ignore)]
		public List<Rule> Rules { get; set; }
	}
}
