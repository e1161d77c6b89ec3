/*
 * One package_paths entry of the task JSON: an int array read from csidls plus the path_data
 * string.
 */
using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.SVM_Models
{
	public class PackagePath
	{
		[JsonProperty("csidls")]
		public int[] Csidls { get; set; }

		[JsonProperty("path_data")]
		public string FilePath { get; set; }
	}
}
