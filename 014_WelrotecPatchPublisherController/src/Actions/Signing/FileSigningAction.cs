using Welrotec.PatchPublisher.Controller.Tasks.Sign;
using Welrotec.PatchPublisher.Controller.Tasks.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Actions.Signing
{
    /// <summary>
    /// Action for Signing.
    /// </summary>
    public class FileSigningAction : BaseAction, IFileSigningAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSigningAction" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="progress">The progress.</param>
        public FileSigningAction(ILog logger, IProgress<ProgressData> progress)
            : base(logger, progress)
        {

        }

        /// <summary>
        /// Signs the file.
        /// </summary>
        /// <returns>Response result.</returns>
        public async Task<Response<string>> SignFile(Guid packageId)
        {
            // Only the package id is passed to the task: no settings, progress callback or null
            // check. A Guid cannot be null, but Guid.Empty is passed on unchecked.
            return await new FileSigningNonPluginTask().ExecuteTaskAsync(packageId);
        }

        /// <summary>
        /// File download from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<IFileCacheEntry>> DownloadFilesFromSvm(ISvmFileDownloadContext svmFileDownloadContext, IPatchPublisherSettings settings)
        {
            // Only the download context is checked; settings reach the task unchecked.
            svmFileDownloadContext.ThrowIfNull("Invalid context details.");
            // This uses the same download task and argument order as
            // SvmAction.DownloadFilesFromSvm.
            return await new DownloadFilesFromSvmTask().ExecuteTaskAsync(svmFileDownloadContext, settings, ReportMessage);
        }

        /// <summary>
        /// Report message to client
        /// </summary>
        /// <param name="message">The data.</param>
        private void ReportMessage(string message)
        {
            // Messages go out with false as PostMessage's second argument, the same as in
            // SvmAction.
            PostMessage(message, false);
        }
    }
}
