/*
 * Drives a wizard-saved package from the desktop side through the daemon's service and back. Each
 * test points the shared settings file at the SVM host from HostServer and tests each distribution
 * connection. It then builds wizard data whose ConnectionIds are the connection ids that host
 * holds afterwards. SaveAndServe saves that data through SvmService, which leaves publish tasks on
 * the host, then starts the daemon's service and waits until every task has ended. The tests
 * finally check the WSUS server on localhost port 8530, the BigFix host and the status rows read
 * back from SVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Daemon;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The SPS wizard's package, end to end: the desktop program (sharing the daemon's settings
    /// file) registers a WSUS and a BigFix connection and saves the wizard's data to the SVM
    /// stand-in; the daemon's service takes the two publish tasks, publishes the package to both
    /// stand-ins and reports back, which the package status shows.
    /// </summary>
    [Collection("SettingsFile")]
    public class WizardPackagePublishTests
    {
        /// <summary>
        /// Progress reports are discarded; the distribution and grid calls only need an IProgress
        /// to write to.
        /// </summary>
        private sealed class Progress : IProgress<ProgressData> { public void Report(ProgressData value) { } }

        /// <summary>Saves the wizard's data to the SVM stand-in, then runs the daemon's service until its tasks end; the tasks as the stand-in keeps them.</summary>
        private static async Task<JArray> SaveAndServe<T>(StubHosts hosts, Welrotec.PatchPublisher.Core.Settings.IPatchPublisherSettings settings, SavePatchWizardRequestContext<T> wizard)
        {
            // Success is a nullable bool here, and Assert.True rejects null as well as false. A
            // missing Data therefore fails the test too, with the save error's message.
            var saved = await new Welrotec.PatchPublisher.API.Svm.SvmService().SavePatchWizardInfoToSvmAsync(settings, wizard, p => { });
            Assert.True(saved.Data?.Success, saved.Error?.Message);
            var service = new DaemonService();
            // OnStart and OnStop are non-public instance methods, so they are reached through
            // reflection; OnStart is given an empty array as its start arguments.
            typeof(DaemonService).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { new string[0] });
            JArray tasks;
            try
            {
                // Polls the host's task list every 200 ms for at most 90 seconds; a task counts as
                // ended once its status is success or failed. An empty list ends the wait at once.
                // After a timeout the last snapshot is returned as it stands, and the caller's
                // status assertions show which tasks never ended.
                var deadline = DateTime.UtcNow.AddSeconds(90);
                while ((tasks = (JArray)hosts.Svm.Snapshot("tasks")).Any(t => (string)t["status"] != "success" && (string)t["status"] != "failed") && DateTime.UtcNow < deadline)
                    Thread.Sleep(200);
            }
            finally
            {
                // Stopping sits in finally, so the service is stopped even when polling throws or
                // times out.
                typeof(DaemonService).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
            }
            return tasks;
        }

        [Fact]
        public async Task AWizardSavedPackageIsPublishedByTheServiceToWsusAndBigFix()
        {
            // Every host port except SVM's and BigFix's is set to -1; the VPM test below also sets
            // BigFix's, since it publishes to WSUS alone.
            using (var env = new DaemonEnvironment())
            using (var hosts = HostServer.Start(new HostOptions { AdminStudioPort = -1, WorkspaceOnePort = -1, TaniumPort = -1, ConfigMgrPort = -1, IntunePort = -1 }))
            {
                // The desktop program and the daemon read the same settings file, so svm_server is
                // written and saved before SettingsService reads the settings.
                env.Settings["svm_server"] = hosts.SvmUri.ToString();
                env.SaveSettings();
                var settings = await new SettingsService().GetSettingsAsync();
                // Added beside the WSUS connection already in the settings, so the package goes to
                // both systems.
                settings.DistributionSystems.Add(new BigFixDistributionSystem("BigFix 1", hosts.BigFixUri, "bfadmin", "BigFix!2024"));
                Assert.True(new SettingsService().SaveSettings(settings));
                foreach (var connection in settings.DistributionSystems)
                {
                    // Every connection must pass its test before the wizard data is saved; the
                    // assertion message carries the error when one does not.
                    var tested = await new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(connection, true), settings, Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress());
                    Assert.True(tested.Data, tested.Error?.Message);
                }
                // The connection ids are read only after the tests, so the wizard targets every
                // connection the host now holds.
                var ids = hosts.Svm.Snapshot("connections").Select(c => (int)c["id"]).ToList();

                // As SpsPackageContentBuilder fills it for product 1003 (an .exe installer) and two applicability paths.
                var wizard = new SpsPatchWizardPackageData
                {
                    PackageType = 1, Architecture = "0", Deploy = 2, PackageGuid = Guid.NewGuid(), ProductId = "1003", ProductName = "Northwind Browser 124.x",
                    Version = "124.0.2", PatchedVersion = "124.0.2", VendorName = "Northwind Traders", VersionRuleId = "2003", SpsParams = "--silent --system-level",
                    PackageName = "Northwind Browser 124.0.2", MinVersion = "120.0.0", SecureVersion = "124.0.2", ConnectionIds = ids,
                    XmlText = "<?xml version=\"1.0\" encoding=\"utf-8\"?><packageContent><productID>1003</productID><packageName>Northwind Browser 124.0.2</packageName><source>js</source>" +
                              $"<execute>WScript.Quit(0);</execute><packageFiles><packageFile>{hosts.SvmUri}files/sps/1003/NorthwindBrowserSetup_124.0.2.exe</packageFile></packageFiles>" +
                              "<minVersion>120.0.0</minVersion><secureVersion>124.0.2</secureVersion><applicabilityPaths><applicabilityPath>Northwind\\Browser\\nwbrowser.exe</applicabilityPath>" +
                              "<applicabilityPathOptions>38,42</applicabilityPathOptions><alwaysInstallable>false</alwaysInstallable></applicabilityPaths><rebootRequired>true</rebootRequired></packageContent>"
                };
                // One publish task is expected per connection, and every task must end as success.
                var tasks = await SaveAndServe(hosts, settings, new SavePatchWizardRequestContext<IPatchWizardData>(PublishType.Package, wizard));
                Assert.All(tasks, t => Assert.True((string)t["status"] == "success", t.ToString()));
                // WSUS must hold an update whose UpdateId is the wizard's PackageGuid, and BigFix
                // exactly one fixlet titled with the package name.
                Assert.Contains(AdminProxy.GetUpdateServer("localhost", false, 8530).GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == wizard.PackageGuid);
                Assert.Equal("Northwind Browser 124.0.2", (string)hosts.BigFix.Fixlets.Single()["title"]);
                var rows = (await new Welrotec.PatchPublisher.API.Svm.SvmService().GetPatchGridDataFromSvm<ProductPatchDeployment>(settings, new PatchDeploymentRequestContext(new ProductPatchDeployment()), new Progress())).Data.Data.Rows;
                // One status row per connection, and both must read Success.
                Assert.Equal(new[] { "Success", "Success" }, rows.Select(r => r.StatusText));
            }
        }

        /// <summary>
        /// The VPM wizard's package: its content XML names the package by the VPM download's bare file name (as
        /// VpmPackageContentBuilder writes it for VPM 3001, an MSI); the daemon's service downloads that file from
        /// the SVM server and publishes it to WSUS.
        /// </summary>
        [Fact]
        public async Task AVpmWizardPackageIsPublishedByTheServiceToWsus()
        {
            using (var env = new DaemonEnvironment())
            using (var hosts = HostServer.Start(new HostOptions { AdminStudioPort = -1, WorkspaceOnePort = -1, BigFixPort = -1, TaniumPort = -1, ConfigMgrPort = -1, IntunePort = -1 }))
            {
                env.Settings["svm_server"] = hosts.SvmUri.ToString();
                env.SaveSettings();
                var settings = await new SettingsService().GetSettingsAsync();
                // Single requires exactly one configured connection, the WSUS one from the
                // settings file.
                var tested = await new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(settings.DistributionSystems.Single(), true), settings, Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress());
                Assert.True(tested.Data, tested.Error?.Message);
                // The same guid goes into PackageGuid and the XML's GUID element, and is the
                // UpdateId looked for on WSUS afterwards.
                var guid = Guid.NewGuid();
                var wizard = new VpmPatchWizardData
                {
                    PackageType = 1, Architecture = "win64", Deploy = 1, PackageGuid = guid, ProductId = "1001", ProductName = "Contoso Reader", VpmId = "3001",
                    Version = "11.4.2.0", PatchedVersion = "11.4.2.0", SpecialVersion = "11.4.2.0", VendorName = "Contoso Ltd.", SpsParams = "/qn /norestart",
                    PackageName = "Contoso Reader 11.4.2.0", MinVersion = "11.0.0.0", SecureVersion = "11.4.2.0",
                    ConnectionIds = hosts.Svm.Snapshot("connections").Select(c => (int)c["id"]).ToList(),
                    XmlText = "<?xml version=\"1.0\" encoding=\"utf-8\"?><packageContent><packageType>1</packageType>" + $"<GUID>{guid}</GUID><productID>1001</productID>" +
                              "<productName>Contoso Reader</productName><vendor>Contoso Ltd.</vendor><updatePackageArchitecture>win64</updatePackageArchitecture><silentParams>/qn /norestart</silentParams>" +
                              "<packageFiles><packageFile>ContosoReader_11.4.2_x64.msi</packageFile></packageFiles><minVersion>11.0.0.0</minVersion><secureVersion>11.4.2.0</secureVersion>" +
                              "<applicabilityPaths><applicabilityPath>%PROGRAMFILES%\\Contoso\\Reader\\reader.exe</applicabilityPath></applicabilityPaths></packageContent>"
                };
                // With one connection, saving must yield exactly one task.
                var task = (await SaveAndServe(hosts, settings, new SavePatchWizardRequestContext<VpmPatchWizardData>(PublishType.Package, wizard))).Single();
                Assert.True((string)task["status"] == "success", task.ToString());
                Assert.Contains(AdminProxy.GetUpdateServer("localhost", false, 8530).GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == guid);
            }
        }
    }
}
