/*
 * Request body for resuming Vpm package subscriptions: a list of ResumeData entries, each naming a
 * vpm id and product name, plus a status code that defaults to 1.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm
{
    using System.Collections.Generic;
    using System.ComponentModel;

    public class VpmPackageSubscriptionResumeRequestContext
    {
        [Description("resume_data")]
        public List<ResumeData> resume_data { get; set; }

        [Description("status")]
        public int status { get; set; }

        /// <summary>
        /// The list is kept as the caller's reference, so later changes to it show here.
        /// </summary>
        public VpmPackageSubscriptionResumeRequestContext(List<ResumeData> resumeData, int status = 1)
        {
            this.resume_data = resumeData;
            this.status = status;
        }
    }

    public class ResumeData
    {
        [Description("vpm_id")]
        public string vpm_id { get; set; }

        [Description("product_name")]
        public string product_name { get; set; }
    }
}
