/*
 * Fetches SVM data of a caller-chosen type T, as described by an ISvmDataRequestContext, and
 * returns it wrapped in SvmDataResult<T>. ExecuteTaskAsync sends a start message, awaits the
 * private GetDataFromSvmByType, and then reports completion or failure depending on whether Data
 * is non-null. The helper creates an SvmClient per call, and on any exception it logs and returns
 * a Response with null Data and the exception in Error. The outer method uses the same error shape
 * but does not log.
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
    public class GetDataFromSvmTask
    {
        public async Task<Response<SvmDataResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, ISvmDataRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching data from SVM started.");
                // Every exception in the helper becomes null Data, so the Data check below covers
                // both an empty result and a failed request.
                var response = await GetDataFromSvmByType<T>(settings, requestContext, reportMessage);
                reportMessage(response.Data != null
                    ? "Fetching data from SVM completed."
                    : "Fetching data from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This is reached from this method's own steps, such as a null reportMessage or a
                // null Response from the client. Such exceptions are returned in Error without
                // being logged.
                return new Response<SvmDataResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }


        private async Task<Response<SvmDataResult<T>>> GetDataFromSvmByType<T>(IPatchPublisherSettings settings, ISvmDataRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // The client gets CancellationToken.None, so the fetch runs to completion or
                // failure without outside cancellation.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                return await svmClient.GetDataFromSvmByType<T>(requestContext);
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // Null Data marks the failure for the caller's completion message; the exception
                // itself stays in Error.
                return new Response<SvmDataResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

    }
}
