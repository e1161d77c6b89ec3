/*
 * Asks SVM for a package's status details and returns them as a Response<string>. The public
 * method reports start and end messages around the private query. The query creates an SvmClient
 * with a token that is never cancelled and converts any exception into a logged Response with null
 * Data and the exception in Error. Callers get failures as values rather than exceptions.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class PackageStatusDataFromSvmTask
    {
        /// <summary>
        /// requestContext is a plain string here and is handed to the client unchanged.
        /// </summary>
        public async Task<Response<string>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, string requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Getting Package status started.");
                var response = await GetPackageStatusData<T>(settings, requestContext, reportMessage);

                // The outcome message is chosen from Data alone.
                reportMessage(response.Data != null ? "Getting Package status completed." : "Getting Package status failed.");
                return response;
            }
            catch (Exception ex)
            {
                // This is reached only if reportMessage throws or the query returns a null
                // response; such exceptions are not logged.
                return new Response<string>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<string>> GetPackageStatusData<T>(IPatchPublisherSettings settings,
            string requestContext, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false is never cancelled, so the status request cannot
                // be cancelled from here.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
                return await svmClient.GetPackageStatusDetails<string>(requestContext);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<string>(data: null)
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
