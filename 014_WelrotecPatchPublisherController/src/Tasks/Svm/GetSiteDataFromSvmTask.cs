/*
 * Fetches the smart group site list from the SVM server as a Response of SvmSiteResult<T>, with
 * start and end messages sent through a callback. ExecuteTaskAsync awaits the private helper and
 * chooses its completion text by whether Data is non-null. The helper creates an SvmClient per
 * call, and on any exception it logs and returns a Response with null Data and the exception in
 * Error. The outer catch returns the same shape without logging.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetSiteDataFromSvmTask
    {
        public async Task<Response<SvmSiteResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings,
            Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching Smart Groups site list from SVM started.");

                // Because the helper absorbs every exception, a failed request reaches this point
                // as null Data rather than as a throw.
                var response = await GetSiteDataFromSvm<T>(settings, reportMessage);

                reportMessage(response.Data != null
                    ? "Fetching Smart Groups site list from SVM completed."
                    : "Fetching Smart Groups site list from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This is reached when reportMessage is null or throws, or when a null Response
                // from the client makes the read of Data fail.
                return new Response<SvmSiteResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        private async Task<Response<SvmSiteResult<T>>> GetSiteDataFromSvm<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The client call takes no arguments, so the site list depends only on the
                // settings the client was given.
                var result = await svmClient.GetSiteFromSvm<T>();
                return result;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // Null Data is what leads ExecuteTaskAsync to report the site fetch as failed.
                return new Response<SvmSiteResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
