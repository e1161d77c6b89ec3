/*
 * Request context for Sps package info, typed PackageInfo and Sps. The constructor sets the
 * product id and version rule id for good. Version, special version, architecture, download url
 * and disregardArchitecture are optional strings set afterwards. Description keys here use
 * product_id, whereas the file-path context uses id.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class SpsPatchInfoRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.PackageInfo;

        public PatchViewType PatchViewType => PatchViewType.Sps;

        [Description("product_id")]
        public string ProductId { get; }

        [Description("version_rule_id")]
        public string VersionRuleId { get; }

        [Description("version")]
        public string Version { get; set; }

        [Description("special_version")]
        public string SpecialVersion { get; set; }

        [Description("architecture")]
        public string Architecture { get; set; }

        [Description("downloadUrl")]
        public string DownloadUrl { get; set; }

        [Description("disregardArchitecture")]
        public string DisregardArchitecture { get; set; }

        public SpsPatchInfoRequestContext(string productId, string versionRuleId)
        {
            this.ProductId = productId;
            this.VersionRuleId = versionRuleId;
        }
    }
}
