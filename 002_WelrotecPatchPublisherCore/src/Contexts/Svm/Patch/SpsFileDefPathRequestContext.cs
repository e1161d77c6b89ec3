/*
 * Request context for the file definition path of one Sps product version. PatchInfoRequestType
 * and PatchViewType are constant, and the constructor sets the product id and version once. The
 * remaining fields are optional settable strings. Each property carries a short key in a
 * Description attribute, for example id for ProductId and _dc for Dc.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class SpsFileDefPathRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.FileDefPath;

        public PatchViewType PatchViewType => PatchViewType.Sps;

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

        [Description("_dc")]
        public string Dc { get; set; }

        [Description("viewSolutions")]
        public string viewSolutions { get; set; }

        [Description("isRelevant")]
        public string IsRelevant { get; set; }

        public SpsFileDefPathRequestContext(string productId, string version)
        {
            this.ProductId = productId;
            this.Version = version;
        }
    }
}
