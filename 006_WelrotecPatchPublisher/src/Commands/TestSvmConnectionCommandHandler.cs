/*
 * Tests the SVM connection using what the editor view currently holds. The password is read from a
 * text box on the current control, not from the tool settings. A missing or empty password reports
 * two messages and returns before any status change. Otherwise the handler marks the view busy and
 * builds a test context from the settings plus that password. It then awaits the service and
 * restores the ready status, default view and buttons.
 */
namespace Welrotec.PatchPublisher.Commands
{
    using API.Svm;
    using Constants;
    using Controls.Core;
    using Controls.Core.Commands;
    using Core;
    using DevExpress.XtraEditors;
    using Extensions;
    using Logging;
    using System;
    using System.Threading.Tasks;
    using UsageTracker;

    /// <summary>
    /// TestSvmConnectionCommandHandler
    /// </summary>
    public class TestSvmConnectionCommandHandler : ICommandHandler<TestSvmConnectionCommand>
    {
        private readonly ISvmService svmService;
        private readonly IMessagePublisher messagePublisher;
        private readonly ILog logger;

        /// <summary>
        /// Initializes a new instance of TestSvmConnectionCommandHandler.
        /// </summary>
        /// <param name="svmService">ISvmService</param>
        /// <param name="messagePublisher">IMessagePublisher</param>
        /// <param name="logger">ILog</param>
        public TestSvmConnectionCommandHandler(ISvmService svmService, IMessagePublisher messagePublisher, ILog logger)
        {
            this.svmService = svmService;
            this.messagePublisher = messagePublisher;
            this.logger = logger;
        }

        /// <summary>
        /// HandleAsync
        /// </summary>
        /// <param name="command">TestSvmConnectionCommand</param>
        /// <param name="source">string</param>
        /// <returns>Task</returns>
        public async Task HandleAsync(TestSvmConnectionCommand command, string source)
        {
            var editorControl = command.EditorView.GetCurrentControl();

            var password = string.Empty;

            // The lookup walks by name to the group control and then to the text box. If either is
            // missing or is not a TextEdit, the password stays empty and the check below fails.
            var passwordTextEdit = editorControl.GetChildControlByName("groupControlSvmSettings")?.GetChildControlByName("textEditPassword") as TextEdit;
            if (passwordTextEdit != null)
            {
                password = passwordTextEdit.Text;
            }

            if (string.IsNullOrEmpty(password))
            {
                this.messagePublisher.ReportProgress("Invalid password!");
                this.messagePublisher.ReportProgress("Test connection failed!");
                return;
            }

            // Buttons switch to in-progress only after validation, so the early return above
            // leaves them as they were.
            command.EditorView.HandleButtonStatus(ViewStatus.InProgress);
            this.logger.Info("Test SVM Connection");
            // Progress reports from the service go to the message publisher; Progress<T> posts
            // them through the synchronization context captured when it is built here.
            var progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            command.EditorView.SetProcessingStatus();
            var response = await this.svmService.TestSvmConnection(this.CreateConnectionContext(command.EditorView.GetToolSettings(), password), progress);

            if (response.IsSuccess)
            {
                Tracking.TrackEvent(TrackingConstants.PatchPublisherActions, TrackingConstants.TestSvmConnection, true);
            }
            else
            {
                // A failed test is only logged; the view reset below runs after both outcomes.
                response.Error.LogError();
            }

            // SetReadyStatus returns the view so LoadDefaultView can be chained; the ready status
            // is then set again after the default view has loaded.
            command.EditorView.SetReadyStatus().LoadDefaultView();
            command.EditorView.SetReadyStatus();
            command.EditorView.HandleButtonStatus(ViewStatus.Completed);
        }

        private Core.Contexts.ISvmTestConnectionContext CreateConnectionContext(Core.Settings.IPatchPublisherSettings settings, string password)
        {
            // Only the scheme decides the secure flag, compared without regard to case, so "HTTPS"
            // and "https" both count; the on-prem flag comes from the server type setting.
            var conData = new Core.Contexts.ConnectionData(
                settings.SvmServer.Host,
                settings.SvmUser,
                password,
                settings.SvmServer.Scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase),
                settings.SvmServerType == Core.Model.Patch.SvmServerType.OnPrem);
            var proxy = new Core.Contexts.ConnectionProxy(settings.ProxyHost, settings.ProxyPort, settings.ProxyUsername, settings.ProxyPassword);

            return new Core.Contexts.SvmTestConnectionContext(conData, proxy);
        }
    }
}
