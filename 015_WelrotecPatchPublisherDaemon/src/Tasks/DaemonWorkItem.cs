/*
 * Turns each task the server sends into a work item, runs it, and reports the outcome back through
 * ISvmApi. It also holds the download and SPS build helpers that the work items share.
 * ExecuteTasks walks the list in order: FromTaskResponse picks a subclass by TaskType, and that
 * subclass's constructor reads its payload through GetData. ExecuteAsync then does the work, and
 * the status, data and reason it returns are sent back with UpdateTaskAsync. Parse failures,
 * unknown types and thrown failures are all reported as Failed, and when StopTasksOnFailure is set
 * the remaining tasks are skipped. DownloadFileAsync fetches a file into the IFileCache and checks
 * its hash, and the BuildSpsFile overloads run sps.exe from the application directory to wrap a
 * script, a file and extra files into an installer.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Svm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Daemon.Wsus;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    /// <summary>
    /// Function to be performed in response to requests from the server.
    /// </summary>
    internal abstract class DaemonWorkItem
    {
        /// <summary>
        /// JSON representation of the work request.
        /// </summary>
        protected readonly TaskResponse Response;

        /// <summary>
        /// HashCode for downloaded file
        /// </summary>
        private static string downloadedFileHash;

        /// <summary>
        /// HashCode for package
        /// </summary>
        private static string packageHash;

        /// <summary>
        /// Unique ID of this work item. Used as task ID when reporting status.
        /// </summary>
        public string Id => Response.TaskId;

        /// <summary>
        /// The type of this work item. Used to determine work to be done.
        /// </summary>
        public TaskType Type => Response.TaskType;

        /// <summary>
        /// Perform the function described by this work item.
        /// </summary>
        /// <param name="services"></param>
        /// <returns></returns>
        /// <exception cref="WorkException"></exception>
        /// <exception cref="WorkExecutionException"></exception>
        public abstract Task<TaskResult> ExecuteAsync(IServiceProvider services);

        /// <summary>
        /// Runs before the subclass constructor body, so Response is already set when each subclass
        /// calls GetData there.
        /// </summary>
        protected DaemonWorkItem(TaskResponse response)
        {
            Response = response;
        }

        /// <summary>
        /// Converts the task's data payload to T with Newtonsoft's ToObject. A missing payload
        /// throws WorkException, which ExecuteTasks logs by message only; a payload that cannot be
        /// converted throws Newtonsoft's own exception and is logged in full.
        /// </summary>
        protected void GetData<T>(out T data)
        {
            if (Response.Data == null)
            {
                throw new WorkException("JSON missing property \"data\".");
            }

            data = Response.Data.ToObject<T>();
        }

        /// <summary>
        /// Execute the requested list of work.
        /// </summary>
        /// <param name="tasks"></param>
        /// <param name="services"></param>
        /// <returns></returns>
        /// <exception cref="WorkException"></exception>
        /// <exception cref="WorkExecutionException"></exception>
        public static async Task ExecuteTasks(TasksResponse tasks, IServiceProvider services)
        {
            // Services are resolved once per batch and reused for every task in it.
            var config = services.GetService<IPatchPublisherSettings>();
            var svm = services.GetService<ISvmApi>();

            foreach (var taskData in tasks.Tasks)
            {
                //deserialize returned tasks
                DaemonWorkItem task;

                // Constructing a work item parses its payload, so a bad payload surfaces here
                // rather than during execution.
                try
                {
                    task = FromTaskResponse(taskData);
                }
                catch (Exception e)
                {
                    // This is an exact type comparison, so a type derived from WorkException takes
                    // the other branch and is logged with its full exception.
                    if (e.GetType() == typeof(WorkException))
                    {
                        DaemonLogger.Log.TaskGarbled(taskData.TaskId, e.Message);
                    }
                    else
                    {
                        DaemonLogger.Log.TaskGarbled(taskData.TaskId, e);
                    }
                    // We were unable to parse this task, so report it as failed.
                    await svm.UpdateTaskAsync(taskData, DaemonTaskStatus.Failed, e.Message);
                    // The report above is outside any try, so an exception while sending it leaves
                    // this method. Otherwise the flag decides between ending the batch and moving
                    // on to the next task.
                    if (config.StopTasksOnFailure)
                    {
                        return;
                    }

                    continue;
                }

                DaemonLogger.Log.Trace($"Processing response {task.Id} of type {task.Type} ({task.GetType().Name})");

                var unknown = task as UnknownWorkItem;

                // FromTaskResponse returns UnknownWorkItem for any TaskType it has no case for.
                // Such an item is never executed; it is only reported as unsupported, with its raw
                // type text logged.
                if (unknown != null)
                {
                    DaemonLogger.Log.TaskUnknown(task.Id, task.Response.RawTaskType);
                    // Unlike the other reports, an API failure here is only logged, so the loop
                    // can still reach the next task.
                    try
                    {
                        await svm.UpdateTaskAsync(taskData, DaemonTaskStatus.Failed, "unsupported");
                    }
                    catch (SvmApiException e)
                    {
                        DaemonLogger.Log.ApiFailedDuringTasks(e);
                    }

                    if (config.StopTasksOnFailure)
                    {
                        return;
                    }

                    continue;
                }

                try
                {
                    DaemonLogger.Log.TaskExecuting(task.Id, task.Type);
                    // A work item may also report failure by returning a Failed result instead of
                    // throwing. That result is sent back like any other and never triggers
                    // StopTasksOnFailure, which is checked only in the catch blocks.
                    var result = await task.ExecuteAsync(services);
                    DaemonLogger.Log.TaskComplete(task.Id, result.Status);
                    await svm.UpdateTaskAsync(taskData, result.Status, result.Data, reason: result.Reason);
                }
                catch (WorkException e)
                {
                    // Only the message of a WorkException is sent back. The report is outside the
                    // try, so if sending it fails, the exception leaves the method.
                    DaemonLogger.Log.TaskFailed(task.Id, e);
                    await svm.UpdateTaskAsync(taskData, DaemonTaskStatus.Failed, e.Message);
                    if (config.StopTasksOnFailure)
                    {
                        return;
                    }
                }
                catch (SvmApiException)
                {
                    // An SvmApiException, whether from ExecuteAsync or from reporting the result,
                    // is not reported for this task; it ends the batch and reaches the caller.
                    throw;
                }
                catch (Exception e)
                {
                    DaemonLogger.Log.TaskFaulted(task.Id, e);
                    // Any other exception is reported as Failed, with its message and type name as
                    // uncompressed data and the reason "faulted".
                    await svm.UpdateTaskAsync(taskData, DaemonTaskStatus.Failed, new {message = e.Message, exception = e.GetType().Name}, DataCompression.None, "faulted");
                    if (config.StopTasksOnFailure)
                    {
                        // break leaves the loop; with nothing after the loop, this has the same
                        // effect as the return used in the other branches.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Return an initialized instance of an object derived from DaemonWorkItem, described by the provided
        /// item struct.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private static DaemonWorkItem FromTaskResponse(TaskResponse response)
        {
            // Each constructor parses its payload via GetData, so this switch can throw. Any
            // TaskType without a case yields UnknownWorkItem rather than an error.
            switch (response.TaskType)
            {
                case TaskType.UpdateDaemon:
                    return new UpdateDaemonWorkItem(response);
                case TaskType.GetGroups:
                    return new GetGroupsWorkItem(response);
                case TaskType.GetInfoPackage:
                    return new GetPackageInfoWorkItem(response);
                case TaskType.GetInfoAllPackages:
                    return new GetAllPackageInfoWorkItem(response);
                case TaskType.PublishPackage:
                    return new PublishPackageWorkItem(response);
                case TaskType.ApprovePackage:
                    return new ApprovePackageWorkItem(response);
                case TaskType.DeployAgent:
                    return new DeployAgentWorkItem(response);
                case TaskType.DeletePackage:
                    return new DeletePackageWorkItem(response);
                case TaskType.SignPackage:
                    return new SignPackageWorkItem(response);
                default:
                    return new UnknownWorkItem(response);
            }
        }

        /// <summary>
        /// Downloads uri into the file cache under the given task and category, with
        /// CacheConflict.Replace, then checks the file against the expected hash. An
        /// HttpRequestException during the download becomes a WorkExecutionException.
        /// </summary>
        protected static async Task<IFileCacheEntry> DownloadFileAsync(IServiceProvider services, Uri uri, string taskid,
            Guid? category, string filename, string hash, string md5)
        {
            var cache = services.GetService<IFileCache>();

            if (string.IsNullOrWhiteSpace(filename))
            {
                filename = uri.Segments.Last();
            }

            IFileCacheEntry file;

            try
            {
                file = await cache.GetFileAsync(new FileCacheOptions(uri, taskid, category, filename, conflict: CacheConflict.Replace));
            }
            catch (HttpRequestException e)
            {
                throw new WorkExecutionException($"Unable to download: {uri}", e);
            }

            // A non-empty SHA-1 hash takes priority and is compared with the file's SHA-1;
            // otherwise md5 is compared with the file's MD5. The chosen pair is stored in the
            // static fields before the comparison.
            if (string.IsNullOrEmpty(hash))
            {
                packageHash = md5;
                downloadedFileHash = file.Md5Hash.ToLowerInvariant();
            }
            else
            {
                packageHash = hash;
                downloadedFileHash = file.Sha1Hash.ToLowerInvariant();
            }

            // The check is skipped when no expected hash is known, when the filename contains
            // DaemonConstants.Csia, or when the URI scheme equals DaemonConstants.SchemeName. The
            // case-insensitive compare accepts expected hex in either case.
            if (!string.IsNullOrWhiteSpace(packageHash) &&
                !string.Equals(downloadedFileHash, packageHash, StringComparison.OrdinalIgnoreCase) &&
                !filename.Contains(DaemonConstants.Csia) &&
                uri.Scheme != DaemonConstants.SchemeName)
            {
                // The rejected file is removed from the cache before throwing, so it does not stay
                // there.
                cache.Remove(file);
                throw new WorkExecutionException("File hash '" + downloadedFileHash +
                                                 "' doesn't match expected hash '" + packageHash + "'");
            }

            return file;
        }

        /// <summary>
        /// Returns file unchanged when the script has no text. Otherwise it allocates a new cache
        /// entry, named sps.exe by default and renamed on conflict, and fills it by running the
        /// second overload against that entry's local path. script.Value is reached only after the
        /// null-conditional check has shown the script is present. For example, an uninstall passes
        /// file as null and gets back the built installer.
        /// </summary>
        protected static IFileCacheEntry BuildSpsFile(IServiceProvider services, TaskResponse task, Guid packageId, SpsScript? script, IFileCacheEntry file, IEnumerable<IFileCacheEntry> additionalFiles, string spsPkgFileName = "sps.exe")
        {
            if (!string.IsNullOrEmpty(script?.Script))
            {
                var cache = services.GetService<IFileCache>();

                return cache.AllocateFile(new FileCacheOptions(task.TaskId, packageId, spsPkgFileName, conflict: CacheConflict.Rename), e =>
                {
                    DaemonWorkItem.BuildSpsFile(services, e.LocalPath, task.TaskId, packageId, script.Value.Script, script.Value.Type, file, additionalFiles);
                });
            }

            return file;
        }

        /// <summary>
        /// Writes the script into its own cache entry, then runs sps.exe with the stub for the
        /// script type so that the installer is written to spsBuildPath. Success is judged only by
        /// that file existing afterward; the exit code is not read.
        /// </summary>
        protected static void BuildSpsFile(IServiceProvider services, string spsBuildPath, string taskId, Guid packageId, string script, SpsScriptType? scriptType, IFileCacheEntry file, IEnumerable<IFileCacheEntry> additionalFiles)
        {
            DaemonLogger.Log.SpsBuilding(spsBuildPath);
            var cache = services.GetService<IFileCache>();
            var spsScript = cache.AllocateFile(new FileCacheOptions(taskId, packageId, SpsUtility.ScriptFile(scriptType), conflict: CacheConflict.Rename),
                                            f => File.WriteAllText(f.LocalPath, script));

            // sps.exe and the stub must sit in the application base directory. If either is
            // missing, the task fails before any process starts.
            var spsExeLocalPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sps.exe");
            if (!File.Exists(spsExeLocalPath))
            {
                throw new WorkExecutionException($"Could not find '{spsExeLocalPath}'.");
            }

            var spsStubFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SpsUtility.StubExeFile(scriptType));
            if (!File.Exists(spsStubFilePath))
            {
                throw new WorkExecutionException($"Could not find '{spsStubFilePath}'.");
            }
            // The argument order is: script-type switch, stub, output path, script path, main
            // file, then any additional files.
            IList<string> cmdLineArgs = new List<string>();
            cmdLineArgs.Add(SpsUtility.CmdLineArg(scriptType));
            cmdLineArgs.Add(spsStubFilePath);
            cmdLineArgs.Add(spsBuildPath);
            cmdLineArgs.Add(spsScript.LocalPath);
            cmdLineArgs.Add(file?.LocalPath);
            additionalFiles.ToList().ForEach(e => cmdLineArgs.Add(e.LocalPath));
            // Null or empty entries are dropped, which leaves out the missing main file of an
            // uninstall, and each remaining entry is wrapped in double quotes. With no main file
            // and no extras, the command gets four arguments.
            var p = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    FileName = spsExeLocalPath,
                    Arguments = string.Join(" ",
                        cmdLineArgs.Where(e => !string.IsNullOrEmpty(e))
                            .Select(e => $@"""{e}"""
                            )
                        ),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            p.Start();
            // Standard output is read to the end before waiting, so the child cannot block on a
            // full output pipe; the text itself is discarded.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (!File.Exists(spsBuildPath))
            {
                throw new WorkExecutionException($"Error building SPS package '{spsBuildPath}'.");
            }
        }
    }
}
