/*
 * Stands in for a task whose type has no handler. Running it always throws NotSupportedException,
 * so it is never silently counted as complete.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    class UnknownWorkItem : DaemonWorkItem
    {
        public UnknownWorkItem(TaskResponse response) : base(response)
        {
        }

        public override Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            throw new NotSupportedException();
        }
    }
}
