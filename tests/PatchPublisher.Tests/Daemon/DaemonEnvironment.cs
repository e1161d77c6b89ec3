/*
 * Sets up, and later tears down, what daemon code reads during a test. The constructor makes a
 * unique temp Root, points the WSUS_STUB_ROOT variable at Root/wsus, and writes a settings file
 * with one non-secure WSUS connection at localhost:8530 and an SVM server address. Tests change
 * Settings and then call SaveSettings to rewrite the file. Dispose restores the variable, closes
 * the file log listeners and deletes the settings file and Root. RecordingSvmApi replaces the SVM
 * client and keeps every status report and signed file in lists for assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Daemon;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Infra;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// What the daemon runs against in a test: its settings file (patchpublisher.json beside the
    /// test assembly), a WSUS stand-in data folder of its own and a temp folder for input files.
    /// </summary>
    internal sealed class DaemonEnvironment : IDisposable
    {
        /// <summary>
        /// Written into the settings as svm_token.
        /// </summary>
        public const string AccountToken = "5d41402abc4b2a76b9719d911017c592";
        public const string WsusConnection = "WSUS 1";
        public static readonly Uri WsusUri = new Uri("http://localhost:8530/");

        private readonly string previousStubRoot;

        public DaemonEnvironment(Uri svmServer = null, string machineGuid = null)
        {
            Root = Path.Combine(Path.GetTempPath(), "daemon-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // The earlier value is kept, even when unset, so that Dispose can put it back.
            previousStubRoot = Environment.GetEnvironmentVariable("WSUS_STUB_ROOT");
            Environment.SetEnvironmentVariable("WSUS_STUB_ROOT", Path.Combine(Root, "wsus"));
            // Callers pass their own guid when tasks must be addressed to this daemon.
            MachineGuid = machineGuid ?? Guid.NewGuid().ToString("D");
            Settings = new JObject
            {
                ["daemon_name"] = "test-daemon",
                ["machine_guid"] = MachineGuid,
                ["svm_server"] = (svmServer ?? new Uri("http://127.0.0.1:9/")).ToString(),
                ["svm_token"] = AccountToken,
                ["log_method"] = 0,
                ["svm_poll_period"] = "00:00:01",
                ["distribution_systems"] = new JArray
                {
                    new JObject
                    {
                        // Host and port below come from WsusUri, so the settings and direct
                        // AdminProxy calls reach the same server.
                        ["distribution_type"] = 1,
                        ["connection_name"] = WsusConnection,
                        ["plugin_id"] = "wsus",
                        ["server"] = WsusUri.Host,
                        ["port"] = WsusUri.Port,
                        ["use_secure_connection"] = false,
                        ["target_groups"] = new JArray()
                    }
                }
            };
            // Written now, so any daemon code built afterwards reads these settings.
            SaveSettings();
        }

        public string Root { get; }
        public string MachineGuid { get; }
        public JObject Settings { get; }

        /// <summary>
        /// Rewrites the whole file from Settings and must be called after every change to Settings.
        /// </summary>
        public void SaveSettings() => File.WriteAllText(AppLocator.SettingsLocation, Settings.ToString());

        /// <summary>The daemon's services with the WSUS stand-in of this environment.</summary>
        public DaemonServiceProvider Services()
        {
            // OverrideWsusUri points the provider at WsusUri.
            return new DaemonServiceProvider(CancellationToken.None) { OverrideWsusUri = WsusUri };
        }

        public string WriteFile(string name, string text)
        {
            var path = Path.Combine(Root, name);
            // Parent folders are made first, so names with subfolders work; the full path is
            // returned.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static TasksResponse Tasks(params JObject[] tasks)
            => new JObject { ["success"] = true, ["error"] = 0, ["tasks"] = new JArray(tasks) }.ToObject<TasksResponse>();

        /// <summary>A task as the server sends it; null data leaves the "data" property out.</summary>
        public static JObject Task(string id, string type, JObject data)
        {
            var task = new JObject { ["task_id"] = id, ["task_type"] = type };
            if (data != null) task["data"] = data;
            return task;
        }

        public void Dispose()
        {
            // Each provider's file listener stays live and gets every later event: two of them
            // writing the one log file from two threads collide (a sharing violation).
            var live = (List<ConfiguredEventListener>)typeof(ConfiguredEventListener)
                .GetField("Live", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (live)
                foreach (var listener in live.OfType<FileEventListener>().ToList())
                    listener.Dispose();
            Environment.SetEnvironmentVariable("WSUS_STUB_ROOT", previousStubRoot);
            // The settings file is deleted outright; if Root is still held open, it is left behind
            // and the IOException is ignored.
            File.Delete(AppLocator.SettingsLocation);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// An ISvmApi that keeps what the daemon reports, in place of the server.
    /// </summary>
    internal sealed class RecordingSvmApi : ISvmApi
    {
        /// <summary>
        /// One status report for a task, as the daemon sent it.
        /// </summary>
        public sealed class Update
        {
            public string TaskId;
            public DaemonTaskStatus Status;
            public JToken Data;
            public string Reason;
        }

        public List<Update> Updates { get; } = new List<Update>();
        public List<ISignedFile> Signed { get; } = new List<ISignedFile>();
        /// <summary>
        /// GetTasksAsync returns this same object on every call until a test replaces it.
        /// </summary>
        public TasksResponse Pending { get; set; } = new TasksResponse();

        /// <summary>
        /// Single fails when a task has no update or more than one.
        /// </summary>
        public Update For(string taskId) => Updates.Single(u => u.TaskId == taskId);

        public bool IsAuthenticated => true;
        /// <summary>
        /// Reports itself as authenticated and returns a null auth response; nothing goes over the
        /// network.
        /// </summary>
        public Task<AuthResponse> AuthenticateAsync() => System.Threading.Tasks.Task.FromResult<AuthResponse>(null);
        public Task<TasksResponse> GetTasksAsync() => System.Threading.Tasks.Task.FromResult(Pending);

        public Task UpdateTaskAsync(TaskResponse task, DaemonTaskStatus status, string reason = null)
            => UpdateTaskAsync<object>(task, status, null, DataCompression.None, reason);

        public Task UpdateTaskAsync<T>(TaskResponse task, DaemonTaskStatus status, T data, DataCompression compress = DataCompression.GZip, string reason = null)
        {
            // Kept as the JSON the server would get.
            var json = data == null ? null : JToken.Parse(JsonConvert.SerializeObject(data));
            // The compress argument is ignored, and updates are appended in the order the calls
            // arrive.
            Updates.Add(new Update { TaskId = task.TaskId, Status = status, Data = json, Reason = reason });
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public Task PackageSignedAsync(ISignedFile info)
        {
            Signed.Add(info);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public Task<Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false)
            => throw new NotSupportedException();
    }
}
