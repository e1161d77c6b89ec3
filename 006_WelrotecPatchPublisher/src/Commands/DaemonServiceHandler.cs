namespace Welrotec.PatchPublisher.Commands
{
    using System;
    using System.Threading.Tasks;
    using API.Svm;
    using Constants;
    using Controls.Core;
    using Controls.Core.Commands;
    using Core;
    using Extensions;
    using Logging;
    using UsageTracker;
    using ViewModels;

    /// <summary>
    /// Handles the ribbon's two commands on the local daemon service: Restart Service and Force
    /// Check-in. Both go through ISvmService to the service control manager.
    /// </summary>
    public class DaemonServiceHandler : ICommandHandler<RestartServiceCommand>, ICommandHandler<SvmForceCheckInCommand>
    {
        private readonly ISvmService svmService;
        private readonly IMessagePublisher messagePublisher;
        private readonly ILog logger;

        /// <summary>
        /// Initializes a new instance of DaemonServiceHandler
        /// </summary>
        /// <param name="svmService">ISvmService</param>
        /// <param name="messagePublisher">IMessagePublisher</param>
        /// <param name="logger">ILog</param>
        public DaemonServiceHandler(ISvmService svmService, IMessagePublisher messagePublisher, ILog logger)
        {
            this.svmService = svmService;
            this.messagePublisher = messagePublisher;
            this.logger = logger;
        }

        /// <summary>
        /// Restarts (or starts) the daemon service, which then polls its tasks.
        /// </summary>
        /// <param name="command">RestartServiceCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public Task HandleAsync(RestartServiceCommand command, string source)
            => this.RunAsync(command.EditorView, "Executing RestartServiceCommand - " + source, this.svmService.RestartDaemonService, TrackingConstants.RestartService);

        /// <summary>
        /// Asks the running daemon service to poll its tasks now.
        /// </summary>
        /// <param name="command">SvmForceCheckInCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public Task HandleAsync(SvmForceCheckInCommand command, string source)
            => this.RunAsync(command.EditorView, "Executing SvmForceCheckInCommand - " + source, this.svmService.SvmCheckIn, TrackingConstants.SvmForceCheckIn);

        /// <summary>
        /// As SaveHandler: the view is busy while the service call runs and always returns to
        /// ready and completed, and usage tracking records successes alone.
        /// </summary>
        private async Task RunAsync(IPatchPublisherToolView view, string logLine, Func<IProgress<ProgressData>, Task<Response<bool>>> call, string trackingName)
        {
            view.HandleButtonStatus(ViewStatus.InProgress);
            this.logger.Info(logLine);
            IProgress<ProgressData> progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            view.SetProcessingStatus();
            try
            {
                var response = await call(progress);
                if (response.Data)
                {
                    Tracking.TrackEvent(TrackingConstants.PatchPublisherActions, trackingName, true);
                }
                else
                {
                    response.Error.LogError();
                    // The task reports the causes it finds itself (service not installed, not
                    // running); an exception it caught (no service control manager) would
                    // otherwise show nowhere but the log. It goes through the same progress, so
                    // that it follows the task's own lines.
                    if (response.Error?.Exception != null)
                    {
                        progress.Report(new ProgressData { Message = response.Error.Message, IsError = true });
                    }
                }
            }
            finally
            {
                view.SetReadyStatus();
                view.HandleButtonStatus(ViewStatus.Completed);
            }
        }
    }
}
