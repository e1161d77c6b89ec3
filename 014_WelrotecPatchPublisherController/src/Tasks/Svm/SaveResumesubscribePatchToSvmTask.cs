/*
 * Resumes a VPM package subscription in SVM for the given patch view type and returns the client's
 * Response<SvmSubscriptionResult>. It reports one starting message and no completion message. The
 * client uses a token that is never cancelled, and any exception is logged and returned as a
 * Response with null Data and the exception in Error.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class SaveResumesubscribePatchToSvmTask
    {
        public async Task<Response<SvmSubscriptionResult>> ExecuteTaskAsync<T>(PatchViewType patchViewType, VpmPackageSubscriptionResumeRequestContext vpmPackageSubscriptionResumeRequestContext, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Invoking publish API");
                // A token constructed with false never signals cancellation.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
               return await svmClient.SaveResumeSubscriptionToSvm<SvmResult>(patchViewType, vpmPackageSubscriptionResumeRequestContext);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // The exception is kept in Error so the caller can inspect the cause without a
                // throw.
                return new Response<SvmSubscriptionResult>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }
    }
}
