using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Controller.Actions.Svm;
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
    /// SVM management service.
    /// </summary>
    public class SvmService : BaseService, ISvmService
    {
        #region Public Methods

        /// <summary>
        /// Tests to see if the connection settings are valid.
        /// </summary>
        /// <param name="connectionContext"> context with credentials </param>
        ///<param name="progress"> progress </param>
        /// <returns>indicates test was successful or not</returns>
        public async Task<Response<string>> TestSvmConnection(ISvmTestConnectionContext connectionContext, IProgress<ProgressData> progress)
        {
            // The action call is awaited inside the using block, so the PerformanceLogger is
            // disposed only after the server call has finished. The logged time then covers the
            // whole asynchronous round trip. If the task were returned without await, the logger
            // would be disposed as soon as the task was created, and the timing would leave out
            // the call itself.
            using (new PerformanceLogger(GetFullMethodName(nameof(TestSvmConnection))))
            {
                // A new PatchPublisherAction is built for every call with the shared logger and
                // this call's progress reporter. No action state carries over from one request to
                // the next, and progress from this call goes only to the caller's reporter.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .TestSvmConnection(connectionContext);
            }
        }

        /// <summary>
        /// Test Connection with the SSO
        /// </summary>
        public async Task<Response<string>> PostSSOLogin(ISvmTestConnectionContext connectionContext, ISSOLoginRequestContext requestContext, IProgress<ProgressData> progress)
        {
            // SSO sign-in shares PatchPublisherAction with the plain connection test and takes the
            // same connection context, plus the SSO request.
            using (new PerformanceLogger(GetFullMethodName(nameof(PostSSOLogin))))
            {
                // The returned string response is whatever the action produces for the SSO
                // request. This layer only adds timing.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .PostSSOLogin(connectionContext, requestContext);
            }
        }

        /// <summary>
        /// To allow the AGS to check in
        /// </summary>
        /// <returns>Response with result</returns>
        public async Task<Response<bool>> SvmCheckIn(IProgress<ProgressData> progress)
        {
            // Check-in takes no settings, so whatever target it uses is decided inside
            // PatchPublisherAction.
            using (new PerformanceLogger(GetFullMethodName(nameof(SvmCheckIn))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .SvmCheckIn();
            }
        }

        /// <summary>
        /// The daemon restart is timed and passed on with no settings. The outcome comes only from
        /// the action's Response&lt;bool&gt;.
        /// </summary>
        public async Task<Response<bool>> RestartDaemonService(IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(RestartDaemonService))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .RestartDaemonService();
            }
        }

        /// <summary>
        /// To check the status of SVM Token
        /// </summary>
        /// <returns>Response with result</returns>
        public async Task<Response<bool>> CheckSvmTokenStatus(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // The timing name is CheckSvmTokenStatus, while the action method is SvmTokenStatus.
            // Log entries follow the service method name, not the action name.
            using (new PerformanceLogger(GetFullMethodName(nameof(CheckSvmTokenStatus))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .SvmTokenStatus(settings);
            }
        }
        /// <summary>
        /// Monitored folder creation returns a MonitoredDirectoryResponse rather than a
        /// Response&lt;T&gt; wrapper, so callers must check success through that type.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(CreateMonitoredDirectoryAsync))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .CreateMonitoredDirectoryAsync(context, settings);
            }
        }
        /// <summary>
        /// Update shares the create method's context and response types, and passes the context
        /// before the settings, like create.
        /// </summary>
        public async Task<MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(UpdateMonitoredDirectoryAsync))))
            {
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .UpdateMonitoredDirectoryAsync(context, settings);
            }
        }
        /// <summary>
        /// Used by the Store Creation UI to DELETE a distribution connection from the AS Server.
        /// </summary>
        /// <param name="connectionContext">Contains relevant information about the connection.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Indicates whether or not the connection was deleted successfully from the SVM.</returns>
        public async Task<Response<bool>> DeleteDistributionConnectionFromSvm(ConnectionRequestContext connectionContext, IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // Unlike the deployment and template deletes, this call goes through
            // PatchPublisherAction, with the connection context placed before the settings.
            using (new PerformanceLogger(GetFullMethodName(nameof(DeleteDistributionConnectionFromSvm))))
            {
                // The result is the action's own Response<bool>. Any failure is reported through
                // that response or surfaces as an exception from the awaited call.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                    .DeleteDistributionConnectionFromSvm(connectionContext, settings);
            }
        }

        /// <summary>
        /// Used to delete the PatchDeployment.
        /// </summary>
        /// <typeparam name="T">Typed request context model.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="patchDeploymentId">uuid of the patch deployment</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Response with data</returns>
        public async Task<Response<T>> DeletePatchDeploymentFromSvm<T>(IPatchPublisherSettings settings, string patchDeploymentId, IProgress<ProgressData> progress)
        {
            // Deployment, template and rule deletions go through SvmAction, while distribution
            // connection deletion goes through PatchPublisherAction. A new delete operation must
            // be routed to the action class that exposes it.
            using (new PerformanceLogger(GetFullMethodName(nameof(DeletePatchDeploymentFromSvm))))
            {
                // The patch deployment id is passed on as given, with no check here for null or
                // empty values.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .DeletePatchDeploymentFromSvm<T>(settings, patchDeploymentId);
            }
        }

        /// <summary>
        /// Used to delete the PatchTemplate.
        /// </summary>
        /// <typeparam name="T">Typed request context model.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="templateData">data of the patch template</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Response with data</returns>
        public async Task<Response<T>> DeletePatchTemplateFromSvm<T>(IPatchPublisherSettings settings, PatchTemplateData templateData, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(DeletePatchTemplateFromSvm))))
            {
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .DeletePatchTemplateFromSvm<T>(settings, templateData);
            }
        }


        /// <summary>
        /// Used to delete the CustomRules.
        /// </summary>
        /// <typeparam name="T">Typed request context model.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="customRulesData">data of the custom rules</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Response with data</returns>
        public async Task<Response<SvmResult>> DeleteCustomRulesFromSvm<T>(IPatchPublisherSettings settings, CustomRulesData customRulesData, IProgress<ProgressData> progress)
        {
            // nameof on a generic method gives the bare method name, so every T is logged under
            // the same timing name.
            using (new PerformanceLogger(GetFullMethodName(nameof(DeleteCustomRulesFromSvm))))
            {
                // The action is always called with SvmResult as its type argument, whatever T the
                // caller supplies. This matches the fixed Response<SvmResult> return type, so T
                // has no effect on this call.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .DeleteCustomRulesFromSvm<SvmResult>(settings, customRulesData);
            }
        }

        /// <summary>
        /// Downloads files from SVM
        /// </summary>
        public async Task<Response<IFileCacheEntry>> DownloadFilesAsync(ISvmFileDownloadContext fileDownloadContext, IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(DownloadFilesAsync))))
            {
                // The service method is DownloadFilesAsync, while the action method is
                // DownloadFilesFromSvm. Timing is logged under the service name.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .DownloadFilesFromSvm(fileDownloadContext, settings);
            }
        }

        /// <summary>
        /// Gets the Patch data from SVM
        /// </summary>
        public async Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(IPatchPublisherSettings settings, ISvmPatchViewRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetPatchGridDataFromSvm))))
            {
                // The T type argument is passed through unchanged and sets the row type inside
                // SvmPatchResult.
                return await new SvmAction(Logging.Logging.Logger, progress)
                     .GetPatchGridDataFromSvm<T>(settings, requestContext);
            }
        }
        /// <summary>
        /// Gets the Host data from SVM
        /// </summary>
        public async Task<Response<SvmDataResult<T>>> GetDataFromSvmAsync<T>(IPatchPublisherSettings settings, ISvmDataRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetDataFromSvmAsync))))
            {
                // The timing name is GetDataFromSvmAsync, while the action method is
                // GetDataFromSvm.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetDataFromSvm<T>(settings, requestContext);
            }
        }

        /// <summary>
        /// Gets the Agent Deployment Configuration from SVM
        /// </summary>
        /// <param name="settings"> Indecates connection settings.</param>
        /// <param name="progress"> Indicates progress of the operation.</param>
        /// <returns> Agent deployment data from SVM.</returns>
        public async Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentDataFromSvm(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetAgentDeploymentDataFromSvm))))
            {
                // The result type is fixed to SvmHostAgentDetail, so this method has no type
                // parameter.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetAgentDeploymentDataFromSvm(settings);
            }
        }

        /// <summary>
        /// Gets the SmartGroup data from SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>SmartGroup data</returns>
        public async Task<Response<T>> GetSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetSmartGroupDataFromSvm))))
            {
                // Plain smart groups and host smart groups use separate action methods. Choose the
                // one that matches the group kind.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetSmartGroupDataFromSvm<T>(settings);
            }
        }

        /// <summary>
        /// Gets the SmartGroup data from SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>SmartGroup data</returns>
        public async Task<Response<T>> GetHostSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetHostSmartGroupDataFromSvm))))
            {
                // This call is timed under its own name, apart from GetSmartGroupDataFromSvm, so
                // the two appear separately in the logs.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetHostSmartGroupDataFromSvm<T>(settings);
            }
        }

        /// <summary>
        /// Gets the Site data from SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Site data</returns>
        public async Task<Response<SvmSiteResult<T>>> GetSiteDataFromSvm<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetSiteDataFromSvm))))
            {
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetSiteDataFromSvm<T>(settings);
            }
        }

        /// <summary>
        /// Gets the configure view data from SVM
        /// </summary>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Get SVM Confugure data</returns>
        public async Task<Response<SvmCheckLoginResult>> GetConfigureViewDataFromSvm(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetConfigureViewDataFromSvm))))
            {
                // The configure view result comes back as an SvmCheckLoginResult, so the same type
                // carries both login state and configure data.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetConfigureViewDataFromSvm(settings);
            }
        }

        /// <summary>
        /// Save SVM Confugure data
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Save SVM Confugure data</returns>
        public async Task<Response<T>> SaveStoreViewDataToSvm<T>(IPatchPublisherSettings settings, ISvmPatchConfigureViewRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(SaveStoreViewDataToSvm))))
            {
                // The configure view request context is passed after the settings, as in the other
                // SvmAction calls.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .SaveStoreViewDataToSvm<T>(settings, requestContext);
            }
        }
        /// <summary>
        /// Get Patch Deployment Assigments
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Get Patch Deployment Assigments</returns>
        public async Task<Response<PatchDeploymentAssignmentsResult<T>>> GetProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetProductPatchDeploymentAssignments))))
            {
                // Reading and saving assignments use the same PatchDeploymentRequestContext type.
                // Only the action method differs.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetProductPatchDeploymentAssignments<T>(settings, requestContext);
            }
        }
        /// <summary>
        /// Save Product Patch Deployment Assigments
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Save Product Patch Deployment Assigments</returns>
        public async Task<Response<T>> SaveProductPatchDeploymentAssignments<T>(IPatchPublisherSettings settings, PatchDeploymentRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(SaveProductPatchDeploymentAssignments))))
            {
                // The response type T is chosen by the caller and passed through without checking.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .SaveProductPatchDeploymentAssignments<T>(settings, requestContext);
            }
        }
        /// <summary>
        /// Sends BYOP Package Request Data to AS server.
        /// </summary>
        public async Task<Response<string>> SendPackageRequestData<T>(IPatchPublisherSettings settings, ByopPackageRequestContext requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(SendPackageRequestData))))
            {
                // The response is fixed as Response<string>. T reaches the action only as a type
                // argument and does not change the return type.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .SendPackageRequestData<T>(settings, requestContext);
            }
        }

        public async Task<Response<SvmResult>> SaveCustomRuleRequestData<T>(IPatchPublisherSettings settings, CustomRulesRequestContext requestContext, IProgress<ProgressData> progress)
        {
            // As in DeleteCustomRulesFromSvm, nameof gives the same timing name for every T.
            using (new PerformanceLogger(GetFullMethodName(nameof(SaveCustomRuleRequestData))))
            {
                // SvmResult is passed as the type argument no matter what T is, so the result
                // always fits the declared Response<SvmResult> return type.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .SaveCustomRuleRequestData<SvmResult>(settings, requestContext);
            }
        }
        /// <summary>
        /// Gets Package Status Data from Svm
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="requestContext">Indicates request Context.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>patch status data</returns>
        public async Task<Response<string>> GetPackageStatusData<T>(IPatchPublisherSettings settings, string requestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetPackageStatusData))))
            {
                // The request context here is a plain string, not a context object, and is passed
                // through unchanged.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetPackageStatusData<T>(settings, requestContext);
            }
        }

        /// <summary>
        /// Gets the vendor details from SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <param name="vpm_id"> the vpm catalog id</param>
        public async Task<Response<T>> GetVendorPatchDetailsFromSvm<T>(IPatchPublisherSettings settings, string vpm_id, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetVendorPatchDetailsFromSvm))))
            {
                // The vpm_id is passed on as given, with no check here for null or empty values.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetVendorPatchDetailsFromSvm<T>(settings, vpm_id);
            }
        }

        /// <summary>
        /// Gets the Host Details from SVM
        /// </summary>
        /// <typeparam name="T">Typed response.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Typed response of Host from SVM</returns>
        public async Task<Response<T>> GetHostDetailsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetHostDetailsFromSvm))))
            {
                // The nsiDeviceId is passed on as given, so any check on the device id belongs to
                // the action.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetHostDetailsFromSvm<T>(settings, nsiDeviceId);
            }
        }


        /// <summary>
        /// Gets the Host Scan Results from SVM
        /// </summary>
        /// <typeparam name="T">Typed response.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="hostConfigRequest">Request Context.</param>
        /// <param name="progress">Indicates progress of the operation.</param>
        /// <returns>Typed response of Host from SVM</returns>
        public async Task<Response<HostScanResult<T>>> GetHostScanResultsFromSvm<T>(IPatchPublisherSettings settings, string nsiDeviceId, HostConfigRequestContext hostConfigRequest, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetHostScanResultsFromSvm))))
            {
                // The device id and the host config request are both passed, in that order, to
                // match the action's signature.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetHostScanResultsFromSvm<T>(settings, nsiDeviceId, hostConfigRequest);
            }
        }
        /// <summary>
        /// Used by the Store Creation UI to get the list of distribution Connections in SVM Server
        /// </summary>
        /// <returns>Indicates whether or not the Distribution System Lists were obtained from the SVM.</returns>
        public async Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvmAsync<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(GetDistributionConnectionsFromSvmAsync))))
            {
                // The action method name drops the Async suffix, and timing uses the service name
                // GetDistributionConnectionsFromSvmAsync.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetDistributionConnectionsFromSvm<T>(settings);

            }
        }

        /// <summary>
        /// Test to see if the Intune Connection settings are valid.
        /// </summary>
        /// <param name="connectionContext"> context with credentials </param>
        ///<param name="progress"> progress </param>
        /// <returns>indicates test was successful or not</returns>
        public async Task<Response<bool>> TestServiceConnection(IPatchPublisherSettings settings, IServiceConnectionContext connectionContext, IProgress<ProgressData> progress)
        {
            // Unlike TestSvmConnection, this test takes settings as well as the connection
            // context.
            using (new PerformanceLogger(GetFullMethodName(nameof(TestServiceConnection))))
            {
                // The action takes the context first and the settings second, the reverse of this
                // method's parameter order.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
             .TestServiceConnection(connectionContext, settings);
            }
        }

        /// <summary>
        /// Gets Patch Info from SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">Instance which holds connection settings.</param>
        /// <param name="requestContext">Indecates API request context.</param>
        /// <param name="progress">Indecates progress of the operation.</param>
        /// <returns>Will return Typed response</returns>
        public async Task<Response<T>> GetPatchInfoFromSvmAsync<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext, IProgress<ProgressData> progress)
        {
            // Without braces, the using covers just this one return statement. Because the call is
            // awaited, the PerformanceLogger still times the full operation before it is disposed.
            using (new PerformanceLogger(GetFullMethodName(nameof(GetPatchInfoFromSvmAsync))))
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetPatchInfoFromSvmAsync<T>(settings, requestContext);
        }

        /// <summary>
        /// Save New Patch Wizard Info to SVM
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">instance which holds connection settings.</param>
        /// <param name="requestContext">Indecates API request context.</param>
        /// <param name="reportMessage">Reports progress of the operation.</param>
        /// <returns>Will return Result from SVM</returns>
        public async Task<Response<SvmResult>> SavePatchWizardInfoToSvmAsync<T>(IPatchPublisherSettings settings, ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage)
        {
            // This is the only method here that builds an SvmAction without an IProgress instance.
            // Progress is passed to the action as the reportMessage delegate instead, so callers
            // must supply that delegate to see progress messages.
            using (new PerformanceLogger(GetFullMethodName(nameof(SavePatchWizardInfoToSvmAsync))))
                return await new SvmAction(Logging.Logging.Logger)
                    .SavePatchWizardToSvmAsync<T>(settings, requestContext, reportMessage);
        }

        /// <summary>
        /// Save subscribed displayed patch records from SVM
        /// </summary>
        /// <typeparam name="T">indecates the type of Request Context Model</typeparam>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="supportPatchSubscription">contanis the subscription data.</param>
        /// <param name="progress"> Indicates the progress</param>
        /// <returns> Returns the status to whether the particular action is succeeded or not.</returns>
        public async Task<Response<T>> SaveSubscribedPatch<T>(PatchViewType patchViewType, IPatchPublisherSettings settings, ISupportPatchSubscription supportPatchSubscription, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(SaveSubscribedPatch))))
            {
                // The patch view type is passed first, matching the order of this method's
                // parameters.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .SavePatchSubscriptionToSvmAsync<T>(patchViewType, settings, supportPatchSubscription);
            }
        }

        /// <summary>
        /// Unsubscribe Patch data from APS
        /// </summary>
        /// <param name="settings">Indicates the setting class.</param>
        /// <param name="progress">Indicates the progress</param>
        /// <param name="patchUnsubscriptionData">contains the Patch Un Subscription Data with request context</param>
        public async Task<Response<bool>> UnsubscribePatch(IPatchPublisherSettings settings, IProgress<ProgressData> progress, PatchUnsubscriptionData patchUnsubscriptionData)
        {
            // Here progress comes before the unsubscription data, unlike most methods, so callers
            // passing arguments by position must follow this order.
            using (new PerformanceLogger(GetFullMethodName(nameof(UnsubscribePatch))))
            {
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .UnsubscribePatch(settings, patchUnsubscriptionData);
            }
        }

        /// <summary>
        /// Pause the subscribed patches.
        /// </summary>
        /// <typeparam name="T">Indecates the type of Request Context Model.</typeparam>
        /// <param name="settings">Indecates the setting class.</param>
        /// <param name="patchViewType">Indecates the Full Catalog or Current Subscription.</param>
        /// <param name="vpmPackageSubscriptionPauseRequestContext">Request context object which contains the Purchased Id.</param>
        /// <param name="progress">Indecates the progress</param>
        /// <returns>Returns the status to whether the Pausing subscription is succeeded or not.</returns>
        public async Task<Response<SvmSubscriptionResult>> PauseSubscribedPatch<T>(IPatchPublisherSettings settings,PatchViewType patchViewType, VpmPackageSubscriptionPauseRequestContext vpmPackageSubscriptionPauseRequestContext, IProgress<ProgressData> progress)
        {
            // Pause and resume take the patch view type after the settings, which is the reverse
            // of SaveSubscribedPatch.
            using (new PerformanceLogger(GetFullMethodName(nameof(PauseSubscribedPatch))))
            {
                // The action method name is written PausesubscribePatch, with a lowercase "s", and
                // must be called exactly as written.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .PausesubscribePatch<T>(settings, patchViewType, vpmPackageSubscriptionPauseRequestContext);
            }
        }

        /// <summary>
        /// Resume the subscribed patches.
        /// </summary>
        /// <typeparam name="T">Indecates the type of Request Context Model.</typeparam>
        /// <param name="settings">Indecates the setting class.</param>
        /// <param name="patchViewType">Indecates the Full Catalog or Current Subscription.</param>
        /// <param name="vpmPackageSubscriptionResumeRequestContext">Request context object which contains the Purchased Id.</param>
        /// <param name="progress">Indecates the progress</param>
        /// <returns>Returns the status to whether the Resuming subscription is succeeded or not.</returns>
        public async Task<Response<SvmSubscriptionResult>> ResumeSubscribedPatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType, VpmPackageSubscriptionResumeRequestContext vpmPackageSubscriptionResumeRequestContext, IProgress<ProgressData> progress) 
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(ResumeSubscribedPatch))))
            {
                // Resume mirrors pause, using ResumesubscribePatch with the same argument order.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .ResumesubscribePatch<T>(settings, patchViewType, vpmPackageSubscriptionResumeRequestContext);
            }
        }

        /// <summary>
        /// Pause the subscribed patches.
        /// </summary>
        /// <typeparam name="T">Indecates the type of Request Context Model.</typeparam>
        /// <param name="settings">Indecates the setting class.</param>
        /// <param name="patchViewType">Indecates the Full Catalog or Current Subscription.</param>
        /// <param name="spsPackageSubscriptionPauseRequestContext">Request context object which contains the Purchased Id.</param>
        /// <param name="progress">Indecates the progress</param>
        /// <returns>Returns the status to whether the Pausing subscription is succeeded or not.</returns>
        public async Task<Response<SvmSubscriptionResult>> TemplatePauseSubscribedPatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType,
            TemplatePackageSubscriptionPauseRequestContext spsPackageSubscriptionPauseRequestContext, IProgress<ProgressData> progress)
        {
            // Template pausing uses a separate context type and action method from VPM pausing.
            // Both return SvmSubscriptionResult.
            using (new PerformanceLogger(GetFullMethodName(nameof(TemplatePauseSubscribedPatch))))
            {
                // The argument order is settings, view type, then context, the same as the VPM
                // pause call.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .TemplatePausesubscribePatch<T>(settings, patchViewType, spsPackageSubscriptionPauseRequestContext);
            }
        }

        /// <summary>
        /// Resume the subscribed patches.
        /// </summary>
        /// <typeparam name="T">Indecates the type of Request Context Model.</typeparam>
        /// <param name="settings">Indecates the setting class.</param>
        /// <param name="patchViewType">Indecates the Full Catalog or Current Subscription.</param>
        /// <param name="spsPackageSubscriptionResumeRequestContext">Request context object which contains the Purchased Id.</param>
        /// <param name="progress">Indecates the progress</param>
        /// <returns>Returns the status to whether the Resuming subscription is succeeded or not.</returns>
        public async Task<Response<SvmSubscriptionResult>> TemplateResumeSubscribedPatch<T>(IPatchPublisherSettings settings, PatchViewType patchViewType,
            TemplatePackageSubscriptionResumeRequestContext spsPackageSubscriptionResumeRequestContext, IProgress<ProgressData> progress)
        {
            using (new PerformanceLogger(GetFullMethodName(nameof(TemplateResumeSubscribedPatch))))
            {
                // Template resuming mirrors template pausing and uses the same argument order.
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .TemplateResumesubscribePatch<T>(settings, patchViewType, spsPackageSubscriptionResumeRequestContext);
            }
        }

        /// <summary>
        /// Gets the all objects related to SAID DeviceId 
        /// </summary>
        /// <typeparam name="T">Indecates Typed response.</typeparam>
        /// <param name="settings">instance which holds connection settings.</param>
        /// <param name="requestContext">Indecates API request context.</param>
        ///<param name="progress"> progress </param>
        /// <returns>object</returns>
        public async Task<Response<SvmDataResult<T>>> GetSAIDDetailsFromSVM<T>(IPatchPublisherSettings settings, ISvmPatchSAIDViewRequestContext requestContext, IProgress<ProgressData> progress)
        {
            // The using statement without braces covers only this awaited return, so timing still
            // includes the whole call.
            using (new PerformanceLogger(GetFullMethodName(nameof(GetSAIDDetailsFromSVM))))
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetSAIDDetailsFromSVM<T>(settings, requestContext);
        }

        /// <summary>
        /// Gets the VPM Related Details from SVM
        /// </summary>
        /// <param name="settings">instance which holds connection settings.</param>
        /// <param name="requestContext">Indecates API request context.</param>
        ///<param name="progress"> progress </param>
        /// <returns>Will return VPM customization response</returns>
        public async Task<VpmCustomizationResponse> GetVPMTabDetails(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext, IProgress<ProgressData> progress)
        {
            // This returns a VpmCustomizationResponse directly rather than a Response<T> wrapper.
            using (new PerformanceLogger(GetFullMethodName(nameof(GetVPMTabDetails))))
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetVPMTabDetails(settings, requestContext);
        }

        /// <summary>
        /// To Get Selected Package Languages
        /// </summary>
        public async Task<Response<SvmDataResult<T>>> GetSelectedPackageLanguages<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // Selected and all package languages use separate action methods that take only the
            // settings.
            using (new PerformanceLogger(GetFullMethodName(nameof(GetSelectedPackageLanguages))))
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetSelectedPackageLanguages<T>(settings);
        }

        /// <summary>
        /// To Get All Package languages
        /// </summary>
        public async Task<Response<SvmDataResult<T>>> GetAllPackageLanguages<T>(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // The same timing and argument pattern applies as for the selected languages call.
            using (new PerformanceLogger(GetFullMethodName(nameof(GetAllPackageLanguages))))
                return await new SvmAction(Logging.Logging.Logger, progress)
                    .GetAllPackageLanguages<T>(settings);
        }

        /// <summary>
        /// Saves the Intune Connection settings to SVM
        /// </summary>
        /// <param name="connectionContext"> context with credentials </param>
        ///<param name="progress"> progress </param>
        /// <returns>indicates save was successful or not</returns>
        public async Task<Response<bool>> SaveIntuneConnection(IDistributionSystemTestConnectionContext connectionContext, IPatchPublisherSettings settings, IProgress<ProgressData> progress)
        {
            // Saving goes through PatchPublisherAction, the same class used for the connection
            // tests.
            using (new PerformanceLogger(GetFullMethodName(nameof(SaveIntuneConnection))))
            {
                // The action method is SaveIntuneDistributionConnection, while timing is logged
                // under SaveIntuneConnection.
                return await new PatchPublisherAction(Logging.Logging.Logger, progress)
                .SaveIntuneDistributionConnection(connectionContext, settings);
            }
        }

        #endregion
    }
}
