using System;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch

{
    /// <summary>
    /// VPM Patch.
    /// </summary>
    public class ProductVpm
    {
        /// <summary>
        /// The order matters: each member's integer value is the power of 1024 used by ToSize, so
        /// Byte is 0, KB is 1 and MB is 2.
        /// </summary>
        public enum SizeUnits
        {
            Byte, KB, MB, GB, TB, PB, EB, ZB, YB
        }
        const string Paused = "Paused";
        const string Yes = "Yes";
        const string No = "No";
        /// <summary>
        /// Gets or sets Product ID.
        /// </summary>

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or sets VPM ID.
        /// </summary>

        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        /// <summary>
        /// Gets or sets Product Name.
        /// </summary>

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets Vendor Name
        /// </summary>

        [JsonProperty("manufacturer")]
        public string VendorName { get; set; }

        /// <summary>
        /// Gets or sets Patched Version
        /// </summary>

        [JsonProperty("version")]
        public string PatchedVersion { get; set; }

        /// <summary>
        /// Gets or sets Platform 
        /// </summary>

        [JsonProperty("platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Gets or sets Deployment Ready.
        /// </summary>
        [JsonProperty("auto_deploy")]
        public int DeploymentReady { get; set; }

        /// <summary>
        /// Gets or sets Deployed.
        /// </summary>
        [JsonProperty("is_deployed")]
        public string Deployed { get; set; }

        /// <summary>
        /// Gets or sets Vulnerability ID
        /// </summary>

        [JsonProperty("vuln_id")]
        public string VulnerabilityId { get; set; }

        /// <summary>
        /// Gets SA ID.
        /// </summary>
       [JsonIgnore]
        public string SAID
        {
            get
            {
                // Unlike ProductByop, this performs no numeric check; any non-empty id is
                // prefixed, and an empty id gives an empty string instead of "-".
                if (!string.IsNullOrEmpty(VulnerabilityId))
                    return "SA" + VulnerabilityId;
                return string.Empty;
            }
        }

       /// <summary>
       /// Gets or sets Vulnerability Criticality.
       /// </summary>
       [JsonProperty("vuln_criticality")]
       public string VulnerabilityCriticality { get; set; }

       /// <summary>
       /// Gets Criticality Text.
       /// </summary>
       [JsonIgnore]
       public string CriticalityText
       {
           get
           {
               // Throws on non-numeric text. Here "-" is not special-cased, and unknown levels
               // show "-" rather than "Not critical".
               int intCriticality = string.IsNullOrEmpty(VulnerabilityCriticality) ? 0 : Convert.ToInt32(VulnerabilityCriticality);
               switch (intCriticality)
               {
                   case (int)CriticalityType.LessCritical:
                       return "Less critical";

                   case (int)CriticalityType.ModeratelyCritical:
                       return "Moderately critical";

                   case (int)CriticalityType.HighlyCritical:
                       return "Highly critical";

                   case (int)CriticalityType.ExtremelyCritical:
                       return "Extremely critical";

                   default:
                       return "-";
               }
           }
       }

       /// <summary>
       /// Gets or sets Vulnerability Threat Score
       /// </summary>
       [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
       public int VulnerabilityThreatScore { get; set; }

       /// <summary>
       /// Gets Threat Score.
       /// </summary>
       [JsonIgnore]
       public string ThreatScore
       {
           get
           {
               if (VulnerabilityThreatScore <= 0)
                   return "-";
               return VulnerabilityThreatScore.ToString();
           }
       }

       /// <summary>
       /// Gets or sets Vulnerability Create Date
       /// </summary>
       [JsonProperty("vuln_create_date")]
       public string VulnerabilityCreateDate { get; set; }

       /// <summary>
       /// Gets Advisory Published
       /// </summary>
       [JsonIgnore]
       public string AdvisoryPublished
       {
           get
           {
               if (string.IsNullOrEmpty(VulnerabilityCreateDate))
               {
                   return "-";
               }
               else
               {
                   // This parses with Convert.ToDateTime in the current culture and without the
                   // local time zone conversion the other dates use; it throws on unparseable
                   // text.
                   var vulnCreateDate = Convert.ToDateTime(VulnerabilityCreateDate);
                   return string.Format(vulnCreateDate.ToString("dd{0} MMM{1} yyyy"), GetDayNumberSuffix(vulnCreateDate.Day.ToString()), ",");
               }
           }
       }
       /// <summary>
       /// Gets or sets Architecture
       /// </summary>
       [JsonProperty("arch")]
       public string Architecture { get; set; }

       /// <summary>
       /// Gets or sets Insecure value.
       /// </summary>
       [JsonProperty("num_insecure")]
       public string InsecureFormat { get; set; }

       /// <summary>
       /// The counts arrive as strings. Empty or null gives 0, but int.Parse throws on non-numeric
       /// text or values beyond the int range.
       /// </summary>
       [JsonIgnore]
       public int Insecure
       {
           get
           {
               if (!string.IsNullOrEmpty(InsecureFormat))
                   return int.Parse(InsecureFormat);
               return 0;
           }
       }

       /// <summary>
       /// Gets or sets EOL value.
       /// </summary>
       [JsonProperty("num_eol")]
       public string EndOfLifeFormat { get; set; }

       [JsonIgnore]
       public int EndOfLife
       {
           get
           {
               if (!string.IsNullOrEmpty(EndOfLifeFormat))
                   return int.Parse(EndOfLifeFormat);
               return 0;
           }
       }

       /// <summary>
       /// Gets or sets Secure value.
       /// </summary>
       [JsonProperty("num_patched")]
       public string SecureFormat { get; set; }

       /// <summary>
       /// Unlike the other counts, this one is not marked JsonIgnore, so it is also written out
       /// when the object is serialized.
       /// </summary>
       public int Secure
       {
           get
           {
               if (!string.IsNullOrEmpty(SecureFormat))
                   return int.Parse(SecureFormat);
               return 0;
           }
       }

       /// <summary>
       /// Gets or Sets Total.
       /// </summary>
       [JsonProperty("total")]
       public string TotalFormat { get; set; }

        [JsonIgnore]
       public int Total
       {
           get
           {
               if (!string.IsNullOrEmpty(TotalFormat))
                   return int.Parse(TotalFormat);
               return 0;
           }
       }

       /// <summary>
       /// Gets or Sets Number of Hosts
       /// </summary>
       [JsonProperty("num_affected_hosts")]
       public string HostsFormat { get; set; }

       [JsonIgnore]
       public int Hosts
       {
           get
           {
               if (!string.IsNullOrEmpty(HostsFormat))
                   return int.Parse(HostsFormat);
               return 0;
           }
       }


       /// <summary>
       /// Gets or Sets Updated On Date
       /// </summary>
       [JsonProperty("date_modified")]
       public string UpdatedOn { get; set; }

       /// <summary>
       /// Gets Updated On Date Formatted.
       /// </summary>

       [JsonIgnore]
       public string UpdatedOnFormatted
       {
           get
           {
               if (string.IsNullOrEmpty(UpdatedOn))
                   return "-";
               var modifiedDate = ValueConversion.GetLocalTimeZoneDateTime(UpdatedOn);
               return string.Format(modifiedDate.ToString("dd{0} MMM{1} yyyy"),
                   GetDayNumberSuffix(modifiedDate.Day.ToString()), ",");
               
           }
       }

       /// <summary>
       /// Gets or Sets Download
       /// </summary>
       [JsonProperty("has_download")]
       public int Download { get; set; }



        [JsonIgnore]
        public string DownloadAvailable
        {
            get
            {
                // Only 1 means a download exists; any other value shows "N/A".
                return Download == 1 ? "Download" : "N/A";
            }
        }

       /// <summary>
       /// Gets or sets File Size.
       /// </summary>
       [JsonProperty("file_size")]
       public long FileSize { get; set; }

       /// <summary>
       /// Gets File size in MB.
       /// </summary>
       [JsonIgnore]
       public double FileSizeInMB
       {
           // Example: 5242880 bytes gives 5.0 MB. The value is not rounded.
           get { return this.ToSize(FileSize, SizeUnits.MB); }
       }

       /// <summary>
       /// Gets or Sets Subscription Status.
       /// 0 => pending
       /// 1 => Active
       /// 2 => Suspended (Paused)
       /// </summary>
       [JsonProperty("subscription_status")]
       public int Subscribed { get; set; }

        /// <summary>
        /// Gets Subscribed Or Not
        /// </summary>
       [JsonIgnore]
        public string SubscriptionStatus
        {
            get
            {
               return Subscribed == 2 ? Paused : (Subscribed == 1 ? Yes : No);
            }
        }

       /// <summary>
       /// Gets Deployment Ready Format
       /// </summary>
       [JsonIgnore]
       public string DeploymentReadyStatus
       {
           // Only auto_deploy 1 counts as ready.
           get { return DeploymentReady == 1 ? Yes : No; }
       }

        /// <summary>
        /// Gets or sets Date Created.
        /// </summary>
        [JsonProperty("created_on")]
        public string CreatedOn { get; set; }

        /// <summary>
        /// Gets or Sets Filename
        /// </summary>
        [JsonProperty("filename")]
        public string Filename { get; set; }

       /// <summary>
       /// Gets or sets Silent Switches.
       /// </summary>
       [JsonProperty("silent_switches")]
       public string SilentSwitches { get; set; }

        /// <summary>
        /// Gets or sets SPS SmartGroup ID
        /// </summary>
        [JsonProperty("smartgroup_id")]
        public string SmartgroupId { get; set; }

        /// <summary>
        /// Gets or sets Disregard Architecture.
        /// </summary>
        [JsonProperty("disregard_architecture")]
        public string DisregardArchitecture { get; set; }

        /// <summary>
        /// Gets or sets Language.
        /// </summary>
        [JsonProperty("language")]
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets Deployment Type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets Deployment Type.
        /// </summary>
        [JsonIgnore]
       public VpmDeploymentType DeploymentTypeEnum
       {
           get
           {
               if(string.IsNullOrEmpty(Type))
                   return VpmDeploymentType.Unknown;
               // Matching is case-insensitive, so "MSI" and "msi" both map to Msi. Unlisted
               // extensions give Unknown.
               switch (Type.ToLowerInvariant())
               {
                   case "msi":
                       return VpmDeploymentType.Msi;

                   case "exe":
                       return VpmDeploymentType.Exe;

                   case "dmg":
                       return VpmDeploymentType.Dmg;

                   case "pkg":
                       return VpmDeploymentType.Pkg;

                   case "msix":
                       return VpmDeploymentType.Msix;

                   case "msp":
                       return VpmDeploymentType.Msp;

                   case "msu":
                       return VpmDeploymentType.Msu;

                   default:
                       return VpmDeploymentType.Unknown;
               }
           }
       }

       /// <summary>
       /// Gets Deployment Type Display.
       /// </summary>
       [JsonIgnore]
       public string DeploymentTypeDisplay
       {
           get
           {
               // This shows the raw type text as received, so it can differ in case from
               // DeploymentTypeEnum.
               if (!string.IsNullOrEmpty(Type))
                   return Type;
               return "Unknown";
           }
       }

       /// <summary>
       /// Gets or sets Download URI.
       /// </summary>
       [JsonIgnore]
       public string DownloadUri { get; set; }

       [JsonIgnore]
       public string IsRelevant { get; set; }

        /// <summary>
        /// Gets Date Subscription started.
        /// </summary>
        [JsonIgnore]
        public string SubscriptionStarted
        {
            get
            {
                if (string.IsNullOrEmpty(CreatedOn))
                    return "-";
                var createdDate = ValueConversion.GetLocalTimeZoneDateTime(CreatedOn);
                return string.Format(createdDate.ToString("dd{0} MMM{1} yyyy"),
                    GetDayNumberSuffix(createdDate.Day.ToString()), ",");
            }
        }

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
       /// Convert File Byte size to other units.
       /// </summary>
       /// <param name="value">Actual Value</param>
       /// <param name="unit">Size Unit</param>
       /// <returns>File size in different unit</returns>
       public double ToSize(Int64 value, SizeUnits unit)
       {
           // Divides by 1024 raised to the unit's position. Example: 3221225472 bytes in GB is
           // 3.0.
           return (value / Math.Pow(1024, (Int64)unit));
       }
    }
}
