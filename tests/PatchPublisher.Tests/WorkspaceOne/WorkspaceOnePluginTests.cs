/*
 * Runs the Workspace ONE plug-in's jobs through DistributionService against stub SVM and Workspace
 * ONE hosts, whose accounts and groups are seeded. Connection signs in with a fixed tenant, user
 * and password and the organization group "Sales(571)". Publish writes a small package and sends
 * task data from WorkspaceOneConversionTests.TaskData with optional overrides. The tests check
 * connection testing, group listing, create-then-update publishing, a daemon run that publishes an
 * install and an uninstall, and approval to smart groups, which blocks a later publish of the same
 * version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.WorkspaceOne
{
    /// <summary>
    /// The Workspace ONE plug-in's jobs as the programs run them: 007 DistributionService, 014's
    /// action and PluginHost, the plug-in (found by MEF beside the tests) and the Workspace ONE
    /// stand-in host (accounts, organization and smart groups from stubs/Hosts/data/workspaceone).
    /// </summary>
    public class WorkspaceOnePluginTests : IDisposable
    {
        private const string Tenant = "t3nantC0de-1", User = "ws1admin", Password = "Ws1-Passw0rd";
        /// <summary>
        /// The id of the "Sales Laptops" smart group on the host. It is used both as an expected
        /// assignment group and as the target when approving.
        /// </summary>
        private const string SalesLaptops = "9b1e5a44-2f3d-4e0b-8c7a-5d6e7f809a22";
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, WorkspaceOnePort = 0 });
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ws1-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> progress = new List<string>();

        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// The "Sales(571)" organization group is where the number 571 in result.LocationGroupId
        /// comes from.
        /// </summary>
        private BasicWorkspaceOneConnectionData Connection(string password = Password) =>
            new BasicWorkspaceOneConnectionData("Workspace ONE stand-in", hosts.WorkspaceOneUri, Tenant, User, password, "Sales(571)", null, null, false);

        /// <summary>Signed in to the SVM stand-in (its first account), so a tested connection can be saved there.</summary>
        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        private DistributionSystemContext Context() => new DistributionSystemContext(Connection());

        private Task<Response<bool>> TestConnection(string password) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(password), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        private async Task<Response<IPluginResult>> Publish(object extra = null)
        {
            Directory.CreateDirectory(folder);
            var package = Path.Combine(folder, "FooReaderSetup.exe");
            File.WriteAllBytes(package, new byte[] { 0x4d, 0x5a, 0x90, 0, 3, 0, 0, 0, 4 });
            // The Uuid returned in Ws1Result is what ApprovePackage later takes, parsed as a Guid.
            var actionData = new Ws1ActionData(new PackageFile(package), WorkspaceOneConversionTests.TaskData(extra), Guid.NewGuid(), default, null);
            return await new DistributionService().PublishPackage(Context(), actionData, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);
        }

        [Fact]
        public async Task TestConnectionSucceedsAndSavesTheConnection()
        {
            var result = await TestConnection(Password);

            Assert.True(result.Data, result.Error?.Message);
            Assert.Contains("Connection to VMware Workspace ONE succeeded.", progress);
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Workspace ONE stand-in");
        }

        [Fact]
        public async Task TestConnectionWithAWrongPasswordIsRefused()
        {
            var result = await TestConnection("wrong");

            Assert.False(result.Data);
            Assert.Contains("User credentials are invalid", result.Error.Message);
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Workspace ONE stand-in");
        }

        [Fact]
        public async Task OrganizationGroupsAreListed()
        {
            var result = await new DistributionService().GetOrganizationGroups(Context(), Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

            // All organization groups are listed as id:name, not only the connection's 571.
            Assert.Equal(new[] { "570:Global", "571:Sales", "572:Engineering" }, result.Data.Cast<WorkspaceOneGroup>().Select(g => g.Id + ":" + g.Name));
        }

        [Fact]
        public async Task AssignmentGroupsAreTheSmartGroupsOfTheOrganizationGroupAndItsParents()
        {
            var result = await new DistributionService().GetAssignmentGroups(Context(), Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

            // Only the smart groups of Sales and its parents are returned. The final one is Sales
            // Laptops, whose id is checked next.
            Assert.Equal(new[] { "All Windows Desktops", "Sales Laptops" }, result.Data.Select(g => g.Name));
            Assert.Equal(SalesLaptops, ((WorkspaceOneGroup)result.Data.Last()).Id);
        }

        [Fact]
        public async Task PublishCreatesTheApplicationAndARepublishUpdatesIt()
        {
            var created = await Publish();

            Assert.True(created.IsSuccess, created.Error?.Message);
            var result = Assert.IsType<Ws1Result>(created.Data);
            var app = (JObject)Assert.Single(hosts.WorkspaceOne.Apps);
            Assert.Equal((string)app["Uuid"], result.Uuid);
            Assert.Equal("571", result.LocationGroupId);
            Assert.Equal("welrotec-svm-sps-foo reader-x64-1033", (string)app["BundleId"]);
            Assert.Equal("Not Assigned", (string)app["AssignmentStatus"]);
            // The blob stored for the app must hold exactly the bytes of the package written by
            // Publish.
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "FooReaderSetup.exe")), hosts.WorkspaceOne.Blob((string)app["BlobId"]));

            // Same version again with a vendor patch module id: the application is updated in place.
            var updated = await Publish(new { VendorPatchModuleId = "vpm-1", package_arguments = "/quiet" });

            Assert.True(updated.IsSuccess, updated.Error?.Message);
            Assert.Equal(result.Uuid, ((Ws1Result)updated.Data).Uuid);
            app = (JObject)Assert.Single(hosts.WorkspaceOne.Apps);
            // The updated record carries the new arguments, which proves the second publish
            // changed the stored app.
            Assert.Equal("\"FooReaderSetup.exe\" /quiet", (string)app["DeploymentOptions"]["HowToInstall"]["InstallCommand"]);

            // A longer version that begins with the same digits is a new application beside it.
            var newer = await Publish(new { VendorPatchModuleId = "vpm-1", patched_version = "2.1.0.50" });

            Assert.True(newer.IsSuccess, newer.Error?.Message);
            Assert.Equal(2, hosts.WorkspaceOne.Apps.Count());
        }

        [Fact]
        public void TheDaemonPublishesAnInstallAndThenItsUninstallAsTwoApplications()
        {
            using (var env = new PatchPublisher.Tests.Daemon.DaemonEnvironment())
            {
                env.Settings["distribution_systems"] = new JArray(JObject.FromObject(Connection()));
                env.SaveSettings();
                // As the SVM stand-in queues them: no upgrade code; the uninstall carries its script, not an installer.
                var install = PatchPublisher.Tests.Daemon.DaemonTaskTests.PublishData(env, Guid.NewGuid(), out _);
                install["connection_name"] = "Workspace ONE stand-in";
                install["special_handlers"] = new JArray();
                // The clone keeps the uninstall's edits away from the install task. It also gets
                // its own package_id, so the two are separate packages.
                var uninstall = (JObject)install.DeepClone();
                uninstall["package_id"] = Guid.NewGuid();
                uninstall["publish_type"] = 2;
                uninstall["sps_script"] = new JObject { ["type"] = "js", ["script"] = "WScript.Quit(0);" };

                var svm = PatchPublisher.Tests.Daemon.DaemonTaskTests.Run(env,
                    PatchPublisher.Tests.Daemon.DaemonEnvironment.Task("install", "publish_package", install),
                    PatchPublisher.Tests.Daemon.DaemonEnvironment.Task("uninstall", "publish_package", uninstall));

                // The failure message shows each task's reason and data when a task does not
                // complete.
                Assert.All(new[] { "install", "uninstall" }, t => Assert.True(svm.For(t).Status == Welrotec.PatchPublisher.Daemon.Serialization.DaemonTaskStatus.Complete, svm.For(t).Reason + " " + svm.For(t).Data));
                // The uninstall gets " (Uninstall)" in its name and "-uninstall" at the end of its
                // bundle id, which is why two apps exist instead of one replacing the other.
                Assert.Equal(new[] { "Test App:welrotec-svm-sps-test app-1033", "Test App (Uninstall):welrotec-svm-sps-test app-1033-uninstall" },
                    hosts.WorkspaceOne.Apps.Select(a => a["ApplicationName"] + ":" + a["BundleId"]));
            }
        }

        [Fact]
        public async Task ApproveAssignsThePublishedApplicationToSmartGroups()
        {
            var uuid = ((Ws1Result)(await Publish()).Data).Uuid;
            // GroupId is the smart group id. ApprovePackage takes the IntuneAssignmentsModel type
            // here too.
            var groups = new List<IntuneAssignmentsModel> { new IntuneAssignmentsModel { GroupId = SalesLaptops, GroupName = "Sales Laptops", GroupIncludeExclude = 1 } };

            var approved = await new DistributionService().ApprovePackage(Context(), Guid.Parse(uuid), groups, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.True(approved.IsSuccess, approved.Error?.Message);
            Assert.Equal(uuid, ((Ws1Result)approved.Data).Uuid);
            var app = Assert.Single(hosts.WorkspaceOne.Apps);
            Assert.Equal("Assigned", (string)app["AssignmentStatus"]);
            // The first assignment distributes to exactly the one approved smart group.
            Assert.Equal(new[] { SalesLaptops }, app["Assignments"][0]["distribution"]["smart_groups"].Select(g => (string)g));
            // An assigned, active application of the same version is not published over.
            var again = await Publish();
            // After approval, publishing the same version is refused, and the error message says
            // the application is already detected.
            Assert.False(again.IsSuccess);
            Assert.Contains("already detected", again.Error.Message);
        }

        [Fact]
        public async Task ApproveWithAnUnknownApplicationFails()
        {
            var groups = new List<IntuneAssignmentsModel> { new IntuneAssignmentsModel { GroupId = SalesLaptops, GroupName = "Sales Laptops", GroupIncludeExclude = 1 } };

            // A new Guid matches no published app, so approval is expected to fail with a "was not
            // found" error.
            var approved = await new DistributionService().ApprovePackage(Context(), Guid.NewGuid(), groups, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.False(approved.IsSuccess);
            Assert.Contains("was not found", approved.Error.Message);
        }
    }
}
