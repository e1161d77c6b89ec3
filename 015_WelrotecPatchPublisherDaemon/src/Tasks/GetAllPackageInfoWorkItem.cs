/*
 * Returns status for every package on the one WSUS server this daemon uses, and refuses requests
 * aimed at any other server ID.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Daemon.Wsus;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    internal class GetAllPackageInfoWorkItem : DaemonWorkItem
    {
        private readonly ServerIdentifier data;

        public GetAllPackageInfoWorkItem(TaskResponse response) : base(response)
        {
            GetData(out data);
        }

        public override async Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            var primary = services.GetService<IWsusApi>();

            // Restrict query to just a subset of servers available, if indicated
            if (!string.IsNullOrWhiteSpace(data.ServerId) && new Guid(data.ServerId) != primary.ServerId)
            {
                // A server mismatch is returned as a Failed result rather than thrown, so
                // StopTasksOnFailure does not apply to it. An empty ServerId means no restriction;
                // a malformed one makes new Guid throw, and the batch loop reports that as
                // faulted.
                return TaskResult.FromException(new WorkException($"Specified server {data.ServerName ?? string.Empty}({data.ServerId}) unknown"), DaemonTaskStatus.Failed);
            }

            return await TaskResult.FromDataAsync(AllPackageStatusTaskUpdate.FromServers(new[] { primary }), DaemonTaskStatus.Complete);
        }
    }
}
