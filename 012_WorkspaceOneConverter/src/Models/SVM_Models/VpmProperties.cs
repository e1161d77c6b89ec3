/*
 * Holds the tasks array of SvmTask entries; the constructor supplies an empty list for when JSON
 * omits it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.SVM_Models
{
	public class VpmProperties
	{
		public VpmProperties()
		{
			Tasks = new List<SvmTask>();
		}

		[JsonProperty("tasks")]
		public IList<SvmTask> Tasks { get; set; }
	}
}
