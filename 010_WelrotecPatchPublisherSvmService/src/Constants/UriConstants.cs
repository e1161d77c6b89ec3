/*
 * Collects the relative login path and the URL templates for calls to the SVM sccm API, the public
 * download API and an AdminStudio host on port 8086. Each template is a composite-format string
 * whose numbered placeholders take, in order, a base address, usually uid, then request values and
 * often a trailing _dc value. Nothing in this class escapes values, so any encoding is left to
 * whoever fills a template. Templates ending in form=1 carry only base and uid, so the data for
 * those saves does not travel in the query string.
 */
using System;

namespace Welrotec.PatchPublisher.SvmService.Constants
{
    public static class UriConstants
    {
        /// <summary>
        /// Unlike the templates below, AuthApi is public, holds only a path with no base address or
        /// placeholder, and is a property rather than a field.
        /// </summary>
        public static string AuthApi => "/sccm/api/?action=manuallogin";

        #region Url Templates

        /// <summary>
        /// Takes four values: base, guid, uid and _dc. The ver value is fixed at 7.29 here, whereas
        /// RegisterDaemonTemplate takes ver as an argument.
        /// </summary>
        internal static string ConnectionUriTemplate = "{0}/sccm/api/?action=patch_daemon&which=distribution_connection&ver=7.29&guid={1}&uid={2}&ui=svmpp&_dc={3}";

        internal static string PatchListBySmartGroupUriTemplate = "{0}/sccm/api/?uid={1}&action=smart_groups&which=menuSummary&smartGroupTextType=product";

        internal static string PatchListByHostSmartGroupUriTemplate = "{0}/sccm/api/?uid={1}&action=smart_groups&which=menuSummary&smartGroupTextType=host&_dc={2}";

        internal static string PatchListBySiteUriTemplate = "{0}/sccm/api/?uid={1}&action=smart_groups&which=siteList&?_dc={2}";

        /// <summary>
        /// Here and in the other templates that start with "{0}sccm", no slash follows {0}, so the
        /// base given must already end with one; the "{0}/sccm" templates add their own slash.
        /// </summary>
        internal static string PatchListUriTemplateSmartGroupValue = "{0}sccm/api/?uid={1}&action=sps_package&which=read&smartgroup_id={2}&search={3}&searchType={4}";

        internal static string StorePatchListUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_store_view_settings&form=1";

        internal static string VendorPatchListUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=read&start=0&sort=product_name&dir=ASC&softType=&search=&searchType_vpm=1&smartgroup_id={2}";

        internal static string StoreVendorPatchListUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package_view_settings&form=1";

        internal static string VendorPatchDetailsUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=silent_details&vpm_id={2}&_dc={3}";

        internal static string HostDetailsUriTemplate = "{0}/sccm/api/?uid={1}&action=hosts&which=get_host_scan_info&nsi_device_id={2}&_dc={3}";

        /// <summary>
        /// Takes seven values: base, uid, the device id, the patched, eol and insecure filters,
        /// then _dc.
        /// </summary>
        internal static string HostScanResultsUriTemplate = "{0}/sccm/api/?uid={1}&action=hosts&which=get_host_scan_results&device_id={2}&sort=product_name&dir=ASC&patched={3}&eol={4}&insecure={5}&sorters=product_name&_dc={6}";

        internal static string VpmPatchSubscriptionDetailsUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=get_subscription_details&vpm_id={2}&_dc={3}";

        /// <summary>
        /// Takes seven values. The version value is left empty in the template while
        /// special_version, architecture and downloadUrl are filled, and disregardArchitecture is
        /// fixed at 0.
        /// </summary>
        internal static string PatchLanguageUriTemplate = "{0}sccm/api/?uid={1}&action=sps_package_info&product_id={2}&version_rule_id={3}&version=&special_version={4}&architecture={5}&downloadUrl={6}&disregardArchitecture=0";

        internal static string RegisterDaemonTemplate = "{0}/sccm/api/?action=patch_daemon&which=tasks&ui=svmpd&langroup=SCCM&ver={1}&host={2}&uid={3}&guid={4}&_dc={5}";

        /// <summary>
        /// Fetches up to 10000 rows from start 0 in one request. The sorters value stays
        /// percent-encoded, so the only braces in the string are its five placeholders.
        /// </summary>
        internal static string ByoPatchListUriTemplate = "{0}/sccm/api/?uid={1}&action=smart_groups&which=getSmartGroupContents&smartGroupTextType=product&smartGroupId={2}&package={3}&_dc={4}&start=0&limit=10000&product_name=&sorters=%5B%7B%22field%22%3A%22product_name%22%2C%22direction%22%3A%22ASC%22%7D%5D";

