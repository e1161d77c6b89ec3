/*
 * Asks the SVM server to delete patch deployment status details identified by a caller-supplied
 * string, and reports start and outcome through the reportMessage callback. ExecuteTaskAsync wraps
 * the private helper. The helper creates an SvmClient, makes the delete call, and turns any
 * exception into a logged Response whose Data is default(T) and whose Error holds the exception.
 * The caller therefore gets failures back as values rather than as thrown exceptions.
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
    public class DeletePatchDeploymentFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, string data, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Deleting patch deployment status details from SVM started.");

                // The helper catches every exception itself, so the Data check that follows is
                // what separates success from failure.
                var response = await DeletePatchDeploymentDetailsFromSvm<T>(settings,data);

                reportMessage(response.Data != null
                    ? "Deleting patch deployment status details from SVM completed."
                    : "Unable to delete patch deployment status details from SVM.");

                return response;
            }
            catch (Exception exception)
            {
                // This is reached when reportMessage throws or is null, or when a null Response
                // makes the read of Data fail. Unlike the helper's catch, nothing is logged here.
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

        private async Task<Response<T>> DeletePatchDeploymentDetailsFromSvm<T>(IPatchPublisherSettings settings, string data)
        {
            try
            {
                // Each call creates a new client with CancellationToken.None, so the request
                // cannot be cancelled from this side.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                return await svmClient.DeletePatchDeploymentStatus<T>(data);
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
