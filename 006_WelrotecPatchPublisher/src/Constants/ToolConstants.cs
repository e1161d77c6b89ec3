using System;

namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>The program's fixed addresses, log files and messages.</summary>
    public static class ToolConstants
    {
        /// <summary>The cloud SVM server (the address the settings view saves for "Cloud").</summary>
        public static readonly Uri CloudSvmApiUri = new Uri("https://svm.patchvendor.example");

        /// <summary>The service's log file; the leading segment is resolved by ResolveSpecialFolder.</summary>
        public static readonly string DefaultLogFile = string.Join("\\", "<CommonApplicationData>", "Welrotec Software", "SVM Patch", "svmpatch.log");

        /// <summary>This program's log file (the logger's default).</summary>
        public static readonly string DefaultUiLogFile = string.Join("\\", "<CommonApplicationData>", "Welrotec Software", "SVM Patch", "patchpublisher.log");

        /// <summary>The words of a progress message that become a link to the log file.</summary>
        public const string HyperlinkTextvalue = "log file";

        public const string RelaunchRequiredTitle = "Restart required";

        public const string RelaunchRequiredWarning = "The log file location has changed. Restart SVM Patch Publisher to log to the new file.";
    }

    /// <summary>Texts the patch views share.</summary>
    public static class PatchViewConstants
    {
        public const string Empty = "";
    }

    /// <summary>What the patch wizards report and ask.</summary>
    public static class PatchWizardMessageConstants
    {
        public const string PreparePackageMessageText = "Preparing the package...";
        public const string PreparePackageFailedMessageText = "Preparing the package failed";
        public const string CreatePackageMessageText = "Creating the package...";
        public const string PublishPackageMessageText = "The package was published.";
        public const string PublishPackageFailedMessageText = "Publishing the package failed. For details see the log file: {0}";
        public const string TemplatePackageMessageText = "The patch template was saved.";
        public const string AlertTitleCancel = "Cancel";
        public const string AlertMessegeCancel = "Do you want to close the wizard? What you entered will be lost.";
        public const string AlertTitleMicrosoft = "Microsoft product";
        public const string AlertMessegeMicrosoft = "This is a Microsoft product. Microsoft publishes its own updates through WSUS. Do you want to continue?";
        public const string AlertTitleUnsigned = "Unsigned installer";
        public const string AlertMessageUnsigned = "The installer of this patch is not digitally signed. Do you want to continue?";
        public const string AlertTitleSvmMajorWarning = "Warning";
        public const string ApplicabilityPathValidationErrorText = "Each applicability path needs a valid path and file name.";
        public const string ApplicabilityVersionsValidationErrorText = "Each applicability rule needs a valid version.";
        public const string SPSFileDownloadCompleted = "The SPS file was downloaded.";
        public const string SPSFileDownloadFailed = "Downloading the SPS file failed. {0}";
    }

    /// <summary>Fixed values of the wizards.</summary>
    public static class PatchWizardConstants
    {
        /// <summary>The XML declaration put before a package's content XML.</summary>
        public const string XmlRoot = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

        /// <summary>The SVM vendor id of Microsoft.</summary>
        public const int VendorIdMicrosoft = 4;
    }

    /// <summary>The fixed package of the agent deployment wizard (the SVM agent installer).</summary>
    public static class PatchWizardAgentDeploymentConstants
    {
        public const string ADProductName = "SVM Agent";
        public const string ADVendorName = "Welrotec";
        public const string ADProductId = "0";
        public const string ADArchitecture = "0";
        public const string ADSilentParamText = "-i";
        /// <summary>Where the SVM server serves the agent, below its address.</summary>
        public const string ADPackageFilePath = "csi/agent/csia.exe";
        /// <summary>Replaces the public download address of SPS files with the SVM server's.</summary>
        public const string ADReplaceUrl = "https://dl.svm.patchvendor.example/SPS/";
    }

    /// <summary>VPM product types that are macOS packages.</summary>
    public static class ConstantValues
    {
        public const string PKGPackage = "PKG";
        public const string DMGPackage = "DMG";
    }

    /// <summary>
    /// The lines of the SVM server's installer script templates that the wizards fill in: each
    /// *Text is the template's line, each *TextReplace its format with the value.
    /// </summary>
    public static class PatchWizardScriptConstants
    {
        public const string JsTitleText = "var title = \"\";";
        public const string JsTitleTextReplace = "var title = \"{0}\";";
        public const string JsGuidText = "var guid = \"\";";
        public const string JsGuidTextReplace = "var guid = \"{0}\";";
        public const string JsSilentParamsText = "var silentParams = \"\";";
        public const string JsSilentParamsTextReplace = "var silentParams = \"{0}\";";
        public const string JsOptionalParamsText = "var optionalParams = \"\";";
        public const string JsOptionalTextReplace = "var optionalParams = \"{0}\";";
        public const string JsProductRegExpsText = "var productRegExps = [];";
        public const string JsProductRegExpsTextReplace = "var productRegExps = [{0}];";
        public const string JsProductRegExpTextReplace = "\"{0}\"";
        public const string JsUnInstallSilentParamsText = "var uninstallSilentParams = [];";
        public const string JsUnInstallSilentParamsTextReplace = "var uninstallSilentParams = [{0}];";
        public const string JsUnInstallSilentParamTextReplace = "\"{0}\"";

        public const string Ps1TitleText = "$title = ''";
        public const string Ps1TitleTextReplace = "$title = '{0}'";
        public const string Ps1GuidText = "$guid = ''";
        public const string Ps1GuidTextReplace = "$guid = '{0}'";
        public const string Ps1SilentParamsText = "$silentParams = ''";
        public const string Ps1SilentParamsTextReplace = "$silentParams = '{0}'";
        public const string Ps1OptionalParamsText = "$optionalParams = ''";
        public const string Ps1OptionalTextReplace = "$optionalParams = '{0}'";
        public const string Ps1ProductRegExpsText = "$productRegExps = @()";
        public const string Ps1ProductRegExpsTextReplace = "$productRegExps = @({0})";
        public const string Ps1ProductRegExpTextReplace = "'{0}'";
        public const string Ps1UnInstallSilentParamsText = "$uninstallSilentParams = @()";
        public const string Ps1UnInstallSilentParamsTextReplace = "$uninstallSilentParams = @({0})";
        public const string Ps1UnInstallSilentParamTextReplace = "'{0}'";

        public const string VbsTitleText = "title = \"\"";
        public const string VbsTitleTextReplace = "title = \"{0}\"";
        public const string VbsGuidText = "guid = \"\"";
        public const string VbsGuidTextReplace = "guid = \"{0}\"";
        public const string VbsSilentParamsText = "silentParams = \"\"";
        public const string VbsSilentParamsTextReplace = "silentParams = \"{0}\"";
        public const string VbsOptionalParamsText = "optionalParams = \"\"";
        public const string VbsOptionalTextReplace = "optionalParams = \"{0}\"";
        public const string VbsProductRegExpsText = "productRegExps = Array()";
        public const string VbsProductRegExpsTextReplace = "productRegExps = Array({0})";
        public const string VbsProductRegExpTextReplace = "\"{0}\"";
        public const string VbsUnInstallSilentParamsText = "uninstallSilentParams = Array()";
        public const string VbsUnInstallSilentParamsTextReplace = "uninstallSilentParams = Array({0})";
        public const string VbsUnInstallSilentParamTextReplace = "\"{0}\"";
    }
}
