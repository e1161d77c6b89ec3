/*
 * Base class for the workflow builders. It assembles a WorkFlow whose payload has a single Then
 * step that installs the application and ends the sequence, and it asks the subclass for the If
 * conditions of the same choice. GetWorkFlow builds the template before it sets the conditions, so
 * the payload already exists when GetConditions runs. The name, identifiers and product code come
 * from the context's task data and UUIDs.
 */
using System.Collections.Generic;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Builders.WorkFlows
{
    internal abstract class WorkFlowBuilderBase
    {
        protected readonly WorkFlowContext Context;

        internal WorkFlowBuilderBase(WorkFlowContext context)
        {
            Context = context;
            // A missing task data is replaced with an empty instance on the context object itself,
            // so later field reads do not hit null; the caller's context is changed as well.
            Context.SvmTaskData = context.SvmTaskData ?? new SvmTaskData();
        }

        internal WorkFlow GetWorkFlow()
        {
            var workFlow = GetWorkFlowTemplate();
            workFlow.Payload.Steps.NameCheck.Choice.If = GetConditions();
            return workFlow;
        }

        internal WorkFlow GetWorkFlowTemplate()
        {
            // ApplicationName "Editor" gives "Editor_WorkFlow", which is used as both the name and
            // the description.
            var name = Context.SvmTaskData.ApplicationName + "_WorkFlow";
            return new WorkFlow
            {
                Name = name,
                Description = name,
                OrganizationGroupUuid = Context.OrganizationUuid,
                ApplicabilityRules = "Applicability Rules",
                Payload = GetPayLoad(),
                Type = "AppSequence",
                DeviceType = "WinRT"
            };
        }

        private PayLoad GetPayLoad()
        {
            var payLoad = new PayLoad();
            payLoad.Steps.NameCheck.Choice.Then = GetThenValue();
            return payLoad;
        }

        private List<Then> GetThenValue()
        {
            // The single Then step has End set, so the workflow stops after the install action.
            return new List<Then> { new Then { Name = Context.SvmTaskData.ApplicationName, Type = "Action", Action = GetAction(), End = true } };
        }

        private Action GetAction()
        {
            return new Action { ActionType = "InstallWindowsApplication", Parameters = GetParameters() };
        }

        private Parameters GetParameters()
        {
            return new Parameters
            {
                ApplicationName = Context.SvmTaskData.ApplicationName,
                ApplicationIdentifier = Context.ApplicationUuid,
                PackageIdentifier = Context.SvmTaskData.ApplicationUniqueId,
                ProductCode = Context.SvmTaskData.ProductCode,
                Version = "latest"
            };
        }

        protected abstract List<If> GetConditions();
    }
}
