/*
 * Version comparison fields shared by the criteria types: a condition string and four numeric
 * version parts. AppCriteria adds an application identifier.
 */
namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class CriteriaBase
	{
		public string VersionCondition { get; set; }
		public long MajorVersion { get; set; }
		public long MinorVersion { get; set; }
		public long RevisionNumber { get; set; }
		public long BuildNumber { get; set; }
	}


	public class AppCriteria : CriteriaBase
	{
		public string ApplicationIdentifier { get; set; }
	}
}
