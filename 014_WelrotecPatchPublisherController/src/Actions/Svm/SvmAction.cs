/*
 * Fronts the SVM service calls for callers of the controller. Each public method may run a
 * ThrowIfNull guard on one argument, then builds a new task object and awaits its
 * ExecuteTaskAsync, returning that result unchanged. The class declares no fields and keeps no
 * task between calls, so calls share no state through it. Most methods give the task the private
 * ReportMessage method as its message callback, which forwards every message to the base
 * PostMessage. SavePatchWizardToSvmAsync instead passes the caller's own progress callback. The
 * generic T is forwarded to each task and shapes the payload type of the returned Response.
 */
using Welrotec.PatchPublisher.Controller.Tasks.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Principal;
using System.Security.AccessControl;
using Welrotec.PatchPublisher.Controller.Tasks;

namespace Welrotec.PatchPublisher.Controller.Actions.Svm
{
    /// <summary>
    /// Action for SVM
    /// </summary>
    public class SvmAction : BaseAction, ISvmAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvmAction" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="progress">The progress.</param>
        public SvmAction(ILog logger, IProgress<ProgressData> progress)
            : base(logger, progress)
        {
        }

        /// <summary>
        /// This overload is for callers with no IProgress&lt;ProgressData&gt;. Unlike the
        /// two-argument constructor above, only the logger reaches the base constructor.
        /// </summary>
        public SvmAction(ILog logger)
           : base(logger)
        {
        }

        /// <summary>
        /// Gets Packages data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<SvmDataResult<T>>> GetDataFromSvm<T>(IPatchPublisherSettings settings, ISvmDataRequestContext requestContext)
        {
            // The guard runs before the task is constructed, so if it throws, no task object is
            // built and ExecuteTaskAsync is never reached. Only settings is checked;
            // requestContext goes to the task as given.
            settings.ThrowIfNull("Invalid SVM details.");
            // A new GetDataFromSvmTask is created on every call. T passes through to the task and
            // becomes the item type of the SvmDataResult inside the returned Response.
            return await new GetDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Gets Patch grid data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(IPatchPublisherSettings settings, ISvmPatchViewRequestContext requestContext)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // This has the same shape as GetDataFromSvm, but the request context is
            // ISvmPatchViewRequestContext and the payload wrapper is SvmPatchResult<T>.
            return await new GetPatchGridDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Gets configure view data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<SvmCheckLoginResult>> GetConfigureViewDataFromSvm(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // It takes no request context, only settings and the callback. The result type is
            // fixed to SvmCheckLoginResult rather than being generic.
            return await new GetConfigureViewDataFromSvmTask().ExecuteTaskAsync(settings, ReportMessage);
        }

        /// <summary>
        /// Saves store view data to SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<T>> SaveStoreViewDataToSvm<T>(IPatchPublisherSettings settings, ISvmPatchConfigureViewRequestContext requestContext)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // This method is named Save, but the task it builds is
            // SaveConfigureViewDataFromSvmTask. The request context type is
            // ISvmPatchConfigureViewRequestContext, and the payload is returned as Response<T>
            // directly.
            return await new SaveConfigureViewDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Gets Patch deployment data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // Get and save both take a PatchDeploymentRequestContext. This get path wraps T in
            // PatchDeploymentAssignmentsResult<T>, while the save path below returns Response<T>
            // directly.
            return await new GetProductPatchDeploymentAssignmentsTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Saves Patch deployment data to SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<T>> SaveProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            return await new SaveProductPatchDeploymentAssignmentsTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Delete patch deployment from SVM.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<T>> DeletePatchDeploymentFromSvm<T>(IPatchPublisherSettings settings, string patchDeploymentId)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // The deployment is identified by a plain string id. Only settings is guarded, so the
            // id reaches the task exactly as the caller gave it, including null or empty values.
            return await new DeletePatchDeploymentFromSvmTask().ExecuteTaskAsync<T>(settings, patchDeploymentId, ReportMessage);
        }

