/*
 * Version criteria tied to a file path, plus a modified-on string.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class FileCriteria : CriteriaBase
	{
		public string Path { get; set; }
		public string ModifiedOn { get; set; }
	}
}
