/*
 * Exercises the tool's link to the packaging service on port 8086 and its REST client, package
 * requests and their status, saving settings, upgrading from the old tool's registry values, and
 * jobs that need Windows services. Each test runs against the hosts built by SvmTestBase, with the
 * packaging port set. The class shares the settings file with the other classes of the
 * "SettingsFile" collection, so xUnit never runs them in parallel. The constructor and Dispose
 * both delete that file, and Dispose also removes the old registry key and the recorded tool
 * Version, so no test sees state left by another.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using Welrotec.PatchPublisher.API.Patch;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Infra;
using Xunit;

namespace PatchPublisher.Tests.Svm
{
    /// <summary>AdminStudio (port 8086, and its REST calls on the SVM address), the tool's settings, upgrade, signing and service jobs.</summary>
    [Collection("SettingsFile")]
    public class AdminStudioAndToolTests : SvmTestBase
    {
        /// <summary>
        /// Registry paths under HKLM. OldKey holds the previous tool's values, which the upgrade
        /// reads and then removes. ToolKey holds the Version value that the upgrade test writes.
        /// </summary>
        private const string OldKey = @"Software\Welrotec\SVMPatch", ToolKey = @"Software\Welrotec\PatchPublisher";

        /// <summary>
        /// Deleting the file first makes every test start from default settings. File.Delete does
        /// nothing when the file is already absent, so this never fails on a clean machine.
        /// </summary>
        public AdminStudioAndToolTests() : base(adminStudioPort: 8086) => File.Delete(AppLocator.SettingsLocation);

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(AppLocator.SettingsLocation);
            // The false argument makes the delete a no-op when the key was never created, which is
            // the case in every test except the upgrade one.
            Registry.LocalMachine.DeleteSubKeyTree(OldKey, false);
            // OpenSubKey returns null when ToolKey is missing, hence the null-conditional. Only
            // the Version value is removed, so the rest of the key stays.
            Registry.LocalMachine.OpenSubKey(ToolKey, true)?.DeleteValue("Version", false);
        }

        [Fact]
        public async Task AdminStudioConnectionIsTestedAndMonitoredDirectoriesCreatedAndUpdated()
        {
            var up = await Svm.TestServiceConnection(Settings, new ServiceConnectionTestConnectionContext(new ServiceConnectionData("AdminStudio", "127.0.0.1")), Progress);
            var down = await Svm.TestServiceConnection(Settings, new ServiceConnectionTestConnectionContext(new ServiceConnectionData("AdminStudio", "127.0.0.2")), Progress);
            var created = await Svm.CreateMonitoredDirectoryAsync(new MonitoredDirectoryContext { MonitoredDirectoryName = "Drop", MonitoredDirectoryPath = @"\\srv\drop", WorkflowId = "1" }, Settings, Progress);
            // The update carries only the id returned by the create and a new name. The assertions
            // below check that the server answers with that same id rather than making a new
            // directory.
            var updated = await Svm.UpdateMonitoredDirectoryAsync(new MonitoredDirectoryContext { MonitoredDirectoryId = created.MonitoredDirectoryId, MonitoredDirectoryName = "Drop 2" }, Settings, Progress);

            Assert.True(up.Data);
            Assert.False(down.Data);
            Assert.True(created.Success && updated.Success);
            Assert.Equal(created.MonitoredDirectoryId, updated.MonitoredDirectoryId);

            // The REST client is disposable and talks to the service directly. The read-back
            // checks that the rename reached the server's stored record, not just that the update
            // reported success.
            using (var rest = new AdminStudioClient(Settings))
            {
                Assert.True(await rest.TestConnectionAsync());
                var made = await rest.CreateMonitoredDirectoryAsync(new MonitoredDirectoryContext { MonitoredDirectoryName = "Rest", MonitoredDirectoryPath = @"\\srv\rest" });
                var changed = await rest.UpdateMonitoredDirectoryAsync(new MonitoredDirectoryContext { MonitoredDirectoryId = made.MonitoredDirectoryId, MonitoredDirectoryName = "Rest 2" });
                Assert.Equal("Rest 2", (await rest.GetMonitoredDirectoryAsync(made.MonitoredDirectoryId)).Data.MonitoredDirectoryName);
                Assert.True(changed.Success);
            }
        }

        [Fact]
        public async Task PackageRequestsAreSentOnceAndTheirStatusRead()
        {
            var request = new ByopPackageRequestContext { product = "Foo Viewer", vendor = "Foo", version = "2.0", priority = "1", source = "SVM" };

            var first = await Svm.SendPackageRequestData<SvmResult>(Settings, request, Progress);
            var again = await Svm.SendPackageRequestData<SvmResult>(Settings, request, Progress);
            var status = await Svm.GetPackageStatusData<SvmResult>(Settings, first.Data, Progress);

            Assert.Equal("1", first.Data);
            Assert.Equal("-1", again.Data);
            Assert.Equal("Requested", status.Data);
        }

        [Fact]
        public async Task SettingsAreSavedAndOldToolRegistryValuesUpgradedToTheSettingsFile()
        {
            var settings = await new SettingsService().GetSettingsAsync();
            settings.DaemonName = "daemon-1";
            Assert.True((await new PatchPublisherToolService().SaveAsync(settings, Progress)).Data);
            Assert.Equal("daemon-1", (await new SettingsService().GetSettingsAsync()).DaemonName);

            using (var old = Registry.LocalMachine.CreateSubKey(OldKey))
            {
                old.SetValue("SvmServer", Hosts.SvmUri.ToString());
                old.SetValue("SvmUserName", "admin@example.test");
                old.SetValue("DaemonName", "old-daemon");
            }
            // The tool's own version recorded: the upgrade then runs the old tool's uninstaller
            // (msiexec, not on this system: logged) and clears the old values.
            using (var tool = Registry.LocalMachine.CreateSubKey(ToolKey))
                tool.SetValue("Version", typeof(Welrotec.PatchPublisher.Controller.PatchPublisherAction).Assembly.GetName().Version.ToString());
            // The installed layout has a support folder beside the program folder.
            Directory.CreateDirectory(Path.Combine(AppLocator.RootDirectory, "support"));
            // Removing any earlier upgrade file makes the File.Exists check below prove that
            // UpgradeTool wrote it during this run.
            File.Delete(AppLocator.UpgradeLocation);

            var upgraded = await new PatchPublisherToolService().UpgradeTool(Progress);

            var loaded = await new SettingsService().GetSettingsAsync();
            Assert.True(upgraded.Data, upgraded.Error?.Message);
            // All three values come from OldKey. The old daemon name replaces the "daemon-1" saved
            // earlier in this same test, which shows that the upgrade overwrites current settings.
            Assert.Equal(("old-daemon", "admin@example.test", Hosts.SvmUri), (loaded.DaemonName, loaded.SvmUser, loaded.SvmServer));
            Assert.True(File.Exists(AppLocator.UpgradeLocation));
            // OpenSubKey returns null once the upgrade has deleted the whole old key.
            Assert.Null(Registry.LocalMachine.OpenSubKey(OldKey));
        }

        [Fact]
        public async Task WindowsOnlyJobsAnswerWithoutAResult()
        {
            // No signed copy of an unknown package; a pending one would stop at wintrust.dll.
            Assert.Null((await new FileSigningService().SignFile(Guid.NewGuid(), Progress)).Data);
            // The service control manager is not on Mono.
            Assert.False((await Svm.SvmCheckIn(Progress)).Data);
            // Both service calls depend on the service control manager, so each must answer false
            // instead of throwing; the await would surface any exception and fail the test.
            Assert.False((await Svm.RestartDaemonService(Progress)).Data);
        }
    }
}
