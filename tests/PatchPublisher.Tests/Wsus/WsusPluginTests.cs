/*
 * Runs the WSUS plug-in's jobs through DistributionService against a WSUS stub server kept in
 * files under a per-process temp root, plus a stub SVM host. The constructor sets the stub root
 * environment variable and the static file cache root before any test runs. Each test names its
 * own server with a random suffix, creates it with StandInServer where needed, and inspects it
 * afterwards through AdminProxy. Publish first builds the SDP with CreateSdpPackage and then
 * publishes the package together with that SDP. The tests cover connection testing, the
 * target-group tree, publishing, and approval.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Wsus;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.Wsus
{
    /// <summary>
    /// The WSUS plug-in's jobs as the programs run them: 007 DistributionService, 014's action and
    /// PluginHost, the plug-in (found by MEF beside the tests) and the WSUS stand-in
    /// (stubs/UpdateServices), a server per test under a temp folder.
    /// </summary>
    public class WsusPluginTests : IDisposable
    {
        private const int Port = 8530;
        /// <summary>
        /// The root depends only on the process id, so all tests in the process share it, while the
        /// random server name in server keeps each test's files apart.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "wsus-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        private readonly string server = "wsus-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "wsus-tests-" + Guid.NewGuid().ToString("N"));
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1 });
        private readonly List<string> progress = new List<string>();

        public WsusPluginTests()
        {
            // The stub finds its data folder through this variable, and the file cache root is
            // static, so both are set before any server or cache is touched.
            Environment.SetEnvironmentVariable("WSUS_STUB_ROOT", Root);
            FileCacheEntry.CacheRoot = Path.Combine(Root, "cache");
        }

        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // Deleting the whole root also removes the cache set in the constructor.
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        /// <summary>
        /// The connection is built for the given name, or for this test's own server when no name
        /// is given.
        /// </summary>
        private WsusDistributionSystem Connection(string name = null) => new WsusDistributionSystem("WSUS stand-in", name ?? server, false, Port);

        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        private Task<Response<bool>> TestConnection(string name) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(name), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        /// <summary>Makes the SDP for a package (CreateSdpPackage) and publishes both, as the desktop program does.</summary>
        private async Task<(Guid Id, Response<IPluginResult> Result)> Publish()
        {
            Directory.CreateDirectory(folder);
            var package = Path.Combine(folder, "SPS_Foo_Reader_2.1.exe");
            // A fixed nine-byte array is written as the package file.
            File.WriteAllBytes(package, new byte[] { 0x4d, 0x5a, 0x90, 0, 3, 0, 0, 0, 4 });
            var data = new SvmPackagePublishData
            {
                PackageGuid = Guid.NewGuid(),
                PackageName = "Foo Reader 2.1",
                ProductName = "Foo Reader",
                VendorName = "Foo Corp",
                PackageFilename = "SPS_Foo_Reader_2.1.exe",
                PatchedVersionString = "2.1.0.5",
                MinInstalledVersionString = "1.0.0.0",
                PackageSystem = SpsPackageArchitecture.only64,
                PackagePaths = new List<SpsPackagePath> { new SpsPackagePath("\\Foo\\foo.exe", new[] { 38 }) },
            };
            var service = new DistributionService();
            var sdp = await service.CreateSdpPackage(new SdpFileRequestContext(new PackageFile(package), data) { TaskId = "wsus-test" },
                Welrotec.PatchPublisher.Logging.Logging.Logger, null);
            // Publishing needs the SDP, so the test stops here if it could not be built.
            Assert.NotNull(sdp.Data);
            var actionData = new WsusActionData(new PackageFile(package), sdp.Data, JsonConvert.SerializeObject(data), null, Guid.NewGuid(),
                CancellationToken.None, m => { lock (progress) progress.Add(m); });
            var result = await service.PublishPackage(new DistributionSystemContext(Connection()), actionData, Settings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger);
            // The package guid is returned because the update is later looked up by it, as
            // revision 0.
            return (data.PackageGuid, result);
        }

        [Fact]
        public async Task TestConnectionReachesTheServerAndSavesTheConnection()
        {
            // The server must be created first. Without its data folder it does not answer, which
            // is what the next test relies on.
            StandInServer.Create(server, Port);

            var result = await TestConnection(server);

            Assert.True(result.Data, result.Error?.Message);
            Assert.Contains("Successfully connected.", progress);
            // The progress text joins the server name and port as name:port.
            Assert.Contains($"ServerString: {server}:{Port}", progress);
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "WSUS stand-in");
        }

        [Fact]
        public async Task TestConnectionToAServerThatDoesNotAnswerFails()
        {
            var result = await TestConnection(server);   // no data folder: the server does not answer

            Assert.False(result.Data);
            Assert.Contains("Unable to connect to the remote server", result.Error.Message);
            // The underlying WebException is kept in the error's Data under "Data".
            Assert.IsType<System.Net.WebException>(result.Error.Data["Data"]);
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "WSUS stand-in");
        }

        [Fact]
        public async Task GetWsusTargetGroupsGivesAllComputersWithItsChildren()
        {
            var servers = StandInServer.AddGroup(server, Port, "Servers");
            // Web is added under Servers, which gives a three-level tree: All Computers, then
            // Servers, then Web.
            StandInServer.AddGroup(server, Port, "Web", servers);

            var result = await new DistributionService().GetWsusTargetGroups(new DistributionSystemContext(Connection()),
                Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

            Assert.Equal(ComputerTargetGroupId.AllComputers, result.Data.Id);
            var children = result.Data.GetChildTargetGroups().Cast<IComputerTargetGroup>().ToList();
            // Names are sorted before comparing, so the order in which child groups come back does
            // not matter. Unassigned Computers is present without being added.
            Assert.Equal(new[] { "Servers", "Unassigned Computers" }, children.Select(g => g.Name).OrderBy(n => n));
            Assert.Equal("Web", children.Single(g => g.Id == servers).GetChildTargetGroups().Cast<IComputerTargetGroup>().Single().Name);
        }

        [Fact]
        public async Task PublishPutsThePackageOnTheServer()
        {
            StandInServer.Create(server, Port);

            var (id, result) = await Publish();

            Assert.True(result.IsSuccess, result.Error?.Message);
            var published = Assert.IsType<WsusResult>(result.Data);
            Assert.Equal(id.ToString(), published.PackageId);
            Assert.Equal(server, published.WsusServer);
            var update = AdminProxy.GetUpdateServer(server, false, Port).GetUpdate(new UpdateRevisionId(id, 0));
            Assert.Equal("Foo Reader 2.1", update.Title);
            Assert.Equal(UpdateState.Ready, update.State);
            // The package file is stored under root/server_port/UpdateServicesPackages/<package
            // guid>/ with its original name.
            Assert.True(File.Exists(Path.Combine(Root, server + "_" + Port, "UpdateServicesPackages", id.ToString(), "SPS_Foo_Reader_2.1.exe")));
        }

        [Fact]
        public async Task ApproveInstallsThePublishedPackageForTheGroup()
        {
            // AddGroup is the only server setup in this test, and the later Publish succeeds after
            // it.
            var servers = StandInServer.AddGroup(server, Port, "Servers");
            var (id, published) = await Publish();
            Assert.True(published.IsSuccess, published.Error?.Message);

            var result = await new DistributionService().ApprovePackage(new DistributionSystemContext(Connection()), id,
                new List<IntuneAssignmentsModel> { new IntuneAssignmentsModel { GroupId = servers.ToString(), GroupName = "Servers" } },
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.True(result.IsSuccess, result.Error?.Message);
            Assert.Null(Assert.IsType<WsusResult>(result.Data).Error);
            var approval = AdminProxy.GetUpdateServer(server, false, Port).GetUpdate(new UpdateRevisionId(id, 0))
                .GetUpdateApprovals().Cast<IUpdateApproval>().Single();
            Assert.Equal(servers, approval.ComputerTargetGroupId);
            // The approval is an Install for exactly the approved group.
            Assert.Equal(UpdateApprovalAction.Install, approval.Action);
        }
    }
}
