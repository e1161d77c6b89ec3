/*
 * Outcome of a choice branch: a typed step that carries an action, a comment and a name. End is a
 * bool, so it is always written even though its attribute ignores nulls.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Then
	{
		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonProperty("action", NullValueHandling = NullValueHandling.Ignore)]
		public Action Action { get; set; }

		[JsonProperty("comment", NullValueHandling = NullValueHandling.Ignore)]
		public string Comment { get; set; }

		[JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
		public bool End { get; set; }

		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }
	}
}
