/*
 * Provides a WinForms panel for setting up a Configuration Manager deployment: the target
 * collection, distribution points and groups, an Install or Uninstall action, and a Required or
 * Available purpose. Every edit goes into one shared DeploymentConfiguration object, which the
 * selection dialogs receive and the dropdown handlers write back to. With one connection, that
 * object is reused from the given connection or seeded for it, and SaveConfiguration hands it to
 * the caller's delegate. With several connections, a dropdown switches between them. Before each
 * switch the current settings are stored by connection ID in ManageSCCMDeploymentsList, then the
 * new connection's stored entry or defaults are loaded into the same object and a new AdminService
 * client is built for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.Services;
using ConfigManagerPlugin.AdminService;
using ConfigManagerPlugin.AdminService.Models;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    /// <summary>
    /// The constructor that runs fixes the mode for the control's lifetime, because
    /// _isMultiConnectionMode and _restrictPurposeToRequired are readonly and are set only there.
    /// </summary>
    public class SCCMDeploymentsUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary>
        /// Built from _connectionDetails by InitializeAdminServiceClient and null until that
        /// succeeds; both selection buttons refuse to open their dialogs while it is null.
        /// </summary>
        private AdminServiceClient _adminServiceClient;
        /// <summary>
        /// The reference is readonly, so in multi-connection mode a connection switch overwrites
        /// this one object's properties instead of replacing it. In single-connection mode it may
        /// be the very object held by connectionDetails.DeploymentConfiguration.
        /// </summary>
        private readonly DeploymentConfiguration _deploymentConfig;
        /// <summary>
        /// In multi-connection mode this stays null until a connection is loaded, then is replaced
        /// by the settings entry found for the selected name.
        /// </summary>
        private ConfigManagerDistributionSystem _connectionDetails;
        /// <summary>
        /// Receives _deploymentConfig from SaveConfiguration; when it is null, nothing is passed
        /// on.
        /// </summary>
        private Action<DeploymentConfiguration> _actionDelegate;
        /// <summary>
        /// Only the single-connection constructor can set this to true; the purpose dropdown then
        /// offers just Required and is disabled.
        /// </summary>
        private readonly bool _restrictPurposeToRequired;
        private readonly bool _isMultiConnectionMode;
        /// <summary>
        /// Its order matches the connection dropdown's items, so a dropdown index is used directly
        /// as an index into this list.
        /// </summary>
        private List<SvmConnection> _configMgrConnections;
        private IPatchPublisherSettings _patchPublisherSettings;
        /// <summary>
        /// Holds the connection name with any parenthesized parts removed; it is used both to look
        /// up settings and as the ConnectionName of saved models.
        /// </summary>
        private string _selectedConnectionName;
        /// <summary>
        /// Zero means no connection has been loaded yet; saving is skipped for any value of zero or
        /// below.
        /// </summary>
        private int _currentConnectionId = 0;
        /// <summary>
        /// Raised only around the automatic first selection, so the selection handler does not try
        /// to store a deployment before any connection is loaded.
        /// </summary>
        private bool _isInitializing = false;  // Flag to skip save during initial load

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the live object rather than a copy, so reads reflect the latest dropdown and
        /// dialog changes.
        /// </summary>
        public DeploymentConfiguration DeploymentConfiguration => _deploymentConfig;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes restrictPurposeToRequired as false, so both purposes are offered.
        /// </summary>
        public SCCMDeploymentsUserControl(ConfigManagerDistributionSystem connectionDetails, Action<DeploymentConfiguration> actionDelegate) : this(connectionDetails, actionDelegate, false)
        {
        }

        public SCCMDeploymentsUserControl(ConfigManagerDistributionSystem connectionDetails, Action<DeploymentConfiguration> actionDelegate, bool restrictPurposeToRequired)
        {
            Logger.Info($"SCCMDeploymentsUserControl - Single-connection constructor started (restrictPurposeToRequired={restrictPurposeToRequired})");

            try
            {
                InitializeComponent();
                Logger.Info("SCCMDeploymentsUserControl - InitializeComponent completed");

                _connectionDetails = connectionDetails;

                // Check if connection details already have deployment configuration (from loaded Publisher)
                if (connectionDetails.DeploymentConfiguration != null &&
                    !string.IsNullOrEmpty(connectionDetails.DeploymentConfiguration.SelectedCollectionId))
                {
                    Logger.Info("SCCMDeploymentsUserControl - Loading existing deployment configuration");
                    // Reusing the same reference means every edit in this control changes
                    // connectionDetails.DeploymentConfiguration directly, even before
                    // SaveConfiguration runs.
                    _deploymentConfig = connectionDetails.DeploymentConfiguration;
                }
                else
                {
                    Logger.Info("SCCMDeploymentsUserControl - Creating fresh deployment configuration");
                    // A configuration that names no collection is replaced, not edited. Only its
                    // ManageDeployments value carries over, and it defaults to true when there is
                    // no configuration at all.
                    _deploymentConfig = new DeploymentConfiguration
                    {
                        ManageDeployments = connectionDetails.DeploymentConfiguration?.ManageDeployments ?? true,
                        Action = "Install",
                        Purpose = "Required",
                        SelectedCollectionId = null,
                        SelectedCollectionName = null,
                        SelectedCollectionType = CollectionType.Unknown,
                        SelectedDistributionPoints = new List<string>(),
                        SelectedDistributionGroups = new List<string>()
                    };
                }

                _actionDelegate = actionDelegate;
                _restrictPurposeToRequired = restrictPurposeToRequired;
                _isMultiConnectionMode = false;

                Logger.Info($"SCCMDeploymentsUserControl - Connection: {_connectionDetails?.ConnectionName}");
                Logger.Info($"SCCMDeploymentsUserControl - Server: {_connectionDetails?.ServerId}");

                // Must run after _deploymentConfig and _restrictPurposeToRequired are set, because
                // the dropdown contents and selections are derived from them.
                InitializeControls();
                Logger.Info("SCCMDeploymentsUserControl - Constructor completed successfully");
            }
            catch (Exception ex)
            {
                Logger.Error($"SCCMDeploymentsUserControl - Constructor failed: {ex.Message}");
                Logger.LogException(ex);
                // Rethrown after logging, so a half-built control is never returned to the caller.
                throw;
            }
        }

        public SCCMDeploymentsUserControl(List<SvmConnection> configMgrConnections, IPatchPublisherSettings settings, Action<DeploymentConfiguration> actionDelegate)
        {
            Logger.Info($"SCCMDeploymentsUserControl - Multi-connection constructor started with {configMgrConnections?.Count ?? 0} connections");

            try
            {
                InitializeComponent();
                Logger.Info("SCCMDeploymentsUserControl - InitializeComponent completed");

                // A null list is tolerated: InitializeControls then leaves the connection dropdown
                // empty, and no connection is loaded.
                _configMgrConnections = configMgrConnections;
                _patchPublisherSettings = settings;
                _actionDelegate = actionDelegate;
                _isMultiConnectionMode = true;
                // The purpose restriction is never applied in this mode, so Required and Available
                // are both offered for every connection.
                _restrictPurposeToRequired = false;

                // The configuration is filled in when a connection is selected
                _deploymentConfig = new DeploymentConfiguration();

                Logger.Info("SCCMDeploymentsUserControl - Multi-connection mode initialized");

                // Runs the automatic first-connection selection, which fills _deploymentConfig and
                // creates the AdminService client before the action and purpose dropdowns are set
                // up.
                InitializeControls();
                Logger.Info("SCCMDeploymentsUserControl - Multi-connection constructor completed successfully");
            }
            catch (Exception ex)
            {
                Logger.Error($"SCCMDeploymentsUserControl - Multi-connection constructor failed: {ex.Message}");
                Logger.LogException(ex);
                throw;
            }
        }

        #endregion

        #region Control Initialization

        /// <summary>
        /// Called once from each constructor, after _deploymentConfig exists, to set which controls
        /// are visible, fill the dropdowns and show any saved selection.
        /// </summary>
        private void InitializeControls()
        {
            Logger.Info($"SCCMDeploymentsUserControl - InitializeControls started (MultiConnectionMode={_isMultiConnectionMode})");

            try
            {
                if (_isMultiConnectionMode)
                {
                    Logger.Info("SCCMDeploymentsUserControl - Configuring multi-connection mode UI");

                    // Populate connection selection dropdown
                    lblConnectionSelect.Visible = true;
                    cbeConnectionSelect.Visible = true;
                    // Cleared before filling, so the dropdown holds one item per connection in the
                    // list.
                    cbeConnectionSelect.Properties.Items.Clear();

                    if (_configMgrConnections != null)
                    {
                        // Items are added in list order, and LoadDeploymentForConnection relies on
                        // that order to map SelectedIndex back to an SvmConnection.
                        _configMgrConnections.ForEach(c => cbeConnectionSelect.Properties.Items.Add(c.ConnectionName));
                        Logger.Info($"SCCMDeploymentsUserControl - Added {_configMgrConnections.Count} connections to dropdown");

                        // Auto-select first connection if available
                        if (cbeConnectionSelect.Properties.Items.Count > 0)
                        {
                            _isInitializing = true;  // Disable save during initial load
                            // Setting the index raises the selection-changed handler right away,
                            // which loads the first connection's deployment and client. The flag
                            // set around this line keeps that handler from saving first.
                            cbeConnectionSelect.SelectedIndex = 0;
                            _isInitializing = false;
                            Logger.Info("SCCMDeploymentsUserControl - Auto-selected first connection in dropdown");
                        }
                    }
                }
                else
                {
                    Logger.Info("SCCMDeploymentsUserControl - Configuring single-connection mode UI");
                    lblConnectionSelect.Visible = false;
                    cbeConnectionSelect.Visible = false;
                }

                // Action dropdown
                cbeAction.Properties.Items.AddRange(new[] { "Install", "Uninstall" });
                // Any Action other than Uninstall, including null, selects index 0. The change
                // handler then writes the matching string back, so the stored value becomes one of
                // the two strings.
                cbeAction.SelectedIndex = _deploymentConfig.Action == "Uninstall" ? 1 : 0;
                Logger.Info($"SCCMDeploymentsUserControl - Action dropdown initialized: {cbeAction.SelectedIndex}");

                // Purpose dropdown - restricted to "Required" only for subscription mode
                if (_restrictPurposeToRequired)
                {
                    // Subscription requires "Required" purpose for deployments to be automatically updated
                    // "Available" deployments are NOT updated automatically, rendering the subscription useless
                    cbePurpose.Properties.Items.Add("Required");
                    // With a single item, index 0 makes the handler store Required whatever a
                    // loaded configuration held.
                    cbePurpose.SelectedIndex = 0;
                    cbePurpose.Enabled = false; // Disable dropdown to prevent user changes
                    Logger.Info("SCCMDeploymentsUserControl - Purpose dropdown initialized with 'Required' only (subscription mode)");
                }
                else
                {
                    cbePurpose.Properties.Items.AddRange(new[] { "Required", "Available" });
                    // Only Available maps to index 1; every other value is shown, and then stored,
                    // as Required.
                    cbePurpose.SelectedIndex = _deploymentConfig.Purpose == "Available" ? 1 : 0;
                    Logger.Info($"SCCMDeploymentsUserControl - Purpose dropdown initialized: {cbePurpose.SelectedIndex}");
                }

                // Set collection text if exists
                if (!string.IsNullOrEmpty(_deploymentConfig.SelectedCollectionName))
                {
                    // In multi-connection mode this name comes from the first connection, loaded
                    // during the auto-selection above.
                    txtSelectedCollection.Text = _deploymentConfig.SelectedCollectionName;
                    Logger.Info($"SCCMDeploymentsUserControl - Collection name restored: {txtSelectedCollection.Text}");
                }

                // Update distribution points display
                UpdateDistributionPointsText();

                // Initialize AdminService client (in multi-connection mode this happens when a connection is selected)
                if (!_isMultiConnectionMode)
                {
                    // In multi-connection mode LoadDeploymentForConnection creates the client per
                    // connection instead, because each connection has its own server and
                    // credentials.
                    InitializeAdminServiceClient();
                }

                Logger.Info("SCCMDeploymentsUserControl - InitializeControls completed");
            }
            catch (Exception ex)
            {
                Logger.Error($"SCCMDeploymentsUserControl - InitializeControls failed: {ex.Message}");
                Logger.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the client from the current _connectionDetails server, credentials and
        /// secure-connection flag; missing credentials pass a null username and password through.
        /// </summary>
        private void InitializeAdminServiceClient()
        {
            if (_connectionDetails == null)
            {
                Logger.Info("SCCMDeploymentsUserControl - Cannot initialize AdminService client: _connectionDetails is null");
                return;
            }

            try
            {
                Logger.Info("SCCMDeploymentsUserControl - Creating AdminService client...");
                Logger.Info($"  Server: {_connectionDetails.ServerId}");
                Logger.Info($"  Username: {_connectionDetails.DistributionAuthCredentialsValue?.Username}");
                Logger.Info($"  UseSecureConnection: {_connectionDetails.UseSecureConnection}");

                var authContext = new AdminServiceAuthContext(
                    _connectionDetails.ServerId,
                    _connectionDetails.DistributionAuthCredentialsValue?.Username,
                    _connectionDetails.DistributionAuthCredentialsValue?.Password,
                    _connectionDetails.UseSecureConnection);

                // Replaces the field, so later dialogs use the server of the most recently loaded
                // connection.
                _adminServiceClient = new AdminServiceClient(authContext);

                Logger.Info("SCCMDeploymentsUserControl - AdminService client created successfully");
            }
            catch (Exception ex)
            {
                // The failure is shown in a message box rather than rethrown, so the control still
                // appears. If no client was ever created, the selection buttons then report that
                // it is missing.
                Logger.Error($"SCCMDeploymentsUserControl - Failed to create AdminService client: {ex.Message}");
                Logger.LogException(ex);

                // Show error to user
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    $"Failed to initialize AdminService client: {ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Rebuilds the read-only summary from both lists each time. Example: one point whose path
        /// yields dp01 and one group G1 give the lines "Distribution Points:", a bullet for dp01, a
        /// blank line, "Distribution Point Groups:" and a bullet for G1, joined with
        /// Environment.NewLine. Groups are shown as their stored IDs.
        /// </summary>
        private void UpdateDistributionPointsText()
        {
            var displayLines = new List<string>();

            // Add distribution points if any
            if (_deploymentConfig.SelectedDistributionPoints != null && _deploymentConfig.SelectedDistributionPoints.Count > 0)
            {
                displayLines.Add("Distribution Points:");
                foreach (var dpPath in _deploymentConfig.SelectedDistributionPoints)
                {
                    // Extract server name from NALPath
                    var serverName = ExtractServerName(dpPath);
                    displayLines.Add($"  • {serverName}");
                }
                // The blank separator is added even when no groups follow, which leaves a trailing
                // empty line.
                displayLines.Add(""); // Empty line separator
            }

            // Add distribution groups if any
            if (_deploymentConfig.SelectedDistributionGroups != null && _deploymentConfig.SelectedDistributionGroups.Count > 0)
            {
                displayLines.Add("Distribution Point Groups:");
                foreach (var dpgId in _deploymentConfig.SelectedDistributionGroups)
                {
                    displayLines.Add($"  • {dpgId}");
                }
            }

            // Display the combined content
            if (displayLines.Count > 0)
            {
                txtSelectedDistribution.Text = string.Join(Environment.NewLine, displayLines);
            }
            else
            {
                // A null list counts the same as an empty one, so both give this placeholder.
                txtSelectedDistribution.Text = "No distribution points or groups selected";
            }
        }

        /// <summary>
        /// Turns a distribution point path into a readable server name. Null or empty input, and
        /// any exception, return the input unchanged, so building the display cannot fail on an
        /// unusual path.
        /// </summary>
        private string ExtractServerName(string nalPath)
        {
            if (string.IsNullOrEmpty(nalPath)) return nalPath;

            try
            {
                // Try to extract from Display format: ["Display=\\server.domain\"]...
                if (nalPath.Contains("Display="))
                {
                    // 8 is the length of Display=, so start points at the first character after
                    // the equals sign. Example: for ["Display=\\dp01"]rest, the slice up to the
                    // next quote is \\dp01, and TrimStart returns dp01.
                    int start = nalPath.IndexOf("Display=") + 8;
                    int end = nalPath.IndexOf("\"", start);
                    // If no quote follows, end is -1, and the code falls through to the segment
                    // search below.
                    if (end > start)
                    {
                        return nalPath.Substring(start, end - start).TrimStart('\\');
                    }
                }

                // Fall back to the last non-empty path segment
                var parts = nalPath.Split('\\');
                // Scans from the end so that trailing backslashes are skipped. Example: a\b\srv\
                // splits into a, b, srv and an empty last part, which gives srv.
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(parts[i]))
                    {
                        return parts[i];
                    }
                }

                // Reached only when every segment is empty, such as a path made only of
                // backslashes.
                return nalPath;
            }
            catch
            {
                return nalPath;
            }
        }

        /// <summary>
        /// A cancelled dialog or a null selection leaves the collection fields unchanged. Otherwise
        /// the ID, name and type are replaced together, so they always describe the same
        /// collection.
        /// </summary>
        private void btnSelectCollection_Click(object sender, EventArgs e)
        {
            if (_adminServiceClient == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("AdminService client not initialized", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The dialog receives the live configuration object and the client for the connection
            // now loaded.
            using (var dialog = new CollectionSelectionDialog(_adminServiceClient, _deploymentConfig))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var selectedCollection = dialog.SelectedCollection;
                    if (selectedCollection != null)
                    {
                        _deploymentConfig.SelectedCollectionId = selectedCollection.CollectionID;
                        _deploymentConfig.SelectedCollectionName = selectedCollection.Name;
                        _deploymentConfig.SelectedCollectionType = selectedCollection.CollectionType;
                        // The disabled text box is written only by code: here, and when a
                        // configuration is loaded.
                        txtSelectedCollection.Text = selectedCollection.Name;
                    }
                }
            }
        }

        private void btnSelectDistribution_Click(object sender, EventArgs e)
        {
            if (_adminServiceClient == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("AdminService client not initialized", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            using (var dialog = new DistributionSelectionDialog(_adminServiceClient, _deploymentConfig))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Both lists are replaced by new lists rather than edited, so a model saved
                    // earlier that shares the old lists keeps its values. Points are stored as NAL
                    // paths and groups as group IDs.
                    _deploymentConfig.SelectedDistributionPoints = dialog.SelectedDistributionPoints.Select(dp => dp.NALPath).ToList();
                    _deploymentConfig.SelectedDistributionGroups = dialog.SelectedDistributionGroups.Select(dpg => dpg.GroupID).ToList();

                    // Update display
                    UpdateDistributionPointsText();
                }
            }
        }

        private void cbeAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 means Uninstall in both modes; any other index stores Install.
            _deploymentConfig.Action = cbeAction.SelectedIndex == 1 ? "Uninstall" : "Install";
        }

        private void cbePurpose_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In restricted mode only index 0 exists, so this always stores Required.
            _deploymentConfig.Purpose = cbePurpose.SelectedIndex == 1 ? "Available" : "Required";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hands the live configuration to the caller's delegate first. In multi-connection mode
        /// with a connection loaded, it then also stores that configuration for the connection;
        /// with none loaded, the list is left untouched.
        /// </summary>
        public void SaveConfiguration()
        {
            _actionDelegate?.Invoke(_deploymentConfig);

            // Debug log what was saved
            Logger.Info("SCCMDeploymentsUserControl - SaveConfiguration called");
            Logger.Info($"  ManageDeployments: {_deploymentConfig.ManageDeployments}");
            Logger.Info($"  SelectedCollectionId: {_deploymentConfig.SelectedCollectionId}");
            Logger.Info($"  SelectedCollectionName: {_deploymentConfig.SelectedCollectionName}");
            Logger.Info($"  SelectedCollectionType: {_deploymentConfig.SelectedCollectionType}");
            Logger.Info($"  Action: {_deploymentConfig.Action}");
            Logger.Info($"  Purpose: {_deploymentConfig.Purpose}");
            Logger.Info($"  DistributionPoints: {_deploymentConfig.SelectedDistributionPoints?.Count ?? 0}");
            Logger.Info($"  DistributionGroups: {_deploymentConfig.SelectedDistributionGroups?.Count ?? 0}");

            // In multi-connection mode, also save the current connection's deployment to the list
            if (_isMultiConnectionMode && _currentConnectionId > 0)
            {
                Logger.Info($"SCCMDeploymentsUserControl - Multi-connection mode: saving current connection {_currentConnectionId} to list");
                // Uses the same save as a connection switch, so the connection being edited is
                // stored even if the user never switches away from it.
                SaveCurrentConnectionDeployment();
            }
        }

        /// <summary>
        /// In multi-connection mode, for a connection other than the current one, an entry already
        /// stored for it is returned, and only its ConnectionName is overwritten. Only the first entry
        /// is used. Otherwise, a new model is built from _deploymentConfig. That model
        /// shares the configuration's distribution lists instead of copying them.
        /// </summary>
        public SCCMDeploymentModel GetDeploymentModel(int connectionId, string connectionName)
        {
            // In single-connection mode, or when asked for the connection now being edited, the
            // result always reflects _deploymentConfig. Example: with connection 3 loaded, asking
            // for 3 builds from the form. Asking for 5 returns the entry stored for 5, or, if
            // there is none, the form's current values labelled with ID 5 and the given name.
            Logger.Info($"SCCMDeploymentsUserControl - GetDeploymentModel called for connectionId={connectionId}, connectionName='{connectionName}'");

            // First, check if there's a saved deployment in ManageSCCMDeploymentsList
            if (_isMultiConnectionMode && connectionId != _currentConnectionId)
            {
                var savedDeployments = ManageSCCMDeploymentsList.GetDeploymentsByConnection(connectionId);
                if (savedDeployments != null && savedDeployments.Count > 0)
                {
                    // Use the saved deployment and update the connection name
                    var savedDeployment = savedDeployments[0];
                    savedDeployment.ConnectionName = connectionName;  // Ensure connection name is set
                    Logger.Info($"SCCMDeploymentsUserControl - Returning saved deployment from ManageSCCMDeploymentsList: {savedDeployment}");
                    return savedDeployment;
                }
                else
                {
                    Logger.Info($"SCCMDeploymentsUserControl - No saved deployment found for connectionId={connectionId}");
                    Logger.Info($"SCCMDeploymentsUserControl - Using current _deploymentConfig as template with ManageDeployments={_deploymentConfig.ManageDeployments}");
                }
            }

            // Create new deployment model from current configuration
            var deployment = new SCCMDeploymentModel
            {
                ConnectionId = connectionId,
                ConnectionName = connectionName,
                ManageDeployments = _deploymentConfig.ManageDeployments,
                CollectionId = _deploymentConfig.SelectedCollectionId,
                CollectionName = _deploymentConfig.SelectedCollectionName,
                CollectionType = _deploymentConfig.SelectedCollectionType,
                Action = _deploymentConfig.Action,
                Purpose = _deploymentConfig.Purpose,
                DistributionPoints = _deploymentConfig.SelectedDistributionPoints ?? new List<string>(),
                DistributionGroups = _deploymentConfig.SelectedDistributionGroups ?? new List<string>()
            };

            Logger.Info($"SCCMDeploymentsUserControl - GetDeploymentModel created new model: ConnectionId={deployment.ConnectionId}, ConnectionName='{deployment.ConnectionName}', ManageDeployments={deployment.ManageDeployments}, Collection={deployment.CollectionName}");
            return deployment;
        }

        /// <summary>
        /// Order matters here. The outgoing connection is saved while _currentConnectionId and
        /// _selectedConnectionName still hold its values, and only then does loading the new
        /// connection replace them.
        /// </summary>
        private void cbeConnectionSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only handle if we're in multi-connection mode and there's an actual selection
            if (!_isMultiConnectionMode || cbeConnectionSelect.SelectedIndex < 0) return;

            try
            {
                Logger.Info($"SCCMDeploymentsUserControl - Connection selection changed to index {cbeConnectionSelect.SelectedIndex}");

                // Save current connection deployment configuration before switching
                // UNLESS we're in initial load mode
                if (!_isInitializing)
                {
                    SaveCurrentConnectionDeployment();
                }
                else
                {
                    Logger.Info("SCCMDeploymentsUserControl - Skipping save during initial auto-selection");
                }

                // Extract and save the new connection name
                string selectedItem = cbeConnectionSelect.SelectedItem.ToString();
                // Removes every parenthesized part and the whitespace before it. Example: "Site A
                // (Primary)" becomes "Site A", which must match the name the settings use for that
                // connection.
                _selectedConnectionName = System.Text.RegularExpressions.Regex.Replace(selectedItem, @"\s*\(.*?\)", "").Trim();
                Logger.Info($"SCCMDeploymentsUserControl - Loading deployment for connection: {_selectedConnectionName}");

                LoadDeploymentForConnection(_selectedConnectionName);
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown because this runs inside a UI event.
                Logger.Error($"SCCMDeploymentsUserControl - Connection selection change failed: {ex.Message}");
                Logger.LogException(ex);
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    $"Failed to load connection deployment: {ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces all stored entries for the current connection with one model built from the
        /// form. GetDeploymentModel is called with the current ID, so it builds from
        /// _deploymentConfig instead of returning a stored entry.
        /// </summary>
        private void SaveCurrentConnectionDeployment()
        {
            if (!_isMultiConnectionMode || _currentConnectionId <= 0)
                return;

            try
            {
                Logger.Info($"SCCMDeploymentsUserControl - Saving deployment for connection ID: {_currentConnectionId}, Name: '{_selectedConnectionName}'");
                var deploymentModel = GetDeploymentModel(_currentConnectionId, _selectedConnectionName);
                // The edited entry replaces the connection's stored ones, so a changed collection,
                // action or purpose leaves no old deployment beside it.
                foreach (var old in ManageSCCMDeploymentsList.GetDeploymentsByConnection(_currentConnectionId))
                {
                    ManageSCCMDeploymentsList.RemoveDeployment(old);
                }
                ManageSCCMDeploymentsList.AddOrUpdateDeployment(deploymentModel);
                Logger.Info("SCCMDeploymentsUserControl - Deployment saved successfully");
            }
            catch (Exception ex)
            {
                Logger.Error($"SCCMDeploymentsUserControl - Failed to save deployment: {ex.Message}");
                // A failed save is only logged, so it does not stop the switch to another
                // connection.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Loads one connection. It finds the connection's settings by name and its SvmConnection
        /// by dropdown index, copies the first stored deployment or the defaults into
        /// _deploymentConfig, refreshes the controls, then builds the AdminService client for that
        /// server.
        /// </summary>
        private void LoadDeploymentForConnection(string connectionName)
        {
            if (string.IsNullOrEmpty(connectionName))
            {
                Logger.Info("SCCMDeploymentsUserControl - Cannot load deployment: connection name is empty");
                return;
            }

            try
            {
                // Store the connection name for later use during save
                _selectedConnectionName = connectionName;
                Logger.Info($"SCCMDeploymentsUserControl - Set _selectedConnectionName to: '{_selectedConnectionName}'");

                // Get connection details from patch publisher settings
                var distroSystem = _patchPublisherSettings.GetDistributionSystem<ConfigManagerDistributionSystem>(connectionName);

                if (distroSystem == null)
                {
                    var errorMsg = $"Connection details not found for: {connectionName}";
                    Logger.Error($"SCCMDeploymentsUserControl - {errorMsg}");
                    DevExpress.XtraEditors.XtraMessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Get SVM Connection object to retrieve ConnectionId
                var svmConnection = cbeConnectionSelect.SelectedIndex >= 0 && cbeConnectionSelect.SelectedIndex < _configMgrConnections.Count
                    ? _configMgrConnections[cbeConnectionSelect.SelectedIndex]
                    : _configMgrConnections.FirstOrDefault(c => c.ConnectionName.Contains(connectionName));

                // The index lookup is used whenever the dropdown has a valid selection; otherwise
                // the first connection whose name contains the stripped name is taken. A null
                // result returns without changing the configuration, the controls or the client.
                if (svmConnection == null)
                {
                    Logger.Info($"SCCMDeploymentsUserControl - SVM connection not found for: {connectionName}");
                    return;
                }

                // Update current connection id
                _currentConnectionId = svmConnection.ConnectionId;
                Logger.Info($"SCCMDeploymentsUserControl - Connection ID: {_currentConnectionId}");

                // Load deployment from ManageSCCMDeploymentsList using ConnectionId
                var deployments = ManageSCCMDeploymentsList.GetDeploymentsByConnection(_currentConnectionId);

                if (deployments != null && deployments.Count > 0)
                {
                    // Only the first stored entry is restored. Its lists are taken by reference,
                    // so the form and that entry share them until a dialog replaces them.
                    var deployment = deployments.First();
                    Logger.Info($"SCCMDeploymentsUserControl - Restoring existing deployment configuration");

                    // Restore deployment model to configuration
                    _deploymentConfig.ManageDeployments = deployment.ManageDeployments;
                    _deploymentConfig.SelectedCollectionId = deployment.CollectionId;
                    _deploymentConfig.SelectedCollectionName = deployment.CollectionName;
                    _deploymentConfig.SelectedCollectionType = deployment.CollectionType;
                    _deploymentConfig.Action = deployment.Action;
                    _deploymentConfig.Purpose = deployment.Purpose;
                    _deploymentConfig.SelectedDistributionPoints = deployment.DistributionPoints ?? new List<string>();
                    _deploymentConfig.SelectedDistributionGroups = deployment.DistributionGroups ?? new List<string>();
                }
                else
                {
                    Logger.Info("SCCMDeploymentsUserControl - Initializing new deployment configuration");
                    // Create new deployment configuration with defaults
                    // Preserve ManageDeployments from connection if available
                    if (distroSystem.DeploymentConfiguration != null)
                    {
                        // Only ManageDeployments comes from the connection's own configuration;
                        // every other field resets to the same defaults the single-connection
                        // constructor uses.
                        _deploymentConfig.ManageDeployments = distroSystem.DeploymentConfiguration.ManageDeployments;
                    }
                    else
                    {
                        _deploymentConfig.ManageDeployments = true; // Default to true
                    }

                    _deploymentConfig.SelectedCollectionId = null;
                    _deploymentConfig.SelectedCollectionName = null;
                    _deploymentConfig.SelectedCollectionType = CollectionType.Unknown;
                    _deploymentConfig.Action = "Install";
                    _deploymentConfig.Purpose = "Required";
                    _deploymentConfig.SelectedDistributionPoints = new List<string>();
                    _deploymentConfig.SelectedDistributionGroups = new List<string>();
                }

                // Update UI to reflect loaded/initialized configuration
                UpdateUIFromDeploymentConfig();

                // Store connection details for AdminService initialization
                _connectionDetails = distroSystem;
                // Runs after _connectionDetails is replaced, so the new client targets this
                // connection's server and credentials.
                InitializeAdminServiceClient();

                Logger.Info($"SCCMDeploymentsUserControl - Deployment loaded successfully for {connectionName}");
            }
            catch (Exception ex)
            {
                Logger.Error($"SCCMDeploymentsUserControl - Failed to load deployment: {ex.Message}");
                Logger.LogException(ex);
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    $"Failed to load deployment configuration: {ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pushes _deploymentConfig into the controls. Setting the dropdown indexes raises their
        /// handlers, which write the Install or Uninstall and Required or Available strings back.
        /// </summary>
        private void UpdateUIFromDeploymentConfig()
        {
            // Update collection display
            txtSelectedCollection.Text = _deploymentConfig.SelectedCollectionName ?? string.Empty;

            // Update action dropdown
            cbeAction.SelectedIndex = _deploymentConfig.Action == "Uninstall" ? 1 : 0;

            // Update purpose dropdown
            cbePurpose.SelectedIndex = _deploymentConfig.Purpose == "Available" ? 1 : 0;

            // Update distribution points display
            UpdateDistributionPointsText();

            Logger.Info("SCCMDeploymentsUserControl - UI updated from deployment config");
        }

        /// <summary>
        /// Lets a caller store the selected connection's settings without invoking the delegate; in
        /// single-connection mode it only logs.
        /// </summary>
        public void SaveCurrentConnection()
        {
            if (_isMultiConnectionMode)
            {
                // In multi-connection mode, save the currently selected connection's deployment
                Logger.Info("SCCMDeploymentsUserControl - SaveCurrentConnection called (multi-connection mode)");
                SaveCurrentConnectionDeployment();
            }
            else
            {
                // Single-connection mode doesn't need this because deployment is saved through SaveConfiguration
                Logger.Info("SCCMDeploymentsUserControl - SaveCurrentConnection called (single-connection mode, no action needed)");
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// When called through Dispose(), releases the current AdminService client along with the
        /// designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _adminServiceClient?.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Initialization

        /// <summary>
        /// Builds the fixed layout and wires the five event handlers. The BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout pairs hold back layout work until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            lblConnectionSelect = new DevExpress.XtraEditors.LabelControl();
            cbeConnectionSelect = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            txtSelectedCollection = new DevExpress.XtraEditors.TextEdit();
            btnSelectCollection = new DevExpress.XtraEditors.SimpleButton();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            txtSelectedDistribution = new DevExpress.XtraEditors.MemoEdit();
            btnSelectDistribution = new DevExpress.XtraEditors.SimpleButton();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            cbeAction = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            cbePurpose = new DevExpress.XtraEditors.ComboBoxEdit();

            ((System.ComponentModel.ISupportInitialize)(cbeConnectionSelect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSelectedCollection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSelectedDistribution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbeAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbePurpose.Properties)).BeginInit();
            SuspendLayout();

            // 
            // lblConnectionSelect
            // 
            lblConnectionSelect.Location = new System.Drawing.Point(20, 23);
            lblConnectionSelect.Name = "lblConnectionSelect";
            lblConnectionSelect.Size = new System.Drawing.Size(138, 16);
            lblConnectionSelect.TabIndex = 12;
            lblConnectionSelect.Text = "ConfigMgr Connection*:";
            lblConnectionSelect.Visible = false; // Hidden in single connection mode

            // 
            // cbeConnectionSelect
            // 
            cbeConnectionSelect.Location = new System.Drawing.Point(200, 20);
            cbeConnectionSelect.Name = "cbeConnectionSelect";
            cbeConnectionSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbeConnectionSelect.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbeConnectionSelect.Size = new System.Drawing.Size(430, 22);
            cbeConnectionSelect.TabIndex = 13;
            cbeConnectionSelect.Visible = false; // Hidden in single connection mode
            cbeConnectionSelect.SelectedIndexChanged += new System.EventHandler(this.cbeConnectionSelect_SelectedIndexChanged);

            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(20, 83);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(105, 16);
            labelControl2.TabIndex = 2;
            labelControl2.Text = "Select Collections:";

            // 
            // txtSelectedCollection
            // 
            txtSelectedCollection.Enabled = false;
            txtSelectedCollection.Location = new System.Drawing.Point(200, 80);
            txtSelectedCollection.Name = "txtSelectedCollection";
            txtSelectedCollection.Size = new System.Drawing.Size(380, 22);
            txtSelectedCollection.TabIndex = 3;

            // 
            // btnSelectCollection
            // 
            btnSelectCollection.Location = new System.Drawing.Point(590, 78);
            btnSelectCollection.Name = "btnSelectCollection";
            btnSelectCollection.Size = new System.Drawing.Size(40, 27);
            btnSelectCollection.TabIndex = 4;
            btnSelectCollection.Text = "...";
            btnSelectCollection.Click += new System.EventHandler(this.btnSelectCollection_Click);

            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(20, 143);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(103, 32);
            labelControl3.TabIndex = 5;
            labelControl3.Text = "Select Distribution\r\nPoints/Groups:";

            // 
            // txtSelectedDistribution
            // 
            txtSelectedDistribution.Location = new System.Drawing.Point(200, 140);
            txtSelectedDistribution.Name = "txtSelectedDistribution";
            txtSelectedDistribution.Properties.ReadOnly = true;
            txtSelectedDistribution.Properties.ScrollBars = ScrollBars.Vertical;
            txtSelectedDistribution.Properties.WordWrap = true;
            txtSelectedDistribution.Size = new System.Drawing.Size(380, 80);
            txtSelectedDistribution.TabIndex = 6;

            // 
            // btnSelectDistribution
            // 
            btnSelectDistribution.Location = new System.Drawing.Point(590, 140);
            btnSelectDistribution.Name = "btnSelectDistribution";
            btnSelectDistribution.Size = new System.Drawing.Size(40, 27);
            btnSelectDistribution.TabIndex = 7;
            btnSelectDistribution.Text = "...";
            btnSelectDistribution.Click += new System.EventHandler(this.btnSelectDistribution_Click);

            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(20, 263);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(40, 16);
            labelControl4.TabIndex = 8;
            labelControl4.Text = "Action:";

            // 
            // cbeAction
            // 
            cbeAction.Location = new System.Drawing.Point(200, 260);
            cbeAction.Name = "cbeAction";
            cbeAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbeAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbeAction.Size = new System.Drawing.Size(430, 22);
            cbeAction.TabIndex = 9;
            cbeAction.SelectedIndexChanged += new System.EventHandler(this.cbeAction_SelectedIndexChanged);

            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(20, 323);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(51, 16);
            labelControl5.TabIndex = 10;
            labelControl5.Text = "Purpose:";

            // 
            // cbePurpose
            // 
            cbePurpose.Location = new System.Drawing.Point(200, 320);
            cbePurpose.Name = "cbePurpose";
            cbePurpose.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbePurpose.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbePurpose.Size = new System.Drawing.Size(430, 22);
            cbePurpose.TabIndex = 11;
            cbePurpose.SelectedIndexChanged += new System.EventHandler(this.cbePurpose_SelectedIndexChanged);

            // 
            // SCCMDeploymentsUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(cbeConnectionSelect);
            Controls.Add(lblConnectionSelect);
            Controls.Add(cbePurpose);
            Controls.Add(labelControl5);
            Controls.Add(cbeAction);
            Controls.Add(labelControl4);
            Controls.Add(btnSelectDistribution);
            Controls.Add(txtSelectedDistribution);
            Controls.Add(labelControl3);
            Controls.Add(btnSelectCollection);
            Controls.Add(txtSelectedCollection);
            Controls.Add(labelControl2);
            Name = "SCCMDeploymentsUserControl";
            Size = new System.Drawing.Size(750, 450);

            ((System.ComponentModel.ISupportInitialize)(cbeConnectionSelect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSelectedCollection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSelectedDistribution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbeAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbePurpose.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Component Fields

        private DevExpress.XtraEditors.LabelControl lblConnectionSelect;
        /// <summary>
        /// Holds the connection names in _configMgrConnections order; text editing is disabled, so
        /// only listed names can be chosen.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbeConnectionSelect;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtSelectedCollection;
        private DevExpress.XtraEditors.SimpleButton btnSelectCollection;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// A read-only summary that only UpdateDistributionPointsText writes.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit txtSelectedDistribution;
        private DevExpress.XtraEditors.SimpleButton btnSelectDistribution;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit cbeAction;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ComboBoxEdit cbePurpose;
        private IContainer components;

        #endregion
    }
}
