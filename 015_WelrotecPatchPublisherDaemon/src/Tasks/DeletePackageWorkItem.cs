/*
 * Deletes a package from WSUS by its ID and treats a package that is already absent as a completed
 * task.
 */
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Microsoft.UpdateServices.Administration;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    internal class DeletePackageWorkItem : DaemonWorkItem
    {
        private readonly DeletePackageTaskData data;

        public DeletePackageWorkItem(TaskResponse task) : base(task)
        {
            GetData(out data);
        }

        public override Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            var wsusApi = services.GetService<IWsusApi>();

            try
            {
                wsusApi.DeletePackage(data.PackageId, true);
            }
            catch (WsusObjectNotFoundException)
            {
                // A missing package still yields Complete, with a reason in the data, so repeating
                // a delete does not fail. Other exceptions go to the batch loop's handlers.
                return TaskResult.FromDataAsync(new { reason = $"Package {data.PackageId} not found" }, DaemonTaskStatus.Complete);
            }

            return TaskResult.CompleteTask;
        }
    }
}
