/*
 * Saves a patch subscription to SVM for the given patch view type, passing the
 * ISupportPatchSubscription through to SvmClient, and returns its Response<T>. Only a starting
 * message is reported. Any exception is logged and returned as a Response with default(T) Data and
 * the exception in Error.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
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
    public class SaveSubscribePatchToSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(PatchViewType patchViewType, IPatchPublisherSettings settings, ISupportPatchSubscription supportPatchSubscription, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Invoking publish API");
                // A token constructed with false is never cancelled, so the call runs until it
                // completes or fails.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
               return await svmClient.SavePatchSubscriptionToSvm<T>(patchViewType, supportPatchSubscription);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // default(T) is null only for reference types.
                return new Response<T>(data: default(T))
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
