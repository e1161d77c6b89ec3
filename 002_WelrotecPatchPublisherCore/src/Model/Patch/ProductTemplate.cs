using System;
using Welrotec.PatchPublisher.Core.Extensions;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductTemplate : Product
    {
        const string Paused = "Paused";
        const string Yes = "Yes";
        const string No = "No";
        /// <summary>
       /// Gets or sets Template Id.
       /// </summary>
       [JsonProperty("template_id")]
        public string TemplateId { get; set; }

       /// <summary>
       /// Gets or sets Template Name
       /// </summary>
       [JsonProperty("template_name")]
        public string TemplateName { get; set; }

       /// <summary>
       /// Gets or sets Minimum Version
       /// </summary>
       [JsonProperty("min_version")]
        public string MinVersion { get; set; }

       /// <summary>
       /// Gets or sets Secure Version
       /// </summary>
       [JsonProperty("secure_version")]
        public string SecureVersion { get; set; }

       /// <summary>
       /// Gets or sets Architecture
       /// </summary>
       [JsonProperty("architecture")]
        public string Architecture { get; set; }

       /// <summary>
       /// Gets Architecture Text.
       /// </summary>
       [JsonIgnore]
       public string ArchitectureText
       {
           get
           {
               // DisregardArc "1" overrides Architecture. Otherwise only "22" means 64-bit, and
               // every other value, including null, shows as 32-bit.
               return DisregardArc == "1" ? "Windows32-bit / 64-bit" : this.Architecture == "22" ? "Windows64-bit" : "Windows32-bit";
           }
       }

       /// <summary>
       /// Gets or sets Disregard Architecture.
       /// </summary>
       [JsonProperty("disregard_arc")]
        public string DisregardArc { get; set; }

       /// <summary>
       /// Gets or sets the Published On Date 
       /// </summary>
       [JsonProperty("updated_on")]
        public string UpdatedOn { get; set; }

       /// <summary>
       /// Gets Published On Date Formatted.
       /// </summary>
       [JsonIgnore]
       public string UpdatedOnFormatted
       {
            get
            {
                // There is no empty check here, unlike SubscriptionStarted; whatever
                // GetLocalTimeZoneDateTime does with null or empty UpdatedOn applies.
                var newdate = ValueConversion.GetLocalTimeZoneDateTime(UpdatedOn);
                // The format keeps {0} and {1} as literal placeholders that string.Format then
                // fills with the day suffix and a comma. Example: the 2nd of March gives "02nd
                // Mar, 2024".
                return string.Format(newdate.ToString("dd{0} MMM{1} yyyy"),
                    GetDayNumberSuffix(newdate.Day.ToString()), ",");
            }
       }

       /// <summary>
       /// Gets or sets Display Version
       /// </summary>
       [JsonProperty("display_version")]
       public string DisplayVersion { get; set; }

       /// <summary>
       /// Gets or sets Subscription Status.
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
               // 2 shows "Paused" and 1 shows "Yes"; 0 and any unknown code show "No".
               return Subscribed == 2 ? Paused : (Subscribed == 1 ? Yes : No);
            }
        }

        /// <summary>
        /// Gets or sets Date Created.
        /// </summary>
        [JsonProperty("created_on")]
        public string CreatedOn { get; set; }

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

        /// <summary>
       /// Gets or sets Active Flag.
       /// </summary>
       [JsonProperty("active_flag")]
        public int ActiveFlag { get; set; }


       /// <summary>
       /// 11, 12 and 13 are checked before 1, 2 and 3 so they get "th" rather than "st", "nd" or
       /// "rd". Example: "12" gives "th", "22" gives "nd".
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
    }
}
