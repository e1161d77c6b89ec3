/*
 * Turns a JSON package description into a Configuration Manager application record.
 * ConfigManagerJsonBuilder deserializes the JSON once through JsonHelper.GetSvmData into an
 * SvmData, keeps it in _svmData, and each GetConfigManagerJson call hands that object to a new
 * SvmDataConverter, which fills a CMApplication from it. SvmData and PackagePath are
 * Newtonsoft.Json models whose JsonProperty names map snake_case keys onto differently named
 * properties, for example package_name to DisplayName and special_version to ApplicationVersion.
 * SvmDataConverter also holds helpers that derive install and uninstall commands, detection text,
 * requirements and return-code labels from the same SvmData.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reflection;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Logging;
using System.IO;
using Welrotec.PatchPublisher.Core.Model.Intune;
using ConfigManagerPlugin.AdminService.Models;

namespace ConfigManagerPlugin.Converter
{
  /// <summary>
  /// The JSON is parsed only in the constructor, so every later GetConfigManagerJson call works on
  /// the same parsed object.
  /// </summary>
  public class ConfigManagerJsonBuilder
  {
    /// <summary>
    /// May be null when deserialization fails, because GetJsonData returns default(T) instead of
    /// throwing.
    /// </summary>
    public SvmData _svmData;

    public ConfigManagerJsonBuilder(string svmJson)
    {
      _svmData = JsonHelper.GetSvmData(svmJson);
    }

    /// <summary>
    /// A fresh converter is created per call; it keeps no per-call state, only static tables and
    /// constants.
    /// </summary>
    public CMApplication GetConfigManagerJson(string sourceFile, string extension)
    {
      return new SvmDataConverter().GetConfigManagerPublishData(_svmData, sourceFile, extension);
    }
  }

  static class JsonHelper
  {
    /// <summary>
    /// With an empty jsonNode the whole string is deserialized into T; otherwise only the named
    /// top-level property is converted. Any exception is logged and turned into default(T),
    /// including malformed JSON and a missing node, where GetValue returns null and ToObject then
    /// throws NullReferenceException. Callers must check for null rather than catch.
    /// </summary>
    internal static T GetJsonData<T>(string packageJson, string jsonNode = "")
    {
      try
      {
        if (string.IsNullOrEmpty(jsonNode))
        {
          return JsonConvert.DeserializeObject<T>(packageJson);
        }

        return JObject.Parse(packageJson).GetValue(jsonNode).ToObject<T>();
      }
      catch (Exception ex)
      {
        Logger.Log.Error("Error deserializing JSON: " + ex.Message);
        return default(T);
      }
    }

    /// <summary>
    /// Logs a few raw fields before deserialization and the mapped properties after it, so a
    /// mismatch between JSON keys and SvmData properties shows up in the log.
    /// </summary>
    internal static SvmData GetSvmData(string svmJson)
    {
      try
      {
        Logger.Log.Info("=== Deserializing SVM JSON Data ===");

        // Log raw JSON to verify what we received
        if (!string.IsNullOrEmpty(svmJson))
        {
          // A separate try, so a payload that is not a JSON object only skips this diagnostic
          // logging; the real deserialization below still runs.
          try
          {
            var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(svmJson);
            Logger.Log.Info($"JSON product_name: {jsonObj["product_name"]?.ToString() ?? "NULL"}");
            Logger.Log.Info($"JSON package_name: {jsonObj["package_name"]?.ToString() ?? "NULL"}");
            Logger.Log.Info($"JSON vendor_name: {jsonObj["vendor_name"]?.ToString() ?? "NULL"}");
            Logger.Log.Info($"JSON special_version: {jsonObj["special_version"]?.ToString() ?? "NULL"}");
          }
          catch (Exception jsonEx)
          {
            Logger.Log.Info($"Could not parse JSON for logging: {jsonEx.Message}");
          }
        }

        // Null when GetJsonData caught an error; the ?. operators and null checks below keep the
        // logging from throwing in that case.
        var svmData = GetJsonData<SvmData>(svmJson);

        Logger.Log.Info("=== JSON Deserialization Complete ===");
        Logger.Log.Info($"Mapped ProductName: {svmData?.ProductName ?? "NULL"}");
        Logger.Log.Info($"Mapped DisplayName: {svmData?.DisplayName ?? "NULL"}");
        Logger.Log.Info($"Mapped Publisher: {svmData?.Publisher ?? "NULL"}");
        Logger.Log.Info($"Mapped ApplicationVersion: {svmData?.ApplicationVersion ?? "NULL"}");

        // Highlight if DisplayName is missing
        if (svmData != null && string.IsNullOrEmpty(svmData.DisplayName))
        {
          Logger.Log.Info("WARNING: DisplayName is NULL after deserialization! Check if package_name exists in JSON.");
        }

        // Highlight if ProductName has value but DisplayName is null
        if (svmData != null && !string.IsNullOrEmpty(svmData.ProductName) && string.IsNullOrEmpty(svmData.DisplayName))
        {
          Logger.Log.Info("WARNING: ProductName has value but DisplayName is NULL! This will cause SCCM to show wrong name.");
        }

        return svmData;
      }
      catch (Exception ex)
      {
        Logger.Log.Error($"Error in GetSvmData: {ex.Message}");
        // Reached only if something outside GetJsonData throws, such as the logging; callers then
        // get an empty SvmData with an empty PackagePaths list rather than null.
        return new SvmData();
      }
    }
  }

  /// <summary>
  /// One entry of the package_paths array; nullable size and times stay null when the JSON omits
  /// them. GenerateDetectionRule reads only FilePath of the first entry.
  /// </summary>
  public class PackagePath
  {

    [JsonProperty("csidls")]
    public int[] Csidls { get; set; }

    [JsonProperty("path_data")]
    public string FilePath { get; set; }

    [JsonProperty("file_name")]
    public string FileName { get; set; }

    [JsonProperty("file_size")]
    public long? FileSize { get; set; }

    [JsonProperty("file_hash")]
    public string FileHash { get; set; }

    [JsonProperty("file_version")]
    public string FileVersion { get; set; }

    [JsonProperty("is_directory")]
    public bool IsDirectory { get; set; }

    [JsonProperty("creation_time")]
    public DateTime? CreationTime { get; set; }

    [JsonProperty("modification_time")]
    public DateTime? ModificationTime { get; set; }

    [JsonProperty("content_location")]
    public string ContentLocation { get; set; }

    [JsonProperty("package_guid")]
    public string PackageGuid { get; set; }

    [JsonProperty("deployment_type_id")]
    public string DeploymentTypeId { get; set; }
  }

  /// <summary>
  /// Properties marked NullValueHandling.Ignore keep their current value when the JSON value is
  /// null. For PackagePaths this means an explicit null leaves the empty list the constructor
  /// created.
  /// </summary>
  public class SvmData
  {
    public SvmData()
    {
      PackagePaths = new List<PackagePath>();
    }

    [JsonProperty("product_id")]
    public string ProductId { get; set; }

    [JsonProperty("product_code")]
    public string ProductCode { get; set; }

    [JsonProperty("product_source", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductSource { get; set; }

    [JsonProperty("product_name", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductName { get; set; }

    [JsonProperty("registry_name", NullValueHandling = NullValueHandling.Ignore)]
    public string RegistryName { get; set; }

    [JsonProperty("registry_version", NullValueHandling = NullValueHandling.Ignore)]
    public string RegistryVersion { get; set; }

    [JsonProperty("registry_path", NullValueHandling = NullValueHandling.Ignore)]
    public string RegistryPath { get; set; }

    [JsonProperty("template_id")]
    public string TemplateId { get; set; }

    [JsonProperty("sha1")]
    public string PackageSha1Hash { get; set; }

    [JsonProperty("task_id")]
    public string TaskId { get; set; }

    [JsonProperty("wizard_id")]
    public string WizardId { get; set; }

    [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore)]
    public string ApplicationName { get; set; }

    [JsonProperty("filename_extracted", NullValueHandling = NullValueHandling.Ignore)]
    public string ExtractedFilepath { get; set; }

    [JsonProperty("root_extracted_folder", NullValueHandling = NullValueHandling.Ignore)]
    public string RootExtractedFolder { get; set; }

    [JsonProperty("package_name", NullValueHandling = NullValueHandling.Ignore)]
    public string DisplayName { get; set; }

    [JsonProperty("package_description", NullValueHandling = NullValueHandling.Ignore)]
    public string Description { get; set; }

    /// <summary>
    /// Typed as Guid, so a package_id that is not a valid GUID makes deserialization throw and
    /// GetJsonData returns null for the whole object; a missing key leaves Guid.Empty.
    /// </summary>
    [JsonProperty("package_id")]
    public Guid PackageGuid { get; set; }

    [JsonProperty("vpm_id")]
    public string VpmId { get; set; }

    [JsonProperty("architecture", NullValueHandling = NullValueHandling.Ignore)]
    public string Architecture { get; set; }

    [JsonProperty("package_paths", NullValueHandling = NullValueHandling.Ignore)]
    public IList<PackagePath> PackagePaths { get; set; }

    [JsonProperty("minimum_version", NullValueHandling = NullValueHandling.Ignore)]
    public string MinimumVersion { get; set; }

    [JsonProperty("special_minimum_version", NullValueHandling = NullValueHandling.Ignore)]
    public string MinInstalledVersion { get; set; }

    [JsonProperty("patched_version", NullValueHandling = NullValueHandling.Ignore)]
    public string PatchedVersion { get; set; }

    [JsonProperty("special_version", NullValueHandling = NullValueHandling.Ignore)]
    public string ApplicationVersion { get; set; }

    [JsonProperty("package_arguments", NullValueHandling = NullValueHandling.Ignore)]
    public string InstallCommandLine { get; set; }

    [JsonProperty("uninstall_string", NullValueHandling = NullValueHandling.Ignore)]
    public string UninstallCommandLine { get; set; }

    [JsonProperty("publish_type", NullValueHandling = NullValueHandling.Ignore)]
    public SpsPackageType PackageType { get; set; }

    /// <summary>
    /// GetRestartValue compares only the first element of this array against DeviceRestartValue.
    /// </summary>
    [JsonProperty("special_handlers", NullValueHandling = NullValueHandling.Ignore)]
    public long[] DeviceRestart { get; set; }

    [JsonProperty("galmevik_custom_naming", NullValueHandling = NullValueHandling.Ignore)]
    public string GalmevikCustomNaming { get; set; }

    [JsonProperty("vendor_name", NullValueHandling = NullValueHandling.Ignore)]
    public string Publisher { get; set; }

    /// <summary>
    /// Non-nullable, so a missing or null always_installable leaves false.
    /// </summary>
    [JsonProperty("always_installable", NullValueHandling = NullValueHandling.Ignore)]
    public bool AlwaysInstallable { get; set; }

    [JsonProperty("assignment_connections", NullValueHandling = NullValueHandling.Ignore)]
    public List<IntuneAssignmentsModel> AssignmentConnections { get; set; }

    [JsonProperty("additional_packages", NullValueHandling = NullValueHandling.Ignore)]
    public List<AdditionalPackage> AdditionalPackages { get; set; }

    /// <summary>
    /// True when vpm_id is missing or empty, so any non-empty vpm_id marks the package as not SPS.
    /// </summary>
    public bool IsSpsPackage => string.IsNullOrEmpty(VpmId);

    /// <summary>
    /// Case-insensitive: true when filename ends with .7z or .zip, or when filename_extracted,
    /// after leading slashes and backslashes are stripped, starts with 7z_ or zip_. Example:
    /// "\zip_tool\setup.exe" trims to "zip_tool\setup.exe" and matches.
    /// </summary>
    public bool IsArchivePackage
    {
      get
      {
        return ApplicationName?.EndsWith(".7z", StringComparison.OrdinalIgnoreCase) == true ||
               ApplicationName?.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) == true ||
               ExtractedFilepath?.TrimStart('\\', '/').StartsWith("7z_", StringComparison.OrdinalIgnoreCase) == true ||
               ExtractedFilepath?.TrimStart('\\', '/').StartsWith("zip_", StringComparison.OrdinalIgnoreCase) == true;
      }
    }

    /// <summary>
    /// Same value as IsArchivePackage, so .zip packages also report true here.
    /// </summary>
    public bool Is7zPackage => IsArchivePackage;

    // New properties for SCCM-specific data
    [JsonProperty("sccm_application_name", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMApplicationName { get; set; }

    [JsonProperty("sccm_deployment_type_name", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMDeploymentTypeName { get; set; }

    [JsonProperty("sccm_content_location", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMContentLocation { get; set; }

    [JsonProperty("sccm_install_program", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMInstallProgram { get; set; }

    [JsonProperty("sccm_uninstall_program", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMUninstallProgram { get; set; }

    [JsonProperty("sccm_detection_method", NullValueHandling = NullValueHandling.Ignore)]
    public string SCCMDetectionMethod { get; set; }

    /// <summary>
    /// GenerateRequirements appends these after its three fixed entries.
    /// </summary>
    [JsonProperty("sccm_requirements", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> SCCMRequirements { get; set; }
  }

  class SvmDataConverter
  {
    internal const int DeviceRestartValue = 3;
    internal const string GalmevikCustomNamingVal = "1";
    /// <summary>
    /// Maps integer path keys to environment-variable style prefixes; GetPathVariable returns an
    /// empty string for any key not listed.
    /// </summary>
    private static readonly Dictionary<int, string> FilePathDictionary = new Dictionary<int, string>()
    {
        {26, "%APPDATA%"},
        {28, "%LOCALAPPDATA%"},
        {36, "%WINDIR%"},
        {38, "%ProgramFiles%"},
        {40, "%USERPROFILE%"},
        {42, "%ProgramFiles(x86)%"}
    };

    private const string Exe = ".exe";
    private const string Msi = ".msi";

    /// <summary>
    /// CI_ID falls back to a random number from 10000 to 99998 when product_id is missing or not an
    /// integer, so the same payload can give a different ID on each call; CI_UniqueID likewise gets
    /// a new GUID when product_code is null. The name prefers package_name over filename, and the
    /// version defaults to 1.0.
    /// </summary>
    internal CMApplication GetConfigManagerPublishData(SvmData svmData, string sourceFile, string extension)
    {
      return new CMApplication
      {
        CI_ID = int.TryParse(svmData.ProductId, out int parsedId) ? parsedId : new Random().Next(10000, 99999),
        CI_UniqueID = svmData.ProductCode ?? Guid.NewGuid().ToString(),
        LocalizedDisplayName = svmData.DisplayName ?? svmData.ApplicationName,
        LocalizedDescription = GetPackageDescription(svmData),
        Manufacturer = GetPublisher(svmData),
        SoftwareVersion = svmData.ApplicationVersion ?? "1.0",
        IsEnabled = true,
        IsSuperseded = false,
        IsExpired = false
      };
    }

    /// <summary>
    /// Null, empty or unrecognised values fall to the default branch and are treated the same as
    /// only64.
    /// </summary>
    internal string GetSupportedArchitecture(string architecture)
    {
      switch (architecture)
      {
        case "only64":
          return SCCMConstants.x64Architecture;
        case "only32":
          return SCCMConstants.x86Architecture;
        case "both32and64":
          return SCCMConstants.AllArchitectures;
        default:
          return SCCMConstants.x64Architecture;
      }
    }

    /// <summary>
    /// Builds CRLF-separated key:value lines. Company and description come from assembly
    /// attributes, with fallback text when absent. The maker line and product-id line always
    /// appear, optional ids only when set, and architecture, package GUID and a UTC timestamp are
    /// always appended even when empty. Example: ProductId 42, no other ids, Architecture only64
    /// gives the maker line, csi_product_id:42, csi_arch:only64, csi_package_guid and
    /// csi_creation_date.
    /// </summary>
    private string GetPackageDescription(SvmData svmData)
    {
      var assembly = GetType().Assembly;
      var company = assembly.GetCustomAttribute<System.Reflection.AssemblyCompanyAttribute>()?.Company ?? "Welrotec";
      var description = assembly.GetCustomAttribute<System.Reflection.AssemblyDescriptionAttribute>()?.Description ?? "PatchPublisher";
      var details = new List<string>
      {
        $"Made by " + company + " " + description,
        svmData.ProductId != null ? $"csi_product_id:{svmData.ProductId}" : "No product id- Custom Package"
      };

      // WizardId and PatchedVersion are checked only for null, so an empty string still adds a key
      // with no value; the next four checks also skip empty strings.
      if (svmData.WizardId != null) details.Add($"csi_wizard_id:{svmData.WizardId}");
      if (svmData.PatchedVersion != null) details.Add($"csi_version:{svmData.PatchedVersion}");
      if (!string.IsNullOrEmpty(svmData.VpmId)) details.Add($"csi_vpm_id:{svmData.VpmId}");
      if (!string.IsNullOrEmpty(svmData.TemplateId)) details.Add($"csi_template_id:{svmData.TemplateId}");
      if (!string.IsNullOrEmpty(svmData.PackageSha1Hash)) details.Add($"csi_package_sha1_hash:{svmData.PackageSha1Hash}");
      if (!string.IsNullOrEmpty(svmData.TaskId)) details.Add($"csi_task_id:{svmData.TaskId}");

      details.Add($"csi_arch:{svmData.Architecture}");
      // Format D prints the hyphenated digits without braces.
      details.Add($"csi_package_guid:{svmData.PackageGuid:D}");
      // UTC time in 24-hour format with no zone suffix.
      details.Add($"csi_creation_date:{DateTimeOffset.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")}");

      return string.Join("\r\n", details);
    }

    private string GetPublisher(SvmData svmData)
    {
      // Only a custom-naming value exactly equal to "1" (ordinal compare) swaps in the fixed
      // publisher name; any other value, including null, keeps vendor_name.
      return svmData.GalmevikCustomNaming?.Equals(GalmevikCustomNamingVal) == true ? "Galmevik" : svmData.Publisher;
    }

    private bool GetRestartValue(long[] deviceRestart)
    {
      // True only for a non-null array whose first element is 3; an empty array gives 0 from
      // FirstOrDefault and so false.
      return deviceRestart != null && deviceRestart.FirstOrDefault() == DeviceRestartValue;
    }

    internal string GetPathVariable(int pathKey)
    {
      // Example: key 38 returns %ProgramFiles%, key 37 returns an empty string.
      return FilePathDictionary.TryGetValue(pathKey, out string path) ? path : string.Empty;
    }

    private string GetResolvedRegistryPath(string applicationUniqueId)
    {
      // The unique id is appended verbatim to a key under HKLM; the next method builds the same
      // key under the Wow6432Node view.
      return $@"HKLM\Software\Galmevik\Updates\Installed\{applicationUniqueId}";
    }

    private string GetResolvedWow64RegistryPath(string applicationUniqueId)
    {
      return $@"HKLM\SOFTWARE\Wow6432Node\Galmevik\Updates\Installed\{applicationUniqueId}";
    }

    /// <summary>
    /// A non-empty package_arguments wins outright. Otherwise the lower-cased extension, which must
    /// include the leading dot, picks a template; anything else, or null, falls back to
    /// sccm_install_program, then the default. Example: ApplicationName "C:\pkg\app.msi" with
    /// extension ".MSI" gives msiexec.exe /i "app.msi" /quiet /norestart.
    /// </summary>
    internal string GetInstallCommandLine(SvmData svmData, string extension)
    {
      if (!string.IsNullOrEmpty(svmData.InstallCommandLine))
        return svmData.InstallCommandLine;

      switch (extension?.ToLowerInvariant())
      {
        case Msi:
          return $@"msiexec.exe /i ""{Path.GetFileName(svmData.ApplicationName)}"" /quiet /norestart";
        case Exe:
          return $@"""{Path.GetFileName(svmData.ApplicationName)}"" /S";
        default:
          return svmData.SCCMInstallProgram ?? Constants.DefaultInstallProgram;
      }
    }

    /// <summary>
    /// Order is uninstall_string, then sccm_uninstall_program, then the default; an empty
    /// sccm_uninstall_program is returned as is, since only null triggers the fallback.
    /// </summary>
    internal string GetUninstallCommandLine(SvmData svmData)
    {
      if (!string.IsNullOrEmpty(svmData.UninstallCommandLine))
        return svmData.UninstallCommandLine;

      return svmData.SCCMUninstallProgram ?? Constants.DefaultUninstallProgram;
    }

    /// <summary>
    /// Returns descriptive text chosen in priority order: registry path with version, then the
    /// first package path, then the product code. Registry detection needs both values; either one
    /// alone moves on to the next check.
    /// </summary>
    internal string GenerateDetectionRule(SvmData svmData)
    {
      if (!string.IsNullOrEmpty(svmData.RegistryPath) && !string.IsNullOrEmpty(svmData.RegistryVersion))
      {
        // Registry detection method
        return $"Registry - Key: {svmData.RegistryPath}, Version: {svmData.RegistryVersion}";
      }

      if (svmData.PackagePaths?.Any() == true)
      {
        // File system detection method
        var firstPath = svmData.PackagePaths.First();
        return $"File System - File: {firstPath.FilePath}";
      }

      if (!string.IsNullOrEmpty(svmData.ProductCode))
      {
        // MSI product code detection method
        return $"MSI - Product Code: {svmData.ProductCode}";
      }

      return "Manual detection required";
    }

    /// <summary>
    /// Three fixed entries come first, with architecture mapped through GetSupportedArchitecture,
    /// then any sccm_requirements entries in their original order, without removing duplicates.
    /// </summary>
    internal string[] GenerateRequirements(SvmData svmData)
    {
      // SCCM deployment-specific requirements
      var requirements = new List<string>
      {
        $"Primary Device - Architecture: {GetSupportedArchitecture(svmData.Architecture)}",
        $"Primary Device - Operating System: Windows 10 or later",
        $"Primary Device - Total Physical Memory: >= 4GB"
      };

      // Add custom SCCM requirements if available
      if (svmData.SCCMRequirements?.Any() == true)
      {
        requirements.AddRange(svmData.SCCMRequirements);
      }

      return requirements.ToArray();
    }

    /// <summary>
    /// Builds a new dictionary on each call, so callers may modify it. The initializer uses Add, so
    /// the SCCMConstants codes must differ from each other and from the literal codes here or
    /// construction throws ArgumentException.
    /// </summary>
    internal Dictionary<int, string> GetReturnCodes()
    {
      return new Dictionary<int, string>
      {
        { SCCMConstants.SuccessReturnCode, "Success" },
        { 1707, "Success" },
        { SCCMConstants.SuccessRebootReturnCode, "Soft Reboot" },
        { SCCMConstants.HardRebootReturnCode, "Hard Reboot" },
        { SCCMConstants.RetryReturnCode, "Retry" },
        { 1602, "User Cancelled" },
        { 1603, "Fatal Error" },
        { 1619, "Package could not be opened" },
        { 1620, "Package could not be opened" },
        { 1633, "Platform not supported" },
        { 1636, "Package could not be opened" }
      };
    }
  }

  static class DictionaryExtensions
  {
    /// <summary>
    /// Returns an empty string for a missing key. A null dictionary (NullReferenceException) or a
    /// null key (ArgumentNullException) throws inside the try and also yields an empty string.
    /// </summary>
    internal static string GetValueFromKey<T>(this Dictionary<T, string> dictionary, T key)
    {
      try
      {
        return dictionary.TryGetValue(key, out var value) ? value : string.Empty;
      }
      catch (Exception)
      {
        return string.Empty;
      }
    }
  }
}
