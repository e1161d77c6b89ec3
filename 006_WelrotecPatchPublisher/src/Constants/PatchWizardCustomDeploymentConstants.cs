namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// Constants which are used in Custom deployment page of Wizard.
    /// </summary>
    public static class PatchWizardCustomDeploymentConstants
    {
        /// <summary>
        /// Custom Package Title
        /// </summary>
        public const string CustomPackageTitle = "Custom Package - {0}";

        /// <summary>
        /// Custom Package with no product Title
        /// </summary>
        public const string CustomPackageNoProductTitle = "Completely User Defined (MODIFY)";

        /// <summary>
        /// Custom Package Description
        /// </summary>
        public const string CustomPackageDescription = "This will be a totally custom package that will apply to all hosts, and have no inherent dependencies on any particular software product. (MODIFY)";

        /// <summary>
        /// Custom Package Description with Product
        /// </summary>
        public const string CustomProductPackageDescriptionFormat = "This will be a custom package for {0}, applied for all hosts running versions {1}.0.0.0 to {1}.99999.99999.99999 of the product.";
    }
}
