/*
 * Carries out a server request either to update the daemon or to stop it polling for updates. The
 * constructor reads the task payload once. With no URL, ExecuteAsync overrides server polling for
 * the current version with a maximum interval and reports "sleep". Otherwise it downloads the
 * installer through the file cache and checks its SHA-1 when required. It then starts msiexec or
 * the executable without waiting and reports "upgrade".
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    class UpdateDaemonWorkItem : DaemonWorkItem
    {
        private readonly UpdateTaskData data;

        public UpdateDaemonWorkItem(TaskResponse response) : base(response)
        {
            // The payload is read once here, and all later steps use this copy.
            GetData(out data);
        }

        public override async Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            var url = data.UpdateUrl;
            if (url == null)
            {
                var settings = services.GetService<IPatchPublisherSettings>();

                // TimeSpan.MaxValue is passed as the polling interval for the running version, so
                // this version is told to stop checking back.
                settings.OverrideSvmPoll(DaemonConstants.Version, TimeSpan.MaxValue);
            }
            else
            {
                var cache = services.GetService<IFileCache>();

                IFileCacheEntry result;
                try
                {
                    // Only ArgumentException and HttpRequestException are turned into
                    // WorkExecutionException that names the URL. Any other failure passes through
                    // unchanged.
                    result = await cache.GetFileAsync(new FileCacheOptions(new Uri(url), null, null));
                }
                catch (ArgumentException e)
                {
                    throw new WorkExecutionException("Unable to download: " + data.UpdateUrl, e);
                }
                catch (HttpRequestException e)
                {
                    throw new WorkExecutionException("Unable to download: " + data.UpdateUrl, e);
                }

                // The hash check is skipped only for an HTTPS URL with no expected hash. A plain
                // http URL always needs a match, and a given hash is always checked. The match
                // ignores case.
                var hashRequired = !url.StartsWith("https:", StringComparison.InvariantCultureIgnoreCase) || !string.IsNullOrEmpty(data.Hash);
                if (hashRequired && !string.Equals(result.Sha1Hash, data.Hash, StringComparison.OrdinalIgnoreCase))
                {
                    throw new WorkExecutionException($"Update hash '{result.Sha1Hash}' doesn't match expected hash '{data.Hash}'");
                }

                // The original file name is preferred over the cache path when picking the
                // installer type. The ordinal comparisons below are case-sensitive, so ".MSI" ends
                // up as an unknown type.
                var extension = Path.GetExtension(result.OriginalName ?? result.LocalPath);
                var msiexec = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe");

                if (extension == ".msi")
                {
                    // /i installs an MSI and /p applies an MSP patch. /qn suppresses the UI and
                    // REBOOT=ReallySuppress stops a restart. The process is started but not
                    // awaited.
                    Process.Start(msiexec, $"/i \"{result.LocalPath}\" /qn REBOOT=ReallySuppress");
                }
                else if (extension == ".msp")
                {
                    Process.Start(msiexec, $"/p \"{result.LocalPath}\" /qn REBOOT=ReallySuppress");
                }
                else if (extension == ".exe")
                {
                    // Executables get only "/silent". Neither their exit code nor msiexec's is
                    // checked.
                    Process.Start(result.LocalPath, "/silent");
                }
                else
                {
                    throw new WorkExecutionException($"Unknown update installer type '{result.OriginalName}'");
                }
            }

            // The reported action records which branch ran: "sleep" with no URL, "upgrade" once an
            // installer has started.
            return await TaskResult.FromDataAsync(
                new UpdateTaskUpdate
                {
                    Action = url == null ? "sleep" : "upgrade",
                }, DaemonTaskStatus.Complete);
        }
    }
}
