/*
 * Describes a package as read from JSON with Json.NET, and derives the values the publishing code
 * needs from that raw data. PatchedVersion, IsVpmPackage, RebootRequired and MinimumVersion each
 * choose between or interpret the stored fields. EmptyVersionConverter turns empty version strings
 * into null on read and null into empty strings on write. NullValueHandling.Ignore on many
 * properties means a JSON null leaves the default value in place instead of overwriting it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BigFixPlugin.Models
{
    public class PackagePath
    {
        /// <summary>
        /// Containts CSIDLs (Constant Special Item ID List) for each OS the file path is used for. For values see https://msdn.microsoft.com/en-us/library/windows/desktop/bb762494.aspx
        /// </summary>
        [JsonProperty("csidls")]
        public int[] Csidls { get; set; }

        /// <summary>
        /// Contains relative path to file installed with the package.
        /// </summary>
        [JsonProperty("path_data")]
        public string FilePath { get; set; }
    }

    public class SvmTaskData
    {
        /// <summary>
        /// RebootRequired compares the first DeviceRestart entry with this constant.
        /// </summary>
        internal const int DeviceRestartValue = 3;

        [JsonProperty("special_version")]
        [JsonConverter(typeof(EmptyVersionConverter))]
        public Version SpecialVersion;

        [JsonProperty("primary_language")]
        public int PrimaryLanguage { get; set; } = 1033;

        /// <summary>
        /// Because null values are ignored, a JSON null or a missing key keeps this default command
        /// line.
        /// </summary>
        [JsonProperty("uninstall_string", NullValueHandling = NullValueHandling.Ignore)]
        public string UninstallCommandLine { get; set; } = "uninstall.exe /s";


        /// <summary>
        /// The list starts empty. Since "package_paths" ignores JSON null, PackagePaths stays a
        /// non-null list unless the JSON supplies an actual array.
        /// </summary>
        public SvmTaskData()
        {
            PackagePaths = new List<PackagePath>();
        }

        [JsonProperty("product_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// Package name, used to populate the Fixlet title.
        /// </summary>
        [JsonProperty("package_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PackageName { get; set; }

        [JsonProperty("package_description", NullValueHandling = NullValueHandling.Ignore)]
        public string PackageDescription { get; set; }

        /// <summary>
        /// User has the option to use custom product name instead of provided one. Product name can be changed on export of System Package.
        /// In this case BaseProductName will be the provided product name (you can refer to it when constructing package description).
        /// </summary>
        [JsonProperty("base_product_name", NullValueHandling = NullValueHandling.Ignore)]
        public string BaseProductName { get; set; }

        [JsonProperty("package_id")]
        public string ApplicationUniqueId { get; set; }

        [JsonProperty("vendor_name")]
        public string PackagePublisher { get; set; }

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

        public string PatchedVersion
        {
            get
            {
                if (string.IsNullOrEmpty(SpecialVersion?.ToString()))
                {
                    return PatchedVersionString;
                }
                return SpecialVersion.ToString();
            }
        }

        [JsonProperty("package_arguments", NullValueHandling = NullValueHandling.Ignore)]
        public string InstallCommandArgs { get; set; }

        /// <summary>
        /// Gets or sets the restart value.
        /// </summary>
        /// <value>
        /// The restart value.
        /// </value>
        [JsonProperty("special_handlers", NullValueHandling = NullValueHandling.Ignore)]
        public long[] DeviceRestart { get; set; }

        [JsonProperty("criticality")]
        public int Criticality { get; set; }

        [JsonProperty("package_system")]
        public string PackageSystem { get; set; }

        [JsonProperty("publish_type")]
        public SpsPackageType PackageType { get; set; }

        [JsonProperty("always_installable")]
        public bool IsAlwaysInstallable { get; set; }

        /// <summary>
        /// Publish uses this to choose between the VPM and SPS action scripts and to decide whether
        /// the check script is uploaded.
        /// </summary>
        public bool IsVpmPackage
        {
            get
            {
                return !string.IsNullOrEmpty(VpmId);
            }
        }

        [JsonProperty("filename_extracted", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtractedFilepath { get; set; }

        [JsonProperty("root_extracted_folder", NullValueHandling = NullValueHandling.Ignore)]
        public string RootExtractedFolder { get; set; }

        /// <summary>
        /// Only the first entry counts. For example, [3, 5] gives true, [5, 3] gives false, and an
        /// empty array yields 0 from FirstOrDefault and so false.
        /// </summary>
        public bool RebootRequired
        {
            get
            {
                return DeviceRestart.FirstOrDefault().Equals(DeviceRestartValue);
            }
        }

        /// <summary>
        /// An explicitly parsed MinInstalledVersion takes priority. Otherwise the string is parsed,
        /// so "10.2.1" yields 10.2.1, while a null or unparseable string leaves version null.
        /// </summary>
        public Version MinimumVersion
        {
            get
            {
                if (MinInstalledVersion != null)
                {
                    return MinInstalledVersion;
                }
                Version version;
                Version.TryParse(MinInstalledVersionString, out version);
                return version;
            }
        }
    }

    public class EmptyVersionConverter : VersionConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Json.NET's VersionConverter cannot parse an empty string as a Version, so this
            // override returns null for it instead.
            if (reader.TokenType == JsonToken.String && string.IsNullOrEmpty((string)reader.Value))
            {
                return null;
            }

            return base.ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null is written as an empty string rather than a JSON null, which ReadJson above
            // turns back into null.
            if (value == null)
            {
                writer.WriteValue(string.Empty);
                return;
            }

            base.WriteJson(writer, value, serializer);
        }
    }

    }
