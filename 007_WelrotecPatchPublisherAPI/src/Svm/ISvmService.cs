using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.API.Svm
{
	/// <summary>
	/// Defines the service for interacting with the SVM Rest API.
	/// 
	/// [HOST]/software-manager/api/v1/{serviceRelativeUrl}.
	/// </summary>
	public interface ISvmService
	{
		/// <summary>
		/// Tests the SVM connection.
		/// </summary>
		/// <param name="connectionContext">
		/// 	The connection context.
		/// </param>
		/// <param name="progress">
		/// 	The progress reporter.
		/// </param>
		/// <returns>
		/// The SVM connection test response.
		/// </returns>
		Task<Response<string>> TestSvmConnection(ISvmTestConnectionContext connectionContext, IProgress<ProgressData> progress);

		/// <summary>
		/// Posts the "single sign on" SVM login request.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="requestContext">
		/// The login request context.
		/// </param>
		/// <param name="progress">
		/// The progress reporter.
		/// </param>
		/// <returns>
		/// The SVM connection test response.
		/// </returns>
		Task<Response<string>> PostSSOLogin(ISvmTestConnectionContext connectionContext, ISSOLoginRequestContext requestContext, IProgress<ProgressData> progress);

		/// <summary>
		/// Takes only a progress reporter. Any server address or credentials must come from the
		/// implementation's own state rather than from settings passed in.
		/// </summary>
		Task<Response<bool>> SvmCheckIn(IProgress<ProgressData> progress);
		/// <summary>
		/// Same shape as SvmCheckIn: no settings or context are passed, only progress.
		/// </summary>
		Task<Response<bool>> RestartDaemonService(IProgress<ProgressData> progress);
		/// <summary>
		/// Takes the concrete ConnectionRequestContext class rather than an interface, unlike most
		/// methods here. Callers must build that exact type.
		/// </summary>
		Task<Response<bool>> DeleteDistributionConnectionFromSvm(ConnectionRequestContext connectionContext, IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Deletes the patch deployment from svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> DeletePatchDeploymentFromSvm<T>(IPatchPublisherSettings settings, string patchDeploymentId, IProgress<ProgressData> progress);

		/// <summary>
		/// Deletes the patch tmeplate from svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> DeletePatchTemplateFromSvm<T>(IPatchPublisherSettings settings, PatchTemplateData templateData, IProgress<ProgressData> progress);

		/// <summary>
		/// Deletes the custom rule from svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<SvmResult>> DeleteCustomRulesFromSvm<T>(IPatchPublisherSettings settings, CustomRulesData customRulesData, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the patch grid data from SVM.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The <see cref="SvmPatchResult{T}" />.
		/// </returns>
		Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(IPatchPublisherSettings settings, ISvmPatchViewRequestContext requestContext, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets agent patch list.
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="progress"></param>
		/// <returns></returns>
		Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the data from SVM.
		/// </summary>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<SvmDataResult<T>>> GetDataFromSvmAsync<T>(IPatchPublisherSettings settings, ISvmDataRequestContext requestContext, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the data from SVM.
		/// </summary>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> GetSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Same signature as GetSmartGroupDataFromSvm. The two differ only by name, and T is chosen
		/// by the caller, so both rely on the caller picking the type that matches the data
		/// returned.
		/// </summary>
		Task<Response<T>> GetHostSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the data from SVM.
		/// </summary>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<SvmSiteResult<T>>> GetSiteDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the configure view data from SVM.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The <see cref="SvmCheckLoginResult" />.
		/// </returns>
		Task<Response<SvmCheckLoginResult>> GetConfigureViewDataFromSvm(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Saves the store view data to SVM.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The result of the save request.
		/// </returns>
		Task<Response<T>> SaveStoreViewDataToSvm<T>(
			IPatchPublisherSettings settings,
			ISvmPatchConfigureViewRequestContext requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the product patch deployment assignments.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The <see cref="PatchDeploymentAssignmentsResult{T}"/>.
		/// </returns>
		Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(
			IPatchPublisherSettings settings,
			PatchDeploymentRequestContext requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Saves the product patch deployment assignments.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The result of the save.
		/// </returns>
		Task<Response<T>> SaveProductPatchDeploymentAssignments<T>(
			IPatchPublisherSettings settings,
			PatchDeploymentRequestContext requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Saves the subscribed patch.
		/// </summary>
		/// <param name="patchViewType">
		/// The patch view type.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="supportPatchSubscription">
		/// The support patch subscription.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The save result.
		/// </returns>
		Task<Response<T>> SaveSubscribedPatch<T>(
			PatchViewType patchViewType,
			IPatchPublisherSettings settings,
			ISupportPatchSubscription supportPatchSubscription,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Pauses the subscribed patch.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="ViewType">
		/// The View Type.
		/// </param>
		/// <param name="vpmPackageSubscriptionPauseRequestContext">
		/// The VPM package subscription pause request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The save result.
		/// </returns>
		Task<Response<SvmSubscriptionResult>> PauseSubscribedPatch<T>(
			IPatchPublisherSettings settings,
			PatchViewType ViewType,
			VpmPackageSubscriptionPauseRequestContext vpmPackageSubscriptionPauseRequestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Resumes the subscribed patch.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="ViewType">
		/// The view type.
		/// </param>
		/// <param name="vpmPackageSubscriptionResumeRequestContext">
		/// The VPM package subscription resume request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The save result.
		/// </returns>
		Task<Response<SvmSubscriptionResult>> ResumeSubscribedPatch<T>(
			IPatchPublisherSettings settings,
			PatchViewType ViewType,
			VpmPackageSubscriptionResumeRequestContext vpmPackageSubscriptionResumeRequestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Pauses the subscribed patch.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="ViewType">
		/// The View Type.
		/// </param>
		/// <param name="templatePackageSubscriptionPauseRequestContext">
		/// The template package subscription pause request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The save result.
		/// </returns>
		Task<Response<SvmSubscriptionResult>> TemplatePauseSubscribedPatch<T>(
			IPatchPublisherSettings settings,
			PatchViewType ViewType,
			TemplatePackageSubscriptionPauseRequestContext templatePackageSubscriptionPauseRequestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Resumes the subscribed patch.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="ViewType">
		/// The view type.
		/// </param>
		/// <param name="templatePackageSubscriptionResumeRequestContext">
		/// The template package subscription resume request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The save result.
		/// </returns>
		Task<Response<SvmSubscriptionResult>> TemplateResumeSubscribedPatch<T>(
			IPatchPublisherSettings settings,
			PatchViewType ViewType,
			TemplatePackageSubscriptionResumeRequestContext templatePackageSubscriptionResumeRequestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Creates the request of packages on svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress reporter.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The result of the save request.
		/// </returns>
		Task<Response<string>> SendPackageRequestData<T>(
			IPatchPublisherSettings settings,
			ByopPackageRequestContext requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Saves the custom rules.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress reporter.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The result of the save request.
		/// </returns>
		Task<Response<SvmResult>> SaveCustomRuleRequestData<T>(
			IPatchPublisherSettings settings,
			CustomRulesRequestContext requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the status of the package request on svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress reporter.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The package status.
		/// </returns>
		Task<Response<string>> GetPackageStatusData<T>(
			IPatchPublisherSettings settings,
			string requestContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the vendor patch details from svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="vpm_id">
		/// The vpm id.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> GetVendorPatchDetailsFromSvm<T>(IPatchPublisherSettings settings, string vpm_id, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the host details from svm.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="nsiDeviceId">
		/// The nsi device id.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> GetHostDetailsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the scan results from svm for a host.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="nsiDeviceId">
		/// The nsi device id.
		/// </param>
		/// <param name="hostConfigRequest">
		/// The host configuration request.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<HostScanResult<T>>> GetHostScanResultsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId, HostConfigRequestContext hostConfigRequest, IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the patch info from svm asynchronous.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <typeparam name="T">
		/// The Data Type
		/// </typeparam>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<Response<T>> GetPatchInfoFromSvmAsync<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress);

		/// <summary>
		/// No request context is passed, so the caller supplies no filter or paging. The result is
		/// wrapped in SvmDataResult&lt;T&gt;, like GetDataFromSvmAsync.
		/// </summary>
		Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvmAsync<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Test Service Connection.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The result of the test as <see cref="Response{T}" /> .
		/// </returns>
		Task<Response<bool>> TestServiceConnection(
			IPatchPublisherSettings settings,
			IServiceConnectionContext connectionContext,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Save Info Patch Wizard.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="requestContext">
		/// The request context.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The result of the save request as <see cref="Response{T}" /> .
		/// </returns>
		Task<Response<SvmResult>> SavePatchWizardInfoToSvmAsync<T>(
			IPatchPublisherSettings settings,
			ISavePatchWizardRequestContext<T> requestContext,
			System.Action<ProgressData> progress);

		/// <summary>
		/// Downloads the patch file list.
		/// </summary>
		/// <param name="fileDownloadContext">
		/// The file download context.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The file cache entry of the download as <see cref="Response{T}" /> .
		/// </returns>
		Task<Response<IFileCacheEntry>> DownloadFilesAsync(
			ISvmFileDownloadContext fileDownloadContext,
			IPatchPublisherSettings settings,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Here progress comes before the data argument, the reverse of the other methods.
		/// Positional calls must follow this order.
		/// </summary>
		Task<Response<bool>> UnsubscribePatch(
			IPatchPublisherSettings settings,
			IProgress<ProgressData> progress,
			PatchUnsubscriptionData patchUnsubscriptionData);

		/// <summary>
		/// The name uses "SVM" in upper case, while most members here use "Svm". References must
		/// match the exact casing.
		/// </summary>
		Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(IPatchPublisherSettings settings, ISvmPatchSAIDViewRequestContext requestContext, IProgress<ProgressData> progress);

	    /// <summary>
	    /// Returns VpmCustomizationResponse directly rather than wrapping it in Response&lt;T&gt;.
	    /// Callers cannot check the usual Response wrapper for this call.
	    /// </summary>
	    Task<VpmCustomizationResponse> GetVPMTabDetails(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext, IProgress<ProgressData> progress);

		/// <summary>
		/// Only settings and progress are passed, so the selection is not narrowed per call.
		/// Results use the same SvmDataResult&lt;T&gt; wrapper as GetAllPackageLanguages.
		/// </summary>
		Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>(
			IPatchPublisherSettings settings,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Signature identical to GetSelectedPackageLanguages. Only the name tells the two requests
		/// apart.
		/// </summary>
		Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>(
			IPatchPublisherSettings settings,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Saves the Intune connection.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The result of the request.
		/// </returns>
		Task<Response<bool>> SaveIntuneConnection(
			IDistributionSystemTestConnectionContext connectionContext,
			IPatchPublisherSettings settings,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Checks the SVM token status.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The result of the request.
		/// </returns>
		Task<Response<bool>> CheckSvmTokenStatus(IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Posts the the monitored directory.
		/// </summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings, IProgress<ProgressData> progress);

		/// <summary>
		/// Put the the monitored directory.
		/// </summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The type with any data embedded in it.
		/// </returns>
		Task<MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings, IProgress<ProgressData> progress);
	}
}
