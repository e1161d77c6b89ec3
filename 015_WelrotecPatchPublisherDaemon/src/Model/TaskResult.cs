/*
 * Read-only outcome of a daemon task: a status, an optional data payload and an optional reason.
 * The constructor is private, so values come from the static factories. Complete and CompleteTask
 * are shared, pre-built success values with no data.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Daemon.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Model
{
    public struct TaskResult
    {
        public readonly static TaskResult Complete = new TaskResult(DaemonTaskStatus.Complete, null);
        public readonly static Task<TaskResult> CompleteTask = Task.FromResult(Complete);

        public DaemonTaskStatus Status { get; }
        public object Data { get; }
        public string Reason { get; }

        private TaskResult(DaemonTaskStatus status, object data, string reason = null)
        {
            Status = status;
            Data = data;
            Reason = reason;
        }

        public static TaskResult FromData(object data, DaemonTaskStatus status = DaemonTaskStatus.Complete, string reason = null)
        {
            return new TaskResult(status, data, reason);
        }

        public static Task<TaskResult> FromDataAsync(object data, DaemonTaskStatus status = DaemonTaskStatus.Complete)
        {
            return Task.FromResult(FromData(data, status));
        }

        /// <summary>
        /// A failure keeps only the exception's message and type name in an anonymous object, so
        /// Data carries no stack trace, and Reason stays null.
        /// </summary>
        public static TaskResult FromException(Exception ex, DaemonTaskStatus status = DaemonTaskStatus.Failed) => new TaskResult(status, new { error = ex.Message, type = ex.GetType().Name}); 
    }
}
