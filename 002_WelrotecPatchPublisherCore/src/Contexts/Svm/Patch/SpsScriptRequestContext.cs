/*
 * Request context for fetching an Sps script of a given type and category.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;
    using Welrotec.PatchPublisher.Core.Model.SPS;
    using Welrotec.PatchPublisher.Extensions;

    public class SpsScriptRequestContext : IPatchInfoRequestContext
    {
        public PatchInfoRequestType PatchInfoRequestType => PatchInfoRequestType.SpsScript;

        public PatchViewType PatchViewType => PatchViewType.Sps;

        [Description("type")]
        public string ScriptType { get; }

        [Description("category")]
        public string Category { get; }

        [Description("multilingual")]
        public string Multilingual { get; set; }

        /// <summary>
        /// Category is derived here. For Install, the default, the enum name is lowercased, so
        /// SpsPackageType.Install gives install. Any other value takes its text from
        /// GetEnumDescription, lowercased.
        /// </summary>
        public SpsScriptRequestContext(string scriptType, SpsPackageType spsPackageType = SpsPackageType.Install)
        {
            this.ScriptType = scriptType;
            this.Category = spsPackageType == SpsPackageType.Install ? spsPackageType.ToString().ToLowerInvariant() : spsPackageType.GetEnumDescription().ToLowerInvariant();
        }
    }
}
