/*
 * Holds the body of a request to resume template package subscriptions, shaped like the pause
 * request: a list of template and product pairs plus an int status, with snake_case property names
 * matching their Description attributes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class TemplatePackageSubscriptionResumeRequestContext
    {
        /// <summary>
        /// Description does not affect the serialized key; the property name supplies it.
        /// </summary>
        [Description("resume_data")]
        public List<ResumeData> resume_data { get; set; }
        [Description("status")]
        public int status { get; set; }

        /// <summary>
        /// The list is kept by reference, not copied.
        /// </summary>
        public TemplatePackageSubscriptionResumeRequestContext(List<ResumeData> resumeData, int status)
        {
            resume_data = resumeData;
            this.status = status;
        }
    }
    /// <summary>
    /// One template and product pair to resume; its shape matches PauseData.
    /// </summary>
    public class ResumeData
    {
        [Description("template_id")]
        public string template_id { get; set; }

        [Description("product_name")]
        public string product_name { get; set; }
    }
}
