/*
 * Holds one package record read from JSON and derives the type to show from the declared Type and
 * the file extension. An .exe file whose Type is neither Legacy nor Portable is reported as
 * Legacy. IsMsiBootstrapper flags packages typed MSI whose file is an .exe. Both derived members
 * call Type.Equals, so they need a non-null Type whenever that check is reached.
 */
using System;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public class VpmCustomizaPackage
    {
        [JsonProperty("vpm_id")]
        public long VpmId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("date_added")]
        public string DateAdded { get; set; }

        [JsonProperty("date_modified")]
        public string DateModified { get; set; }

        [JsonProperty("filename")]
        public string FileName { get; set; }

        [JsonProperty("silent_switches")]
        public string SilentSwitches { get; set; }

        [JsonProperty("silent_switches_generated")]
        public string SilentSwitchesGenerated { get; set; }

        [JsonProperty("primary_file")]
        public string PrimaryFile { get; set; }

        [JsonProperty("primary_file_version")]
        public string PrimaryFileVersion { get; set; }

        [JsonProperty("virus_total_score")]
        public int VirusTotalScore { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("login_required")]
        public string LoginRequired { get; set; }

        [JsonProperty("md5")]
        public string Md5 { get; set; }

        [JsonProperty("sha256")]
        public string Sha256 { get; set; }

        /// <summary>
        /// Nullable, so a missing key or a JSON null leaves null instead of 0. Non-nullable ints
        /// such as VirusTotalScore would throw on a JSON null.
        /// </summary>
        [JsonProperty("qa_status")]
        public int? QaStatus { get; set; }

        [JsonProperty("download_link")]
        public string DownloadLink { get; set; }

        [JsonProperty("is_downloadable")]
        public int IsDownloadable { get; set; }

        [JsonProperty("quiet_uninstall_string")]
        public string QuietUninstallString { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft stores whatever JSON arrives here as a JToken, and
        /// callers must inspect its shape.
        /// </summary>
        [JsonProperty("wizard_data")]
        public object WizardData { get; set; }

        [JsonProperty("icon_data")]
        public string IconData { get; set; }

        [JsonProperty("icon")]
        public string IconName { get; set; }

        [JsonProperty("configuration_wizard")]
        public string CustomData { get; set; }

        /// <summary>
        /// Null or empty names are not .exe; the ordinal ignore-case match also accepts
        /// "SETUP.EXE".
        /// </summary>
        [JsonIgnore]
        private bool IsExeFile => !string.IsNullOrEmpty(FileName) && FileName.EndsWith(".exe", IgnoreCase);

        [JsonIgnore]
        private bool IsExeCategory => Type.Equals("Legacy", IgnoreCase) || Type.Equals("Portable", IgnoreCase);

        [JsonIgnore]
        private static StringComparison IgnoreCase => StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// IsExeFile is tested first, so IsExeCategory, and with it Type, is read only for .exe
        /// files. Examples: "setup.exe" with Type "MSI" gives "Legacy", "app.msi" with "MSI" gives
        /// "MSI", and "tool.exe" with "Portable" gives "Portable".
        /// </summary>
        [JsonIgnore]
        public string TypeByFileExtension => IsExeFile && !IsExeCategory ? "Legacy" : Type;

        /// <summary>
        /// Type is checked before FileName, so a null Type throws here even without a file. "MSI"
        /// with "setup.exe" gives true, and "MSI" with "setup.msi" gives false.
        /// </summary>
        [JsonIgnore]
        public bool IsMsiBootstrapper => Type.Equals("MSI", IgnoreCase) && !string.IsNullOrEmpty(FileName) && FileName.EndsWith(".exe", IgnoreCase);
    }
}
