/*
 * Gives patch-management views one object for their server calls: nearly every method hands its
 * request to a PatchApiWrapper built once in the constructor, passing the stored progress reporter
 * or one supplied by the caller. Some methods reshape the result for the UI. Installer-parameter
 * methods wrap the result in a docked control and fill it only on success. Script methods turn
 * HTML-escaped text back into plain text. File-definition methods tick rows whose count is not
 * "0", bind them to a grid and keep the latest fetched result in a public field.
 * Monitored-directory methods open a new client per call, report progress, and turn any exception
 * into a logged message and a null or false result.
 */
namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    using DevExpress.XtraGrid;
    using Welrotec.PatchPublisher.API;
    using Welrotec.PatchPublisher.API.Svm;
    using Welrotec.PatchPublisher.Core;
    using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
    using Welrotec.PatchPublisher.Core.Model.Patch;
    using Welrotec.PatchPublisher.Core.Model.SPS;
    using Welrotec.PatchPublisher.Extensions;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System;
    using Welrotec.PatchPublisher.Logging;

    /// <summary>
    /// Holds no state beyond the wrapper, the progress sink and the last file-definition result, so
    /// one instance can serve several calls in turn.
    /// </summary>
    public sealed class PatchUIHelper
    {
        /// <summary>
        /// Every data call except the monitored-directory ones goes through this wrapper, and its
        /// Settings are also what each monitored-directory client is built from.
        /// </summary>
        private readonly PatchApiWrapper apiWrapper;
        /// <summary>
        /// Passed unchanged into the wrapper calls, while the monitored-directory methods use it
        /// with ?. and so accept a null reporter.
        /// </summary>
        private readonly IProgress<ProgressData> progress;
        /// <summary>
        /// Written only by LoadFileDefPathGridView, which overwrites it on every call, including
        /// with null when the fetch returns nothing; the agent-deployment loader leaves it alone.
        /// </summary>
        public FileDefinitionPathResult fileDefinitionPath;

        public PatchUIHelper(Core.Settings.IPatchPublisherSettings toolSettings, ISvmService svmService, ISvmApiCacheService apiCacheService, IProgress<ProgressData> progress)
        {
            this.progress = progress;
            // The wrapper is created once here and reused by every later call, so the settings and
            // services passed in stay fixed for the helper's lifetime.
            this.apiWrapper = new PatchApiWrapper(toolSettings, svmService, apiCacheService);
        }

        internal async Task<SpsInstallerParamControl> CreateSpsInstallerlParameterControl(ProductSps product)
        {
            // The request context asks for installer-parameter info for the product as an Install
            // package, and the result comes back typed as SpsInstallParamResult.
            var svmResult = await this.GetSpsInstallerParamDetails<SpsInstallParamResult>(PatchViewExtensions.BuildSpsRequestContextByType(PatchInfoRequestType.InstallParamInfo, product, SpsPackageType.Install, null, false), this.progress);
            // The control is built even from a null or failed result, so the caller always
            // receives a control to place in its layout; only its contents depend on success.
            var optionalParameters = new SpsInstallerParamControl(svmResult)
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Name = "optionalParameters"
            };
            // The null test comes first so Success is never read from a null result.
            if ((svmResult != null) && svmResult.Success)
            {
                optionalParameters.LoadView();
            }

            return optionalParameters;
        }

        internal async Task<SpsInstallerParamControl> CreateTemplateInstallerlParameterControl(Core.Model.Patch.Template.SpsTemplateInfo product, SpsPatchInfo patchInfo)
        {
            // Same flow as the SPS variant, but the context is built from the template and its
            // patch info with the Template package type.
            var svmResult = await this.GetSpsInstallerParamDetails<SpsInstallParamResult>(PatchViewExtensions.BuildTemplateRequestContextByType(PatchInfoRequestType.InstallParamInfo, product, patchInfo, SpsPackageType.Template, null, false), this.progress);
            var optionalParameters = new SpsInstallerParamControl(svmResult)
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Name = "optionalParameters"
            };
            if ((svmResult != null) && svmResult.Success)
            {
                // Template data comes from the product argument, not from the server result, once
                // the server call has succeeded.
                optionalParameters.LoadViewWithTemplateData(product);
            }

            return optionalParameters;
        }
        internal async Task<string> GetSpsSanitizedScriptByType(IPatchInfoRequestContext requestContext, SpsPackageType packageType, SpsScriptType selected)
        {
            // The request type is fixed to SpsScript here, and the request context already chosen
            // by the caller decides which script comes back.
            var svmResult = await this.GetSpsScriptDetails<SpsScriptResult>(requestContext, PatchInfoRequestType.SpsScript, packageType, selected, progress);

            // A missing result or missing Data gives fixed placeholder text rather than an
            // exception, so the view always has something to show.
            if ((svmResult == null) || (svmResult.Data == null))
            {
                return "No implementation available.";
            }

            return this.SanitizeScript(svmResult.Data.Script);
        }

        private string SanitizeScript(string script)
        {
            // Decoding runs in a fixed order, with &amp; after &quot; and before &lt; and &gt;. A
            // doubly escaped "&amp;lt;" therefore becomes "&lt;" and not "<", because the &lt;
            // pass runs on the result of the &amp; pass. Moving &amp; to the end would decode it
            // all the way to "<". Any null script reaching this line throws
            // NullReferenceException.
            return script.Replace("<br />", Environment.NewLine).Replace("&quot;", "\"").Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">");
        }

        /// <summary>Display FileDef Path</summary>
        internal async Task<FileDefinitionPathResult> LoadFileDefPathGridView(IPatchInfoRequestContext patchInfoRequestContext, GridControl gridControlFilePathDef, SpsPackageType packageType)
        {
            // The result is stored in the field before the null check, so a failed fetch also
            // clears whatever an earlier call left there.
            this.fileDefinitionPath = await this.GetFileDefPathsDetails<FileDefinitionPathResult>(patchInfoRequestContext, this.progress);

            if (this.fileDefinitionPath == null)
            {
                return null;
            }
            // For Byop packages the result is still returned, but the rows are not ticked and the
            // grid keeps its previous data source and tag.
            if (packageType != SpsPackageType.Byop)
            {
                    // Check is derived by string comparison: a Count of "0" gives false and "3"
                    // gives true, and any other text such as "" or "00" also counts as checked.
                    this.fileDefinitionPath.Rows.ForEach(x => x.Check = x.Count != "0");

                // Tag keeps the whole result object next to the bound Rows list, so code holding
                // only the grid can reach it later.
                gridControlFilePathDef.Tag = this.fileDefinitionPath;
                gridControlFilePathDef.DataSource = fileDefinitionPath.Rows;
            }
            return this.fileDefinitionPath;
        }

        /// <summary>
        /// Display FileDef Path on Deploy Patch Dialog
        /// </summary>
        internal FileDefinitionPathResult LoadFileDefPathGridViewForAgentDeployment(FileDefinitionPathResult defPath, GridControl gridControlFilePathDef)
        {
           
            // Applies the same tick rule as LoadFileDefPathGridView to data already fetched, with
            // no null check, so defPath and its Rows must be non-null; the fileDefinitionPath
            // field is not updated.
            defPath.Rows.ForEach(x => x.Check = x.Count != "0");
            gridControlFilePathDef.Tag = defPath;
            gridControlFilePathDef.DataSource = defPath.Rows;

            return defPath;
        }

        internal async Task<IEnumerable<T>> LoadViewData<T>(ISvmPatchViewRequestContext requestContext)
        {
            // Plain pass-through: the request context decides which grid data the wrapper fetches,
            // and the stored progress reporter gets its messages.
            return await this.apiWrapper.GetGridDataFromSvm<T>(requestContext, this.progress);
        }

        internal async Task<int> GetHostViewDataCount<T>(ISvmPatchViewRequestContext requestContext)
        {
            // Returns only the count for the same kind of request, so a caller can size a view
            // without loading the rows.
            return await this.apiWrapper.GetGridDataCountFromSvm<T>(requestContext, this.progress);
        }

        internal async Task<SvmHostAgentDetail> LoadAgentDeploymentViewData()
        {
            // Takes no request context; what is fetched depends only on the wrapper's settings and
            // services.
            return await apiWrapper.GetAgentDeploymentDataFromSvm(progress);
        }

        internal async Task<T> LoadSmartGroupViewData<T>()
        {
            return await this.apiWrapper.GetSmartGroupFromSvm<T>(this.progress);
        }

        internal async Task<T> LoadHostSmartGroupViewData<T>()
        {
            return await this.apiWrapper.GetHostSmartGroupFromSvm<T>(this.progress);
        }

        internal async Task<SvmSiteResult<T>> LoadSiteViewData<T>()
        {
            return await this.apiWrapper.GetSiteFromSvm<T>(this.progress);
        }

        internal async Task<SvmCheckLoginResult> GetConfigureViewData()
        {
            // The result type suggests a login check, but it is used here to load the configure
            // view, so both come from the same server response.
            return await this.apiWrapper.GetConfigureViewFromSvm(this.progress);
        }

        internal async Task<T> SaveStoreViewData<T>(ISvmPatchConfigureViewRequestContext requestContext)
        {
            // Sends the configure-view request context to be stored and returns whatever the
            // wrapper produces as T.
            return await this.apiWrapper.SaveStoreViewDataToSvm<T>(requestContext, this.progress);
        }

        #region PatchDeployment

        /// <summary>
        /// Unlike most methods here, progress goes to the caller's reporter rather than the stored
        /// one, so a dialog can show its own messages.
        /// </summary>
        internal async Task<IEnumerable<T>> GetProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext, IProgress<ProgressData> reportMessage)
        {
            return await apiWrapper.GetProductPatchDeploymentAssignments<T>(requestContext, reportMessage);
        }

        internal async Task<T> SaveProductPatchDeploymentAssignments<T>(PatchDeploymentRequestContext requestContext)
        {
            return await this.apiWrapper.SaveProductPatchDeploymentAssignments<T>(requestContext, this.progress);
        }

        internal async Task<T> DeletePatchDeploymentData<T>(string patchDeploymentId)
        {
            // The deployment is chosen only by its id string; the whole T response is passed back
            // for the caller to inspect.
            return await this.apiWrapper.DeletePatchDeploymentDataToSvm<T>(patchDeploymentId, this.progress);
        }

        #endregion

        internal async Task<T> DeletePatchTemplateData<T>(PatchTemplateData templateData)
        {
            return await this.apiWrapper.DeletePatchTemplateDataToSvm<T>(templateData, this.progress);
        }

        /// <summary>
        /// Always returns SvmResult, whatever T the caller names.
        /// </summary>
        internal async Task<SvmResult> DeleteCustomRulesData<T>(CustomRulesData customRulesData)
        {
            return await this.apiWrapper.DeleteCustomRulesDataToSvm<T>(customRulesData, this.progress);
        }


        #region Svm 

        internal async Task<T> GetVendorPatchDetails<T>(string vpm_id)
        {
            // The vendor patch is looked up by its vpm_id string, and the result type T is chosen
            // by the caller.
            return await this.apiWrapper.GetVendorPatchDetailsFromSvm<T>(vpm_id, this.progress);
        }

        internal async Task<T> GetHostDetails<T>(string nsiDeviceId)
        {
            return await this.apiWrapper.GetHostDetailsFromSvm<T>(nsiDeviceId, this.progress);
        }

        internal async Task<IEnumerable<T>> GetHostScanResults<T>(string nsiDeviceId, HostConfigRequestContext hostConfigRequest)
        {
            // Both the device id and the host configuration request go to the wrapper, which
            // returns the scan results as a sequence of T.
            return await this.apiWrapper.GetHostScanResultsFromSvm<T>(nsiDeviceId, hostConfigRequest, this.progress);
        }

        internal async Task<T> GetPatchInfoDetails<T>(IPatchInfoRequestContext patchInfoRequestContext, IProgress<ProgressData> reportMessage)
        {
            // Progress goes to the reporter passed in, not the stored one.
            return await this.apiWrapper.GetPatchInfoFromSvm<T>(patchInfoRequestContext, reportMessage);
        }

        internal async Task<SpsInstallParamResult> GetSpsInstallerParamDetails<T>(IPatchInfoRequestContext requestContext, IProgress<ProgressData> reportMessage)
        {
            // Always returns SpsInstallParamResult whatever T is named; the creator methods above
            // name that same type.
            return await this.apiWrapper.GetSpsInstallParamFromSvm(requestContext, reportMessage);
        }

        internal async Task<FileDefinitionPathResult> GetFileDefPathsDetails<T>(IPatchInfoRequestContext patchInfoRequestContext, IProgress<ProgressData> reportMessage)
        {
            return await this.apiWrapper.GetFileDefPathsFromSvm(patchInfoRequestContext, reportMessage);
        }

        internal async Task<SpsScriptResult> GetSpsScriptDetails<T>(IPatchInfoRequestContext requestContext, PatchInfoRequestType requestType, SpsPackageType packageType, SpsScriptType scriptType, IProgress<ProgressData> reportMessage)
        {
            return await this.apiWrapper.GetSpsScriptFromSvm(requestContext, reportMessage);
        }

        internal async Task<string> GetVpmScriptDetails(ProductVpm product, PatchInfoRequestType requestType, IProgress<ProgressData> reportMessage)
        {
            // The VPM context is built from the product and the caller's request type, then sent
            // to the same script call used for SPS scripts.
            var svmResult = await this.apiWrapper.GetSpsScriptFromSvm(PatchViewExtensions.BuildVpmRequestContextByType(product, requestType), reportMessage);

            // A failed result gives an empty string here, where GetSpsSanitizedScriptByType shows
            // placeholder text for a missing result.
            if (!svmResult.Success)
            {
                return string.Empty;
            }

            return this.SanitizeScript(svmResult.Data.Script);
        }

        internal async Task<List<SvmConnection>> GetSvmDistributionConnections<T>(IProgress<ProgressData> reportMessage)
        {
            return await this.apiWrapper.GetDistributionConnectionsFromSvm(reportMessage);
        }

        internal async Task<string> SendPackageRequestData<T>(ByopPackageRequestContext requestContext)
        {
            return await this.apiWrapper.SendPackageRequestData<T>(requestContext, this.progress);
        }

        internal async Task<SvmResult> SaveCustomRuleRequestData<T>(CustomRulesRequestContext requestContext)
        {
            // SvmResult is passed as the wrapper's type argument, so the result is SvmResult
            // whatever T the caller uses.
            return await this.apiWrapper.SaveCustomRuleRequestData<SvmResult>(requestContext, this.progress);
        }

        internal async Task<string> GetPackageStatusData<T>(string status)
        {
            return await this.apiWrapper.GetPackageStatusData<T>(status, this.progress);
        }

        internal async Task<T> GetTemplateInfo<T>(ISvmDataRequestContext requestContext, IProgress<ProgressData> reportMessage)
        {
            // Progress goes to the caller's reporter; the data request context decides which
            // template is returned as T.
            return await this.apiWrapper.GetTemplateDetails<T>(requestContext, reportMessage);
        }

        internal async Task<AdvisoryInformation> GetSAIDDetailsFromSVM(ISvmPatchSAIDViewRequestContext requestContext)
        {
            // The advisory details always come back typed as AdvisoryInformation.
            return await this.apiWrapper.GetSAIDDetailsFromSVM<AdvisoryInformation>(requestContext, this.progress);
        }


        internal async Task<Core.Model.Patch.Vpm.VpmCustomizationResponse> GetVPMTabDetails(IVPMDetailsRequestContext requestContext)
        {
            // The result type is VpmCustomizationResponse for every request context.
            return await apiWrapper.GetVPMTabDetails(requestContext, this.progress);
        }

        internal async Task<PackageLanguages> GetSelectedPackageLanguages()
        {
            // GetSelectedPackageLanguages and GetAllPackageLanguages take no arguments and differ
            // only in which wrapper call they make; both return PackageLanguages.
            return await apiWrapper.GetSelectedPackageLanguages<PackageLanguages>(this.progress);
        }

        internal async Task<PackageLanguages> GetAllPackageLanguages()
        {
            return await apiWrapper.GetAllPackageLanguages<PackageLanguages>(this.progress);
        }

        /// <summary>
        /// Creates a new monitored directory in AdminStudio
        /// </summary>
        /// <param name="context">Monitored directory context with directory details</param>
        /// <returns>MonitoredDirectoryResponse with created directory details</returns>
        internal async Task<Core.Contexts.AdminStudio.MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(Core.Contexts.AdminStudio.MonitoredDirectoryContext context)
        {
            try
            {
                // Reported before the client is created, so the user sees activity even if
                // construction fails.
                this.progress?.Report(new ProgressData { Message = "Creating monitored directory..." });
                
                // A new client is made for each call and disposed when the using block ends,
                // including when the awaited call throws.
                using (var client = new Welrotec.PatchPublisher.API.Svm.AdminStudioClient(this.apiWrapper.Settings))
                {
                    var response = await client.CreateMonitoredDirectoryAsync(context);
                    // Reported only after the awaited call completes without an exception; the
                    // response itself is not checked first.
                    this.progress?.Report(new ProgressData { Message = "Monitored directory created successfully" });
                    return response;
                }
            }
            catch (Exception ex)
            {
                // The catch covers both client construction and the request. Only the exception
                // message is logged and reported, and null is returned, so callers must treat null
                // as failure.
                Logging.Logger.Error($"Error creating monitored directory: {ex.Message}");
                this.progress?.Report(new ProgressData { Message = $"Error: {ex.Message}" });
                
                return null;
            }
        }

        /// <summary>
        /// Updates an existing monitored directory in AdminStudio
        /// </summary>
        /// <param name="context">Monitored directory context with updated details</param>
        /// <returns>MonitoredDirectoryResponse with updated directory details</returns>
        internal async Task<Core.Contexts.AdminStudio.MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(Core.Contexts.AdminStudio.MonitoredDirectoryContext context)
        {
            try
            {
                this.progress?.Report(new ProgressData { Message = "Updating monitored directory..." });
                
                using (var client = new Welrotec.PatchPublisher.API.Svm.AdminStudioClient(this.apiWrapper.Settings))
                {
                    // Same pattern as creation: one disposable client, and success is reported as
                    // soon as the awaited update returns.
                    var response = await client.UpdateMonitoredDirectoryAsync(context);
                    this.progress?.Report(new ProgressData { Message = "Monitored directory updated successfully" });
                    return response;
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error updating monitored directory: {ex.Message}");
                this.progress?.Report(new ProgressData { Message = $"Error: {ex.Message}" });
                
                return null;
            }
        }

        /// <summary>
        /// Gets a monitored directory by ID from AdminStudio
        /// </summary>
        /// <param name="id">The monitored directory ID</param>
        /// <returns>MonitoredDirectoryResponse with directory details</returns>
        internal async Task<Core.Contexts.AdminStudio.MonitoredDirectoryResponse> GetMonitoredDirectoryAsync(string id)
        {
            try
            {
                this.progress?.Report(new ProgressData { Message = "Retrieving monitored directory..." });
                
                using (var client = new Welrotec.PatchPublisher.API.Svm.AdminStudioClient(this.apiWrapper.Settings))
                {
                    // The directory is looked up by id, and whatever the client returns is passed
                    // through unchanged.
                    var response = await client.GetMonitoredDirectoryAsync(id);
                    this.progress?.Report(new ProgressData { Message = "Monitored directory retrieved successfully" });
                    return response;
                }
            }
            catch (Exception ex)
            {
                // Any error while getting the directory becomes a log entry, a progress message
                // and a null result.
                Logging.Logger.Error($"Error getting monitored directory: {ex.Message}");
                this.progress?.Report(new ProgressData { Message = $"Error: {ex.Message}" });
                
                return null;
            }
        }

        /// <summary>
        /// Deletes a monitored directory from AdminStudio
        /// </summary>
        /// <param name="id">The monitored directory ID</param>
        /// <returns>MonitoredDirectoryResponse indicating the result of the operation</returns>
        internal async Task<Core.Contexts.AdminStudio.MonitoredDirectoryResponse> DeleteMonitoredDirectoryAsync(string id)
        {
            try
            {
                this.progress?.Report(new ProgressData { Message = "Deleting monitored directory..." });
                
                using (var client = new Welrotec.PatchPublisher.API.Svm.AdminStudioClient(this.apiWrapper.Settings))
                {
                    // The delete result is returned as a MonitoredDirectoryResponse, so the caller
                    // reads that response to learn the outcome.
                    var response = await client.DeleteMonitoredDirectoryAsync(id);
                    this.progress?.Report(new ProgressData { Message = "Monitored directory deleted successfully" });
                    return response;
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error deleting monitored directory: {ex.Message}");
                this.progress?.Report(new ProgressData { Message = $"Error: {ex.Message}" });
                
                return null;
            }
        }

        /// <summary>
        /// Tests the connection to AdminStudio
        /// </summary>
        /// <returns>True if connection is successful, false otherwise</returns>
        internal async Task<bool> TestAdminStudioConnectionAsync()
        {
            try
            {
                this.progress?.Report(new ProgressData { Message = "Testing AdminStudio connection..." });
                
                using (var client = new Welrotec.PatchPublisher.API.Svm.AdminStudioClient(this.apiWrapper.Settings))
                {
                    var isConnected = await client.TestConnectionAsync();
                    // A false result from the client is reported as a failed connection without an
                    // exception, and is kept apart from the error path below.
                    this.progress?.Report(new ProgressData { Message = isConnected ? "Connection successful" : "Connection failed" });
                    return isConnected;
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error testing AdminStudio connection: {ex.Message}");
                this.progress?.Report(new ProgressData { Message = $"Error: {ex.Message}" });
                // Any exception, including one from building the client, is reported as an error
                // and gives false, the same value as a failed test.
                return false;
            }
        }

        #endregion
    }
}
