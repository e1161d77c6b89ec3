using System;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch

{
    public class ProductByop : Product
    {
        /// <summary>
        /// Gets and Sets VPM Id
        /// </summary>
        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        /// <summary>
        /// Gets and sets platform.
        /// </summary>
       [JsonProperty("platform")]
        public string Platform { get; set; }

       /// <summary>
       /// Gets or sets Secure Version.
       /// </summary>
       [JsonProperty("secure_version")]
       public string SecureVersion { get; set; }

       /// <summary>
       /// Gets or Sets Advisory Description
       /// </summary>
       [JsonProperty("vuln_title")]
       public string AdvisoryDescription { get; set; }

       /// <summary>
       /// Gets or Sets Vulnerability ID
       /// </summary>
       [JsonProperty("vuln_id")]
       public string VulnerabilityId { get; set; }

       /// <summary>
       /// Gets Secunia Id.
       /// </summary>
       [JsonIgnore]
       public string SAID
       {
           // Returns "SA" plus the raw id only when it parses as a non-zero int; empty,
           // non-numeric or "0" all give "-". Example: "12345" gives "SA12345", "abc" gives "-".
           get
           {
               int vulnId = 0;
               if (!string.IsNullOrEmpty(VulnerabilityId))
               {
                   if(int.TryParse(VulnerabilityId,out vulnId))
                   { 
                       if(vulnId != 0)
                           return "SA" + VulnerabilityId;
                   }

               }
               return "-";
           }
       }

       /// <summary>
       /// Gets or sets Vulnerability Criticality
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
               // The service may already send "-" as a placeholder; it is passed through before
               // the numeric conversion, which would throw on it.
               if (VulnerabilityCriticality == "-")
                   return VulnerabilityCriticality;
               // Convert.ToInt32 throws FormatException on any other non-numeric text; empty or
               // null maps to 0 and so to "Not critical".
               int intCriticality = string.IsNullOrEmpty(VulnerabilityCriticality) ? 0 : Convert.ToInt32(VulnerabilityCriticality);
               // Lower numbers are more severe: 1 is the highest level and 4 the lowest. Any value
               // outside 1 to 4 falls to the default.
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
                       return "Not critical";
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
               // Zero or negative scores, including the default 0 when the JSON null was ignored,
               // show as "-".
               if (VulnerabilityThreatScore <= 0)
                   return "-";
               return VulnerabilityThreatScore.ToString();
           }
       }

       /// <summary>
       /// Gets or sets CVS Base Score.
       /// </summary>
       [JsonProperty("vuln_cvss_score_all")]
       public string CVSSBaseScore { get; set; }
       /// <summary>
       /// The separate CVSS 2, 3 and 4 scores are kept as text exactly as received; nothing here
       /// converts them.
       /// </summary>
       [JsonProperty("vuln_cvss_score")]
       public string CVSS2BaseScore { get; set; }
       [JsonProperty("vuln_cvss3_score")]
       public string CVSS3BaseScore { get; set; } 
       [JsonProperty("vuln_cvss4_score")]
       public string CVSS4BaseScore { get; set; }

       /// <summary>
       /// Gets or sets Insecure.
       /// </summary>
       [JsonProperty("num_insecure")]
        public int Insecure { get; set; }

       /// <summary>
       /// Gets or sets End of Life.
       /// </summary>
       [JsonProperty("num_eol")]
       public int EndOfLife { get; set; }

       /// <summary>
       /// Gets or sets Secure.
       /// </summary>
       [JsonProperty("num_patched")]
       public int Secure { get; set; }

       /// <summary>
       /// Gets or sets Total Instances Installed.
       /// </summary>

       [JsonProperty("num_installations")]
       public int Total { get; set; }


       /// <summary>
       /// Gets or Sets Number of Hosts
       /// </summary>
       [JsonProperty("num_hosts")]
       public int Hosts { get; set; }

       /// <summary>
       /// Gets or Sets Download
       /// </summary>
       [JsonProperty("direct_download")]
       public string Download { get; set; }

       /// <summary>
       /// Gets or sets Download URI.
       /// </summary>
       [JsonIgnore]
       public string DownloadUri { get; set; }

        /// <summary>
        /// Gets or sets Product Type
        /// </summary>
        [JsonProperty("soft_type")]
        public string ProductType { get; set; }

        /// <summary>
        /// Gets Product Type Text.
        /// </summary>
        [JsonIgnore]
        public string ProductTypeText
        {
            // Only the codes "1" and "2" are known; null or any other code shows as "Unknown".
            get
            {
                switch (ProductType)
                {
                    case "1":
                        return "OS";

                    case "2":
                        return "Program";

                    default:
                        return "Unknown";
                }
            }
        }

      


    }
}
