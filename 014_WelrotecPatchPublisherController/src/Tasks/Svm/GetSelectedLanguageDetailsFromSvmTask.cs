/*
 * Fetches the package languages selected on the SVM server as an SvmDataResult of a caller-chosen
 * type T, with start and end messages around the call. ExecuteTaskAsync awaits the public
 * GetSelectedPackageLanguages, which creates a new SvmClient and returns the client's Response.
 * Both methods log any exception and return a Response that carries the exception in Error. A
 * failed fetch is therefore normally a non-null Response whose Error must be checked.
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
    public class GetSelectedLanguageDetailsFromSvmTask
    {
        public async Task<Response<SvmDataResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings,
            Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching selected package languages from SVM started.");

                // The helper catches everything itself, so exceptions from the SVM call do not
                // reach this method's catch.
                var response =  await GetSelectedPackageLanguages<T>(settings);

                // Only a null Response selects the failure text; the helper's error response is
                // non-null and is reported as completed.
                reportMessage(response != null
                    ? "Fetching selected package languages from SVM completed."
                    : "Fetching selected package languages from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // This logs before wrapping, so exceptions from this method's own steps, such as a
                // throwing reportMessage, are recorded.
                return new Response<SvmDataResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>(IPatchPublisherSettings settings)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // No request context is passed, so which languages count as selected is decided by
                // the client and the settings.
                var response = await svmClient.GetSelectedPackageLanguages<T>();

                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // The parameterless Response constructor is used here, with the exception held in
                // Error.
                return new Response<SvmDataResult<T>>() { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
