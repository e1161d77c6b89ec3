using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Infra;
using Microsoft.UpdateServices.Administration;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Runtime.Versioning;
using Welrotec.PatchPublisher.Daemon.Serialization;


namespace Welrotec.PatchPublisher.Daemon.CommandLine
{
    internal class DaemonCli
    {
        // Services must be instantiated before command line parsing can be started.
        // Note: scanning/updating require services, some utility verbs do not.
        private DaemonServiceProvider Services;

        [Named("o", "output"), Description("Save output to specified file")]
        public string outputFile { get; set; }

        /// <summary>
        /// Specify how output shouild be formatted.
        /// </summary>
        [Named("f", "format"), Description("Control JSON output format. Compress only works with /output.")]
        public OutputFormat? outputFormat { get; set; }

        /// <summary>
        /// Override the WSUS URI. Unless you're doing non-standard installations, you should
        /// not need to do this. Use cautiously.
        /// </summary>
        [Named(null, "wsus"), Description("Override the WSUS server")]
        public Uri WsusServerOverride { set => Services.OverrideWsusUri = value; }

        [Flags]
        enum Flags
        {
            None = 0,
            NoServices = 1,
        }

        [Flags]
        internal enum OutputFormat
        {
            Raw = 0, Indent = 1, Compress = 2,
        }

        /// <summary>
        /// Check if output format is set to Compress.
        /// </summary>
        public bool IsOutputCompressed => outputFormat?.HasFlag(OutputFormat.Compress) == true;


        /// <summary>
        /// Helper method for serializing and outputting data to a file or the console.
        /// </summary>
        /// <typeparam name="T">Datatype to serialize</typeparam>
        /// <param name="data">Data to output</param>
        private void OutputJson<T>(T data)
        {
            var serializer = JsonSerializer.Create();
            // Writes to stdout with ASCII encoding and leaveOpen true, so disposing the writer
            // never closes the console stream. Compression applies only when an output file is
            // given; with no file, Compress is ignored.
            using (var writer = string.IsNullOrWhiteSpace(outputFile)
                ? new StreamWriter(Console.OpenStandardOutput(), Encoding.ASCII, 4096, true)
                : IsOutputCompressed
                    ? new StreamWriter(new System.IO.Compression.GZipStream(new FileStream(outputFile, FileMode.Create), System.IO.Compression.CompressionMode.Compress))
                    : new StreamWriter(outputFile))
            using (var jwriter = new JsonTextWriter(writer))
            {
                // Standard output is ASCII, so text outside it is written as \uXXXX escapes.
                if (string.IsNullOrWhiteSpace(outputFile))
                    jwriter.StringEscapeHandling = StringEscapeHandling.EscapeNonAscii;
                // With no format given, output is indented. An explicit Raw (0) or a bare Compress
                // leaves it unindented, since neither carries the Indent bit.
                if ((outputFormat ?? OutputFormat.Indent).HasFlag(OutputFormat.Indent))
                    jwriter.Formatting = Formatting.Indented;
                serializer.Serialize(jwriter, data);
            }
        }


        public void Execute(TextWriter output, string[] args)
        {
            var parser = new CliParser<DaemonCli>("help", "?");
            var verb = parser.Parse(args);

            // Parsing yielded no verb, so nothing runs and no services are created. Guidance goes
            // to stderr so stdout stays free for JSON.
            if (verb.Verb == null)
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.Error.WriteLine("No action requested. Exiting.");
                Console.ResetColor();
                Console.Error.WriteLine();
                Console.Error.WriteLine("For usage information run:");
                Console.ForegroundColor = ConsoleColor.White;
                Console.Error.WriteLine("    " + ExeName + " help");
                Console.ResetColor();
                return;
            }

            // Help is printed before any logger or service provider exists, so usage works even
            // where the update server is unreachable.
            if (verb.IsUsage)
            {
                verb.Execute(this, Console.Out);
                return;
            }

            var logLevel = EventLevel.Informational;
            // A /cl value supplied on the command line replaces the Informational default for the
            // console listener.
            if (verb["/cl"] != null) logLevel = (EventLevel)verb["/cl"];

