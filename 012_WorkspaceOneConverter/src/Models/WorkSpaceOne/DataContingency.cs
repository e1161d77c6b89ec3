/*
 * Base contingency holding the criteria type and logical condition strings.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class DataContingency : IDataContingency
	{
		public string CriteriaType { get; set; }
		public string LogicalCondition { get; set; }
	}
}
