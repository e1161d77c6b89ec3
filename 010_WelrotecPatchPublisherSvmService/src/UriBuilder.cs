/*
 * Builds the request URI strings that this service sends to an SVM server and to an AdminStudio
 * service connection. Most builders fill a UriConstants template through String.Format with the
 * configured server address, the SVM token, request-specific identifiers and often the current UTC
 * tick count. The list and package-info builders then pass the string through a chain of
 * UriExtensions calls, each taking the previous result, with query keys looked up by
 * PatchModelExtensions.GetDescription. Request contexts arrive as interfaces and are cast to the
 * concrete type each builder reads. The only shared state is the settings reference, so the
 * builders have no required call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.SvmService.Constants;
using Welrotec.PatchPublisher.SvmService.Extensions;

using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Enum;

namespace Welrotec.PatchPublisher.SvmService
{
    /// <summary>
    /// Class to build web request uris
    /// </summary>
    public sealed class UriBuilder
    {
        #region Private Members
        /// <summary>
        /// Read on every call and never cached, so each URI uses the server address, token and
        /// machine GUID the settings object holds at that moment; it is also cast to
        /// IPatchPublisherSettings for the AdminStudio lookups.
        /// </summary>
        private readonly ISvmSettings settings;        
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// UriBuilder Contructor
        /// </summary>
        public UriBuilder(ISvmSettings settings)
        {
            // No null check is made here; a null settings object only fails later, with a
            // NullReferenceException on the first builder that reads it.
            this.settings = settings;
        }
        #endregion Constructor

        #region Internal Methods

        /// <summary>
        /// To build the uri for SVM server connection
        /// </summary>
        /// <param name="context">ConnectionRequestContext</param>
        /// <returns>connection uri</returns>
        internal string BuildConnectionUri(ConnectionRequestContext context)
        {            
            // Arguments go in template index order: server base address, machine GUID, token, then
            // the UTC tick count. The tick count makes each built string differ from the one
            // before, and the context argument is not read.
            return String.Format(UriConstants.ConnectionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.MachineGuid, settings.SvmToken, DateTime.UtcNow.Ticks);   
        }

        /// <summary>
        /// To build the uri for Package Request
        /// </summary>
        /// <returns>Uri for patch list</returns>
        internal string BuildPackageRequestUri(ByopPackageRequestContext context)
        {
            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            // The first AdminStudio connection found supplies the host. If none exists,
            // FirstOrDefault returns null and reading HostName throws NullReferenceException. The
            // same happens if settings does not implement IPatchPublisherSettings, because the
            // 'as' cast then yields null. The five context values are placed into the template as
            // given.
            var uri = String.Format (UriConstants.ByoPackageRequestUriTemplate,
                serviceConnection.HostName,                
                context.product, context.vendor, context.version, context.priority, context.source);

            // The optional parameters are appended with a leading '&', so the template must
            // already end in a query string. Null and empty values both leave the parameter out.
            if (!string.IsNullOrEmpty(context.workflowId))
            {
                // UrlEncode keeps reserved characters from splitting the query. For example, "a
                // b&c" becomes "a+b%26c".
                uri = uri + "&WorkflowId=" + HttpUtility.UrlEncode(context.workflowId);
            }

            // A non-empty subscribe value brings PackageFeedId along with it. An empty subscribe
            // drops both parameters, whatever packageFeedId holds.
            if (!string.IsNullOrEmpty(context.subscribe))
            {
                uri = uri + "&Subscribe=" + HttpUtility.UrlEncode(context.subscribe);
                // PackageFeedId is added whenever Subscribe is added, even if packageFeedId is
                // empty. Its value then follows the '=' with nothing.
                uri = uri + "&PackageFeedId=" + HttpUtility.UrlEncode(context.packageFeedId);
            }
            // The order of the appends sets the order of parameters in the result: WorkflowId
            // first, then Subscribe, then PackageFeedId.
            return uri;
        }

        /// <summary>
        /// To build the uri for Create Monitored Directory
        /// </summary>
        /// <returns>Uri for Monitored Directory Create</returns>
        internal string BuildMonitoredDirectoryCreateUri()
        {

            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            // Only the AdminStudio host fills this template. It throws NullReferenceException the
            // same way when no AdminStudio connection is configured.
            return String.Format(UriConstants.MonitoredDirectoryCreateUriTemplate,serviceConnection.HostName);
        }

        /// <summary>
        /// To build the uri for Update Monitored Directory
        /// </summary>
        /// <returns>Uri for Monitored Directory Update</returns>
        internal string BuildMonitoredDirectoryUpdateUri(string monitoredDirectoryId)
        {

            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            return String.Format(UriConstants.MonitoredDirectoryUpdateUriTemplate, serviceConnection.HostName);
        }

        /// <summary>
        /// To build the uri for Get Monitored Directory
        /// </summary>
        /// <returns>Uri for Monitored Directory Get</returns>
        internal string BuildMonitoredDirectoryGetUri(string monitoredDirectoryId)
        {
            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            // The host is placeholder 0 and the directory id is placeholder 1. The id is inserted
            // as given, without URL encoding.
            return String.Format(UriConstants.MonitoredDirectoryGetUriTemplate, serviceConnection.HostName, monitoredDirectoryId);
        }

        /// <summary>
        /// To build the uri for Delete Monitored Directory
        /// </summary>
        /// <returns>Uri for Monitored Directory Delete</returns>
        internal string BuildMonitoredDirectoryDeleteUri(string monitoredDirectoryId)
        {
            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            // This uses the same host lookup and argument order as the Get builder, but with the
            // delete template.
            return String.Format(UriConstants.MonitoredDirectoryDeleteUriTemplate, serviceConnection.HostName, monitoredDirectoryId);
        }

        /// <summary>
        /// To build the uri for Custom Rules
        /// </summary>
        /// <returns>Uri for Custom Rules</returns>
        internal string BuildCustomRulesRequestUri(CustomRulesRequestContext context)
        {
            // The template is filled only from settings and the tick count; no field of the
            // context appears in the result.
            return String.Format(UriConstants.SaveCustomScanRulesUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }        

        /// <summary>
        /// To build the uri for registering the daemon
        /// </summary>
        /// <returns>register daemon uri</returns>
        internal string BuildRegisterDaemonUri()
        {            
            /*The daemon would be registered with svm server*/
            return String.Format(UriConstants.RegisterDaemonTemplate,
                settings.SvmServer.AbsoluteUri,
                SvmServiceConstants.Version, Environment.MachineName,
                settings.SvmToken, settings.MachineGuid, DateTime.UtcNow.Ticks);   
        }

        /// <summary>
        /// To build the uri for SVM data A/C to type specified
        /// </summary>
        /// <param name="requestContext"> SvmDataRequestContext</param>
        /// <returns>uri</returns>
        internal string BuildGetSvmDataByTypeUri(ISvmDataRequestContext requestContext)
        {
            // The request type picks the template. The context is cast to the concrete type that
            // carries the field that template needs.
            switch (requestContext.DataRequestType)
            {
                case SvmDataRequestType.TemplateDetail:
                    // The cast is an explicit one, so a context whose DataRequestType is
                    // TemplateDetail but whose runtime type is not SvmTemplateDataRequestContext
                    // throws InvalidCastException.
                    return String.Format(UriConstants.GetPatchTemplateInfoUriTemplate,
                        settings.SvmServer.AbsoluteUri, settings.SvmToken,
                        ((SvmTemplateDataRequestContext)requestContext).TemplateId);               
                default:
                    // Every other request type gives an empty string rather than an exception, so
                    // callers must check for an empty result.
                    return String.Empty;
            }
        }

        /// <summary>
        /// To build the uri SPS Patch List view
        /// </summary>
        internal string BuildGetPatchListUri(ISvmPatchViewRequestContext requestContext)
        {
            // The explicit cast throws InvalidCastException for any other
            // ISvmPatchViewRequestContext implementation. SmartGroupId is still read through the
            // interface.
            var context = ((SpsPatchViewRequestContext)requestContext);

            // Argument order is server, token, smart group, search text, search type, ticks. The
            // search values are placed as given, with no encoding in this method.
            string uri = String.Format(UriConstants.PatchListUriTemplateSmartGroupValue,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, requestContext.SmartGroupId,
                context.ProductSps.Search, context.ProductSps.SearchType, DateTime.UtcNow.Ticks);

            // Each call receives the URI built so far and returns the string that replaces it, so
            // these lines run strictly in order. The query key comes from GetDescription for the
            // named property of SpsPatchViewRequestContext; the string argument must match that
            // property's name.
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ShowOnlyEolOrInsecure, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("ShowOnlyEolOrInsecure"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.OnlyUpdatable, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("OnlyUpdatable"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.HideMicrosoftProducts, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("HideMicrosoftProducts"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ShowSolutions, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("ShowSolutions"), uri);           
            uri = UriExtensions.AppendUriBasedOnIntValue(context.HighlightNonExisting, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("HighlightNonExisting"), uri);
            // SpsLitePage goes through the Boolean variant of the helper, unlike the integer flags
            // above it.
            uri = UriExtensions.AppendUriBasedOnBoolean(context.SpsLitePage, PatchModelExtensions.GetDescription<SpsPatchViewRequestContext>("SpsLitePage"), uri);
            return uri;
        }

        /// <summary>
        /// To build the uri vendor patch List view
        /// </summary>
        internal string BuildGetVendorPatchListUri(ISvmPatchViewRequestContext requestContext)
        {
            // The context is cast to VpmPatchViewRequestContext for the filter flags. The explicit
            // cast throws InvalidCastException for any other context type.
            var context = ((VpmPatchViewRequestContext)requestContext);
            // The base URI holds only server, token, smart group and ticks. Every filter after it
            // is layered on through the UriExtensions chain.
            string uri = String.Format(UriConstants.VendorPatchListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, requestContext.SmartGroupId, DateTime.UtcNow.Ticks);
            // The flags below are chained in a fixed order, and each line takes the previous
            // result. Inserting a new filter means choosing its place in this sequence, because
            // the order of the calls sets the order of parameters.
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DownloadOnly, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DownloadOnly"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.MyEnvironmentProducts, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("MyEnvironmentProducts"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.NotMyEnvironmentProducts, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("NotMyEnvironmentProducts"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ReadyDeploy, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ReadyDeploy"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.MacDownload, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("MacDownload"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ShowSolutions, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ShowSolutions"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.HideMicrosoftProducts, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("HideMicrosoftProducts"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ProductsPatched, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ProductsPatched"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DigitallySigned, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DigitallySigned"), uri);
            // LanguagesSelected is the only string-valued filter in this chain. It goes through
            // the string helper and is passed without URL encoding here.
            uri = UriExtensions.AppendUriBasedOnStringValue(context.LanguagesSelected, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("LanguagesSelected"), uri);
            // The deploy-type flags run from Windows formats through to the Mac formats.
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeExe, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeExe"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMsi, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMsi"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMsix, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMsix"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMsp, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMsp"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMsu, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMsu"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypePortable, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypePortable"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeWinZipped, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeWinZipped"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeWinOthers, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeWinOthers"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeDmg, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeDmg"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypePkg, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypePkg"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMacZipped, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMacZipped"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.DeployTypeMacOthers, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("DeployTypeMacOthers"), uri);
            // The architecture flags follow, with Windows and ARM entries first and then the Mac
            // entries. They are looked up by property name in the same way.
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchWin64, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchWin64"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchWin32, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchWin32"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchArm, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchArm"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchArm64, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchArm64"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchNeutral, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchNeutral"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchIntel, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchIntel"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchAppleSilicon, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchAppleSilicon"), uri);
            uri = UriExtensions.AppendUriBasedOnIntValue(context.ArchMacOthers, PatchModelExtensions.GetDescription<VpmPatchViewRequestContext>("ArchMacOthers"), uri);
            return uri;
        }

        /// <summary>
        /// To build the uri for host details
        /// </summary>
        internal string BuildGetHostDetailsUri(string nsiDeviceId)
        {
            // The device id is inserted as given, between the token and the tick count.
            return string.Format(UriConstants.HostDetailsUriTemplate, settings.SvmServer.AbsoluteUri, settings.SvmToken, nsiDeviceId, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri for host scan results
        /// </summary>
        internal string BuildGetHostScanResultsUri(string nsiDeviceId, HostConfigRequestContext hostConfigRequest)
        {
            // The three host configuration values fill consecutive placeholders after the device
            // id: secure, end-of-life, then insecure, with ticks last.
            return string.Format(UriConstants.HostScanResultsUriTemplate, settings.SvmServer.AbsoluteUri, settings.SvmToken, nsiDeviceId, hostConfigRequest.SecureValue, hostConfigRequest.EndOfLifeValue, hostConfigRequest.InsecureValue, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri VPM Patch details view
        /// </summary>
        internal string BuildGetVendorPatchDetailsUri(string vpm_id)
        {
           
            // The VPM id is placeholder 2, followed by the tick count.
            return String.Format(UriConstants.VendorPatchDetailsUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, vpm_id, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri for VPM Subscription Details View
        /// </summary>
        internal string BuildGetVpmPatchSubscriptionDetailsUri(ISvmPatchViewRequestContext requestContext)
        {
            // Because of the 'as' cast, a context of another type becomes null, and reading VpmId
            // then throws NullReferenceException instead of InvalidCastException.
            var patchInformationRequestContext = requestContext as PatchInformationRequestContext;

            return String.Format(UriConstants.VpmPatchSubscriptionDetailsUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, patchInformationRequestContext.VpmId, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri SPS Subscription Details View
        /// </summary>
        internal string BuildGetSpsPatchSubscriptionDetailsUri(ISvmPatchViewRequestContext requestContext)
        {
            // This uses the same 'as' pattern, so a context that is not
            // SvmSpsPatchViewRequestContext fails with NullReferenceException when TemplateId is
            // read.
            var patchInformationRequestContext = requestContext as SvmSpsPatchViewRequestContext;

            return string.Format(UriConstants.SpsPatchSubscriptionDetailsUriTemplate, 
                settings.SvmServer.AbsoluteUri, settings.SvmToken, patchInformationRequestContext.TemplateId, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri for unsubscription of a patch
        /// </summary>
        internal string BuildUnsubscriptionPatchsUri(PatchUnsubscriptionData patchUnsubscriptionData)
        {
            // Only PatchViewType.Vpm takes the VPM path. Every other view type, including any
            // value added later, falls through to the SPS builder.
            if (patchUnsubscriptionData.PatchViewType == PatchViewType.Vpm)
            {
                return BuildUnsubscriptionVpmPatchsUri(patchUnsubscriptionData.VpmId);
            }
            // The SPS variant needs both the template id and its name, while the VPM variant needs
            // only the VPM id.
            return BuildUnsubscriptionSpsPatchsUri(patchUnsubscriptionData.TemplateId, patchUnsubscriptionData.TemplateName);
        }

        /// <summary>
        ///  To build the uri for unsubscription of a VPM patch
        /// </summary>
        internal string BuildUnsubscriptionVpmPatchsUri(string vpmId)
        {
             // The token comes before the VPM id, and the tick count comes last.
             return String.Format(UriConstants.UnsubscribeVpmPackageUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, vpmId, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri for Patch Window Unsubscribe View
        /// </summary>
        internal string BuildUnsubscriptionSpsPatchsUri(string templateId,string templateName)
        {
            // The template name is the last placeholder, placed after the tick count rather than
            // next to the template id.
            return string.Format(UriConstants.UnsubscribeSpsPackageUriTemplate, settings.SvmServer.AbsoluteUri, settings.SvmToken, templateId, DateTime.UtcNow.Ticks, templateName);
        }

        /// <summary>
        /// To build the uri BYOP Patch List view
        /// </summary>
        internal string BuildGetByoPatchListUri(ISvmPatchViewRequestContext requestContext)
        {
            // With the 'as' cast, a context of the wrong type makes context null, and reading
            // SmartGroupId throws NullReferenceException.
            var context = (requestContext as ByopPatchViewRequestContext);
            return String.Format(UriConstants.ByoPatchListUriTemplate,
               settings.SvmServer.AbsoluteUri, settings.SvmToken, context.SmartGroupId,
               context.PackageType, DateTime.UtcNow.Ticks);
        }
        /// <summary>
        /// To build the uri for patch template List view
        /// </summary>
        internal string BuildGetPatchTemplateListUri(ISvmPatchViewRequestContext requestContext)
        {
            // The context parameter is not read; the URI depends only on settings and the current
            // ticks.
            return String.Format(UriConstants.PatchTemplateListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri Host List view
        /// </summary>
        internal string BuildGetHostListUri(ISvmPatchViewRequestContext requestContext)
        {
            // The explicit cast requires a HostPatchViewRequestContext.
            var context = ((HostPatchViewRequestContext)requestContext);          

            // The paging values CurrentPage and StartIndex come after the search text. With ticks
            // last, this template takes eight values in this exact order.
            return String.Format(UriConstants.HostListUriTemplate,
                settings.SvmServer.AbsoluteUri, 
                settings.SvmToken, 
                context.SmartGroupId,
                context.HostSiteGroupId,
                context.SoftwareInspectorId,
                context.ProductHost.Search, context.CurrentPage, context.StartIndex, DateTime.UtcNow.Ticks);

        }

        /// <summary>
        /// To build the uri for custom scan rules list view
        /// </summary>
        internal string BuildGetCustomScanRulesDetailsUri(ISvmPatchViewRequestContext requestContext)
        {
            // This is filled from settings and ticks only, like the template list builder.
            return String.Format(UriConstants.CustomScanRulesListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// To build the uri for Patch Deployment Status view
        /// </summary>
        internal string BuildGetPatchDeploymentStatusListUri(ISvmPatchViewRequestContext requestContext)
        {
            // The search values come from ProductPatchDeployment, so that object must be non-null
            // or the format call throws.
            var context = ((PatchDeploymentRequestContext)requestContext);
            // Here ticks is placeholder 2, before the search text and type, unlike most builders
            // in this class, which put ticks last.
            return String.Format(UriConstants.PatchDeploymentStatusListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks, context.ProductPatchDeployment.Search, context.ProductPatchDeployment.SearchType);
        }

        /// <summary>
        /// To build the uri SPS Fetch package details view
        /// </summary>
        internal string BuildSpsPackageInfoUri(IPatchInfoRequestContext requestContext)
        {
            // The explicit cast requires a SpsPatchInfoRequestContext. No tick count is added to
            // this URI.
            var context = ((SpsPatchInfoRequestContext)requestContext);
            // ProductId and VersionRuleId are required parts of the template, while the remaining
            // fields are added through the helper chain.
            string uri = string.Format(UriConstants.SpsPckageInfoUriTemplate, settings.SvmServer.AbsoluteUri, settings.SvmToken, context.ProductId, context.VersionRuleId);

            uri = UriExtensions.AppendUriBasedOnStringValue(context.Version, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("Version"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.SpecialVersion, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("SpecialVersion"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Architecture, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("Architecture"), uri);
            // DownloadUrl is URL-encoded before it is handed over, so any '&', '?' or '=' inside
            // it stays part of one value and does not start new query parameters.
            uri = UriExtensions.AppendUriBasedOnStringValue(HttpUtility.UrlEncode(context.DownloadUrl), PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("DownloadUrl"), uri);
            // DisregardArchitecture is passed as a string, like the other fields in this chain.
            uri = UriExtensions.AppendUriBasedOnStringValue(context.DisregardArchitecture, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("DisregardArchitecture"), uri);
            return uri;
        }

        /// <summary>
        /// To build the uri VPM Fetch package details view
        /// </summary>
        internal string BuildVpmPackageInfoUri(IPatchInfoRequestContext requestContext)
        {
            // Ticks comes third here, before ProductId and VpmId.
            var context = ((VpmPackageInfoRequestContext)requestContext);
            string uri = string.Format(UriConstants.VpmPckageInfoUriTemplate, settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks, context.ProductId, context.VpmId);
            // Architecture is the only optional parameter, and the chained result is returned
            // directly.
            return UriExtensions.AppendUriBasedOnStringValue(context.Architecture, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("Architecture"), uri);
        }

        /// <summary>
        /// To build the uri for SPS Installer Parameters view
        /// </summary>
        internal string BuildSpsInstallerParamUri(IPatchInfoRequestContext requestContext)
        {
            // The explicit cast requires SpsInstallParamRequestContext. Version and SpecialVersion
            // are optional and are chained after the product and version rule.
            var context = ((SpsInstallParamRequestContext)requestContext);

            string uri = string.Format(UriConstants.SpsInstallParamUriTemplate, settings.SvmServer.AbsoluteUri,
              settings.SvmToken, context.ProductId, context.VersionRuleId);
            // The keys are looked up on SpsPatchInfoRequestContext, so they follow that type's
            // property descriptions.
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Version, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("Version"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.SpecialVersion, PatchModelExtensions.GetDescription<SpsPatchInfoRequestContext>("SpecialVersion"), uri);
            return uri;
        }
        
        /// <summary>
        /// To build the uri for SPS File Definition Paths view
        /// </summary>
        internal string BuildSpsFileDefPathsUri(IPatchInfoRequestContext requestContext)
        {
            // The explicit cast requires SpsFileDefPathRequestContext. Its Version is a required
            // template value here, not an optional parameter.
            var context = ((SpsFileDefPathRequestContext)requestContext);
            string uri = string.Format(UriConstants.SpsFileDefPathsUriTemplate, settings.SvmServer.AbsoluteUri,
               settings.SvmToken, context.ProductId, context.Version);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Architecture, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("Architecture"), uri);
            // SpsUrl is URL-encoded before it is added, for the same reason as DownloadUrl in the
            // package-info builder.
            uri = UriExtensions.AppendUriBasedOnStringValue(HttpUtility.UrlEncode(context.SpsUrl), PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("SpsUrl"), uri);
            // DirectDownload is sent only when viewSolutions is on. The server's view settings
            // send the flag as "1"/"0" (Convert.ToBoolean threw on "1", so no paths were fetched);
            // "true" counts too, and null leaves the parameter out.
            if (context.viewSolutions == "1" || (bool.TryParse(context.viewSolutions, out var viewSolutions) && viewSolutions))
            {
                // The condition accepts "1" and any casing of "true", since bool.TryParse ignores
                // case and surrounding spaces. "0", "false", "yes", an empty string and null all
                // skip DirectDownload.
                uri = UriExtensions.AppendUriBasedOnStringValue(HttpUtility.UrlEncode(context.DirectDownload), PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("DirectDownload"), uri);
            }
            // IsRelevant and Dc are always passed to the helper, whether or not DirectDownload was
            // added.
            uri = UriExtensions.AppendUriBasedOnStringValue(context.IsRelevant, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("IsRelevant"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Dc, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("Dc"), uri);
            return uri;
        }

        /// <summary>
        /// To build the uri for VPM File Definition Paths view
        /// </summary>
        internal string BuildVpmFileDefPathsUri(IPatchInfoRequestContext requestContext)
        {
            // The explicit cast requires VpmFileDefPathRequestContext. The VPM id and ticks belong
            // to the template itself.
            var context = ((VpmFileDefPathRequestContext)requestContext);

            string uri = string.Format(UriConstants.VpmFileDefPathsUriTemplate, settings.SvmServer.AbsoluteUri,
               settings.SvmToken, context.ProductId, context.Version, context.VpmId, DateTime.UtcNow.Ticks);
            // The keys are taken from SpsFileDefPathRequestContext descriptions. DirectDownload is
            // chained here without the viewSolutions check that the SPS builder uses.
            uri = UriExtensions.AppendUriBasedOnStringValue(context.IsRelevant, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("IsRelevant"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Architecture, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("Architecture"), uri);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.DirectDownload, PatchModelExtensions.GetDescription<SpsFileDefPathRequestContext>("DirectDownload"), uri);
            return uri;
        }

        /// <summary>
        /// To build the uri for SPS Script view
        /// </summary>
        internal string BuildSpsScriptUri(IPatchInfoRequestContext requestContext)
        {
            // Category and ScriptType are required template values, and Multilingual is the one
            // optional parameter.
            var context = ((SpsScriptRequestContext)requestContext);
            string uri = string.Format(UriConstants.SpsScriptUriTemplate, settings.SvmServer.AbsoluteUri,
               settings.SvmToken, context.Category, context.ScriptType);
            uri = UriExtensions.AppendUriBasedOnStringValue(context.Multilingual, PatchModelExtensions.GetDescription<SpsScriptRequestContext>("Multilingual"), uri);
            return uri;
        }

        #endregion Internal Methods

        /// <summary>
        /// This builder, like the two after it, fills its template with server, token and ticks
        /// only, each with its own grouping template.
        /// </summary>
        internal string BuildGetPatchListSmartGroupUri()
        {
            return String.Format(UriConstants.PatchListBySmartGroupUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }


        internal string BuildGetPatchListHostSmartGroupUri()
        {
            return String.Format(UriConstants.PatchListByHostSmartGroupUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        internal string BuildGetPatchListSiteUri()
        {
            return String.Format(UriConstants.PatchListBySiteUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// It takes no input beyond settings and the current ticks.
        /// </summary>
        internal string BuildGetDistributionConnectionsUri()
        {
            return String.Format(UriConstants.DistributionConnectionsUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// This has the same shape as the other parameterless list builders.
        /// </summary>
        internal string BuildGetConfigureViewUri()
        {
            return String.Format(UriConstants.ConfigureViewTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// The save builders below carry no tick count; only the server address and token fill
        /// their templates.
        /// </summary>
        internal string BuildSavePatchWizardAsPackageUri()
        {
            return String.Format(UriConstants.SavePatchWizardAsPackageUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildSavePatchWizardAsTemplateUri()
        {
            return String.Format(UriConstants.SavePatchWizardAsTemplateUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// Only Vpm selects the VPM save URI, and every other view type gets the SPS one. The pause
        /// and resume dispatchers below follow the same rule.
        /// </summary>
        internal string BuildSavePatchSubscription(PatchViewType patchViewType)
        {
            if (patchViewType == PatchViewType.Vpm)
            {
               return BuildSaveVpmPatchSubscriptionUri();
            }
            return BuildSaveSpsPatchSubscriptionUri();
        }

        /// <summary>
        /// This is the VPM target of the subscription-save dispatcher. It can also be called
        /// directly.
        /// </summary>
        internal string BuildSaveVpmPatchSubscriptionUri()
        {
            return String.Format(UriConstants.SaveVpmPatchSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildSaveSpsPatchSubscriptionUri()
        {
            return String.Format(UriConstants.SaveSpsPatchSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// The pause request is dispatched by view type, like the save request.
        /// </summary>
        internal string BuildSavePauseSubscription(PatchViewType patchViewType)
        {
            if (patchViewType == PatchViewType.Vpm)
            {
                return BuildSaveVpmPauseSubscriptionUri();
            }
            return BuildSaveSpsPauseSubscriptionUri();
        }

        internal string BuildSaveVpmPauseSubscriptionUri()
        {
            return String.Format(UriConstants.SaveVpmPauseSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildSaveSpsPauseSubscriptionUri()
        {
            return String.Format(UriConstants.SaveSpsPauseSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// The resume request is dispatched by view type, like save and pause.
        /// </summary>
        internal string BuildSaveResumeSubscription(PatchViewType patchViewType)
        {
            if (patchViewType == PatchViewType.Vpm)
            {
                return BuildSaveVpmResumeSubscriptionUri();
            }           
            return BuildSaveSpsResumeSubscriptionUri();
        }

        internal string BuildSaveVpmResumeSubscriptionUri()
        {
             return String.Format(UriConstants.SaveVpmResumeSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildSaveSpsResumeSubscriptionUri()
        {
            return String.Format(UriConstants.SaveSpsResumeSubscriptionUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// The argument order differs from most builders here: ticks is placeholder 1 and the token
        /// is placeholder 2.
        /// </summary>
        internal string BuildSvmConnectionTokenStatusUri()
        {
            return String.Format(UriConstants.SvmConnectionTokenStatusUriTemplate, settings.SvmServer.AbsoluteUri, DateTime.UtcNow.Ticks, settings.SvmToken);
        }
        /// <summary>
        /// This has no tick count and takes only the server and token.
        /// </summary>
        internal string BuildStoreViewUri()
        {
            return String.Format(UriConstants.StorePatchListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// Six ProductPatchDeployment values follow the ticks in template order. A null
        /// ProductPatchDeployment throws NullReferenceException before formatting.
        /// </summary>
        internal string BuildProductPatchDeploymentAssignmentsUri(PatchDeploymentRequestContext requestContext)
        {
            return String.Format(UriConstants.ProductPatchDeploymentAssignmentsTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken, DateTime.UtcNow.Ticks, requestContext.ProductPatchDeployment.TaskGuid, requestContext.ProductPatchDeployment.ConnectionId, requestContext.ProductPatchDeployment.WizardId, requestContext.ProductPatchDeployment.SinglePatchId, requestContext.ProductPatchDeployment.VpmId, requestContext.ProductPatchDeployment.SubscriptionId);
        }

        /// <summary>
        /// This is paired with the Get assignments builder, but takes only server and token.
        /// </summary>
        internal string BuildSaveProductPatchDeploymentAssignmentsUri()
        {
            return String.Format(UriConstants.SaveProductPatchDeploymentAssignmentsTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// The delete builders fill their templates with server and token only; the identifiers to
        /// delete are not part of the URI.
        /// </summary>
        internal string BuildDeletePackageStatusDetailsUri()
        {
            return String.Format(UriConstants.PatchDeploymentStatusDeleteUriTemplate,
               settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildDeletePatchTemplateDetailsUri()
        {
            return String.Format(UriConstants.PatchTemplateDeleteUriTemplate,
               settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildDeleteCustomRulesDetailsUri()
        {
            return String.Format(UriConstants.PatchCustomRulesDeleteUriTemplate,
              settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// This has the same shape as BuildStoreViewUri, with the vendor patch template.
        /// </summary>
        internal string BuildVpmPackageViewUri()
        {
            return String.Format(UriConstants.StoreVendorPatchListUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// It takes only the configured server and token.
        /// </summary>
        internal string BuildGetSvmHostAgentDetailUri()
        {
            return String.Format(UriConstants.HostAgentDetailUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        /// <summary>
        /// The caller supplies the host instead of it coming from the AdminStudio lookup, so this
        /// works before any connection is stored in settings.
        /// </summary>
        internal string BuildAdminStudioConnectionUri(string serviceConnectionHost)
        {
            return String.Format(UriConstants.AdminStudioConnectionUriTemplate,
                serviceConnectionHost);
        }

        /// <summary>
        /// This uses the same first-AdminStudio-connection lookup as the monitored directory
        /// builders, and fails the same way when none is configured.
        /// </summary>
        internal string BuildGetPackageStatusDetailsUri(string packageRequestId)
        {
            // get the service connection based on servicetype
            var serviceConnection = (settings as IPatchPublisherSettings).ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

            // The package request id is placeholder 1 and is inserted without encoding.
            return String.Format(UriConstants.PackageStatusDetailsUriTemplate, serviceConnection.HostName, packageRequestId);
        }

        /// <summary>
        /// It takes only the configured server and token.
        /// </summary>
        internal string BuildSAIDDetailsViewUri()
        {
            return String.Format(UriConstants.SpsSAIDDetailsUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildVPMDetailsViewUri(int packageId, string cstId)
        {
            // The base address and token come from UriConstants, not from settings, so this URI
            // does not change with the configured SVM server or token.
            return String.Format(UriConstants.GetPackageUriTemplate,
                UriConstants.SvmPublicAPIUri, UriConstants.SvmPublicAPIToken, packageId, cstId);
        }
        /// <summary>
        /// The language lookups take only the server and token.
        /// </summary>
        internal string BuildVPMSelectedLanguageUri()
        {
            return String.Format(UriConstants.GetVPMSelectedLanguageUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }

        internal string BuildVPMAllLanguageUri()
        {
            return String.Format(UriConstants.GetVPMAllLanguageUriTemplate,
                settings.SvmServer.AbsoluteUri, settings.SvmToken);
        }        
    }
}
