/*
 * Prepares a package for signing. It downloads the package file (skipped for uninstall packages)
 * and, when an SPS script is given, wraps that file and any additional files into an installer.
 * IFileSigner then builds a cabinet, and the intermediate and final locations are returned as UNC
 * paths where NetApi can resolve them. BuildCabAsync is static and takes the task and data
 * explicitly, so it can run without a SignPackageWorkItem instance.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Microsoft.Deployment.Compression.Cab;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Interop;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    internal class SignPackageWorkItem : DaemonWorkItem
    {
        private readonly SignPackageTaskData data;

        public SignPackageWorkItem(TaskResponse response) : base(response)
        {
            GetData(out data);
        }

        public override Task<TaskResult> ExecuteAsync(IServiceProvider services)
        {
            return BuildCabAsync(services, Response, data);
        }

        public static async Task<TaskResult> BuildCabAsync(IServiceProvider services, TaskResponse task, SignPackageTaskData data)
        {
            IFileCacheEntry file = null;

            // An uninstall package does not reference a file package
            if (data.SpsPackageType != SpsPackageType.Uninstall)
            {
                // Get the file from the server.
                file = await DownloadFileAsync(services, data.PackageUri, task.TaskId,
                    data.PackageGuid, data.PackageFilename, data.PackageSha1Hash, data.PackageMd5Hash);
            }

            // Check for an SPS script and build a sps based installer if needed.
            if (data.SpsScript != null)
            {
                var cache = services.GetService<IFileCache>();
                var additionalFiles = new List<IFileCacheEntry>();
                // An additional package with a local path is copied into the cache with
                // CacheConflict.Reuse. Any other is downloaded and hash-checked like the main
                // file. All of them are filed under the main package GUID.
                foreach (var additional in data.AdditionalPackages)
                {
                    if (string.IsNullOrWhiteSpace(additional.PackageLocalPath))
                    {
                        additionalFiles.Add(await DownloadFileAsync(services, additional.PackageUri, task.TaskId, data.PackageGuid, additional.PackageFilename,
                                            additional.PackageSha1Hash, additional.PackageMd5Hash));
                    }
                    else
                    {
                        additionalFiles.Add(cache.CopyLocalFile(additional.PackageLocalPath,
                            new FileCacheOptions(task.TaskId, data.PackageGuid, additional.PackageFilename, conflict: CacheConflict.Reuse)));
                    }
                }

                // Replaces file with the built installer when the script has text. With an empty
                // script, the downloaded file, or null for an uninstall, passes through unchanged.
                file = BuildSpsFile(services, task, data.PackageGuid, data.SpsScript, file, additionalFiles);
            }

            // Null here comes from an uninstall whose script is missing or empty, because every
            // other path downloads or builds a file.
            if (file == null)
            {
                throw new WorkExecutionException("No package file found.");
            }

            // Build the package
            var fileSigner = services.GetService<IFileSigner>();
            var result = fileSigner.BuildCab(file, data.PackageGuid);

            var taskResult = TaskResult.FromData(
                new
                {
                    intermediatePath = GetUncPath(result.IntermediatePath),
                    finalDir = GetUncPath(result.FinalDir)
                },
                DaemonTaskStatus.Complete);

            // Return the path to the cabinet file that was built.
            return taskResult;
        }

        private static string GetUncPath(string localPath)
        {
            // Returns the local path unchanged when NetApi gives null.
            return NetApi.GetUncPath(localPath) ?? localPath;
        }
    }
}
