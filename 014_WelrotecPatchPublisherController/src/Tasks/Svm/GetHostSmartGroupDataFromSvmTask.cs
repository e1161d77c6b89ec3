/*
 * Fetches the list of host smart groups from the SVM server as a Response<T>, with start and end
 * messages sent through a callback. ExecuteTaskAsync awaits the private helper, which creates a
 * new SvmClient and returns the client's Response. Any exception there is logged and returned with
 * Data set to default(T). The outer method picks its completion text by whether Data is non-null,
 * and wraps its own exceptions without logging.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetHostSmartGroupDataFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings,
            Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching Smart Groups list from SVM started.");

                // The helper catches all exceptions, so failure reaches this method as a Response
                // with Error set rather than as a throw.
                var response = await GetHostSmartGroupDataFromSvm<T>(settings, reportMessage);

                reportMessage(response.Data != null
                    ? "Fetching smart groups list from SVM completed."
                    : "Fetching smart groups list from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This handles exceptions from this method's own steps, such as a null
                // reportMessage or reading Data on a null Response, and they are not logged.
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        private async Task<Response<T>> GetHostSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                // The client is created per request with CancellationToken.None.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                var result = await svmClient.GetHostSmartGroupsFromSvm<T>();
                return result;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // For a reference-type T, default(T) is null, which makes the caller report the
                // fetch as failed.
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
