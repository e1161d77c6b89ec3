/*
 * Request context for Vpm package info, typed PackageInfo and Vpm. It shares the product_id key
 * with the Sps package info context but adds vpm_id. The constructor sets the product id for good
 * and the vpm id as a writable value. Architecture is optional.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class VpmPackageInfoRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.PackageInfo;

        public PatchViewType PatchViewType => PatchViewType.Vpm;

        [Description("product_id")]
        public string ProductId { get; }

        [Description("vpm_id")]
        public string VpmId { get; set; }

        [Description("architecture")]
        public string Architecture { get; set; }

        public VpmPackageInfoRequestContext(string productId, string vpmId)
        {
            this.ProductId = productId;
            this.VpmId = vpmId;
        }
    }
}
