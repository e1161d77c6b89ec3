/*
 * Reports the target group tree of the WSUS server as a GroupsTaskUpdate, wrapped in a one-element
 * list of servers.
 */
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Wsus;
using System;
using System.Linq;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Daemon.Svm;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    internal class GetGroupsWorkItem : DaemonWorkItem
    {
        private readonly GetGroupsTaskData data;

        public GetGroupsWorkItem(TaskResponse response) : base(response)
        {
            GetData(out data);
        }

        public override async Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            var wsusApi = services.GetService<IWsusApi>();
            var queryServers = new[] { wsusApi };

            // Select is deferred, so Task.Run returns an unevaluated sequence, and
            // GetTargetGroupsTree runs only later, when ServerGroups is enumerated.
            var servergroups = await Task.Run(() => queryServers.Select(s =>
                new ServerGroups(s)
                {
                    Groups = s.GetTargetGroupsTree()
                }));

            var update = new GroupsTaskUpdate
            {
                ServerGroups = servergroups
            };

            return TaskResult.FromData(update, DaemonTaskStatus.Complete);
        }
    }
}
