namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Core.Model.Patch;
    using Core.Model.SPS;

    /// <summary>
    /// IWizardPageControl
    /// </summary>
    public interface IWizardPageControl
    {
        /// <summary>
        /// Gets or sets the packge type of the wizard.
        /// </summary>
        SpsPackageType PackageType { get; set; }

        /// <summary>
        /// LoadControlData
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>Task of bool</returns>
        Task<bool> LoadControlData<T>(T data);

        /// <summary>
        /// Validates the controls for empty values if needed.
        /// </summary>
        /// <returns>KeyValuePair with value indicating the status and key as message if needed.</returns>
        KeyValuePair<bool, string> ValidateControl();

        /// <summary>
        /// Gets a value indicating if user login yields true or false
        /// </summary>
        SvmCheckLoginResult SvmCheckLoginResult { get; set; }
    }
}
