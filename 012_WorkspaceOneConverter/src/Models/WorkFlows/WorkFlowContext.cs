/*
 * Input passed to the workflow builder factory: the task data plus organization and application
 * ids. JsonHelper sets only SvmTaskData.
 */
using WorkspaceOneConverter.Models.SVM_Models;

namespace WorkspaceOneConverter.Models.WorkFlows
{
	public class WorkFlowContext
	{
		public SvmTaskData SvmTaskData { get; set; }
		public string OrganizationUuid { get; set; }
		public string ApplicationUuid { get; set; }
	}
}
