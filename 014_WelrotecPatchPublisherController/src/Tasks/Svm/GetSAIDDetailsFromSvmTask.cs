/*
 * Fetches SAID view details from the SVM server for a given ISvmPatchSAIDViewRequestContext,
 * returning an SvmDataResult of a caller-chosen type T. ExecuteTaskAsync sends a start message,
 * awaits the public GetSAIDInfoByType, and reports completion or failure. GetSAIDInfoByType
 * creates a new SvmClient, and on any exception it logs and returns a Response carrying the
 * exception in Error. The outer catch returns the same kind of error response but does not log.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetSAIDDetailsFromSvmTask
    {
        public async Task<Response<SvmDataResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings,
          ISvmPatchSAIDViewRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching SAID information from SVM started.");

                var response = await GetSAIDInfoByType<T>(settings, requestContext);

                // The test is on the Response itself, so the helper's non-null error response
                // still produces the completed text. Callers must read Error to detect failure.
                reportMessage(response != null
                    ? "Fetching SAID information from SVM completed."
                    : "Fetching SAID information from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This handles exceptions from this method's own steps, such as a null
                // reportMessage, and does not log them.
                return new Response<SvmDataResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetSAIDInfoByType<T>(IPatchPublisherSettings settings, ISvmPatchSAIDViewRequestContext requestContext)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The request context is passed through unchanged, so filtering and paging, if
                // any, are decided by the context and the client.
                var response = await svmClient.GetSAIDDetailsFromSVM<T>(requestContext);
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // This response is built with the parameterless Response constructor; the
                // exception travels in Error.
                return new Response<SvmDataResult<T>>() { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
      
    }
}
