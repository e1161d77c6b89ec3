/*
 * One workflow action: its action_type string and parameters, with null members left out of the
 * written JSON.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Action
	{
		[JsonProperty("parameters", NullValueHandling = NullValueHandling.Ignore)]
		public Parameters Parameters { get; set; }

		[JsonProperty("action_type", NullValueHandling = NullValueHandling.Ignore)]
		public string ActionType { get; set; }
	}
}
