namespace Welrotec.PatchPublisher.Commands
{
    using System;
    using System.Threading.Tasks;
    using API.Distribution;
    using API.Svm;
    using Controls.Core;
    using Controls.Core.Commands;
    using Core;
    using Core.Model.Patch;
    using Core.Model.SPS;
    using Logging;
    using Services;
    using ViewModels;
    using Views.PatchManagement;

    /// <summary>
    /// Handles the ribbon's Agent Deployment and Custom Package buttons: each opens the SPS package
    /// wizard for a new, empty package of its kind, which the AgentDeployment or the Custom content
    /// builder (GetPackageContentBuilder) turns into the package when the wizard publishes.
    /// </summary>
    public class PackageWizardHandler : ICommandHandler<AgentDeployCommand>, ICommandHandler<CustomPackageCommand>
    {
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IDistributionService distributionService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageBoxService;
        private readonly ILog logger;

        /// <summary>
        /// Initializes a new instance of PackageWizardHandler
        /// </summary>
        public PackageWizardHandler(ISvmService svmService, ISvmApiCacheService cacheService, IDistributionService distributionService,
            IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, ILog logger)
        {
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.distributionService = distributionService;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.logger = logger;
        }

        /// <summary>
        /// Opens the agent deployment package wizard.
        /// </summary>
        /// <param name="command">AgentDeployCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public Task HandleAsync(AgentDeployCommand command, string source)
            => this.ShowWizardAsync(command.EditorView, SpsPackageType.AgentDeployment);

        /// <summary>
        /// Opens the custom package wizard.
        /// </summary>
        /// <param name="command">CustomPackageCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public Task HandleAsync(CustomPackageCommand command, string source)
            => this.ShowWizardAsync(command.EditorView, SpsPackageType.Custom);

        /// <summary>
        /// The wizard's pages need the SVM login result (agent version, view solutions), so it is
        /// fetched first, as the agent deployment view does; without it (not signed in, session
        /// expired) the wizard does not open. No patch view is handed over: the package starts
        /// empty rather than from a grid row.
        /// </summary>
        private async Task ShowWizardAsync(IPatchPublisherToolView view, SpsPackageType packageType)
        {
            this.logger.Info($"Opening the {packageType} package wizard");
            var progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            view.SetProcessingStatus();
            SvmCheckLoginResult loginResult;
            try
            {
                loginResult = await new PatchUIHelper(view.GetToolSettings(), this.svmService, this.cacheService, progress).GetConfigureViewData();
            }
            finally
            {
                view.SetReadyStatus();
            }

            if (loginResult == null)
            {
                this.messageBoxService.ShowSessionExpiredError();
                return;
            }

            using (var wizard = new SpsPatchWizardForm(null, packageType, this.messagePublisher, this.messageBoxService, this.svmService,
                this.cacheService, view, this.distributionService) { SvmCheckLoginResult = loginResult })
            {
                // A first page that fails to load closes (and so disposes) the wizard.
                await wizard.LoadDefaultData();
                if (!wizard.IsDisposed)
                {
                    wizard.ShowDialog();
                }
            }
        }
    }
}
