/*
 * Saves the modified group assignments for a product patch deployment to SVM and returns the
 * client's Response<T>. ExecuteTaskAsync reports start and end messages around the private save.
 * The save creates an SvmClient with a token that is never cancelled and turns any exception into
 * a logged Response with default(T) as Data and the exception in Error. Callers get failures as
 * values, never as exceptions from the client call.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    /// <summary>
    /// Without an access modifier, this class is internal and usable only inside its own assembly.
    /// </summary>
    class SaveProductPatchDeploymentAssignmentsTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Saving modified groups for patch deployment started.");
                var response = await SavePatchDeploymentGroupsDetails<T>(settings, requestContext, reportMessage);
                // The outcome message depends only on Data being non-null.
                reportMessage(response.Data!= null? "Saving modified groups for patch deployment completed." : "Saving modified groups for patch deployment failed.");
                return response;
            }
            catch (Exception ex)
            {
                // This is reached only when reportMessage throws or the save returns a null
                // response; nothing is logged here.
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

        private async Task<Response<T>> SavePatchDeploymentGroupsDetails<T>(IPatchPublisherSettings settings,
            PatchDeploymentRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false is never cancelled.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
                return await svmClient.SaveProductPatchDeploymentAssignments<T>(requestContext);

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
