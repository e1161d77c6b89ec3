/*
 * Holds configuration settings exchanged as JSON, with one string property per setting key. Every
 * property carries NullValueHandling.Ignore. When serializing, unset settings are left out
 * entirely, so a partly filled instance writes only the keys that were assigned. When
 * deserializing, a JSON null is skipped and the property keeps its default of null. No value is
 * parsed or checked here, so flags, numbers and paths all stay raw text for callers to interpret.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ConfigureViewData
    {
        /// <summary>
        /// The uppercase AD_ keys must match the JSON exactly as written; the property names differ
        /// in spelling and casing, and only the attribute string sets the name in the JSON.
        /// </summary>
        [JsonProperty("AD_IS_MANUAL_NETBIOS", NullValueHandling = NullValueHandling.Ignore)]
        public string AdIsManuelNetbios { get; set; }

        [JsonProperty("AD_LDAPSURL", NullValueHandling = NullValueHandling.Ignore)]
        public string AdLdapsurl { get; set; }

        [JsonProperty("AD_NETBIOS", NullValueHandling = NullValueHandling.Ignore)]
        public string AdNetbios { get; set; }

        /// <summary>
        /// AdNextScan and AdScanInterval are strings, so any scheduling math must parse them first;
        /// a bad value only shows up at that point, not during deserialization.
        /// </summary>
        [JsonProperty("AD_NEXT_SCAN", NullValueHandling = NullValueHandling.Ignore)]
        public string AdNextScan { get; set; }

        [JsonProperty("AD_SCAN_INTERVAL", NullValueHandling = NullValueHandling.Ignore)]
        public string AdScanInterval { get; set; }

        [JsonProperty("AD_SCAN_PATH", NullValueHandling = NullValueHandling.Ignore)]
        public string AdScanPath { get; set; }

        [JsonProperty("AD_SITE_SHOW_DISTINGUISHED_NAME", NullValueHandling = NullValueHandling.Ignore)]
        public string AdSiteShowDistinguishedName { get; set; }

        /// <summary>
        /// From here the keys switch to lowercase snake_case; no naming strategy is applied, so a
        /// new property must copy its exact key.
        /// </summary>
        [JsonProperty("checkwmi", NullValueHandling = NullValueHandling.Ignore)]
        public string Checkwmi { get; set; }

        [JsonProperty("check_ms_security_updates", NullValueHandling = NullValueHandling.Ignore)]
        public string CheckMsSecurityUpdates { get; set; }

        /// <summary>
        /// ExternalSigning and its export path are independent strings; nothing here requires a
        /// path when signing is set.
        /// </summary>
        [JsonProperty("external_signing", NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalSigning { get; set; }

        [JsonProperty("external_signing_export_path", NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalSigningExportPath { get; set; }

        [JsonProperty("ldap_setting", NullValueHandling = NullValueHandling.Ignore)]
        public string LdapSetting { get; set; }

        /// <summary>
        /// Although it names a row count, the value stays text, so a caller that uses it as a limit
        /// must parse it and handle null when the key was absent.
        /// </summary>
        [JsonProperty("REPORT_MAX_ROW_COUNT_PER_REQUEST", NullValueHandling = NullValueHandling.Ignore)]
        public string ReportMaxRowCountPerRequest { get; set; }

        /// <summary>
        /// The four sccm_sql_ settings are separate keys; leaving any of them null omits only that
        /// key when serializing, so a partial update writes only the defaults that were set.
        /// </summary>
        [JsonProperty("sccm_sql_automatic_checkbox", NullValueHandling = NullValueHandling.Ignore)]
        public string SccmSqlAutomaticCheckbox { get; set; }

        [JsonProperty("sccm_sql_default_db", NullValueHandling = NullValueHandling.Ignore)]
        public string SccmSqlDefaultDb { get; set; }

        [JsonProperty("sccm_sql_default_host", NullValueHandling = NullValueHandling.Ignore)]
        public string SccmSqlDefaultHost { get; set; }

        [JsonProperty("sccm_sql_default_port", NullValueHandling = NullValueHandling.Ignore)]
        public string SccmSqlDefaultPort { get; set; }

        [JsonProperty("set_masking", NullValueHandling = NullValueHandling.Ignore)]
        public string SetMasking { get; set; }

        [JsonProperty("set_timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public string SetTimestamp { get; set; }

        /// <summary>
        /// Dotted names such as "sps.hideMicrosoftProducts" are single literal keys, not nested
        /// objects; Json.NET matches the whole string, dot included.
        /// </summary>
        [JsonProperty("sps.hideMicrosoftProducts", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsHideMicrosoftProducts { get; set; }

        [JsonProperty("sps.highlightNonExisting", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsHighlightNonExisting { get; set; }

        [JsonProperty("sps.litePage", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsLitePage { get; set; }

        [JsonProperty("sps.onlyUpdatable", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsOnlyUpdatable { get; set; }

        [JsonProperty("sps.showOnlyEolOrInsecure", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsShowOnlyEolOrInsecure { get; set; }

        [JsonProperty("sps.viewSolutions", NullValueHandling = NullValueHandling.Ignore)]
        public string SpsViewSolutions { get; set; }

        [JsonProperty("view_all_completed_scans_and_single_host_agents", NullValueHandling = NullValueHandling.Ignore)]
        public string ViewAllCompletedScansAndSingleHostAgents { get; set; }

        /// <summary>
        /// The vpm. keys follow the same dotted-literal rule as the sps. keys above.
        /// </summary>
        [JsonProperty("vpm.downloadOnly", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDownloadOnly { get; set; }

        /// <summary>
        /// Maps only the key that ends in _0; any other numbered variant in the JSON has no
        /// property and is dropped under Json.NET's default handling of unknown members.
        /// </summary>
        [JsonProperty("vpm.langSelected_0", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmLangSelected { get; set; }

        [JsonProperty("vpm.macdownload", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmMacdownload { get; set; }

        [JsonProperty("vpm.myEnvironmentProducts", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmMyEnvironmentProducts { get; set; }

        [JsonProperty("vpm.notMyEnvironmentProducts", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmNotMyEnvironmentProducts { get; set; }

        [JsonProperty("vpm.readyDeploy", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmReadyDeploy { get; set; }

        [JsonProperty("vpm.vpmHideMicrosoftProducts", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmHideMicrosoftProducts { get; set; }

        [JsonProperty("vpm.digitallySigned", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDigitallySigned { get; set; }

        [JsonProperty("vpm.vpmProductsPatched", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmProductsPatched { get; set; }

        /// <summary>
        /// There is one string per deployment type, split into Windows types (Exe through
        /// WinOthers) and Mac types (Dmg through MacOthers); adding a type means adding both a key
        /// and a property here.
        /// </summary>
        [JsonProperty("vpm.deployTypeExe", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeExe { get; set; }

        [JsonProperty("vpm.deployTypeMsi", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMsi { get; set; }

        [JsonProperty("vpm.deployTypeMsix", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMsix { get; set; }

        [JsonProperty("vpm.deployTypeMsp", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMsp { get; set; }

        [JsonProperty("vpm.deployTypeMsu", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMsu { get; set; }

        [JsonProperty("vpm.deployTypePortable", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypePortable { get; set; }

        [JsonProperty("vpm.deployTypeWinZipped", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeWinZipped { get; set; }

        [JsonProperty("vpm.deployTypeWinOthers", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeWinOthers { get; set; }

        [JsonProperty("vpm.deployTypeDmg", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeDmg { get; set; }

        [JsonProperty("vpm.deployTypePkg", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypePkg { get; set; }

        [JsonProperty("vpm.deployTypeMacZipped", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMacZipped { get; set; }

        [JsonProperty("vpm.deployTypeMacOthers", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmDeployTypeMacOthers { get; set; }

        [JsonProperty("vpm.archWin64", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchWin64 { get; set; }

        [JsonProperty("vpm.archWin32", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchWin32 { get; set; }

        /// <summary>
        /// Architecture flags follow the same split, but some property names drop part of their
        /// key: VpmArchArm reads "vpm.archWinArm" and VpmArchIntel reads "vpm.archMacIntel", so
        /// search by key string, not by property name.
        /// </summary>
        [JsonProperty("vpm.archWinArm", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchArm { get; set; }

        [JsonProperty("vpm.archWinArm64", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchArm64 { get; set; }

        [JsonProperty("vpm.archWinNeutral", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchNeutral { get; set; }

        [JsonProperty("vpm.archMacIntel", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchIntel { get; set; }

        [JsonProperty("vpm.archMacAppleSilicon", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchAppleSilicon { get; set; }

        [JsonProperty("vpm.archMacOthers", NullValueHandling = NullValueHandling.Ignore)]
        public string VpmArchMacOthers { get; set; }

        /// <summary>
        /// The two wua_proxy_ keys are kept as separate strings; the host and port share one value
        /// and are not split here.
        /// </summary>
        [JsonProperty("wua_proxy_hostport", NullValueHandling = NullValueHandling.Ignore)]
        public string WuaProxyHostport { get; set; }

        [JsonProperty("wua_proxy_setting", NullValueHandling = NullValueHandling.Ignore)]
        public string WuaProxySetting { get; set; }
    }
}
