/*
 * Extends Product with one host's scan data read from JSON: counts of insecure, end-of-life,
 * patched and total installations, its site, inspector details and search fields. Three computed
 * properties marked JsonIgnore turn raw strings into display text and are never written back to
 * JSON. LastScan formats the Updated timestamp. ScanEngineText and SoftwarePlatformText map the
 * numeric inspector id to labels. Counts and ids stay strings, so each computed property converts
 * at read time and can throw on malformed input.
 */
using Newtonsoft.Json;
using System;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductHost : Product
    {
        [JsonProperty("host_name")]
        public string HostName { get; set; }

        [JsonProperty("score")]
        public string Score { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        /// <summary>
        /// Property required for UI binding
        /// </summary>
        [JsonIgnore]
        public string LastScan
        {
            get
            {
                if (string.IsNullOrEmpty(Updated))
                {
                    return "-";
                }

                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. The custom format leaves {0} and {1} as literal characters,
                // which string.Format then fills with the suffix and a comma. For example, day 5
                // of March renders as "05th Mar, " followed by the year.
                var value = Convert.ToDateTime(Updated);

                return string.Format(value.ToString("dd{0} MMM{1} yyyy"),
                    GetDayNumberSuffix(value.Day.ToString()), ",");
            }
        }

        /// <summary>
        /// Checks 11, 12 and 13 before 1, 2 and 3 so the teens take "th": 11 gives "th", 21 "st",
        /// 22 "nd", 23 "rd", 30 "th".
        /// </summary>
        private static string GetDayNumberSuffix(string day)
        {
            const string stndSuffix = "th";

            if (day.EndsWith("11"))
            {
                return stndSuffix;
            }

            if (day.EndsWith("12"))
            {
                return stndSuffix;
            }

            if (day.EndsWith("13"))
            {
                return stndSuffix;
            }

            if (day.EndsWith("1"))
            {
                return "st";
            }

            if (day.EndsWith("2"))
            {
                return "nd";
            }

            if (day.EndsWith("3"))
            {
                return "rd";
            }

            return stndSuffix;
        }

        [JsonProperty("num_insecure")]
        public string Insecure { get; set; }

        [JsonProperty("num_eol")]
        public string EndOfLife { get; set; }

        [JsonProperty("num_patched")]
        public string Secure { get; set; }

        [JsonProperty("num_installations")]
        public string Total { get; set; }

        [JsonProperty("group_name")]
        public string SiteName { get; set; }

        [JsonProperty("software_inspector_version")]
        public string SoftwareInspectorVersion { get; set; }

        [JsonProperty("software_inspector_id")]
        public string SoftwareInspectorId { get; set; }

        [JsonIgnore]
        public string ScanEngineText
        {
            get
            {
                // An empty id is treated as 0 and falls to the default "-", and non-numeric text
                // makes Convert.ToInt32 throw. Only ids with a case get a label. Some labels
                // include SoftwareInspectorVersion, which may be null; the label is then just its
                // prefix, or null for the case that returns the version alone.
                var engineId = string.IsNullOrEmpty(SoftwareInspectorId) ? 0 : Convert.ToInt32(SoftwareInspectorId);
                switch (engineId)
                {
                    case 21: // Window
                        return SoftwareInspectorVersion;
                    case 31: // Config Manager
                        return "Config Manager";

                    case 1: // PSI
                        return "PSI";
                    case 41: // RHEL
                        return "RHEL " + SoftwareInspectorVersion;
                    case 61: // Debian
                        return "Debian";
                    case 11:
                        return "Mac Agent " + SoftwareInspectorVersion;
                    default:
                        return "-";
                }
            }
        }

        [JsonIgnore]
        public string SoftwarePlatformText
        {
            get
            {
                // Uses the same id conversion as ScanEngineText but covers fewer ids. An id such
                // as 1 or 61 therefore has an engine label but shows "-" here.
                var engineId = string.IsNullOrEmpty(SoftwareInspectorId) ? 0 : Convert.ToInt32(SoftwareInspectorId);
                switch (engineId)
                {
                    case 21: // Window
                        return "Windows";
                    case 31: // Config Manager
                        return "Config Manager";

                    case 41: // RHEL
                        return "Red Hat Linux";
                    case 11:
                        return "Mac";
                    default:
                        return "-";
                }
            }
        }

        [JsonProperty("searchType", NullValueHandling = NullValueHandling.Ignore)]
        public string SearchType { get; set; }

        [JsonProperty("search", NullValueHandling = NullValueHandling.Ignore)]
        public string Search { get; set; }

        [JsonProperty("smartgroup_id")]
        public string SmartgroupId { get; set; }

        [JsonProperty("nsi_device_id")]
        public string NsiDeviceId { get; set; }
    }
}
