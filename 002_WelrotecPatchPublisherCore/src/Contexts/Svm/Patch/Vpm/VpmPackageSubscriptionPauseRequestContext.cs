/*
 * Request body for pausing Vpm package subscriptions: a list of PauseData entries, each naming a
 * vpm id and product name, plus a status code that defaults to 2.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm
{
    using System.Collections.Generic;
    using System.ComponentModel;

    public class VpmPackageSubscriptionPauseRequestContext
    {
        [Description("pause_data")]
        public List<PauseData> pause_data { get; set; }

        [Description("status")]
        public int status { get; set; }

        /// <summary>
        /// The list is kept as the caller's reference, so later changes to it show here.
        /// </summary>
        public VpmPackageSubscriptionPauseRequestContext(List<PauseData> pauseData, int status = 2)
        {
            pause_data = pauseData;
            this.status = status;
        }
    }

    public class PauseData
    {
        [Description("vpm_id")]
        public string vpm_id { get; set; }

        [Description("product_name")]
        public string product_name { get; set; }
    }
}
