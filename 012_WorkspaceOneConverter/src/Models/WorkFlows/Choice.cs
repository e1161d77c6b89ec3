/*
 * One branch of a choice step: the if-condition list and the then list, each omitted from the
 * output when null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class Choice
	{
		[JsonProperty("if", NullValueHandling = NullValueHandling.Ignore)]
		public List<If> If { get; set; }

		[JsonProperty("then", NullValueHandling = NullValueHandling.Ignore)]
		public List<Then> Then { get; set; }
	}
}
