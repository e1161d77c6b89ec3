/*
 * A data contingency whose criteria check a file through FileCriteria.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class FileDataContingency : DataContingency
	{
		public FileCriteria FileCriteria { get; set; }
	}
}
