/*
 * Fetches patch deployment assignment groups for a product from the SVM server, as described by a
 * PatchDeploymentRequestContext, and returns them as a Response of
 * PatchDeploymentAssignmentsResult<T>. ExecuteTaskAsync sends a start message, awaits the private
 * helper, and chooses its completion text by whether Data is non-null. The helper creates an
 * SvmClient per call, and on any exception it logs and returns a Response with null Data and the
 * exception in Error. The outer catch builds the same shape without logging, so each failure path
 * ends in a Response rather than a throw.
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
    internal class GetProductPatchDeploymentAssignmentsTask
    {
        public async Task<Response<PatchDeploymentAssignmentsResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, 
           PatchDeploymentRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching patch deployment group details from  SVM started.");

                // The helper swallows every exception, so an error from the SVM call shows up here
                // only as null Data plus Error.
                var response = await GetProductPatchDeploymentAssignments<T>(settings, requestContext, reportMessage); 

                // Null Data stands for both an empty client result and a caught exception; the
                // failure text does not distinguish them.
                reportMessage(response.Data != null
                    ? "Fetching patch deployment group details from SVM completed."
                    : "Fetching patch deployment group details from  SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This is reached when reportMessage is null or throws, or when the client
                // returned a null Response and reading Data failed.
                return new Response<PatchDeploymentAssignmentsResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }

       
        private async Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, 
            PatchDeploymentRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // A new client per call, with CancellationToken.None, means the request cannot be
                // cancelled from this task.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                var result = await svmClient.GetProductPatchDeploymentAssignments<T>(requestContext);
                return result;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // The logged exception is also returned in Error so the caller can inspect it
                // after seeing null Data.
                return new Response<PatchDeploymentAssignmentsResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