            // Verbs whose custom flags include NoServices run with Services null. Such a verb must
            // not call GetService, and setting /wsus would throw because the setter dereferences
            // Services.
            var noservices = (verb.CustomFlags & (int)Flags.NoServices) != 0;

            // The listener and the service provider are disposed in reverse order once the verb
            // returns, so console logging stays live while the provider shuts down.
            using (var consoleLogger = new WriterEventListener(logLevel, output))
            using (Services = noservices ? null
                : new DaemonServiceProvider(CancellationToken.None))
            {

                verb.Execute(this, Console.Out);

                // Clears the field before disposal so no later call on this instance reaches a
                // disposed provider. The using statement still disposes the instance it captured.
                Services = null;
            }
        }

        /// <summary>
        /// Returns the full path of the currently executing test host.
        /// Useful for creating URL handler registry entries that relaunch
        /// the process.
        /// </summary>
        /// <remarks>
        /// When testing with a debugger, if you attempt to call
        /// <see cref="Assembly.Location"/> against the test suite dll, it will
        /// fail. This is due to the debugger staging assemblies and executing
        /// them from a random temporary directory.
        /// <para>
        /// As such, when you need the path of a .exe, it is safest to instead
        /// use the currently executing dll.
        /// </para>
        /// </remarks>
        public static string ExePath => typeof(Program).Assembly.Location;

        /// <summary>
        /// The filename of the process without a path.
        /// </summary>
        public static string ExeName => Path.GetFileName(ExePath);

        /// <summary>
        /// Connect to the WSUS server and dump the computers and updates.
        /// </summary>
        [Verb("s", "Scan"), Description("Scan a WSUS server for data")]
        private void ScanWsus([Positional, Description("Specify the items to scan")] InteractiveScan scanType,
            [Named("u", "updates"), Description("Limit updates to the specified source")] UpdateSources updateSources = default(UpdateSources))
        {
            // None is undocumented and doubles as the unset value, so a scan with no explicit
            // items collects everything.
            if (scanType == InteractiveScan.None) scanType = InteractiveScan.All;
            var wsusApi = Services.GetService<Wsus.IWsusApi>();
            // Each section not requested is left null and is still serialized as a null property.
            // The JSON shape therefore never changes between scan types.
            var groupTree = scanType.HasFlag(InteractiveScan.Groups) ? wsusApi.GetTargetGroupsTree() : null;
            var computers = scanType.HasFlag(InteractiveScan.Machines) ? wsusApi.GetTargetComputers() : null;
            var updates = scanType.HasFlag(InteractiveScan.Updates) ? wsusApi.GetUpdates(updateSources) : null;
            var states = scanType.HasFlag(InteractiveScan.States) ? wsusApi.GetUpdateInstallationStatesByComputer(updateSources) : null;

            var data = new { groupTree, computers, updates, states };
            OutputJson(data);
        }

        [Flags]
        internal enum InteractiveScan
        {
            /// <summary>
            /// None is kept out of help output; ScanWsus treats it as All.
            /// </summary>
            [Undocumented] None = 0,
            Groups = 0b0001,
            Machines = 0b0010,
            Updates = 0b0100,
            States = 0b1000,
            /// <summary>
            /// All is the union of the four single-bit values (0b0001|0b0010|0b0100|0b1000 =
            /// 0b1111). Adding a new item means updating All as well.
            /// </summary>
            All = 0b1111,
        }

        /// <summary>
        /// Create a new publishing cert and load it into the WSUS Server.
        /// </summary>
        [Verb, Description("Create a WSUS publishing certificate")]
        private void NewCert()
        {
            var config = Services.GetService<IUpdateServer>().GetConfiguration();
            // The parameterless overload has the server create its own signing certificate.
            // Nothing is applied until Save is called.
            config.SetSigningCertificate();
            config.Save();
        }

        /// <summary>
        /// Load a pre-existing certificate file into the WSUS Server as the
        /// publishing cert
        /// </summary>
        [Verb, Description("Set the WSUS publishing certificate")]
        // pfxFile property is no longer optional. Password is still optional
        private void UseCert([Positional, Description("Path to private certificate")] string pfxFile,
            [Positional, Description("Password for accessing certificate")] string password = "")
        {
            var config = Services.GetService<IUpdateServer>().GetConfiguration();
            // An empty password is passed through as-is for PFX files that are not protected.
            config.SetSigningCertificate(pfxFile, password);
            config.Save();
        }

