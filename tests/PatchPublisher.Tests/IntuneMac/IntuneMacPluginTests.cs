/*
 * Tests the Intune macOS plug-in against the Intune host that HostServer starts, with no SVM host
 * running; settings are empty PatchPublisherSettings. Connection stores the plug-in id in its
 * settings JSON so that DistributionService routes to the Mac plug-in. The connection tests
 * instead fetch the plug-in directly from PluginHost by that id. WritePkg builds a small XAR
 * installer, using Zlib for its compressed table of contents, whose Distribution names the bundles
 * publishing reports. The FileEncryptor test pins down the encrypted layout that the blob size
 * check relies on.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using IntuneMacPlugin.AzureStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Xunit;

namespace PatchPublisher.Tests.IntuneMac
{
    /// <summary>
    /// The Intune Mac plug-in's jobs against the Intune stand-in host (login, Graph, blob), with the
    /// program's IntuneGraphUri / IntuneLoginUri settings pointed at it: through 007
    /// DistributionService, 014 and PluginHost where 014 routes to the plug-in, else through
    /// PluginHost as 014 reaches it.
    /// </summary>
    public class IntuneMacPluginTests : IDisposable
    {
        /// <summary>
        /// This one id both routes connections to the plug-in and looks it up in PluginHost.
        /// </summary>
        private const string MacPluginId = global::IntuneMacPlugin.IntuneMacPlugin.IntuneMacPluginGuid;
        private const string Tenant = "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70";
        private const string ClientId = "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b";
        private const string Secret = "Intune~Publ1sher.Secret";
        private const string AllMacs = "0b6f1c5e-2d4a-4f3b-8e9c-1a2b3c4d5e01";
        private const string MacPilot = "0b6f1c5e-2d4a-4f3b-8e9c-1a2b3c4d5e02";

        /// <summary>
        /// Only the Intune host gets a port; these tests never contact SVM.
        /// </summary>
        private readonly StubHosts hosts = HostServer.Start(new HostOptions { SvmPort = -1, AdminStudioPort = -1, BigFixPort = -1, WorkspaceOnePort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = 0 });
        private readonly string folder = Path.Combine(Path.GetTempPath(), "intunemac-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> progress = new List<string>();

        public IntuneMacPluginTests()
        {
            Directory.CreateDirectory(folder);
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.GraphUriSetting, hosts.IntuneUri + "beta");
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.LoginUriSetting, hosts.IntuneUri + "{0}");
        }

        public void Dispose()
        {
            hosts.Dispose();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>An Intune connection whose stored settings name the Mac plug-in, so that 014 routes to it.</summary>
        private static IntuneDistributionSystem Connection(string secret = Secret)
        {
            // Group names and ids are comma-joined in matching order. Both groups come back
            // Selected and later receive the required assignments.
            var connection = new IntuneDistributionSystem("Intune stand-in", ClientId, Tenant, secret, null, "All Mac Devices,Mac Pilot", $"{AllMacs},{MacPilot}", null);
            // The connection is serialised first and the plugin_id key added afterwards, so the
            // stored JSON holds every connection field plus the routing id.
            var settings = JObject.FromObject(connection);
            settings["plugin_id"] = MacPluginId;
            connection.ConnectionSettings = settings.ToString();
            return connection;
        }

        private Task<Response<bool>> TestConnection(string secret)
        {
            // The plug-in takes the id and the settings JSON rather than the connection object,
            // and reports progress through progress.Add.
            var plugin = (IMacDistributionPlugin)new PluginHost().GetInstanceById(MacPluginId);
            return plugin.TestConnection(new DistributionSystemData(MacPluginId, Connection(secret).ConnectionSettings), new PatchPublisherSettings(), progress.Add);
        }

        [Fact]
        public async Task TestConnectionSignsInAndReadsTheApps()
        {
            var result = await TestConnection(Secret);

            Assert.True(result.Data, result.Error?.Message);
            // This message appears only after sign-in succeeds, which is why the wrong-secret test
            // expects it to be absent.
            Assert.Contains("Reading the Intune apps.", progress);
        }

        [Fact]
        public async Task TestConnectionWithAWrongSecretIsRefused()
        {
            var result = await TestConnection("not-the-secret");

            Assert.False(result.Data);
            // The exact text is an error code run straight into the sign-in message with no
            // separator, followed by a fixed suffix.
            Assert.Equal("Error Code :7000215Specified client secret is invalid. Check logs for more details.", result.Error.Message);
            Assert.DoesNotContain("Reading the Intune apps.", progress);
        }

        [Fact]
        public async Task AssignmentGroupsAreTheTenantsGroupsWithTheConnectionsSelected()
        {
            var all = await new DistributionService().GetAssignmentGroups(new DistributionSystemContext(Connection()), new PatchPublisherSettings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress));
            // The "ma" result shows that names are matched from their start, ignoring case: "All
            // Mac Devices" contains "Mac" yet is left out.
            var filtered = await new DistributionService().GetAssignmentGroups(new DistributionSystemContext(Connection()), new PatchPublisherSettings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger, new Progress(progress), "ma");

            Assert.Null(all.Error?.Message);
            var groups = all.Data.Cast<IntuneGroup>().ToList();
            Assert.Equal(new[] { "All Mac Devices", "Finance Laptops", "Mac Pilot", "Marketing Macs", "Windows Servers" }, groups.Select(g => g.Name));
            Assert.Equal(new[] { AllMacs, MacPilot }, groups.Where(g => g.Selected).Select(g => g.Id));
            Assert.Equal(new[] { "Mac Pilot", "Marketing Macs" }, filtered.Data.Select(g => g.Name));
        }

        [Fact]
        public async Task PublishingAPkgMakesTheAppUploadsEncryptedContentCommitsAndAssigns()
        {
            var package = Path.Combine(folder, "FooReader-2.1.0.pkg");
            WritePkg(package);
            // Unlike the Windows task, this one sets VendorPatchModuleId and gives no
            // Architecture, arguments or PackageGuid.
            var task = new SvmPackagePublishData
            {
                ConnectionName = "Intune stand-in",
                PackageFilename = "FooReader-2.1.0.pkg",
                PackageName = "Foo Reader 2.1",
                PackageDescription = "Foo Reader 2.1.0 for macOS (Foo Corp)",
                VendorName = "Foo Corp",
                ProductName = "Foo Reader",
                VendorPatchModuleId = "4711",
                PatchedVersionString = "2.1.0"
            };
            // The progress callback is null, and publishing must still succeed without one.
            var actionData = new IntuneActionData(new PackageFile(package), JsonConvert.SerializeObject(task), Guid.NewGuid(), default, null);

            var result = await new DistributionService().PublishPackage(new DistributionSystemContext(Connection()), actionData, new PatchPublisherSettings(),
                Welrotec.PatchPublisher.Logging.Logging.Logger);

            Assert.Null(result.Error?.Message);
            var published = Assert.IsType<IntuneResult>(result.Data);
            // IntuneResult carries its own Error string besides the response's Error, so both are
            // checked.
            Assert.True(string.IsNullOrEmpty(published.Error), published.Error);
            var app = Assert.Single(hosts.Intune.MobileApps);
            Assert.Equal((string)app["id"], published.PackageId);
            Assert.Equal("#microsoft.graph.macOSLobApp", (string)app["@odata.type"]);
            Assert.Equal("Foo Reader 2.1", (string)app["displayName"]);
            // The app's bundleId is the first bundle named in the Distribution, and childApps
            // lists both bundles in the order they appear.
            Assert.Equal("com.foocorp.reader", (string)app["bundleId"]);
            Assert.Equal(new[] { "com.foocorp.reader", "com.foocorp.reader.helper" }, app["childApps"].Select(c => (string)c["bundleId"]));
            Assert.Equal("1", (string)app["committedContentVersion"]);
            Assert.Equal("published", (string)app["publishingState"]);

            var file = Assert.Single(Assert.Single(hosts.Intune.ContentVersions)["files"]);
            Assert.Equal("commitFileSuccess", (string)file["uploadState"]);
            Assert.True((bool)file["isCommitted"]);
            var plain = File.ReadAllBytes(package);
            // size is the plain package length, while sizeEncrypted must equal the stored blob's
            // length.
            Assert.Equal(plain.Length, (long)file["size"]);
            var blob = hosts.Intune.Blobs[(string)file["id"]];
            Assert.Equal((long)file["sizeEncrypted"], blob.Length);
            // The blob is a 48-byte prefix plus ciphertext padded to the next 16-byte boundary,
            // which always adds 1 to 16 bytes. For 100003 plain bytes that is 48 + 6251 × 16 =
            // 100064.
            Assert.Equal(48 + (plain.Length / 16 + 1) * 16, blob.Length);

            var assignments = hosts.Intune.Assignments.Where(a => (string)a["mobileAppId"] == published.PackageId).ToList();
            // One required assignment is made per connection group, in the order the connection
            // lists them.
            Assert.Equal(new[] { AllMacs, MacPilot }, assignments.Select(a => (string)a["target"]["groupId"]));
            Assert.All(assignments, a => Assert.Equal("required", (string)a["intent"]));
        }

        [Fact]
        public void APkgThatTheDaemonPublishesWithAWrongSecretFailsWithTheSignInsReason()
        {
            // Disposing DaemonEnvironment at the end of the using block releases whatever the
            // environment set up.
            using (var env = new PatchPublisher.Tests.Daemon.DaemonEnvironment())
            {
                var package = Path.Combine(folder, "FooReader-2.1.0.pkg");
                WritePkg(package);
                var bytes = File.ReadAllBytes(package);
                // Hex hashes the package bytes and formats the hash as lowercase hex without
                // dashes, the form the task's sha1 and md5 fields carry.
                string Hex(HashAlgorithm h) => BitConverter.ToString(h.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant();
                // The saved settings hold only this connection, with a wrong secret, so the
                // daemon's publish fails at sign-in.
                env.Settings["distribution_systems"] = new JArray(JObject.FromObject(Connection("not-the-secret")));
                env.SaveSettings();
                var data = PatchPublisher.Tests.Daemon.DaemonTaskTests.PublishData(env, Guid.NewGuid(), out _);
                data["connection_name"] = "Intune stand-in";
                // A file URI points the task at the package on local disk.
                data["url"] = new Uri(package).AbsoluteUri;
                data["filename"] = "FooReader-2.1.0.pkg";
                data["sha1"] = Hex(SHA1.Create());
                data["md5"] = Hex(MD5.Create());

                // Run executes the single task, and For("mac") picks the status update reported
                // for the task with id "mac".
                var update = PatchPublisher.Tests.Daemon.DaemonTaskTests.Run(env,
                    PatchPublisher.Tests.Daemon.DaemonEnvironment.Task("mac", "publish_package", data)).For("mac");

                Assert.Equal(Welrotec.PatchPublisher.Daemon.Serialization.DaemonTaskStatus.Failed, update.Status);
                Assert.Contains("Specified client secret is invalid", update.Reason);
                // Sign-in fails before any app is created, so the host records none.
                Assert.Empty(hosts.Intune.MobileApps);
            }
        }

        [Fact]
        public void WhatFileEncryptorWritesDecryptsWithTheKeyItReports()
        {
            var source = Path.Combine(folder, "content.bin");
            var target = Path.Combine(folder, "content.bin.enc");
            // 100003 is not a multiple of 16, so the padding path is exercised; the ciphertext is
            // 100016 bytes.
            var plain = new byte[100003];
            new Random(7).NextBytes(plain);
            File.WriteAllBytes(source, plain);

            var info = new FileEncryptor().EncryptFile(source, target);

            var written = File.ReadAllBytes(target);
            Assert.Equal("ProfileVersion1", info.ProfileIdentifier);
            // The MAC is an HMAC-SHA256 keyed with MacKey over everything after the first 32
            // bytes, that is the IV plus the ciphertext.
            Assert.Equal(info.Mac, new HMACSHA256(info.MacKey).ComputeHash(written, 32, written.Length - 32));
            // The written file starts with the 32-byte MAC, followed by the 16-byte IV; the
            // ciphertext begins at offset 48.
            Assert.Equal(info.Mac, written.Take(32));
            Assert.Equal(info.InitializationVector, written.Skip(32).Take(16));
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(info.EncryptionKey, info.InitializationVector))
                Assert.Equal(plain, decryptor.TransformFinalBlock(written, 48, written.Length - 48));
            // FileDigest is SHA-256 over the plain input, not over the encrypted output.
            Assert.Equal(SHA256.Create().ComputeHash(plain), info.FileDigest);
        }

        /// <summary>
        /// A macOS installer package: a XAR archive whose Distribution names the bundles, with a
        /// Payload. Header, zlib-compressed TOC, then the heap (TOC checksum, then the files).
        /// </summary>
        private static void WritePkg(string path)
        {
            // The two bundle elements are what publishing turns into the app's bundleId and
            // childApps.
            var distribution = Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<installer-gui-script minSpecVersion=\"1\">\n  <title>Foo Reader</title>\n" +
                "  <pkg-ref id=\"com.foocorp.reader.pkg\" version=\"2.1.0\" onConclusion=\"none\">#FooReader.pkg</pkg-ref>\n" +
                "  <pkg-ref id=\"com.foocorp.reader.pkg\">\n    <bundle-version>\n" +
                "      <bundle CFBundleShortVersionString=\"2.1.0\" CFBundleVersion=\"2100\" id=\"com.foocorp.reader\" path=\"Foo Reader.app\"/>\n" +
                "      <bundle CFBundleShortVersionString=\"1.4.2\" CFBundleVersion=\"142\" id=\"com.foocorp.reader.helper\" path=\"Foo Reader.app/Contents/Helpers/Helper.app\"/>\n" +
                "    </bundle-version>\n  </pkg-ref>\n</installer-gui-script>\n");
            // A seeded random payload gives a package large enough to span several encryption
            // blocks, identical on every run.
            var payload = new byte[70000];
            new Random(11).NextBytes(payload);
            var files = new[] { ("Distribution", distribution), ("Payload", payload) };

            string Hex(byte[] data) { using (var sha = SHA1.Create()) return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "").ToLowerInvariant(); }
            // The table of contents opens with a 20-byte SHA-1 checksum entry at heap offset 0, so
            // file data starts at heap offset 20.
            var toc = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<xar>\n<toc>\n<checksum style=\"sha1\"><offset>0</offset><size>20</size></checksum>\n");
            long offset = 20;
            var id = 1;
            foreach (var (name, data) in files)
            {
                // Data is stored unencoded, so length equals size and the extracted and archived
                // checksums are the same SHA-1.
                toc.Append($"<file id=\"{id++}\"><data><length>{data.Length}</length><offset>{offset}</offset><size>{data.Length}</size>" +
                           $"<encoding style=\"application/octet-stream\"/><extracted-checksum style=\"sha1\">{Hex(data)}</extracted-checksum>" +
                           $"<archived-checksum style=\"sha1\">{Hex(data)}</archived-checksum></data><name>{name}</name><type>file</type><mode>0644</mode></file>\n");
                // Offsets accumulate in write order: Distribution sits at 20, and Payload at 20
                // plus the Distribution's length.
                offset += data.Length;
            }
            toc.Append("</toc>\n</xar>\n");
            var tocBytes = Encoding.UTF8.GetBytes(toc.ToString());
            var zlib = Zlib(tocBytes);

            using (var output = new BinaryWriter(File.Create(path)))
            {
                // Writes the lowest `bytes` bytes of value, most significant first; for example,
                // 28 in 2 bytes is 0x00 then 0x1C.
                void BigEndian(ulong value, int bytes) { for (var i = bytes - 1; i >= 0; i--) output.Write((byte)(value >> (8 * i))); }
                BigEndian(0x78617221, 4);
                // 28 equals the header's own length: fields of 4+2+2+8+8+4 bytes.
                BigEndian(28, 2);
                BigEndian(1, 2);
                // The compressed length and then the uncompressed length of the table of contents.
                BigEndian((ulong)zlib.Length, 8);
                BigEndian((ulong)tocBytes.Length, 8);
                BigEndian(1, 4);
                output.Write(zlib);
                // The heap starts with the SHA-1 of the compressed table, which fills the checksum
                // entry's 20 bytes at offset 0.
                using (var sha = SHA1.Create()) output.Write(sha.ComputeHash(zlib));
                // Files follow in the same order the table of contents assigned their offsets.
                foreach (var (_, data) in files) output.Write(data);
            }
        }

        private static byte[] Zlib(byte[] data)
        {
            // DeflateStream writes raw deflate, so this builds the zlib wrapper by hand: a
            // two-byte header first, then the compressed data, then a big-endian Adler-32 of the
            // uncompressed input.
            using (var ms = new MemoryStream())
            {
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                // leaveOpen keeps ms usable, and the deflate stream must be disposed before the
                // trailer is written so that its final block is flushed.
                using (var deflate = new DeflateStream(ms, CompressionMode.Compress, true))
                    deflate.Write(data, 0, data.Length);
                uint a = 1, b = 0;
                // Adler-32: a starts at 1 and b at 0, both taken modulo 65521. For the input {1,
                // 2}, a becomes 2 then 4, and b becomes 2 then 6, giving 0x00060004.
                foreach (var d in data) { a = (a + d) % 65521; b = (b + a) % 65521; }
                var adler = (b << 16) | a;
                ms.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                return ms.ToArray();
            }
        }
    }
}
