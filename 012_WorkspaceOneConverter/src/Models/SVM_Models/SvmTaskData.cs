/*
 * Models a task's data object and derives from it the names, versions and bundle id used later.
 * Raw JSON fields are kept as they were read. The computed version properties prefer the specially
 * converted Version fields and fall back to parsing the plain version strings. The bundle id
 * depends on whether a vpm_id is present; for other packages it uses the name, the architecture
 * mapping in WorkSpaceOneHelper, the language and the publish-type suffix from SvmTaskDataUtility.
 */
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WorkspaceOneConverter.Helpers;

namespace WorkspaceOneConverter.Models.SVM_Models
{
	public class SvmTaskData
	{
		/// <summary>
		/// These defaults stay when JSON omits the fields; for uninstall_string and package_paths
		/// they also stay when JSON carries null, since those properties ignore nulls.
		/// </summary>
		public SvmTaskData()
		{
			PrimaryLanguage = 1033;
			PackagePaths = new List<PackagePath>();
			UninstallCommandLine = Constants.TempUnInstall;
		}

		[JsonProperty("primary_language")]
		public int PrimaryLanguage { get; set; }

		/// <summary>
		/// Not part of the snake_case task JSON; JsonHelper.GetSvmTaskData sets it after parsing,
		/// and IsArchivePackage reads it.
		/// </summary>
		public string PackageFilePath { get; set; }

		[JsonProperty("uninstall_string", NullValueHandling = NullValueHandling.Ignore)]
		public string UninstallCommandLine { get; set; }

		/// <summary>
		/// A public field, not a property; an empty special_version string leaves it null, so
		/// ApplicationVersion falls back to PatchedVersionString.
		/// </summary>
		[JsonProperty("special_version")]
		[JsonConverter(typeof(EmptyVersionConverter))]
		public Version PatchedVersion;

		[JsonProperty("product_name", NullValueHandling = NullValueHandling.Ignore)]
		public string ProductName { get; set; }

		[JsonProperty("base_product_name", NullValueHandling = NullValueHandling.Ignore)]
		public string BaseProductName { get; set; }

		[JsonProperty("package_id")]
		public string ApplicationUniqueId { get; set; }

		[JsonProperty("vpm_id")]
		public string VpmId { get; set; }

		[JsonProperty("product_code")]
		public string ProductCode { get; set; }

		[JsonProperty("upgrade_code")]
		public string UpgradeCode { get; set; }

		[JsonProperty("architecture", NullValueHandling = NullValueHandling.Ignore)]
		public string Architecture { get; set; }

		[JsonProperty("package_paths", NullValueHandling = NullValueHandling.Ignore)]
		public IList<PackagePath> PackagePaths { get; set; }

		[JsonProperty("minimum_version")]
		public string MinInstalledVersionString { get; set; }

		[JsonProperty("special_minimum_version")]
		[JsonConverter(typeof(EmptyVersionConverter))]
		public Version MinInstalledVersion { get; set; }

		[JsonProperty("patched_version", NullValueHandling = NullValueHandling.Ignore)]
		public string PatchedVersionString { get; set; }

		[JsonProperty("package_arguments", NullValueHandling = NullValueHandling.Ignore)]
		public string InstallCommandArgs { get; set; }

		[JsonProperty("special_handlers", NullValueHandling = NullValueHandling.Ignore)]
		public long[] DeviceRestart { get; set; }

		[JsonProperty("criticality")]
		public int Criticality { get; set; }

		[JsonProperty("publish_type")]
		public SpsPackageType PackageType { get; set; }

		[JsonProperty("always_installable")]
		public bool IsAlwaysInstallable { get; set; }

		public bool IsVpmPackage => !string.IsNullOrEmpty(VpmId);

		[JsonProperty("filename_extracted", NullValueHandling = NullValueHandling.Ignore)]
		public string ExtractedFilepath { get; set; }

		[JsonProperty("root_extracted_folder", NullValueHandling = NullValueHandling.Ignore)]
		public string RootExtractedFolder { get; set; }

		/// <summary>
		/// The extension check ignores case, so "App.ZIP" counts; a null path gives false.
		/// </summary>
		public bool IsArchivePackage => (PackageFilePath?.EndsWith(".7z", StringComparison.OrdinalIgnoreCase) ?? false)
														|| (PackageFilePath?.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) ?? false);

		/// <summary>
		/// Returns the same value as IsArchivePackage, so .zip paths count as well.
		/// </summary>
		public bool Is7zPackage => IsArchivePackage;

		/// <summary>
		/// Joins the name and the type suffix, skipping empty parts: an Uninstall package named Foo
		/// gives "Foo (Uninstall)", and any other type gives just "Foo".
		/// </summary>
		public string ApplicationDisplayName => string.Join(" ", new List<string>() { ApplicationName, PackageType.DisplayName() }
														.Where(s => !string.IsNullOrEmpty(s)));

		public string ApplicationName => string.IsNullOrEmpty(BaseProductName) ? ProductName : BaseProductName;

		/// <summary>
		/// Null when the field is unset and the string does not parse; "1.2" parses, but "1" and
		/// null do not.
		/// </summary>
		public Version ApplicationVersion => PatchedVersion != null
										   ? PatchedVersion
										   : Version.TryParse(PatchedVersionString, out var appVersion) ? appVersion : default;

		/// <summary>
		/// Same fallback order as ApplicationVersion, applied to the minimum-version fields.
		/// </summary>
		public Version MinimumVersion => MinInstalledVersion != null
										   ? MinInstalledVersion
										   : Version.TryParse(MinInstalledVersionString, out var minInstalledVersion)
												? minInstalledVersion : default;

		/// <summary>
		/// Empty parts are dropped, e.g. "welrotec-svm-sps-foo-x64-1033" when the type adds no
		/// suffix.
		/// </summary>
		public string BundleId => string.Join("-", BundleIdElements.Where(s => !string.IsNullOrEmpty(s)));

		/// <summary>
		/// VPM packages use vpm in place of sps, followed by VpmId. Other packages use the
		/// lowercased application name, which must not be null here, then the mapped architecture,
		/// the language number and the type suffix. For example, Foo with only64, 1033 and
		/// Uninstall ends in foo-x64-1033-uninstall, and an unknown architecture is dropped as
		/// empty.
		/// </summary>
		private IList<string> BundleIdElements =>
											IsVpmPackage ? new List<string>() { "welrotec", "svm", "vpm", VpmId }
											: new List<string>()
														{
															"welrotec","svm", "sps", ApplicationName.ToLower(),
															WorkSpaceOneHelper.GetSupportedArchitecture(Architecture),
															PrimaryLanguage.ToString(),
															PackageType.BundleName()
									};
	}

	/// <summary>
	/// Only Uninstall yields text: "(Uninstall)" for display and "uninstall" for the bundle id.
	/// Every other type gives an empty string, which the joins drop.
	/// </summary>
	internal static class SvmTaskDataUtility
	{
		internal static string DisplayName(this SpsPackageType spsPkgType) => spsPkgType == SpsPackageType.Uninstall ? "(" + spsPkgType.ToString() + ")" : "";
		internal static string BundleName(this SpsPackageType spsPkgType) => spsPkgType == SpsPackageType.Uninstall ? spsPkgType.ToString().ToLower() : "";
	}
}
