/*
 * Request context for the Vpm patch view of a smart group. The constructor sets only the smart
 * group id. Every filter is a settable property keyed by a Description attribute, and all but the
 * language selection are ints that stay 0 until a caller sets them.
 */
namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm
{
    using System.ComponentModel;

    using Welrotec.PatchPublisher.Core.Model.Patch;

    public class VpmPatchViewRequestContext : ISvmPatchViewRequestContext
    {
        public PatchViewType ViewType => PatchViewType.Vpm;

        public string SmartGroupId { get; }

        /// <summary>
        /// Keys for the environment, readiness and Mac filters below mostly mirror the property
        /// names, but MacDownload is keyed as macdownload, all lowercase.
        /// </summary>
        [Description("downloadOnly")]
        public int DownloadOnly { get; set; }

        [Description("myEnvironmentProducts")]
        public int MyEnvironmentProducts { get; set; }

        [Description("notMyEnvironmentProducts")]
        public int NotMyEnvironmentProducts { get; set; }

        [Description("readyDeploy")]
        public int ReadyDeploy { get; set; }

        [Description("macdownload")]
        public int MacDownload { get; set; }

        [Description("showSolutions")]
        public int ShowSolutions { get; set; }

        /// <summary>
        /// The C# names drop the vpm prefix that the keys vpmHideMicrosoftProducts and
        /// vpmProductsPatched keep.
        /// </summary>
        [Description("vpmHideMicrosoftProducts")]
        public int HideMicrosoftProducts { get; set; }

        [Description("vpmProductsPatched")]
        public int ProductsPatched { get; set; }

        [Description("digitallySigned")]
        public int DigitallySigned { get; set; }

        /// <summary>
        /// The only string filter among the int flags, so it stays null when unset.
        /// </summary>
        [Description("langSelected")]
        public string LanguagesSelected { get; set; }

        /// <summary>
        /// Deploy type flags, one per installer format. Their keys are the JSON names that
        /// VpmPatchViewStoreRequestContext uses for its string versions.
        /// </summary>
        [Description("deployTypeExe")]
        public int DeployTypeExe { get; set; }

        [Description("deployTypeMsi")]
        public int DeployTypeMsi { get; set; }

        [Description("deployTypeMsix")]
        public int DeployTypeMsix { get; set; }

        [Description("deployTypeMsp")]
        public int DeployTypeMsp { get; set; }

        [Description("deployTypeMsu")]
        public int DeployTypeMsu { get; set; }

        [Description("deployTypePortable")]
        public int DeployTypePortable { get; set; }

        [Description("deployTypeWinZipped")]
        public int DeployTypeWinZipped { get; set; }

        [Description("deployTypeWinOthers")]
        public int DeployTypeWinOthers { get; set; }

        [Description("deployTypeDmg")]
        public int DeployTypeDmg { get; set; }

        [Description("deployTypePkg")]
        public int DeployTypePkg { get; set; }

        [Description("deployTypeMacZipped")]
        public int DeployTypeMacZipped { get; set; }

        [Description("deployTypeMacOthers")]
        public int DeployTypeMacOthers { get; set; }

        [Description("archWin64")]
        public int ArchWin64 { get; set; }

        [Description("archWin32")]
        public int ArchWin32 { get; set; }

        /// <summary>
        /// From here the C# names shorten the keys: ArchArm maps to archWinArm, ArchArm64 to
        /// archWinArm64, ArchNeutral to archWinNeutral, ArchIntel to archMacIntel and
        /// ArchAppleSilicon to archMacAppleSilicon. Match on the Description, not on the property
        /// name.
        /// </summary>
        [Description("archWinArm")]
        public int ArchArm { get; set; }

        [Description("archWinArm64")]
        public int ArchArm64 { get; set; }

        [Description("archWinNeutral")]
        public int ArchNeutral { get; set; }

        [Description("archMacIntel")]
        public int ArchIntel { get; set; }

        [Description("archMacAppleSilicon")]
        public int ArchAppleSilicon { get; set; }

        [Description("archMacOthers")]
        public int ArchMacOthers { get; set; }

        public VpmPatchViewRequestContext(string smartGroupId)
        {
            this.SmartGroupId = smartGroupId;
        }
    }
}