        internal static string PatchTemplateListUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=list_templates&_dc={2}&start=0&sort=template_name&dir=ASC&sorters=%5B%7B%22field%22%3A%22template_name%22%2C%22direction%22%3A%22ASC%22%7D%5D&search=&searchType_template=1&limit=&limit=25000";

        /// <summary>
        /// A paged host list with nine values: the caller supplies page {6} and start {7}, while
        /// limit stays at 1000 rows per request.
        /// </summary>
        internal static string HostListUriTemplate = "{0}/sccm/api/?uid={1}&action=smart_groups&which=getSmartGroupContents&smartGroupTextType=host&smartGroupId={2}&group_id={3}&software_inspector_id={4}&sort=host_name&dir=ASC&host_name={5}&page={6}&start={7}&limit=1000&_dc={8}&sorters=%5B%7B%22field%22%3A%22host_name%22%2C%22direction%22%3A%22ASC%22%7D%5D";

        /// <summary>
        /// Returns at most 3000 deployment records, most recently updated first, filtered by search
        /// {3} and its search type {4}.
        /// </summary>
        internal static string PatchDeploymentStatusListUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=package_deployment&_dc={2}&start=0&sort=updated&dir=DESC&sorters=&search={3}&searchType_PackageDeployment={4}&limit=3000";

        /// <summary>
        /// Takes nine values: base, uid, _dc, then the task guid and the connection, wizard, single
        /// patch, vpm and subscription ids.
        /// </summary>
        internal static string ProductPatchDeploymentAssignmentsTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=get_assignments_details&&_dc={2}&task_guid={3}&connection_id={4}&wizard_id={5}&single_patch_id={6}&vpm_id={7}&subscription_id={8}";

        internal static string SaveProductPatchDeploymentAssignmentsTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=save_edit_assignments&form=1";

        internal static string SpsPckageInfoUriTemplate = "{0}sccm/api/?uid={1}&action=sps_package_info&product_id={2}&version_rule_id={3}";

        internal static string SpsInstallParamUriTemplate = "{0}sccm/api/?uid={1}&action=sps_package&which=fetch_sps_params&product_id={2}&version_rule_id={3}";

        internal static string SpsFileDefPathsUriTemplate = "{0}sccm/api/?uid={1}&action=wsus&which=getdefpaths&id={2}&ver={3}&format=1";

        internal static string SpsScriptUriTemplate = "{0}sccm/api/?uid={1}&action=sps_package&which=fetch_sps_script&category={2}&type={3}";

        internal static string ConfigureViewTemplate = "{0}/sccm/api/?uid={1}&action=checklogin";

        /// <summary>
        /// After base and uid, six store-view options fill {2} to {7}, in the order they appear in
        /// the query.
        /// </summary>
        internal static string StoreViewTemplate = "{0}/sccm/api/?uid={1}&action=sps_store_view_settings&view_solutions={2}&show_only_eol_or_insecure={3}&only_updatable={4}&hide_microsoft_products={5}&highlight_non_existing={6}&spsLitePage={7}";

        internal static string DistributionConnectionsUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=get_connections_details&_dc={2}";

        internal static string VpmPckageInfoUriTemplate = "{0}sccm/api/?uid={1}&action=vpm_package_info&which=initial_data&_dc={2}&product_id={3}&vpm_id={4}";

        /// <summary>
        /// Placeholder {4} appears twice, so vpm_id and _dc both receive the same fifth argument.
        /// </summary>
        internal static string VpmFileDefPathsUriTemplate = "{0}sccm/api/?uid={1}&action=vpm_package_info&which=getdefpaths&id={2}&ver={3}&vpm_id={4}&_dc={4}&format=1";

        internal static string HostAgentDetailUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=getHostCount";

        internal static string SavePatchWizardAsPackageUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=save_wizard_json";

        internal static string SavePatchWizardAsTemplateUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=save_template_json";

        internal static string GetPatchTemplateInfoUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=fetch_template&template_id={2}";

        internal static string AdminStudioConnectionUriTemplate = "http://{0}:8086/testcenter/tests/ICE02/details";

        /// <summary>
        /// Product, vendor, version, priority and source fill {1} to {5}, in that order.
        /// </summary>
        internal static string ByoPackageRequestUriTemplate = "http://{0}:8086/catalog/packagerequest/?Product={1}&Vendor={2}&Version={3}&Priority={4}&Source={5}";

