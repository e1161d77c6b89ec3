/*
 * Looks up the status of one package revision on the WSUS server and returns it, together with the
 * server ID, as a PackageStatusTaskUpdate.
 */
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Microsoft.UpdateServices.Administration;
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Daemon.Svm;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    internal class GetPackageInfoWorkItem : DaemonWorkItem
    {
        private readonly PackageStatusTaskData data;

        public GetPackageInfoWorkItem(TaskResponse task) : base(task)
        {
            GetData(out data);
        }

        public override async Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            var wsus = services.GetService<IWsusApi>();

            try
            {
                // PackageId arrives as text. A value that is not a GUID throws FormatException,
                // which is not caught here, so the batch loop reports it as faulted.
                var packageResults = await Task.Run(() => wsus.GetPackageStatus(new Guid(data.PackageId), data.PackageRevision));

                var taskUpdate = new PackageStatusTaskUpdate(wsus.ServerId.ToString(), data.PackageId, 0, packageResults);

                return TaskResult.FromData(taskUpdate, DaemonTaskStatus.Complete);
            }
            catch (WsusObjectNotFoundException e)
            {
                // A missing package is logged and returned as a Failed result instead of thrown,
                // so it does not trigger StopTasksOnFailure.
                DaemonLogger.Log.PackageNotFound(wsus.ServerName, data.PackageId, data.PackageRevision);
                return TaskResult.FromException(e, DaemonTaskStatus.Failed);
            }
        }
    }
}
