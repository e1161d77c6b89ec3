/*
 * Gathers what a user entered across the pages of a patch publishing wizard into two results: an
 * XML document rooted at packageContent and a wizard data object, which is the package variant
 * when publishing a package and the template variant otherwise. Each BuildFor method finds
 * controls on one page by name, appends child elements to the shared XML and sets fields on the
 * data object. It then returns the builder so calls can be chained. Elements appear in the order
 * the methods run, and a later step can overwrite a value set earlier, as BuildForPage3 does with
 * SpecialMinimumVersion. GetResult turns the XML into the data object's XmlText and returns that
 * object.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    /// <summary>
    /// One instance holds a single document and a single data object for its whole life. Calling a
    /// page method twice therefore appends its elements again rather than replacing them.
    /// </summary>
    public class CustomPackageContentBuilder : IPackageContentBuilder
    {
        /// <summary>
        /// Loading this as the document makes DocumentElement the packageContent node that every
        /// page method appends under. The XML header is added only in GetResult, from XmlRoot.
        /// </summary>
        private const string Root = "<packageContent></packageContent>";
        private Action<string, int, bool> ReportMessage;
        private readonly XmlDocument packageContent;
        private readonly IPatchWizardData spsPatchWizardData;
        private readonly SpsPackageType packageType;
        private readonly PublishType publishType;
        private readonly SpsPackageInfo packageInfo;

        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        /// <summary>
        /// Receives one entry per file row each time BuildForPage2 runs and is never cleared here,
        /// so repeated calls add the same files again.
        /// </summary>
        public List<PackageData> packageDataList = new List<PackageData>();
        /// <summary>
        /// Number of leading entries in packageDataList that are left out of the JSON Package
        /// string. With 1, the first file is never serialized there.
        /// </summary>
        private const int packageLimit = 1;

        public CustomPackageContentBuilder(SpsPackageInfo packageInfo, SpsPackageType packageType, PublishType publishType, Action<string, int, bool> reportMessage)
        {
            this.packageInfo = packageInfo;
            this.packageType = packageType;
            this.publishType = publishType;
            this.ReportMessage = reportMessage;

            // Every type other than Package gets the template variant, and the cast in
            // BuildForPage5's Template branch relies on this choice.
            if (publishType == PublishType.Package)
            {
                spsPatchWizardData = new SpsPatchWizardPackageData();
            }
            else
            {
                spsPatchWizardData = new SpsPatchWizardTemplateData();
            }

            packageContent = new XmlDocument();
            packageContent.LoadXml(Root);
        }

        public IPackageContentBuilder BuildForPatchInfo()
        {
            spsPatchWizardData.PackageType = (int)packageType;
            // Without PatchInfo the architecture falls back to the agent deployment constant
            // instead of a patch value.
            spsPatchWizardData.Architecture = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.Architecture : PatchWizardAgentDeploymentConstants.ADArchitecture;
            spsPatchWizardData.Deploy = 2;
            spsPatchWizardData.PackageGuid = packageInfo.PackageGuid;
            // Both version fields get the same value. If there is no PatchInfo and
            // SvmCheckLoginResult was not assigned before this call, both are null.
            spsPatchWizardData.Version = spsPatchWizardData.PatchedVersion = (packageInfo.PatchInfo != null) ? packageInfo.PatchInfo.SecureVersion : SvmCheckLoginResult?.CsiaVersion;
            spsPatchWizardData.SpecialVersion = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.SpecialVersion : PatchViewConstants.Empty;
            spsPatchWizardData.SpecialMinimumVersion = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.SpecialMinimumVersion : PatchViewConstants.Empty;
            spsPatchWizardData.ProductId = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.ProductId.ToString() : PatchViewConstants.Empty;
            spsPatchWizardData.ProductName = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.ProductName : PatchViewConstants.Empty;
            spsPatchWizardData.VendorName = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.VendorName : PatchViewConstants.Empty;
            spsPatchWizardData.Sha1 = packageInfo.PatchInfo != null ? packageInfo.PatchInfo.Sha1 : PatchViewConstants.Empty;
            spsPatchWizardData.SpsParams = PatchViewConstants.Empty;
            spsPatchWizardData.VersionRuleId = PatchViewConstants.Empty;

            // Reads the CSIA version from SvmCheckLoginResult, so that property has to be set
            // before this method for the value to be present.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "csiVersion", SvmCheckLoginResult?.CsiaVersion);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageType", packageType.GetEnumDescription());
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "GUID", packageInfo.PackageGuid);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productID", spsPatchWizardData.ProductId);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productName", spsPatchWizardData.ProductName);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vendor", spsPatchWizardData.VendorName);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "patchedVersion", spsPatchWizardData.PatchedVersion);

            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "updatePackageArchitecture", spsPatchWizardData.Architecture);

            return this;
        }

        public IPackageContentBuilder BuildForPage1(WizardPage wizardPage1)
        {
            var controls = wizardPage1.Controls;

            // The customNaming flag goes only to the data object, while packageName is stored on
            // the object and also written as an XML element.
            spsPatchWizardData.CustomNaming = controls.FindControlCheckedByKey<CheckEdit>("customNaming");
            spsPatchWizardData.PackageName = controls.FindControlTextByKey<TextEdit>("packageName");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controls, "packageName");
            packageContent.CreateElementForTextControlByKey<MemoEdit>(packageContent.DocumentElement, controls, "description");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controls, "reference");

            return this;
        }

        public IPackageContentBuilder BuildForPage2(WizardPage wizardPage2)
        {
            var controls = wizardPage2.Controls;

            // A null value means no source was chosen, and the else branch then supplies a
            // JavaScript default.
            var source = controls.FindComboboxValueByKey("source");
            if (source != null)
            {
                // The combo shows enum descriptions. The text is mapped back to its SpsScriptType
                // member, and that member's name is what gets written.
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source", source.ToString().GetEnumFromDescription<SpsScriptType>().ToString());

                var spsScriptEditorControl = controls.Find("SpsScriptEditorControl", true);
                // If the script editor is not found, a source element is written but no execute
                // element.
                if (spsScriptEditorControl.Length > 0)
                {
                    var scriptEditorControl = (SpsScriptEditorControl)spsScriptEditorControl[0];
                    var editorText = scriptEditorControl.GetCurrentScript();
                    packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", editorText);
                }
            }
            else
            {
                // With no source chosen, the XML pairs source "js" with the package's default JS
                // script template.
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source", "js");
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", packageInfo.DefaultJsScriptTemplate);
            }

            var gridControlPackageFiles =
                controls.Find("packageFiles", true).First() as GridControl;

            if (gridControlPackageFiles != null)
            {
                var gridViewPackageFiles = gridControlPackageFiles.DefaultView;

                var packageFilesElement = packageContent.CreateElement("packageFiles");
                packageContent.DocumentElement.AppendChild(packageFilesElement);

                // Writes one packageFile element per grid row, taking its value from the Path
                // column, under the packageFiles element appended just above.
                packageContent.CreateElementForPackagePathsGridControlByKey(
                    packageFilesElement, gridControlPackageFiles, "packageFile", "Path");
            }

            // The same rows also feed packageDataList, each with a blank checksum, for the JSON
            // Package string built below.
            var filesPathList = gridControlPackageFiles.DataSource as List<ViewModels.FilePathToInclude>;

            foreach (var filePathToInclude in filesPathList)
            {
                var data = new PackageData
                {
                    Url = filePathToInclude.Path,
                    Checksum = string.Empty
                };

                packageDataList.Add(data);
            }

            // Package is set only when there are more files than packageLimit. For example, files
            // a, b and c give the JSON array for b and c, each with an empty checksum. With one or
            // no files, Package keeps its previous value.
            if (packageDataList.Count > packageLimit)
            {
                StringBuilder sb = new StringBuilder();

                foreach (PackageData data in packageDataList.Skip(packageLimit))
                {
                    // JsonConvert.ToString quotes and escapes each string, so backslashes or
                    // quotes in a path still produce valid JSON. The trailing comma is trimmed
                    // when the array is closed.
                    sb.Append("{\"url\":" + JsonConvert.ToString(data.Url) + ",\"checksum\":" + JsonConvert.ToString(data.Checksum) + "},");
                }

                spsPatchWizardData.Package = "[" + sb.ToString().TrimEnd(',') + "]";
            }

            return this;
        }

        public IPackageContentBuilder BuildForPage3(WizardPage wizardPage3)
        {
            var controls = wizardPage3.Controls;

            // minVersion is stored on the data object and also written as an XML element read from
            // the same text box.
            spsPatchWizardData.MinVersion = controls.FindControlTextByKey<TextEdit>("minVersion");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controls, "minVersion");

            spsPatchWizardData.SecureVersion = controls.FindControlTextByKey<TextEdit>("secureVersion");
            // secureVersion is written from the value just stored, so the XML and the data object
            // match.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "secureVersion", spsPatchWizardData.SecureVersion);

            var applicabilityPaths = controls.Find("applicabilityPaths", true);

            // With no applicabilityPaths grid, the method returns early. The applicabilityPaths
            // element, alwaysInstallable and the SpecialMinimumVersion override are then all
            // skipped.
            if (!applicabilityPaths.Any())
            {
                return this;
            }

            var gridControlApplicabilityPaths = applicabilityPaths[0] as GridControl;
            var gridViewApplicabilityPaths = gridControlApplicabilityPaths.DefaultView as GridView;

            var applicabilityPathsElement = packageContent.CreateElement("applicabilityPaths");
            packageContent.DocumentElement.AppendChild(applicabilityPathsElement);

            // Each pair maps an output element name to the grid column it is read from.
            var columns = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("applicabilityPath", "Path"),
                new KeyValuePair<string, string>("applicabilityPathOptions", "Csidl"),
            };

            packageContent.CreateElementForApplicabilityPathsGridByKeyValuePair(applicabilityPathsElement, gridViewApplicabilityPaths, columns);

            // alwaysInstallable is nested inside applicabilityPaths rather than placed under the
            // root.
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(applicabilityPathsElement, controls, "alwaysInstallable");

            // Replaces the SpecialMinimumVersion set by BuildForPatchInfo. If the tag's special
            // value is empty, its plain minimum is used instead. For example, a special value of
            // "" and a minimum of "5.0" give "5.0".
            if (gridControlApplicabilityPaths.Tag is FileDefinitionPathResult tag)
                spsPatchWizardData.SpecialMinimumVersion = string.IsNullOrEmpty(tag.SpecialMinimumVersion)
                    ? tag.MinimumVersion : tag.SpecialMinimumVersion;

            return this;
        }

        public IPackageContentBuilder BuildForPage4(WizardPage wizardPage4)
        {
            var controls = wizardPage4.Controls;

            packageContent.CreateElementForRadioGroupControlByKey(packageContent.DocumentElement, controls, "systemApplicability");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "rebootRequired");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "onlyLanguages");
            // The languages element is appended even when no languages control exists, so the XML
            // then holds an empty languages node.
            var languages = controls.Find("languages", true);
            var languagesElement = packageContent.CreateElement("languages");
            packageContent.DocumentElement.AppendChild(languagesElement);
            if (languages.Length > 0)
                packageContent.CreateLanguagesElementForCheckedListBoxControl(languagesElement, languages[0] as CheckedListBoxControl);

            // These two flags go back to the root after the nested languages element, so they
            // follow it in document order.
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "doNotIncludePaths");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controls, "doNotIncludeBinary");

            return this;
        }

        public IPackageContentBuilder BuildForPage5(WizardPage wizardPage5)
        {
            var controls = wizardPage5.Controls;

            // Package publishing collects connection IDs, and Template publishing collects a
            // template name. Any other publish type leaves the data unchanged.
            switch (publishType)
            {
                case PublishType.Package:
                    var checkedComboBoxConnections = controls.Find("checkedComboBoxConnections", true);
                    if (checkedComboBoxConnections.Length > 0)
                    {
                        var checkedComboBoxEdit = checkedComboBoxConnections[0] as CheckedComboBoxEdit;

                        // EditValue is a comma-separated list of checked IDs, and each ID must
                        // parse as an integer. With nothing selected, EditValue is null, so
                        // AddRange gets an empty sequence.
                        spsPatchWizardData.ConnectionIds.AddRange(
                            checkedComboBoxEdit.EditValue?.ToString()?.Split(',').Select(item => Convert.ToInt32(item)) ?? Enumerable.Empty<int>());
                    }
                    break;
                case PublishType.Template:
                    // This cast is valid because the constructor creates the template variant for
                    // every type other than Package.
                    var spsPatchWizardTemplateData = (SpsPatchWizardTemplateData)spsPatchWizardData;
                    spsPatchWizardTemplateData.TemplateName = controls.FindControlTextByKey<TextEdit>("templateName");
                    break;
            }
            return this;
        }

        public IPackageContentBuilder BuildForPage6(WizardPage wizardPage6)
        {
            // If the page or its children are missing, nothing is set and the builder is returned
            // unchanged.
            if (wizardPage6?.Controls == null || wizardPage6.Controls.Count == 0)
                return this;

            // The page is expected to host one container whose first child is the distribution
            // system control. That child's type decides which settings are collected.
            var hostControl = wizardPage6.Controls[0];

            if (hostControl?.Controls == null || hostControl.Controls.Count <= 0)
                return this;

            switch (publishType)
            {
                case PublishType.Package:
                    // For an Intune control, the assignment details are read from it into
                    // AssignmentConnections.
                    if (hostControl.Controls[0] is DistributionSystems.Intune.IntuneAssignmentsUserControl intuneControl)
                    {
                        spsPatchWizardData.AssignmentConnections = PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneControl);
                    }
                    else if (hostControl.Controls[0] is DistributionSystems.SCCM.SCCMDeploymentsUserControl)
                    {
                        // For SPS packages, save SCCM deployments
                        if (spsPatchWizardData is SpsPatchWizardPackageData packageData)
                        {
                            // SCCM deployments come from the shared ManageSCCMDeploymentsList
                            // service rather than from the control itself. They are stored only
                            // when the data object is the package variant.
                            packageData.SCCMDeployments = Services.ManageSCCMDeploymentsList.GetAllDeployments();
                            Logging.Logging.Logger.Info($"CustomPackageContentBuilder - Saved {packageData.SCCMDeployments?.Count ?? 0} SCCM deployment(s)");
                            if (packageData.SCCMDeployments != null && packageData.SCCMDeployments.Count > 0)
                            {
                                foreach (var dep in packageData.SCCMDeployments)
                                {
                                    Logging.Logging.Logger.Info($"  SCCM Deployment Data: collection_id={dep.CollectionId}, action={dep.Action}, purpose={dep.Purpose}");
                                }
                            }
                            // The shared list is cleared only after it has been read and logged,
                            // so a later call sees only deployments added after this one.
                            Services.ManageSCCMDeploymentsList.ClearDeploymentsList();
                        }
                    }
                    break;
            }

            return this;
        }

        public IPatchWizardData GetResult()
        {
            // Uses the XML as built up to this point, so it can be called after any subset of the
            // page methods, and calling it again rebuilds XmlText from the current document.
            spsPatchWizardData.XmlText = PatchWizardConstants.XmlRoot + packageContent.InnerXml;

            return spsPatchWizardData;
        }

        /// <summary>
        /// Pairs a file path with a checksum for the JSON Package string. In this class the
        /// checksum is always an empty string.
        /// </summary>
        public class PackageData
        {
            public string Url { get; set; }
            public string Checksum { get; set; }
        }
    }
}
