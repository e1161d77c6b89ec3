/*
 * Runs the daemon's command line verb by verb through DaemonCli.Execute and checks what each verb
 * leaves behind: text on standard output, JSON files written with /o, the WSUS server's data files
 * under StandInServer.Root, and registry keys. Every test first opens a DaemonEnvironment, so the
 * settings file and the WSUS data folder exist. Tests in the "SettingsFile" collection run one at
 * a time because they all share that one settings file. Failures are checked by exception type
 * after Unwrap strips the wrappers, and packages that later verbs read are first published through
 * ExecuteTasks by PublishOne.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Microsoft.UpdateServices.Administration;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Daemon;
using Welrotec.PatchPublisher.Daemon.CommandLine;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The command line (what Program.Main runs with arguments), verb by verb, against the WSUS
    /// stand-in of a DaemonEnvironment.
    /// </summary>
    [Collection("SettingsFile")]
    public class DaemonCliTests
    {
        /// <summary>Runs the command line; gives what it wrote on standard output.</summary>
        private static string Cli(params string[] args)
        {
            // Console.Out is swapped as well as passed in, so text a verb writes straight to the
            // console is captured too. The finally restores it even when a verb throws, and the
            // exception still reaches the test.
            var previous = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new DaemonCli().Execute(output, args);
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }

        /// <summary>
        /// Runs a verb that writes JSON. Without /o that goes to the process's standard output
        /// stream itself, so the tests give /o.
        /// </summary>
        private static string CliJson(DaemonEnvironment env, params string[] args)
        {
            // A fresh name under env.Root keeps runs apart and is removed along with the
            // environment. "/o file" goes after the verb's own arguments, which the parser
            // accepts.
            var file = Path.Combine(env.Root, Guid.NewGuid().ToString("N") + ".json");
            Cli(args.Concat(new[] { "/o", file }).ToArray());
            return File.ReadAllText(file);
        }

        private static Exception Unwrap(Exception e)
        {
            // Peels TargetInvocationException and AggregateException layers until another type, or
            // one with no inner exception, remains, so tests can assert on the real cause.
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
                e = e.InnerException;
            return e;
        }

        /// <summary>
        /// Uses the same host, port and non-secure connection as the WSUS entry that
        /// DaemonEnvironment writes to the settings.
        /// </summary>
        private static IUpdateServer Wsus() => AdminProxy.GetUpdateServer("localhost", false, 8530);

        private static Guid PublishOne(DaemonEnvironment env)
        {
            var id = Guid.NewGuid();
            // Builds one publish_package task from DaemonTaskTests.PublishData and runs it from a
            // file through ExecuteTasks; the new package's id is returned for later checks.
            var tasks = new JObject { ["tasks"] = new JArray(DaemonEnvironment.Task("p", "publish_package", DaemonTaskTests.PublishData(env, id, out _))) };
            Cli("ExecuteTasks", env.WriteFile("publish.json", tasks.ToString()));
            return id;
        }

        [Fact]
        public void HelpAndQuestionMarkShowUsageAndAnUnknownVerbIsAParseError()
        {
            using (new DaemonEnvironment())
            {
                foreach (var help in new[] { "help", "?" })
                {
                    var usage = Cli(help);
                    Assert.Contains("Scan: Scan a WSUS server for data", usage);
                    Assert.Contains("ShowPackageStats: Get installation statistics for a package, by group", usage);
                    // ExecuteTasks works, as other tests show, but must not appear in the listing.
                    Assert.DoesNotContain("ExecuteTasks", usage);
                }

                // help followed by a verb name prints that verb's usage, while UseCert without its
                // pfxFile fails during parsing.
                Assert.Contains("Usage: ", Cli("help", "UseCert"));
                Assert.Equal("Unknown verb 'Frobnicate'. Run 'help' for the list of verbs.",
                    Assert.Throws<CliParseException>(() => Cli("Frobnicate")).Message);
                Assert.Equal("UseCert is missing required argument pfxFile",
                    Assert.Throws<CliParseException>(() => Cli("UseCert")).Message);
            }
        }

        [Fact]
        public void AUrlOfTheDaemonsSchemeGoesToItsHandler()
        {
            using (new DaemonEnvironment())
            {
                // HandleUrl's "config" branch is not implemented in the program itself.
                Assert.IsType<NotImplementedException>(Unwrap(Assert.ThrowsAny<Exception>(() => Cli("welrotec-svm-patch-daemon:config?server=x"))));
                // A URL of this scheme with any path other than config ends in
                // NotSupportedException.
                Assert.IsType<NotSupportedException>(Unwrap(Assert.ThrowsAny<Exception>(() => Cli("welrotec-svm-patch-daemon:other"))));
            }
        }

        [Fact]
        public void VersionShowsTheProgramsDescriptionAndVersion()
        {
            using (new DaemonEnvironment())
            {
                var version = typeof(DaemonCli).Assembly.GetName().Version;
                // Version output starts with the program's description followed by the assembly
                // version.
                Assert.StartsWith($"Welrotec Patch Publisher Daemon: {version}", Cli("Version"));
            }
        }

        [Fact]
        public void ScanWritesEachPartAsJsonInTheChosenFormat()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = PublishOne(env);
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                var computer = StandInServer.AddComputer("localhost", 8530, "pc1.example.test", "10.0.0.1", pilot);

                // Also runs Scan with /o on the path and then hands the same path to ReadAllText.
                // With All, all four parts are filled, and the single state row refers to the
                // computer id that AddComputer returned.
                var all = JObject.Parse(File.ReadAllText(Path.Combine(env.Root, "all.json").Also(p => Cli("Scan", "All", "/o", p))));
                Assert.Equal("All Computers", (string)all["groupTree"][0]["name"]);
                Assert.Equal("pc1.example.test", (string)all["computers"].Single()["name"]);
                Assert.Equal(id, (Guid)all["updates"].Single()["id"]);
                Assert.Equal(computer, (string)all["states"].Single()["computer_id"]);

                foreach (var part in new[] { "Groups", "Machines", "Updates", "States" })
                {
                    // "s" is Scan's short name, and asking for a single part leaves the other
                    // three properties null.
                    var json = JObject.Parse(CliJson(env, "s", part, "/f", "Indent"));
                    // One part filled, the other three null.
                    Assert.Equal(3, json.Properties().Count(p => p.Value.Type == JTokenType.Null));
                }

                var indented = Path.Combine(env.Root, "groups.json");
                Cli("Scan", "Groups", "/o", indented, "/f", "Indent");
                // Indent output spans several lines, whereas Compress output is gzip whose JSON
                // has no line breaks.
                Assert.Contains("\n", File.ReadAllText(indented));

                var compressed = Path.Combine(env.Root, "groups.json.gz");
                Cli("Scan", "Groups", "/o", compressed, "/f", "Compress");
                using (var gz = new GZipStream(File.OpenRead(compressed), CompressionMode.Decompress))
                using (var reader = new StreamReader(gz))
                {
                    var text = reader.ReadToEnd();
                    Assert.DoesNotContain("\n", text);
                    Assert.Equal("All Computers", (string)JObject.Parse(text)["groupTree"][0]["name"]);
                }
            }
        }

        [Fact]
        public void NewCertAndUseCertSetTheServersSigningCertificate()
        {
            using (var env = new DaemonEnvironment())
            {
                // The server.xml written by NewCert is kept so the result of UseCert can be shown
                // to differ from it.
                Cli("NewCert");
                var created = Wsus().GetConfiguration();
                var first = File.ReadAllText(Directory.GetFiles(StandInServer.Root, "server.xml", SearchOption.AllDirectories).Single());

                var pfx = Path.Combine(env.Root, "publisher.pfx");
                var pem = Path.Combine(env.Root, "publisher.pem");
                // openssl makes a self-signed key and certificate, then packs them into a
                // password-protected PFX for UseCert to import.
                OpenSsl($"req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=Daemon Test Publisher\" -keyout \"{pem}\" -out \"{pem}.crt\"");
                OpenSsl($"pkcs12 -export -out \"{pfx}\" -inkey \"{pem}\" -in \"{pem}.crt\" -passout pass:secret -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
                Cli("UseCert", pfx, "secret");

                // The thumbprint is read from the same PFX, so the server file must name exactly
                // that certificate.
                var thumbprint = new System.Security.Cryptography.X509Certificates.X509Certificate2(pfx, "secret").Thumbprint;
                var server = File.ReadAllText(Directory.GetFiles(StandInServer.Root, "server.xml", SearchOption.AllDirectories).Single());
                Assert.NotEqual(first, server);
                Assert.Contains($"SigningCertificate=\"{thumbprint}\"", server);
            }
        }

        private static void OpenSsl(string arguments)
        {
            // Both streams are redirected and drained before WaitForExit; a non-zero exit fails
            // the test with openssl's error text as the message.
            var start = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }

        [Fact]
        public void ShowPackageStatsAndExportSdpReadAPublishedPackage()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = PublishOne(env);
                var pilot = StandInServer.AddGroup("localhost", 8530, "Pilot");
                StandInServer.AddComputer("localhost", 8530, "pc1.example.test", "10.0.0.1", pilot);

                // Per-group statistics come back as a JSON array, and the Pilot group added above
                // must be among them.
                var stats = JArray.Parse(CliJson(env, "ShowPackageStats", id.ToString()));
                Assert.Contains(stats, s => (string)s["group_name"] == "Pilot");

                var dir = Directory.CreateDirectory(Path.Combine(env.Root, "export")).FullName;
                // ExportSDP writes <id>.sdp into the given folder, carrying the package id and the
                // title from the published data.
                Assert.Contains($"Metadata for {id},0 saved to", Cli("ExportSDP", dir, id.ToString()));
                var sdp = File.ReadAllText(Path.Combine(dir, id + ".sdp"));
                Assert.Contains($"PackageId=\"{id}\"", sdp);
                Assert.Contains("<Title>Test App 1.0</Title>", sdp);

                // An id that was never published ends in WsusObjectNotFoundException once the
                // wrappers are peeled.
                Assert.IsType<WsusObjectNotFoundException>(Unwrap(Assert.ThrowsAny<Exception>(() => Cli("ShowPackageStats", Guid.NewGuid().ToString()))));
            }
        }

        [Fact]
        public void RegisterServiceAndUnregisterKeepTheProtocolHandler()
        {
            using (new DaemonEnvironment())
            {
                // Register and Service both set the protocol handler's open command to the quoted
                // executable path followed by "%1".
                foreach (var verb in new[] { "Register", "Service" })
                {
                    Cli(verb);
                    using (var command = Registry.ClassesRoot.OpenSubKey(@"welrotec-svm-patch-daemon\shell\open\command"))
                    {
                        Assert.NotNull(command);
                        Assert.Equal("\"" + DaemonCli.ExePath + "\" \"%1\"", command.GetValue(null));
                    }
                }

                // Unregister removes the whole key, and running it again with the key already gone
                // must not throw.
                Cli("Unregister");
                Assert.Null(Registry.ClassesRoot.OpenSubKey("welrotec-svm-patch-daemon"));
                Cli("Unregister");
            }
        }

        [Fact]
        public void DumpConfigWritesTheConfigurationAsJson()
        {
            using (var env = new DaemonEnvironment())
            {
                // DumpConfig serializes the loaded configuration, so property names such as
                // AppCategory and SvmServer appear in the output.
                var dump = JObject.Parse(CliJson(env, "DumpConfig"));
                Assert.Equal("Welrotec Packages", (string)dump["AppCategory"]);
                Assert.Contains("SvmServer", dump.Properties().Select(p => p.Name));
            }
        }

        [Fact]
        public void ExecuteTasksRunsAFileOfTasksAgainstWsusOrOfflineWsus()
        {
            using (var env = new DaemonEnvironment())
            {
                var id = PublishOne(env);
                Assert.Contains(Wsus().GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == id);

                // Against the offline WSUS nothing reaches the server: the package stays.
                var delete = env.WriteFile("delete.json", new JObject { ["tasks"] = new JArray(DaemonEnvironment.Task("d", "delete_package", new JObject { ["package_id"] = id })) }.ToString());
                // The offline switch can be given positionally, as here, or by name as
                // /offlineWsus below.
                Cli("ExecuteTasks", delete, "true");
                Assert.Contains(Wsus().GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == id);

                // Named and set to false, the same task file now deletes the package on the
                // server.
                Cli("ExecuteTasks", delete, "/offlineWsus", "false");
                Assert.DoesNotContain(Wsus().GetUpdates().Cast<IUpdate>(), u => u.Id.UpdateId == id);
            }
        }

        [Fact]
        public void PollFilesWithTheOfflineServerHasNothingToReport()
        {
            using (new DaemonEnvironment())
            {
                // With the offline server, PollFiles prints nothing at all.
                Assert.Equal("", Cli("PollFiles", "true"));
            }
        }

        [Fact]
        public void ServiceCommandGoesToTheServiceControlManager()
        {
            using (new DaemonEnvironment())
            {
                // There is no service control manager here: ServiceController.GetServices is not
                // implemented on Mono; where it is, the daemon's service is not installed.
                var e = Unwrap(Assert.ThrowsAny<Exception>(() => Cli("ServiceCommand", "PollTasksNow")));
                Assert.True(e is NotImplementedException || e is NotSupportedException, e.ToString());
                // "Reboot" is not a command the verb accepts, so it fails during parsing, before
                // any service lookup.
                Assert.Throws<CliParseException>(() => Cli("ServiceCommand", "Reboot"));
            }
        }
    }

    /// <summary>
    /// Also runs an action on a value and returns that same value, so a side step fits inside an
    /// expression, as in the Scan test.
    /// </summary>
    internal static class TestExtensions
    {
        public static T Also<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
