/*
 * Fetches every package language known to the SVM server as an SvmDataResult of a caller-chosen
 * type T, with start and end messages around the call. ExecuteTaskAsync calls the public
 * GetAllPackageLanguages, which creates a new SvmClient and returns the client's Response. Both
 * methods log any exception and return a Response carrying it in Error. Failure is thus normally a
 * non-null Response whose Error must be inspected.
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
    public class GetAllLanguagesDetailsFromSvmTask
    {
        public async Task<Response<SvmDataResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings,
            Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching all package languages from SVM started.");

                var response = await GetAllPackageLanguages<T>(settings);

                // Only a null Response leads to the failure text here. The helper's error response
                // is non-null and is reported as completed, so callers should read Error to detect
                // failure.
                reportMessage(response != null
                    ? "Fetching all package languages from SVM completed."
                    : "Fetching all package languages from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This catch logs before wrapping, so exceptions from this method's own steps,
                // such as a throwing reportMessage, are recorded too.
                Logging.Logging.Logger.LogException(exception);
                return new Response<SvmDataResult<T>>(null){ Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        public async Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>(IPatchPublisherSettings settings)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // No request context is passed, so which languages are returned is decided by the
                // client and the settings.
                var response = await svmClient.GetAllPackageLanguages<T>();

                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // This response is built with the parameterless Response constructor rather than
                // with explicit null data; the exception travels in Error.
                return new Response<SvmDataResult<T>>() { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

    }
}
