/*
 * Holds the body of a request to pause template package subscriptions: a list of template and
 * product pairs plus an int status. Property names are already snake_case and match their
 * Description attributes, so serializers that use property names produce those keys.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class TemplatePackageSubscriptionPauseRequestContext
    {
        /// <summary>
        /// Description comes from System.ComponentModel and does not rename the JSON key.
        /// </summary>
        [Description("pause_data")]
        public List<PauseData> pause_data { get; set; }

        [Description("status")]
        public int status { get; set; }

        /// <summary>
        /// The list is stored by reference, so later changes to it by the caller show up here.
        /// </summary>
        public TemplatePackageSubscriptionPauseRequestContext(List<PauseData> pauseData, int status)
        {
            pause_data = pauseData;
            this.status = status;
        }
    }

    /// <summary>
    /// One template and product pair to pause.
    /// </summary>
    public class PauseData
    {
        [Description("template_id")]
        public string template_id { get; set; }

        [Description("product_name")]
        public string product_name { get; set; }
    }
}
