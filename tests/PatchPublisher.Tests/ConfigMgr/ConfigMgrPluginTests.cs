using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ConfigManagerPlugin.AdminService;
using ConfigManagerPlugin.Models;
using Newtonsoft.Json.Linq;
using PatchPublisher.Tests.Daemon;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.DistributionSystems.ConfgiMgr;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.ConfigMgr;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.ConfigMgr
{
    /// <summary>
    /// The ConfigMgr plug-in's jobs as the programs run them: 007 DistributionService, 014's action and
    /// PluginHost, the plug-in (found by MEF beside the tests) and the AdminService stand-in host; the
    /// lists through AdminServiceClient as the 006 SCCM views call it.
    /// </summary>
    public class ConfigMgrPluginTests : IDisposable
    {
        /// <summary>
        /// The tests treat this user and password as valid and expect "wrong" to be refused with
        /// Unauthorized, and with nothing created or saved.
        /// </summary>
        private const string User = "CONTOSO\\cmadmin", Password = "Adm1nService!";
        /// <summary>
        /// The distribution point picked in the deployment; the publish test expects the host's one
        /// distribution record to carry this exact string as NALPath.
        /// </summary>
        private const string Dp01 = "[\"Display=\\\\DP01.contoso.com\\\"]MSWNET:[\"SMS_SITE=PS1\"]\\\\DP01.contoso.com\\";
        /// <summary>
        /// The distribution point group picked in the deployment; it must come back as GroupID in
        /// the group content and as the only group matching the filter "Branch".
        /// </summary>
        private const string BranchGroup = "{9A8B7C6D-5E4F-4A3B-2C1D-0E9F8A7B6C5D}";
        /// <summary>
        /// Port 0 lets the host pick a free port and -1 leaves that host out, so only SVM and
        /// ConfigMgr run here.
        /// </summary>
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, WorkspaceOnePort = -1, BigFixPort = -1, TaniumPort = -1, ConfigMgrPort = 0 });
        /// <summary>
        /// A new guid per instance keeps the share and cache trees of separate tests apart; Dispose
        /// deletes the whole tree.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "configmgr-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled through the Progress passed to TestConnection; tests assert on its messages.
        /// </summary>
        private readonly List<string> progress = new List<string>();

        /// <summary>
        /// Stops the hosts, then removes the temporary folder with everything published into the
        /// share.
        /// </summary>
        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// Root handed to the connection as its content share; the publish test expects the copied
        /// package under Share/Welrotec-SVM.
        /// </summary>
        private string Share => Path.Combine(folder, "share");

        /// <summary>
        /// The default password gives a connection the host accepts; the deployment is attached
        /// only when a publish needs it.
        /// </summary>
        private ConfigManagerDistributionSystem Connection(string password = Password, DeploymentConfiguration deployment = null) =>
            new ConfigManagerDistributionSystem("ConfigMgr stand-in", hosts.ConfigMgrServer, "PS1", ServerPlatformAuthenticationType.Server,
                User, password, Share, 0, null, null, false) { DeploymentConfiguration = deployment };

        /// <summary>
        /// The SVM stand-in's seeded account token, so a tested connection can be saved there; an empty
        /// machine guid makes the settings draw a new one, which the save registers first.
        /// </summary>
        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        /// <summary>
        /// Settings point at the SVM host, so a successful test can save the connection there,
        /// which the first test checks.
        /// </summary>
        private Task<Response<bool>> TestConnection(string password) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(password), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        /// <summary>
        /// Each call builds a fresh request, meaning a new cache folder, a new package_id and a new
        /// package file.
        /// </summary>
        private Task<Response<IPluginResult>> Publish(string password = Password, string fileName = "FooReader_2.1_setup.exe", string productCode = null)
        {
            var (actionData, connection) = PublishRequest(password, fileName, productCode);
            return new DistributionService().PublishPackage(new DistributionSystemContext(connection), actionData,
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);
        }

        /// <summary>
        /// The connection and the action data are returned together so the daemon test can store
        /// the same connection in its settings.
        /// </summary>
        private (ConfigMgrActionData, ConfigManagerDistributionSystem) PublishRequest(string password, string fileName = "FooReader_2.1_setup.exe", string productCode = null)
        {
            // The content lands in the share under a folder named by this folder's guid.
            var cache = Path.Combine(folder, "cache", Guid.NewGuid().ToString());
            Directory.CreateDirectory(cache);
            Directory.CreateDirectory(Share);
            var package = Path.Combine(cache, fileName);
            // Nine bytes are enough: the tests only check that the file is copied under its own
            // name.
            File.WriteAllBytes(package, new byte[] { 0x4d, 0x5a, 0x90, 0, 3, 0, 0, 0, 4 });
            // product_code stays null except in the MSI test, which uses it for the uninstall
            // command.
            var task = new JObject
            {
                ["package_id"] = Guid.NewGuid().ToString(),
                ["package_name"] = "Foo Reader 2.1 (x64)",
                ["product_name"] = "Foo Reader",
                ["vendor_name"] = "Foo Corp",
                ["special_version"] = "2.1.0.5",
                ["filename"] = fileName,
                ["product_code"] = productCode,
                ["package_arguments"] = "/S",
                ["publish_type"] = 1,
                ["package_paths"] = new JArray(new JObject { ["csidls"] = new JArray(38), ["path_data"] = "\\Foo\\foo.exe" }),
            };
            // ManageDeployments makes the publish also distribute the content and deploy it; each
            // field here shows up again in the host's assignment, distribution or group content
            // records.
            var deployment = new DeploymentConfiguration
            {
                ManageDeployments = true,
                SelectedCollectionId = "PS100012",
                SelectedCollectionName = "Pilot Workstations",
                SelectedCollectionType = CollectionType.Device,
                Action = "Install",
                Purpose = "Required",
                SelectedDistributionPoints = { Dp01 },
                SelectedDistributionGroups = { BranchGroup },
            };
            return (new ConfigMgrActionData(new PackageFile(package), task.ToString(), Guid.NewGuid(), default, null), Connection(password, deployment));
        }

        [Fact]
        public async Task TestConnectionSignsInAndSavesTheConnection()
        {
            var result = await TestConnection(Password);

            // The error message, when present, becomes the failure text of the assertion.
            Assert.True(result.Data, result.Error?.Message);
            Assert.Contains("AdminService connection successful", progress);
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "ConfigMgr stand-in");
        }

        [Fact]
        public async Task TestConnectionWithAWrongPasswordIsRefused()
        {
            var result = await TestConnection("wrong");

            Assert.False(result.Data);
            Assert.Contains(progress, m => m.Contains("Status: Unauthorized"));
            // A refused test must not save the connection to SVM.
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "ConfigMgr stand-in");
        }

        [Fact]
        public async Task PublishCreatesTheApplicationDistributesItsContentAndDeploysIt()
        {
            var result = await Publish();

            Assert.True(result.IsSuccess, result.Error?.Message);
            var created = Assert.IsType<ConfigMgrResult>(result.Data);
            var app = Assert.Single(hosts.ConfigMgr.Applications);
            Assert.Equal(created.CI_ID, (int)app["CI_ID"]);
            Assert.Equal("Foo Reader 2.1 (x64)", (string)app["LocalizedDisplayName"]);
            // The model name is scope and logical name joined by '/'; the next assertion takes the
            // second part and finds it in the package XML.
            Assert.StartsWith("ScopeId_3F2B9C7E-5A41-4D8E-9B6A-1C0D2E4F6A8B/Application_", created.ModelName);
            // The package XML names the application by the same scope and logical name.
            Assert.Contains($"<Application AuthoringScopeId=\"ScopeId_3F2B9C7E-5A41-4D8E-9B6A-1C0D2E4F6A8B\" LogicalName=\"{created.ModelName.Split('/')[1]}\"", (string)app["SDMPackageXML"]);
            // The content went to <share>/Welrotec-SVM/<guid of the cache folder>/ and the package points there.
            var copied = Assert.Single(Directory.GetFiles(Path.Combine(Share, "Welrotec-SVM"), "*", SearchOption.AllDirectories));
            Assert.Equal("FooReader_2.1_setup.exe", Path.GetFileName(copied));
            var package = Assert.Single(hosts.ConfigMgr.ContentPackages);
            // The content package must point at the folder the file was copied to, not at the file
            // itself.
            Assert.Equal(Path.GetDirectoryName(copied), (string)package["SourcePath"]);
            // Assert.Single also proves that exactly one distribution and one group content record
            // were made.
            Assert.Equal(Dp01, (string)Assert.Single(hosts.ConfigMgr.Distributions)["NALPath"]);
            Assert.Equal(BranchGroup, (string)Assert.Single(hosts.ConfigMgr.GroupContent)["GroupID"]);
            var assignment = Assert.Single(hosts.ConfigMgr.Assignments);
            Assert.Equal("PS100012", (string)assignment["TargetCollectionID"]);
            Assert.Equal(new[] { created.CI_ID }, assignment["AssignedCIs"].Select(c => (int)c));
            Assert.Equal(0, (int)assignment["OfferTypeID"]);

            // Publishing the same package again replaces it: one application, one deployment.
            var again = await Publish();
            Assert.True(again.IsSuccess, again.Error?.Message);
            Assert.Equal(((ConfigMgrResult)again.Data).CI_ID, (int)Assert.Single(hosts.ConfigMgr.Applications)["CI_ID"]);
            Assert.Single(hosts.ConfigMgr.Assignments);
        }

        [Fact]
        public async Task AnMsiIsUninstalledByItsProductCodeInOnePairOfBraces()
        {
            // The product code already has its braces; the expected command has them once, not
            // doubled.
            var result = await Publish(fileName: "FooReader_2.1.msi", productCode: "{11111111-2222-3333-4444-555555555555}");

            Assert.True(result.IsSuccess, result.Error?.Message);
            var sdm = (string)Assert.Single(hosts.ConfigMgr.Applications)["SDMPackageXML"];
            Assert.Contains("msiexec /x {11111111-2222-3333-4444-555555555555} /q /norestart", sdm);
        }

        [Fact]
        public async Task PublishWithAWrongPasswordIsRefusedAndCreatesNothing()
        {
            var result = await Publish("wrong");

            Assert.False(result.IsSuccess);
            // Site lookup is the step that fails first with a bad password, so its message is the
            // error and no application exists.
            Assert.Equal("Failed to retrieve Site ID from AdminService", result.Error.Message);
            Assert.Empty(hosts.ConfigMgr.Applications);
        }

        [Fact]
        public async Task TheDaemonReportsAFailedPublishWithItsReason()
        {
            using (var env = new DaemonEnvironment())
            {
                var (actionData, connection) = PublishRequest("wrong");
                // The daemon finds the connection by name in the saved settings, so the settings
                // are saved before the services are built.
                env.Settings["distribution_systems"] = new JArray(JObject.FromObject(connection));
                env.SaveSettings();
                using (var services = env.Services())
                {
                    var result = await new ConfigMgrFrameworkInterface(services).PublishPackageAsync(actionData.File, actionData.Data, connection.ConnectionName);

                    Assert.Equal(DaemonTaskStatus.Failed, result.Status);
                    // The daemon's failure reason is the same message the service reports.
                    Assert.Equal("Failed to retrieve Site ID from AdminService", result.Reason);
                }
            }
        }

        [Fact]
        public async Task AdminServiceClientListsCollectionsDistributionPointsAndGroups()
        {
            using (var client = new AdminServiceClient(new AdminServiceAuthContext(hosts.ConfigMgrServer, User, Password, false)))
            {
                // Page 0 of size 2 returns two collections while TotalCount still counts all three
                // matching device collections.
                var devices = await client.GetCollectionsTypedAsync(CollectionType.Device, null, 0, 2);
                Assert.Equal(3, devices.TotalCount);
                Assert.Equal(new[] { "All Systems", "Pilot Workstations" }, devices.Collections.Select(c => c.Name));
                // The "fin" filter leaves exactly one user collection.
                var users = await client.GetCollectionsTypedAsync(CollectionType.User, "fin", 0, 10);
                Assert.Equal("PS100020", Assert.Single(users.Collections).CollectionID);

                var points = await client.GetDistributionPointsTypedAsync(null, 0, 10);
                Assert.Equal(new[] { "DP01.contoso.com", "DP02.contoso.com", "DP10.fabrikam.com" }, points.DistributionPoints.Select(p => p.DisplayName));
                Assert.Equal("FB1", Assert.Single((await client.GetDistributionPointsTypedAsync("fabrikam", 0, 10)).DistributionPoints).SiteCode);

                var groups = await client.GetDistributionPointGroupsTypedAsync(null, 0, 10);
                // Two groups in all; the "Branch" filter narrows them to BranchGroup.
                Assert.Equal(2, groups.TotalCount);
                Assert.Equal(BranchGroup, Assert.Single((await client.GetDistributionPointGroupsTypedAsync("Branch", 0, 10)).DistributionPointGroups).GroupID);
            }
        }
    }
}
