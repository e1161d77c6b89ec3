/*
 * Pauses a template package subscription in SVM for the given patch view type and returns the
 * client's Response<SvmSubscriptionResult>. One starting message is reported, and no completion
 * message follows. The client gets a token that is never cancelled. Any exception is logged and
 * returned as a Response with null Data and the exception in Error.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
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
    public class SaveTemplatePausesubscribePatchToSvmTask
    {
        public async Task<Response<SvmSubscriptionResult>> ExecuteTaskAsync<T>(PatchViewType patchViewType, TemplatePackageSubscriptionPauseRequestContext templatePackageSubscriptionPauseRequestContext, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Invoking publish API");
                // A token constructed with false never signals cancellation.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
               return await svmClient.SaveTemplatePauseSubscriptionToSvm<SvmSubscriptionResult>(patchViewType, templatePackageSubscriptionPauseRequestContext);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // Failure is returned as a value, so callers check Data or Error instead of
                // catching.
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