        [Verb(null, null, (int)Flags.NoServices), Undocumented, Description("Register the protocol handler, and event source")]
        private void Register()
        {
            using (var rk = Registry.ClassesRoot.CreateSubKey(DaemonConstants.UriScheme))
            {
                // The default value plus an empty "URL Protocol" value mark this key as a URL
                // scheme handler. The command below passes the whole URL as the single quoted
                // argument %1.
                rk.SetValue(null, "URL:welrotec-svm-patch-daemon");
                rk.SetValue("URL Protocol", "");
                using (var shell = rk.CreateSubKey("shell"))
                using (var open = shell.CreateSubKey("open"))
                using (var cmd = open.CreateSubKey("command"))
                {
                    cmd.SetValue(null, "\"" + ExePath + "\" \"%1\"");
                }
                using (var icon = rk.CreateSubKey("DefaultIcon"))
                {
                    // The ",1" suffix selects an icon by index from the executable's resources.
                    icon.SetValue(null, ExePath + ",1");
                }
            }

            // A source is created whenever either the log or the source is missing.
            // CreateEventSource creates the log too if it does not exist.
            if (!EventLog.Exists(DaemonConstants.EventLogName) || !EventLog.SourceExists(DaemonConstants.EventSourceName))
            {
                EventLog.CreateEventSource(DaemonConstants.EventSourceName, DaemonConstants.EventLogName);
            }
        }

        [Verb(null, null, (int)Flags.NoServices), Undocumented, Description("Register the service, protocol handler, and event source")]
        private void Service()
        {
            Register();
            // There are no additional steps needed to create the actual service, apart from
            // calling SCManager.CreateService. Deal with that outside and simply call the
            // /Register verb.
        }

        [Verb(null, null, (int)Flags.NoServices), Undocumented, Description("Unregister the protocol handler, service, and event source")]
        private void Unregister()
        {
            // Each removal is attempted on its own, and the expected "not present" exception is
            // swallowed. Unregister can therefore run repeatedly, or after a partial registration.
            UtilityFunctions.Catching<ArgumentException>(() => Registry.ClassesRoot.DeleteSubKeyTree(DaemonConstants.UriScheme));
            UtilityFunctions.Catching<InvalidOperationException>(() => EventLog.DeleteEventSource(DaemonConstants.EventSourceName));
            // The source is deleted before its log.
            UtilityFunctions.Catching<InvalidOperationException>(() => EventLog.Delete(DaemonConstants.EventLogName));
        }

        [Verb, Undocumented, Description("Create a svmpd.json configuration file, if missing")]
        private void InitConfig()
        {
        }

        [Verb, Undocumented, Description("Output the current configuration options")]
        private void DumpConfig()
        {
            var config = Services.GetService<IDaemonConfig>();

            var global = new Dictionary<string, string>();
            config.LogValues((name, value) => global[name] = value, true, true, true);

            OutputJson(global);
        }

        /// <summary>
        /// Output details about installation status of a package to the given group.
        /// </summary>
        /// <param name="packageId">The specific package ID to query</param>
        [Verb, Description("Get installation statistics for a package, by group")]
        private void ShowPackageStats([Positional, Description("ID of package")] Guid packageId,
            [Positional, Description("Optional revision of package")] int revision = 0)
        {
            var stats = Services.GetService<Wsus.IWsusApi>().GetPackageStatus(packageId, revision);
            OutputJson(stats);
        }

        /// <summary>
        /// Export the WSUS file. Should be used as a diagnostic for Welrotec SVM import errors
        /// </summary>
        /// <param name="path">Directory or File of where to export this file</param>
        /// <param name="packageId">Package Id of the update</param>
        /// <param name="revision">Revision number, for most packages this will be zero</param>
        [Verb, Undocumented, Description("Export the SDP metadata from a package")]
        private void ExportSDP([Positional, Description("Name of directory or file for export")] string path,
            [Positional, Description("ID of package")] Guid packageId,
            [Positional, Description("Optional revision of package")] int revision = 0)
        {
            var filename = Services.GetService<Wsus.IWsusApi>().ExportPackageMetadata(packageId, revision, path);
            Console.WriteLine($"Metadata for {packageId},{revision} saved to {filename}.");
        }

