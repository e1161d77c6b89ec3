using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Daemon;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The service: started as the service host would start it, it polls the SVM stand-in, runs
    /// what that hands it and posts each result back; custom commands reach OnCustomCommand.
    /// </summary>
    [Collection("SettingsFile")]
    public class DaemonServiceTests
    {
        /// <summary>
        /// Reaches the non-public service methods by reflection, so an exception thrown inside them
        /// reaches the test wrapped in a TargetInvocationException. A misspelt method name makes
        /// GetMethod return null, which fails here with a NullReferenceException.
        /// </summary>
        private static void Call(DaemonService service, string method, params object[] args)
            => typeof(DaemonService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);

        /// <summary>
        /// Builds a task through DaemonEnvironment.Task, then marks it pending and sets its
        /// daemon_guid. The tests pass the same guid they give the environment as its machine guid.
        /// </summary>
        private static JObject Task(string daemonGuid, string id, string type, JObject data)
        {
            var task = DaemonEnvironment.Task(id, type, data);
            task["daemon_guid"] = daemonGuid;
            task["status"] = "pending";
            return task;
        }

        [Fact]
        public async System.Threading.Tasks.Task AnErrorStatusDecidesTheFailureWhateverItsBody()
        {
            // The service signs in again on the authentication failure and logs API failures while polling.
            foreach (var status in new[] { System.Net.HttpStatusCode.Unauthorized, System.Net.HttpStatusCode.Gone, System.Net.HttpStatusCode.InternalServerError })
                foreach (var html in new[] { true, false })
                {
                    // Six cases: each of the three statuses, once with an HTML body and once with
                    // an empty byte body.
                    var response = new System.Net.Http.HttpResponseMessage(status)
                    {
                        Content = html ? new System.Net.Http.StringContent("<html><body>Error</body></html>", System.Text.Encoding.UTF8, "text/html") : new System.Net.Http.ByteArrayContent(new byte[0])
                    };
                    var thrown = await Assert.ThrowsAnyAsync<Exception>(() => Welrotec.PatchPublisher.Daemon.HttpClientExtensions.ExtensionMethods.VerifyStatus(response, "tasks"));
                    // IsType requires the exact type, so only 401 may give
                    // SvmApiAuthenticationException; Gone and 500 must give SvmApiException
                    // itself, not a subclass.
                    Assert.IsType(status == System.Net.HttpStatusCode.Unauthorized ? typeof(Welrotec.PatchPublisher.Daemon.Model.SvmApiAuthenticationException) : typeof(Welrotec.PatchPublisher.Daemon.Model.SvmApiException), thrown);
                }
        }

        /// <summary>
        /// Counts tasks that finished either way, success or failed, so a failure still ends the
        /// wait and the caller's assertion reports it.
        /// </summary>
        private static JArray WaitForResults(StubHosts hosts, int count)
        {
            // After 60 seconds the current snapshot is returned anyway, and the assertions then
            // fail with its text.
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                var tasks = (JArray)hosts.Svm.Snapshot("tasks");
                if (tasks.Count(t => (string)t["status"] == "success" || (string)t["status"] == "failed") >= count || DateTime.UtcNow > deadline)
                    return tasks;
                Thread.Sleep(200);
            }
        }

        [Fact]
        public void ServicePollsTheServerRunsEachTaskAndPostsTheResults()
        {
            var guid = Guid.NewGuid().ToString("D");
            using (var env = new DaemonEnvironment(machineGuid: guid))
            {
                var packageId = Guid.NewGuid();
                // PublishData also yields the url and sha1 that the sign task below reuses, under
                // a fresh package id.
                var publish = DaemonTaskTests.PublishData(env, packageId, out var file);
                var save = Path.Combine(env.Root, "hosts");
                Directory.CreateDirectory(Path.Combine(save, "svm"));
                // The tasks file is written before the hosts start, with SaveDir pointing at this
                // folder.
                File.WriteAllText(Path.Combine(save, "svm", "tasks.json"), new JArray(
                    Task(guid, "groups", "get_groups", new JObject()),
                    Task(guid, "publish", "publish_package", publish),
                    Task(guid, "info", "get_info_package", new JObject { ["package_id"] = packageId.ToString() }),
                    Task(guid, "all", "get_info_all_packages", new JObject()),
                    Task(guid, "approve", "approve_package", new JObject { ["connection_name"] = DaemonEnvironment.WsusConnection, ["package_id"] = packageId }),
                    Task(guid, "sign", "sign_package", new JObject { ["url"] = publish["url"], ["file_name"] = "setup.exe", ["hash"] = publish["sha1"], ["package_id"] = Guid.NewGuid(), ["publish_type"] = 1 }),
                    Task(guid, "update", "update_daemon", new JObject()),
                    Task(guid, "delete", "delete_package", new JObject { ["package_id"] = packageId })).ToString());

                using (var hosts = HostServer.Start(new HostOptions { SaveDir = save, AdminStudioPort = -1, BigFixPort = -1, WorkspaceOnePort = -1, TaniumPort = -1, ConfigMgrPort = -1 }))
                {
                    env.Settings["svm_server"] = hosts.SvmUri.ToString();
                    env.SaveSettings();

                    var service = new DaemonService();
                    Call(service, "OnStart", new object[] { new string[0] });
                    try
                    {
                        // Eight is the number of tasks seeded above, so this waits for every one
                        // to finish.
                        var tasks = WaitForResults(hosts, 8);
                        foreach (var id in new[] { "groups", "publish", "info", "all", "approve", "sign", "update", "delete" })
                            Assert.True((string)tasks.Single(t => (string)t["task_id"] == id)["status"] == "success", tasks.ToString());
                        var published = tasks.Single(t => (string)t["task_id"] == "publish")["result"];
                        Assert.Equal(packageId.ToString(), (string)published["package_id"]);
                        Assert.Equal("All Computers", (string)tasks.Single(t => (string)t["task_id"] == "groups")["result"]["servers"][0]["groups"][0]["name"]);
                        // The service must also have registered itself under the machine guid as a
                        // service daemon.
                        Assert.Contains(hosts.Svm.Snapshot("daemons"), d => (string)d["guid"] == guid && (bool?)d["is_service"] == true);

                        // Custom commands 128-133 (EnableLogging ... FlushTasks).
                        foreach (DaemonService.CustomCommand command in Enum.GetValues(typeof(DaemonService.CustomCommand)))
                            Call(service, "OnCustomCommand", (int)command);
                    }
                    finally
                    {
                        Call(service, "OnStop");
                    }
                }
            }
        }

        [Fact]
        public void FlushTasksReportsEveryWaitingTaskFailed()
        {
            var guid = Guid.NewGuid().ToString("D");
            using (var env = new DaemonEnvironment(machineGuid: guid))
            {
                var save = Path.Combine(env.Root, "hosts");
                Directory.CreateDirectory(Path.Combine(save, "svm"));
                File.WriteAllText(Path.Combine(save, "svm", "tasks.json"), new JArray(Task(guid, "waiting", "get_groups", new JObject())).ToString());
                using (var hosts = HostServer.Start(new HostOptions { SaveDir = save, AdminStudioPort = -1, BigFixPort = -1, WorkspaceOnePort = -1, TaniumPort = -1, ConfigMgrPort = -1 }))
                {
                    env.Settings["svm_server"] = hosts.SvmUri.ToString();
                    // Polled just now with an hour's period: only the flush fetches the task.
                    env.Settings["svm_poll_period"] = "01:00:00";
                    env.Settings["svm_last_polled"] = DateTimeOffset.UtcNow.ToString("o");
                    env.SaveSettings();

                    var service = new DaemonService();
                    Call(service, "OnStart", new object[] { new string[0] });
                    try
                    {
                        // The snapshot is read straight after this call with no wait, so this
                        // relies on the flush having fetched and failed the task before
                        // OnCustomCommand returns.
                        Call(service, "OnCustomCommand", (int)DaemonService.CustomCommand.FlushTasks);
                        // Single also proves that the flush added no task and that the seeded one
                        // is still the only one.
                        var task = ((JArray)hosts.Svm.Snapshot("tasks")).Single();
                        Assert.Equal("failed", (string)task["status"]);
                        Assert.Equal("flushing tasks", (string)task["reason"]);
                    }
                    finally
                    {
                        Call(service, "OnStop");
                    }
                }
            }
        }
    }
}
