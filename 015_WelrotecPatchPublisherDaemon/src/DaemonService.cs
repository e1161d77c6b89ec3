/*
 * Runs the daemon as a Windows service. OnStart creates a cancellation source, a service provider
 * bound to its token, and a worker thread whose ServiceMain blocks on PollSvmIndefinitely. That
 * loop repeats until the token is cancelled: it prunes the file cache, waits out the poll period,
 * uploads newly signed packages when a WSUS connection exists, fetches and executes SVM tasks,
 * then saves the settings. OnStop cancels the token and joins the worker. While the loop runs,
 * OnCustomCommand lets a service controller toggle file logging, cut the current wait short, clear
 * the cache or fail all pending tasks.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Svm;
using Welrotec.PatchPublisher.Daemon.Tasks;

namespace Welrotec.PatchPublisher.Daemon
{
    public class DaemonService : ServiceBase
    {
        /// <summary>
        /// Cancelled only by OnStop. Its token goes to the service provider and is checked by the
        /// polling loop, so one Cancel ends both.
        /// </summary>
        private CancellationTokenSource cancelSource;
        /// <summary>
        /// Linked child of cancelSource, used only for the wait in NextPoll. A cancelled source
        /// cannot be reset, so PollTasksNow replaces it after each Cancel.
        /// </summary>
        private CancellationTokenSource cancelPollDelay;
        private Thread taskThread;
        private IServiceProvider services;

        /// <summary>
        /// Codes start at 128 because Windows hands custom service control codes from 128 to 255 to
        /// OnCustomCommand; lower values are reserved by the system.
        /// </summary>
        public enum CustomCommand
        {
            EnableLogging = 128,
            DisableLogging = 129,
            PollTasksNow = 130,
            ReloadConfig = 131,
            ClearCache = 132,
            FlushTasks = 133
        }

        public DaemonService()
        {
            ServiceName = DaemonConstants.ServiceName;
        }

        protected override void OnStart(string[] args)
        {
            // Start monitoring cancel events.
            cancelSource = new CancellationTokenSource();
            // Because this source is linked, it is also cancelled when cancelSource is, so a stop
            // request ends a pending poll wait too.
            cancelPollDelay = CancellationTokenSource.CreateLinkedTokenSource(cancelSource.Token);

            // Create service provider container with cancellation token.
            services = new DaemonServiceProvider(cancelSource.Token);
            
            // Write process config info after log mode is initialized.
            DaemonLogger.Log.ConfigStart(DaemonConstants.Version);

            // Keep this until the end - on a separate thread.
            taskThread = new Thread(ServiceMain);
            // The provider goes in as the thread argument, and ServiceMain casts it back to
            // IServiceProvider.
            taskThread.Start(services);
            base.OnStart(args);
        }

        protected override void OnStop()
        {
            DaemonLogger.Log.Trace("Service stop requested");
            cancelSource.Cancel();
            // Join waits for whichever thread taskThread names at this moment, including one
            // started by the restart branch in PollSvmIndefinitely. ConfigEnd is therefore logged
            // only after that loop has seen the cancellation.
            taskThread.Join();
            DaemonLogger.Log.ConfigEnd(DaemonConstants.Version);
            base.OnStop();
        }

        protected override void OnCustomCommand(int command)
        {
            base.OnCustomCommand(command);
            switch ((CustomCommand)command)
            {
                case CustomCommand.EnableLogging:
                    // GetService caches the instance it first resolves, so this flips Enabled on
                    // that same object. While Enabled is false, Write returns before formatting
                    // anything.
                    services.GetService<FileEventListener>().Enabled = true;
                    DaemonLogger.Log.ServiceLoggingEnabled();
                    break;
                case CustomCommand.DisableLogging:
                    // The message is logged before disabling, while the file listener still
                    // accepts events, just as enabling comes before its message above.
                    DaemonLogger.Log.ServiceLoggingDisabled();
                    services.GetService<FileEventListener>().Enabled = false;
                    break;
                case CustomCommand.PollTasksNow:
                    DaemonLogger.Log.ServicePollTasksNow();
                    // Cancelling ends the Task.Delay in NextPoll at once. NextPoll swallows the
                    // exception and the loop polls immediately.
                    cancelPollDelay.Cancel();
                    cancelPollDelay = CancellationTokenSource.CreateLinkedTokenSource(cancelSource.Token);
                    break;
                case CustomCommand.ReloadConfig:
                    DaemonLogger.Log.ServiceReloadConfig();
                    break;
                case CustomCommand.ClearCache:
                    DaemonLogger.Log.ServiceClearCache();
                    // A cutoff of the current time removes every entry that exists now, not only
                    // expired ones.
                    services.GetService<IFileCache>().RemoveEntriesCreatedBefore(DateTimeOffset.UtcNow);
                    break;
                case CustomCommand.FlushTasks:
                    DaemonLogger.Log.ServiceFlushTasks();
                    var api = services.GetService<ISvmApi>();
                    // This runs on the service control thread and blocks until the task list and
                    // each status update have finished. Every listed task is marked Failed with
                    // the same text.
                    var tasks = api.GetTasksAsync();
                    tasks.Wait();
                    foreach (var task in tasks.Result.Tasks)
                        api.UpdateTaskAsync(task, Serialization.DaemonTaskStatus.Failed, "flushing tasks").Wait();
                    break;
            }
        }

        // This is the main entry point for the daemon service.
        private void ServiceMain(object localServices)
        {
            // Called here, the async method runs synchronously up to its first await, then returns
            // the task that tracks the rest.
            var task = PollSvmIndefinitely((IServiceProvider)localServices);
            try
            {
                // Waits until the polling task has finished, including any work in progress at stop.
                task.Wait();
            }
            catch (OperationCanceledException)
            {
                // Ignore - This happens after stopping the service through the OnStop command
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.UnhandledException(ex, true);
            }
            if (task.Exception != null)
                DaemonLogger.Log.UnhandledException(task.Exception, true);
        }

        private async Task PollSvmIndefinitely(IServiceProvider localServices)
        {
            try
            {
                var svm = localServices.GetService<ISvmApi>();
                var config = localServices.GetService<IPatchPublisherSettings>();
                var cancelToken = cancelSource.Token;

                IFileCache cache = localServices.GetService<IFileCache>();
                IFileSigner signing = localServices.GetService<IFileSigner>();
                IDistributionService distributionService = localServices.GetService<IDistributionService>();

                // With no distribution system the exception reaches the general catch below, which
                // logs and rethrows it, so ServiceMain ends without polling.
                if (config.DistributionSystems == null || !config.DistributionSystems.Any())
                    throw new InvalidDataException("There is no Distribution Systems configured.");

                // Intune connection migration runs once, before the first poll, when any
                // configured system is Intune and either the database step is not done or its
                // encryption is still in progress.
                if (config.DistributionSystems != null 
                    && config.DistributionSystems.Any(x => x.DistributionType == DistributionSystemType.Intune) && (!config.IsDBOperationForIntuneDone || config.DBOperationForIntuneEncryptionDone == EncryptionStatus.CompletionInProgress))
                {
                    await Welrotec.PatchPublisher.Daemon.Svm.SaveIntuneConnectionToSvm.PerfromIntuneConnectionMigration(config, distributionService, svm);
                }                
                while (!cancelToken.IsCancellationRequested)
                {
                    // Each round drops cache entries older than CacheExpiry before it waits.
                    cache.RemoveEntriesCreatedBefore(DateTimeOffset.UtcNow - DaemonConstants.CacheExpiry);

                    await NextPoll(config);
                    // NextPoll swallows cancellation of its own wait, so this line turns a stop
                    // request into the OperationCanceledException handled below.
                    cancelToken.ThrowIfCancellationRequested();

                    if (config.HasWsusConnection())
                    {
                        // Offline we can simply remove the whole signing temp folder
                        // but within SVM we should delete the files only after upload 
                        // and clean the directory when the service starts.
                        foreach (var package in signing.GetNewSignedFiles())
                        {
                            try
                            {
                                // A failing upload is logged, and the next signed package is still
                                // tried.
                                await svm.PackageSignedAsync(package);
                            }
                            catch (SvmApiException ex)
                            {
                                DaemonLogger.Log.ApiFailedDuringTasks(ex);
                            }
                        }
                    }

                    try
                    {
                        // The time is stamped before the request, so the next wait counts from
                        // this attempt even when the fetch fails. SvmLastPollSuccess moves only
                        // when tasks arrive.
                        config.SvmLastPolled = DateTimeOffset.UtcNow;
                        var tasks = await svm.GetTasksAsync();
                        config.SvmLastPollSuccess = DateTimeOffset.UtcNow;
                        await DaemonWorkItem.ExecuteTasks(tasks, localServices);
                    }
                    catch (SvmApiException ex)
                    {
                        DaemonLogger.Log.ApiFailedDuringTasks(ex);
                    }
                    finally
                    {
                        // Settings, including both poll timestamps, are saved after every round,
                        // also when an exception is leaving the loop.
                        await DaemonSettings.Save(config);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Throws as a result from the ThrowIfCancellationRequested() this is a normal use case to stop the service
                DaemonLogger.Log.Trace("ServiceMain canceled");
            }
            catch (InvalidOperationException)
            {
                DaemonLogger.Log.Trace("Timeout occured");
                // The loop restarts on a fresh thread with the same provider, and the current task
                // then completes normally.
                taskThread = new Thread(ServiceMain);
                taskThread.Start(services);
            }
            catch (Exception ex)
            {
                // THROW so we can abort ALL the tasks!!
                DaemonLogger.Log.UnhandledException(ex, true);
                throw;
            }
        }

        private async Task NextPoll(IPatchPublisherSettings config)
        {
            // The override wins whenever it has a value.
            var period = config.SvmPollPeriodOverride ?? config.SvmPollPeriod;
            var nextPoll = config.SvmLastPolled + period;
            // For example, a 10 minute period with the last poll at 12:00:00 and now 12:03:00
            // waits 7 minutes. When the time has already passed, as when a round outlasts the
            // period, the next round starts at once.
            if (nextPoll > DateTimeOffset.UtcNow)
                try
                {
                    await Task.Delay(nextPoll - DateTimeOffset.UtcNow, cancelPollDelay.Token);
                }
                catch (OperationCanceledException)
                {
                    // Cancelled externally, stop waiting.
                }
        }
    }
}
