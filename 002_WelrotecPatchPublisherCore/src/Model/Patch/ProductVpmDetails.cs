/*
 * Maps one patch record from JSON into typed properties and adds read-only text properties on top
 * of them. Each [JsonIgnore] property builds its text from a raw field whenever it is read, so it
 * is never written to or read from JSON and always tracks the current raw value. Nothing validates
 * the raw fields, and the text properties fall back to text such as "No", "Unknown" or "-" when a
 * field is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductVpmDetails
    {
        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("manufacturer")]
        public string VendorName { get; set; }

        [JsonProperty("version")]
        public string PatchedVersion { get; set; }

        [JsonProperty("signed")]
        public string Signed { get; set; }

        /// <summary>
        /// Only the exact string "1" gives "Yes"; null, empty or any other text, "true" included,
        /// gives "No".
        /// </summary>
        [JsonIgnore]
        public string SignedStatus
        {
            get
            {
                if(Signed == "1")
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonIgnore]
        public string ArchitectureDisplay
        {
            get
            {
                if(!string.IsNullOrEmpty(Platform))
                {
                    return Platform;
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        [JsonProperty("type")]
        public string DeploymentType { get; set; }

        [JsonIgnore]
        public string DeploymentTypeDisplay
        {
            get
            {
                if(!string.IsNullOrEmpty(this.DeploymentType))
                {
                    return this.DeploymentType;
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        [JsonProperty("silent_switches")]
        public string SilentParams { get; set; }

        /// <summary>
        /// Prefixes "/qn " when FileName has a .msi extension in any letter case, e.g. "setup.MSI"
        /// with "/norestart" gives "/qn /norestart". A null FileName has no extension, so the raw
        /// switches come back unchanged; a null SilentParams on an .msi file yields just "/qn ".
        /// </summary>
        [JsonIgnore]
        public string SilentParamsText
        {
            get
            {
                if(string.Equals(Path.GetExtension(FileName), ".msi", StringComparison.OrdinalIgnoreCase))
                {
                    return "/qn " + SilentParams;
                }
                else
                {
                    return SilentParams;
                }
            }
        }

        [JsonProperty("uninstall_string")]
        public string UninstallParams { get; set; }

        [JsonProperty("filename")]
        public string FileName { get; set; }

        [JsonProperty("is_multi_setup")]
        public bool IsMultiSetup { get; set; }

        [JsonProperty("filename_extracted")]
        public string FileNameExtracted { get; set; }

        [JsonIgnore]
        public string FileNameExtractedText
        {
            get
            {
                if(!string.IsNullOrEmpty(FileNameExtracted))
                {
                    return FileNameExtracted;
                }
                else
                {
                    return "No";
                }
            }
        }

        [JsonProperty("file_size")]
        public long FileSize { get; set; }

        /// <summary>
        /// Always reports megabytes with two decimals: 1572864 bytes gives "1.50 MB" and 0 gives
        /// "0.00 MB", with the current culture's decimal separator.
        /// </summary>
        [JsonIgnore]
        public string FileSizeInMB
        {
            get
            {
                return ToSize(this.FileSize, SizeUnits.MB) + " MB";
            }
        }

        /// <summary>
        /// Each member's ordinal is the power of 1024 that ToSize divides by, so Byte is 0 and MB
        /// is 2; reordering the members changes every converted size.
        /// </summary>
        private enum SizeUnits
        {
            Byte, KB, MB, GB, TB, PB, EB, ZB, YB
        }

        [JsonProperty("date_modified")]
        public string UpdatedOn { get; set; }

        [JsonIgnore]
        public string UpdatedOnFormatted
        {
            // Text that cannot be parsed makes Convert.ToDateTime throw FormatException.
            // DateTime.ToString copies the braces through as literals, and string.Format then
            // fills {0} with the day suffix and {1} with a comma, so day 3 in March becomes "03rd
            // Mar," followed by the four-digit year.
            get
            {
                if(string.IsNullOrEmpty(UpdatedOn))
                {
                    return "-";
                }
                else
                {
                    var updatedOn = Convert.ToDateTime(UpdatedOn);
                    return string.Format(
                        updatedOn.ToString("dd{0} MMM{1} yyyy"),
                        GetDayNumberSuffix(updatedOn.Day.ToString()), ",");
                }
            }
        }

        /// <summary>
        /// Checks 11, 12 and 13 before the last digit so that they keep "th". The day arrives
        /// without a leading zero, e.g. "21" gives "st", "22" gives "nd" and "11" gives "th".
        /// </summary>
        private static string GetDayNumberSuffix(string day)
        {
            var suffix = "th";

            if (day.EndsWith("11")) { return suffix; }
            if (day.EndsWith("12")) { return suffix; }
            if (day.EndsWith("13")) { return suffix; }

            if (day.EndsWith("1")) { return "st"; }
            if (day.EndsWith("2")) { return "nd"; }
            if (day.EndsWith("3")) { return "rd"; }

            return suffix;
        }

        /// <summary>
        /// Divides as a double, so nothing is truncated before formatting; 5242880 with MB divides
        /// by 1048576 and gives "5.00".
        /// </summary>
        private string ToSize(Int64 value, SizeUnits unit)
        {
            return (value / Math.Pow(1024, (Int64)unit)).ToString("0.00");
        }

        [JsonProperty("has_download")]
        public int Download { get; set; }

        /// <summary>
        /// Only exactly 1 yields "Download"; 0 and every other number yield "N/A".
        /// </summary>
        [JsonIgnore]
        public string DownloadAvailable
        {
            get
            {
                if(this.Download == 1)
                {
                    return "Download";
                }
                else
                {
                    return "N/A";
                }
            }
        }

        [JsonProperty("auto_deploy")]
        public int DeploymentReady { get; set; }

        /// <summary>
        /// 1 gives "Yes"; any other integer gives "No".
        /// </summary>
        [JsonIgnore]
        public string DeploymentReadyStatus
        {
            get
            {
                if(this.DeploymentReady == 1)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        /// <summary>
        /// Starts as an empty list, so a record built without this key still has a list to
        /// enumerate instead of null.
        /// </summary>
        [JsonProperty("additional_packages")]
        public List<AdditionalPackageInfo> AdditionalPackages { get; set; } = new List<AdditionalPackageInfo>();
    }

    public class AdditionalPackageInfo
    {
        [JsonProperty("filename")]
        public string FileName { get; set; }

        [JsonProperty("multi_package_id")]
        public string MultiPackageId { get; set; }
    }

}