        /// <summary>
        /// This method follows the same pattern as the deployment delete above, but the item is
        /// named by a PatchTemplateData object instead of a string id.
        /// </summary>
        public async Task<Response<T>> DeletePatchTemplateFromSvm<T>(IPatchPublisherSettings settings, PatchTemplateData templateData)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            return await new DeletePatchTemplateFromSvmTask().ExecuteTaskAsync<T>(settings, templateData, ReportMessage);
        }

        public async Task<Response<SvmResult>> DeleteCustomRulesFromSvm<T>(IPatchPublisherSettings settings, CustomRulesData customRulesData)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // T is used only to parameterise the task call. The returned type is fixed to
            // Response<SvmResult> whatever T is.
            return await new DeleteCustomRulesFromSvmTask().ExecuteTaskAsync<T>(settings, customRulesData, ReportMessage);
        }

        /// <summary>
        /// Creates the package on SVM.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="requestContext">The request context.</param>
        /// <returns></returns>
        public async Task<Response<string>> SendPackageRequestData<T>(IPatchPublisherSettings settings, ByopPackageRequestContext requestContext)
        {
            // The guard message refers to PackageRequest, but the argument checked is settings;
            // requestContext reaches the task without a check in this method.
            settings.ThrowIfNull("Invalid PackageRequest details.");
            // Response<string> is returned whatever T is, so T affects only how the task is
            // invoked, not the type the caller receives.
            return await new PackageRequestDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Creates the custom rules on SVM.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="requestContext">The request context.</param>
        /// <returns></returns>
        public async Task<Response<SvmResult>> SaveCustomRuleRequestData<T>(IPatchPublisherSettings settings, CustomRulesRequestContext requestContext)
        {
            // As with the package request above, the guard message names the request while the
            // value checked is settings.
            settings.ThrowIfNull("Invalid CustomRuleRequest details.");
            return await new CustomRulesRequestDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Gets Package status
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="requestContext"></param>
        /// <returns></returns>
        public async Task<Response<string>> GetPackageStatusData<T>(IPatchPublisherSettings settings, string requestContext)
        {
            settings.ThrowIfNull("Invalid Package status details.");
            // Here requestContext is a plain string rather than a context object. It goes to the
            // task as the second argument, after settings.
            return await new PackageStatusDataFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        /// <summary>
        /// Gets vendor patch details from svm.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="vpm_id">The vendor patch id.</param>
        /// <returns></returns>
        public async Task<Response<T>> GetVendorPatchDetailsFromSvm<T>(IPatchPublisherSettings settings, string vpm_id)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // The vendor patch id is a string forwarded unchanged. The payload is returned as
            // Response<T> with no result wrapper.
            return await new GetVendorPatchDetailsFromSvmTask().ExecuteTaskAsync<T>(settings, vpm_id, ReportMessage);
        }

        /// <summary>
        /// Gets host details from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="nsiDeviceId">The NSI device id.</param>
        /// <returns></returns>
        public async Task<Response<T>> GetHostDetailsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // The device id is a string passed straight through. Like the vendor patch lookup, the
            // payload is Response<T> with no wrapper.
            return await new GetHostDetailsFromSvmTask().ExecuteTaskAsync<T>(settings, nsiDeviceId, ReportMessage);
        }

        /// <summary>
        /// Gets host scan results from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="nsiDeviceId">The NSI device id.</param>
        /// <returns></returns>
        public async Task<Response<HostScanResult<T>>> GetHostScanResultsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId, HostConfigRequestContext hostConfigRequest)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // Two request inputs are forwarded after settings in this order: the device id string,
            // then the HostConfigRequestContext. The result is wrapped as HostScanResult<T>.
            return await new GetHostScanResultsFromSvmTask().ExecuteTaskAsync<T>(settings, nsiDeviceId, hostConfigRequest, ReportMessage);
        }

        /// <summary>
        /// Gets Connection data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvm<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // From here through GetSiteDataFromSvm the methods take only settings. They differ in
            // task class and result wrapper: SvmDataResult<T> here, plain T for both smart group
            // calls, SvmSiteResult<T> for sites.
            return await new GetDistributionConnectionsFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        /// <summary>
        /// Gets SmartGroup data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<T>> GetSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            return await new GetSmartGroupDataFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        /// <summary>
        /// Gets Host SmartGroup data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<T>> GetHostSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            // The host smart group call takes the same inputs as the smart group call above and
            // differs only in the task class it builds.
            return await new GetHostSmartGroupDataFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        /// <summary>
        /// Gets Site data from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<SvmSiteResult<T>>> GetSiteDataFromSvm<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid SVM details.");
            return await new GetSiteDataFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        /// <summary>
        /// File download from SVM service.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        public async Task<Response<IFileCacheEntry>> DownloadFilesFromSvm(ISvmFileDownloadContext svmFileDownloadContext, IPatchPublisherSettings settings)
        {
            // Here the guard checks the download context, not settings, so settings reaches the
            // task unchecked. FileSigningAction.DownloadFilesFromSvm has the same body.
            svmFileDownloadContext.ThrowIfNull("Invalid context details.");
            // Unlike the generic calls, this task gets no type argument, and its result is a
            // single IFileCacheEntry in the Response.
            return await new DownloadFilesFromSvmTask().ExecuteTaskAsync(svmFileDownloadContext, settings, ReportMessage);
        }

        /// <summary>
        /// Report message to client
        /// </summary>
        /// <param name="message">The data.</param>
        private void ReportMessage(string message)
        {
            // Every message is posted with false as PostMessage's second argument. This method is
            // the callback given to every task in this class except the patch wizard save;
            // FileSigningAction uses a method with the same body.
            PostMessage(message, false);
        }

        public async Task<Response<T>> GetPatchInfoFromSvmAsync<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext)
        {
            // The guard checks the request context and uses an ERROR-prefixed message; settings is
            // forwarded without a check here.
            requestContext.ThrowIfNull("ERROR: Invalid request data.");
            return await new GetPatchInfoFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }

        public async Task<Response<SvmResult>> SavePatchWizardToSvmAsync<T>(IPatchPublisherSettings settings, ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage)
        {
            requestContext.ThrowIfNull("ERROR: Invalid request data.");
            // The caller's Action<ProgressData> is passed instead of ReportMessage. Progress from
            // this task therefore goes wherever the caller directs it, not through PostMessage.
            return await new SavePatchWizardToSvmTask().ExecuteTaskAsync<T>(settings, requestContext, reportMessage);
        }

        /// <summary>
        /// This method has no generic parameter; the payload item type is fixed to
        /// SvmHostAgentDetail inside SvmDataResult.
        /// </summary>
        public async Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm(IPatchPublisherSettings settings)
        {
            // Unlike most methods here, no ThrowIfNull step comes before the task.
            return await new GetAgentDeploymentDataFromSvmTask().ExecuteTaskAsync(settings, ReportMessage);
        }

        public async Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(IPatchPublisherSettings settings, ISvmPatchSAIDViewRequestContext requestContext)
        {
            // The guard checks settings only; the SAID request context goes to the task as given.
            settings.ThrowIfNull("Invalid SVM SAID details.");
            return await new GetSAIDDetailsFromSvmTask().ExecuteTaskAsync<T>(settings, requestContext, ReportMessage);
        }
        /// <summary>
        /// This method returns VpmCustomizationResponse directly rather than a Response&lt;T&gt;
        /// envelope, so its callers handle a different result shape from every other method in this
        /// class.
        /// </summary>
        public async Task<VpmCustomizationResponse> GetVPMTabDetails(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext)
        {
            settings.ThrowIfNull("Invalid VPM details.");
            // The task is non-generic, and its result is returned as is.
            return await new GetVPMDetailsFromSvmTask().ExecuteTaskAsync(settings, requestContext, ReportMessage);
        }
        /// <summary>
        /// The selected-language and all-language lookups take identical inputs and differ only in
        /// the task class they build.
        /// </summary>
        public async Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid details.");
            return await new GetSelectedLanguageDetailsFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        public async Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>(IPatchPublisherSettings settings)
        {
            settings.ThrowIfNull("Invalid details.");
            return await new GetAllLanguagesDetailsFromSvmTask().ExecuteTaskAsync<T>(settings, ReportMessage);
        }

        /// <summary>
        /// Arguments reach the task in the same order as this method's parameters: patchViewType,
        /// settings, then the subscription object.
        /// </summary>
        public async Task<Response<T>> SavePatchSubscriptionToSvmAsync<T>(PatchViewType patchViewType, IPatchPublisherSettings settings, ISupportPatchSubscription supportPatchSubscription)
        {
            // No guard comes before this task either.
            return await new SaveSubscribePatchToSvmTask().ExecuteTaskAsync<T>(patchViewType, settings, supportPatchSubscription, ReportMessage);
        }

        /// <summary>
        /// This method is non-generic, and the task's result is Response&lt;bool&gt;.
        /// </summary>
        public async Task<Response<bool>> UnsubscribePatch(IPatchPublisherSettings settings,PatchUnsubscriptionData patchUnsubscriptionData)
        {
            return await new UnsubscribePatchToSvmTask().ExecuteTaskAsync(settings, patchUnsubscriptionData, ReportMessage);
        }
        
        /// <summary>
        /// The task takes patchViewType, then the pause context, then settings. That order differs
        /// from this method's parameter order, where settings comes first, so keep the mapping when
        /// changing either signature.
        /// </summary>
        public async Task<Response<SvmSubscriptionResult>> PausesubscribePatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType ,VpmPackageSubscriptionPauseRequestContext vpmPackageSubscriptionPauseRequestContext)
        {
            return await new SavePausesubscribePatchToSvmTask().ExecuteTaskAsync<T>(patchViewType ,vpmPackageSubscriptionPauseRequestContext,settings, ReportMessage);
        }
        /// <summary>
        /// The resume call mirrors the pause call above: the same argument reordering, and a fixed
        /// SvmSubscriptionResult payload whatever T is.
        /// </summary>
        public async Task<Response<SvmSubscriptionResult>> ResumesubscribePatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType, VpmPackageSubscriptionResumeRequestContext vpmPackageSubscriptionResumeRequestContext)
        {
            return await new SaveResumesubscribePatchToSvmTask().ExecuteTaskAsync<T>(patchViewType, vpmPackageSubscriptionResumeRequestContext, settings, ReportMessage);
        }
        //template subscribe pause/resume
        public async Task<Response<SvmSubscriptionResult>> TemplatePausesubscribePatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType, Core.Contexts.Svm.Patch.TemplatePackageSubscriptionPauseRequestContext templatePackageSubscriptionPauseRequestContext)
        {
            // The template pause context type is written with the Core.Contexts.Svm.Patch
            // namespace prefix. Arguments are reordered as in the package pause method:
            // patchViewType, context, settings.
            return await new SaveTemplatePausesubscribePatchToSvmTask().ExecuteTaskAsync<T>(patchViewType, templatePackageSubscriptionPauseRequestContext, settings, ReportMessage);
        }
        public async Task<Response<SvmSubscriptionResult>> TemplateResumesubscribePatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType, Core.Contexts.Svm.Patch.TemplatePackageSubscriptionResumeRequestContext templatePackageSubscriptionResumeRequestContext)
        {
            // The template resume mirrors the template pause: no guard, the same argument
            // reordering, and a fixed SvmSubscriptionResult payload.
            return await new SaveTemplateResumesubscribePatchToSvmTask().ExecuteTaskAsync<T>(patchViewType, templatePackageSubscriptionResumeRequestContext, settings, ReportMessage);
        }

    }
}
