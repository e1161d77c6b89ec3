namespace Welrotec.PatchPublisher.Commands
{
    using System;
    using System.Threading.Tasks;
    using API.Patch;
    using Constants;
    using Controls.Core;
    using Controls.Core.Commands;
    using Core;
    using Core.Settings;
    using Extensions;
    using Logging;
    using UsageTracker;

    /// <summary>
    /// SaveHandler
    /// </summary>
    public class SaveHandler : ICommandHandler<SaveCommand>
    {
        private readonly IPatchPublisherToolService patchToolService;
        private readonly IMessagePublisher messagePublisher;
        private readonly ILog logger;

        /// <summary>
        /// Initializes a new instance of SaveHandler
        /// </summary>
        /// <param name="patchToolService"> IPatchPublisherToolService</param>
        /// <param name="messagePublisher">IMessagePublisher</param>
        /// <param name="logger">ILog</param>
        public SaveHandler(IPatchPublisherToolService patchToolService, IMessagePublisher messagePublisher, ILog logger)
        {
            this.patchToolService = patchToolService;
            this.messagePublisher = messagePublisher;
            this.logger = logger;
        }

        /// <summary>
        /// HandleAsync
        /// </summary>
        /// <param name="command">SaveCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public async Task HandleAsync(SaveCommand command, string source)
        {
            // The view is marked in progress before the await and is always restored to ready and
            // completed afterwards, on success or failure.
            command.EditorView.HandleButtonStatus(ViewStatus.InProgress);
            this.logger.Info("Executing SaveCommand - Save");
            var progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            command.EditorView.SetProcessingStatus();
            // The SVM Connection view copies its groups only when the cursor leaves them, so what it
            // shows is taken first; the other views save through their own buttons.
            (command.EditorView.GetCurrentControl() as Views.ToolSettingsControl)?.SaveViewData();
            var response = await this.patchToolService.SaveAsync(command.EditorView.GetToolSettings(), progress);

            if (response.IsSuccess)
            {
                // Settings are reloaded only after a successful save. On failure ReloadSettings is
                // not called and the error is only logged.
                command.EditorView.ReloadSettings();
                Tracking.TrackEvent(TrackingConstants.PatchPublisherActions, TrackingConstants.Save, true);
            }
            else
            {
                // A failed save is only logged. Usage tracking records successful saves alone.
                response.Error.LogError();
            }

            command.EditorView.SetReadyStatus().LoadDefaultView();
            command.EditorView.SetReadyStatus();
            command.EditorView.HandleButtonStatus(ViewStatus.Completed);
        }
    }
}
