/*
 * Request context for the file definition path of a Vpm product version, the Vpm counterpart of
 * SpsFileDefPathRequestContext. It keeps the id, ver, spsUrl, arch, directDownload and isRelevant
 * keys, but has vpm_id in place of _dc and viewSolutions. The constructor sets the product id and
 * version for good, and the vpm id as a writable value.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class VpmFileDefPathRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.FileDefPath;

        public PatchViewType PatchViewType => PatchViewType.Vpm;

        [Description("id")]
        public string ProductId { get; }

        [Description("ver")]
        public string Version { get; }

        [Description("spsUrl")]
        public string SpsUrl { get; set; }

        [Description("arch")]
        public string Architecture { get; set; }

        [Description("directDownload")]
        public string DirectDownload { get; set; }

        [Description("vpm_id")]
        public string VpmId { get; set; }

        [Description("isRelevant")]
        public string IsRelevant { get; set; }

        public VpmFileDefPathRequestContext(string productId, string version, string vpmId)
        {
            this.ProductId = productId;
            this.Version = version;
            this.VpmId = vpmId;
        }
    }
}
