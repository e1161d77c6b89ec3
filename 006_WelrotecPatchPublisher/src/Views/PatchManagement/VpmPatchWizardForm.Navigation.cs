/*
 * Controls how the patch wizard moves between pages and which assignment and deployment options it
 * offers, based on the connections checked in the connection combo box. Each connection is classed
 * as Intune or ConfigMgr by whether its ConnectionName contains the IntuneConnection or
 * ConfigMgrConnection constant. The SelectedPageChanging handler uses those classes, the
 * manageAssignmentValue flag and the product type to redirect or cancel page moves, save
 * assignment or deployment data, and call the LoadPage methods that fill each page before it is
 * shown. The connections field, the checked combo box, ManageIntuneAssignmentsList and
 * ManageSCCMDeploymentsList are shared by the methods here, and routing depends on the exact Name
 * strings of the wizard page controls.
 */
#region Using Directives
using Autofac;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;

using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Extensions;
using static Welrotec.PatchPublisher.Constants.PatchPublisherSubscribeConstants;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.PatchManagement.Output;
using Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls;
using Welrotec.PatchPublisher.UsageTracker;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using System.Xml.Linq;
using static Welrotec.PatchPublisher.Logging.Logging;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Services;
using Component = System.ComponentModel.Component;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors.Repository;


#endregion


namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm : XtraForm
    {
        /// <summary>
        /// Gets the selected Intune connections from the checkedComboBoxConnections control
        /// </summary>
        /// <returns>List of selected Intune connections</returns>
        private List<SvmConnection> GetSelectedIntuneConnections()
        {
            // Starts empty, so callers get an empty list rather than null when the connections
            // field has not been loaded.
            var selectedIntuneConnections = new List<SvmConnection>();
            // The checked values are connection IDs, which are matched against
            // SvmConnection.ConnectionId below.
            var selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();

            if (connections != null)
            {
                // A connection is kept only if it is both checked and Intune-named; for example,
                // with three loaded connections, two checked and one of those two Intune-named,
                // the result holds that one connection.
                selectedIntuneConnections = connections
                    .Cast<SvmConnection>()
                    .Where(conn => conn.ConnectionName.Contains(IntuneConnection) &&
                                  selectedConnections.Contains(conn.ConnectionId))
                    .ToList();
            }

            return selectedIntuneConnections;
        }

        /// <summary>
        /// Gets the selected ConfigMgr connections from the checkedComboBoxConnections control
        /// </summary>
        /// <returns>List of selected ConfigMgr connections</returns>
        private List<SvmConnection> GetSelectedConfigMgrConnections()
        {
            // Applies the same filter as GetSelectedIntuneConnections but with the ConfigMgr
            // constant, and writes diagnostic logs on each call; the navigation handler calls it
            // several times per page change, so the logs repeat.
            var selectedConfigMgrConnections = new List<SvmConnection>();
            var selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();

            // Records the count of loaded connections against the count of checked combo box
            // items, to help explain an empty result.
            Logger.Info($"GetSelectedConfigMgrConnections - Total connections: {connections?.Count ?? 0}, Selected checked items: {selectedConnections.Count}");
            Logger.Info($"GetSelectedConfigMgrConnections - ConfigMgrConnection constant value: '{ConfigMgrConnection}'");

            // Check DataSource
            var dataSource = checkedComboBoxConnections.Properties.DataSource;
            Logger.Info($"GetSelectedConfigMgrConnections - DataSource type: {dataSource?.GetType().Name ?? "NULL"}");

            // Logs the DataSource count only when it is a List of SvmConnection; any other
            // DataSource type is reported by type name alone.
            if (dataSource is List<SvmConnection> dsConnections)
            {
                Logger.Info($"GetSelectedConfigMgrConnections - DataSource has {dsConnections.Count} items");
            }

            // Log each checked item
            if (selectedConnections.Count > 0)
            {
                var checkedIds = string.Join(", ", selectedConnections.Cast<object>().Select(x => x.ToString()));
                Logger.Info($"GetSelectedConfigMgrConnections - Selected connection IDs: {checkedIds}");
            }

            // When connections is null, the method returns the empty list created at the start.
            if (connections == null)
            {
                Logger.Info($"GetSelectedConfigMgrConnections - this.connections is NULL!");
            }
            else
            {
                // Log all SvmConnections with their names
                foreach (var conn in connections)
                {
                    // string.Contains is an ordinal, case-sensitive substring test, so a name
                    // differing only in letter case from the constant does not count as ConfigMgr.
                    bool containsConfigMgr = conn.ConnectionName.Contains(ConfigMgrConnection);
                    bool isSelected = selectedConnections.Contains(conn.ConnectionId);
                    Logger.Info($"Connection ID={conn.ConnectionId}, Name='{conn.ConnectionName}', IsConfigMgr: {containsConfigMgr}, IsSelected: {isSelected}");
                }

                // Only connections that are both checked and ConfigMgr-named are returned; a
                // checked Intune connection is ignored here.
                selectedConfigMgrConnections = connections
                    .Cast<SvmConnection>()
                    .Where(conn => conn.ConnectionName.Contains(ConfigMgrConnection) &&
                                  selectedConnections.Contains(conn.ConnectionId))
                    .ToList();

                Logger.Info($"GetSelectedConfigMgrConnections - Found {selectedConfigMgrConnections.Count} ConfigMgr connections matching criteria");

                if (selectedConfigMgrConnections.Count > 0)
                {
                    foreach (var sel in selectedConfigMgrConnections)
                    {
                        Logger.Info($"GetSelectedConfigMgrConnections - Matched connection: ID={sel.ConnectionId}, Name='{sel.ConnectionName}'");
                    }
                }
            }

            return selectedConfigMgrConnections;
        }

        /// <summary>
        /// Updates the Manage Assignment radio button group visibility based on available connection types
        /// </summary>
        private void UpdateManageAssignmentVisibility()
        {
            // Shows the manage-assignment radio group and its panel only when at least one checked
            // connection is of Intune or ConfigMgr type, and sets the label to match the
            // connection types that are loaded.
            Logger.Info("======= UpdateManageAssignmentVisibility - Checking connection availability =======");

            // Ensure connections list is populated - restore if needed
            if (connections == null || connections.Count == 0)
            {
                Logger.Info("UpdateManageAssignmentVisibility - No connections available (connections is null or empty)");

                // Try to restore from DataSource if available
                if (checkedComboBoxConnections.Properties.DataSource != null)
                {
                    // Fills the connections field again from the combo box DataSource; if the
                    // DataSource is not a List of SvmConnection, the cast gives null and the check
                    // below hides the controls.
                    connections = checkedComboBoxConnections.Properties.DataSource as List<SvmConnection>;
                    Logger.Info($"UpdateManageAssignmentVisibility - Attempted restore from datasource, connections count: {connections?.Count ?? 0}");
                }

                // If still no connections, hide the controls
                if (connections == null || connections.Count == 0)
                {
                    // Returning early leaves labelControl23 unchanged, since the controls are
                    // hidden anyway.
                    Logger.Info($"UpdateManageAssignmentVisibility - Still no connections after restore attempt, hiding controls");
                    stackPanel21.Visible = false;
                    radioGroupManageAssignment.Visible = false;
                    return;
                }
            }

            // Log all available connections
            Logger.Info($"UpdateManageAssignmentVisibility - Checking {connections.Count} connection(s):");
            foreach (var conn in connections)
            {
                Logger.Info($"  - Connection: ID={conn.ConnectionId}, Name='{conn.ConnectionName}'");
                Logger.Info($"    - Contains '{IntuneConnection}': {conn.ConnectionName.Contains(IntuneConnection)}");
                Logger.Info($"    - Contains '{ConfigMgrConnection}': {conn.ConnectionName.Contains(ConfigMgrConnection)}");
            }

            // Check if connections contain Intune or ConfigMgr types
            bool hasIntuneConnections = connections.Any(c => c.ConnectionName.Contains(IntuneConnection));
            // These two flags cover every loaded connection, whether checked or not, and later
            // decide the label text.
            bool hasConfigMgrConnections = connections.Any(c => c.ConnectionName.Contains(ConfigMgrConnection));
            bool shouldShowManageOption = hasIntuneConnections || hasConfigMgrConnections;

            Logger.Info($"UpdateManageAssignmentVisibility - Has Intune connections: {hasIntuneConnections}");
            Logger.Info($"UpdateManageAssignmentVisibility - Has ConfigMgr connections: {hasConfigMgrConnections}");
            Logger.Info($"UpdateManageAssignmentVisibility - Should show manage option: {shouldShowManageOption}");
            Logger.Info($"UpdateManageAssignmentVisibility - IntuneConnection constant: '{IntuneConnection}'");
            Logger.Info($"UpdateManageAssignmentVisibility - ConfigMgrConnection constant: '{ConfigMgrConnection}'");

            // Check if any connections are selected
            var packageConnectionControl = wizardPageConnectionDetails.Controls.OfType<PackageConnectionControl>().FirstOrDefault();
            // Stays false unless a PackageConnectionControl exists on the connection details page,
            // so without that control the radio group is hidden.
            bool hasActiveConnections = false;
            if (packageConnectionControl != null)
            {
                // Selection is read here from PackageConnectionControl, while the GetSelected
                // methods read checkedComboBoxConnections directly.
                var connectionsValues = packageConnectionControl.GetCheckedComboBoxConnectionsValues();
                bool activeBySelected = connectionsValues != null && connectionsValues.Count > 0;

                Logger.Info($"UpdateManageAssignmentVisibility - Currently selected connections count: {connectionsValues?.Count ?? 0}");

                if (activeBySelected && shouldShowManageOption)
                {
                    // Checked values are matched back to the loaded connections by ConnectionId,
                    // so a checked value with no loaded connection of that ID does not count.
                    var selectedConnectionIds = connectionsValues.Select(c => c.ConnectionId).ToList();

                    // True if any checked connection is Intune or ConfigMgr; for example, with one
                    // Intune connection and one unrelated connection checked, the controls are
                    // shown.
                    hasActiveConnections =  connections.Any(c => selectedConnectionIds.Contains(c.ConnectionId) && 
                                                               (c.ConnectionName.Contains(IntuneConnection) || c.ConnectionName.Contains(ConfigMgrConnection)));

                    Logger.Info($"UpdateManageAssignmentVisibility - Has selected Intune/ConfigMgr: {hasActiveConnections}");
                }
            }

            // Show only if a selected connection is of Intune or ConfigMgr type
            stackPanel21.Visible = hasActiveConnections;
            radioGroupManageAssignment.Visible = hasActiveConnections;

            // Update label text if visible
            if (hasActiveConnections)
            {
                // The label follows the loaded types rather than the checked ones: with both types
                // loaded but only Intune checked, the text is still "Manage
                // Assignments/Deployments:".
                if (hasConfigMgrConnections && hasIntuneConnections)
                {
                    labelControl23.Text = "Manage Assignments/Deployments:";
                }
                else if (hasConfigMgrConnections)
                {
                    labelControl23.Text = "Manage Deployments:";
                }
                else if (hasIntuneConnections)
                {
                    labelControl23.Text = "Manage Assignments:";
                }
            }

            // When the controls are hidden, the label keeps whatever text an earlier call gave it.
            Logger.Info($"UpdateManageAssignmentVisibility - Label text set to: '{labelControl23.Text}'");
            Logger.Info($"UpdateManageAssignmentVisibility - stackPanel21.Visible: {stackPanel21.Visible}");
            Logger.Info($"UpdateManageAssignmentVisibility - radioGroupManageAssignment.Visible: {radioGroupManageAssignment.Visible}");
        }

        /// <summary>
        /// Updates the wizard page title based on selected connection types
        /// </summary>
        private void UpdateWizardPageTitle()
        {
            // Check which connection types are currently selected
            var selectedIntuneConnections = GetSelectedIntuneConnections();
            // Both lists are built from the same checked values; each call re-reads the combo box,
            // so the title matches the selection at the moment of the call.
            var selectedConfigMgrConnections = GetSelectedConfigMgrConnections();

            bool hasIntuneSelected = selectedIntuneConnections.Count > 0;
            bool hasConfigMgrSelected = selectedConfigMgrConnections.Count > 0;

            // If neither type is selected, none of the branches below runs and the page keeps its
            // previous title.
            if (hasIntuneSelected && !hasConfigMgrSelected)
            {
                // Only Intune selected
                wizardPageManageAssignments.Text = "Manage Assignments";
                Logger.Info("UpdateWizardPageTitle - Set page title to 'Manage Assignments' (Intune only)");
            }
            else if (hasConfigMgrSelected && !hasIntuneSelected)
            {
                // Only ConfigMgr selected
                wizardPageManageAssignments.Text = "Manage Deployments";
                Logger.Info("UpdateWizardPageTitle - Set page title to 'Manage Deployments' (ConfigMgr only)");
            }
            else if (hasConfigMgrSelected && hasIntuneSelected)
            {
                // Both selected
                wizardPageManageAssignments.Text = "Manage Assignments/Deployments";
                Logger.Info("UpdateWizardPageTitle - Set page title to 'Manage Assignments/Deployments' (Both)");
            }
        }

        private void ConfigureSystemApplicability()
        {
            // An Architecture value of "21" selects the third radio item and any other value
            // selects the second; Equals throws if Architecture is null.
            systemApplicability.SelectedIndex = Product.Architecture.Equals("21") ? 2 : 1;
            // Evaluates to true when DisregardArchitecture equals "1" or when Architecture is not
            // "22"; it is false only when both conditions fail.
            bool toEnable = !(Product.DisregardArchitecture != "1") || !Product.Architecture.Equals("22");

            // Only the radio items whose values match these two strings are enabled or disabled;
            // all other items keep their current state.
            List<string> items = new List<string> { "only32", "both32and64" };

            // ToList takes a copy of the matching items before their Enabled flags are changed in
            // the loop.
            foreach (RadioGroupItem item in systemApplicability.Properties.Items.Where(x => items.Contains(x.Value.ToString())).ToList())
            {
                item.Enabled = toEnable;
            }
        }

        private IEnumerable<FilePathToInclude> GetFilePathsToInclude()
        {
            // A product with no file name gives an empty list; otherwise the list holds one entry
            // for that file name with a fixed description.
            if (string.IsNullOrEmpty(Product.Filename))
            {
                return new List<FilePathToInclude>();
            }
            else
            {
                return new List<FilePathToInclude> { new FilePathToInclude(Product.Filename, "To be dynamically downloaded") };
            }
        }

        /// <summary>
        /// The handler is async void, so the wizard reads e.Cancel and e.Page as soon as the code
        /// reaches its first await; every redirect or cancel below is therefore set before any
        /// await is reached.
        /// </summary>
        private async void PatchWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            Logger.Info("=========================================================");
            Logger.Info("PatchWizard_SelectedPageChanging EVENT TRIGGERED");
            Logger.Info($"  Direction: {e.Direction}");
            Logger.Info($"  e.Page.Name: {e.Page.Name}");
            Logger.Info($"  SelectedPage.Name: {vpmPatchWizard.SelectedPage?.Name ?? "NULL"}");
            Logger.Info("=========================================================");
        
            // e.Page is the target page. Moving back to the package contents page is cancelled and
            // replaced by a jump to the configuration page, so going back from the page after
            // package contents skips it.
            if (e.Direction.Equals(Direction.Backward) && e.Page.Name.Equals("wizardPagePackageContents"))
            {
                e.Cancel = true;
                vpmPatchWizard.SelectedPage = wizardPageConfiguration;
                return;
            }

            // Save Intune assignments or ConfigMgr deployments when navigating backward to connection details page
            if (e.Direction.Equals(Direction.Backward) &&
                     e.Page.Name.Equals("wizardPageConnectionDetails") &&
                     manageAssignmentValue &&
                     (GetSelectedIntuneConnections().Count > 0 || GetSelectedConfigMgrConnections().Count > 0) &&
                     wizardPageManageAssignments.Controls.Count > 0)
            {
                // Intune takes priority here, so when both types are selected only the Intune
                // control is saved; the forward save near the completion page checks ConfigMgr
                // first instead.
                if (GetSelectedIntuneConnections().Count > 0)
                {
                    // The Intune control is taken as the first control on the page, while the
                    // ConfigMgr control is found by type.
                    var intuneUserControl = wizardPageManageAssignments.Controls[0] as Welrotec.PatchPublisher.Views.DistributionSystems.Intune.IntuneAssignmentsUserControl;
                    var assignmentDetails = PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneUserControl);
                    ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(assignmentDetails);
                }
                else if (GetSelectedConfigMgrConnections().Count > 0)
                {
                    // Save SCCM deployment on backward navigation
                    var sccmControl = wizardPageManageAssignments.Controls.OfType<Welrotec.PatchPublisher.Views.DistributionSystems.SCCM.SCCMDeploymentsUserControl>().FirstOrDefault();
                    if (sccmControl != null)
                    {
                        // Stores the deployment shown for the current connection before the page
                        // is left, so it is kept if the user comes forward again.
                        sccmControl.SaveCurrentConnection();
                        Logger.Info("VpmPatchWizardForm - Saved SCCM deployment(s) on backward navigation");
                    }
                }
            }

            // When Manage Assignments is set to No, moving back into the assignments page is
            // cancelled and the wizard jumps straight to connection details, because forward
            // navigation also skips that page in this case.
            if (e.Direction.Equals(Direction.Backward) && e.Page.Name.Equals("wizardPageManageAssignments") && manageAssignmentValue == false)
            {
                // Cancel backward navigation to Manage Assignments page if radio button is set to "No"
                e.Cancel = true;

                // If manage assignment is false, navigate to connection details page
                if (manageAssignmentValue == false)
                {
                    vpmPatchWizard.SelectedPage = wizardPageConnectionDetails;
                }
            }
            // Check if either connection type is selected
            else if (e.Direction.Equals(Direction.Backward) && e.Page.Name.Equals("wizardPageManageAssignments") &&
                    GetSelectedIntuneConnections().Count == 0 && GetSelectedConfigMgrConnections().Count == 0)
            {
                // If no distribution connections are selected, redirect to connection details page
                e.Cancel = true;
                // Moving back into the assignments page when no Intune or ConfigMgr connection is
                // checked also lands on connection details, matching the forward skip.
                vpmPatchWizard.SelectedPage = wizardPageConnectionDetails;
            }
         
            else if (e.Direction.Equals(Direction.Forward)&& !Product.Type.In(ConstantValues.PKGPackage, ConstantValues.DMGPackage))
            {
                // Determine if we're navigating forward from Connection Details Page
                Logger.Info("========== PageChanging Direction.Forward START ==========");
                Logger.Info($"  e.Page.Name (target): {e.Page.Name}");
                Logger.Info($"  SelectedPage.Name (current): {vpmPatchWizard.SelectedPage?.Name ?? "NULL"}");
                Logger.Info($"  Product.Type: {Product.Type}");
                Logger.Info($"  PKGPackage: {ConstantValues.PKGPackage}, DMGPackage: {ConstantValues.DMGPackage}");

                // SelectedPage is still the page being left while this event runs, so this
                // condition means moving forward from connection details to the assignments page.
                if (vpmPatchWizard.SelectedPage?.Name == "wizardPageConnectionDetails" &&
                    e.Page.Name == "wizardPageManageAssignments")
                {
                    // Ensure connections are loaded
                    if (connections == null || connections.Count == 0)
                    {
                        Logger.Info("PageChanging - Connections not loaded, loading now...");
                        // Loads connections before the checks below; without it, both GetSelected
                        // methods would return empty lists and the assignments page would be
                        // skipped.
                        LoadDistributionConnections();
                    }

                    int selectedIntuneCount = GetSelectedIntuneConnections().Count;
                    int selectedConfigMgrCount = GetSelectedConfigMgrConnections().Count;
                    Logger.Info($"PageChanging Forward from ConnectionDetails - Intune: {selectedIntuneCount}, ConfigMgr: {selectedConfigMgrCount}, ManageAssignments: {manageAssignmentValue}");

                    Logger.Info($"PageChanging - VALIDATION CHECK: manageAssignmentValue={manageAssignmentValue}, configMgrCount={selectedConfigMgrCount}, intuneCount={selectedIntuneCount}");
                    Logger.Info($"PageChanging - Condition check result: {manageAssignmentValue && selectedConfigMgrCount > 0 && selectedIntuneCount > 0}");

                    // Managing assignments is allowed for only one connection type at a time; for
                    // example, one Intune and one ConfigMgr connection checked with Manage set to
                    // Yes is rejected here.
                    if (manageAssignmentValue && selectedConfigMgrCount > 0 && selectedIntuneCount > 0)
                    {
                        Logger.Info("PageChanging - MIXED SELECTION DETECTED: ConfigMgr + Intune with ManageAssignments enabled");
                        XtraMessageBox.Show(
                            "Cannot select ConfigMgr together with Intune connection types when Manage Assignments/Deployments set to Yes.\n" +"To proceed, select only ConfigMgr connections or only Intune connections, or set Manage Assignments/Deployments to No to allow mixed selections.",
                            "Invalid Connection Selection for Managed Deployments",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);

                        // Auto-uncheck conflicting connections before cancelling navigation
                        UncheckConflictingConnections();

                        // Navigation is cancelled after the modal message closes and the
                        // conflicting connections are unchecked, so the user stays on connection
                        // details and sees the changed selection.
                        e.Cancel = true; // Don't move to Manage Assignments page
                        Logger.Info("PageChanging - Navigation CANCELLED due to mixed ConfigMgr + Intune selection");
                        return;
                    }
                    else if (!manageAssignmentValue)
                    {
                        // The event args are passed on, and a false result ends the handler with
                        // e.Page still set to the assignments page.
                        if (!ValidateCheckedConnections(e))
                        {
                            // Error already shown, stay on current page
                            return;
                        }

                        // manageAssignmentValue should be false when we reach here - clear all deployment data
                        Logger.Info("PageChanging - Manage Deployments = No, clearing any existing deployment data");
                        // Clears deployments saved on earlier visits to the assignments page, so
                        // that none remain after Manage is switched to No.
                        ManageSCCMDeploymentsList.ClearDeploymentsList();

                        // Changing the target page instead of cancelling moves the wizard straight
                        // to completion and skips the assignments page.
                        e.Page = completionWizardPage;
                    }
                    else if (selectedIntuneCount == 0 && selectedConfigMgrCount == 0)
                    {
                        // No deployment connections selected, skip manage assignments page
                        Logger.Info("PageChanging - No Intune or ConfigMgr connections, skipping manage assignments page");
                        // With Manage set to Yes but no Intune or ConfigMgr connection checked,
                        // there is nothing to assign, so old deployments are cleared and the
                        // assignments page is skipped.
                        ManageSCCMDeploymentsList.ClearDeploymentsList();
                        e.Page = completionWizardPage;
                    }
                    else
                    {
                        // Manage Assignments = Yes and we have Intune or ConfigMgr connections
                        Logger.Info("=================================================================");
                        Logger.Info("======= PageChanging - ENTERING Manage Assignments page =========");
                        Logger.Info("======= Calling LoadPage7() to create SCCM controls =============");
                        Logger.Info("=================================================================");

                        // Update page title before loading
                        UpdateWizardPageTitle();

                        // The title is updated first so that the page has its final title when
                        // LoadPage7 fills it.
                        LoadPage7();
                    }
                }
                else if (e.Page.Name == "wizardPageManageAssignments" &&
                         GetSelectedIntuneConnections().Count == 0 &&
                         GetSelectedConfigMgrConnections().Count == 0)
                {
                    // No Intune or ConfigMgr connections selected, skip Manage Assignments page
                    e.Page = completionWizardPage;
                }
                // If we're leaving the Management Assignment page and going to Completion page, save the deployment data
                else if (vpmPatchWizard.SelectedPage?.Name == "wizardPageManageAssignments" &&
                         e.Page.Name == "completionWizardPage")
                {
                    // Leaving the assignments page forward is the point where its data is stored;
                    // without this block, edits made on the page would be lost.
                    Logger.Info("PageChanging - Moving FORWARD FROM Management Assignment page TO Completion page, saving deployment data");
                    Logger.Info($"PageChanging - Current manageAssignmentValue (from radio button): {manageAssignmentValue}");

                    // ConfigMgr is checked before Intune here, the reverse of the backward save.
                    if (GetSelectedConfigMgrConnections().Count > 0 && wizardPageManageAssignments.Controls.Count > 0)
                    {
                        var sccmUserControl = wizardPageManageAssignments.Controls.OfType<SCCMDeploymentsUserControl>()
                            .FirstOrDefault();

                        if (sccmUserControl != null)
                        {
                            // Validate SCCM deployment selections before saving/navigating
                            if (!ValidateConfigMgrDeploymentSelections(sccmUserControl, e))
                            {
                                // A failed check ends the handler without saving, leaving e as the
                                // validation method set it.
                                return;
                            }

                            Logger.Info($"PageChanging - Calling SaveConfiguration() which will apply ManageDeployments={manageAssignmentValue}");
                            // SaveConfiguration runs before SaveCurrentConnection, and the log
                            // above ties it to applying the current Manage value.
                            sccmUserControl.SaveConfiguration();

                            // Save the current connection's deployment
                            Logger.Info("PageChanging - Saving current connection deployment");
                            // Stores the deployment for the connection shown in the control, so
                            // the list read next includes it.
                            sccmUserControl.SaveCurrentConnection();

                            // Debug: Log all deployments stored
                            var allDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
                            Logger.Info($"PageChanging - Total SCCM deployments in list: {allDeployments.Count}");
                            foreach (var dep in allDeployments)
                            {
                                Logger.Info($"PageChanging - Deployment: ConnectionId={dep.ConnectionId}, ConnectionName='{dep.ConnectionName}', Collection={dep.CollectionName}");
                            }
                        }
                        else
                        {
                            Logger.Info("PageChanging - SCCMDeploymentsUserControl not found in page controls");
                        }
                    }
                    else if (GetSelectedIntuneConnections().Count > 0 && wizardPageManageAssignments.Controls.Count > 0)
                    {
                        // Save Intune assignments when navigating to completion page
                        var intuneAssignmentsUserControl = wizardPageManageAssignments.Controls[0] as Welrotec.PatchPublisher.Views.DistributionSystems.Intune.IntuneAssignmentsUserControl;
                        // The as-cast yields null when the first control is some other type, and
                        // in that case nothing is saved.
                        if (intuneAssignmentsUserControl != null)
                        {
                            var assignmentDetails = PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneAssignmentsUserControl);
                            ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(assignmentDetails);
                            Logger.Info("PageChanging - Saved Intune assignments");
                        }
                    }
                }
                else
                {
                    // For every other forward move, the target page is filled before it is shown;
                    // the awaited loaders run after the event has already returned to the wizard.
                    switch (e.Page.Name)
                    {
                        case "wizardPageConfiguration":
                            await LoadPage1();
                            break;
                        case "wizardPagePackageContents":
                            await LoadPage2();
                            break;
                        case "wizardPagePaths":
                            await LoadPage3();
                            break;
                        case "wizardPageRules":
                            // Connections are loaded on the move to the rules page, so they are
                            // ready when connection details and the manage-assignment checks need
                            // them.
                            LoadPage4();
                            LoadDistributionConnections();
                            break;

                        case "wizardPageConnectionDetails":
                            LoadPage6();
                            break;

                        case "wizardPageManageAssignments":
                            {
                              // The checked connections are validated before the assignments page
                              // is built; on failure LoadPage7 is never called.
                              if(!ValidateCheckedConnections(e))
                              {
                                //Error already shown, stay on current page
                                return;
                              }
                            }
                            LoadPage7();
                            break;

                        default:
                            // Any target page without its own case, including completion, gets
                            // LoadPage5.
                            LoadPage5();
                            break;
                    }
                }
            }
            else if (Product.Type.In(ConstantValues.PKGPackage, ConstantValues.DMGPackage))
            {
                // PKG and DMG products use a shorter route: configuration, then package contents,
                // then completion.
                switch (e.Direction)
                {
                    case Direction.Forward:
                        switch (e.Page.Name)
                        {
                            case "wizardPageConfiguration":
                                await LoadPage1();
                                break;
                            case "wizardPagePackageContents":
                                await LoadPage2();
                                break;
                            // Any forward move past package contents calls LoadPage5 and then
                            // sends the wizard straight to completion.
                            default:
                                LoadPage5();
                                e.Page = completionWizardPage;
                                break;
                        }
                        break;
                    default:
                        // PrevPage is the page being left; for pages not listed here the move goes
                        // ahead with no extra loading.
                        switch (e.PrevPage.Name)
                        {
                            case "wizardPagePackageContents":
                                await LoadPage1();
                                break;
                            case "completionWizardPage":
                                // The target is changed to package contents before the await, so
                                // the wizard uses it; going back from completion therefore skips
                                // the pages that PKG and DMG products never visit.
                                e.Page = wizardPagePackageContents;
                                await LoadPage2();
                                break;
                        }
                        break;
                }
            }
        }
    }
}
