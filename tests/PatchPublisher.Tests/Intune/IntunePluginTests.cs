/*
 * Runs the Windows Intune publishing path end to end through DistributionService, against hosts
 * that HostServer starts in-process. The constructor points the Graph and login URI settings at
 * the Intune host before any call is made. Settings() signs in to the SVM host as its first
 * recorded user. Publish writes the setup file and serialises the task JSON that the plug-in
 * reads. Each test then checks the results and progress messages, along with the apps, content
 * versions, blobs, assignments and connections that the hosts recorded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.Intune
{
    /// <summary>
    /// The Intune (Windows) plug-in's jobs as the programs run them: 007 DistributionService, 014's
    /// action and PluginHost (by IntuneDistributionSystem's plug-in id), the plug-in, 008's
    /// converter with the IntuneWinAppUtil stand-in beside it, and the Intune stand-in host (login,
    /// Graph, blob) that the IntuneGraphUri / IntuneLoginUri settings point at. 008 looks at its
    /// tool every 20 seconds, so each conversion takes that long.
    /// </summary>
    public class IntunePluginTests : IDisposable
    {
        private const string Tenant = "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70";
        private const string ClientId = "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b";
        private const string Secret = "Intune~Publ1sher.Secret";
        private const string FinanceLaptops = "0b6f1c5e-2d4a-4f3b-8e9c-1a2b3c4d5e03";
        private const string WindowsServers = "0b6f1c5e-2d4a-4f3b-8e9c-1a2b3c4d5e04";

        /// <summary>
        /// A field initialiser runs once per test instance, so every test gets fresh hosts with
        /// empty records; Dispose stops them.
        /// </summary>
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, BigFixPort = -1, WorkspaceOnePort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = 0 });
        /// <summary>
        /// A unique folder per instance keeps setup files of different tests apart; Dispose removes
        /// it recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "intune-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects progress text from the Progress wrapper and from the progress.Add callback
        /// alike, so tests can assert on messages from either path.
        /// </summary>
        private readonly List<string> progress = new List<string>();

        public IntunePluginTests()
        {
            Directory.CreateDirectory(folder);
            // The Graph setting gets "beta" appended to the host URI, and the login setting keeps
            // a {0} placeholder for the plug-in to fill in.
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.GraphUriSetting, hosts.IntuneUri + "beta");
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.LoginUriSetting, hosts.IntuneUri + "{0}");
        }

        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// The optional secret lets the wrong-secret test swap in a bad one. "Finance Laptops" with
        /// its id is the connection's own group, which is why exactly that group comes back
        /// Selected.
        /// </summary>
        private static IntuneDistributionSystem Connection(string secret = Secret) =>
            new IntuneDistributionSystem("Intune stand-in", ClientId, Tenant, secret, null, "Finance Laptops", FinanceLaptops, null);

        private static DistributionSystemContext Context() => new DistributionSystemContext(Connection());

        /// <summary>Signed in to the SVM stand-in (its first account), so a tested connection can be saved there.</summary>
        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        /// <summary>
        /// Every call uses a new DistributionService. Data carries the pass/fail flag and Error
        /// carries the reason.
        /// </summary>
        private Task<Response<bool>> TestConnection(string secret) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(secret), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        /// <summary>The setup file in a folder of its own (008 packages the setup file's folder), as the daemon publishes it.</summary>
        private Task<Response<IPluginResult>> Publish(string setupFile, byte[] content)
        {
            // A null content means the test wants the setup file missing, so nothing is written
            // and the conversion has nothing to package.
            if (content != null)
            {
                // The setup file sits in a subfolder of the temp folder, and File.WriteAllBytes
                // does not create folders, so the folder is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(setupFile));
                File.WriteAllBytes(setupFile, content);
            }
            // These values reach the Graph app the publish test checks. "only64" becomes
            // applicableArchitectures "x64", "/S" follows the quoted file name in
            // installCommandLine, and PackageGuid ends the registry rule's key path.
            var task = new SvmPackagePublishData
            {
                ConnectionName = "Intune stand-in",
                PackageFilename = Path.GetFileName(setupFile),
                PackageName = "Foo Reader 2.1",
                PackageDescription = "Foo Reader 2.1.0 (Foo Corp)",
                VendorName = "Foo Corp",
                ProductName = "Foo Reader",
                PackageArguments = "/S",
                PackageGuid = Guid.Parse("6b0a5a8e-1c2d-4e3f-9a8b-7c6d5e4f3a2b"),
                Architecture = "only64",
                PatchedVersionString = "2.1.0"
            };
            // The task is handed over as serialised JSON, as the daemon passes it, with
            // progress.Add as the progress callback.
            var actionData = new IntuneActionData(new PackageFile(setupFile), JsonConvert.SerializeObject(task), Guid.NewGuid(), default, progress.Add);
            return new DistributionService().PublishPackage(Context(), actionData, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);
        }

        [Fact]
        public async Task TestConnectionSignsInAndSavesTheConnection()
        {
            var result = await TestConnection(Secret);

            // The error message is passed as the assertion's message, so a failed sign-in shows
            // its reason in the test output.
            Assert.True(result.Data, result.Error?.Message);
            Assert.Contains("Connection to Microsoft Intune succeeded.", progress);
            // A successful test also saves the connection to the SVM host's "connections" records.
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Intune stand-in");
        }

        [Fact]
        public async Task TestConnectionWithAWrongSecretIsRefused()
        {
            var result = await TestConnection("not-the-secret");

            Assert.False(result.Data);
            Assert.Contains("Specified client secret is invalid", result.Error.Message);
            // A refused sign-in must leave nothing saved under this connection name.
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "Intune stand-in");
        }

        [Fact]
        public async Task AssignmentGroupsAreListedSearchedAndPagedOn()
        {
            var service = new DistributionService();
            // The first call lists every group, the second searches for "fin", and the third
            // repeats that search with false as its last argument. There is only one match, so the
            // third call returns nothing.
            var all = await service.GetAssignmentGroups(Context(), Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));
            var found = await service.GetAssignmentGroups(Context(), Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress), "fin");
            var next = await service.GetAssignmentGroups(Context(), Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress), "fin", false);

            Assert.Null(all.Error?.Message);
            var groups = all.Data.Cast<IntuneGroup>().ToList();
            // All five tenant groups come back ordered by name.
            Assert.Equal(new[] { "All Mac Devices", "Finance Laptops", "Mac Pilot", "Marketing Macs", "Windows Servers" }, groups.Select(g => g.Name));
            // Only the connection's own group is flagged Selected.
            Assert.Equal(new[] { FinanceLaptops }, groups.Where(g => g.Selected).Select(g => g.Id));
            Assert.Equal(new[] { FinanceLaptops }, found.Data.Cast<IntuneGroup>().Select(g => g.Id));
            Assert.Empty(next.Data);
        }

        [Fact]
        public async Task PublishConvertsTheSetupAndMakesAWin32AppWithItsContentCommitted()
        {
            var setup = Path.Combine(folder, "package", "FooReaderSetup.exe");
            var content = new byte[50000];
            // A fixed seed makes the 50000 random bytes the same on every run, so the round-trip
            // comparison below is repeatable.
            new Random(5).NextBytes(content);

            var result = await Publish(setup, content);

            // This passes both when Error is null and when it has no message, and shows the
            // message when it fails.
            Assert.Null(result.Error?.Message);
            var published = Assert.IsType<IntuneResult>(result.Data);
            var app = Assert.Single(hosts.Intune.MobileApps);
            Assert.Equal((string)app["id"], published.PackageId);
            Assert.Equal("#microsoft.graph.win32LobApp", (string)app["@odata.type"]);
            Assert.Equal("Foo Reader 2.1", (string)app["displayName"]);
            Assert.Equal("FooReaderSetup.intunewin", (string)app["fileName"]);
            Assert.Equal("FooReaderSetup.exe", (string)app["setupFilePath"]);
            // The install command quotes the setup file name and appends the task's arguments:
            // "FooReaderSetup.exe" plus /S.
            Assert.Equal("\"FooReaderSetup.exe\" /S", (string)app["installCommandLine"]);
            Assert.Equal("x64", (string)app["applicableArchitectures"]);
            // The detection rule's registry key path ends with the task's PackageGuid.
            Assert.Equal(@"HKEY_LOCAL_MACHINE\Software\Galmevik\Updates\Installed\6b0a5a8e-1c2d-4e3f-9a8b-7c6d5e4f3a2b", (string)app["rules"][0]["keyPath"]);
            Assert.Equal("published", (string)app["publishingState"]);
            // Committed content version "1" shows this is the first content upload for the new
            // app.
            Assert.Equal("1", (string)app["committedContentVersion"]);

            // The blob is the .intunewin's encrypted content: with the committed keys it opens to
            // the setup file's folder, zipped.
            var file = (JObject)Assert.Single(Assert.Single(hosts.Intune.ContentVersions)["files"]);
            // The file must have reached the commit-success state, not just been uploaded.
            Assert.Equal("commitFileSuccess", (string)file["uploadState"]);
            var info = file["fileEncryptionInfo"];
            var blob = hosts.Intune.Blobs[(string)file["id"]];
            byte[] plain;
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Convert.FromBase64String((string)info["encryptionKey"]), Convert.FromBase64String((string)info["initializationVector"])))
                plain = decryptor.TransformFinalBlock(blob, 48, blob.Length - 48);
            using (var zip = SharpCompress.Archives.Zip.ZipArchive.Open(new MemoryStream(plain)))
            using (var entry = new MemoryStream())
            {
                // The zip holds only the setup file, stored at its root with no folder prefix.
                Assert.Equal(new[] { "FooReaderSetup.exe" }, zip.Entries.Select(e => e.Key));
                zip.Entries.First().OpenEntryStream().CopyTo(entry);
                Assert.Equal(content, entry.ToArray());
            }
            Assert.Contains("Converting the setup file to an .intunewin package.", progress);
            // No Output folder may remain next to the setup file once the publish has finished.
            Assert.False(Directory.Exists(Path.Combine(folder, "package", "Output")));
        }

        [Fact]
        public async Task ApproveAssignsThePublishedAppAsGiven()
        {
            // A few bytes are enough here, because this test cares only about the published app's
            // id.
            var id = ((IntuneResult)(await Publish(Path.Combine(folder, "package", "FooReaderSetup.exe"), new byte[] { 0x4d, 0x5a, 1, 2, 3 })).Data).PackageId;
            // Include flag 1 maps to a group target and 0 to an exclusion target. An empty GroupId
            // with GroupCategory 2 maps to the all-licensed-users target, as the expected list
            // below shows.
            var rows = new List<IntuneAssignmentsModel>
            {
                new IntuneAssignmentsModel { Intent = (int)ActionType.Required, GroupId = FinanceLaptops, GroupName = "Finance Laptops", GroupIncludeExclude = 1 },
                new IntuneAssignmentsModel { Intent = (int)ActionType.Required, GroupId = WindowsServers, GroupName = "Windows Servers", GroupIncludeExclude = 0 },
                new IntuneAssignmentsModel { Intent = (int)ActionType.Available, GroupId = "", GroupName = "All Users", GroupCategory = 2, GroupIncludeExclude = 1 }
            };

            var approved = await new DistributionService().ApprovePackage(Context(), Guid.Parse(id), rows, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);
            // The same rows are approved twice. The exact three-entry list expected below shows
            // the second approval neither fails nor adds duplicate assignments.
            var again = await new DistributionService().ApprovePackage(Context(), Guid.Parse(id), rows, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.Null(approved.Error?.Message);
            Assert.Equal(id, ((IntuneResult)approved.Data).PackageId);
            Assert.True(again.IsSuccess, again.Error?.Message);
            var assignments = hosts.Intune.Assignments.Where(a => (string)a["mobileAppId"] == id)
                .Select(a => $"{a["intent"]} {((string)a["target"]["@odata.type"]).TrimStart('#')} {a["target"]["groupId"]}");
            Assert.Equal(new[]
            {
                $"required microsoft.graph.groupAssignmentTarget {FinanceLaptops}",
                $"required microsoft.graph.exclusionGroupAssignmentTarget {WindowsServers}",
                "available microsoft.graph.allLicensedUsersAssignmentTarget "
            }, assignments);
        }

        [Fact]
        public async Task ApproveOfAnUnknownAppFails()
        {
            // Intent is given as a raw int here, without the ActionType cast.
            var rows = new List<IntuneAssignmentsModel> { new IntuneAssignmentsModel { Intent = 1, GroupId = FinanceLaptops, GroupIncludeExclude = 1 } };

            // A freshly generated id was never published, so the plug-in reports it as not found.
            var approved = await new DistributionService().ApprovePackage(Context(), Guid.NewGuid(), rows, Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.False(approved.IsSuccess);
            Assert.Contains("was not found", approved.Error.Message);
        }

        [Fact]
        public async Task AFailedConversionFailsThePublishWithoutMakingAnApp()
        {
            // The folder exists but the setup file does not, so the converter exits with code 1.
            Directory.CreateDirectory(Path.Combine(folder, "package"));

            var result = await Publish(Path.Combine(folder, "package", "Missing.exe"), null);

            Assert.False(result.IsSuccess);
            // The message is the outer conversion prefix followed by the inner failure text, which
            // ends with the converter's return code.
            Assert.Equal("Failed to Convert to Intune Win Package. Failed to convert to intunewin. Return Code: 1", result.Error.Message);
            // A failed conversion must stop before any app is created.
            Assert.Empty(hosts.Intune.MobileApps);
        }
    }
}
