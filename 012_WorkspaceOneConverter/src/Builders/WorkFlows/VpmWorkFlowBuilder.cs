/*
 * Builds the workflow conditions for VPM packages. An app-exists condition comes first. Then each
 * resolved package path adds a pair of file checks: the version must be at least MinimumVersion
 * and must be below ApplicationVersion. The base class supplies the workflow template and calls
 * this override.
 */
using System.Collections.Generic;
using WorkspaceOneConverter.Enums;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Builders.WorkFlows
{
    internal class VpmWorkFlowBuilder : WorkFlowBuilderBase
    {
        internal VpmWorkFlowBuilder(WorkFlowContext context) : base(context)
        {
        }

        protected override List<If> GetConditions()
        {
            var version = Context.SvmTaskData.ApplicationVersion;
            var minVersion = Context.SvmTaskData.MinimumVersion;
            var resolvedPaths = Context.SvmTaskData.PackagePaths.GetResolvedPackagePaths();
            var ifList = new List<If>();
            WorkFlowConditionBuilder.AddAppExistsCondition(ifList, Context);
            foreach (var path in resolvedPaths)
            {
                WorkFlowConditionBuilder.AddFileExistsCondition(ifList, VersionOperatorType.GreaterThanOrEquals, minVersion, path);
                WorkFlowConditionBuilder.AddFileExistsCondition(ifList, VersionOperatorType.LessThan, version, path);
            }
            return ifList;
        }
    }
}
