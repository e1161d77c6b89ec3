/*
 * Provides the editor for AdminStudio service connections. The left side is a tree of the stored
 * connections, and the right side is a form for the selected connection plus an optional
 * monitored-directory panel. LoadViewData must run first: it stores the settings object, builds
 * the tree, focuses the first connection and fills the form from it. Saving, testing and deleting
 * all edit that same settings object, persist it through the settings service and rebuild the
 * tree. The monitored-directory panel fetches workflows over HTTP from the entered host, then
 * creates or updates the directory through the SVM service. When focus leaves the control, the
 * settings object is handed back to the tool view.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.Views.PatchManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Welrotec.PatchPublisher.Views
{
    public sealed class ServiceConnectionsControl : XtraUserControl, IView
    {
        private readonly ILog logger = null;
        private readonly IPatchPublisherToolView patchPublisherToolView = null;
        /// <summary>
        /// This field is never assigned in this class. Button handlers use the injected tool view,
        /// or in the test handler the parent form.
        /// </summary>
        private IDistributionSystemView currentDistributionSystemView = null;
        private Views.PatchManagement.PatchUIHelper uiHelper = null;
        private readonly IDistributionService distributionService = null;
        private readonly ISvmService svmService = null;
        /// <summary>
        /// Holds the connection most recently loaded into the form or saved. The save path, the
        /// workflow preselection and the monitored-directory context all read it, so it can differ
        /// from the tree's current selection until LoadClientViewData or SaveViewData runs again.
        /// </summary>
        private ServiceConnection serviceConnectionSettings = null;
        private readonly Services.IMessageBoxService messageBoxService = null;
        private readonly Welrotec.PatchPublisher.Controls.Core.IMessagePublisher messagePublisher = null;
        /// <summary>
        /// Settings object shared with the rest of the tool. It stays null until LoadViewData, and
        /// every tree and save method dereferences it.
        /// </summary>
        private IPatchPublisherSettings toolSettings = null;
        private readonly ISettingsService settingsService = null;
        /// <summary>
        /// Set only by SetDistributionTreeData when no connections exist. SaveViewData reads the
        /// IsNewConnection property, not this field.
        /// </summary>
        private bool isNewConnection;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barBtnDeleteDependencies;
        private DevExpress.XtraBars.BarButtonItem barBtnAddNew;
        private DevExpress.XtraEditors.SplitContainerControl splitDependencyContainerControl;
        private Welrotec.PatchPublisher.Controls.Core.ASTreeListControl serviceConnectionTreeList;
        private DevExpress.Utils.SvgImageCollection treeImageCollection;
        private DevExpress.XtraBars.BarButtonItem barButtonDelete;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton buttonTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.PanelControl panelControlParent;
        private DevExpress.XtraEditors.PanelControl panelControlMain;
        private DevExpress.XtraEditors.PanelControl panelControlTop;
        private DevExpress.XtraEditors.TextEdit textEditConnectionName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEditHostname;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton buttonTestSave;
        private DevExpress.XtraEditors.LabelControl labelMonitorDirectory;
        private DevExpress.XtraEditors.RadioGroup radioGroupMonitorDirectory;
        private DevExpress.XtraEditors.PanelControl groupControlMonitoredDirectory;
        private DevExpress.XtraEditors.LabelControl labelMonitoredDirectoryTitle;
        private DevExpress.XtraEditors.LabelControl labelDirectoryName;
        private DevExpress.XtraEditors.TextEdit textEditDirectoryName;
        private DevExpress.XtraEditors.LabelControl labelSharedDirectory;
        private DevExpress.XtraEditors.TextEdit textEditSharedDirectory;
        private DevExpress.XtraEditors.LabelControl labelDestinationGroup;
        private DevExpress.XtraEditors.TextEdit textEditDestinationGroup;
        private DevExpress.XtraEditors.LabelControl labelAuthenticationType;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxAuthenticationType;
        private DevExpress.XtraEditors.LabelControl labelUsername;
        private DevExpress.XtraEditors.TextEdit textEditUsername;
        private DevExpress.XtraEditors.LabelControl labelPassword;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.LabelControl labelWorkflow;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxWorkflow;
        private DevExpress.XtraEditors.CheckEdit checkEditScheduledAutomation;
        private DevExpress.XtraEditors.SimpleButton buttonTestConnection;

        /// <summary>
        /// Chooses between the add path and the edit path in SaveViewData. That method also forces
        /// it to true when nothing is selected, and clears it after an add.
        /// </summary>
        public bool IsNewConnection { get; set; }
        public string ServiceConnectionType { get; set; }
        public string ConnectionName { get; set; }
        /// <summary>
        /// In the shown code this is only cleared, after a new connection is saved.
        /// </summary>
        public bool IsControlDirty { get; set; } = false;

        /// <summary>
        /// InitializeComponent must run before InitializeMonitoredDirectoryControls, because that
        /// method sets properties on controls the designer code creates.
        /// </summary>
        public ServiceConnectionsControl(
            Welrotec.PatchPublisher.Controls.Core.IMessagePublisher messagePublisher,
            Services.IMessageBoxService messageBoxService,
            IDistributionService distributionService,
            ISvmService svmService,
            ILog logger,
            ISettingsService settingsService, IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            this.logger = logger;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.patchPublisherToolView = patchPublisherToolView;
            this.distributionService = distributionService;
            this.svmService = svmService;
            this.settingsService = settingsService;

            InitializeMonitoredDirectoryControls();
            this.Leave += (object sender, EventArgs args) =>
            {
                // Leaving the control passes the possibly edited settings object back to the tool
                // view. This is the only point where the view pushes it upward.
                patchPublisherToolView.UpdateToolSettings(toolSettings);
            };

        }
        /// <summary>
        /// Resets the monitored-directory inputs to "No", Windows authentication and no automation.
        /// The credential boxes start disabled because index 0 is Windows authentication; the
        /// authentication handler enables them only for index 1.
        /// </summary>
        private void InitializeMonitoredDirectoryControls()
        {
            radioGroupMonitorDirectory.EditValue = false;
            comboBoxAuthenticationType.SelectedIndex = 0;
            checkEditScheduledAutomation.Checked = false;
            textEditUsername.Enabled = false;
            textEditPassword.Enabled = false;
        }
        /// <summary>
        /// Order matters: the tree is built first so a connection is focused before
        /// LoadClientViewData reads the selection.
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
            this.toolSettings = settings;
            SetDistributionTreeData();
            LoadClientViewData();
        }
        /// <summary>
        /// Writes the form back into the settings. A new connection gets only its name and host. An
        /// existing one also gets monitored-directory data when that applies. An empty name is
        /// logged and nothing is saved.
        /// </summary>
        public void SaveViewData()
        {
            if (string.IsNullOrEmpty(textEditConnectionName.Text))
            {
                Logging.Logging.Logger.Error("Couldn't save. Service Connection name cannot be empty!");
                return;
            }

            // With no connections stored, or none selected, there is nothing selected to update,
            // so the save is forced down the add path whatever IsNewConnection held.
            if (!toolSettings.IsAnyServiceConnection() || serviceConnectionTreeList.GetSelectedServiceConnection() == null)
            {
                IsNewConnection = true;
            }

            if (IsNewConnection)
            {
                ConnectionName = textEditConnectionName.Text;
                // The add path builds the connection from name and host only. It saves and returns
                // before the monitored-directory section, so those fields are not stored for a new
                // connection here.
                ServiceConnection serviceConnection = new ServiceConnection(textEditConnectionName.Text, textEditHostname.Text);
                toolSettings.AddNewServiceConnection(serviceConnection);
                IsNewConnection = IsControlDirty = false;
                serviceConnectionSettings = serviceConnection;

                settingsService.SaveSettings(toolSettings);
                return;
            }
            else
            {
                var selectedConnection = serviceConnectionTreeList.GetSelectedServiceConnection();
                // The edit path looks up the stored connection by the tree's selected name and
                // overwrites its name and host. A rename therefore happens in place, without
                // adding a second entry.
                serviceConnectionSettings = toolSettings.GetServiceConnection<ServiceConnection>(selectedConnection.ConnectionName);
                serviceConnectionSettings.ConnectionName = textEditConnectionName.Text;
                serviceConnectionSettings.HostName = textEditHostname.Text;
            }
            
            // The block is entered when the radio is "Yes" or the connection already has monitored
            // settings. For example, switching an existing directory to "No" still records
            // MonitoredDirectoryEnabled as false and rebuilds the context. Nothing is written if
            // the shared directory box is empty.
            if ((bool)radioGroupMonitorDirectory.EditValue || serviceConnectionSettings.MonitoredDirectorySettings != null)
            {
                if (!string.IsNullOrEmpty(textEditSharedDirectory.Text))
                {
                    serviceConnectionSettings.MonitoredDirectoryPath = textEditSharedDirectory.Text;
                    serviceConnectionSettings.MonitoredDirectoryEnabled = (bool)radioGroupMonitorDirectory.EditValue;

                    // The context rebuilt from the panel keeps the stored MonitoredDirectoryId,
                    // because CreateMonitoredDirectoryContext copies it from
                    // serviceConnectionSettings.
                    var monitoredDirectoryContext = CreateMonitoredDirectoryContext();
                    serviceConnectionSettings.MonitoredDirectorySettings = monitoredDirectoryContext;
                }
            }
            settingsService.SaveSettings(toolSettings);
        }
        /// <summary>
        /// This method is to fill the common data controls to the selected Client Object.
        /// </summary>
        private void LoadClientViewData()
        {
            var selectedConnection = serviceConnectionTreeList.GetSelectedServiceConnection();
            if (selectedConnection == null)
            {
                return;
            }
            serviceConnectionSettings = toolSettings.GetServiceConnection<ServiceConnection>(selectedConnection.ConnectionName);

            textEditConnectionName.Text = serviceConnectionSettings.ConnectionName;
            textEditHostname.Text = serviceConnectionSettings.HostName;

            // Monitored-directory controls are only filled when settings exist. Otherwise they
            // keep whatever values they last held.
            if (serviceConnectionSettings.MonitoredDirectorySettings != null)
            {
                radioGroupMonitorDirectory.EditValue = serviceConnectionSettings.MonitoredDirectoryEnabled;
                groupControlMonitoredDirectory.Visible = serviceConnectionSettings.MonitoredDirectoryEnabled;

                var monitoredDirectory = serviceConnectionSettings.MonitoredDirectorySettings;

                textEditDirectoryName.Text = monitoredDirectory.MonitoredDirectoryName ?? string.Empty;
                textEditSharedDirectory.Text = monitoredDirectory.MonitoredDirectoryPath ?? string.Empty;
                // The destination group always shows "Applications", the same constant
                // CreateMonitoredDirectoryContext sends. The stored MonitoredGroupPath is not
                // read.
                var destinationGroupPath = "Applications";
                textEditDestinationGroup.Text = destinationGroupPath;


                UpdateMonitorDirectoryButtonText(monitoredDirectory.MonitoredDirectoryId);

                // Authentication flags are stored as lowercase strings by
                // CreateMonitoredDirectoryContext. So "true" selects index 0, Windows
                // authentication, and "false" or any other value selects index 1, server
                // authentication, which also enables the credential boxes.
                comboBoxAuthenticationType.SelectedIndex = monitoredDirectory.MonitoredDirectoryWindowsAuthentication == "true" ? 0 : 1;
                textEditUsername.Text = monitoredDirectory.MonitoredDirectoryUsername ?? string.Empty;
                textEditPassword.Text = monitoredDirectory.MonitoredDirectoryPassword ?? string.Empty;
                checkEditScheduledAutomation.Checked = monitoredDirectory.IsAutomated == "true";
                // Not awaited. The workflow combo fills later, after the HTTP call returns, so a
                // saved workflow is preselected only once that completes.
                LoadWorkflowsAsync();
            }
        }
        /// <summary>
        /// Public entry for rebuilding the tree from the current settings without reloading the
        /// form.
        /// </summary>
        public void SetDataSource()
        {
            SetDistributionTreeData();
        }
        /// <summary>
        /// Rebuilds the tree from scratch. Connections are added in ascending name order under the
        /// root list that ServiceConnectionsTreeView supplies, and focus then moves to the first
        /// connection, or to the root when none exist. The code assumes Nodes[0] exists after
        /// binding.
        /// </summary>
        private void SetDistributionTreeData()
        {
            ServiceConnectionsTreeView distributionTreeView = new ServiceConnectionsTreeView();
            List<ASTreeListView> treeListViewRoot = distributionTreeView.GetServiceConnectionRoot();
            if (toolSettings.ServiceConnections?.Count > 0)
            {
                // Row handles start at 1 and rise by one per connection in sorted order. For three
                // connections they are 1, 2 and 3.
                int rowHandleCounter = 1;
                foreach (var serviceConnection in toolSettings.ServiceConnections.OrderBy(x => x.ConnectionName))
                {
                    treeListViewRoot.Add(new ASTreeListView(rowHandleCounter++, 0, serviceConnection.ConnectionName
                        , serviceConnection, true));
                }
            }
            else
            {
                isNewConnection = true;
            }

            serviceConnectionTreeList.DataSource = treeListViewRoot;
            // The Checked and Data columns of the bound view model are hidden, so only the name
            // shows.
            serviceConnectionTreeList.Columns["Checked"].Visible = false;
            serviceConnectionTreeList.Columns["Data"].Visible = false;
            serviceConnectionTreeList.ExpandAll();
            LoadDependencyTreeNodeImage();
            serviceConnectionTreeList.FocusedNode = serviceConnectionTreeList.Nodes[0].Nodes.Any() ? serviceConnectionTreeList.Nodes[0].Nodes[0] : serviceConnectionTreeList.Nodes[0];
        }
        /// <summary>
        /// Gives the root node the "desktop" icon from the image collection, then passes a null key
        /// for each connection node.
        /// </summary>
        private void LoadDependencyTreeNodeImage()
        {
            var rootNode = serviceConnectionTreeList.Nodes[0];

            rootNode.SetTreeNodeIconByKey(treeImageCollection, "desktop");
            foreach (TreeListNode sourceFileNode in rootNode.Nodes)
            {
                sourceFileNode.SetTreeNodeIconByKey(treeImageCollection, null);
            }
        }
        private void BarBtnAddNew_ItemClick(object sender, ItemClickEventArgs e)
        {


        }

        /// <summary>
        /// Wired to both the visible and the hidden "Test &amp; Save" buttons. It needs the parent
        /// form to be an IPatchPublisherToolView and otherwise does nothing. Only a successful
        /// connection test saves, rebuilds the tree and refocuses the saved connection. A failed
        /// test reports only what the service sends through the progress object.
        /// </summary>
        private async void ButtonTest_Click(object sender, EventArgs e)
        {
            var patchPublisherToolView = this.ParentForm as IPatchPublisherToolView;
            if (patchPublisherToolView == null)
            {
                return;
            }

            patchPublisherToolView.SetProcessingStatus();
            patchPublisherToolView.HandleButtonStatus(Commands.ViewStatus.InProgress);

            // An empty hostname stops before any service call. Status and buttons are still reset
            // so the tool view does not stay in progress.
            if (string.IsNullOrEmpty(textEditHostname.Text))
            {
                messagePublisher.ReportProgress("Invalid hostname / IP address");
                messagePublisher.ReportProgress("Failed to test AdminStudio connection");
                patchPublisherToolView.SetReadyStatus();
                patchPublisherToolView.HandleButtonStatus(Commands.ViewStatus.Completed);
                return;
            }

            logger.Info("Test AdminStudio Connection");
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            var context = CreateConnectionContext();
            // The test reads the typed name and host, not the stored connection, so unsaved edits
            // are what get tested.
            var result = await svmService.TestServiceConnection(toolSettings, context, progress);

            if (result.Data)
            {
                SaveViewData();
                // Rebuilding the tree moves focus back to the first connection, so the saved
                // connection is focused again afterwards.
                RefreshTree();
                FocusServiceConnection(textEditConnectionName.Text);
                messagePublisher.ReportProgress("Test service connection successful.");
            }

            patchPublisherToolView.SetReadyStatus();
            patchPublisherToolView.HandleButtonStatus(Commands.ViewStatus.Completed);
        }

        /// <summary>
        /// Two confirmations run in turn, and only a "Yes" to the second removes the selected
        /// connection from the settings object. The tree is then rebuilt, and the name and host
        /// boxes are cleared.
        /// </summary>
        private async void BarButtonDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            var result = messageBoxService.ShowQuestion("Do you want to delete the connection?", "Confirmation");
            if (result != DialogResult.Yes)
            {
                return;
            }

            try
            {
                patchPublisherToolView.SetProcessingStatus();

                bool deleteLocalConnection = false;
                if (result == DialogResult.Yes)
                {
                    result = messageBoxService.ShowQuestion("Unable to delete from SVM Server. Do you want to still want delete the connection locally?", "Confirmation");
                    deleteLocalConnection = result == DialogResult.Yes;
                }

                if (deleteLocalConnection)
                {
                    var selectedConnection = serviceConnectionTreeList.GetSelectedServiceConnection();
                    toolSettings.RemoveServiceConnectionByName(selectedConnection.ConnectionName);
                    RefreshTree();
                    // The monitored-directory panel is not reset here.
                    textEditConnectionName.Text = textEditHostname.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                messageBoxService.ShowError("Unable to delete connection. Try again!", "Error");
            }

            patchPublisherToolView.SetReadyStatus();
        }
        private void RefreshTree()
        {
            SetDistributionTreeData();
        }

        /// <summary>
        /// Finds the node for a name by sorting the connections the same way
        /// SetDistributionTreeData does, so list index equals child-node index. With "Beta" and
        /// "Alpha", sorting gives Alpha at 0 and Beta at 1, so "Beta" focuses the second child. An
        /// unknown name, or a null list, gives -1 and focus is left unchanged.
        /// </summary>
        private void FocusServiceConnection(string connectionName)
        {
            var index = toolSettings.ServiceConnections?.OrderBy(x => x.ConnectionName).ToList().FindIndex(x => x.ConnectionName == connectionName) ?? -1;
            if (index >= 0 && index < serviceConnectionTreeList.Nodes[0].Nodes.Count)
            {
                serviceConnectionTreeList.FocusedNode = serviceConnectionTreeList.Nodes[0].Nodes[index];
            }
        }
        
        /// <summary>
        /// The test context carries only the typed connection name and host.
        /// </summary>
        private IServiceConnectionContext CreateConnectionContext()
        {
            return new ServiceConnectionTestConnectionContext(new ServiceConnectionData(textEditConnectionName.Text, textEditHostname.Text));
        }

        #region Monitored Directory Event Handlers
        /// <summary>
        /// "Yes" shows the panel, starts a workflow fetch and labels the action button Create or
        /// Update, depending on whether the loaded connection already has a directory ID. "No" only
        /// hides the panel.
        /// </summary>
        private void RadioGroupMonitorDirectory_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isEnabled = (bool)radioGroupMonitorDirectory.EditValue;
            groupControlMonitoredDirectory.Visible = isEnabled;
            
            if (isEnabled)
            {
                LoadWorkflowsAsync();
                
                // Update button text based on existing settings
                var monitoredDirectorySettings = serviceConnectionSettings?.MonitoredDirectorySettings;
                var monitoredDirectoryId = monitoredDirectorySettings?.MonitoredDirectoryId;
                UpdateMonitorDirectoryButtonText(monitoredDirectoryId);
            }
        }

        /// <summary>
        /// Fetches the workflow list from the host typed in the form. Being async void, callers
        /// cannot await it, and every failure is logged rather than raised. The combo is only
        /// replaced after a successful response, so an HTTP error keeps the old items.
        /// </summary>
        private async void LoadWorkflowsAsync()
        {
            try
            {
                if (string.IsNullOrEmpty(textEditHostname.Text))
                    return;

                // Port and path are fixed, and the scheme is plain HTTP. Only the hostname comes
                // from the form.
                var workflowUrl = $"http://{textEditHostname.Text}:8086/catalog/PackageAutomationWorkflows";
                
                using (var httpClient = new HttpClient())
                {
                    httpClient.Timeout = TimeSpan.FromSeconds(30);
                    var response = await httpClient.GetAsync(workflowUrl);
                    
                    if (!response.IsSuccessStatusCode)
                    {
                        logger.Error($"Failed to fetch workflows. Status: {response.StatusCode}");
                        return;
                    }

                    var xmlContent = await response.Content.ReadAsStringAsync();
                    var workflows = ParseWorkflowsFromXml(xmlContent);
                    
                    // If parsing fails, the parsed list is empty, so the combo is cleared and left
                    // with nothing selected. That makes ValidateMonitoredDirectoryInputs reject
                    // the panel.
                    comboBoxWorkflow.Properties.Items.Clear();
                    foreach (var workflow in workflows)
                    {
                        comboBoxWorkflow.Properties.Items.Add(workflow);
                    }
                    
                    // Set selection based on saved workflow ID or default to first workflow
                    if (comboBoxWorkflow.Properties.Items.Count > 0)
                    {
                        if (serviceConnectionSettings?.MonitoredDirectorySettings != null && 
                            !string.IsNullOrEmpty(serviceConnectionSettings.MonitoredDirectorySettings.WorkflowId))
                        {
                            // Try to find and select the saved workflow
                            var savedWorkflowId = serviceConnectionSettings.MonitoredDirectorySettings.WorkflowId;
                            // The match is the same WorkflowItem instance that was added to the
                            // combo, so assigning it as SelectedItem selects that entry.
                            var savedWorkflow = workflows.FirstOrDefault(w => w.WorkflowId == savedWorkflowId);
                            
                            if (savedWorkflow != null)
                            {
                                comboBoxWorkflow.SelectedItem = savedWorkflow;
                            }
                            else
                            {
                                comboBoxWorkflow.SelectedIndex = 0; // Fallback to first
                            }
                        }
                        else
                        {
                            comboBoxWorkflow.SelectedIndex = 0; // Default to first workflow
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Collects every "data" element at any depth that has a WorkflowId child, and keeps those
        /// whose ID and name are both non-empty. For example, a data element with WorkflowId 7 and
        /// no WorkflowName is skipped. Malformed XML is logged and yields an empty list instead of
        /// throwing.
        /// </summary>
        private List<WorkflowItem> ParseWorkflowsFromXml(string xmlContent)
        {
            var workflows = new List<WorkflowItem>();
            
            try
            {
                var doc = XDocument.Parse(xmlContent);
                
                var dataElements = doc.Descendants("data").Where(d => d.Element("WorkflowId") != null);
                
                foreach (var dataElement in dataElements)
                {
                    var workflowId = dataElement.Element("WorkflowId")?.Value;
                    var workflowName = dataElement.Element("WorkflowName")?.Value;
                    
                    if (!string.IsNullOrEmpty(workflowId) && !string.IsNullOrEmpty(workflowName))
                    {
                        workflows.Add(new WorkflowItem 
                        { 
                            WorkflowId = workflowId, 
                            WorkflowName = workflowName 
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            
            return workflows;
        }

        /// <summary>
        /// Index 1 is server authentication, the only choice that needs a username and password.
        /// Index 0 disables both boxes but does not clear their text.
        /// </summary>
        private void ComboBoxAuthenticationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isServerAuth = comboBoxAuthenticationType.SelectedIndex == 1;
            textEditUsername.Enabled = isServerAuth;
            textEditPassword.Enabled = isServerAuth;
        }

        /// <summary>
        /// Creates the directory when the context has no ID and updates it when one is present. On
        /// success it stores the context, with the ID from the response, in the tree-selected
        /// connection and saves the settings. The success message is shown even when no connection
        /// is selected and nothing is stored. The finally block always resets the busy status.
        /// </summary>
        private async void ButtonTestConnection_Click(object sender, EventArgs e)
        {
            // Validate inputs
            if (!ValidateMonitoredDirectoryInputs())
            {
                messageBoxService.ShowError("Please fill all required fields for monitored directory.", "Validation Error");
                return;
            }

            try
            {
                patchPublisherToolView.SetProcessingStatus();

                // Create monitored directory context
                var monitoredDirectoryContext = CreateMonitoredDirectoryContext();
                
                // Create or update the monitored directory
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                MonitoredDirectoryResponse response = null;
                
                // The ID comes from serviceConnectionSettings, the last loaded or saved
                // connection, not from the tree selection read later.
                bool isUpdate = !string.IsNullOrEmpty(monitoredDirectoryContext.MonitoredDirectoryId);
                
                if (isUpdate)
                {
                    messagePublisher.ReportProgress("Updating monitored directory...");
                    response = await svmService.UpdateMonitoredDirectoryAsync(monitoredDirectoryContext, toolSettings, progress);
                }
                else
                {
                    messagePublisher.ReportProgress("Creating monitored directory...");
                    response = await svmService.CreateMonitoredDirectoryAsync(monitoredDirectoryContext, toolSettings, progress);
                }

                if (response != null && response.Success)
                {
                    // Save the monitored directory configuration to settings
                    var selectedConnection = serviceConnectionTreeList.GetSelectedServiceConnection();
                    if (selectedConnection != null)
                    {
                        var serviceConnection = toolSettings.GetServiceConnection<ServiceConnection>(selectedConnection.ConnectionName);
                        if (serviceConnection != null)
                        {
                            serviceConnection.MonitoredDirectoryPath = this.textEditSharedDirectory.Text;
                            serviceConnection.MonitoredDirectoryEnabled = (bool)radioGroupMonitorDirectory.EditValue;
                            
                            // Update context with response data
                            monitoredDirectoryContext.MonitoredDirectoryId = response.MonitoredDirectoryId;
                            serviceConnection.MonitoredDirectorySettings = monitoredDirectoryContext;
                            
                            // Save settings
                            settingsService.SaveSettings(toolSettings);
                            Logging.Logging.Logger.Info($"Saved monitored directory configuration with ID: {response.MonitoredDirectoryId}");
                        }
                    }

                    string successMessage = isUpdate ? 
                        $"Monitored directory updated successfully. ID: {response.MonitoredDirectoryId}" :
                        $"Monitored directory created successfully. ID: {response.MonitoredDirectoryId}";
                    messageBoxService.ShowInfo(successMessage, "Success");
                }
                else
                {
                    string errorMessage = isUpdate ? 
                        "Failed to update monitored directory." :
                        "Failed to create monitored directory.";
                    messageBoxService.ShowError(errorMessage, "Error");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                messageBoxService.ShowError($"Error saving monitored directory: {ex.Message}", "Error");
            }
            finally
            {
                patchPublisherToolView.SetReadyStatus();
            }
        }

        /// <summary>
        /// Name and shared path must contain non-whitespace text, and a workflow must be selected.
        /// Credentials are not checked, even for server authentication.
        /// </summary>
        private bool ValidateMonitoredDirectoryInputs()
        {
            if (string.IsNullOrWhiteSpace(textEditDirectoryName.Text))
                return false;
                
            if (string.IsNullOrWhiteSpace(textEditSharedDirectory.Text))
                return false;
                
            if (comboBoxWorkflow.SelectedItem == null)
                return false;
                
            return true;
        }

        /// <summary>
        /// A null or empty ID means no directory exists yet, so the button offers creation. Any
        /// other value offers an update.
        /// </summary>
        private void UpdateMonitorDirectoryButtonText(string monitoredDirectoryId)
        {
            if (string.IsNullOrEmpty(monitoredDirectoryId))
            {
                buttonTestConnection.Text = "Create Monitored Directory";
            }
            else
            {
                buttonTestConnection.Text = "Update Monitored Directory";
            }
        }

        /// <summary>
        /// Builds the request from the panel's current values. Booleans become lowercase strings,
        /// for example Checked true becomes "true", which is the form LoadClientViewData compares
        /// against. The destination group is fixed. The stored ID is carried over only when it is
        /// non-empty, and the workflow ID only when a WorkflowItem is selected; otherwise both stay
        /// at their defaults.
        /// </summary>
        private MonitoredDirectoryContext CreateMonitoredDirectoryContext()
        {
            var context = new MonitoredDirectoryContext
            {
                MonitoredDirectoryName = textEditDirectoryName.Text,
                MonitoredDirectoryPath = textEditSharedDirectory.Text,
                MonitoredGroupPath = "Applications",
                MonitoredDirectoryWindowsAuthentication = (comboBoxAuthenticationType.SelectedIndex == 0).ToString().ToLower(),
                MonitoredDirectoryUsername = textEditUsername.Text,
                MonitoredDirectoryPassword = textEditPassword.Text,
                IsAutomated = checkEditScheduledAutomation.Checked.ToString().ToLower()
            };

            // Add MonitoredDirectoryId if available (for updates)
            if (serviceConnectionSettings?.MonitoredDirectorySettings != null && 
                !string.IsNullOrEmpty(serviceConnectionSettings.MonitoredDirectorySettings.MonitoredDirectoryId))
            {
                context.MonitoredDirectoryId = serviceConnectionSettings.MonitoredDirectorySettings.MonitoredDirectoryId;
            }

            // Set the selected workflow
            if (comboBoxWorkflow.SelectedItem is WorkflowItem workflow)
            {
                context.WorkflowId = workflow.WorkflowId;
            }

            // Set required default values
            context.AlternateDirectory = "0"; // Default value as string

            return context;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which owns the image collection and bar manager, before
        /// the base control disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires both "Test &amp; Save" buttons to ButtonTest_Click, hooks the
        /// radio, authentication combo and delete handlers, and leaves Add New disabled with no
        /// click handler. The radio items carry the bool values false and true, which is why
        /// handlers cast EditValue to bool.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceConnectionsControl));
            this.splitDependencyContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.serviceConnectionTreeList = new Welrotec.PatchPublisher.Controls.Core.ASTreeListControl();
            this.treeImageCollection = new DevExpress.Utils.SvgImageCollection(this.components);
            this.panelControlParent = new DevExpress.XtraEditors.PanelControl();
            this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
            this.buttonTestSave = new DevExpress.XtraEditors.SimpleButton();
            this.textEditConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEditHostname = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelMonitorDirectory = new DevExpress.XtraEditors.LabelControl();
            this.radioGroupMonitorDirectory = new DevExpress.XtraEditors.RadioGroup();
            this.groupControlMonitoredDirectory = new DevExpress.XtraEditors.PanelControl();
            this.labelMonitoredDirectoryTitle = new DevExpress.XtraEditors.LabelControl();
            this.labelDirectoryName = new DevExpress.XtraEditors.LabelControl();
            this.textEditDirectoryName = new DevExpress.XtraEditors.TextEdit();
            this.labelSharedDirectory = new DevExpress.XtraEditors.LabelControl();
            this.textEditSharedDirectory = new DevExpress.XtraEditors.TextEdit();
            this.labelDestinationGroup = new DevExpress.XtraEditors.LabelControl();
            this.textEditDestinationGroup = new DevExpress.XtraEditors.TextEdit();
            this.labelAuthenticationType = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxAuthenticationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelUsername = new DevExpress.XtraEditors.LabelControl();
            this.textEditUsername = new DevExpress.XtraEditors.TextEdit();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelWorkflow = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxWorkflow = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEditScheduledAutomation = new DevExpress.XtraEditors.CheckEdit();
            this.buttonTestConnection = new DevExpress.XtraEditors.SimpleButton();
            this.buttonTest = new DevExpress.XtraEditors.SimpleButton();
            this.panelControlTop = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barBtnAddNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnDeleteDependencies = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitDependencyContainerControl)).BeginInit();
            this.splitDependencyContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serviceConnectionTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlParent)).BeginInit();
            this.panelControlParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
            this.panelControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHostname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMonitorDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMonitoredDirectory)).BeginInit();
            this.groupControlMonitoredDirectory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDirectoryName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSharedDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDestinationGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAuthenticationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxWorkflow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditScheduledAutomation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).BeginInit();
            this.panelControlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // splitDependencyContainerControl
            // 
            this.splitDependencyContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDependencyContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitDependencyContainerControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitDependencyContainerControl.Name = "splitDependencyContainerControl";
            this.splitDependencyContainerControl.Panel1.Controls.Add(this.serviceConnectionTreeList);
            this.splitDependencyContainerControl.Panel1.Text = "Panel1";
            this.splitDependencyContainerControl.Panel2.AutoScroll = true;
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.panelControlParent);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlLeft);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlRight);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlBottom);
            this.splitDependencyContainerControl.Panel2.Controls.Add(this.barDockControlTop);
            this.splitDependencyContainerControl.Panel2.Text = "Panel2";
            this.splitDependencyContainerControl.Size = new System.Drawing.Size(1219, 678);
            this.splitDependencyContainerControl.SplitterPosition = 292;
            this.splitDependencyContainerControl.TabIndex = 5;
            // 
            // serviceConnectionTreeList
            // 
            this.serviceConnectionTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.serviceConnectionTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.serviceConnectionTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serviceConnectionTreeList.FixedLineWidth = 1;
            this.serviceConnectionTreeList.HorzScrollStep = 2;
            this.serviceConnectionTreeList.Location = new System.Drawing.Point(0, 0);
            this.serviceConnectionTreeList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.serviceConnectionTreeList.MinWidth = 23;
            this.serviceConnectionTreeList.Name = "serviceConnectionTreeList";
            this.serviceConnectionTreeList.OptionsView.ShowColumns = false;
            this.serviceConnectionTreeList.RowHeight = 27;
            this.serviceConnectionTreeList.SelectImageList = this.treeImageCollection;
            this.serviceConnectionTreeList.Size = new System.Drawing.Size(292, 678);
            this.serviceConnectionTreeList.TabIndex = 0;
            this.serviceConnectionTreeList.TreeLevelWidth = 21;
            // 
            // treeImageCollection
            // 
            this.treeImageCollection.Add("Intune", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Intune"))));
            this.treeImageCollection.Add("Ws1", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Ws1"))));
            this.treeImageCollection.Add("desktop", "image://svgimages/icon builder/electronics_desktopmac.svg");
            this.treeImageCollection.Add("Wsus", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.Wsus"))));
            this.treeImageCollection.Add("BigFix", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("treeImageCollection.BigFix"))));
            // 
            // panelControlParent
            // 
            this.panelControlParent.Appearance.Options.UseFont = true;
            this.panelControlParent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControlParent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlParent.Controls.Add(this.panelControlMain);
            this.panelControlParent.Controls.Add(this.buttonTest);
            this.panelControlParent.Controls.Add(this.panelControlTop);
            this.panelControlParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlParent.Location = new System.Drawing.Point(0, 33);
            this.panelControlParent.Name = "panelControlParent";
            this.panelControlParent.Size = new System.Drawing.Size(915, 645);
            this.panelControlParent.TabIndex = 56;
            // 
            // panelControlMain
            // 
            this.panelControlMain.AllowTouchScroll = true;
            this.panelControlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlMain.Controls.Add(this.buttonTestSave);
            this.panelControlMain.Controls.Add(this.textEditConnectionName);
            this.panelControlMain.Controls.Add(this.labelControl3);
            this.panelControlMain.Controls.Add(this.textEditHostname);
            this.panelControlMain.Controls.Add(this.labelControl4);
            this.panelControlMain.Controls.Add(this.labelMonitorDirectory);
            this.panelControlMain.Controls.Add(this.radioGroupMonitorDirectory);
            this.panelControlMain.Controls.Add(this.groupControlMonitoredDirectory);
            this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlMain.FireScrollEventOnMouseWheel = true;
            this.panelControlMain.Location = new System.Drawing.Point(0, 39);
            this.panelControlMain.Name = "panelControlMain";
            this.panelControlMain.Size = new System.Drawing.Size(915, 720);
            this.panelControlMain.TabIndex = 1;
            // 
            // buttonTestSave
            // 
            this.buttonTestSave.Location = new System.Drawing.Point(16, 173);
            this.buttonTestSave.Name = "buttonTestSave";
            this.buttonTestSave.Size = new System.Drawing.Size(158, 29);
            this.buttonTestSave.TabIndex = 25;
            this.buttonTestSave.Text = "Test && Save Connection\r\n";
            this.buttonTestSave.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // textEditConnectionName
            // 
            this.textEditConnectionName.Location = new System.Drawing.Point(197, 16);
            this.textEditConnectionName.Name = "textEditConnectionName";
            this.textEditConnectionName.Size = new System.Drawing.Size(493, 22);
            this.textEditConnectionName.TabIndex = 16;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(16, 19);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(105, 16);
            this.labelControl3.TabIndex = 24;
            this.labelControl3.Text = "Connection Name:";
            // 
            // textEditHostname
            // 
            this.textEditHostname.Location = new System.Drawing.Point(197, 66);
            this.textEditHostname.Name = "textEditHostname";
            this.textEditHostname.Size = new System.Drawing.Size(493, 22);
            this.textEditHostname.TabIndex = 17;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(16, 69);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(78, 16);
            this.labelControl4.TabIndex = 15;
            this.labelControl4.Text = "Hostname/IP:";
            // 
            // labelMonitorDirectory
            // 
            this.labelMonitorDirectory.Location = new System.Drawing.Point(16, 115);
            this.labelMonitorDirectory.Name = "labelMonitorDirectory";
            this.labelMonitorDirectory.Size = new System.Drawing.Size(113, 16);
            this.labelMonitorDirectory.TabIndex = 26;
            this.labelMonitorDirectory.Text = "Monitored Directory:";
            // 
            // radioGroupMonitorDirectory
            // 
            this.radioGroupMonitorDirectory.Location = new System.Drawing.Point(197, 110);
            this.radioGroupMonitorDirectory.Name = "radioGroupMonitorDirectory";
            this.radioGroupMonitorDirectory.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupMonitorDirectory.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "No"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Yes")});
            this.radioGroupMonitorDirectory.Size = new System.Drawing.Size(200, 30);
            this.radioGroupMonitorDirectory.TabIndex = 27;
            this.radioGroupMonitorDirectory.SelectedIndexChanged += new System.EventHandler(this.RadioGroupMonitorDirectory_SelectedIndexChanged);
            // 
            // groupControlMonitoredDirectory
            // 
            this.groupControlMonitoredDirectory.Controls.Add(this.buttonTestConnection);
            this.groupControlMonitoredDirectory.Controls.Add(this.checkEditScheduledAutomation);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelWorkflow);
            this.groupControlMonitoredDirectory.Controls.Add(this.comboBoxWorkflow);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelPassword);
            this.groupControlMonitoredDirectory.Controls.Add(this.textEditPassword);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelUsername);
            this.groupControlMonitoredDirectory.Controls.Add(this.textEditUsername);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelAuthenticationType);
            this.groupControlMonitoredDirectory.Controls.Add(this.comboBoxAuthenticationType);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelDestinationGroup);
            this.groupControlMonitoredDirectory.Controls.Add(this.textEditDestinationGroup);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelSharedDirectory);
            this.groupControlMonitoredDirectory.Controls.Add(this.textEditSharedDirectory);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelDirectoryName);
            this.groupControlMonitoredDirectory.Controls.Add(this.textEditDirectoryName);
            this.groupControlMonitoredDirectory.Controls.Add(this.labelMonitoredDirectoryTitle);
            this.groupControlMonitoredDirectory.Location = new System.Drawing.Point(16, 210);
            this.groupControlMonitoredDirectory.Name = "groupControlMonitoredDirectory";
            this.groupControlMonitoredDirectory.Size = new System.Drawing.Size(850, 350);
            this.groupControlMonitoredDirectory.TabIndex = 28;
            this.groupControlMonitoredDirectory.Visible = false;
            this.groupControlMonitoredDirectory.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.groupControlMonitoredDirectory.AutoScroll = true;
            // 
            // labelMonitoredDirectoryTitle
            // 
            this.labelMonitoredDirectoryTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelMonitoredDirectoryTitle.Appearance.Options.UseFont = true;
            this.labelMonitoredDirectoryTitle.Location = new System.Drawing.Point(15, 10);
            this.labelMonitoredDirectoryTitle.Name = "labelMonitoredDirectoryTitle";
            this.labelMonitoredDirectoryTitle.Size = new System.Drawing.Size(117, 14);
            this.labelMonitoredDirectoryTitle.TabIndex = 26;
            this.labelMonitoredDirectoryTitle.Text = "Monitored Directory";
            // 
            // labelDirectoryName
            // 
            this.labelDirectoryName.Location = new System.Drawing.Point(15, 40);
            this.labelDirectoryName.Name = "labelDirectoryName";
            this.labelDirectoryName.Size = new System.Drawing.Size(95, 16);
            this.labelDirectoryName.TabIndex = 0;
            this.labelDirectoryName.Text = "Directory Name:";
            // 
            // textEditDirectoryName
            // 
            this.textEditDirectoryName.Location = new System.Drawing.Point(181, 37);
            this.textEditDirectoryName.Name = "textEditDirectoryName";
            this.textEditDirectoryName.Size = new System.Drawing.Size(640, 22);
            this.textEditDirectoryName.TabIndex = 1;
            // 
            // labelSharedDirectory
            // 
            this.labelSharedDirectory.Location = new System.Drawing.Point(15, 70);
            this.labelSharedDirectory.Name = "labelSharedDirectory";
            this.labelSharedDirectory.Size = new System.Drawing.Size(105, 16);
            this.labelSharedDirectory.TabIndex = 2;
            this.labelSharedDirectory.Text = "Shared Directory:";
            // 
            // textEditSharedDirectory
            // 
            this.textEditSharedDirectory.Location = new System.Drawing.Point(181, 67);
            this.textEditSharedDirectory.Name = "textEditSharedDirectory";
            this.textEditSharedDirectory.Size = new System.Drawing.Size(640, 22);
            this.textEditSharedDirectory.TabIndex = 3;
            // 
            // labelDestinationGroup
            // 
            this.labelDestinationGroup.Location = new System.Drawing.Point(15, 100);
            this.labelDestinationGroup.Name = "labelDestinationGroup";
            this.labelDestinationGroup.Size = new System.Drawing.Size(114, 16);
            this.labelDestinationGroup.TabIndex = 4;
            this.labelDestinationGroup.Text = "Destination Group:";
            // 
            // textEditDestinationGroup
            // 
            this.textEditDestinationGroup.Location = new System.Drawing.Point(181, 97);
            this.textEditDestinationGroup.Name = "textEditDestinationGroup";
            this.textEditDestinationGroup.Properties.ReadOnly = true;
            this.textEditDestinationGroup.Size = new System.Drawing.Size(640, 22);
            this.textEditDestinationGroup.TabIndex = 5;
            this.textEditDestinationGroup.EditValue = "Applications";
            // 
            // labelAuthenticationType
            // 
            this.labelAuthenticationType.Location = new System.Drawing.Point(15, 130);
            this.labelAuthenticationType.Name = "labelAuthenticationType";
            this.labelAuthenticationType.Size = new System.Drawing.Size(125, 16);
            this.labelAuthenticationType.TabIndex = 6;
            this.labelAuthenticationType.Text = "Authentication Type:";
            // 
            // comboBoxAuthenticationType
            // 
            this.comboBoxAuthenticationType.Location = new System.Drawing.Point(181, 127);
            this.comboBoxAuthenticationType.Name = "comboBoxAuthenticationType";
            this.comboBoxAuthenticationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxAuthenticationType.Properties.Items.AddRange(new object[] {
                "Windows Authentication",
                "Server Authentication"});
            this.comboBoxAuthenticationType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxAuthenticationType.Size = new System.Drawing.Size(640, 22);
            this.comboBoxAuthenticationType.TabIndex = 7;
            this.comboBoxAuthenticationType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAuthenticationType_SelectedIndexChanged);
            // 
            // labelUsername
            // 
            this.labelUsername.Location = new System.Drawing.Point(15, 160);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(63, 16);
            this.labelUsername.TabIndex = 8;
            this.labelUsername.Text = "Username:";
            // 
            // textEditUsername
            // 
            this.textEditUsername.Location = new System.Drawing.Point(181, 157);
            this.textEditUsername.Name = "textEditUsername";
            this.textEditUsername.Size = new System.Drawing.Size(640, 22);
            this.textEditUsername.TabIndex = 9;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(15, 190);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(61, 16);
            this.labelPassword.TabIndex = 10;
            this.labelPassword.Text = "Password:";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(181, 187);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.PasswordChar = '*';
            this.textEditPassword.Size = new System.Drawing.Size(640, 22);
            this.textEditPassword.TabIndex = 11;
            // 
            // labelWorkflow
            // 
            this.labelWorkflow.Location = new System.Drawing.Point(15, 220);
            this.labelWorkflow.Name = "labelWorkflow";
            this.labelWorkflow.Size = new System.Drawing.Size(61, 16);
            this.labelWorkflow.TabIndex = 12;
            this.labelWorkflow.Text = "Workflow:";
            // 
            // comboBoxWorkflow
            // 
            this.comboBoxWorkflow.Location = new System.Drawing.Point(181, 217);
            this.comboBoxWorkflow.Name = "comboBoxWorkflow";
            this.comboBoxWorkflow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxWorkflow.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxWorkflow.Size = new System.Drawing.Size(640, 22);
            this.comboBoxWorkflow.TabIndex = 13;
            // 
            // checkEditScheduledAutomation
            // 
            this.checkEditScheduledAutomation.Location = new System.Drawing.Point(15, 255);
            this.checkEditScheduledAutomation.Name = "checkEditScheduledAutomation";
            this.checkEditScheduledAutomation.Properties.Caption = "Include for scheduled automation";
            this.checkEditScheduledAutomation.Size = new System.Drawing.Size(250, 20);
            this.checkEditScheduledAutomation.TabIndex = 24;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Location = new System.Drawing.Point(15, 290);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(164, 30);
            this.buttonTestConnection.TabIndex = 25;
            this.buttonTestConnection.Text = "Create Monitored Directory";
            this.buttonTestConnection.Click += new System.EventHandler(this.ButtonTestConnection_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(10, 594);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(164, 33);
            this.buttonTest.TabIndex = 51;
            this.buttonTest.Text = "Test && Save Connection";
            this.buttonTest.Visible = false;
            this.buttonTest.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // panelControlTop
            // 
            this.panelControlTop.Appearance.Options.UseFont = true;
            this.panelControlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTop.Controls.Add(this.labelControl1);
            this.panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelControlTop.Name = "panelControlTop";
            this.panelControlTop.Size = new System.Drawing.Size(915, 39);
            this.panelControlTop.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(16, 17);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(155, 18);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "AdminStudio Connection";
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 33);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 645);
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                this.bar2});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this.splitDependencyContainerControl.Panel2;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.barButtonItem1,
                this.barBtnDeleteDependencies,
                this.barBtnAddNew,
                this.barButtonDelete,
                this.barButtonItem4,
                this.barButtonItem5});
            this.barManager.MainMenu = this.bar2;
            this.barManager.MaxItemId = 10;
            this.barManager.OptionsLayout.AllowAddNewItems = false;
            this.barManager.OptionsLayout.AllowRemoveOldItems = true;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(312, 102);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAddNew),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDelete)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.OnlyMenu;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barBtnAddNew
            // 
            this.barBtnAddNew.Caption = "Add New";
            this.barBtnAddNew.Enabled = false;
            this.barBtnAddNew.Hint = "Test Connection Settings";
            this.barBtnAddNew.Id = 3;
            this.barBtnAddNew.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barBtnAddNew.ImageOptions.SvgImage")));
            this.barBtnAddNew.Name = "barBtnAddNew";
            this.barBtnAddNew.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonDelete
            // 
            this.barButtonDelete.Caption = "Delete";
            this.barButtonDelete.Id = 4;
            this.barButtonDelete.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonDelete.ImageOptions.SvgImage")));
            this.barButtonDelete.Name = "barButtonDelete";
            this.barButtonDelete.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonDelete_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlTop.Size = new System.Drawing.Size(915, 33);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 678);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlBottom.Size = new System.Drawing.Size(915, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(915, 33);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 645);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Add Dependency";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.actions_addcircled;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barBtnDeleteDependencies
            // 
            this.barBtnDeleteDependencies.Caption = "Delete";
            this.barBtnDeleteDependencies.Id = 1;
            this.barBtnDeleteDependencies.ImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.delete;
            this.barBtnDeleteDependencies.Name = "barBtnDeleteDependencies";
            this.barBtnDeleteDependencies.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "dsdfsdfsdfsdfsdfsdfsdfsdf";
            this.barButtonItem4.Id = 7;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "sdfsdfsdfsfsdfsdfsdfsdfsdffsdfsdf";
            this.barButtonItem5.Id = 8;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // ServiceConnectionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitDependencyContainerControl);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ServiceConnectionsControl";
            this.Size = new System.Drawing.Size(1219, 678);
            ((System.ComponentModel.ISupportInitialize)(this.splitDependencyContainerControl)).EndInit();
            this.splitDependencyContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serviceConnectionTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlParent)).EndInit();
            this.panelControlParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
            this.panelControlMain.ResumeLayout(false);
            this.panelControlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHostname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMonitorDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMonitoredDirectory)).EndInit();
            this.groupControlMonitoredDirectory.ResumeLayout(false);
            this.groupControlMonitoredDirectory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDirectoryName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSharedDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDestinationGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAuthenticationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxWorkflow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditScheduledAutomation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).EndInit();
            this.panelControlTop.ResumeLayout(false);
            this.panelControlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
