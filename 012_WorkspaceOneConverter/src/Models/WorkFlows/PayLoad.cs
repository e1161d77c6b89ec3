/*
 * Workflow payload holding the steps and the name of the first step. StartsAt defaults to
 * "NameCheck", matching the step the Steps constructor creates. Comment starts empty, so it is
 * written rather than omitted.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class PayLoad
	{
		public PayLoad()
		{
			 Steps = new Steps();
			 StartsAt = "NameCheck";
			 Comment = string.Empty;
		}
		[JsonProperty("comment", NullValueHandling = NullValueHandling.Ignore)]
		public string Comment { get; set; }

		[JsonProperty("starts_at", NullValueHandling = NullValueHandling.Ignore)]
		public string StartsAt { get; set; }

		[JsonProperty("steps", NullValueHandling = NullValueHandling.Ignore)]
		public Steps Steps { get; set; }
	}
}
