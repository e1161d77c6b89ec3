/*
 * Sends configure view request data to SVM through SvmClient.SaveStoreViewToSvm and returns the
 * client's Response<T>, where the caller chooses T. The public method reports start and end
 * messages around the private save. The save builds an SvmClient with a token that is never
 * cancelled and turns any exception into a logged Response whose Data is default(T) and whose
 * Error holds the exception. Failures therefore return as values instead of being thrown.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class SaveConfigureViewDataFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, ISvmPatchConfigureViewRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Getting Store View list from SVM started.");
                var response = await SaveStoreViewDataToSvm<T>(settings, requestContext, reportMessage);

                // The message is chosen only from Data being non-null.
                reportMessage(response.Data != null? "Getting Store view list from SVM completed." : "Getting Store view list from SVM failed.");
                return response;
            }
            catch (Exception ex)
            {
               // default(T) is null for reference types, so failure appears as null Data there.
               // The save catches its own exceptions, so this path sees only a throwing
               // reportMessage or a null response.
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

        private async Task<Response<T>> SaveStoreViewDataToSvm<T>(IPatchPublisherSettings settings, ISvmPatchConfigureViewRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false never signals cancellation.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings,cancellationToken);
              return await svmClient.SaveStoreViewToSvm<T>(requestContext);

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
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
