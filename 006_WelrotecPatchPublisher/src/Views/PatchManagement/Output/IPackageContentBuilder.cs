namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    using Core.Model.Patch;

    /// <summary>
    /// IPackageContentBuilder
    /// </summary>
    public interface IPackageContentBuilder
    {
        /// <summary>
        /// Gets or sets the SVM login check result.
        /// </summary>
        SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        /// <summary>
        /// BuildForPatchInfo
        /// </summary>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPatchInfo();

        /// <summary>
        /// BuildForPage1
        /// </summary>
        /// <param name="wizardPag1">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage1(DevExpress.XtraWizard.WizardPage wizardPag1);

        /// <summary>
        /// BuildForPage2
        /// </summary>
        /// <param name="wizardPag2">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage2(DevExpress.XtraWizard.WizardPage wizardPag2);

        /// <summary>
        /// BuildForPage3
        /// </summary>
        /// <param name="wizardPag3">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage3(DevExpress.XtraWizard.WizardPage wizardPag3);

        /// <summary>
        /// BuildForPage4
        /// </summary>
        /// <param name="wizardPag4">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage4(DevExpress.XtraWizard.WizardPage wizardPag4);

        /// <summary>
        /// BuildForPage5
        /// </summary>
        /// <param name="wizardPage5">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage5(DevExpress.XtraWizard.WizardPage wizardPage5);

        /// <summary>
        /// BuildForPage6
        /// </summary>
        /// <param name="wizardPage6">WizardPage</param>
        /// <returns>IPackageContentBuilder</returns>
        IPackageContentBuilder BuildForPage6(DevExpress.XtraWizard.WizardPage wizardPage6);

        /// <summary>
        /// GetResult
        /// </summary>
        /// <returns>IPatchWizardData</returns>
        IPatchWizardData GetResult();
    }
}
