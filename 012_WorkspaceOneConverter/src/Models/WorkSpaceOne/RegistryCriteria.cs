/*
 * A registry check by application identifier, version condition and path; this class implements
 * IDataContingency directly.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class RegistryCriteria : IDataContingency
	{
		public string ApplicationIdentifier { get; set; }
		public string VersionCondition { get; set; }
		public string Path { get; set; }
	}
}
