/*
 * Runs each daemon task type through DaemonWorkItem.ExecuteTasks against the WSUS server on
 * localhost port 8530. Each test checks the status, data and reason recorded under each task id,
 * and what the server holds afterwards. Run is the shared path: it puts a RecordingSvmApi in place
 * of ISvmApi for one service scope, executes the given tasks as one batch and returns the
 * recorder. PublishData builds a publish_package payload around a freshly written installer file.
 * Publish runs that payload as a precondition for the tests that query, approve or delete a
 * package.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Daemon;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Daemon.Tasks;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// Each task type the server can hand the daemon, run by DaemonWorkItem.ExecuteTasks against
    /// the WSUS stand-in; the results are what the daemon reports back.
    /// </summary>
    [Collection("SettingsFile")]
    public class DaemonTaskTests
    {
        /// <summary>
        /// Passes all tasks to one ExecuteTasks call in the order given and blocks on the returned
        /// task, so an exception thrown out of ExecuteTasks surfaces as an AggregateException from
        /// Wait.
        /// </summary>
        internal static RecordingSvmApi Run(DaemonEnvironment env, params JObject[] tasks)
        {
            // A new recorder per call means For sees only this batch's reports, never an earlier
            // Run's.
            var svm = new RecordingSvmApi();
            // Inside this scope, anything resolving ISvmApi gets the recorder; the scope is
            // disposed before the recorder is returned.
            using (var services = env.Services())
            using (var scoped = services.Override<ISvmApi>(svm))
            {
                DaemonWorkItem.ExecuteTasks(DaemonEnvironment.Tasks(tasks), scoped).Wait();
            }
            return svm;
        }

        /// <summary>
        /// Writes the installer under pkg/setup.exe and describes it the way a publish_package task
        /// carries it. The package id is part of the file's text, so each id gives different bytes
        /// and hashes. The url is the file's absolute file URI. The out parameter hands back the
        /// written path for tests that need it.
        /// </summary>
        internal static JObject PublishData(DaemonEnvironment env, Guid packageId, out string file)
        {
            file = env.WriteFile("pkg/setup.exe", "MZ stand-in installer " + packageId);
            var bytes = File.ReadAllBytes(file);
            // Hashes are written as lowercase hex with the separators removed, as the sha1 and md5
            // fields carry them: BitConverter gives "0A-FF", which becomes "0aff".
            string Hex(HashAlgorithm h) => BitConverter.ToString(h.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant();
            return new JObject
            {
                ["connection_name"] = DaemonEnvironment.WsusConnection,
                ["url"] = new Uri(file).AbsoluteUri,
                ["filename"] = "setup.exe",
                ["sha1"] = Hex(SHA1.Create()),
                ["md5"] = Hex(MD5.Create()),
                ["package_name"] = "Test App 1.0",
                ["package_description"] = "Test App 1.0 (Test Vendor)",
                ["package_arguments"] = "/S",
                ["package_id"] = packageId,
                ["product_name"] = "Test App",
                ["vendor_name"] = "Test Vendor",
                ["patched_version"] = "1.0.0.0",
                ["special_version"] = "1.0.0.0",
                ["minimum_version"] = "0.0.0.1",
                ["special_minimum_version"] = "0.0.0.1",
                ["package_paths"] = new JArray(new JObject { ["path_data"] = "Test Vendor\\Test App\\app.exe", ["csidls"] = new JArray(38, 42) }),
                ["criticality"] = 2,
                ["publish_type"] = 1,
                ["package_system"] = "both32and64",
                ["additional_packages"] = new JArray(),
                ["wizard_id"] = "1",
                ["primary_language"] = 1033
            };
        }

        [Fact]
        public void PublishPackageLandsInTheWsusStandIn()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = Guid.NewGuid();
                var svm = Run(env, DaemonEnvironment.Task("t1", "publish_package", PublishData(env, id, out _)));

                var update = svm.For("t1");
                // The failure message carries the recorded data and reason so a failed publish
                // shows why; Data may be null, hence the null-conditional.
                Assert.True(update.Status == DaemonTaskStatus.Complete, update.Data?.ToString() + " " + update.Reason);
                // The completed task echoes the package_id it was given back in its data.
                Assert.Equal(id.ToString(), (string)update.Data["package_id"]);
                var server = AdminProxy.GetUpdateServer("localhost", false, 8530);
                // The published update's UpdateId equals the package_id sent, which is how every
                // later test finds its package on the server.
                Assert.Contains(server.GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == id);
            }
        }

        [Fact]
        public void AlwaysInstallableCustomPackageWithoutAVersionIsPublished()
        {
            using (var env = new DaemonEnvironment())
            {
                var data = PublishData(env, Guid.NewGuid(), out _);
                // publish_type 4 with always_installable set still has to complete, even though
                // both version fields are removed from the payload.
                data["publish_type"] = 4;
                data["always_installable"] = true;
                data.Remove("patched_version");
                data.Remove("special_version");

                var update = Run(env, DaemonEnvironment.Task("custom", "publish_package", data)).For("custom");

                Assert.True(update.Status == DaemonTaskStatus.Complete, update.Reason);
            }
        }

        /// <summary>
        /// Each call opens a fresh AdminProxy connection to the same localhost server the daemon
        /// publishes to.
        /// </summary>
        private static IUpdateServer Wsus() => AdminProxy.GetUpdateServer("localhost", false, 8530);

        /// <summary>
        /// Publishes one package under a new id and fails the calling test right here if the
        /// publish task did not complete, so later assertions can take the package's presence for
        /// granted.
        /// </summary>
        private static Guid Publish(DaemonEnvironment env)
        {
            var id = Guid.NewGuid();
            var svm = Run(env, DaemonEnvironment.Task("publish", "publish_package", PublishData(env, id, out _)));
            Assert.Equal(DaemonTaskStatus.Complete, svm.For("publish").Status);
            return id;
        }

        [Fact]
        public void GetGroupsReportsTheServersGroupTree()
        {
            using (var env = new DaemonEnvironment())
            {
                var server = Wsus();
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                StandInServer.AddComputer("localhost", 8530, "pc1.example.test", "10.0.0.1", pilot);

                // An empty servers array still yields exactly one server entry, whose server_id
                // must match the ServerId in the server's configuration.
                var update = Run(env, DaemonEnvironment.Task("g", "get_groups", new JObject { ["servers"] = new JArray() })).For("g");

                Assert.Equal(DaemonTaskStatus.Complete, update.Status);
                var srv = update.Data["servers"].Single();
                Assert.Equal(server.GetConfiguration().ServerId.ToString(), (string)srv["server_id"]);
                var root = srv["groups"].Single();
                Assert.Equal("All Computers", (string)root["name"]);
                // Pilot holds the one computer added above, so its client_count is 1; Unassigned
                // Computers must also sit under All Computers.
                var child = root["children"].Single(c => (string)c["name"] == "Pilot");
                Assert.Equal(1, (int)child["client_count"]);
                Assert.Contains(root["children"], c => (string)c["name"] == "Unassigned Computers");
            }
        }

        [Fact]
        public void GetInfoPackageReportsNumbersPerGroupAndFailsForAnUnknownPackage()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = Publish(env);
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                StandInServer.AddComputer("localhost", 8530, "pc1.example.test", "10.0.0.1", pilot);

                // Both lookups run in one batch, and each gets its own recorded result; the
                // failing one does not keep the other from reporting.
                var svm = Run(env,
                    DaemonEnvironment.Task("i", "get_info_package", new JObject { ["package_id"] = id.ToString() }),
                    DaemonEnvironment.Task("missing", "get_info_package", new JObject { ["package_id"] = Guid.NewGuid().ToString() }));

                var info = svm.For("i");
                Assert.Equal(DaemonTaskStatus.Complete, info.Status);
                Assert.Equal(id.ToString(), (string)info.Data["package_id"]);
                var stats = info.Data["package_status"].Single(g => (string)g["group_name"] == "Pilot");
                Assert.Equal(pilot, (Guid)stats["group_id"]);
                // The package was only published, never approved, so Pilot reports it as not
                // approved.
                Assert.False((bool)stats["is_approved"]);

                var missing = svm.For("missing");
                Assert.Equal(DaemonTaskStatus.Failed, missing.Status);
                // A lookup of an unknown id fails, and its data names the exception type rather
                // than carrying a reason string.
                Assert.Equal("WsusObjectNotFoundException", (string)missing.Data["type"]);
            }
        }

        [Fact]
        public void GetInfoAllPackagesListsThePublishedPackages()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = Publish(env);

                var update = Run(env, DaemonEnvironment.Task("all", "get_info_all_packages", new JObject())).For("all");

                Assert.Equal(DaemonTaskStatus.Complete, update.Status);
                var package = update.Data["servers"].Single()["packages"].Single();
                Assert.Equal(id, (Guid)package["package_id"]);
                Assert.Equal("Test App 1.0", (string)package["title"]);
            }
        }

        [Fact]
        public void ApprovePackageApprovesForTheConnectionsTargetGroups()
        {
            using (var env = new DaemonEnvironment())
            {
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                // The target groups are set on the first distribution system in the settings file
                // and saved before the package is published and the approve task runs.
                env.Settings["distribution_systems"][0]["target_groups"] = new JArray(pilot.ToString());
                env.SaveSettings();
                var id = Publish(env);

                var update = Run(env, DaemonEnvironment.Task("a", "approve_package", new JObject
                {
                    ["connection_name"] = DaemonEnvironment.WsusConnection,
                    ["package_id"] = id
                })).For("a");

                Assert.Equal(DaemonTaskStatus.Complete, update.Status);
                // Success lists the names of the groups the package was approved for, here only
                // Pilot.
                Assert.Equal(new[] { "Pilot" }, update.Data["Success"].Select(t => (string)t));
                // Revision 0 of the published update must carry an Install approval for Pilot's
                // group id.
                var approved = Wsus().GetUpdate(new UpdateRevisionId(id, 0));
                Assert.Contains(approved.GetUpdateApprovals().Cast<IUpdateApproval>(),
                    a => a.ComputerTargetGroupId == pilot && a.Action == UpdateApprovalAction.Install);
            }
        }

        [Fact]
        public void DeletePackageRemovesItFromTheServer()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = Publish(env);

                // The second delete of the same id comes after the first in the same batch. It
                // must report that the package is not found, because the first delete has already
                // removed it.
                var svm = Run(env,
                    DaemonEnvironment.Task("d", "delete_package", new JObject { ["package_id"] = id }),
                    DaemonEnvironment.Task("again", "delete_package", new JObject { ["package_id"] = id }));

                Assert.Equal(DaemonTaskStatus.Complete, svm.For("d").Status);
                Assert.DoesNotContain(Wsus().GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == id);
                // The reason embeds the id as Guid.ToString formats it.
                Assert.Equal($"Package {id} not found", (string)svm.For("again").Data["reason"]);
            }
        }

        [Fact]
        public void AgentUpdatePublishesTheAgentAndApprovesItForTheTasksGroups()
        {
            using (var env = new DaemonEnvironment())
            {
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                var agent = env.WriteFile("agent/SvmScan.exe", "MZ stand-in agent");
                // The group's server_id is a random Guid matching no server, yet the approval must
                // land on Pilot, so the task goes by group_id.
                var update = Run(env, DaemonEnvironment.Task("agent", "agent_update", new JObject
                {
                    ["url"] = new Uri(agent).AbsoluteUri,
                    ["version"] = "7.6.0.15",
                    ["file_name"] = "SvmScan.exe",
                    ["groups"] = new JArray(new JObject { ["server_id"] = Guid.NewGuid().ToString(), ["group_id"] = pilot.ToString() })
                })).For("agent");

                Assert.True(update.Status == DaemonTaskStatus.Complete, update.Data?.ToString());
                // The agent's update is found by its title prefix; Single also asserts it was
                // published exactly once.
                var published = Wsus().GetUpdates().Cast<IUpdate>().Single(u => u.Title.StartsWith("Deployment package for Software Vulnerability Manager Scan Agent"));
                Assert.Contains(published.GetUpdateApprovals().Cast<IUpdateApproval>(),
                    a => a.ComputerTargetGroupId == pilot && a.Action == UpdateApprovalAction.Install);
            }
        }

        [Fact]
        public void SignPackageBuildsTheCabForTheExternalSigner()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = Guid.NewGuid();
                var data = PublishData(env, id, out var file);
                // The signing task reuses the publish payload's url and passes its sha1 as hash,
                // with file_name given separately.
                var update = Run(env, DaemonEnvironment.Task("sign", "sign_package", new JObject
                {
                    ["url"] = data["url"],
                    ["file_name"] = "setup.exe",
                    ["hash"] = data["sha1"],
                    ["package_id"] = id,
                    ["publish_type"] = 1
                })).For("sign");

                Assert.True(update.Status == DaemonTaskStatus.Complete, update.Data?.ToString());
                // intermediatePath names the cab built for signing; it must exist on disk once the
                // task completes.
                var cab = (string)update.Data["intermediatePath"];
                Assert.True(File.Exists(cab), cab);
                Assert.EndsWith(".cab", cab);
            }
        }

        [Fact]
        public void UpdateDaemonWithoutAnAddressSleepsAndWithABadHashFails()
        {
            using (var env = new DaemonEnvironment())
            {
                var installer = env.WriteFile("update/daemon.msi", "not really an msi");
                // The first task has no update_url and is answered with a sleep action. The second
                // points at a real file whose computed hash differs from the given '00', so it
                // fails.
                var svm = Run(env,
                    DaemonEnvironment.Task("sleep", "update_daemon", new JObject()),
                    DaemonEnvironment.Task("bad", "update_daemon", new JObject { ["update_url"] = new Uri(installer).AbsoluteUri, ["hash"] = "00" }));

                Assert.Equal(DaemonTaskStatus.Complete, svm.For("sleep").Status);
                Assert.Equal("sleep", (string)svm.For("sleep").Data["action"]);
                Assert.Equal(DaemonTaskStatus.Failed, svm.For("bad").Status);
                // The expected text is looked for in Reason, or in the data's text when no reason
                // was recorded.
                Assert.Contains("doesn't match expected hash '00'", svm.For("bad").Reason ?? (string)svm.For("bad").Data?.ToString());
            }
        }

        [Fact]
        public void UnknownAndGarbledTasksAreReportedFailed()
        {
            using (var env = new DaemonEnvironment())
            {
                // An unknown task type fails with the reason "unsupported". A null data object
                // leaves the second task without a data property, which fails with a JSON message
                // naming that property.
                var svm = Run(env,
                    DaemonEnvironment.Task("u", "reboot_the_world", new JObject()),
                    DaemonEnvironment.Task("g", "get_info_package", null));

                Assert.Equal(DaemonTaskStatus.Failed, svm.For("u").Status);
                Assert.Equal("unsupported", svm.For("u").Reason);
                Assert.Equal(DaemonTaskStatus.Failed, svm.For("g").Status);
                Assert.Equal("JSON missing property \"data\".", svm.For("g").Reason);
            }
        }
    }
}
