/*
 * Approves an already published package on the connection named in the task data, through either
 * Intune or WSUS. The constructor reads the task data, and ExecuteAsync hands it to the static
 * UpdatePackageAsync. DeployAgentWorkItem also calls that method directly with data it builds
 * itself. Intune is used when an Intune connection matches and an Intune package id is set. In
 * every other case, including when only Intune matched, the package is approved in WSUS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Intune;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Welrotec.PatchPublisher.Daemon.Model;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    class ApprovePackageWorkItem : DaemonWorkItem
    {
        private readonly PackageApprovalTaskData data;

        public ApprovePackageWorkItem(TaskResponse task) : base(task)
        {
            this.GetData(out this.data);
        }

        public override Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            return UpdatePackageAsync(services, this.data);
        }

        public static Task<TaskResult> UpdatePackageAsync(IServiceProvider services, PackageApprovalTaskData data)
        {
            IPatchPublisherSettings settings = services.GetService<IPatchPublisherSettings>();
            // Both lookups use the same connection name, and the check below treats a null from
            // both as an unsupported connection.
            WsusDistributionSystem wsus = settings.GetOfType<WsusDistributionSystem>(DistributionSystemType.Wsus, data.ConnectionName);
            IntuneDistributionSystem intune = settings.GetOfType<IntuneDistributionSystem>(DistributionSystemType.Intune, data.ConnectionName);

            if (intune == null && wsus == null)
            {
                throw new WorkExecutionException("Approve package task is not supported for selected distribution system");
            }

            // An empty IntunePackageId makes execution fall through to the WSUS path, even when
            // the connection is Intune.
            if (intune != null && intune.DistributionType == DistributionSystemType.Intune && data.IntunePackageId != Guid.Empty)
            {
                var intuneApi = services.GetService<IIntuneFrameworkInterface>();
                // The async Intune call is waited on synchronously, so the method returns an
                // already finished task and is not itself async.
                TaskResult result = intuneApi.ApprovePackageAsync(data.IntunePackageId, data.AssignmentConnections, data.ConnectionName).GetAwaiter().GetResult();

                // Any non-null Reason counts as a failure and aborts the task by throwing.
                if (result.Reason != null)
                {
                    var e = new WorkException(result.Reason ?? "");
                    throw new WorkExecutionException(e.Message, e);
                }

                return TaskResult.FromDataAsync(data.IntunePackageId, DaemonTaskStatus.Complete);

            }

            // The task's target groups win over the connection's. When only Intune matched but
            // IntunePackageId is empty and the task names no groups, null is passed.
            var api = services.GetService<IWsusApi>();

            IDictionary<string, string> deployed;
            List<string> failed;
            try
            {
                // The API fills deployed and failed through out parameters, and both are read by
                // the result below.
                api.SetPackageApproval(data.PackageId, data.PackageRevision, data.TargetGroups ?? wsus?.TargetGroups, out deployed, out failed);
            }
            catch (Microsoft.UpdateServices.Administration.WsusObjectNotFoundException e)
            {
                throw new WorkExecutionException(e.Message, e);
            }

            // Empty or missing collections become null. For example, two deployed entries and no
            // failures give a Success array of two and a null Fail.
            return TaskResult.FromDataAsync(
                new
                {
                    Success = (deployed != null && deployed.Count > 0) ? deployed.Values.ToArray() : null,
                    Fail = (failed?.Count > 0) ? failed.ToArray() : null
                },
                DaemonTaskStatus.Complete);
        }
    }
}