        [Verb(null, "Version", (int)Flags.NoServices), Description("Show version information")]
        private void ShowVersion()
        {
            var asm = GetType().Assembly;
            var version = asm.GetName().Version;
            var desc = asm.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
            var config = asm.GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration;
            var copyright = asm.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            var company = asm.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;

            Console.WriteLine($"{desc}: {version} {config}");
            Console.WriteLine(copyright);
        }

        [UrlHandler(DaemonConstants.UriScheme)]
        private void HandleUrl(Uri uri)
        {
            // On a URI with a custom scheme, LocalPath holds whatever follows the scheme. Only
            // "config" is recognised, and every other URI throws NotSupportedException.
            if (uri.Scheme == DaemonConstants.UriScheme && uri.LocalPath == "config")
            {
                var query = HttpUtility.ParseQueryString(uri.Query);
                throw new NotImplementedException();
            }

            throw new NotSupportedException();
        }

        [Verb, Undocumented, Description("Execute offline tasks described by a JSON file")]
        private async Task ExecuteTasks(string jsonFile, bool offlineWsus = false)
        {
            // Create a new services instance that does not use a TcpSvmApi, but an OfflineSvmApi
            using (var offlineServices = Services.Override<Svm.ISvmApi>(new Svm.OfflineSvmApi(jsonFile)))
            {
                // Work can be replayed against an offline update server as well, built from the
                // same overridden provider so both offline APIs share it.
                if (offlineWsus)
                    offlineServices.Override<Wsus.IWsusApi>(new Wsus.OfflineWsusApi(offlineServices, "OfflineWsusServer"));

                var api = offlineServices.GetService<Svm.ISvmApi>();

                // Get our work items
                var tasks = await api.GetTasksAsync();

                try
                {
                    await Daemon.Tasks.DaemonWorkItem.ExecuteTasks(tasks, offlineServices);
                }
                catch (Exception ex)
                {
                    // The exception is logged as unhandled and then rethrown, so the caller still
                    // sees the failure.
                    DaemonLogger.Log.UnhandledException(ex, true);
                    throw;
                }
            }
        }
        
        [Verb, Undocumented, Description("Scan for signed files")]
        private async Task PollFiles(bool offlineSvm = false)
        {
            // The offline API is constructed with no file here, unlike ExecuteTasks, which passes
            // the JSON path.
            var svm = !offlineSvm
                ? Services.GetService<Svm.ISvmApi>()
                : new Svm.OfflineSvmApi(null);

            var signer = Services.GetService<IFileSigner>();
            foreach (var file in signer.GetNewSignedFiles())
            {
                try
                {
                    // A failed API call for one file is logged and does not stop the remaining
                    // files. Any other exception type ends the loop.
                    await svm.PackageSignedAsync(file);
                }
                catch (Model.SvmApiException ex)
                {
                    DaemonLogger.Log.ApiFailedDuringTasks(ex);
                }
            }
        }
        
        [Verb(null, null, (int)Flags.NoServices), Description("Send the service a custom command")]
        private void ServiceCommand([Positional]DaemonService.CustomCommand command)
        {
            // Find the running service
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(DaemonConstants.ServiceName));
            if (service == null)
                throw new NotSupportedException("Welrotec Patch Publisher Daemon is not installed");

            // ExecuteCommand only reaches a running service, so other states are rejected here
            // with a clear message.
            if (service.Status != ServiceControllerStatus.Running)
                throw new NotSupportedException($"{nameof(ServiceCommand)} only supported when the service is running.");

            // Send it a command.
            service.ExecuteCommand((int)command);
        }

        /// <summary>
        /// This property is bound by the parser. Execute reads the level from the parsed "/cl"
        /// entry instead of from this property.
        /// </summary>
        [Named("cl"), Description("Set the level for console logging")]
        public EventLevel ConsoleLogLevel { get; set; } = EventLevel.Informational;
    }
}
