/*
 * Shows a request-patch dialog for the product row selected in the patch view, and uses one of two
 * layouts. When the row has a VPM id, the form shows product details, a priority, a workflow list
 * fetched over HTTP from the AdminStudio host and a subscribe option, and Submit sends a package
 * request through PatchUIHelper and then queries its status once. Without a VPM id, the form
 * shrinks to a file picker, and Upload copies the chosen package into the monitored directory of
 * the AdminStudio service connection. LoadViewData must run before Submit because it creates
 * uiHelper. Each step that needs the AdminStudio connection first re-reads settings from the tool
 * view.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.ViewModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Logging;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using System.IO;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public class BYOPAdminStudioInformationForm : DevExpress.XtraEditors.XtraForm, IView
    {
        /// <summary>
        /// Shown when the send call returns the "-1" result; the form then closes without querying
        /// any status.
        /// </summary>
        static string DuplicatePackageRequest = "Package request not added. A request for this application already exists in the AdminStudio Backlog.";

        private readonly IMessagePublisher messagePublisher;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        /// <summary>
        /// Every user-facing error, question and confirmation in this form goes through this
        /// service.
        /// </summary>
        private IMessageBoxService messageBoxService;
        /// <summary>
        /// Used only to build PatchUIHelper in LoadViewData.
        /// </summary>
        private readonly IProgress<ProgressData> progress;
        private readonly IPatchView patchView;
        protected readonly IPatchPublisherToolView patchPublisherToolView;

        /// <summary>
        /// Holds the settings passed to LoadViewData until the first loader replaces them with a
        /// fresh GetToolSettings() result. uiHelper keeps the object it was built with.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Null until LoadViewData runs; the Submit handler calls it.
        /// </summary>
        PatchUIHelper uiHelper;
        readonly int cstId;
        string hostname;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton buttonSendAdminStudio;
        private DevExpress.XtraEditors.LabelControl labelProductName;
        /// <summary>
        /// Caption whose text is "Source:", shown beside labelControlSource.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelVendor;
        /// <summary>
        /// Caption whose text is "Priority:", shown beside comboBoxEditPriority.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelSilentParam;
        /// <summary>
        /// Caption whose text is "Version:", shown beside labelControlVersion.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelArchitecture;
        /// <summary>
        /// Caption whose text is "Vendor:", shown beside labelControlVendor.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelPatchedVersion;
        /// <summary>
        /// Has the fixed items "1" to "5" with text editing disabled, so the priority sent is
        /// always one of these strings.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPriority;
        private DevExpress.XtraEditors.LabelControl labelControlProductName;
        private DevExpress.XtraEditors.LabelControl labelControlSource;
        private DevExpress.XtraEditors.LabelControl labelControlVendor;
        private DevExpress.XtraEditors.LabelControl labelControlVersion;
        /// <summary>
        /// Instruction text at the top, which each layout rewrites.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelWorkflow;
        /// <summary>
        /// Holds WorkflowItem objects from the catalogue call, and Submit casts the selection back
        /// to WorkflowItem.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditWorkflow;
        private DevExpress.XtraEditors.CheckEdit checkEditSubscribe;
        private DevExpress.XtraEditors.LabelControl labelPackagePath;
        /// <summary>
        /// Read-only, so only the Browse handler fills it.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditPackagePath;
        private DevExpress.XtraEditors.SimpleButton buttonBrowsePackage;
        private DevExpress.XtraEditors.SimpleButton buttonUploadPackage;

        /// <summary>
        /// Constant for every instance of this view.
        /// </summary>
        public PatchViewType ViewType
        {
            get { return PatchViewType.Byop; }
        }

        /// <summary>
        /// Builds the controls before storing the collaborators. Nothing is loaded here, so
        /// LoadViewData must follow before the form shows real data.
        /// </summary>
        public BYOPAdminStudioInformationForm(
            IPatchView patchView,
            ISvmService svmService,
            ISvmApiCacheService cacheService,
            IMessagePublisher messagePublisher,
            IProgress<ProgressData> progress,
            int cstId,
            IPatchPublisherToolView patchPublisherToolView,
            IMessageBoxService messageBoxService)
        {
            InitializeComponent();
            this.patchView = patchView;
            this.messagePublisher = messagePublisher;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.cstId = cstId;
            this.patchPublisherToolView = patchPublisherToolView;
            this.messageBoxService = messageBoxService;
            this.progress = progress;
        }

        /// <summary>
        /// Stores the settings, creates the helper that Submit uses, then lays out the form. Being
        /// async void, it cannot be awaited by its caller, which regains control at the first
        /// await.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // The using scope spans the await, so the CursorWait stays in effect until the layout
            // and the workflow HTTP call both finish.
            using (new CursorWait())
            {
                toolSettings = settings;
                uiHelper = new PatchUIHelper(toolSettings, svmService, cacheService, progress);
                await LoadPatchInformationView();
            }
        }

        /// <summary>
        /// Refreshes settings, fills the labels from the selected row, then picks the full request
        /// layout or the upload layout by whether VpmId is empty. Workflows are loaded last, for
        /// either layout.
        /// </summary>
        public async Task LoadPatchInformationView()
        {
            // UpdateToolSettings is called before GetToolSettings here and in the other two
            // methods that read the AdminStudio connection.
            patchPublisherToolView.UpdateToolSettings();
            toolSettings = patchPublisherToolView.GetToolSettings();

            // Only the first connection of type AdminStudio is used; the result is null when none
            // is configured.
            var _adminStudio = toolSettings.ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);


            // A missing or non-ProductByop row keeps the designer placeholder texts and also skips
            // the workflow load.
            var _selectedRow = patchView.RowSelected as ProductByop;
            if (_selectedRow == null)
                return;

            labelControlProductName.Text = labelProductName.ToolTip = _selectedRow.ProductName;
            // When no AdminStudio connection exists the source is left empty.
            labelControlSource.Text = labelControlSource.ToolTip = _adminStudio?.ConnectionName;
            labelControlVendor.Text = labelControlVendor.ToolTip = _selectedRow.VendorName;
            // PatchedVersion wins unless it is null or empty. For example, PatchedVersion "" and
            // SecureVersion "2.1" show "2.1".
            labelControlVersion.Text = labelControlVersion.ToolTip = String.IsNullOrEmpty(_selectedRow.PatchedVersion) ? _selectedRow.SecureVersion : _selectedRow.PatchedVersion;
            // Index 2 is the third of the items "1" to "5", so the default priority sent is "3".
            comboBoxEditPriority.SelectedIndex = 2; // Default is 3rd

            // If VPM has this patch, show the full form
            if (!string.IsNullOrEmpty(_selectedRow.VpmId))
            {
                // A height of 380 fits the workflow row at y 235 and the subscribe box at y 270.
                // The Submit button moves to y 330, below its designer position of 312.
                this.ClientSize = new System.Drawing.Size(615, 380);
                
                buttonSendAdminStudio.Visible = true;
                buttonSendAdminStudio.Text = "Submit";
                buttonSendAdminStudio.Location = new System.Drawing.Point(471, 330);
                buttonSendAdminStudio.BringToFront();
                
                // Show subscribe checkbox only when patch is in VPM
                checkEditSubscribe.Visible = true;
                // Starts checked, so Submit sends "Yes" unless the user clears it.
                checkEditSubscribe.Checked = true;
                
                // Show all product details
                labelProductName.Visible = true;
                labelControlProductName.Visible = true;
                labelControlSource.Visible = true;
                labelVendor.Visible = true;
                labelPatchedVersion.Visible = true;
                labelControlVendor.Visible = true;
                labelArchitecture.Visible = true;
                labelControlVersion.Visible = true;
                labelSilentParam.Visible = true;
                comboBoxEditPriority.Visible = true;
                labelWorkflow.Visible = true;
                comboBoxEditWorkflow.Visible = true;
                
                labelControl1.Text = "Please review the patch request details and click on Submit to send a request to the configured AdminStudio to create a patch.";
                
                // Hide package upload controls
                labelPackagePath.Visible = false;
                textEditPackagePath.Visible = false;
                buttonBrowsePackage.Visible = false;
                buttonUploadPackage.Visible = false;

                // Applies the size, position and visibility changes made above in one layout pass.
                this.PerformLayout();
            }
            else
            {
                // Simple form for manual package upload
                this.ClientSize = new System.Drawing.Size(615, 195);
                
                // With Submit hidden, the send path runs only from the VPM layout, where
                // packageFeedId can be set.
                buttonSendAdminStudio.Visible = false;
                checkEditSubscribe.Visible = false;
                
                // Hide product detail controls
                labelProductName.Visible = false;
                labelControlProductName.Visible = false;
                labelControlSource.Visible = false;
                labelVendor.Visible = false;
                labelPatchedVersion.Visible = false;
                labelControlVendor.Visible = false;
                labelArchitecture.Visible = false;
                labelControlVersion.Visible = false;
                labelSilentParam.Visible = false;
                comboBoxEditPriority.Visible = false;
                labelWorkflow.Visible = false;
                comboBoxEditWorkflow.Visible = false;
                
                labelControl1.Text = "The requested patch is not available in VPM. Please provide the package path by browsing and selecting the appropriate file.";
                
                // Update label text and show package upload controls
                labelPackagePath.Text = "Package File Location:";
                labelPackagePath.Visible = true;
                textEditPackagePath.Visible = true;
                buttonBrowsePackage.Visible = true;
                buttonUploadPackage.Visible = true;
            }

            // Load workflows from AdminStudio API
            await LoadAvailableWorkflowsAsync();
        }

        /// <summary>
        /// Load available package automation workflows from AdminStudio API
        /// </summary>
        private async Task LoadAvailableWorkflowsAsync()
        {
            // Each failure path logs and returns without throwing to the caller. A missing
            // connection, a non-success status, a network error or a timeout leaves the combo
            // unchanged. A parsing failure clears it, because the list is cleared before the empty
            // parse result is added.
            try
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Loading workflows from AdminStudio API");

                patchPublisherToolView.UpdateToolSettings();
                toolSettings = patchPublisherToolView.GetToolSettings();
                var adminStudio = toolSettings.ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio);

                if (adminStudio == null)
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Error("No AdminStudio connection configured");
                    return;
                }

                string apiUrl = "http://" + adminStudio.HostName + ":8086/catalog/PackageAutomationWorkflows";
                Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Fetching workflows from: " + apiUrl);

                using (var httpClient = new HttpClient())
                {
                    // If the request takes longer than 30 seconds, HttpClient throws, and the
                    // outer catch logs it.
                    httpClient.Timeout = TimeSpan.FromSeconds(30);
                    var response = await httpClient.GetAsync(apiUrl);

                    if (!response.IsSuccessStatusCode)
                    {
                        Welrotec.PatchPublisher.Logging.Logging.Logger.Error(String.Format("Failed to fetch workflows. Status: {0}", response.StatusCode));
                        return;
                    }

                    // The body is read as text because the catalogue is parsed as XML below.
                    string xmlContent = await response.Content.ReadAsStringAsync();
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Received workflows XML response");

                    // Parse XML response
                    var workflowItems = ParseWorkflowsFromXml(xmlContent);

                    // Clear existing items and populate combo box
                    comboBoxEditWorkflow.Properties.Items.Clear();
                    // Items are added as WorkflowItem objects rather than strings, so the id
                    // travels with the selection.
                    foreach (var workflow in workflowItems)
                    {
                        comboBoxEditWorkflow.Properties.Items.Add(workflow);
                    }

                    // Select first item if available
                    if (comboBoxEditWorkflow.Properties.Items.Count > 0)
                    {
                        // Auto-selects the first workflow, so Submit sends a workflowId even if
                        // the user never opens the list.
                        comboBoxEditWorkflow.SelectedIndex = 0;
                        Welrotec.PatchPublisher.Logging.Logging.Logger.Info(String.Format("Loaded {0} workflows successfully", workflowItems.Count));
                    }
                    else
                    {
                        Welrotec.PatchPublisher.Logging.Logging.Logger.Info("No workflows found in the response");
                    }
                }
            }
            catch (Exception ex)
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("Error loading workflows: " + ex.Message);
                Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Parse workflows XML response from AdminStudio API
        /// </summary>
        private List<WorkflowItem> ParseWorkflowsFromXml(string xmlContent)
        {
            // Never returns null. Malformed XML yields an empty list, because XDocument.Parse
            // throws before any item is added.
            List<WorkflowItem> workflows = new List<WorkflowItem>();

            try
            {
                XDocument xdoc = XDocument.Parse(xmlContent);
                // Matches any element named data at any depth that has a WorkflowId child, using
                // names with no namespace. For example,
                // <data><WorkflowId>7</WorkflowId><WorkflowName>Repackage</WorkflowName></data>
                // becomes one item.
                var dataElements = xdoc.Descendants("data").Where(d => d.Element("WorkflowId") != null);

                foreach (var dataElement in dataElements)
                {
                    string workflowId = dataElement.Element("WorkflowId")?.Value;
                    string workflowName = dataElement.Element("WorkflowName")?.Value;

                    // An entry with an empty id, or an empty or missing name, is skipped without
                    // logging.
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
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("Error parsing workflow XML: " + ex.Message);
                Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ex);
            }

            return workflows;
        }

        /// <summary>
        /// Has no body, so calls through IView have no effect here.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Has no body, so calls through IView have no effect here.
        /// </summary>
        public void SetDataSource()
        {
        }

        #region Event Handlers

        /// <summary>
        /// Does nothing when the event args are null or the link is null or empty.
        /// </summary>
        private void hyperlinkLabelDownload_Click(object sender, HyperlinkClickEventArgs e)
        {
            var link = e?.Link;
            if (!string.IsNullOrEmpty(link))
            {
                ProcessInvoker.OpenWebLink(link);
            }
        }
        /// <summary>
        /// Builds the request from the label texts on screen, not from the row, then sends it
        /// through uiHelper. A null result shows a connection error, "-1" shows the duplicate
        /// message, and any other result is used to fetch a status once. The form closes on each of
        /// these outcomes.
        /// </summary>
        private async void buttonSendAdminStudio_Click(object sender, EventArgs e)
        {
            // Retrieve Rest data
            var requestData = new ByopPackageRequestContext();
            requestData.product = labelControlProductName.Text;
            // This is the AdminStudio connection name set during load, which is empty when no
            // connection exists.
            requestData.source = labelControlSource.Text;
            requestData.vendor = labelControlVendor.Text;
            requestData.version = labelControlVersion.Text;
            // Sent as the item text, one of "1" to "5".
            requestData.priority = comboBoxEditPriority.SelectedItem.ToString();

            // Get VPM ID from the selected product
            var selectedProduct = patchView.RowSelected as ProductByop;
            // packageFeedId is set only when the row has a VpmId; otherwise it keeps whatever
            // default the context gives it.
            if (selectedProduct != null && !string.IsNullOrEmpty(selectedProduct.VpmId))
            {
                requestData.packageFeedId = selectedProduct.VpmId;
            }

            // Get selected workflow ID
            if (comboBoxEditWorkflow.SelectedItem != null)
            {
                // workflowId stays unset when no item is selected, for example when the catalogue
                // call failed and the list is empty.
                var selectedWorkflow = comboBoxEditWorkflow.SelectedItem as WorkflowItem;
                if (selectedWorkflow != null)
                {
                    requestData.workflowId = selectedWorkflow.WorkflowId;
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Selected workflow: " + selectedWorkflow.WorkflowName + " (ID: " + selectedWorkflow.WorkflowId + ")");
                }
            }

            // Get subscribe state from checkbox
            requestData.subscribe = checkEditSubscribe.Checked == true ? "Yes" : "No";

            // Nothing in this handler resets the status after processing.
            patchPublisherToolView.SetProcessingStatus();

            using (new CursorWait())
            {
                // Sending data to AdminStudio
                var result = await uiHelper.SendPackageRequestData<SvmResult>(requestData);

                if (result != null)
                {
                    // "-1" marks a duplicate request in the backlog; any other non-null result is
                    // passed on as the key for the status query.
                    if (result == "-1")
                    {
                        messageBoxService.ShowError(DuplicatePackageRequest, "Error");
                        Close();
                        return;
                    }
                    else
                    {
                        // The status is queried once, after a fixed 3-second pause, with no retry.
                        // If the status is null, no message is shown before the form closes.
                        await Task.Delay(3000);
                        var resultxml = await uiHelper.GetPackageStatusData<SvmResult>(result);
                        if (resultxml != null)
                        {
                            string message = "PackageRequest status: " + resultxml;
                            messageBoxService.ShowInfo(message, "Confirmation");
                        }
                    }
                }
                else
                {
                    // When Adminstudio is installed but Service is not running
                    messageBoxService.ShowError("Connection timed out. Please make sure AdminStudio is installed and AdminStudio Host is running on the machine.", "Error");
                }

                // Reached after the null-result error and after the status step, so the dialog
                // closes on both paths.
                Close();
            }
        }

        /// <summary>
        /// Only fills the read-only path box, so cancelling the dialog keeps any earlier path. The
        /// filter offers .msi, .exe and .zip first, with All Files as a second choice.
        /// </summary>
        private void buttonBrowsePackage_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Package Files (*.msi;*.exe;*.zip)|*.msi;*.exe;*.zip|All Files (*.*)|*.*";
                openFileDialog.Title = "Select Package File";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    textEditPackagePath.Text = openFileDialog.FileName;
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Package selected: " + openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Validates the path and the file's existence before any status change, then resolves the
        /// monitored directory, asks before overwriting a same-named file, and copies. The early
        /// returns inside the try skip Close, so a missing directory or a declined overwrite leaves
        /// the form open, while success and caught errors close it.
        /// </summary>
        private async void buttonUploadPackage_Click(object sender, EventArgs e)
        {
            // Validate package path
            if (string.IsNullOrEmpty(textEditPackagePath.Text))
            {
                messageBoxService.ShowError("Please select a package file to upload.", "Validation Error");
                return;
            }

            // Check if file exists
            if (!File.Exists(textEditPackagePath.Text))
            {
                messageBoxService.ShowError("The selected package file does not exist.", "Error");
                return;
            }

            // Set only after both checks pass, so a validation failure leaves the status
            // untouched.
            patchPublisherToolView.SetProcessingStatus();
            
            using (new CursorWait())
            {
                try
                {
                    // Get monitored directory from settings
                    string monitoredDir = await GetMonitoredDirectoryPathAsync();
                    
                    // A null or empty directory means either that none is configured or that the
                    // lookup failed; both get the same message.
                    if (string.IsNullOrEmpty(monitoredDir))
                    {
                        messageBoxService.ShowError("No monitored directory configured. Please set up a monitored directory first in Service Connections.", "Configuration Error");
                        patchPublisherToolView.SetReadyStatus();
                        return;
                    }

                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Monitored directory path: " + monitoredDir);

                    // Copy the package file to monitored directory
                    messagePublisher.ReportProgress("Copying package to monitored directory: " + monitoredDir);
                    
                    string sourceFile = textEditPackagePath.Text;
                    string fileName = Path.GetFileName(sourceFile);
                    // Only the file name is kept. For example, C:\pkgs\app.msi with the directory
                    // \\srv\watch gives \\srv\watch\app.msi.
                    string destinationPath = Path.Combine(monitoredDir, fileName);

                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Copying from: " + sourceFile);
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Copying to: " + destinationPath);

                    // Check if file already exists at destination
                    if (File.Exists(destinationPath))
                    {
                        // Any answer other than Yes aborts. If the user agrees, the copy below
                        // overwrites the file; with no existing file, no question is asked.
                        var result = messageBoxService.ShowQuestion("File '" + fileName + "' already exists in the monitored directory. Do you want to overwrite it?", "File Exists");

                        if (result != DialogResult.Yes)
                        {
                            patchPublisherToolView.SetReadyStatus();
                            return;
                        }
                    }

                    // Copy the package file
                    File.Copy(sourceFile, destinationPath, overwrite: true);
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Package copied successfully to: " + destinationPath);
                    messagePublisher.ReportProgress("Package copied successfully to monitored directory.");

                    messageBoxService.ShowInfo("Package uploaded successfully.\nFile: " + fileName + "\nDestination: " + monitoredDir + "\n\nThe package will be automatically processed by the monitored directory service.", "Success");
                }
                catch (UnauthorizedAccessException accessEx)
                {
                    // Checked before IOException, so permission failures get their own message.
                    Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(accessEx);
                    messageBoxService.ShowError("Access denied. You don't have permission to access the monitored directory.\nError: " + accessEx.Message, "Access Denied");
                }
                catch (IOException ioEx)
                {
                    // Covers other copy failures, such as a missing directory or a locked file.
                    Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ioEx);
                    messageBoxService.ShowError("Error copying package file.\nError: " + ioEx.Message, "File Copy Error");
                }
                catch (Exception ex)
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ex);
                    messageBoxService.ShowError("Error uploading package: " + ex.Message, "Error");
                }
                finally
                {
                    // Runs on every path that enters the try, including the early returns.
                    patchPublisherToolView.SetReadyStatus();
                }

                // Reached only when the try finishes without returning: after a successful copy or
                // after a caught exception.
                Close();
            }
        }

        /// <summary>
        /// Get the monitored directory path from service connection settings
        /// </summary>
        private async Task<string> GetMonitoredDirectoryPathAsync()
        {
            // Contains no await, so it runs synchronously and returns a completed task. The
            // connection must be a ServiceConnection; any other concrete type counts as missing.
            // MonitoredDirectorySettings.MonitoredDirectoryPath is preferred, then the
            // connection's own MonitoredDirectoryPath. Null means no path was found or an
            // exception was logged.
            try
            {
                // Get the service connection settings
                patchPublisherToolView.UpdateToolSettings();
                toolSettings = patchPublisherToolView.GetToolSettings();
                var serviceConnectionSettings = toolSettings.ServiceConnections.FirstOrDefault(x => x.ServiceType == ServiceConnectionType.AdminStudio) as ServiceConnection;

                if (serviceConnectionSettings == null)
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Error("No AdminStudio connection found");
                    return null;
                }

                // Check if monitored directory is configured
                if (serviceConnectionSettings.MonitoredDirectorySettings != null && 
                    !string.IsNullOrEmpty(serviceConnectionSettings.MonitoredDirectorySettings.MonitoredDirectoryPath))
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Found monitored directory path from MonitoredDirectorySettings: " + serviceConnectionSettings.MonitoredDirectorySettings.MonitoredDirectoryPath);
                    return serviceConnectionSettings.MonitoredDirectorySettings.MonitoredDirectoryPath;
                }

                // Fallback: check if MonitoredDirectoryPath is set directly on service connection
                if (!string.IsNullOrEmpty(serviceConnectionSettings.MonitoredDirectoryPath))
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Found monitored directory path from MonitoredDirectoryPath property: " + serviceConnectionSettings.MonitoredDirectoryPath);
                    return serviceConnectionSettings.MonitoredDirectoryPath;
                }

                Welrotec.PatchPublisher.Logging.Logging.Logger.Info("No monitored directory path configured in service connection settings");
                return null;
            }
            catch (Exception ex)
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("Error retrieving monitored directory: " + ex.Message);
                Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ex);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, not during finalization,
        /// then lets the base form release its child controls.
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
        /// Sets the starting state: a client area 195 high, the upload controls hidden and the
        /// request controls visible. LoadPatchInformationView then overrides size and visibility
        /// for the chosen layout. Layout stays suspended, and each editor's properties stay inside
        /// BeginInit and EndInit, until every control has been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BYOPAdminStudioInformationForm));
            buttonSendAdminStudio = new DevExpress.XtraEditors.SimpleButton();
            labelProductName = new DevExpress.XtraEditors.LabelControl();
            labelVendor = new DevExpress.XtraEditors.LabelControl();
            labelSilentParam = new DevExpress.XtraEditors.LabelControl();
            labelArchitecture = new DevExpress.XtraEditors.LabelControl();
            labelPatchedVersion = new DevExpress.XtraEditors.LabelControl();
            comboBoxEditPriority = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControlProductName = new DevExpress.XtraEditors.LabelControl();
            labelControlSource = new DevExpress.XtraEditors.LabelControl();
            labelControlVendor = new DevExpress.XtraEditors.LabelControl();
            labelControlVersion = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelWorkflow = new DevExpress.XtraEditors.LabelControl();
            comboBoxEditWorkflow = new DevExpress.XtraEditors.ComboBoxEdit();
            checkEditSubscribe = new DevExpress.XtraEditors.CheckEdit();
            labelPackagePath = new DevExpress.XtraEditors.LabelControl();
            textEditPackagePath = new DevExpress.XtraEditors.TextEdit();
            buttonBrowsePackage = new DevExpress.XtraEditors.SimpleButton();
            buttonUploadPackage = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEditPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditPackagePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEditWorkflow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEditSubscribe.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSendAdminStudio
            // 
            buttonSendAdminStudio.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSendAdminStudio.Location = new System.Drawing.Point(471, 312);
            buttonSendAdminStudio.Margin = new Padding(5);
            buttonSendAdminStudio.Name = "buttonSendAdminStudio";
            buttonSendAdminStudio.Size = new System.Drawing.Size(130, 36);
            buttonSendAdminStudio.TabIndex = 2;
            buttonSendAdminStudio.Text = "Submit";
            buttonSendAdminStudio.Click += new EventHandler(buttonSendAdminStudio_Click);
            // 
            // labelProductName
            // 
            labelProductName.Location = new System.Drawing.Point(29, 67);
            labelProductName.Name = "labelProductName";
            labelProductName.Size = new System.Drawing.Size(85, 16);
            labelProductName.TabIndex = 10;
            labelProductName.Text = "Product Name:";
            // 
            // labelVendor
            // 
            labelVendor.Location = new System.Drawing.Point(29, 99);
            labelVendor.Name = "labelVendor";
            labelVendor.Size = new System.Drawing.Size(45, 16);
            labelVendor.TabIndex = 11;
            labelVendor.Text = "Source:";
            // 
            // labelSilentParam
            // 
            labelSilentParam.Location = new System.Drawing.Point(29, 203);
            labelSilentParam.Name = "labelSilentParam";
            labelSilentParam.Size = new System.Drawing.Size(45, 16);
            labelSilentParam.TabIndex = 14;
            labelSilentParam.Text = "Priority:";
            // 
            // labelArchitecture
            // 
            labelArchitecture.Location = new System.Drawing.Point(29, 168);
            labelArchitecture.Name = "labelArchitecture";
            labelArchitecture.Size = new System.Drawing.Size(48, 16);
            labelArchitecture.TabIndex = 13;
            labelArchitecture.Text = "Version:";
            // 
            // labelPatchedVersion
            // 
            labelPatchedVersion.Location = new System.Drawing.Point(29, 133);
            labelPatchedVersion.Name = "labelPatchedVersion";
            labelPatchedVersion.Size = new System.Drawing.Size(46, 16);
            labelPatchedVersion.TabIndex = 12;
            labelPatchedVersion.Text = "Vendor:";
            // 
            // comboBoxEditPriority
            // 
            comboBoxEditPriority.Location = new System.Drawing.Point(127, 200);
            comboBoxEditPriority.Name = "comboBoxEditPriority";
            comboBoxEditPriority.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            comboBoxEditPriority.Properties.Items.AddRange(new object[] {
                "1",
                "2",
                "3",
                "4",
                "5"});
            comboBoxEditPriority.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxEditPriority.Size = new System.Drawing.Size(125, 22);
            comboBoxEditPriority.TabIndex = 15;
            // 
            // labelControlProductName
            // 
            labelControlProductName.Location = new System.Drawing.Point(127, 67);
            labelControlProductName.Name = "labelControlProductName";
            labelControlProductName.Size = new System.Drawing.Size(80, 16);
            labelControlProductName.TabIndex = 16;
            labelControlProductName.Text = "Product Name";
            // 
            // labelControlSource
            // 
            labelControlSource.Location = new System.Drawing.Point(127, 99);
            labelControlSource.Name = "labelControlSource";
            labelControlSource.Size = new System.Drawing.Size(40, 16);
            labelControlSource.TabIndex = 17;
            labelControlSource.Text = "Source";
            // 
            // labelControlVendor
            // 
            labelControlVendor.Location = new System.Drawing.Point(127, 133);
            labelControlVendor.Name = "labelControlVendor";
            labelControlVendor.Size = new System.Drawing.Size(41, 16);
            labelControlVendor.TabIndex = 18;
            labelControlVendor.Text = "Vendor";
            // 
            // labelControlVersion
            // 
            labelControlVersion.Location = new System.Drawing.Point(127, 168);
            labelControlVersion.Name = "labelControlVersion";
            labelControlVersion.Size = new System.Drawing.Size(43, 16);
            labelControlVersion.TabIndex = 19;
            labelControlVersion.Text = "Version";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelControl1.Location = new System.Drawing.Point(29, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(572, 35);
            labelControl1.TabIndex = 20;
            labelControl1.Text = "Please review the patch request details and click on Submit to send a request to the configured AdminStudio to create a patch.";
            // 
            // labelWorkflow
            // 
            labelWorkflow.Location = new System.Drawing.Point(29, 238);
            labelWorkflow.Name = "labelWorkflow";
            labelWorkflow.Size = new System.Drawing.Size(59, 16);
            labelWorkflow.TabIndex = 21;
            labelWorkflow.Text = "Workflow:";
            // 
            // comboBoxEditWorkflow
            // 
            comboBoxEditWorkflow.Location = new System.Drawing.Point(127, 235);
            comboBoxEditWorkflow.Name = "comboBoxEditWorkflow";
            comboBoxEditWorkflow.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            comboBoxEditWorkflow.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxEditWorkflow.Size = new System.Drawing.Size(474, 22);
            comboBoxEditWorkflow.TabIndex = 22;
            // 
            // checkEditSubscribe
            // 
            checkEditSubscribe.Location = new System.Drawing.Point(127, 270);
            checkEditSubscribe.Name = "checkEditSubscribe";
            checkEditSubscribe.Properties.Caption = "Subscribe to package updates";
            checkEditSubscribe.Size = new System.Drawing.Size(200, 24);
            checkEditSubscribe.TabIndex = 23;
            // 
            // labelPackagePath
            // 
            labelPackagePath.Location = new System.Drawing.Point(29, 70);
            labelPackagePath.Name = "labelPackagePath";
            labelPackagePath.Size = new System.Drawing.Size(140, 16);
            labelPackagePath.TabIndex = 24;
            labelPackagePath.Text = "Package Path:";
            labelPackagePath.Visible = false;
            // 
            // textEditPackagePath
            // 
            textEditPackagePath.Location = new System.Drawing.Point(175, 67);
            textEditPackagePath.Name = "textEditPackagePath";
            textEditPackagePath.Properties.ReadOnly = true;
            textEditPackagePath.Size = new System.Drawing.Size(345, 22);
            textEditPackagePath.TabIndex = 25;
            textEditPackagePath.Visible = false;
            // 
            // buttonBrowsePackage
            // 
            buttonBrowsePackage.Location = new System.Drawing.Point(526, 65);
            buttonBrowsePackage.Name = "buttonBrowsePackage";
            buttonBrowsePackage.Size = new System.Drawing.Size(75, 26);
            buttonBrowsePackage.TabIndex = 26;
            buttonBrowsePackage.Text = "Browse...";
            buttonBrowsePackage.Click += new EventHandler(buttonBrowsePackage_Click);
            buttonBrowsePackage.Visible = false;
            // 
            // buttonUploadPackage
            // 
            buttonUploadPackage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonUploadPackage.Location = new System.Drawing.Point(471, 109);
            buttonUploadPackage.Margin = new Padding(5);
            buttonUploadPackage.Name = "buttonUploadPackage";
            buttonUploadPackage.Size = new System.Drawing.Size(130, 36);
            buttonUploadPackage.TabIndex = 27;
            buttonUploadPackage.Text = "Upload Package";
            buttonUploadPackage.Click += new EventHandler(buttonUploadPackage_Click);
            buttonUploadPackage.Visible = false;
            // 
            // BYOPAdminStudioInformationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 195);
            this.Controls.Add(buttonUploadPackage);
            this.Controls.Add(buttonBrowsePackage);
            this.Controls.Add(textEditPackagePath);
            this.Controls.Add(labelPackagePath);
            this.Controls.Add(checkEditSubscribe);
            this.Controls.Add(comboBoxEditWorkflow);
            this.Controls.Add(labelWorkflow);
            this.Controls.Add(labelControl1);
            this.Controls.Add(labelControlVersion);
            this.Controls.Add(labelControlVendor);
            this.Controls.Add(labelControlSource);
            this.Controls.Add(labelControlProductName);
            this.Controls.Add(comboBoxEditPriority);
            this.Controls.Add(labelPatchedVersion);
            this.Controls.Add(labelArchitecture);
            this.Controls.Add(labelSilentParam);
            this.Controls.Add(labelVendor);
            this.Controls.Add(labelProductName);
            this.Controls.Add(buttonSendAdminStudio);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("BYOPAdminStudioInformationForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BYOPAdminStudioInformationForm";
            this.Text = "Request Patch";
            ((System.ComponentModel.ISupportInitialize)(comboBoxEditPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEditWorkflow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEditSubscribe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditPackagePath.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
