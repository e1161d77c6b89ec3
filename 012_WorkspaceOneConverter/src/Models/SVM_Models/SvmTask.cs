/*
 * One task entry of the task JSON: its id and type strings plus the nested data object, parsed as
 * SvmTaskData.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.SVM_Models
{
	public class SvmTask
	{
		[JsonProperty("task_id")]
		public string TaskId { get; set; }

		[JsonProperty("task_type")]
		public string TaskType { get; set; }

		[JsonProperty("data")]
		public SvmTaskData SvmTaskData { get; set; }
	}
}
