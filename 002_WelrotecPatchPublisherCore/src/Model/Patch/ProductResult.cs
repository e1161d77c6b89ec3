/*
 * Defines the JSON reply shapes for host, subscription and site requests, plus the patch
 * deployment record. The envelopes carry a success flag, an error code and a data part.
 * ProductPatchDeployment adds display-only properties marked JsonIgnore that turn raw status
 * codes, timestamps and id combinations into text. StatusText maps the numeric status through the
 * nested DeploymentStatus enum. CreatedFormatted and UpdatedFormatted share the ordinal-day format
 * built with GetDayNumberSuffix, and TypeText picks a label from VpmId, SinglePatchId and
 * WizardId.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using Welrotec.PatchPublisher.Core.Model.SCCM;
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class HostOverview
    {
        [JsonProperty("success")] public bool Success { get; set; }

        [JsonProperty("error_code")] public bool ErrorCode { get; set; }

        [JsonProperty("data")] public HostData Data { get; set; }

        /// <summary>
        /// Nested so the data part is named HostOverview.HostData; Vulnerabilities is kept as raw
        /// string text, not parsed into objects.
        /// </summary>
        public class HostData
        {
            [JsonProperty("host")] public HostDataInfo HostInfo { get; set; }

            [JsonProperty("vulnerabilities")] public string Vulnerabilities { get; set; }

            [JsonProperty("group")] public HostGroupData Group { get; set; }
        }
    }

    public class HostScanResult<T>
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error_code")]
        public bool ErrorCode { get; set; }

        [JsonProperty("data")]
        public List<T> Data { get; set; }
    }


    public class SvmSubscriptionResult
    {
        /// <summary>
        /// A public field bound by its attribute; NullValueHandling has no effect on a non-nullable
        /// int, so a value, 0 included, is always written.
        /// </summary>
        [JsonProperty("error_code", NullValueHandling = NullValueHandling.Ignore)]
        public int ErrorCode;
        [JsonProperty("msg", NullValueHandling = NullValueHandling.Ignore)]
        public string msg;

        [JsonProperty("success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }

    }
    public class SvmSiteResult<T>
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error_code")]
        public bool ErrorCode { get; set; }

        [JsonProperty("data")]
        public SiteData Data { get; set; }

        /// <summary>
        /// Site rows deserialize into ProductHostSiteList items; Total arrives as a string, so any
        /// count comparison needs a parse.
        /// </summary>
        public class SiteData
        {
            [JsonProperty("rows")]
            public List<ProductHostSiteList> Rows { get; set; }

            [JsonProperty("total")]
            public string Total { get; set; }
        }
    }

    public class ProductPatchDeployment
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("package_name")]
        public string PackageName { get; set; }

        [JsonProperty("manufacturer")]
        public string Vendor { get; set; }

        [JsonProperty("template_name")]
        public string TemplateName { get; set; }

        [JsonProperty("deployed_version")]
        public string Version { get; set; }

        [JsonProperty("published_to")]
        public string PublishedTo { get; set; }
        [JsonProperty("connection_name")]
        public string ConnectionName { get; set; }
        [JsonProperty("deployed_to")]
        public string DeployedTo { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Property required for UI binding
        /// </summary>
        [JsonIgnore]
        public string StatusText
        {
            get
            {
                // An empty Status becomes 0, the Failed value, so it reads as "Failed";
                // non-numeric text makes Convert.ToInt32 throw. Codes 3, 4, 7 and anything above 9
                // have no case and fall to "Unknown". Underscores in enum names become spaces, so
                // status 5 shows "Waiting for Signature".
                var statusId = string.IsNullOrEmpty(Status) ? 0 : Convert.ToInt32(Status);
                switch (statusId)
                {
                    case (int)DeploymentStatus.In_Progress:
                        return DeploymentStatus.In_Progress.ToString().Replace('_', ' ');
                    case (int)DeploymentStatus.Pending_Deployment:
                        return DeploymentStatus.Pending_Deployment.ToString().Replace('_', ' ');
                    case (int)DeploymentStatus.Signed:
                        return DeploymentStatus.Signed.ToString();
                    case (int)DeploymentStatus.Waiting_for_Signature:
                        return DeploymentStatus.Waiting_for_Signature.ToString().Replace('_', ' ');
                    case (int)DeploymentStatus.Added_To_Queue:
                        return DeploymentStatus.Added_To_Queue.ToString().Replace('_', ' ');
                    case (int)DeploymentStatus.Success:
                        return DeploymentStatus.Success.ToString();
                    case (int)DeploymentStatus.Failed:
                        return DeploymentStatus.Failed.ToString();
                    default:
                        return DeploymentStatus.Unknown.ToString();
                }
            }
        }

        [JsonProperty("created")]
        public string Created { get; set; }

        /// <summary>
        /// Property required for UI binding
        /// </summary>
        [JsonIgnore]
        public string CreatedFormatted
        {
            get
            {
                // Created is passed as is to GetLocalTimeZoneDateTime. The format leaves {0} and
                // {1} as literal text for string.Format to fill, so day 3 of May gives "03rd May,
                // " followed by the year.
                var value = Extensions.ValueConversion.GetLocalTimeZoneDateTime(Created);
                return string.Format(value.ToString("dd{0} MMM{1} yyyy"),
                    GetDayNumberSuffix(value.Day.ToString()), ",");
            }
        }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        /// <summary>
        /// Property required for UI binding
        /// </summary>
        [JsonIgnore]
        public string UpdatedFormatted
        {
            get
            {
                // A null or empty Updated shows "-" without calling the conversion.
                if (string.IsNullOrEmpty(Updated))
                {
                    return "-";
                }

                var value = Extensions.ValueConversion.GetLocalTimeZoneDateTime(Updated);

                return string.Format(value.ToString("dd{0} MMM{1} yyyy"),
                    GetDayNumberSuffix(value.Day.ToString()), ",");
            }
        }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("signed_file")]
        public string SignedFile { get; set; }

        [JsonProperty("intermediate_file")]
        public string UnSignedFile { get; set; }

        [JsonProperty("deploy")]
        public string Deploy { get; set; }

        /// <summary>
        /// The JSON key hostname maps to PublishedFrom and package_id maps to ApplicationId, so the
        /// C# names differ from the wire names.
        /// </summary>
        [JsonProperty("hostname")]
        public string PublishedFrom { get; set; }

        [JsonProperty("searchType", NullValueHandling = NullValueHandling.Ignore)]
        public string SearchType { get; set; }

        [JsonProperty("search", NullValueHandling = NullValueHandling.Ignore)]
        public string Search { get; set; }

        [JsonProperty("vpm_id")]
        public string VpmId { get; set; }

        [JsonProperty("wizard_id")]
        public string WizardId { get; set; }

        [JsonProperty("single_patch_id")]
        public string SinglePatchId { get; set; }
        [JsonProperty("template_id")]
        public string TemplateId { get; set; }
        [JsonProperty("connection_id")]
        public string ConnectionId { get; set; }
        [JsonProperty("task_guid")]
        public string TaskGuid { get; set; }

        [JsonProperty("subscription_id")]
        public string SubscriptionId { get; set; }

        [JsonProperty("package_id")]
        public string ApplicationId { get; set; }
        [JsonProperty("is_deleted")]
        public string IsDeleted { get; set; }

        /// <summary>
        /// A deployment may carry its assignment connections and deployment records inline; a
        /// missing key leaves the list null.
        /// </summary>
        [JsonProperty("assignment_connections")]
        public List<Model.Intune.IntuneAssignmentsModel> AssignmentConnections { get; set; }

        [JsonProperty("sccm_deployments")]
        public List<SCCMDeploymentModel> SCCMDeployments { get; set; }
        /// <summary>
        /// Property required for UI binding
        /// </summary>
        [JsonIgnore]
        public string TypeText
        {
            get
            {
                // Only the exact string "0" selects the SPS labels; a null, empty or any other
                // VpmId takes the VPM branch.
                if (VpmId == "0")
                {
                    return GetSps(SinglePatchId, WizardId);
                }

                return GetVpm(SinglePatchId, WizardId);
            }
        }

        /// <summary>
        /// A set SinglePatchId wins over WizardId, and with neither set the deployment counts as a
        /// subscription. For example, an empty SinglePatchId with WizardId "7" gives "SPS Wizard".
        /// </summary>
        private static string GetSps(string singlePatchId, string wizardId)
        {
            if (string.IsNullOrEmpty(singlePatchId))
            {
                if (string.IsNullOrEmpty(wizardId))
                {
                    return "SPS Subscription";
                }

                return "SPS Wizard";
            }

            return "SPS Quick Patch";
        }

        /// <summary>
        /// Same precedence as GetSps, returning the VPM labels.
        /// </summary>
        private static string GetVpm(string singlePatchId, string wizardId)
        {
            if (string.IsNullOrEmpty(singlePatchId))
            {
                if (string.IsNullOrEmpty(wizardId))
                {
                    return "VPM Subscription";
                }

                return "VPM wizard";
            }

            return "VPM Quick Patch";
        }

        /// <summary>
        /// Same rule as the suffix helper in ProductHost: 11 to 13 are checked first so they get
        /// "th", while 1, 21 and 31 get "st".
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

        /// <summary>
        /// The member values are the numeric status codes read from JSON, and 3, 4 and 7 have no
        /// member. StatusText never matches Unknown by a case; it only returns it as the fallback
        /// text.
        /// </summary>
        public enum DeploymentStatus
        {
            Failed = 0,
            Success = 1,
            Added_To_Queue = 2,
            Waiting_for_Signature = 5,
            Signed = 6,
            Pending_Deployment = 8,
            In_Progress = 9,
            Unknown = 10
        }
    }
}
