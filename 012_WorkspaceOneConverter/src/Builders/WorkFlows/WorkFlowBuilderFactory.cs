/*
 * Extension that picks the VPM or the SPS workflow builder by IsVpmPackage and returns its
 * finished workflow.
 */
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Builders.WorkFlows
{
    internal static class WorkFlowBuilderFactory
    {
        internal static WorkFlow GetWorkFlow(this WorkFlowContext context)
        {
            return context.SvmTaskData.IsVpmPackage ? new VpmWorkFlowBuilder(context).GetWorkFlow() : new SpsWorkFlowBuilder(context).GetWorkFlow();
        }
    }
}
