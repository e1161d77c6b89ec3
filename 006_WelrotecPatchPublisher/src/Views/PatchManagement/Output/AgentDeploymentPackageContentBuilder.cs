/*
 * Turns the six pages of a patch wizard into an agent deployment package: an XML document and a
 * filled wizard data object. A caller sets SvmCheckLoginResult, then calls BuildForPatchInfo,
 * BuildForPage1 through BuildForPage6 and finally GetResult. Each step returns the same builder,
 * so the calls chain. Every step appends child elements under one shared packageContent root, and
 * several steps also copy values into the shared wizard data object. GetResult joins a root
 * constant to the XML gathered so far and stores the text on that object, so it belongs after the
 * last step.
 */
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Extensions;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Logging;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    /// <summary>
    /// An instance holds one XML document and one data object for its whole life and never resets
    /// them, so calling a step twice appends its elements a second time.
    /// </summary>
    public class AgentDeploymentPackageContentBuilder : IPackageContentBuilder
    {
        /// <summary>
        /// Seed document: loading it gives a single packageContent element, and every step writes
        /// beneath that element.
        /// </summary>
        private const string Root = @"<packageContent></packageContent>";

        private Action<string, int, bool> ReportMessage;
        private readonly XmlDocument packageContent;
        private readonly IPatchWizardData spsPatchWizardData;
        private readonly SpsPackageType packageType;
        private readonly SpsPackageInfo packageInfo;
        /// <summary>
        /// Must be assigned before BuildForPatchInfo and BuildForPage3 run. When it is null,
        /// Version, PatchedVersion, SecureVersion and the csiVersion, patchedVersion and
        /// secureVersion elements all get null values.
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        public AgentDeploymentPackageContentBuilder(SpsPackageInfo packageInfo, SpsPackageType packageType,
            Action<string, int, bool> reportMessage)
        {
            this.packageInfo = packageInfo;
            this.packageType = packageType;
            this.ReportMessage = reportMessage;
            // The concrete type matters because BuildForPage6 casts this field back to
            // SpsPatchWizardPackageData to store SCCM deployments.
            spsPatchWizardData = new SpsPatchWizardPackageData();
            packageContent = new XmlDocument();
            // After loading, DocumentElement is the packageContent element that later steps append
            // to.
            packageContent.LoadXml(Root);
        }

        public IPackageContentBuilder BuildForPatchInfo()
        {
            // Product identity comes from fixed agent deployment constants, not from any page, and
            // Deploy is set to Confirm mode.
            spsPatchWizardData.PackageType = (int)packageType;
            spsPatchWizardData.Architecture = PatchWizardAgentDeploymentConstants.ADArchitecture;
            spsPatchWizardData.Deploy = (int)DeploymentMode.Confirm;
            spsPatchWizardData.PackageGuid = packageInfo.PackageGuid;
            spsPatchWizardData.ProductName = PatchWizardAgentDeploymentConstants.ADProductName;
            // The chained assignment gives Version and PatchedVersion the same agent version taken
            // from the login result.
            spsPatchWizardData.Version = spsPatchWizardData.PatchedVersion = SvmCheckLoginResult?.CsiaVersion;
            spsPatchWizardData.SpecialVersion = PatchViewConstants.Empty;
            spsPatchWizardData.ProductId = PatchWizardAgentDeploymentConstants.ADProductId;
            spsPatchWizardData.Sha1 = PatchViewConstants.Empty;
            spsPatchWizardData.SpsParams = PatchViewConstants.Empty;
            spsPatchWizardData.VendorName = PatchWizardAgentDeploymentConstants.ADVendorName;
            spsPatchWizardData.VersionRuleId = PatchViewConstants.Empty;

            // The same values are now written as XML, and the call order fixes the element order
            // in the output.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "csiVersion",
                SvmCheckLoginResult?.CsiaVersion);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageType", packageType.GetEnumDescription());
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "GUID", packageInfo.PackageGuid);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productID", PatchWizardAgentDeploymentConstants.ADProductId);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productName", PatchWizardAgentDeploymentConstants.ADProductName);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vendor", PatchWizardAgentDeploymentConstants.ADVendorName);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "patchedVersion", SvmCheckLoginResult?.CsiaVersion);

            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "updatePackageArchitecture", PatchWizardAgentDeploymentConstants.ADArchitecture);
            
            return this;
        }

        // Step 1
        public IPackageContentBuilder BuildForPage1(WizardPage wizardPage1)
        {
            var controlCollection = wizardPage1.Controls;
            // Only customNaming and packageName go into the data object; description and reference
            // are written only to the XML.
            spsPatchWizardData.CustomNaming = controlCollection.FindControlCheckedByKey<CheckEdit>("customNaming");
            spsPatchWizardData.PackageName = controlCollection.FindControlTextByKey<TextEdit>("packageName");

            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controlCollection, "packageName");
            packageContent.CreateElementForTextControlByKey<MemoEdit>(packageContent.DocumentElement, controlCollection, "description");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controlCollection, "reference");

            return this;
        }

        // Step 2
        public IPackageContentBuilder BuildForPage2(WizardPage wizardPage2)
        {
            var ctrlCollection = wizardPage2.Controls;
            // A selected source is turned from its description text into an SpsScriptType name,
            // with js passed as the default.
            var option = ctrlCollection.FindComboboxValueByKey("source");
            if (option != null)
            {
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source",
                    option.ToString()
                        .GetEnumFromDescription<SpsScriptType>(SpsScriptType.js)
                        .ToString());
                // The script editor is searched for in nested controls too. If none is found, the
                // source element is still written but no execute element is.
                var scriptControl = ctrlCollection.Find(nameof(SpsScriptEditorControl), true);
                if (scriptControl.Length > 0)
                {
                    var script = ((SpsScriptEditorControl)scriptControl[0]).GetCurrentScript();
                    packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", script);
                }
            }
            else
            {
                // With no source selected, the package falls back to a js source running the
                // template script held by packageInfo.
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source", "js");
                packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", packageInfo.DefaultJsScriptTemplate);
            }

            // First() throws when no control named packageFiles exists, so this page must contain
            // one. The as cast gives null for a control of another type, and the block is then
            // skipped.
            var officialFiles = ctrlCollection.Find("packageFiles", true).First() as GridControl;
            if(officialFiles != null)
            {
                _ = officialFiles.DefaultView as GridView;
                // A packageFiles wrapper element is appended first, and entries named packageFile
                // are built under it from the grid's Path column.
                var packageFilesNode = packageContent.CreateElement("packageFiles");
                packageContent.DocumentElement.AppendChild(packageFilesNode);
                packageContent.CreateElementForPackagePathsGridControlByKey(packageFilesNode,
                    officialFiles,
                    "packageFile",
                    "Path"
                );
            }

            return this;
        }

        // Step 3
        public IPackageContentBuilder BuildForPage3(WizardPage wizardPage3)
        {
            var ctrlCollection = wizardPage3.Controls;
            // minVersion is taken from the page. secureVersion is not read from any control; it is
            // always the agent version from the login result.
            spsPatchWizardData.MinVersion = ctrlCollection.FindControlTextByKey<TextEdit>("minVersion");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, ctrlCollection, "minVersion");

            spsPatchWizardData.SecureVersion = SvmCheckLoginResult?.CsiaVersion;
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "secureVersion",
                SvmCheckLoginResult?.CsiaVersion);

            // When the grid exists, its Path and Csidl columns are written as applicabilityPath
            // and applicabilityPathOptions elements inside an applicabilityPaths wrapper, followed
            // by the alwaysInstallable checkbox.
            var applicabilityPathsControl = ctrlCollection.Find("applicabilityPaths", true);
            if (applicabilityPathsControl.Length > 0)
            {
                var applicabilityPathsGridControl = applicabilityPathsControl[0] as GridControl;
                var applicabilityPathsGridView = applicabilityPathsGridControl.DefaultView as GridView;
                var applicabilityPathsNode = packageContent.CreateElement("applicabilityPaths");
                packageContent.DocumentElement.AppendChild(applicabilityPathsNode);
                var keyValuePair = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("applicabilityPath", "Path"),
                    new KeyValuePair<string, string>("applicabilityPathOptions", "Csidl")
                };
                packageContent.CreateElementForApplicabilityPathsGridByKeyValuePair(
                    applicabilityPathsNode,
                    applicabilityPathsGridView, keyValuePair);
                packageContent.CreateElementForCheckControlByKey<CheckEdit>(applicabilityPathsNode,
                    ctrlCollection, "alwaysInstallable");
                // The grid's Tag may carry a file definition result. A non-empty
                // SpecialMinimumVersion wins; otherwise MinimumVersion is used. For example,
                // special "" and minimum "2.0" gives "2.0".
                if (applicabilityPathsGridControl.Tag is FileDefinitionPathResult fileDefinitionPathResult)
                {
                    spsPatchWizardData.SpecialMinimumVersion = !string.IsNullOrEmpty(fileDefinitionPathResult.SpecialMinimumVersion) ? fileDefinitionPathResult.SpecialMinimumVersion : fileDefinitionPathResult.MinimumVersion;
                }
            }

            return this;
        }
        
        // Step 4
        public IPackageContentBuilder BuildForPage4(WizardPage wizardPage4)
        {
            var ctrlCollection = wizardPage4.Controls;
            // This page writes only XML and leaves the data object untouched.
            packageContent.CreateElementForRadioGroupControlByKey(packageContent.DocumentElement, ctrlCollection,
                "systemApplicability");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, ctrlCollection, "rebootRequired");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, ctrlCollection,
                "onlyLanguages");

            var languagesControl = ctrlCollection.Find("languages", true);
            // The languages element is appended even when no languages control is found, and in
            // that case it stays empty.
            var languagesNode = packageContent.CreateElement("languages");
            packageContent.DocumentElement.AppendChild(languagesNode);

            if (languagesControl.Length > 0)
            {
                var languages = languagesControl[0] as CheckedListBoxControl;
                packageContent.CreateLanguagesElementForCheckedListBoxControl(languagesNode,
                    languages);
            }
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, ctrlCollection,
                "doNotIncludePaths");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, ctrlCollection,
                "doNotIncludeBinary");

            return this;
        }

        // Step 5
        public IPackageContentBuilder BuildForPage5(WizardPage wizardPage5)
        {
            var ctrlCollection = wizardPage5.Controls;
            // This page fills only the data object; no XML element is written here.
            var controls =
                ctrlCollection.Find("checkedComboBoxConnections", true);

            if (controls.Length > 0)
            {
                var control = controls[0] as CheckedComboBoxEdit;

                // EditValue holds checked connection ids joined by commas. For example, "3,7" adds
                // 3 and 7. If the control or its value is null or empty, nothing is added. A
                // non-numeric item makes Convert.ToInt32 throw.
                spsPatchWizardData.ConnectionIds.AddRange(
                    control?.EditValue?.ToString()?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)?.Select<string, int>(item => Convert.ToInt32(item)) ?? Enumerable.Empty<int>());
            }
            return this;
        }

        // Step 6
        public IPackageContentBuilder BuildForPage6(WizardPage wizardPage6)
        {
            // The first control is expected to be a group that hosts the assignment user control.
            if (wizardPage6?.Controls?.Count > 0)
            {
                Control group = wizardPage6.Controls[0];
                if (group?.Controls?.Count > 0)
                {
                    // Intune assignments are read from the user control itself. SCCM deployments
                    // are read from ManageSCCMDeploymentsList, and the control is only used to
                    // tell which kind of page this is.
                    if (group.Controls[0] is IntuneAssignmentsUserControl intuneUserControl)
                    {
                        spsPatchWizardData.AssignmentConnections = PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneUserControl);
                    }
                    else if (group.Controls[0] is SCCMDeploymentsUserControl)
                    {
                        if (spsPatchWizardData is SpsPatchWizardPackageData packageData)
                        {
                            packageData.SCCMDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
                            
                            // The count is logged as 0 when GetAllDeployments returns null.
                            Logging.Logging.Logger.Info($"AgentDeploymentPackageContentBuilder - Saved {packageData.SCCMDeployments?.Count ?? 0} SCCM deployment(s)");
                            if (packageData.SCCMDeployments != null && packageData.SCCMDeployments.Count > 0)
                            {
                                foreach (var deployment in packageData.SCCMDeployments)
                                {
                                    Logging.Logging.Logger.Info($"  SCCM Deployment Data: collection_id={deployment.CollectionId}, action={deployment.Action}, purpose={deployment.Purpose}");
                                }
                            }
                            
                            // The shared list is cleared only after the deployments have been
                            // stored and logged.
                            ManageSCCMDeploymentsList.ClearDeploymentsList();
                        }
                    }
                }
            }

            return this;
        }

        // End
        public IPatchWizardData GetResult()
        {
            // The document's InnerXml includes the packageContent element itself, so the text is
            // XmlRoot followed by the whole packageContent element.
            spsPatchWizardData.XmlText = PatchWizardConstants.XmlRoot + packageContent.InnerXml;
            return spsPatchWizardData;
        }
    }
}
