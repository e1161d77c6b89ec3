/*
 * Request context for the Sps patch view of a smart group, tied to a ProductSps object given at
 * construction. The view options are int properties keyed by Description attributes. A new
 * instance starts with every option at 0 until a caller sets it.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class SpsPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.Sps;

        /// <summary>
        /// Stored as the caller's reference, not a copy.
        /// </summary>
        public ProductSps ProductSps { get; }

        public string SmartGroupId { get; }

        [Description("hideMicrosoftProducts")]
        public int HideMicrosoftProducts { get; set; }

        [Description("showSolutions")]
        public int ShowSolutions { get; set; }

        [Description("showOnlyEolOrInsecure")]
        public int ShowOnlyEolOrInsecure { get; set; }

        [Description("onlyUpdatable")]
        public int OnlyUpdatable { get; set; }

        [Description("highlightNonExisting")]
        public int HighlightNonExisting { get; set; }

        [Description("spsLitePage")]
        public int SpsLitePage { get; set; }

        public SpsPatchViewRequestContext(string smartGroupId, ProductSps productSps)
        {
            this.SmartGroupId = smartGroupId;
            this.ProductSps = productSps;
        }
    }
}
