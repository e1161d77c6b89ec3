using System;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Core.Model.Svm
{
    /// <summary>
    /// JSON object describing a request to download a package and publish it to a remote WSUS server.
    /// </summary>
    public class SvmPackagePublishData
    {
        /// <summary>
        /// The name of the server connection
        /// </summary>
        [Newtonsoft.Json.JsonProperty("connection_name")]
        public string ConnectionName;

        /// <summary>
        /// Optional server ID (UUID)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_id")]
        public string ServerId;

        /// <summary>
        /// Wsus server name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("server_name", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public string ServerName;

        /// <summary>
        /// Remote URI for downloading this package.
        /// Now obsoleted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("url")]
        public Uri PackageUri;

        /// <summary>
        /// Name of package file on disk. Package extraction folder is an unextended file name (e.g. XXX.exe -> XXX)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filename")]
        public string PackageFilename;

        /// <summary>
        /// SPS standard path of the file in the downloads folder which SPS should patch in master package.
        /// In the usual case, this should be sps.js.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filename_extracted")]
        public string PackageExtractedFilePath;

        /// <summary>
        /// In the usual case, root_extracted_folder is: PM/ServerName/PackageId/RootExtractFolder
        /// </summary>
        [Newtonsoft.Json.JsonProperty("root_extracted_folder")]
        public string RootExtractedFolder;

        /// <summary>
        /// SHA1 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sha1")]
        public string PackageSha1Hash;

        /// <summary>
        /// MD5 of the downloaded file.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("md5")]
        public string PackageMd5Hash;

        /// <summary>
        /// Optional path in the extracted folder of the signed file, if it is in a subfolder.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("local_path")]
        public string PackageLocalPath;

        /// <summary>
        /// Name of package as shown on the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_name")]
        public string PackageName;

        /// <summary>
        /// Package description shown on the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_description")]
        public string PackageDescription;

        /// <summary>
        /// MSI command line arguments (optional).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_arguments")]
        public string PackageArguments;

        /// <summary>
        /// MSI uninstall command (optional).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uninstall_string", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UninstallCommandLine;

        /// <summary>
        /// For some system packages, a GUID, this is the (optional) install parameter to Execute() to install this package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_ref")]
        public string PackageRef;

        /// <summary>
        /// In some cases, getting an SPS package to install with its builtin rules alone is unreliable.
        /// If this is present, the agent should instead create an InstallableRule manually.
        /// The InstallableRule instead uses PackagePaths and/or PackageFiles.
        /// If both are present, use PackagePaths to ensure that the version detects correctly.
        /// These additional files should not have any GUIDs associated with them.
        /// If null or empty, ignore this field and use PackageFilename as the target of the rule only.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_files")]
        public List<string> PackageFiles;

        /// <summary>
        /// In some cases, getting an SPS package to install with its builtin rules alone is unreliable.
        /// If this is present, the agent should instead create an InstallableRule manually.
        /// The InstallableRule instead uses PackagePaths and/or PackageFiles.
        /// If both are present, use PackagePaths to ensure that the version detects correctly.
        /// If null or empty, ignore this field and use PackageFilename as the target of the rule only.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_paths")]
        public List<SpsPackagePath> PackagePaths;

        /// <summary>
        /// Architecture to send to the local agent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_system")]
        [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public SpsPackageArchitecture PackageSystem;

        /// <summary>
        /// A list of special handlers we need to add to patch this package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_handlers", DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        public List<SpecialHandler> SpecialHandlerIds;

        /// <summary>
        /// Use custom package name? Don't rename.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("secunia_custom_naming")]
        public bool UseCustomNaming;

        /// <summary>
        /// MSP-only field to restrict which languages to install, based on SMBIOS.
        /// (For example, if the MSP can't update various language versions on the product.)
        /// If the LangID is 0 or absent, the MSP applies to all languages.
        /// If this restriction doesn't apply, instead set the LangID to 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_only_langs")]
        public List<int> PackageOnlyLangs;

        /// <summary>
        /// If this package creates an InstallableRule, should it be always-installable?
        /// </summary>
        [Newtonsoft.Json.JsonProperty("always_installable")]
        public bool IsAlwaysInstallable;

        /// <summary>
        /// Type of SPS script to use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sps_script")]
        public SpsScript? SpsScript;

        /// <summary>
        /// Product GUID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_id")]
        public string ProductId;

        /// <summary>
        /// Package GUID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("package_id")]
        public Guid PackageGuid;

        /// <summary>
        /// Module GUID of the vulnerability responsible for creating the package.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vpm_id")]
        public string VendorPatchModuleId;

        /// <summary>
        /// Template id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("template_id")]
        public string TemplateId;

        /// <summary>
        /// Wizard id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("wizard_id")]
        public string WizardId;

        /// <summary>
        /// Optional product code.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_code")]
        public string ProductCode;

        /// <summary>
        /// Optional upgrade code.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("upgrade_code")]
        public string UpgradeCode;

        /// <summary>
        /// Optional product source.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_source")]
        public string ProductSource;

        /// <summary>
        /// Registry name of the product from the registry, if applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_name")]
        public string RegistryName;

        /// <summary>
        /// Registry version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_version")]
        public string RegistryVersion;

        /// <summary>
        /// Registry path of the software from the registry, if applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registry_path")]
        public string RegistryPath;

        /// <summary>
        /// Product name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product_name")]
        public string ProductName;

        /// <summary>
        /// Base product name extracted from product name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("base_product_name")]
        public string BaseProductName;

        /// <summary>
        /// ARL Regex.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("arl_regex")]
        public string ArlRegex;

        /// <summary>
        /// Vendor of a standard ARL Regex.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("arl_vendor")]
        public string ArlVendor;

        /// <summary>
        /// Vendor name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vendor_name")]
        public string VendorName;

        /// <summary>
        /// Architecture.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("architecture")]
        public string Architecture;

        /// <summary>
        /// Patched version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("patched_version")]
        public string PatchedVersionString;

        /// <summary>
        /// The same patched version as a special typed object.
        /// Daemon ignores PatchedVersionString if both are present.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_version")]
        [Newtonsoft.Json.JsonConverter(typeof(EmptyVersionConverter))]
        public System.Version PatchedVersion;

        /// <summary>
        /// Minimum installed version for the package to be applicable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minimum_version")]
        public string MinInstalledVersionString;

        /// <summary>
        /// The same minimum version as a special typed object.
        /// Daemon ignores MinInstalledVersionString if both are present.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("special_minimum_version")]
        [Newtonsoft.Json.JsonConverter(typeof(EmptyVersionConverter))]
        public System.Version MinInstalledVersion;

        /// <summary>
        /// Criticality.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("criticality")]
        public int Criticality;

        /// <summary>
        /// Package type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("publish_type")]
        public SpsPackageType SpsPackageType;

        /// <summary>
        /// Other packages to publish.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additional_packages", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IList<AdditionalPackage> AdditionalPackages { get; set; } = new List<AdditionalPackage>();

        /// <summary>
        /// Publish this package to Intune and Co.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("assignment_connections", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Core.Model.Intune.IntuneAssignmentsModel> AssignmentConnections { get; set; } = new List<Core.Model.Intune.IntuneAssignmentsModel>();

        /// <summary>
        /// Publish this package to SCCM and Co.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sccm_deployments", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Core.Model.SCCM.SCCMDeploymentModel> SCCMDeployments { get; set; } = new List<Core.Model.SCCM.SCCMDeploymentModel>();

        /// <summary>
        /// Primary language code for this package. US English code is the fallback value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primary_language")]
        public int PrimaryLanguage = 1033;
    }
}
