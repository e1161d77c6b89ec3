/*
 * Each test runs the BigFix plug-in through DistributionService against local stub hosts started
 * by HostServer, with the account token taken from the SVM stub so that a tested connection can be
 * saved there. xUnit builds a new instance of the class for every fact, so each test gets its own
 * hosts, progress list and temporary folder, and Dispose tears them down. The connection tests
 * check the login message and whether the connection reached the SVM connections list. The publish
 * tests write a small package file, describe it as task JSON and read back what the BigFix stub
 * recorded: uploads, sites and fixlets.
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
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.BigFix
{
    /// <summary>
    /// The BigFix plug-in's jobs as the programs run them: 007 DistributionService, 014's action and
    /// PluginHost, the plug-in (found by MEF beside the tests) and the BigFix stand-in host.
    /// </summary>
    public class BigFixPluginTests : IDisposable
    {
        /// <summary>
        /// These are the credentials the BigFix stub accepts; TestConnection is also handed a
        /// different password to provoke the 401 refusal.
        /// </summary>
        private const string User = "bfadmin", Password = "BigFix!2024";
        /// <summary>
        /// Only SVM and BigFix get port 0 and AdminStudio gets -1, and the tests read the addresses
        /// back through SvmUri and BigFixUri rather than fixing them.
        /// </summary>
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = 0, AdminStudioPort = -1, BigFixPort = 0 });
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every instance gets its own
        /// folder and parallel tests never share package files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bigfix-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Progress appends each reported message here; the tests look for the login line and use
        /// the whole list as a failure message.
        /// </summary>
        private readonly List<string> progress = new List<string>();

        public void Dispose()
        {
            hosts.Dispose();
            // Only Publish creates the folder, and Directory.Delete throws on a missing directory,
            // so the connection tests need this check.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// The default password is the accepted one; SpsPkgLogging is switched on for every
        /// connection the tests build.
        /// </summary>
        private BigFixDistributionSystem Connection(string password = Password) =>
            new BigFixDistributionSystem("BigFix stand-in", hosts.BigFixUri, User, password) { SpsPkgLogging = true };

        // Signed in to SVM: the tool keeps the user's account token.
        private PatchPublisherSettings Settings() =>
            new PatchPublisherSettings { SvmServer = hosts.SvmUri, SvmToken = (string)hosts.Svm.Snapshot("users")[0]["uid"], MachineGuid = "" };

        /// <summary>
        /// The true flag and null are passed as they stand, and the messages go into progress,
        /// which the tests then search.
        /// </summary>
        private Task<Response<bool>> TestConnection(string password) =>
            new DistributionService().TestConnection(new DistributionSystemTestConnectionContext(Connection(password), true, null),
                Settings(), Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));

        /// <summary>
        /// Publish always uses the accepted password, so it can only fail on what the BigFix stub
        /// holds, such as a missing custom site.
        /// </summary>
        private async Task<Response<Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IPluginResult>> Publish()
        {
            // CreateDirectory does nothing when the folder already exists, so Publish can safely
            // run twice in one test.
            Directory.CreateDirectory(folder);
            var package = Path.Combine(folder, "SPS_Foo_Reader_2.1.exe");
            // The file gets a fixed, non-empty body; the stub records its size and hashes, and the
            // action script has to repeat them.
            File.WriteAllBytes(package, new byte[] { 0x4d, 0x5a, 0x90, 0, 3, 0, 0, 0, 4 });
            var task = new JObject
            {
                ["package_name"] = "Foo Reader 2.1",
                ["product_name"] = "Foo Reader",
                ["vendor_name"] = "Foo Corp",
                ["patched_version"] = "2.1.0.5",
                ["product_code"] = "{11111111-2222-3333-4444-555555555555}",
                ["architecture"] = "only64",
                ["criticality"] = 2,
                ["publish_type"] = 1,
                ["special_handlers"] = new JArray(3),
                ["package_paths"] = new JArray(new JObject { ["csidls"] = new JArray(38), ["path_data"] = "\\Foo\\foo.exe" }),
            };
            var actionData = new BigFixActionData(new PackageFile(package), task.ToString(), Guid.NewGuid(), default, null);
            return await new DistributionService().PublishPackage(new DistributionSystemContext(Connection()), actionData, Settings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger);
        }

        [Fact]
        public async Task TestConnectionLogsInAndSavesTheConnection()
        {
            var result = await TestConnection(Password);

            // Joining progress with " | " means a failed login shows everything the plug-in
            // reported.
            Assert.True(result.Data, string.Join(" | ", progress));
            Assert.Contains("Login succeeded: ok", progress);
            // A successful test must also save the connection, found in the SVM stub by its
            // display name.
            Assert.Contains(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "BigFix stand-in");
        }

        [Fact]
        public async Task TestConnectionWithAWrongPasswordIsRefused()
        {
            var result = await TestConnection("wrong");

            Assert.False(result.Data);
            Assert.Contains("401", result.Error.Message);
            // After a refused login nothing is saved: the connection name is absent from the SVM
            // connections snapshot.
            Assert.DoesNotContain(hosts.Svm.Snapshot("connections"), c => (string)c["name"] == "BigFix stand-in");
        }

        [Fact]
        public async Task PublishUploadsPackageAndCheckScriptAndCreatesTheFixlet()
        {
            var result = await Publish();

            // Error is read with ?. because a successful response may carry no error.
            Assert.True(result.IsSuccess, result.Error?.Message);
            var created = Assert.IsType<BigFixResult>(result.Data);
            // The stub is reached on the loopback address, and the result is expected to report
            // that same host as BigFixServer.
            Assert.Equal("127.0.0.1", created.BigFixServer);
            // The order is part of the expectation: the package is uploaded first, then the
            // generated ApplicabilityCheck.vbs.
            Assert.Equal(new[] { "SPS_Foo_Reader_2.1.exe", "ApplicabilityCheck.vbs" }, hosts.BigFix.Uploads.Select(u => (string)u["name"]));

            // Exactly one fixlet must exist, and its id has to match the FixletID the plug-in
            // returned.
            var fixlet = Assert.Single(hosts.BigFix.Fixlets);
            Assert.Equal(created.FixletID, (string)fixlet["id"]);
            Assert.Equal("Welrotec", (string)fixlet["site"]);
            Assert.Equal("Foo Reader 2.1", (string)fixlet["title"]);
            // publish_type 1 (Install): relevant only while no uninstall entry shows the patched version.
            Assert.Contains(System.Xml.Linq.XDocument.Parse((string)fixlet["xml"]).Descendants("Relevance"),
                r => r.Value.Contains("value \"DisplayVersion\" of it as string >= \"2.1.0.5\""));
            // The action fetches both uploads from where the server keeps them, then runs the package.
            var script = (string)System.Xml.Linq.XDocument.Parse((string)fixlet["xml"]).Descendants("ActionScript").Single();
            // Every upload's name, sha1, size, URL and sha256, as the stub recorded them, must
            // appear in a prefetch line, so the script and the uploads agree byte for byte.
            foreach (var upload in hosts.BigFix.Uploads)
                Assert.Contains($"prefetch \"{upload["name"]}\" sha1:{upload["sha1"]} size:{upload["size"]} {upload["url"]} sha256:{upload["sha256"]}", script);
            // After the prefetch, the package is run from the __Download folder under its uploaded
            // name.
            Assert.Contains("wait \"__Download\\SPS_Foo_Reader_2.1.exe\"", script);
        }

        [Fact]
        public async Task PublishWithoutTheCustomSiteUploadsNothing()
        {
            // ToList materialises the matches first, because removing tokens while enumerating the
            // Where query would change the collection underneath it.
            hosts.BigFix.Sites.Where(s => (string)s["name"] == "Welrotec").ToList().ForEach(s => s.Remove());

            var result = await Publish();

            Assert.False(result.IsSuccess);
            // The missing site is reported by name in the error message.
            Assert.Contains("Custom site \"Welrotec\" does not exist", result.Error.Message);
            // The site is checked before any upload, so a failure leaves neither files nor a
            // fixlet on the server.
            Assert.Empty(hosts.BigFix.Uploads);
            Assert.Empty(hosts.BigFix.Fixlets);
        }
    }
}
