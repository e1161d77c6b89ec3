/*
 * Top-level workflow document: a name, description, applicability rules, type, device type and the
 * payload of steps. Every member except the organization group is dropped from the output when
 * null.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class WorkFlow
	{
		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
		public string Description { get; set; }

		/// <summary>
		/// Required.Always makes the serializer throw when this value is null on write, or absent
		/// or null on read.
		/// </summary>
		[JsonProperty("organization_group_uuid", Required = Required.Always)]
		public string OrganizationGroupUuid { get; set; }

		[JsonProperty("applicability_rules", NullValueHandling = NullValueHandling.Ignore)]
		public string ApplicabilityRules { get; set; }

		[JsonProperty("payload", NullValueHandling = NullValueHandling.Ignore)]
		public PayLoad Payload { get; set; }

		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }

		[JsonProperty("device_type", NullValueHandling = NullValueHandling.Ignore)]
		public string DeviceType { get; set; }
	}
}
