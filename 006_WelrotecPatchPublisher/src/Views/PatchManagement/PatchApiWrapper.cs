/*
 * Forwards patch-management requests from the views to the SVM service, passing the stored
 * settings on every call, and reduces each response to its payload alone. Most methods return the
 * inner data when IsSuccess holds and default or null otherwise, so callers see a failed request
 * as an empty value rather than a response object. Grid, assignment and host-scan calls go through
 * private helpers that also check the payload's own Success flag and unwrap a row list or a total.
 * The login check goes to the cache service instead of the SVM service.
 */
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// Keeps no state besides the three readonly references set in the constructor; every method
    /// reads them and none reassigns them.
    /// </summary>
    internal class PatchApiWrapper
    {
        private readonly IPatchPublisherSettings settings;
        private readonly ISvmService svmService;
        /// <summary>
        /// Used only by GetConfigureViewFromSvm; every other call goes through svmService.
        /// </summary>
        private readonly ISvmApiCacheService apiCacheService;

        /// <summary>
        /// Exposes the same settings instance that is passed into each service call, so callers and
        /// requests share one configuration.
        /// </summary>
        public IPatchPublisherSettings Settings => settings;

        public PatchApiWrapper(IPatchPublisherSettings settings, ISvmService svmService, ISvmApiCacheService apiCacheService)
        {
            this.settings = settings;
            this.svmService = svmService;
            this.apiCacheService = apiCacheService;
        }

        /// <summary>
        /// Returns the Rows list of the grid payload, or null when the request or the payload
        /// reports failure or carries no data; the checks live in GetDataFromResult.
        /// </summary>
        internal async Task<IEnumerable<T>> GetGridDataFromSvm<T>(ISvmPatchViewRequestContext requestContext,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchGridDataFromSvm<T>(settings, requestContext, progress);
            return GetDataFromResult(responseData);
        }

        /// <summary>
        /// Issues the same grid request as GetGridDataFromSvm but returns the payload's Total field
        /// instead of rows; a failed request yields 0, which the caller cannot tell apart from an
        /// empty grid.
        /// </summary>
        internal async Task<int> GetGridDataCountFromSvm<T>(ISvmPatchViewRequestContext requestContext,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchGridDataFromSvm<T>(settings, requestContext, progress);
            return GetDataCountFromResult(responseData);
        }

        internal async Task<SvmHostAgentDetail> GetAgentDeploymentDataFromSvm(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetAgentDeploymentDataFromSvm(settings, progress);
            // Null comes back when the response is missing, unsuccessful, or its nested Data.Data
            // is null; otherwise the agent detail inside the double wrapper is returned.
            return response != null && response.IsSuccess && response.Data.Data != null ? response.Data.Data : null;
        }

        internal async Task<T> GetSmartGroupFromSvm<T>(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetSmartGroupDataFromSvm<T>(settings, progress);
            // For a reference type T, default is null; for a value type it is zero or false, so a
            // failed call and a genuine zero look the same to the caller.
            return response.IsSuccess ? response.Data : default;
        }

        internal async Task<T> GetHostSmartGroupFromSvm<T>(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetHostSmartGroupDataFromSvm<T>(settings, progress);
            return response.IsSuccess ? response.Data : default;
        }

        internal async Task<SvmSiteResult<T>> GetSiteFromSvm<T>(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetSiteDataFromSvm<T>(settings, progress);
            return response.IsSuccess ? response.Data : null;
        }

        internal async Task<SvmCheckLoginResult> GetConfigureViewFromSvm(IProgress<ProgressData> progress)
        {
            // The configure view is filled from the cache service's login check, and only its Data
            // is handed back on success.
            var response = await apiCacheService.CheckLogin(settings, progress);
            return response.IsSuccess ? response.Data : null;
        }

        internal async Task<T> SaveStoreViewDataToSvm<T>(ISvmPatchConfigureViewRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.SaveStoreViewDataToSvm<T>(settings, requestContext, progress);
            return responseData.IsSuccess ? responseData.Data : default;
        }

        internal async Task<IEnumerable<T>> GetProductPatchDeploymentAssignments<T>(
            PatchDeploymentRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetProductPatchDeploymentAssignments<T>(settings, requestContext, progress);
            // A null or failed response returns null here before reaching GetDataFromResult, whose
            // own checks then only see successful responses.
            if (responseData == null || !responseData.IsSuccess)
            {
                return null;
            }

            return GetDataFromResult(responseData);
        }

        internal async Task<T> SaveProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.SaveProductPatchDeploymentAssignments<T>(settings, requestContext, progress);
            return responseData.IsSuccess ? responseData.Data : default;
        }

        internal async Task<T> DeletePatchDeploymentDataToSvm<T>(string patchDeploymentId, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.DeletePatchDeploymentFromSvm<T>(settings, patchDeploymentId, progress);
            return responseData.IsSuccess ? responseData.Data : default;
        }

        internal async Task<T> DeletePatchTemplateDataToSvm<T>(PatchTemplateData templateData,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.DeletePatchTemplateFromSvm<T>(settings, templateData, progress);
            return responseData.IsSuccess ? responseData.Data : default;
        }

        /// <summary>
        /// T only selects the service call's type; the result is always an SvmResult, or null on
        /// failure.
        /// </summary>
        internal async Task<SvmResult> DeleteCustomRulesDataToSvm<T>(CustomRulesData customRulesData,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.DeleteCustomRulesFromSvm<T>(settings, customRulesData, progress);
            return responseData.IsSuccess ? responseData.Data : null;
        }

        /// <summary>
        /// Returns the service's string payload on success and null otherwise.
        /// </summary>
        internal async Task<string> SendPackageRequestData<T>(ByopPackageRequestContext requestContext,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.SendPackageRequestData<T>(settings, requestContext, progress);
            return responseData.IsSuccess ? responseData.Data : null;
        }

        internal async Task<SvmResult> SaveCustomRuleRequestData<T>(CustomRulesRequestContext requestContext,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.SaveCustomRuleRequestData<T>(settings, requestContext, progress);
            return responseData.IsSuccess ? responseData.Data : null;
        }

        /// <summary>
        /// The request context here is a plain string passed straight through to the service.
        /// </summary>
        internal async Task<string> GetPackageStatusData<T>(string requestContext,
            IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPackageStatusData<T>(settings, requestContext, progress);
            return responseData.IsSuccess ? responseData.Data : null;
        }

        internal async Task<T> GetVendorPatchDetailsFromSvm<T>(string vpm_id, IProgress<ProgressData> progress)
        {
            var response = await svmService.GetVendorPatchDetailsFromSvm<T>(settings, vpm_id, progress);
            return response.IsSuccess ? response.Data : default;
        }

        internal async Task<T> GetHostDetailsFromSvm<T>(string nsiDeviceId, IProgress<ProgressData> progress)
        {
            var response = await svmService.GetHostDetailsFromSvm<T>(settings, nsiDeviceId, progress);
            return response.IsSuccess ? response.Data : default;
        }

        internal async Task<IEnumerable<T>> GetHostScanResultsFromSvm<T>(string nsiDeviceId, HostConfigRequestContext hostConfigRequest, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetHostScanResultsFromSvm<T>(settings, nsiDeviceId, hostConfigRequest, progress);
            // Host scan payloads hold the list directly, so a separate helper unwraps them.
            return GetDataFromHostScanResult(responseData);
        }

        /// <summary>
        /// The overload is chosen at compile time from the response's declared type. Both the
        /// transport flag IsSuccess and the payload flag Success must hold and Data.Data must be
        /// set; for example IsSuccess true with Success false yields null, not an empty list.
        /// </summary>
        private List<T> GetDataFromResult<T>(Core.Response<SvmPatchResult<T>> result)
        {
            // Runs before the checks below because each of them dereferences result.
            result.ThrowIfNull("Result is null.");
            if (!result.IsSuccess || !result.Data.Success || result.Data.Data == null)
            {
                return null;
            }

            return result.Data.Data.Rows;
        }

        /// <summary>
        /// Assignment payloads nest one level deeper, so Rows must also be non-null before
        /// AssignmentConnections is read from it.
        /// </summary>
        private List<T> GetDataFromResult<T>(Core.Response<PatchDeploymentAssignmentsResult<T>> result)
        {
            result.ThrowIfNull("Result is null.");
            if (!result.IsSuccess || !result.Data.Success || result.Data.Data == null || result.Data.Data.Rows == null)
            {
                return null;
            }

            return result.Data.Data.Rows.AssignmentConnections;
        }

        /// <summary>
        /// Same two-flag rule as the grid helper, but Data.Data is itself the list and is returned
        /// as is.
        /// </summary>
        private List<T> GetDataFromHostScanResult<T>(Core.Response<HostScanResult<T>> result)
        {
            result.ThrowIfNull("Result is null.");
            if (!result.IsSuccess || !result.Data.Success || result.Data.Data == null)
            {
                return null;
            }

            return result.Data.Data;
        }

        /// <summary>
        /// Uses the same failure rule as GetDataFromResult but maps failure to 0 instead of null.
        /// </summary>
        private int GetDataCountFromResult<T>(Core.Response<SvmPatchResult<T>> result)
        {
            result.ThrowIfNull("Result is null.");
            if (!result.IsSuccess || !result.Data.Success || result.Data.Data == null)
            {
                return 0;
            }

            return result.Data.Data.Total;
        }

        /// <summary>
        /// Only the outer response is checked; the payload is returned whole without any inner
        /// Success check.
        /// </summary>
        internal async Task<T> GetPatchInfoFromSvm<T>(IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchInfoFromSvmAsync<T>(settings, requestContext, progress);
            if (responseData == null || !responseData.IsSuccess)
            {
                return default;
            }

            return responseData.Data;
        }

        /// <summary>
        /// Unlike the patch-info calls, the payload's Success flag is also required, and only its
        /// inner Data is returned.
        /// </summary>
        internal async Task<T> GetTemplateDetails<T>(ISvmDataRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetDataFromSvmAsync<T>(settings, requestContext, progress);
            if (responseData == null || !responseData.IsSuccess || !responseData.Data.Success)
            {
                return default;
            }

            return responseData.Data.Data;
        }

        /// <summary>
        /// Same patch-info request as GetPatchInfoFromSvm with the result type fixed, so a failure
        /// gives null.
        /// </summary>
        internal async Task<SpsInstallParamResult> GetSpsInstallParamFromSvm(IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchInfoFromSvmAsync<SpsInstallParamResult>(settings, requestContext, progress);
            if (responseData == null || !responseData.IsSuccess)
            {
                return null;
            }

            return responseData.Data;
        }

        internal async Task<FileDefinitionPathResult> GetFileDefPathsFromSvm(IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchInfoFromSvmAsync<FileDefinitionPathResult>(settings, requestContext, progress);
            if (responseData == null || !responseData.IsSuccess)
            {
                return null;
            }

            return responseData.Data;
        }

        internal async Task<SpsScriptResult> GetSpsScriptFromSvm(IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var responseData = await svmService.GetPatchInfoFromSvmAsync<SpsScriptResult>(settings, requestContext, progress);
            if (responseData == null || !responseData.IsSuccess)
            {
                return null;
            }

            return responseData.Data;
        }

        internal async Task<List<SvmConnection>> GetDistributionConnectionsFromSvm(IProgress<ProgressData> progress)
        {
            // The connection list sits in the payload's Data property, which is returned after the
            // outer success check.
            var response = await svmService.GetDistributionConnectionsFromSvmAsync<List<SvmConnection>>(settings, progress);
            if (response == null || !response.IsSuccess)
            {
                return null;
            }
            return response.Data.Data;
        }

        /// <summary>
        /// Takes an Action callback instead of IProgress. Returns true only when the response and
        /// its Data exist and Data.Success is true; the outer IsSuccess flag is not consulted.
        /// </summary>
        internal async Task<bool> SavePatchWizardToSvm<T>(ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage)
        {
            var response = await svmService.SavePatchWizardInfoToSvmAsync(settings, requestContext, reportMessage);
            return response != null && response.Data != null && response.Data.Success;
        }

        internal async Task<T> GetSAIDDetailsFromSVM<T>(ISvmPatchSAIDViewRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var response = await svmService.GetSAIDDetailsFromSVM<T>(settings, requestContext, progress);
            // On success the nested Data.Data is unwrapped rather than the payload itself.
            return response.IsSuccess ? response.Data.Data : default;
        }

        internal async Task<Core.Model.Patch.Vpm.VpmCustomizationResponse> GetVPMTabDetails(IVPMDetailsRequestContext requestContext, IProgress<ProgressData> progress)
        {
            var response = await svmService.GetVPMTabDetails(settings, requestContext, progress);
            // The service returns the VPM response directly, so its own Success flag is checked
            // and the whole object is passed back.
            return response.Success ? response : null;
        }

        internal async Task<T> GetSelectedPackageLanguages<T>(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetSelectedPackageLanguages<T>(settings, progress);
            // Like the SAID and all-languages calls, this unwraps Data.Data on success.
            return response.IsSuccess ? response.Data.Data : default;
        }

        internal async Task<T> GetAllPackageLanguages<T>(IProgress<ProgressData> progress)
        {
            var response = await svmService.GetAllPackageLanguages<T>(settings, progress);
            return response.IsSuccess ? response.Data.Data : default;
        }
    }
}
