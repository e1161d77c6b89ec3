/*
 * Builds the package-content XML and the patch-wizard data object for one SPS patch, using the
 * patch info and the controls on the wizard pages. The constructor picks package or template
 * wizard data by publish type and loads an empty root element. BuildForPatchInfo and BuildForPage1
 * to BuildForPage6 each add elements under that root and set fields on the same data object, and
 * each returns the builder so calls can be chained. GetResult then puts XmlRoot in front of the
 * document's inner XML and returns the data object. Elements land in the XML in the order the
 * build methods are called. BuildForPage5 must run after BuildForPatchInfo, because it overwrites
 * PackageType for templates.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;

namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    /// <summary>
    /// Holds one XmlDocument and one wizard data object for the builder's whole life, so each
    /// instance builds a single package.
    /// </summary>
    public class SpsPackageContentBuilder : IPackageContentBuilder
    {
        /// <summary>
        /// The document element that every build step adds to. InnerXml in GetResult includes these
        /// outer tags.
        /// </summary>
        private const string Root = "<packageContent></packageContent>";
        private const int packageLimit = 1;
        private Action<string, int, bool> ReportMessage;

        /// <summary>
        /// Must be set before BuildForPatchInfo to fill csiVersion. If it is null, a null value is
        /// passed for that element.
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        public class PackageData
        {
            public string Url { get; set; }
            public string Checksum { get; set; }
        }

        private readonly XmlDocument packageContent;
        /// <summary>
        /// Its concrete type is fixed in the constructor by publishType, and the Template branch of
        /// BuildForPage5 relies on that for its cast.
        /// </summary>
        private readonly IPatchWizardData spsPatchWizardData;
        private readonly SpsPackageInfo packageInfo;
        private readonly Product product;
        private readonly SpsPackageType packageType;
        private readonly PublishType publishType;
        private string Package;
        public List<PackageData> packageDataList = new List<PackageData>();

        public SpsPackageContentBuilder(SpsPackageInfo packageInfo, Product product, SpsPackageType packageType, PublishType publishType, Action<string, int, bool> reportMessage)
        {
            this.packageInfo   = packageInfo;
            this.product       = product;
            this.packageType   = packageType;
            this.publishType   = publishType;
            ReportMessage      = reportMessage;
            // Package publishing gets SpsPatchWizardPackageData, which BuildForPage6 needs for
            // SCCM deployments. Every other publish type gets SpsPatchWizardTemplateData.
            spsPatchWizardData = publishType == PublishType.Package ? (IPatchWizardData)new SpsPatchWizardPackageData() : new SpsPatchWizardTemplateData();
            packageContent     = new XmlDocument();
            packageContent.LoadXml(Root);
        }

        public IPackageContentBuilder BuildForPatchInfo()
        {
            // Template publishing later replaces this value with File in BuildForPage5.
            spsPatchWizardData.PackageType      = (int)packageType;
            spsPatchWizardData.Architecture     = packageInfo.PatchInfo.Architecture;
            spsPatchWizardData.Deploy           = 2;
            spsPatchWizardData.PackageGuid      = packageInfo.PackageGuid;
            spsPatchWizardData.ProductName      = packageInfo.PatchInfo.ProductName;
            // Version and PatchedVersion get the same value. The product's patched version wins
            // when it is non-empty, so an empty string falls back to the patch info version.
            spsPatchWizardData.Version          = spsPatchWizardData.PatchedVersion = !string.IsNullOrEmpty(product.PatchedVersion) ? product.PatchedVersion : packageInfo.PatchInfo.Version;
            spsPatchWizardData.SpecialVersion   = packageInfo.PatchInfo.SpecialVersion;
            spsPatchWizardData.ProductId        = packageInfo.PatchInfo.ProductId.ToString();
            spsPatchWizardData.Sha1             = packageInfo.PatchInfo.Sha1;
            spsPatchWizardData.SpsParams        = packageInfo.PatchInfo.SilentInstallParameters;
            spsPatchWizardData.VendorName       = packageInfo.PatchInfo.VendorName;
            spsPatchWizardData.VersionRuleId    = packageInfo.PatchInfo.VersionRuleId;

            // The null-conditional access passes null when no login result was set.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "csiVersion", SvmCheckLoginResult?.CsiaVersion);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "GUID", packageInfo.PackageGuid);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productID", packageInfo.PatchInfo.ProductId);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productName", packageInfo.PatchInfo.ProductName ?? string.Empty);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vendor", packageInfo.PatchInfo.VendorName);
            // The XML element prefers SecureVersion and ignores product.PatchedVersion, so it can
            // differ from the Version set on the data object above.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "patchedVersion", string.IsNullOrEmpty(packageInfo.PatchInfo.SecureVersion) ? packageInfo.PatchInfo.Version : packageInfo.PatchInfo.SecureVersion);
            // Agent deployments leave out packageType and vulnCriticality. For other types,
            // product must be a ProductSps, or the cast throws InvalidCastException.
            if (packageType != SpsPackageType.AgentDeployment)
            {
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageType", packageType.GetEnumDescription());
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vulnCriticality", ((ProductSps)product).VulnerabilityCriticality);
            }
            // An empty or null parameter string becomes "/S" in the XML only. SpsParams above
            // keeps the raw value.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "silentParams", string.IsNullOrEmpty(packageInfo.PatchInfo.SilentInstallParameters) ? "/S" : packageInfo.PatchInfo.SilentInstallParameters);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "updatePackageArchitecture", packageInfo.PatchInfo.Architecture);

            return this;
        }

        /// <summary>
        /// Reads naming, description and reference from page 1. Installer parameter groups are
        /// added only for File and AgentDeployment packages.
        /// </summary>
        public IPackageContentBuilder BuildForPage1(WizardPage wizardPage1)
        {
            var controls = wizardPage1.Controls;
            spsPatchWizardData.CustomNaming = controls.FindControlCheckedByKey<CheckEdit>("customNaming");
            spsPatchWizardData.PackageName  = controls.FindControlTextByKey<TextEdit>("packageName");
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageName", spsPatchWizardData.PackageName);
            packageContent.CreateElementForTextControlByKey<MemoEdit>(packageContent.DocumentElement, controls, "description");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controls, "reference");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "customNaming");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "checkEditPackageContent");

            // Package types other than File and AgentDeployment end here, with no
            // optionalParameters element.
            if (packageType.NotIn(SpsPackageType.File, SpsPackageType.AgentDeployment))
            {
                return this;
            }

            // First throws InvalidOperationException if no control named optionalParameters
            // exists. A control with that name that is not an SpsInstallerParamControl ends the
            // method quietly.
            if (!(controls.Find("optionalParameters", true).First() is SpsInstallerParamControl installerParamControl))
            {
                return this;
            }

            if (publishType == PublishType.Template)
            {
                var selectedCommandLines          = installerParamControl.GetSelectedCommandlines();
                // For templates, spaces become semicolons, so "/S /norestart" becomes
                // "/S;/norestart". A null selection leaves SpsParams null.
                spsPatchWizardData.SpsParams = selectedCommandLines?.Replace(' ', ';');
            }

            // The element is added even when no radio group or checked list is found, so the XML
            // can hold an empty optionalParameters.
            var optionalParameters = packageContent.CreateElement("optionalParameters");
            packageContent.DocumentElement.AppendChild(optionalParameters);
            // Only the direct children of the parameter control's first child are scanned.
            // Controls that are neither RadioGroup nor CheckedListBoxControl are skipped.
            foreach (var control in installerParamControl.Controls[0].Controls)
            {
                switch (control)
                {
                    case RadioGroup radioGroup:
                        packageContent.CreateParameterGroupElementForRadioGroupControl(optionalParameters, radioGroup);
                        break;
                    case CheckedListBoxControl checkedListBoxControl:
                        packageContent.CreateParameterGroupElementForCheckedListBoxControl(optionalParameters, checkedListBoxControl);
                        break;
                }
            }
            return this;
        }

        /// <summary>
        /// Page 2 (package contents): the script's language and text as the editor holds them,
        /// and the files the package is built from.
        /// </summary>
        public IPackageContentBuilder BuildForPage2(WizardPage wizardPage2)
        {
            var controls = wizardPage2.Controls;
            // If the source combo is missing or nothing is selected, the js script type is used.
            var source = controls.Find("source", true).FirstOrDefault() is ComboBoxEdit sourceCombo ? sourceCombo.SelectedItem : null;
            // The combo shows enum descriptions, and this turns the chosen description back into
            // the SpsScriptType name for the XML.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source",
                source != null ? source.ToString().GetEnumFromDescription<SpsScriptType>().ToString() : SpsScriptType.js.ToString());
            var editor = controls.Find("SpsScriptEditorControl", true).FirstOrDefault() as SpsScriptEditorControl;
            // Without an editor control, the package's default JS script template is written.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", editor != null ? editor.GetCurrentScript() : packageInfo.DefaultJsScriptTemplate);
            // The packageFiles element exists only when the page has that grid. One packageFile
            // element is made from the Path column.
            if (controls.Find("packageFiles", true).FirstOrDefault() is GridControl packageFiles)
            {
                var packageFilesElement = packageContent.CreateElement("packageFiles");
                packageContent.DocumentElement.AppendChild(packageFilesElement);
                packageContent.CreateElementForPackagePathsGridControlByKey(packageFilesElement, packageFiles, "packageFile", "Path");
            }
            return this;
        }

        public IPackageContentBuilder BuildForPage3(WizardPage wizardPage3)
        {
            var controls = wizardPage3.Controls;
            // The min and secure versions are stored on the data object and also written to the
            // XML under the same names.
            spsPatchWizardData.MinVersion = controls.FindControlTextByKey<TextEdit>("minVersion");
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "minVersion", spsPatchWizardData.MinVersion);
            spsPatchWizardData.SecureVersion = controls.FindControlTextByKey<TextEdit>("secureVersion");
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "secureVersion", spsPatchWizardData.SecureVersion);

            var applicabilityPaths = controls.Find("applicabilityPaths", true);
            // The whole applicabilityPaths block, and SpecialMinimumVersion, are skipped when the
            // page has no control with that name.
            if (applicabilityPaths.Length != 0)
            {
                // If the control is not a GridControl, gridControl and view are null, and the null
                // view is still passed on.
                var gridControl = applicabilityPaths[0] as GridControl;
                var view = gridControl?.DefaultView as GridView;
                var paths = packageContent.CreateElement("applicabilityPaths");
                packageContent.DocumentElement.AppendChild(paths);
                // Each pair maps an XML element name to the grid column it is read from, so
                // applicabilityPath is read from Path and applicabilityPathOptions from Csidl.
                var keyValuePairs = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("applicabilityPath", "Path"),
                    new KeyValuePair<string, string>("applicabilityPathOptions", "Csidl")
                };
                packageContent.CreateElementForApplicabilityPathsGridByKeyValuePair(paths, view, keyValuePairs);
                // alwaysInstallable is nested inside applicabilityPaths, not under the root.
                packageContent.CreateElementForCheckControlByKey<CheckEdit>(paths, controls, "alwaysInstallable");

                // The grid's Tag carries the file-definition result. Its special minimum version
                // is used when non-empty, otherwise its plain minimum version.
                if (gridControl?.Tag is FileDefinitionPathResult fileDefinitionPathResult)
                {
                    spsPatchWizardData.SpecialMinimumVersion = !string.IsNullOrEmpty(fileDefinitionPathResult.SpecialMinimumVersion)
                        ? fileDefinitionPathResult.SpecialMinimumVersion
                        : fileDefinitionPathResult.MinimumVersion;
                }
            }
            return this;
        }

        public IPackageContentBuilder BuildForPage4(WizardPage wizardPage4)
        {
            var controls = wizardPage4.Controls;
            packageContent.CreateElementForRadioGroupControlByKey(packageContent.DocumentElement, controls, "systemApplicability");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "rebootRequired");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "onlyLanguages");
            var languages = controls.Find("languages", true);
            // The languages element is always added, so it is empty when the page has no languages
            // control.
            var languagesElement = packageContent.CreateElement("languages");
            packageContent.DocumentElement.AppendChild(languagesElement);
            if (languages.Length != 0)
            {
                // The as-cast passes null when the control found is not a CheckedListBoxControl.
                packageContent.CreateLanguagesElementForCheckedListBoxControl(languagesElement, languages[0] as CheckedListBoxControl);
            }
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "doNotIncludePaths");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "doNotIncludeBinary");
            return this;
        }

        public IPackageContentBuilder BuildForPage5(WizardPage wizardPage5)
        {
            var controls = wizardPage5.Controls;
            // Package publishing collects connection ids, while template publishing fills template
            // fields. Any other publish type changes nothing.
            switch (publishType)
            {
                case PublishType.Package:
                    var checkedComboBoxConnectionsArrays = controls.Find("checkedComboBoxConnections", true);
                    if (checkedComboBoxConnectionsArrays.Length != 0)
                    {
                        var checkedComboBox = checkedComboBoxConnectionsArrays[0] as CheckedComboBoxEdit;
                        // EditValue is read as a comma-separated list of integer ids, e.g. "3,7"
                        // adds 3 and 7. A null or empty EditValue adds nothing, and
                        // a part that is not an integer makes Convert.ToInt32 throw.
                        spsPatchWizardData.ConnectionIds.AddRange((checkedComboBox.EditValue?.ToString() ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(item => Convert.ToInt32(item)));
                    }
                    break;
                case PublishType.Template:
                    // This cast holds because the constructor created SpsPatchWizardTemplateData
                    // for Template publishing.
                    var templatePackageData = (SpsPatchWizardTemplateData)spsPatchWizardData;
                    templatePackageData.TemplateName   = controls.FindControlTextByKey<TextEdit>("templateName");
                    templatePackageData.TemplateId     = controls.FindControlTagByKey<TextEdit>("templateName");
                    templatePackageData.DisregardArc   = "0";   // hardcoded value
                    templatePackageData.IsAutoDeploy   = "0";   // hardcoded value
                    // This overwrites the PackageType set in BuildForPatchInfo, so templates are
                    // always stored as File packages.
                    spsPatchWizardData.PackageType     = (int)SpsPackageType.File;
                    break;
            }
            return this;
        }

        public IPackageContentBuilder BuildForPage6(WizardPage wizardPage6)
        {
            // A null page, or a page with no controls, adds nothing.
            if (wizardPage6?.Controls != null && wizardPage6.Controls.Count > 0)
            {
                // Only the page's first control, and then that control's first child, is checked
                // to choose between Intune and SCCM.
                var control = wizardPage6.Controls[0];
                switch (publishType)
                {
                    case PublishType.Package:
                    {
                        if (control.Controls.Count > 0)
                        {
                            switch (control.Controls[0])
                            {
                                case IntuneAssignmentsUserControl intuneAssignments:
                                    // The current Intune assignments go into the shared list
                                    // first, then all connection groups are read from it. The list
                                    // is cleared afterwards, so a later build starts empty.
                                    ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneAssignments));
                                    spsPatchWizardData.AssignmentConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();
                                    ManageIntuneAssignmentsList.ClearAssignmentsList();
                                    break;
                                case SCCMDeploymentsUserControl sccmDeployments:
                                    // SCCM deployments are kept only on package data. For template
                                    // data the shared list is neither read nor cleared.
                                    if (spsPatchWizardData is SpsPatchWizardPackageData packageData)
                                    {
                                        packageData.SCCMDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
                                        // The count logs as 0 when GetAllDeployments returns null.
                                        Logging.Logging.Logger.Info($"SpsPackageContentBuilder - Saved {packageData.SCCMDeployments?.Count ?? 0} SCCM deployment(s)");
                                        if (packageData.SCCMDeployments != null && packageData.SCCMDeployments.Count > 0)
                                        {
                                            foreach (var deployment in packageData.SCCMDeployments)
                                            {
                                                Logging.Logging.Logger.Info($"  SCCM Deployment Data: collection_id={deployment.CollectionId}, action={deployment.Action}, purpose={deployment.Purpose}");
                                            }
                                        }
                                        // Clearing after the read stops these deployments from
                                        // carrying into the next package built.
                                        ManageSCCMDeploymentsList.ClearDeploymentsList();
                                    }
                                    break;
                            }
                        }    
                        break;
                    }
                }
            }
            return this;
        }

        public IPatchWizardData GetResult()
        {
            // XmlText is the XmlRoot constant followed by the whole document, including the
            // packageContent root tags. Calling this again rebuilds it from the current document.
            spsPatchWizardData.XmlText = PatchWizardConstants.XmlRoot + packageContent.InnerXml;
            return spsPatchWizardData;
        }
    }
}
