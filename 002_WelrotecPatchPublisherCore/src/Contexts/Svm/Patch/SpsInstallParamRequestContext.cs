/*
 * Request context for install parameter info of an Sps product, typed InstallParamInfo and Sps.
 * The constructor sets the product id and version rule id for good. Version and special version
 * are optional and settable, and each is keyed by its Description attribute.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class SpsInstallParamRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.InstallParamInfo;

        public PatchViewType PatchViewType => PatchViewType.Sps;

        [Description("id")]
        public string ProductId { get; }

        [Description("version_rule_id")]
        public string VersionRuleId { get; }

        [Description("ver")]
        public string Version { get; set; }

        [Description("special_version")]
        public string SpecialVersion { get; set; }

        public SpsInstallParamRequestContext(string productId, string versionRuleId)
        {
            this.ProductId = productId;
            this.VersionRuleId = versionRuleId;
        }
    }
}
