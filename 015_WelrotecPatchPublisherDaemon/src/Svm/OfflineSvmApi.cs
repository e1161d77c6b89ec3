/*
 * Reads daemon tasks from a local JSON file and answers every other server call without any
 * network access. GetTasksAsync deserializes the whole file on each call. The two UpdateTaskAsync
 * overloads only write a trace line. IsAuthenticated always reports true, so callers never need
 * AuthenticateAsync, which throws OfflineException like the signing and connection calls. Each
 * async method yields first, so callers always get back an incomplete task.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.Daemon.Svm
{
    class OfflineSvmApi : ISvmApi
    {
        /// <summary>
        /// Path of the tasks JSON file; null unless a path is given to the constructor.
        /// </summary>
        private readonly string TasksJsonFile;

        public OfflineSvmApi(string tasksJsonFile = null)
        {
            TasksJsonFile = tasksJsonFile;
        }

        public async Task<TasksResponse> GetTasksAsync()
        {
            await Task.Yield();

            // Without a file there is no task source, so fetching fails with
            // InvalidOperationException instead of returning an empty list.
            if (TasksJsonFile == null)
            {
                throw new InvalidOperationException();
            }

            // The file is read as UTF-8 and parsed in full on every call, so edits to it show up
            // on the next poll.
            var result = JsonConvert.DeserializeObject<TasksResponse>(File.ReadAllText(TasksJsonFile, Encoding.UTF8));

            DaemonLogger.Log.TaskFetched(result.Tasks.Count);

            return result;
        }

        public bool IsAuthenticated => true;

        public async Task UpdateTaskAsync(TaskResponse task, DaemonTaskStatus status, string reason = null)
        {
            await Task.Yield();

            DaemonLogger.Log.Trace($"OFFLINE Update {task.TaskId} to {status} [Reason: {reason}]");
        }

        public async Task UpdateTaskAsync<T>(TaskResponse task, DaemonTaskStatus status, T data, DataCompression compress = DataCompression.GZip, string reason = null)
        {
            await Task.Yield();

            // The payload is serialized to JSON only for the log line. The compression setting is
            // recorded but never applied.
            DaemonLogger.Log.Trace($"OFFLINE Update {task.TaskId} to {status} [Reason: {reason}, Data: {JsonConvert.SerializeObject(data)}, Compression: {compress}]");
        }

        public Task<AuthResponse> AuthenticateAsync()
        {
            throw new OfflineException();
        }

        public Task PackageSignedAsync(ISignedFile info)
        {
            throw new OfflineException();
        }

        /// <summary>
        /// SaveIntuneConnectionDetailsToSvm catches this exception and logs it, so offline
        /// connection saves end in a default response instead of a crash.
        /// </summary>
        public Task<Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false)
        {
            throw new OfflineException();
        }
    }
}
