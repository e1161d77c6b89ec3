/*
 * Requests the custom scan rules view for one smart group.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class CustomRulesPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        /// <summary>
        /// Expression-bodied, so every instance reports CustomScanRules and it cannot be changed.
        /// </summary>
        public PatchViewType ViewType => PatchViewType.CustomScanRules;
        public string SmartGroupId { get; }

        public CustomRulesPatchViewRequestContext(string smartGroupId)
        {
            SmartGroupId = smartGroupId;
        }
    }
}
