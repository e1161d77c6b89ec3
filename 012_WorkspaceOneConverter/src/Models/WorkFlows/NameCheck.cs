/*
 * The one workflow step, named NameCheck, of type ChoiceV2, marked as an end step and given an
 * empty Choice by default. Its Name matches the default PayLoad.StartsAt, so the payload starts at
 * this step.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class NameCheck
	{
		public NameCheck()
		{
			Type = "ChoiceV2";
			Comment = "Comment NameCheck";
			End = true;
			Name = "NameCheck";
			Choice = new Choice();
		}

		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonProperty("choice", NullValueHandling = NullValueHandling.Ignore)]
		public Choice Choice { get; set; }

		[JsonProperty("comment", NullValueHandling = NullValueHandling.Ignore)]
		public string Comment { get; set; }

		[JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
		public bool End { get; set; }

		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }
	}
}
