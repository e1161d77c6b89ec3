using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Model.SPS;
using System.Collections.Generic;
using System;

namespace TaniumPlugin.Converter
{
    /// <summary>
    /// Data for Package path
    /// </summary>
    public class PackagePath
    {
        /// <summary>
        /// constants
        /// </summary>
        [JsonProperty("csidls")]
        public int[] Csidls { get; set; }

        /// <summary>
        /// file path
        /// </summary>
        [JsonProperty("path_data")]
        public string FilePath { get; set; }
    }

    /// <summary>
    /// Data in SVM catalog Json returned by the data service
    /// </summary>
    public class SvmData
    {
        /// <summary>
        /// Id for every product (CoreSiappID)
        /// </summary>
        [JsonProperty("product_id")]
        public string ProductId;

        /// <summary>
        /// product code for publishing in SVM 
        /// </summary>
        [JsonProperty("product_code")]
        public string ProductCode;

        /// <summary>
        /// Template Id
        /// </summary>
        [JsonProperty("template_id")]
        public string TemplateId;

        /// <summary>
        /// Package SHA1 hash value
        /// </summary>
        [JsonProperty("sha1")]
        public string PackageSha1Hash;

        /// <summary>
        /// Task Id
        /// </summary>
        [JsonProperty("task_id")]
        public string TaskId;

        /// <summary>
        /// wizard Id
        /// </summary>
        [JsonProperty("wizard_id")]
        public string WizardId;

        /// <summary>
        /// constructor to initialize the package paths
        /// </summary>
        public SvmData()
        {
            // The list starts empty so PackagePaths is never null after construction; with
            // NullValueHandling.Ignore, an explicit null "package_paths" in the JSON leaves this
            // empty list in place.
            PackagePaths = new List<PackagePath>();
        }

        /// <summary>
        /// Gets or sets a value indicating the full file path to the package.
        /// </summary>
        /// <value>
        /// The full package file path.
        /// </value>
        public string PackageFilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore)]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        [JsonProperty("package_name", NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the name of the base product.
        /// </summary>
        /// <value>
        /// The name of the base product.
        /// </value>
        [JsonProperty("base_product_name", NullValueHandling = NullValueHandling.Ignore)]
        public string BaseProductName { get; set; }

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>
        /// The name of the product.
        /// </value>
        [JsonProperty("product_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the arp regex.
        /// </summary>
        /// <value>
        /// The arp regex.
        /// </value>
        [JsonProperty("arl_regex", NullValueHandling = NullValueHandling.Ignore)]
        public string ArpRegex { get; set; }

        /// <summary>
        /// Gets or sets the arl vendor.
        /// </summary>
        /// <value>
        /// The arl vendor.
        /// </value>
        [JsonProperty("arl_vendor", NullValueHandling = NullValueHandling.Ignore)]
        public string ArlVendor { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty("package_description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the package unique identifier.
        /// </summary>
        /// <value>
        /// The package unique identifier.
        /// </value>
        [JsonProperty("package_id")]
        public Guid PackageGuid { get; set; }

        /// <summary>
        /// Gets or sets the Vpm identifier.
        /// </summary>
        /// <value>
        /// The vpm identifier.
        /// </value>
        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        /// <summary>
        /// Gets or sets the processor architecture.
        /// </summary>
        /// <value>
        /// The architecture.
        /// </value>
        [JsonProperty("architecture", NullValueHandling = NullValueHandling.Ignore)]
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets the package paths.
        /// </summary>
        /// <value>
        /// The package paths.
        /// </value>
        [JsonProperty("package_paths", NullValueHandling = NullValueHandling.Ignore)]
        public IList<PackagePath> PackagePaths { get; set; }

        /// <summary>
        /// Gets or sets the minimum version.
        /// </summary>
        /// <value>
        /// The minimum version.
        /// </value>
        [JsonProperty("minimum_version", NullValueHandling = NullValueHandling.Ignore)]
        public string MinimumVersion { get; set; }

        /// <summary>
        /// Gets or sets the minimum special version.
        /// </summary>
        /// <value>
        /// The minimum special version.
        /// </value>
        [JsonProperty("special_minimum_version", NullValueHandling = NullValueHandling.Ignore)]
        public string MinInstalledVersion { get; set; }

        /// <summary>
        /// Gets or sets the patched version.
        /// </summary>
        /// <value>
        /// The patched version.
        /// </value>
        [JsonProperty("patched_version", NullValueHandling = NullValueHandling.Ignore)]
        public string PatchedVersion { get; set; }

        /// <summary>
        /// Gets or sets the special version.
        /// </summary>
        /// <value>
        /// The special version.
        /// </value>
        [JsonProperty("special_version", NullValueHandling = NullValueHandling.Ignore)]
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the installer command line.
        /// </summary>
        /// <value>
        /// The installer command line.
        /// </value>
        [JsonProperty("package_arguments", NullValueHandling = NullValueHandling.Ignore)]
        public string InstallCommandLine { get; set; }

        /// <summary>
        /// Gets or sets the uninstall command line.
        /// </summary>
        /// <value>
        /// The uninstall command line.
        /// </value>
        [JsonProperty("uninstall_string", NullValueHandling = NullValueHandling.Ignore)]
        public string UninstallCommandLine { get; set; }

        /// <summary>
        /// Gets the type of the package.
        /// </summary>
        /// <value>
        /// The type of the package.
        /// </value>
        [JsonProperty("publish_type")]
        public SpsPackageType PackageType { get; set; }

        /// <summary>
        /// Gets or sets the device restart.
        /// </summary>
        /// <value>
        /// The device restart.
        /// </value>
        [JsonProperty("special_handlers", NullValueHandling = NullValueHandling.Ignore)]
        public long[] DeviceRestart { get; set; }

        /// <summary>
        /// Gets or sets the secunia custom naming.
        /// </summary>
        /// <value>
        /// The secunia custom naming.
        /// </value>
        [JsonProperty("secunia_custom_naming", NullValueHandling = NullValueHandling.Ignore)]
        public string SecuniaCustomNaming { get; set; }

        /// <summary>
        /// Gets or sets the name of the publisher.
        /// </summary>
        /// <value>
        /// The name of the publisher.
        /// </value>
        [JsonProperty("vendor_name", NullValueHandling = NullValueHandling.Ignore)]
        public string Publisher { get; set; }

        /// <summary>
        /// Gets or sets the Url.
        /// </summary>
        /// <value>
        /// The Url.
        /// </value>
        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is always installable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is always installable; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("always_installable", NullValueHandling = NullValueHandling.Ignore)]
        public bool AlwaysInstallable { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is SPS.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is SPS; otherwise, <c>false</c>.
        /// </value>
        public bool IsSpsPackage => string.IsNullOrEmpty(this.VpmId);

        /// <summary>
        /// Gets or sets the extracted filepath.
        /// </summary>
        [JsonProperty("filename_extracted", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtractedFilepath { get; set; }

        /// <summary>
        /// Gets or sets the root extracted folder.
        /// </summary>
        [JsonProperty("root_extracted_folder", NullValueHandling = NullValueHandling.Ignore)]
        public string RootExtractedFolder { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is archive package.
        /// 7 zip and ZIP types
        /// </summary>
        public bool IsArchivePackage => this.PackageFilePath?.EndsWith(".7z", StringComparison.OrdinalIgnoreCase) == true ||
                                        this.PackageFilePath?.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) == true;

        /// <summary>
        /// gets Is7zPackage
        /// </summary>
        public bool Is7zPackage => IsArchivePackage;
    }
}
