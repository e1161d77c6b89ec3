/*
 * Runs the tool upgrade through the patch tool service, writes each progress message to the
 * injected log, and records a usage event when the upgrade reports success.
 */
using Welrotec.PatchPublisher.API.Patch;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Services
{
    public class ToolUpgradeService : IToolUpgradeService
    {
        private readonly IPatchPublisherToolService patchToolService;
        private readonly ILog logger;

        public ToolUpgradeService(IPatchPublisherToolService patchToolService, ILog logger)
        {
            this.patchToolService = patchToolService;
            this.logger = logger;
        }

        /// <summary>
        /// Every exception is caught and logged, so the returned task completes normally and
        /// callers cannot tell a failed upgrade from a successful one.
        /// </summary>
        public async Task HandleUpgrade()
        {
            try
            {
                logger.Info("Executing Tool Upgrade.");
                var progress = new Progress<ProgressData>(LogProgress);
                var result = await patchToolService.UpgradeTool(progress);
                // A false Data value means the upgrade did not succeed, so its Error is logged and
                // no usage event is tracked.
                if (result.Data)
                {
                    UsageTracker.Tracking.TrackEvent("SVM Patch Publisher Actions", "ToolUpgrade", true);
                }
                else
                {
                    result.Error.LogError();
                }
                logger.Info("Completed Tool Upgrade.");
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
        } //~ end-of-HandleUpgrade

        /// <summary>
        /// Returns true only when the file service's current version exactly equals the version
        /// read from the registry.
        /// </summary>
        private bool IsLatestVersion()
        {
            return FileService.GetCurrentVersion() == RegistryService.GetRegVersion();
        }

        private void LogProgress(ProgressData progress)
        {
            logger.Info(progress.DisplayMessage);
        }

    } //~ end-of-ToolUpgradeService
} //~ end-of-namespace
