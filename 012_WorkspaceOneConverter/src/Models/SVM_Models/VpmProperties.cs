using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WorkspaceOneConverter.Models.SVM_Models
{
	/// <summary>
	/// Task list starts empty.
	/// </summary>
	public class VpmProperties
	{
		public VpmProperties()
		{
			Tasks = new List<Task>();
		}

		[JsonProperty("tasks")]
		public IList<Task> Tasks { get; set; }
	}
}
