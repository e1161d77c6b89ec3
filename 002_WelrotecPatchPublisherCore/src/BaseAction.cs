/*
 * Holds the log service and progress sink that derived actions share. PostMessage wraps a message
 * and error flag in a new ProgressData, keeps it as the latest report and sends it through the
 * progress sink.
 */
using System;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core.Extensions;

namespace Welrotec.PatchPublisher.Core
{
    public abstract class BaseAction
    {
        protected readonly IProgress<ProgressData> Progress;
        private ProgressData progressData;

        protected readonly ILog LogService;

        protected BaseAction(ILog logService, IProgress<ProgressData> progress)
        {
            this.progressData = new ProgressData();
            this.Progress = progress;
            this.LogService = logService;
        }

        /// <summary>
        /// Sets only the log service, so Progress stays null.
        /// </summary>
        protected BaseAction(ILog logService)
        {
            this.LogService = logService;
        }

        protected void PostMessage(string message, bool isError = false)
        {
            this.progressData = new ProgressData()
            {
                Message = message,
                IsError = isError
            };

            this.Progress.Report(this.progressData);
        }
    }
}
