/*
 * Shows a modal dialog where one SCCM deployment is chosen per ConfigMgr connection for a package
 * subscription, then handed to a caller-supplied callback. The constructor fills a dropdown with
 * connection names, and selecting the first entry fires the selection handler. That handler finds
 * the matching distribution system in the shared settings, loads its stored deployment from
 * ManageSCCMDeploymentsList into that system's DeploymentConfiguration, and hosts an
 * SCCMDeploymentsUserControl in a panel. On Save, the control's configuration is validated and
 * turned into a deployment model, older stored deployments for that connection are removed, and
 * the callback receives the resulting list.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    /// <summary>
    /// Modal form for managing SCCM deployments for package subscriptions
    /// Contains connection selector dropdown and the reusable SCCMDeploymentsUserControl
    /// </summary>
    public class SCCMDeploymentsSubscriptionForm : XtraForm
    {
        /// <summary>
        /// Kept in the same order as the dropdown items, so a dropdown index also indexes this
        /// list; LoadDeploymentControl and BtnSave_Click read ConnectionId this way.
        /// </summary>
        private readonly List<SvmConnection> _configMgrConnections;
        private readonly IPatchPublisherSettings _settings;
        private readonly Action<List<SCCMDeploymentModel>> _saveCallback;
        private readonly string _packageName;
        
        // UI Controls
        private ComboBoxEdit _connectionComboBox;
        /// <summary>
        /// Holds exactly one child at a time: either the deployment user control or a red error
        /// label.
        /// </summary>
        private Panel _deploymentPanel;
        private DevExpress.XtraEditors.SimpleButton _btnSave;
        private DevExpress.XtraEditors.SimpleButton _btnCancel;
        
        // Deployment UI control
        private SCCMDeploymentsUserControl _currentDeploymentControl;
        /// <summary>
        /// Holds the display name with the ConfigMgr suffix removed, not the raw ConnectionName
        /// from the list, and is used both for the settings lookup and as the saved model's
        /// ConnectionName.
        /// </summary>
        private string _selectedConnectionName;

        /// <summary>
        /// Throws ArgumentNullException when any of the first three arguments is null; a null
        /// packageName becomes empty, so the title is just "Manage SCCM Deployments".
        /// </summary>
        public SCCMDeploymentsSubscriptionForm(
            List<SvmConnection> configMgrConnections,
            IPatchPublisherSettings settings,
            Action<List<SCCMDeploymentModel>> saveCallback,
            string packageName)
        {
            _configMgrConnections = configMgrConnections ?? throw new ArgumentNullException(nameof(configMgrConnections));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _saveCallback = saveCallback ?? throw new ArgumentNullException(nameof(saveCallback));
            _packageName = packageName ?? string.Empty;
            
            // Must run before LoadConnectionComboBox, because the combo box and its
            // SelectedIndexChanged handler are created here; selecting index 0 afterwards then
            // loads the first connection's deployment UI during construction.
            InitializeComponent();
            LoadConnectionComboBox();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            // Form properties
            this.Text = string.IsNullOrEmpty(_packageName) 
                ? "Manage SCCM Deployments" 
                : $"Manage SCCM Deployments - {_packageName}";
            this.Size = new Size(900, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            
            // Connection label
            DevExpress.XtraEditors.LabelControl connectionLabel = new DevExpress.XtraEditors.LabelControl
            {
                Text = "Select ConfigMgr Connection:",
                Location = new Point(20, 20),
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None,
                Size = new Size(200, 20)
            };
            this.Controls.Add(connectionLabel);
            
            // Connection dropdown
            _connectionComboBox = new ComboBoxEdit
            {
                Location = new Point(220, 18),
                Size = new Size(300, 22)
            };
            _connectionComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            _connectionComboBox.SelectedIndexChanged += ConnectionComboBox_SelectedIndexChanged;
            this.Controls.Add(_connectionComboBox);
            
            // Deployment panel (container for deployment UI)
            _deploymentPanel = new Panel
            {
                Location = new Point(10, 60),
                Size = new Size(870, 450),
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle
            };
            this.Controls.Add(_deploymentPanel);
            
            // Save button
            _btnSave = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Save",
                Location = new Point(680, 525),
                Size = new Size(90, 30)
            };
            _btnSave.Click += BtnSave_Click;
            this.Controls.Add(_btnSave);
            
            // Cancel button
            _btnCancel = new DevExpress.XtraEditors.SimpleButton
            {
                Text = "Cancel",
                Location = new Point(780, 525),
                Size = new Size(90, 30)
            };
            _btnCancel.Click += BtnCancel_Click;
            this.Controls.Add(_btnCancel);
            
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds one dropdown item per connection, in list order, which keeps dropdown indices
        /// aligned with _configMgrConnections.
        /// </summary>
        private void LoadConnectionComboBox()
        {
            _connectionComboBox.Properties.Items.Clear();
            
            foreach (var connection in _configMgrConnections)
            {
                // Remove "( ConfigMgr )" suffix from connection name for better display
                string friendlyConnectionName = connection.ConnectionName.Replace(PatchPublisherSubscribeConstants.ConfigMgrConnection, "").Trim();
                _connectionComboBox.Properties.Items.Add(friendlyConnectionName);
            }
            
            // Select first connection by default
            if (_connectionComboBox.Properties.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which loads the deployment panel;
                // with an empty list nothing is selected and the panel stays empty.
                _connectionComboBox.SelectedIndex = 0;
            }
        }

        private void ConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so there is no item to read and no panel
            // to build.
            if (_connectionComboBox.SelectedIndex < 0)
                return;
            
            _selectedConnectionName = _connectionComboBox.SelectedItem.ToString();
            LoadDeploymentControl();
        }

        /// <summary>
        /// Rebuilds the panel for the selected connection. It writes the stored deployment, or a
        /// set of defaults, into the DeploymentConfiguration of the settings object itself, so the
        /// shared settings are changed even if the dialog is later cancelled.
        /// </summary>
        private void LoadDeploymentControl()
        {
            try
            {
                // Clear existing control
                _deploymentPanel.Controls.Clear();
                
                // Get ConfigMgr connection details from settings
                var configMgrConnection = _settings.DistributionSystems
                    ?.FirstOrDefault(x => x.ConnectionName == _selectedConnectionName) 
                    as ConfigManagerDistributionSystem;
                
                // The connection may be in the dropdown but not in settings, or may be another
                // distribution system type; the "as" cast gives null in both cases. An error label
                // is shown and no control is created, so _currentDeploymentControl is cleared.
                if (configMgrConnection == null)
                {
                    _currentDeploymentControl = null;
                    Label errorLabel = new Label
                    {
                        Text = $"ConfigMgr connection '{_selectedConnectionName}' not found in settings.\n\n" +
                               "Please configure the connection in Distribution Systems.",
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        ForeColor = System.Drawing.Color.Red,
                        Font = new Font("Segoe UI", 10F, FontStyle.Regular)
                    };
                    _deploymentPanel.Controls.Add(errorLabel);
                    
                    Logging.Logging.Logger.Error($"SCCMDeploymentsSubscriptionForm - Connection '{_selectedConnectionName}' not found");
                    return;
                }
                
                // Get selected ConnectionId from dropdown
                int selectedConnectionId = _configMgrConnections[_connectionComboBox.SelectedIndex].ConnectionId;
                
                // Load ALL deployments for this connection
                var existingDeployments = ManageSCCMDeploymentsList.GetDeploymentsByConnection(selectedConnectionId);
                
                // When the lookup returns null, this logs Found=0 and control falls to the else
                // branch below.
                Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Loading deployment for ConnectionId={selectedConnectionId}, Found={existingDeployments?.Count ?? 0} deployments");
                
                // If deployment configuration exists for this connection, populate from it
                if (existingDeployments?.Count > 0)
                {
                    // Use the first deployment for this connection (should only be one)
                    var existingDeployment = existingDeployments.First();
                    // Only the first stored deployment is used; any others for the same connection
                    // are ignored here and removed on Save.
                    Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Existing deployment found: Collection={existingDeployment.CollectionName}, DPs={existingDeployment.DistributionPoints?.Count ?? 0}, DGs={existingDeployment.DistributionGroups?.Count ?? 0}");
                    
                    // Ensure deployment configuration is initialized
                    if (configMgrConnection.DeploymentConfiguration == null)
                    {
                        // Created only when missing, so the assignments below cannot hit a null
                        // configuration.
                        configMgrConnection.DeploymentConfiguration = new DeploymentConfiguration();
                    }
                    
                    // Populate deployment configuration from existing data
                    configMgrConnection.DeploymentConfiguration.ManageDeployments = existingDeployment.ManageDeployments;
                    configMgrConnection.DeploymentConfiguration.SelectedCollectionId = existingDeployment.CollectionId;
                    configMgrConnection.DeploymentConfiguration.SelectedCollectionName = existingDeployment.CollectionName;
                    configMgrConnection.DeploymentConfiguration.SelectedCollectionType = existingDeployment.CollectionType;
                    configMgrConnection.DeploymentConfiguration.Action = existingDeployment.Action;
                    configMgrConnection.DeploymentConfiguration.Purpose = existingDeployment.Purpose;
                    // The lists are assigned by reference, so the configuration and the stored
                    // deployment model share the same list instances.
                    configMgrConnection.DeploymentConfiguration.SelectedDistributionPoints = existingDeployment.DistributionPoints;
                    configMgrConnection.DeploymentConfiguration.SelectedDistributionGroups = existingDeployment.DistributionGroups;
                }
                else
                {
                    // No saved deployment - reset configuration to clear any stale data from previous subscriptions
                    // This ensures each new subscription starts with a clean slate
                    Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - No existing deployment found for ConnectionId={selectedConnectionId}, clearing any stale configuration");
                    // Defaults give ManageDeployments true, Install, Required, no collection and
                    // empty DP/DG lists. A null collection id here means Save will produce no
                    // deployment unless the user picks a collection.
                    configMgrConnection.DeploymentConfiguration = new DeploymentConfiguration
                    {
                        ManageDeployments = true,
                        Action = "Install",
                        Purpose = "Required",
                        SelectedCollectionId = null,
                        SelectedCollectionName = null,
                        SelectedCollectionType = 0,
                        SelectedDistributionPoints = new System.Collections.Generic.List<string>(),
                        SelectedDistributionGroups = new System.Collections.Generic.List<string>()
                    };
                }
                
                // Create deployment UI control with connection settings
                _currentDeploymentControl = new SCCMDeploymentsUserControl(
                    configMgrConnection,
                    SaveDeploymentConfiguration,
                    restrictPurposeToRequired: true
                )
                {
                    Dock = DockStyle.Fill
                };
                
                // The control works on the same ConfigManagerDistributionSystem instance, and Save
                // reads its DeploymentConfiguration rather than anything passed to the callback
                // below.
                _deploymentPanel.Controls.Add(_currentDeploymentControl);
                
                Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Loaded deployment control for connection: {_selectedConnectionName}");
            }
            catch (Exception ex)
            {
                // Any failure during lookup, load or control creation is logged and shown as a
                // label instead of being rethrown, so the dialog stays open.
                Logging.Logging.Logger.Error($"SCCMDeploymentsSubscriptionForm - Error loading deployment control: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                
                Label errorLabel = new Label
                {
                    Text = $"Error loading deployment UI:\n\n{ex.Message}",
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    ForeColor = System.Drawing.Color.Red,
                    Font = new Font("Segoe UI", 9F, FontStyle.Regular)
                };
                _deploymentPanel.Controls.Add(errorLabel);
            }
        }

        /// <summary>
        /// Passed to the user control as its change callback; it only logs. The values that are
        /// actually saved are read from the control when Save is clicked.
        /// </summary>
        private void SaveDeploymentConfiguration(DeploymentConfiguration config)
        {
            // This is called when deployment configuration changes
            Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Deployment configuration updated");
        }

        /// <summary>
        /// Produces at most one deployment model. If no deployment control exists, because the
        /// connection was not found or loading failed, the list stays empty, the callback still
        /// receives it, and the dialog closes with OK.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                var deploymentConfigs = new List<SCCMDeploymentModel>();
                
                // Get deployment configuration from current control
                if (_currentDeploymentControl != null)
                {
                    var config = _currentDeploymentControl.DeploymentConfiguration;
                    
                    // Get selected ConnectionId from dropdown
                    int selectedConnectionId = _configMgrConnections[_connectionComboBox.SelectedIndex].ConnectionId;
                    
                    // Check if a collection is selected
                    bool isCollectionSelected = !string.IsNullOrEmpty(config.SelectedCollectionId);
                    
                    // Check if distribution points/groups are configured
                    bool hasDP_DG_Configured = (config.SelectedDistributionPoints != null && config.SelectedDistributionPoints.Count > 0) ||
                                              (config.SelectedDistributionGroups != null && config.SelectedDistributionGroups.Count > 0);
                    
                    // VALIDATION: Block save if collection is selected but DP/DG are not configured
                    if (isCollectionSelected && !hasDP_DG_Configured)
                    {
                        // Example: collection "C1" with both lists empty fails here, while no
                        // collection with empty lists passes and saves nothing.
                        Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Validation FAILED: Collection selected but no distribution points/groups");
                        
                        XtraMessageBox.Show(
                            "Distribution Point/Groups cannot be empty. Please select at least one distribution point or group.",
                            "Invalid Configuration Selection",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Stop
                        );
                        // Returning keeps the dialog open with nothing removed or saved, so the
                        // user can add a distribution point or group.
                        return; // Block save
                    }
                    
                    // Only save deployments if a collection is selected
                    // ManageDeployments=true + CollectionID=null means "no deployment" for this package
                    if (!string.IsNullOrEmpty(config.SelectedCollectionId))
                    {
                        // Null Action and Purpose fall back to "Install" and "Required", matching
                        // the defaults used when no deployment was stored.
                        var deploymentConfig = new SCCMDeploymentModel
                        {
                            ConnectionId = selectedConnectionId,
                            ConnectionName = _selectedConnectionName,
                            ManageDeployments = true,
                            CollectionId = config.SelectedCollectionId,
                            CollectionName = config.SelectedCollectionName,
                            CollectionType = config.SelectedCollectionType,
                            Action = config.Action ?? "Install",
                            Purpose = config.Purpose ?? "Required",
                            DistributionPoints = config.SelectedDistributionPoints ?? new System.Collections.Generic.List<string>(),
                            DistributionGroups = config.SelectedDistributionGroups ?? new System.Collections.Generic.List<string>()
                        };
                        
                        deploymentConfigs.Add(deploymentConfig);
                        Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Saving deployment: {deploymentConfig}");
                    }
                }
                
                // Remove any existing deployments for this connection, then add the new one
                // This ensures only ONE deployment per connection
                foreach (var deployment in deploymentConfigs)
                {
                    // Runs only for models that were built, so clearing the collection and saving
                    // leaves earlier stored deployments for that connection in place.
                    var existingDeployments = ManageSCCMDeploymentsList.GetDeploymentsByConnection(deployment.ConnectionId);
                    if (existingDeployments != null && existingDeployments.Count > 0)
                    {
                        Logging.Logging.Logger.Info($"SCCMDeploymentsSubscriptionForm - Removing {existingDeployments.Count} existing deployment(s) for ConnectionId={deployment.ConnectionId} before saving new one");
                        foreach (var old in existingDeployments)
                        {
                            // Removal happens before the callback, so if the callback throws, the
                            // old deployments are already gone and the error is shown with the
                            // dialog still open.
                            ManageSCCMDeploymentsList.RemoveDeployment(old);
                        }
                    }
                }
                
                // Invoke save callback to store deployment configurations
                _saveCallback?.Invoke(deploymentConfigs);
                
                // OK is set only after the callback returns without throwing.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"SCCMDeploymentsSubscriptionForm - Error saving deployments: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // Errors from removal or the callback are reported here, and the dialog stays open
                // for another try.
                XtraMessageBox.Show($"Error saving deployments: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling the callback or touching ManageSCCMDeploymentsList;
            // DeploymentConfiguration changes made during loading stay in the settings object.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
