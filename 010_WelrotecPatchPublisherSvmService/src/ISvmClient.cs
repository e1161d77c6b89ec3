/*
 * Declares the asynchronous operations that callers use to read from and write to the SVM service:
 * connections, patch data, deployment assignments, agents and package languages. Every member
 * returns a Task, so callers must await the result.
 */
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;

namespace Welrotec.PatchPublisher.SvmService
{
  /// <summary>
  /// Implementations can be swapped behind this interface, so callers don't depend on one concrete
  /// client.
  /// </summary>
  public interface ISvmClient
  {
        /// <summary>
        /// The retry flag is optional and stays false unless the caller passes true.
        /// </summary>
        Task<Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false);
        Task<Response<bool>> DeleteConnection(ConnectionRequestContext connectionContext);
        Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(ISvmPatchViewRequestContext requestContext);
        /// <summary>
        /// This takes no arguments, like the other parameterless getters, so the caller picks only
        /// the result type T.
        /// </summary>
        Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvm<T>();
        Task<Response<T>> GetSmartGroupsFromSvm<T>();
        Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext);
        Task<Response<T>> GetPatchInfoFromSvm<T>(IPatchInfoRequestContext requestContext);
        Task<Response<T>> GetSpsInstallerParamFromSvm<T>(IPatchInfoRequestContext requestContext);
        /// <summary>
        /// T types the wizard payload held in the request context, while the result is the
        /// non-generic SvmResult.
        /// </summary>
        Task<Response<SvmResult>> SavePatchWizardToSvm<T>(ISavePatchWizardRequestContext<T> requestContext);
        Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm();
        Task<Response<bool>> RegisterMachineGuid();
        Task<Response<bool>> TestAdminStudioConnection(IServiceConnectionContext connectionContext);
        Task<Response<bool>> UnsubscribePatch(PatchUnsubscriptionData patchUnsubscriptionData);
        Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(ISvmPatchSAIDViewRequestContext requestContext);
        /// <summary>
        /// This is the only member whose result is not wrapped in Response, so callers read
        /// VpmCustomizationResponse directly.
        /// </summary>
        Task<VpmCustomizationResponse> GetVPMDetailsFromSVM(IVPMDetailsRequestContext requestContext);
        Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>();
        Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>();
    }
}
