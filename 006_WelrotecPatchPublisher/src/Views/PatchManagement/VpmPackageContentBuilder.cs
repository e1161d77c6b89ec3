/*
 * Builds the package description for a patch wizard in two forms at once: an XML document rooted
 * at packageContent and a VpmPatchWizardData object. BuildForPatchInfo fills both from the package
 * and product models. Each BuildForPageN method then reads named controls from one wizard page,
 * appends elements to the XML and fills fields on the data object. Every builder returns this, so
 * calls can be chained. BuildForPatchInfo must run before BuildForPage2, because the script
 * template there is filled from the product name and GUID it stores. GetXmlResult finally stores
 * the serialized XML on the data object and returns it.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Core.Model.Intune;
using static Welrotec.PatchPublisher.Logging.Logging;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public class VpmPackageContentBuilder
    {
        #region Properties
        /// <summary>
        /// Must be set before BuildForPatchInfo; if it is left unset, null is passed as the
        /// csiVersion value.
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        #endregion

        #region Locals
        /// <summary>
        /// Shared by all build methods, which add children under its root element in the order they
        /// are called, so the call order decides the element order in the result.
        /// </summary>
        private XmlDocument packageContent { get; set; }
        private Action<string, int, bool> ReportMessage { get; set; }
        private const string Root = "<packageContent></packageContent>";

        /// <summary>
        /// Collects the typed values that go along with the XML; it is created once per builder and
        /// handed out by GetXmlResult.
        /// </summary>
        private VpmPatchWizardData vpmPatchWizardData { get; set; }
        #endregion Locals

        public VpmPackageContentBuilder(Action<string, int, bool> reportMessage)
        {
            ReportMessage = reportMessage;

            vpmPatchWizardData = new VpmPatchWizardData();
            packageContent = new XmlDocument();
            // Loading the empty root here ensures DocumentElement is non-null before any build
            // method appends to it.
            packageContent.LoadXml(Root);
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 0 for Page 
        /// </summary>
        public VpmPackageContentBuilder BuildForPatchInfo(Core.Model.Patch.Vpm.VpmPackageInfo packageInfo, ProductVpm product)
        {
            // first construct a xml consumed by C# wizard form (the vpmPatchWizardData will be transformed into a wizard form data)
            vpmPatchWizardData.PackageType = VpmPackageType.Update;
            vpmPatchWizardData.Architecture = product.Architecture;
            vpmPatchWizardData.Deploy = VpmPackageLaunchContext.IndirectVersionKnowledgeRequired;
            vpmPatchWizardData.PackageGuid = packageInfo.PackageGuid;
            vpmPatchWizardData.ProductName = product.ProductName;
            // PatchedVersion, SpecialVersion and Version all get the same value: the product's
            // PatchedVersion if it is non-empty, otherwise PatchInfo.Version. For example, a
            // product with "" and PatchInfo.Version "5.1" gives "5.1" for all three.
            vpmPatchWizardData.PatchedVersion = vpmPatchWizardData.SpecialVersion = vpmPatchWizardData.Version = !string.IsNullOrEmpty(product.PatchedVersion) ? product.PatchedVersion : packageInfo.PatchInfo.Version;
            vpmPatchWizardData.VpmId = product.VpmId;
            vpmPatchWizardData.ProductId = product.ProductId;
            vpmPatchWizardData.VendorName = product.VendorName;
            vpmPatchWizardData.VersionRuleId = packageInfo.PatchInfo.VersionRuleId;
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "csiVersion", SvmCheckLoginResult?.CsiaVersion);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageType", VpmPackageType.Update.ToString());
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "GUID", packageInfo.PackageGuid);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productID", product.ProductId);
            // Only productName has null replaced with an empty string; the other values are passed
            // through as they are.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "productName", product.ProductName ?? string.Empty);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vendor", product.VendorName);
            // The XML patchedVersion follows a different rule from the data object: SecureVersion
            // if it is non-empty, else Version. With SecureVersion "5.2", Version "5.1" and an
            // empty product PatchedVersion, the XML says 5.2 while the wizard data says 5.1.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "patchedVersion", string.IsNullOrEmpty(packageInfo.PatchInfo.SecureVersion) ? packageInfo.PatchInfo.Version : packageInfo.PatchInfo.SecureVersion);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "vulnCriticality", product.VulnerabilityCriticality);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "updatePackageArchitecture", product.Architecture);
            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 1 for Wizard Page 1
        /// </summary>
        public VpmPackageContentBuilder BuildForPage1(WizardPage wizardPage)
        {
            Control.ControlCollection controlCollection = wizardPage.Controls;

            vpmPatchWizardData.CustomNaming = controlCollection.FindControlCheckedByKey<CheckEdit>("customNaming");
            // The package name is read once and used both on the data object and in the XML;
            // description and reference go only into the XML.
            vpmPatchWizardData.PackageName = controlCollection.FindControlTextByKey<TextEdit>("packageName");
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "packageName", vpmPatchWizardData.PackageName);
            packageContent.CreateElementForTextControlByKey<MemoEdit>(packageContent.DocumentElement, controlCollection, "description");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controlCollection, "reference");
            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 2 for Wizard Page 2
        /// </summary>
        public VpmPackageContentBuilder BuildForPage2(WizardPage wizardPage, Core.Model.Patch.Vpm.VpmPackageInfo packageInfo)
        {
            Control.ControlCollection controlCollection = wizardPage.Controls;

            var spsParams = controlCollection.FindControlTextByKey<TextEdit>("silentParams");
            // SpsParams must be stored before GetReplacedScript runs below, because that method
            // reads it to fill the silent-parameters placeholder.
            vpmPatchWizardData.SpsParams = spsParams;
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "silentParams", spsParams);
            // The source is always the literal "js", matching the script written to execute.
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "source", "js");
            GridControl? packageFilesGridControl;

            var jsScript = GetReplacedScript(packageInfo.DefaultJsScriptTemplate);
            packageContent.CreateElementByKeyValue(packageContent.DocumentElement, "execute", jsScript);
            // Find searches nested controls too. First throws if no control is named packageFiles,
            // so the null check only covers a match that is not a GridControl.
            packageFilesGridControl = controlCollection.Find("packageFiles", true).First() as GridControl;
            if (packageFilesGridControl is not null)
            {
                var packageFiles = packageFilesGridControl.DefaultView as GridView;
                var packageFilesElement = packageContent.CreateElement("packageFiles");
                packageContent.DocumentElement.AppendChild(packageFilesElement);
                // Adds one packageFile element under packageFiles for each row, taking its value
                // from the grid's Path column.
                packageContent.CreateElementForPackagePathsGridControlByKey(packageFilesElement, packageFilesGridControl, "packageFile", "Path");
            }
            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 3 for Wizard Page 3
        /// </summary>
        public VpmPackageContentBuilder BuildForPage3(WizardPage wizardPage)
        {
            Control.ControlCollection controlCollection = wizardPage.Controls;

            // Min and secure versions are kept on the data object and also written into the XML
            // from the same controls.
            vpmPatchWizardData.MinVersion = controlCollection.FindControlTextByKey<TextEdit>("minVersion");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controlCollection, "minVersion");

            vpmPatchWizardData.SecureVersion = controlCollection.FindControlTextByKey<TextEdit>("secureVersion");
            packageContent.CreateElementForTextControlByKey<TextEdit>(packageContent.DocumentElement, controlCollection, "secureVersion");

            // The applicabilityPaths element and everything inside it are written only when a
            // control with that name exists on the page.
            var applicabilityPaths = controlCollection.Find("applicabilityPaths", true);
            if (applicabilityPaths.Length > 0)
            {
                var grid = applicabilityPaths[0] as GridControl;
                var view = grid.DefaultView as GridView;
                var applicabilityPathsElement = packageContent.CreateElement("applicabilityPaths");
                packageContent.DocumentElement.AppendChild(applicabilityPathsElement);

                // Maps XML element names to grid column names: each row yields an
                // applicabilityPath from Path and an applicabilityPathOptions from Csidl.
                var applicabilityPathsData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("applicabilityPath", "Path"),
                    new KeyValuePair<string, string>("applicabilityPathOptions", "Csidl")
                };

                packageContent.CreateElementForApplicabilityPathsGridByKeyValuePair(applicabilityPathsElement, view, applicabilityPathsData);

                // alwaysInstallable is nested inside applicabilityPaths rather than under the
                // root, so it is missing whenever the grid is missing.
                packageContent.CreateElementForCheckControlByKey<CheckEdit>(applicabilityPathsElement, controlCollection, "alwaysInstallable");

                // save the path rules found
                var fileDefinition = grid.Tag as FileDefinitionPathResult;
                if (fileDefinition is not null)
                {
                    // Reads path rules attached to the grid's Tag. SpecialMinimumVersion wins when
                    // it is non-empty; for example, "" and MinimumVersion "2.0" gives "2.0".
                    vpmPatchWizardData.SpecialMinimumVersion = !string.IsNullOrEmpty(fileDefinition.SpecialMinimumVersion) ? fileDefinition.SpecialMinimumVersion : fileDefinition.MinimumVersion;
                }
            }
            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 4 for Wizard Page 4
        /// </summary>
        public VpmPackageContentBuilder BuildForPage4(WizardPage wizardPage)
        {
            Control.ControlCollection controlCollection = wizardPage.Controls;

            // The system applicability value comes from a radio group and the two flags from check
            // boxes.
            packageContent.CreateElementForRadioGroupControlByKey(packageContent.DocumentElement, controlCollection, "systemApplicability");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controlCollection, "rebootRequired");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controlCollection, "onlyLanguages");

            var languages = controlCollection.Find("languages", true);
            var languagesElement = packageContent.CreateElement("languages");
            // The languages element is appended even when no languages control is found, so the
            // XML then holds an empty languages element.
            packageContent.DocumentElement.AppendChild(languagesElement);

            if (languages.Length > 0)
            {
                // Language entries are written from the first matching control, cast to
                // CheckedListBoxControl.
                packageContent.CreateLanguagesElementForVpmCheckedListBoxControl(languagesElement, languages[0] as CheckedListBoxControl);
            }

            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controlCollection, "doNotIncludePaths");
            packageContent.CreateElementForCheckControlByKey<CheckEdit>(packageContent.DocumentElement, controlCollection, "doNotIncludeBinary");

            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 5 for Wizard Page 5
        /// </summary>
        public VpmPackageContentBuilder BuildForPage5(WizardPage wizardPage)
        {
            Control.ControlCollection controlCollection = wizardPage.Controls;

            // Get checked connections from the checkbox selection
            var checkedComboBoxControl = controlCollection.Find("checkedComboBoxConnections", true);

            // Connection IDs are collected only when the combo box exists; otherwise ConnectionIds
            // is left unchanged.
            if (checkedComboBoxControl.Length > 0)
            {
                // EditValue holds a comma-separated list of ids, so "3,7" becomes [3, 7]; an empty
                // selection gives an empty list, and a non-numeric item
                // makes Convert.ToInt32 throw.
                var selectedConnections = ((CheckedComboBoxEdit)checkedComboBoxControl[0]).EditValue?.ToString()?.Split(',').Where(item => !string.IsNullOrWhiteSpace(item)).Select(item => Convert.ToInt32(item)).ToList() ?? new List<int>();
                Logger.Info($"VpmPackageContentBuilder - BuildForPage5: Found {selectedConnections.Count} checked connection(s): {string.Join(", ", selectedConnections)}");

                // Get connections that have SCCM deployments or Intune assignments
                var sccmConnections = ManageSCCMDeploymentsList.GetAllDeployments()?.Select(d => d.ConnectionId).Distinct().ToList() ?? new List<int>();
                var intuneConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups()?.Select(a => a.ConnectionId).Distinct().ToList() ?? new List<int>();

                // IDs are gathered in a fixed order: SCCM first, then Intune, then the remaining
                // checked ones.
                var connectionIds = new List<int>();

                // Add SCCM connections
                if (sccmConnections.Count > 0)
                {
                    connectionIds.AddRange(sccmConnections);
                    Logger.Info($"VpmPackageContentBuilder - BuildForPage5: Adding {sccmConnections.Count} SCCM connection ID(s): {string.Join(", ", sccmConnections)}");
                }

                // Add Intune connections
                if (intuneConnections.Count > 0)
                {
                    connectionIds.AddRange(intuneConnections);
                    Logger.Info($"VpmPackageContentBuilder - BuildForPage5: Adding {intuneConnections.Count} Intune connection ID(s): {string.Join(", ", intuneConnections)}");
                }

                // Add other connections (like WSUS or unconfigured sync connections) that don't have SCCM/Intune
                var otherConnections = selectedConnections.Except(connectionIds).ToList();
                if (otherConnections.Count > 0)
                {
                    connectionIds.AddRange(otherConnections);
                    Logger.Info($"VpmPackageContentBuilder - BuildForPage5: Adding {otherConnections.Count} other connection ID(s) (WSUS/unconfigured): {string.Join(", ", otherConnections)}");
                }

                // Save the connection IDs
                vpmPatchWizardData.ConnectionIds.AddRange(connectionIds);
                Logger.Info($"VpmPackageContentBuilder - BuildForPage5: Total connection IDs added: {connectionIds.Count} - {string.Join(", ", connectionIds)}");
            }

            return this;
        }

        /// <summary>
        /// Function to build the Package Content VPM Page 6 for Wizard Page 6
        /// </summary>
        public VpmPackageContentBuilder BuildForPage6(WizardPage wizardPage)
        {
            // Pages without controls contribute nothing.
            if (wizardPage.Controls.Count == 0)
            {
                return this;
            }

            Control.ControlCollection controlCollection = wizardPage.Controls;

            if (controlCollection.Count == 0)
            {
                return this;
            }

            // Only the first control on the page decides which distribution list is saved; a page
            // with neither user control at index 0 leaves the data unchanged.
            if (controlCollection[0] is DistributionSystems.Intune.IntuneAssignmentsUserControl)
            {
                // The assignments are read from the shared list before it is cleared below, which
                // is why this step comes first.
                this.vpmPatchWizardData.AssignmentConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();
                Logger.Info($"VpmPackageContentBuilder - Saved {vpmPatchWizardData.AssignmentConnections?.Count ?? 0} Intune assignment(s)");

                // Log detailed assignment data for debugging
                if (vpmPatchWizardData.AssignmentConnections != null && vpmPatchWizardData.AssignmentConnections.Count > 0)
                {
                    foreach (var assignment in vpmPatchWizardData.AssignmentConnections)
                    {
                        Logger.Info($"  Intune Assignment Data: Connection={assignment.ConnectionId}, GroupId={assignment.GroupId}, GroupName={assignment.GroupName}");
                    }
                }

                // Runs after the copy; BuildForPage5 reads this same list, so it must run before
                // this page to see the assignments.
                ManageIntuneAssignmentsList.ClearAssignmentsList();

            }
            else if (controlCollection[0] is DistributionSystems.SCCM.SCCMDeploymentsUserControl)
            {
                // Deployments are captured before the shared list is cleared at the end of this
                // branch.
                this.vpmPatchWizardData.SCCMDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
                Logger.Info($"VpmPackageContentBuilder - Saved {vpmPatchWizardData.SCCMDeployments?.Count ?? 0} SCCM deployment(s)");

                // Log detailed deployment data for debugging
                if (vpmPatchWizardData.SCCMDeployments != null && vpmPatchWizardData.SCCMDeployments.Count > 0)
                {
                    foreach (var deployment in vpmPatchWizardData.SCCMDeployments)
                    {
                        Logger.Info($"  SCCM Deployment Data: {deployment}");
                    }
                }

                // As with Intune, BuildForPage5 reads this list to derive connection IDs, so it
                // has to run before this clear.
                ManageSCCMDeploymentsList.ClearDeploymentsList();

            }
            return this;
        }

        #region SupportMethods

        public VpmPatchWizardData GetXmlResult()
        {
            // XmlText is the XmlRoot constant prefixed to the document's InnerXml, so it holds
            // only what the build calls so far have added. Every call returns the same data
            // instance with XmlText rebuilt.
            vpmPatchWizardData.XmlText = PatchWizardConstants.XmlRoot + packageContent.InnerXml;
            return vpmPatchWizardData;
        }

        /// <summary>
        /// Replaces three placeholders in the template, each with its own format string filled from
        /// the data object. It reads ProductName, PackageGuid and SpsParams, so BuildForPatchInfo
        /// and the SpsParams assignment in BuildForPage2 must come first.
        /// </summary>
        private string GetReplacedScript(string scriptText)
        {
            scriptText = scriptText.Replace(PatchWizardScriptConstants.JsTitleText, string.Format(PatchWizardScriptConstants.JsTitleTextReplace, vpmPatchWizardData.ProductName));
            scriptText = scriptText.Replace(PatchWizardScriptConstants.JsGuidText, string.Format(PatchWizardScriptConstants.JsGuidTextReplace, vpmPatchWizardData.PackageGuid));
            scriptText = scriptText.Replace(PatchWizardScriptConstants.JsSilentParamsText, string.Format(PatchWizardScriptConstants.JsSilentParamsTextReplace, vpmPatchWizardData.SpsParams));
            return scriptText;
        }

        #endregion
    }
}
