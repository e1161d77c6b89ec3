/*
 * Declares asynchronous SVM requests: patch grid, generic data, distribution connections, patch
 * info, deployment assignments, agent deployment data, identifier details, VPM tab details and
 * package languages, plus saving a patch wizard and downloading files. Every member takes the
 * publisher settings, and most take a request context describing the query. All results but one
 * come wrapped in Response.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Controller.Actions.Svm
{
    public partial interface ISvmAction
    {
        Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(IPatchPublisherSettings settings,
            ISvmPatchViewRequestContext requestContext);

        Task<Response<SvmDataResult<T>>> GetDataFromSvm<T>(IPatchPublisherSettings settings,
            ISvmDataRequestContext requestContext);

        Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvm<T>(IPatchPublisherSettings settings);

        Task<Response<T>> GetPatchInfoFromSvmAsync<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext);

        Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext);

        /// <summary>
        /// The only member here with a progress callback, called with ProgressData while the wizard
        /// is saved.
        /// </summary>
        Task<Response<SvmResult>> SavePatchWizardToSvmAsync<T>(IPatchPublisherSettings settings,
            ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage);

        /// <summary>
        /// Takes the download context before the settings, the reverse of every other member here.
        /// </summary>
        Task<Response<IFileCacheEntry>> DownloadFilesFromSvm(ISvmFileDownloadContext svmFileDownloadContext, IPatchPublisherSettings settings);

        Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm(IPatchPublisherSettings settings);

        Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(IPatchPublisherSettings settings, ISvmPatchSAIDViewRequestContext requestContext);

        /// <summary>
        /// Returns VpmCustomizationResponse directly instead of wrapping it in Response.
        /// </summary>
        Task<VpmCustomizationResponse> GetVPMTabDetails(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext);

        Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>(IPatchPublisherSettings settings);

        Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>(IPatchPublisherSettings settings);
    }
}
