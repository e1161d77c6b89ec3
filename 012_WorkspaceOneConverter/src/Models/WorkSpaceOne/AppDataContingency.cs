/*
 * A data contingency whose criteria check an application through AppCriteria.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class AppDataContingency : DataContingency
	{
		public AppCriteria AppCriteria { get; set; }
	}
}
