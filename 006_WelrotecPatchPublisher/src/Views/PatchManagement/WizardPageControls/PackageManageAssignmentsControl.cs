/*
 * Acts as a wizard page that builds its content from the connections selected in
 * packageConnectionControl: if any Intune connection is chosen it hosts an
 * IntuneAssignmentsUserControl, otherwise with ConfigMgr connections an
 * SCCMDeploymentsUserControl, otherwise a prompt label. The nested controls report edits back
 * through the SaveIntuneAssignmentGroups and SaveSccmDeploymentConfiguration callbacks passed to
 * their constructors. SaveDeploymentData, SaveIntuneAssignmentData and
 * ValidateConfigMgrDeploymentSelections look up the nested control among this control's direct
 * children, so LoadControlData has to run first; before that they find nothing and do nothing.
 * Saved data goes into the static ManageSCCMDeploymentsList and ManageIntuneAssignmentsList, which
 * are shared outside this instance.
 */
namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils.Layout;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using Welrotec.PatchPublisher.API.Distribution;
    using Welrotec.PatchPublisher.Controls.Core;
    using Welrotec.PatchPublisher.Core;
    using Welrotec.PatchPublisher.Core.Model.Intune;
    using Welrotec.PatchPublisher.Core.Model.Patch;
    using Welrotec.PatchPublisher.Core.Model.Patch.Template;
    using Welrotec.PatchPublisher.Core.Model.SCCM;
    using Welrotec.PatchPublisher.Core.Model.SPS;
    using Welrotec.PatchPublisher.Core.Settings;
    using Welrotec.PatchPublisher.Logging;
    using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
    using Welrotec.PatchPublisher.Services;
    using Welrotec.PatchPublisher.Views;
    using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
    using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
    using Welrotec.PatchPublisher.Views.PatchManagement.Output;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Logging = Welrotec.PatchPublisher.Logging;

    /// <summary>
    /// Description: This is a wizard user control class for user interface creation	 
    /// </summary>
    public class PackageManageAssignmentsControl : XtraUserControl, IWizardPageControl
    {
        /// <summary>
        /// Dependencies handed in by the constructor; the page keeps them and passes several of
        /// them on to whichever nested control LoadControlData creates.
        /// </summary>
        private readonly PatchUIHelper uiHelper;
        private readonly PackageConnectionControl packageConnectionControl;
        private readonly IMessageBoxService messageboxService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private readonly IDistributionService distributionService;
        /// <summary>
        /// Set only by LoadControlData when Intune connections are selected; it stays null on the
        /// ConfigMgr-only and no-connection paths.
        /// </summary>
        private IntuneAssignmentsUserControl intuneAssignmentsUserControl;
        /// <summary>
        /// Set only on the ConfigMgr path of LoadControlData, and only when there is no Intune
        /// connection, because the Intune branch is checked first.
        /// </summary>
        private SCCMDeploymentsUserControl sccmDeploymentsUserControl;
        private readonly IProgress<ProgressData> progress;
        private Action<PublishType, Action<ProgressData>> ActionPublish;
        private List<IntuneAssignmentsModel> intuneConnectionsAssignmentsList;
        /// <summary>
        /// Holds the last configuration received through SaveSccmDeploymentConfiguration; it is
        /// null until the nested SCCM control first calls that callback.
        /// </summary>
        private DeploymentConfiguration sccmDeploymentConfiguration;

        /// <summary>
        /// Gets or sets Package Type
        /// </summary>
        public SpsPackageType PackageType { get; set; }

        /// <summary>
        /// Gets or sets Template Details
        /// </summary>
        public SpsTemplateInfo TemplateInfo { get; set; }

        /// <summary>
        /// Gets or sets Service/Manager Login Information
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }

        /// <summary>
        /// Constructor Overload
        /// </summary>
        /// <param name="packageType">Package Type</param>
        /// <param name="uiHelper"> PatchUiHelper</param>
        /// <param name="templateInfo">Template Information of Selected Product Objects</param>
        /// <param name="packageConnectionControl">Package Connection Control</param>
        public PackageManageAssignmentsControl(
            SpsPackageType packageType, 
            PatchUIHelper uiHelper, 
            SpsTemplateInfo templateInfo, 
            PackageConnectionControl packageConnectionControl, 
            IMessageBoxService messageboxService, 
            IMessagePublisher messagePublisher, 
            IPatchPublisherSettings toolSettings, 
            IDistributionService distributionService,
            IProgress<ProgressData> progress,
            Action<PublishType, Action<ProgressData>> actionPublish)
        {
            // Runs before the fields are assigned, so the designer-built children exist before any
            // later Controls.Clear in LoadControlData removes them.
            InitializeComponent();
            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.messagePublisher = messagePublisher;
            this.patchPublisherSettings = toolSettings;
            this.distributionService = distributionService;
            this.progress = progress;
            this.TemplateInfo = templateInfo;
           
            // Every load, save and validate method reads the selected connections from this
            // control at call time, so they follow its current state rather than a copy taken
            // here.
            this.packageConnectionControl = packageConnectionControl;
            this.PackageType = packageType;
            this.ActionPublish = actionPublish;
        }

        /// <summary>
        /// Loads the control data
        /// </summary>
        public async Task<bool> LoadControlData<T>(T product)
        {
            // Failures outside the nested ConfigMgr try are logged here and then rethrown, so the
            // caller still sees them.
            try
            {
                // Create and show Cursor Wait 
                using (new CursorWait())
                {
                    // Always clear controls first (critical for ConfigMgr-only connections)
                    this.Controls.Clear();

                    // Check for Intune and ConfigMgr connections
                    List<SvmConnection> intuneConnections = this.packageConnectionControl.GetSelectedIntuneConnections();
                    // Both lists are read, but only one branch below runs, so at most one kind of
                    // nested control is ever hosted.
                    List<SvmConnection> configMgrConnections = this.packageConnectionControl.GetSelectedConfigMgrConnections();

                    // Intune wins when both kinds are selected: with 2 Intune and 1 ConfigMgr
                    // connection only the Intune control is built, and SaveDeploymentData later
                    // finds no SCCMDeploymentsUserControl and only logs that.
                    if (intuneConnections.Count > 0)
                    {
                        // Load Intune assignment UI
                        List<ActionType> availableActions = new List<ActionType> { ActionType.Available, ActionType.Required, ActionType.Uninstall };
                        // SaveIntuneAssignmentGroups is passed as the callback, so the nested
                        // control pushes group edits straight into ManageIntuneAssignmentsList;
                        // the user may pick among Available, Required and Uninstall.
                        this.intuneAssignmentsUserControl = new IntuneAssignmentsUserControl(this.packageConnectionControl.GetCheckedComboBoxConnectionsValues(), availableActions, this.messagePublisher, this.messageboxService, this.patchPublisherSettings, this.distributionService, this.SaveIntuneAssignmentGroups);
                        this.intuneAssignmentsUserControl.Dock = DockStyle.Fill;
                        this.intuneAssignmentsUserControl.Location = new Point(0, 0);
                        this.Controls.Add(this.intuneAssignmentsUserControl);

                        // Auto-select first item in the intune connections combobox to trigger load event per connection
                        ComboBoxEdit intuneComboBoxEdit = this.intuneAssignmentsUserControl.Controls.OfType<ComboBoxEdit>().FirstOrDefault();
                        // OfType searches only the nested control's direct children, so a combo
                        // placed deeper inside it is not found and no connection gets
                        // auto-selected.
                        if (intuneComboBoxEdit != null && intuneComboBoxEdit.Properties.Items.Count > 0)
                        {
                            // Picking index 0 makes the first connection's data load without any
                            // user action.
                            intuneComboBoxEdit.SelectedIndex = 0;
                        }
                    }
                    else if (configMgrConnections.Count > 0)
                    {
                        // Load ConfigMgr deployment UI
                        Logging.Logging.Logger.Info($"LoadControlData - ConfigMgr connections found: {configMgrConnections.Count}");

                        // A failure while creating the SCCM control is caught here and shown on
                        // the page, so it never reaches the outer catch and LoadControlData still
                        // returns true.
                        try
                        {
                            Logging.Logging.Logger.Info("LoadControlData - Creating SCCMDeploymentsUserControl with multi-connection support...");
                            // Pass the list of ConfigMgr connections for multi-connection deployment
                            this.sccmDeploymentsUserControl = new SCCMDeploymentsUserControl(configMgrConnections, this.patchPublisherSettings, this.SaveSccmDeploymentConfiguration);
                            this.sccmDeploymentsUserControl.Dock = DockStyle.Fill;
                            this.sccmDeploymentsUserControl.Location = new Point(0, 0);
                            this.Controls.Add(this.sccmDeploymentsUserControl);
                            Logging.Logging.Logger.Info($"LoadControlData - SCCMDeploymentsUserControl added to control, Controls.Count={this.Controls.Count}");

                            // Auto-select first connection in multi-connection selector to load content
                            ComboBoxEdit sccmComboBoxEdit = this.sccmDeploymentsUserControl.Controls.OfType<ComboBoxEdit>().FirstOrDefault();
                            // An empty connection list in the combo leaves nothing selected, and
                            // the page then shows the control without loaded content.
                            if (sccmComboBoxEdit != null && sccmComboBoxEdit.Properties.Items.Count > 0)
                            {
                                sccmComboBoxEdit.SelectedIndex = 0;
                                Logging.Logging.Logger.Info("LoadControlData - Auto-selected first connection at index 0");
                            }
                            else
                            {
                                Logging.Logging.Logger.Info("LoadControlData - ComboBox not found or has no items");
                            }
                        }
                        catch (FileNotFoundException fnfEx)
                        {
                            Logging.Logging.Logger.Error($"LoadControlData - Plugin DLL not found: {fnfEx.Message}");
                            // FusionLog holds the assembly binding log when the runtime provides
                            // one; it may be empty.
                            Logging.Logging.Logger.Error($"LoadControlData - FusionLog: {fnfEx.FusionLog}");

                            // Show safe error message to user
                            Label errorLabel = new Label
                            {
                                Text = $"ConfigManagerPlugin.dll could not be loaded.\n\n" +
                                       $"The plugin DLL may not be in the application's search path.\n" +
                                       $"Please ensure ConfigManagerPlugin.dll is in the 'plugins' folder next to the executable.\n\n" +
                                       $"Error: {fnfEx.Message}",
                                Dock = DockStyle.Fill,
                                TextAlign = ContentAlignment.MiddleCenter,
                                Font = new Font("Segoe UI", 9, FontStyle.Regular),
                                ForeColor = Color.Red
                            };
                            // The label fills the page in place of the deployment control, so the
                            // user sees the load error instead of an empty page.
                            this.Controls.Add(errorLabel);
                        }
                        catch (Exception sccmEx)
                        {
                            Logging.Logging.Logger.Error($"LoadControlData - Exception creating SCCMDeploymentsUserControl: {sccmEx.Message}");
                            Logging.Logging.Logger.LogException(sccmEx);

                            // Show error message to user instead of crashing
                            Label errorLabel = new Label
                            {
                                Text = $"Error loading ConfigMgr deployment UI:\n\n{sccmEx.Message}",
                                Dock = DockStyle.Fill,
                                TextAlign = ContentAlignment.MiddleCenter,
                                Font = new Font("Segoe UI", 9, FontStyle.Regular),
                                ForeColor = Color.Red
                            };
                            // The page stays usable after any other exception, and later lookups
                            // for SCCMDeploymentsUserControl simply find none.
                            this.Controls.Add(errorLabel);
                        }
                    }
                    else
                    {
                        // No connections selected - add message
                        Logging.Logging.Logger.Info("LoadControlData - No connections selected, adding message label");
                        // Shown when neither list has entries, so the page is not left blank.
                        Label noConnectionsLabel = new Label
                        {
                            Text = "Please select at least one Intune or ConfigMgr connection from the previous page.",
                            Dock = DockStyle.Fill,
                            TextAlign = ContentAlignment.MiddleCenter,
                            Font = new Font("Segoe UI", 10, FontStyle.Regular)
                        };
                        this.Controls.Add(noConnectionsLabel);
                    }
                }
                // True is returned on every path that does not throw, including the error-label
                // and no-connection paths, so it does not signal that a nested control was built.
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"LoadControlData - Exception: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // A bare throw keeps the original stack trace.
                throw; // Re-throw to propagate the error
            }
        }

        /// <summary>
        /// Saves the Intune Assignment Groups
        /// </summary>
        /// <param name="intuneAssignments"></param>
        public void SaveIntuneAssignmentGroups(List<IntuneAssignments> intuneAssignments)
        {
            // Only forwards the list to the shared static store; this control keeps no copy of it.
            ManageIntuneAssignmentsList.UpdateListWithIntuneAssignments(intuneAssignments);
        }

        /// <summary>
        /// Saves the SCCM DeploymentConfigurationinto the list
        /// </summary>
        /// <param name="config"></param>
        public void SaveSccmDeploymentConfiguration(DeploymentConfiguration config)
        {
            // Set the ManageDeployments flag from packageConnectionControl
            config.ManageDeployments = this.packageConnectionControl.manageAssignmentValue;
            // Only the latest configuration is kept; each callback replaces the previous one, and
            // GetSccmDeploymentConfiguration returns null until the first call.
            this.sccmDeploymentConfiguration = config;
            Logging.Logging.Logger.Info($"SaveSccmDeploymentConfiguration - ManageDeployments set to {config.ManageDeployments}");
        }
      
        /// <summary>
        /// Gets the Sccm Deployment configuration
        /// </summary>
        /// <returns></returns>
        public DeploymentConfiguration GetSccmDeploymentConfiguration()
        {
            return this.sccmDeploymentConfiguration;
        }

        /// <summary>
        /// Save the Manage Assignment Deployment Data 
        /// </summary>
        /// <returns></returns>
        public void SaveDeploymentData()
        {
            // Check if there are any ConfigMgr deployment connections selected
            if (this.packageConnectionControl.GetSelectedConfigMgrConnections().Count > 0)
            {
                // The nested control is only present after LoadControlData has run on the
                // ConfigMgr branch.
                if (this.Controls.Count > 0)
                {
                    SCCMDeploymentsUserControl sccmDeploymentUserControl = this.Controls.OfType<SCCMDeploymentsUserControl>().FirstOrDefault();
                    // SaveConfiguration runs before the loop so the edits for the connection shown
                    // right now reach the cache that GetDeploymentModel then reads for every
                    // connection, not only the visible one.
                    if (sccmDeploymentUserControl != null)
                    {
                        // Save current UI configuration to cache first
                        sccmDeploymentUserControl.SaveConfiguration();

                        // Get all selected ConfigMgr connections
                        List<SvmConnection> selectedConfigMgrConnections = this.packageConnectionControl.GetSelectedConfigMgrConnections();

                        // Each selected connection yields one model; for a connection listed as
                        // "Site A ( ConfigMgr )" the name passed on is "Site A", and
                        // AddOrUpdateDeployment replaces an existing entry rather than adding a
                        // second one.
                        Logging.Logging.Logger.Info($"SaveDeploymentData - Found {selectedConfigMgrConnections.Count} ConfigMgr connection(s) to process");

                        // Iterate through ALL connections from cache and save their configurations
                        foreach (SvmConnection connection in selectedConfigMgrConnections)
                        {
                            // Get deployment model from multi-connection cache (preserves all connections' configurations),
                            // named as in the settings file, without the list's "( ConfigMgr )" suffix
                            SCCMDeploymentModel deploymentModel = sccmDeploymentUserControl.GetDeploymentModel(connection.ConnectionId, connection.ConnectionName.Replace("( ConfigMgr )", "").Trim());

                            // Save this connection's configuration
                            ManageSCCMDeploymentsList.AddOrUpdateDeployment(deploymentModel);

                            // The model is logged through its string form, whatever that type's
                            // ToString produces.
                            Logging.Logging.Logger.Info($"SaveDeploymentData - Saved deployment for connection {connection.ConnectionId}: {deploymentModel}");
                        }

                        // The count covers the whole shared list, which can include deployments
                        // stored before this call and not only the ones just saved.
                        Logging.Logging.Logger.Info($"SaveDeploymentData - Total SCCM deployments in list: {ManageSCCMDeploymentsList.GetAllDeployments().Count}");
                    }
                    else
                    {
                        Logging.Logging.Logger.Info("SaveDeploymentData - SCCMDeploymentsUserControl not found in page controls");
                    }
                }
            }
        }

        /// <summary>
        /// Save the Manage Assignment Deployment Data 
        /// </summary>
        /// <returns></returns>
        public void SaveIntuneAssignmentData()
        {
            // Check if there are any deployment connections
            if (this.packageConnectionControl.GetSelectedIntuneConnections().Count > 0)
            {
                // Nothing is saved when LoadControlData has not run or when this page holds only a
                // label.
                if (this.Controls.Count > 0)
                {
                    IntuneAssignmentsUserControl intuneAssignmentsUserControl = this.Controls.OfType<IntuneAssignmentsUserControl>().FirstOrDefault();
                    if (intuneAssignmentsUserControl != null)
                    {
                        // GetIntuneAssignmentsDetails reads the current selections from the nested
                        // control, and the result is added to or updated in the shared assignment
                        // list.
                        ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(PackageConfigurationsHelper.GetIntuneAssignmentsDetails(intuneAssignmentsUserControl));
                        Logging.Logging.Logger.Info("SaveIntuneAssignmentData - Saved Intune assignments");
                    }
                }
            }
        }

        /// <summary>
        /// Validates ConfigMgr deployment collection and distribution selections
        /// </summary>
        /// <returns>True if validation passes or no ConfigMgr connections selected, false if invalid config</returns>
        public bool ValidateConfigMgrDeploymentSelections()
        {
            // Any exception inside is logged and treated as a pass, so a validation error never
            // stops the wizard.
            try
            {
                Logging.Logging.Logger.Info("PackageManageAssignmentsControl - ValidateConfigMgrDeploymentSelections started");

                // Only validate if ConfigMgr connections are selected
                if (this.packageConnectionControl.GetSelectedConfigMgrConnections().Count > 0)
                {
                    if (this.Controls.Count > 0)
                    {
                        // Get the ConfigMgr deployment user control
                        SCCMDeploymentsUserControl sccmDeploymentUserControl = this.Controls.OfType<SCCMDeploymentsUserControl>().FirstOrDefault();
                        if (sccmDeploymentUserControl != null)
                        {
                            // Call public method to get current deployment configuration
                            var deploymentConfig = sccmDeploymentUserControl.DeploymentConfiguration;
                            // No configuration means nothing has been selected yet, and that is
                            // allowed.
                            if (deploymentConfig == null)
                            {
                                Logging.Logging.Logger.Info("PackageManageAssignmentsControl - Deployment config is null, validation passed");
                                return true;
                            }

                            // Only a non-empty collection name counts; null and "" both mean no
                            // collection was chosen.
                            bool hasCollection = !string.IsNullOrEmpty(deploymentConfig.SelectedCollectionName);
                            // Either list is enough on its own. Example: collection "All
                            // Desktops", 0 points, null groups gives hasCollection true and
                            // hasDistribution false, which fails; an empty collection name passes
                            // whatever the lists hold.
                            bool hasDistribution = (deploymentConfig.SelectedDistributionPoints != null && deploymentConfig.SelectedDistributionPoints.Count > 0) ||
                                                   (deploymentConfig.SelectedDistributionGroups != null && deploymentConfig.SelectedDistributionGroups.Count > 0);

                            Logging.Logging.Logger.Info($"PackageManageAssignmentsControl - Validation: HasCollection={hasCollection}, HasDistribution={hasDistribution}");

                            // If collection is selected, distribution point or group must also be selected
                            if (hasCollection && !hasDistribution)
                            {
                                Logging.Logging.Logger.Info("PackageManageAssignmentsControl - Validation FAILED: Collection selected but no distribution points/groups");
                                // The message box is modal, so the wizard waits here until the
                                // user closes it.
                                XtraMessageBox.Show("Distribution Point/Groups cannot be empty. Please select at least one distribution point.",
                                    "Invalid Configuration Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false; // Stop the wizard
                            }
                        }
                    }
                }

                Logging.Logging.Logger.Info("PackageManageAssignmentsControl - Validation PASSED");
                // Also reached when there are no ConfigMgr connections or the nested control is
                // missing, so those cases pass.
                return true; // Allow wizard to continue
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in ValidateConfigMgrDeploymentSelections: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);

                // On error, allow wizard to continue but log the issue
                return true;
            }
        }

        /// <summary>
        /// Final Validation of User Inputs
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<bool, string> ValidateControl()
        {
            KeyValuePair<bool, string> validationResult;

            // Every call returns true with an empty message; checks for this page are done in
            // ValidateConfigMgrDeploymentSelections.
            validationResult = new KeyValuePair<bool, string>(true, string.Empty);
           
            return validationResult;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when Dispose is called with disposing true and it
            // exists; base.Dispose then handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PackageManageAssignmentsControl));
            this.layoutControl5 = new DevExpress.XtraLayout.LayoutControl();
            this.tablePanel27 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel26 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel25 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel29 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel18 = new DevExpress.Utils.Layout.StackPanel();
            this.layoutControlPage5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).BeginInit();
            this.layoutControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).BeginInit();
            this.tablePanel29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl5
            // 
            this.layoutControl5.Controls.Add(this.tablePanel27);
            this.layoutControl5.Controls.Add(this.tablePanel26);
            this.layoutControl5.Controls.Add(this.tablePanel25);
            this.layoutControl5.Controls.Add(this.tablePanel29);
            this.layoutControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl5.Location = new System.Drawing.Point(0, 0);
            this.layoutControl5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl5.Name = "layoutControl5";
            this.layoutControl5.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1071, 369, 812, 500);
            this.layoutControl5.Root = this.layoutControlPage5;
            this.layoutControl5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControl5.TabIndex = 13;
            this.layoutControl5.Text = "layoutControl5";
            // 
            // tablePanel27
            // 
            this.tablePanel27.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51.51F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8.49F)});
            this.tablePanel27.Location = new System.Drawing.Point(2, 544);
            this.tablePanel27.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel27.Name = "tablePanel27";
            this.tablePanel27.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel27.Size = new System.Drawing.Size(1007, 154);
            this.tablePanel27.TabIndex = 97;
            // 
            // tablePanel26
            // 
            this.tablePanel26.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel26.Location = new System.Drawing.Point(2, 216);
            this.tablePanel26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel26.Name = "tablePanel26";
            this.tablePanel26.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel26.Size = new System.Drawing.Size(1007, 324);
            this.tablePanel26.TabIndex = 97;
            // 
            // tablePanel25
            // 
            this.tablePanel25.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 22.64F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel25.Location = new System.Drawing.Point(2, 70);
            this.tablePanel25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.Name = "tablePanel25";
            this.tablePanel25.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel25.Size = new System.Drawing.Size(1007, 142);
            this.tablePanel25.TabIndex = 96;
            this.tablePanel25.Visible = false;
            // 
            // tablePanel29
            // 
            this.tablePanel29.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 12.4F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 47.6F)});
            this.tablePanel29.Controls.Add(this.stackPanel18);
            this.tablePanel29.Location = new System.Drawing.Point(2, 2);
            this.tablePanel29.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel29.Name = "tablePanel29";
            this.tablePanel29.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel29.Size = new System.Drawing.Size(1007, 64);
            this.tablePanel29.TabIndex = 98;
            this.tablePanel29.SetColumn(this.stackPanel18, 0);
            this.stackPanel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.stackPanel18.Location = new System.Drawing.Point(2, 3);
            this.stackPanel18.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel18.Name = "stackPanel18";
            this.tablePanel29.SetRow(this.stackPanel18, 0);
            this.stackPanel18.Size = new System.Drawing.Size(204, 26);
            this.stackPanel18.TabIndex = 95;
            // 
            // layoutControlPage5
            // 
            this.layoutControlPage5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlPage5.GroupBordersVisible = false;
            this.layoutControlPage5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem23,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
            this.layoutControlPage5.Name = "Root";
            this.layoutControlPage5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControlPage5.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.tablePanel29;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(1011, 68);
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.tablePanel25;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 68);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(1011, 146);
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.tablePanel26;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 214);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(1011, 328);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.tablePanel27;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 542);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(1011, 158);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // PackageManageAssignmentsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "PackageManageAssignmentsControl";
            this.Size = new System.Drawing.Size(1011, 700);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).EndInit();
            this.layoutControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).EndInit();
            this.tablePanel29.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer layout fields built in InitializeComponent: the four layout items sit at y = 0,
        /// 68, 214 and 542 with heights 68, 146, 328 and 158, which add up to the 700-pixel page
        /// height, and tablePanel25 is hidden.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.Utils.Layout.TablePanel tablePanel27;
        private DevExpress.Utils.Layout.TablePanel tablePanel26;
        private DevExpress.Utils.Layout.TablePanel tablePanel25;
        private DevExpress.Utils.Layout.TablePanel tablePanel29;
        private DevExpress.Utils.Layout.StackPanel stackPanel18;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlPage5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;

        #endregion
    }
}