        internal static string PackageStatusDetailsUriTemplate = "http://{0}:8086/catalog/ASBacklogPackageRequestStatus?PackageRequestId={1}";

        internal static string MonitoredDirectoryCreateUriTemplate = "http://{0}:8086/catalog/AddASMonitoredDirectory";

        internal static string MonitoredDirectoryUpdateUriTemplate = "http://{0}:8086/catalog/ASMonitoredDirectory";

        internal static string MonitoredDirectoryGetUriTemplate = "http://{0}:8086/catalog/ASMonitoredDirectory?MonitoredDirectoryId={1}";

        internal static string MonitoredDirectoryDeleteUriTemplate = "http://{0}:8086/catalog/RemoveASMonitoredDirectory?MonitoredDirectoryId={1}";
        internal static string SaveVpmPatchSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=subscribe_package&form=1";
        internal static string SaveSpsPatchSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=subscribe_package&form=1";

        internal static string SaveVpmPauseSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=pause_subscription&form=1";

        internal static string SaveSpsPauseSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=pause_subscription&form=1";

        internal static string SaveVpmResumeSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=resume_subscription&form=1";

        internal static string SaveSpsResumeSubscriptionUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=resume_subscription&form=1";

        internal static string UnsubscribeVpmPackageUriTemplate = "{0}/sccm/api/?uid={1}&action=vpm_package&which=unsubscribe_package&vpm_id={2}&_dc={3}";

        internal static string PatchDeploymentStatusDeleteUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=delete_record&form=1";

        internal static string PatchTemplateDeleteUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=delete_template&form=1";

        internal static string PatchCustomRulesDeleteUriTemplate = "{0}/sccm/api/?uid={1}&action=ajaxapi_custom_scan_rules&form=1";

        /// <summary>
        /// Unlike the VPM unsubscribe template, this one also puts template_name {4} into the
        /// query.
        /// </summary>
        internal static string UnsubscribeSpsPackageUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=unsubscribe_package&template_id={2}&_dc={3}&template_name={4}";

        internal static string SpsPatchSubscriptionDetailsUriTemplate = "{0}/sccm/api/?uid={1}&action=sps_package&which=get_subscription_details&template_id={2}&_dc={3}";

        /// <summary>
        /// Reads up to 25000 custom scan rules from start 0, sorted by file name in ascending
        /// order.
        /// </summary>
        internal static string CustomScanRulesListUriTemplate = "{0}/sccm/api/?uid={1}&action=ajaxapi_custom_scan_rules&which=read&_dc={2}&sort=filename&dir=ASC&sorters=&start=0&limit=25000";

        internal static string SaveCustomScanRulesUriTemplate = "{0}/sccm/api/?uid={1}&action=ajaxapi_custom_scan_rules&form=1";

        internal static string SpsSAIDDetailsUriTemplate = "{0}/sccm/api/?uid={1}&action=advisory&which=details&form=1";

        /// <summary>
        /// No sccm path is added here: {0} must already be the full endpoint, and the query starts
        /// directly with ?action.
        /// </summary>
        internal static string GetPackageUriTemplate = "{0}?action=vpm_details&token={1}&vpm_id={2}&cstid={3}";

        /// <summary>
        /// GetVPMSelectedLanguageUriTemplate and GetVPMAllLanguageUriTemplate take only base and
        /// uid, and they differ only in their which value.
        /// </summary>
        internal static string GetVPMSelectedLanguageUriTemplate = "{0}sccm/api/?uid={1}&action=vpm_package&which=getSelLangs";

        internal static string GetVPMAllLanguageUriTemplate = "{0}sccm/api/?uid={1}&action=vpm_package&which=getlangs";

        /// <summary>
        /// The public API address: the program's .config setting SvmPublicApiUri, by default the
        /// address named here.
        /// </summary>
        internal static string SvmPublicAPIUri => System.Configuration.ConfigurationManager.AppSettings["SvmPublicApiUri"] ?? "https://downloads.example";

        internal static string SvmPublicAPIToken = "YOUR_SVM_PUBLIC_API_TOKEN";

        /// <summary>
        /// The dc value here takes {1} and has no leading underscore, unlike elsewhere, and uid
        /// follows it as {2}.
        /// </summary>
        internal static string SvmConnectionTokenStatusUriTemplate = "{0}/sccm/api/?action=daemon_validate_token&dc={1}&uid={2}";

        #endregion Url Templates
    }
}
