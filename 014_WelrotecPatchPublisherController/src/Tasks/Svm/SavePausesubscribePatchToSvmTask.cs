/*
 * Sends a package subscription pause request to SVM through SvmClient and returns the client's
 * response unchanged. When anything throws, it logs the exception and returns a null-data response
 * carrying it as Error.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class SavePausesubscribePatchToSvmTask
    {
        public async Task<Response<SvmSubscriptionResult>> ExecuteTaskAsync<T>(PatchViewType patchViewType, VpmPackageSubscriptionPauseRequestContext vpmPackageSubscriptionPauseRequestContext, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Invoking publish API");
                // A fresh client is built for each call from the settings; a default
                // CancellationToken can never be cancelled, so the request runs until it completes
                // or fails.
                SvmClient svmClient = new SvmClient(settings, new CancellationToken());
                var response = await svmClient.SavePauseSubscriptionToSvm<SvmSubscriptionResult>(patchViewType, vpmPackageSubscriptionPauseRequestContext);
                return response;
            }
            catch (Exception ex)
            {
                // Logged here because the caller receives only the wrapped Error, not the thrown
                // exception.
                Logging.Logging.Logger.LogException(ex);
                return new Response<SvmSubscriptionResult>(null)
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
