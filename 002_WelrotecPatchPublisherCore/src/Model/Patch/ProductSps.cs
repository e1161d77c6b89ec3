/*
 * Extends the base product with more fields read from a JSON payload through Newtonsoft
 * attributes, and adds JsonIgnore properties that turn raw codes, ids, counts and date strings
 * into display text. These computed getters work again from the stored fields on every read and
 * are never written back to JSON. Missing input mostly shows as "-", or as an empty string for the
 * architecture label. Reading Detected also assigns Days in its longer-age branches, so Days holds
 * a value only after Detected has been read for a record at least two days old.
 */
using System;
using System.Linq;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;


namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductSps : Product
    {
        [JsonProperty("disregard_architecture")]
        public string DisregardArchitecture { get; set; }

        [JsonProperty("bare_product_name")]
        public string BareProductName { get; set; }

        [JsonProperty("version_rule_id")]
        public string VersionRuleId { get; set; }

        [JsonProperty("arch")]
        public string Arch { get; set; }

        /// <summary>
        /// Worked out again on every read from Arch and DisregardArchitecture; JsonIgnore keeps it
        /// out of both serialized output and parsing.
        /// </summary>
        [JsonIgnore]
        public string Architecture => GetArch(Arch, DisregardArchitecture);

        /// <summary>
        /// Looks up the arch code string; a null or unknown code takes the default branch and gives
        /// an empty string. Code "0" is the only case that reads disregardArchitecture: "1" yields
        /// "32 / 64-bit", and anything else breaks out to the final empty string. Example: Arch
        /// "21" gives "Windows 32-bit", and Arch "0" with DisregardArchitecture "0" gives "".
        /// </summary>
        private static string GetArch(string arch, string disregardArchitecture)
        {
            switch (arch)
            {
                case "20":
                    return "Windows";
                case "21":
                    return "Windows 32-bit";
                case "22":
                    return "Windows 64-bit";
                case "38":
                    return "Mac Intel 32-bit / 64-bit ";
                case "66":
                    return "64-bit";   
                case "0":
                    if (disregardArchitecture == "1"){
                        return "32 / 64-bit";
                    }
                    break;
                default:
                    return "";
            }
            return "";
        }

        /// <summary>
        /// With NullValueHandling.Ignore, a null SearchType or Search is left out of serialized
        /// output rather than written as null.
        /// </summary>
        [JsonProperty("searchType", NullValueHandling = NullValueHandling.Ignore)]
        public string SearchType { get; set; }

        [JsonProperty("search", NullValueHandling = NullValueHandling.Ignore)]
        public string Search { get; set; }

        [JsonProperty("vuln_id")]
        public string VulnerabilityId { get; set; }


        [JsonIgnore]
        public string SAID
        {
            get
            {
                // A null or empty id becomes "0", so one comparison covers both a missing id and
                // an explicit zero. Example: "12345" gives "SA12345", while "" or "0" gives "-".
                var advisoryId  = string.IsNullOrEmpty(VulnerabilityId) ? "0" : VulnerabilityId;
                return !advisoryId.Equals("0", StringComparison.CurrentCultureIgnoreCase) ? $"SA{VulnerabilityId}" : "-";
            }
        }

        [JsonProperty("vuln_criticality")]
        public string VulnerabilityCriticality { get; set; }

        [JsonIgnore]
        public string CriticalityText
        {
            get
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, so only numeric
                // strings reach the switch. A null or empty value becomes 0 and is matched like
                // any other number, and a value matching no CriticalityType case gives "-".
                var value = string.IsNullOrEmpty(VulnerabilityCriticality) ? 0 : Convert.ToInt32(VulnerabilityCriticality);
                switch (value)
                {
                    case (int)CriticalityType.NotCritical:
                        return "Not critical";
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
        /// Ignore on a non-nullable int means a JSON null is skipped and the value stays 0, instead
        /// of failing conversion.
        /// </summary>
        [JsonProperty("vuln_threat_score", NullValueHandling = NullValueHandling.Ignore)]
        public int VulnerabilityThreatScore { get; set; }

        [JsonIgnore]
        public string ThreatScore
        {
            get
            {
                // Zero or negative scores show as "-"; a score of 7 shows as "7".
                return VulnerabilityThreatScore > 0 ? $"{VulnerabilityThreatScore}" : "-";
            }
        }

        [JsonProperty("vuln_create_date", NullValueHandling = NullValueHandling.Ignore)]
        public string VulnerabilityCreateDate { get; set; }

        [JsonIgnore]
        public string AdvisoryPublished
        {
            get
            {
                if (string.IsNullOrEmpty(VulnerabilityCreateDate))
                {
                    return "-";
                }
                // Convert.ToDateTime parses with the current culture and throws FormatException
                // when the text is not a date.
                var advisoryDate = Convert.ToDateTime(VulnerabilityCreateDate);
                // The braces and digits in the custom format are not date specifiers, so ToString
                // copies "{0}" and "{1}" as they are, and string.Format then fills in the suffix
                // and a comma. Example: day 3 gives "03rd", then the culture's month name, a comma
                // and the four-digit year. The suffix comes from the unpadded day "3", not from
                // "03".
                return string.Format(advisoryDate.ToString("dd{0} MMMM{1} yyyy"), GetDayNumberSuffix(advisoryDate.Day.ToString()), ",");
            }
        }

        /// <summary>
        /// Picks an English ordinal suffix from the last digits of an unpadded day number.
        /// </summary>
        private static string GetDayNumberSuffix(string day)
        {
            var th = "th";
            // 11, 12 and 13 are tested before the single-digit endings; otherwise 11 would get
            // "st". For example 21 still gives "st" and 22 gives "nd".
            if (day.EndsWith("11")) return th;
            if (day.EndsWith("12")) return th;
            if (day.EndsWith("13")) return th;
            if (day.EndsWith("1")) return "st";
            if (day.EndsWith("2")) return "nd";
            if (day.EndsWith("3")) return "rd";
            return "th";
        }

        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }


        /// <summary>
        /// A JSON null for updateable is skipped and leaves 0 rather than throwing on the int
        /// conversion.
        /// </summary>
        [JsonProperty("updateable", NullValueHandling = NullValueHandling.Ignore)]
        public int Updateable { get; set; }


        [JsonProperty("uninstallable")]
        public string Uninstallable { get; set; }

        [JsonIgnore]
        public string Uninstall
        {
            // Only the value "1" gives "Yes"; null, empty, "0" or any other text gives "No".
            get { return (!string.IsNullOrEmpty(Uninstallable) && Uninstallable.Equals("1", StringComparison.CurrentCultureIgnoreCase) ? "Yes" : "No"); }
        }

        [JsonProperty("download_url")]
        public string DownloadUrl { get; set; }

        [JsonProperty("special_version")]
        public string SpecialVersion { get; set; }

        [JsonProperty("special_minimum_version")]
        public string SpecialMinimumVersion { get; set; }

        [JsonProperty("smartgroup_id")]
        public string SmartgroupId { get; set; }

        [JsonProperty("is_deployed")]
        public string Deployed { get; set; }

        /// <summary>
        /// The JSON key "updated" is stored here and is the raw input that Detected formats.
        /// </summary>
        [JsonProperty("updated", NullValueHandling = NullValueHandling.Ignore)]
        public string Detect { get; set; }

        /// <summary>
        /// Not serialized; only GetDetected assigns it, and only in the two-day-or-more branches,
        /// so for younger records it keeps whatever value it had before.
        /// </summary>
        [JsonIgnore]
        public int Days { get; set; }

        /// <summary>
        /// Measured against the clock at read time, so two reads can differ, and a read can change
        /// Days.
        /// </summary>
        [JsonIgnore]
        public string Detected { get { return GetDetected(Detect); } }

        /// <summary>
        /// Turns a date string into relative text such as "5 minutes ago", comparing it with the
        /// local clock. Null or empty input gives "-", and an unparseable string makes
        /// Convert.ToDateTime throw.
        /// </summary>
        private string GetDetected(string detectedDate)
        {
            if (string.IsNullOrEmpty(detectedDate))
            {
                return "-";
            }
            var vulnDate = Convert.ToDateTime(detectedDate);
            // Rebuilds the parsed wall-clock time with DateTimeKind.Utc, dropping milliseconds, so
            // the stored text is read as UTC whatever Kind the parse produced. The next line
            // converts it to local time to match DateTime.Now.
            var utcDetectedTime = new DateTime(vulnDate.Year, vulnDate.Month, vulnDate.Day, vulnDate.Hour, vulnDate.Minute, vulnDate.Second, DateTimeKind.Utc);
            var localDetectedTime = TimeZoneInfo.ConvertTime(utcDetectedTime, TimeZoneInfo.Local);
            // The difference in ticks is positive for past dates. Example: detected 100000 seconds
            // ago falls between 86400 and 172800 and reads "yesterday ".
            var elapsed = new TimeSpan(DateTime.Now.Ticks - localDetectedTime.Ticks);
            // The absolute value is used only for the thresholds; a future date still passes
            // through them, while the elapsed components stay negative.
            var delta = Math.Abs(elapsed.TotalSeconds);

            if (delta < 60)
                return elapsed.Seconds == 1 ? "one second ago " : string.Concat(elapsed.Seconds, " seconds ago ");

            if (delta < 120)
                return "a minute ago ";

            // 2700 seconds is 45 minutes; 2000 seconds gives elapsed.Minutes 33 and so "33 minutes
            // ago ".
            if (delta < 2700)
                return string.Concat(elapsed.Minutes, " minutes ago ");

            // 5400 seconds is 90 minutes, so anything from 45 to 90 minutes reads "an hour ago ".
            if (delta < 5400)
                return "an hour ago ";

            // Between 90 minutes and one day only the hours part is shown; 10000 seconds gives "0
            // days, 2 hours ago ".
            if (delta < 86400)
                return string.Concat("0 days, ", elapsed.Hours, " hours ago ");

            if (delta < 172800)
                return "yesterday ";

            // 2592000 seconds is 30 days, the upper bound for the day count.
            if (delta < 2592000)
            {
                Days = elapsed.Days;
                // Within this range elapsed.Days is at least 2, so the day-and-hours branch is reached
                // only if the thresholds change.
                return Days >= 2 ? string.Concat(elapsed.Days, " days ago ") : string.Concat(elapsed.Days, " day ", elapsed.Hours, " hours ago ");
            }

            // Months are whole 30-day blocks. Example: 75 days gives floor(2.5) = 2 and "2 months
            // ago ", while 30 to 59 days gives 1 and "one month ago ".
            int months = Convert.ToInt32(Math.Floor((double)elapsed.Days / 30));
            Days = elapsed.Days;
            return months > 1 ? string.Concat(months, " months ago ") : "one month ago ";
        }

        /// <summary>
        /// These counters have no NullValueHandling, so a JSON null for any of them makes
        /// Newtonsoft throw while converting to int.
        /// </summary>
        [JsonProperty("no_insecure")]
        public int Insecure { get; set; }

        [JsonProperty("no_eol")]
        public int EndOfLife { get; set; }

        [JsonProperty("no_patched")]
        public int Secure { get; set; }

        [JsonProperty("no_total")]
        public int Total { get; set; }

        /// <summary>
        /// Hostsa is a string read from the separate no_hosts1 key and has no link to Hosts in this
        /// class.
        /// </summary>
        [JsonProperty("no_hosts1")]
        public string Hostsa { get; set; }

        [JsonProperty("no_hosts")]
        public int Hosts { get; set; }

        /// <summary>
        /// viewSolutions and IsRelevant are JsonIgnore, so their values only ever come from code,
        /// never from the payload.
        /// </summary>
        [JsonIgnore]
        public string viewSolutions { get; set; }

        [JsonIgnore]
        public string IsRelevant { get; set; }
    }
}
