/*
 * Runs the Tanium plug-in's jobs through DistributionService against stub SVM and Tanium hosts,
 * then inspects what the hosts recorded. Each test gets a new class instance, so it also gets
 * fresh hosts and its own temp folder, and Dispose removes these afterwards. Connection builds the
 * connection data from the host URI and the seeded publisher token. Publish writes a random
 * package of a given size, sends it with task data, and returns the result together with the
 * file's SHA-256 so the upload can be checked. The tests cover connection testing, listing
 * computer groups, publishing, and chunked upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.Tanium
{
    /// <summary>
    /// The Tanium plug-in's jobs as the programs run them: 007 DistributionService, 014's action and
    /// PluginHost, the plug-in (found by MEF beside the tests) and the Tanium stand-in host.
    /// </summary>
    public class TaniumPluginTests : IDisposable
    {
        private const int MiB = 1024 * 1024;
        /// <summary>
        /// Only the SVM and Tanium hosts get port 0. All the others are given -1.
        /// </summary>
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, BigFixPort = -1, WorkspaceOnePort = -1, ConfigMgrPort = -1, TaniumPort = 0 });
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tanium-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> progress = new List<string>();

        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // The Tanium host keeps uploaded files in its own directory, which is not under
            // folder, so that directory is deleted separately.
            if (Directory.Exists(hosts.Tanium.FileDir)) Directory.Delete(hosts.Tanium.FileDir, true);
        }

        /// <summary>
        /// Reads the token of the seeded "svm-publisher" user from the stub's user list. First
        /// throws if that user is missing.
        /// </summary>
        private string Token => (string)hosts.Tanium.Users.First(u => (string)u["name"] == "svm-publisher")["token"];

        /// <summary>
        /// The group ids "2,3" and names "All Windows,Patch Pilot" are the targets that the publish
        /// test later expects on the deployment and in ComputerGroupsName.
        /// </summary>
        private BasicTaniumConnectionData Connection(string token = null) =>
            new BasicTaniumConnectionData("Tanium stand-in", hosts.TaniumUri, token ?? Token, "2,3", "All Windows,Patch Pilot");

        /// <summary>Signed in to the SVM stand-in with its seeded account token, so a tested connection can be saved there.</summary>
        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        private Task<Response<bool>> TestConnection(string token) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(token), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        /// <summary>Publishes a package of the given size with the task data the daemon sends.</summary>
        private async Task<(Response<IPluginResult> Result, string Sha256)> Publish(int size)
        {
            Directory.CreateDirectory(folder);
            var package = Path.Combine(folder, "FooReader_2.1.0.5_x64.exe");
            var bytes = new byte[size];
            // Seeding Random with the size makes the package bytes the same on every run for a
            // given size.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(package, bytes);
            var task = new SvmPackagePublishData
            {
                ConnectionName = "Tanium stand-in",
                PackageFilename = "FooReader_2.1.0.5_x64.exe",
                PackageName = "Foo Reader 2.1",
                PackageDescription = "Foo Reader 2.1.0.5 (Foo Corp)",
                PackageArguments = "/S",
                ProductName = "Foo Reader",
                VendorName = "Foo Corp",
                VendorPatchModuleId = "4711",
                Architecture = "only64",
                PatchedVersionString = "2.1.0.5",
                PatchedVersion = new Version(2, 1, 0, 5),
                PackageGuid = Guid.NewGuid(),
                SpsPackageType = SpsPackageType.Install,
            };
            // The task data goes to the action as JSON, serialized from the same
            // SvmPackagePublishData the daemon would send.
            var actionData = new TaniumActionData(new PackageFile(package), JsonConvert.SerializeObject(task), Guid.NewGuid(), default, null);
            var result = await new DistributionService().PublishPackage(new DistributionSystemContext(Connection()), actionData, Settings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger);
            using (var sha = SHA256.Create())
                return (result, BitConverter.ToString(sha.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant());
        }

        [Fact]
        public async Task TestConnectionMakesTheContentSetAndSavesTheConnection()
        {
            var result = await TestConnection(Token);

            // The failure message joins the error with every progress line, so a failing run shows
            // how far the connection test got.
            Assert.True(result.Data, result.Error?.Message + " | " + string.Join(" | ", progress));
            Assert.Contains("Content set creation successful.", progress);
            // A successful test is expected to create the content set on the Tanium host and to
            // save the connection on the SVM host.
            Assert.Contains(hosts.Tanium.ContentSets, c => (string)c["name"] == "Welrotec SVM");
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Tanium stand-in");
        }

        [Fact]
        public async Task TestConnectionWithABadTokenIsRefused()
        {
            // With a token the host does not accept, the test expects a false result and that
            // neither host gains the content set or the connection.
            var result = await TestConnection("token-00000000000000000000000000000000");

            Assert.False(result.Data);
            Assert.DoesNotContain(hosts.Tanium.ContentSets, c => (string)c["name"] == "Welrotec SVM");
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Tanium stand-in");
        }

        [Fact]
        public async Task ComputerGroupsAreTheOnesTheTokenMayTarget()
        {
            var result = await new DistributionService().GetAssignmentGroups(new DistributionSystemContext(Connection()), Settings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

            var groups = result.Data.Cast<TaniumComputerGroups>().ToList();
            // All four groups on the host are listed, not only the ids 2 and 3 named in the
            // connection.
            Assert.Equal(new[] { "All Computers", "All Windows", "Patch Pilot", "Servers" }, groups.Select(g => g.Name));
            Assert.Equal(new[] { 1, 2, 3, 4 }, groups.Select(g => g.Id));
        }

        [Fact]
        public async Task PublishUploadsTheFileAndMakesPackageAndDeployment()
        {
            // 200000 bytes is well below one 6 MiB chunk.
            var (result, sha256) = await Publish(200000);

            Assert.True(result.IsSuccess, result.Error?.Message);
            var published = Assert.IsType<TaniumResult>(result.Data);
            var contentSet = Assert.Single(hosts.Tanium.ContentSets, c => (string)c["name"] == "Welrotec SVM");
            var upload = Assert.Single(hosts.Tanium.TempFiles);
            Assert.Equal(sha256, (string)upload["sha256"]);
            var package = Assert.Single(hosts.Tanium.SoftwarePackages);
            // Only the prefix is checked, because the product name carries something after "Foo
            // Reader 2.1 ".
            Assert.StartsWith("Foo Reader 2.1 ", (string)package["productName"]);
            Assert.Equal("2.1.0.5", (string)package["productVersion"]);
            Assert.Equal((int)contentSet["id"], (int)package["contentSetId"]);
            // The package must point at the uploaded temp file by its id, which links the upload
            // step to the package step.
            Assert.Equal((string)upload["id"], (string)package["files"][0]["id"]);
            // The command line is the quoted package file name followed by PackageArguments, taken
            // from the first step of the last deploy operation.
            Assert.Equal("\"FooReader_2.1.0.5_x64.exe\" /S", (string)package["deployOperations"].Last["steps"][0]["commandLine"]);
            var deployment = Assert.Single(hosts.Tanium.Deployments);
            // The Id in the plug-in's result is the deployment's id, not the package's.
            Assert.Equal(published.Id, (int)deployment["id"]);
            Assert.Equal((int)package["id"], (int)deployment["softwarePackageId"]);
            Assert.Equal(new[] { 2, 3 }, deployment["target"]["computerGroupIds"].Select(i => (int)i));
            Assert.Equal(new[] { "All Windows", "Patch Pilot" }, published.ComputerGroupsName);
        }

        [Fact]
        public async Task PublishSendsTheFileInChunksOfSixMebibytes()
        {
            var (result, sha256) = await Publish(13 * MiB);

            Assert.True(result.IsSuccess, result.Error?.Message);
            var upload = Assert.Single(hosts.Tanium.TempFiles);
            // 13 MiB splits into two full 6 MiB chunks and a 1 MiB remainder. The hash of the
            // reassembled file must still match the original.
            Assert.Equal(new[] { 6 * MiB, 6 * MiB, 1 * MiB }, upload["chunks"].Select(c => (int)c));
            Assert.Equal(sha256, (string)upload["sha256"]);
        }
    }
}
