/*
 * Edits one ConfigManager distribution connection on a DevExpress form: connection name, server,
 * site code, a content location path, and separate credentials for the distribution system and for
 * the content location. LoadViewData fills the editors from the settings entry with a given name.
 * SaveViewData writes the editor values into a new or existing settings entry. TestConnection
 * builds a fresh object from the editors, checks the mandatory fields and passes it to the
 * distribution service. Load, Save and the test each replace the shared
 * configManagerDistributionSystem field, and event handlers keep the content location credential
 * editors in step with the auth type and the "use same server" box.
 */
namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using Welrotec.PatchPublisher.API.Distribution;
    using Welrotec.PatchPublisher.Services;
    using Welrotec.PatchPublisher.ViewModels;
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Welrotec.PatchPublisher.Controls.Core;
    using Welrotec.PatchPublisher.Core;
    using Welrotec.PatchPublisher.Core.Contexts;
    using Welrotec.PatchPublisher.Core.Model;
    using Welrotec.PatchPublisher.Core.Model.SCCM;
    using Welrotec.PatchPublisher.Core.Settings;
    using Welrotec.PatchPublisher.Extensions;
    using Welrotec.PatchPublisher.Logging;

    public class SCCMControl : XtraUserControl, IDistributionSystemView
    {
        /// <summary>
        /// Injected services: progress messages go to the publisher, persistence goes through the
        /// settings, and connection tests go through the distribution service.
        /// </summary>
        private readonly IMessagePublisher messagePublisher = null;
        private readonly IMessageBoxService messageBoxService = null;
        private readonly IDistributionService distributionService = null;
        private readonly IPatchPublisherSettings toolSettings = null;
        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }

        /// <summary>
        /// Decides whether SaveViewData creates and registers a new entry or edits the stored one.
        /// It is also passed into the test connection context.
        /// </summary>
        public bool IsNewConnection { get; set; }

        /// <summary>
        /// Set to true after a successful test connection and cleared after a new connection is
        /// first saved.
        /// </summary>
        public bool IsControlDirty { get; set; }

        public DistributionSystemType DistributionSystem => DistributionSystemType.SCCMConnection;

        /// <summary>
        /// Working copy shared by load, save and test. CreateDistributionData, LoadViewData and
        /// SaveViewData each replace it, so it reflects whichever of them ran last.
        /// </summary>
        private ConfigManagerDistributionSystem configManagerDistributionSystem;

        public string AssignmentGroupIds { get; set; }

        public SCCMControl(IMessagePublisher messagePublisher,
                           IMessageBoxService messageBoxService,
                           IDistributionService distributionService,
                           IPatchPublisherSettings toolSettings,
                           IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();

            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.distributionService = distributionService;
            this.toolSettings = toolSettings;
            PatchPublisherToolView = patchPublisherToolView;

            // The field has not been assigned yet inside the constructor, so the null-conditional
            // yields null and the default connection name is filled in.
            if(string.IsNullOrEmpty(configManagerDistributionSystem?.ConnectionName))
            {
                txtEditSCCMConnectionName.Text = "ConfigManager Connection 1";
            }
            checkEditUseSSL.Checked = true;
            checkEditUseSSL.Enabled = false;
        }


        /// <summary>
        /// Builds a new object from the current editor contents and stores it in the shared field
        /// as well as returning it. An auth combo with no selection counts as Server.
        /// </summary>
        private ConfigManagerDistributionSystem CreateDistributionData()
        {
            var distributionAuthType = cbeDistributionAuthType.SelectedItem == null ? (int)AuthenticationTypes.Server : (int)cbeDistributionAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();
            var contentLocationAuthType = cbeContentLocationAuthType.SelectedItem == null ? (int)AuthenticationTypes.Server : (int)cbeContentLocationAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();                        

            configManagerDistributionSystem = new ConfigManagerDistributionSystem(txtEditSCCMConnectionName.Text,
                                                                                         txtEditServerId.Text,
                                                                                         txtEditSiteCode.Text,
                                                                                         distributionAuthType,
                                                                                         txtEditDistributionUserName.Text,
                                                                                         txtEditDistributionPassword.Text,
                                                                                         txtEditContentLocationPath.Text,
                                                                                         contentLocationAuthType,
                                                                                         txtEditContentLocationUserName.Text,
                                                                                         txtEditContentLocationPassword.Text,
                                                                                         checkEditUseSSL.Checked);
            
            // This flag is not a constructor argument, so it is set after construction from the
            // "use same server" box.
            configManagerDistributionSystem.UseDistributionCredentials = checkBoxUseSameServer.Checked;
            return configManagerDistributionSystem;
        }


        /// <summary>
        /// Records the name so a later SaveViewData on an existing connection looks the entry up
        /// under it. If settings have no entry for the name, the editors are left untouched.
        /// </summary>
        public void LoadViewData(string connectionName)
        {
            ConnectionName = connectionName;
            configManagerDistributionSystem = toolSettings.GetDistributionSystem<ConfigManagerDistributionSystem>(ConnectionName);

            if (configManagerDistributionSystem == null)
            {
                return;
            }

            txtEditSCCMConnectionName.Text = string.IsNullOrEmpty(configManagerDistributionSystem.ConnectionName) ? "ConfigManager Connection 1" : configManagerDistributionSystem.ConnectionName;
            
            // Server, site code and path are copied only when ServerId is non-null; otherwise
            // those editors keep their current text.
            if (configManagerDistributionSystem.ServerId != null)
            {
                txtEditServerId.Text = configManagerDistributionSystem.ServerId;
                txtEditSiteCode.Text = configManagerDistributionSystem.SiteCode;
                txtEditContentLocationPath.Text = configManagerDistributionSystem.ContentLocationPath;
                checkEditUseSSL.Checked = true;
            }

            checkEditUseSSL.Enabled = false;

            // The stored auth type is used directly as a combo index, and out-of-range values fall
            // back to index 0. For example, a stored 3 with the one designer item (count 1) fails
            // the < 1 check and selects index 0.
            if (configManagerDistributionSystem.DistributionAuthType >= 0 && configManagerDistributionSystem.DistributionAuthType < cbeDistributionAuthType.Properties.Items.Count)
            {
                cbeDistributionAuthType.SelectedIndex = configManagerDistributionSystem.DistributionAuthType;
            }
            else
            {
                cbeDistributionAuthType.SelectedIndex = 0;
            }

            if (configManagerDistributionSystem.ContentLocationAuthType >= 0 && configManagerDistributionSystem.ContentLocationAuthType < cbeContentLocationAuthType.Properties.Items.Count)
            {
                cbeContentLocationAuthType.SelectedIndex = configManagerDistributionSystem.ContentLocationAuthType;
            }
            else
            {
                cbeContentLocationAuthType.SelectedIndex = 0;
            }

            // If this changes the check state, the CheckedChanged handler runs now, before the
            // credential editors are filled. The stored credentials written below then replace
            // whatever the handler copied or cleared.
            checkBoxUseSameServer.Checked = configManagerDistributionSystem.UseDistributionCredentials;
            txtEditDistributionUserName.Text = configManagerDistributionSystem.DistributionAuthCredentialsValue?.Username;
            txtEditDistributionPassword.Text = configManagerDistributionSystem.DistributionAuthCredentialsValue?.Password;
            txtEditContentLocationUserName.Text = configManagerDistributionSystem.ContentAuthCredentialsValue?.Username;
            txtEditContentLocationPassword.Text = configManagerDistributionSystem.ContentAuthCredentialsValue?.Password;            
        }

        /// <summary>
        /// Copies the editors into the settings entry. An empty connection name only logs an error
        /// and saves nothing.
        /// </summary>
        public void SaveViewData()
        {
            if (string.IsNullOrEmpty(txtEditSCCMConnectionName.Text))
            {
                Logging.Logger.Error("Unable to proceed. Connection details are invalid!");
                return;
            }
            
            // An existing entry is fetched under the old ConnectionName before the name is
            // overwritten. This is how a rename updates the same entry instead of creating
            // another.
            configManagerDistributionSystem = IsNewConnection ? new ConfigManagerDistributionSystem() : toolSettings.GetDistributionSystem<ConfigManagerDistributionSystem>(ConnectionName);
            configManagerDistributionSystem.ConnectionName = txtEditSCCMConnectionName.Text;
            configManagerDistributionSystem.ServerId = txtEditServerId.Text;
            configManagerDistributionSystem.SiteCode = txtEditSiteCode.Text;
            configManagerDistributionSystem.UseSecureConnection = checkEditUseSSL.Checked;
            configManagerDistributionSystem.UseDistributionCredentials = checkBoxUseSameServer.Checked;
            configManagerDistributionSystem.ContentLocationPath = txtEditContentLocationPath.Text;
            // Auth types are stored as the integer value of the enum parsed from the combo text,
            // with Server as the fallback when nothing is selected.
            configManagerDistributionSystem.DistributionAuthType= cbeDistributionAuthType.SelectedItem == null ? (int)AuthenticationTypes.Server : (int)cbeDistributionAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();
            configManagerDistributionSystem.ContentLocationAuthType = cbeContentLocationAuthType.SelectedItem == null ? (int)AuthenticationTypes.Server : (int)cbeContentLocationAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();

            if (IsNewConnection)
            {
                toolSettings.AddNewDistributionSystem(configManagerDistributionSystem);
                // After the first save, both flags are cleared, so the next save edits the stored
                // entry by name.
                IsNewConnection = IsControlDirty = false;
            }

            // Credentials are assigned to the same object after the new-connection branch. They
            // are replaced on every save, not only for new connections.
            configManagerDistributionSystem.DistributionAuthCredentialsValue = new AuthCredentials
            {
                Username = txtEditDistributionUserName.Text,
                Password = txtEditDistributionPassword.Text
            };

            configManagerDistributionSystem.ContentAuthCredentialsValue = new AuthCredentials
            {
                Username = txtEditContentLocationUserName.Text,
                Password = txtEditContentLocationPassword.Text
            };
            
            // Later loads, saves and tests now use the name that was just saved.
            ConnectionName = txtEditSCCMConnectionName.Text;
        }

        /// <summary>
        /// Checks only that the connection name is non-empty. Server, site code and credentials are
        /// checked in ValidateProvidedValues.
        /// </summary>
        public bool IsValidConnectionDetails()
        {
            return !string.IsNullOrEmpty(txtEditSCCMConnectionName.Text);
        }


        /// <summary>
        /// Validates the editors, then awaits the distribution service's test. It reports the
        /// outcome through the message publisher and returns the service's response unchanged. Any
        /// exception is logged, reported and returned as a failed response that carries the
        /// exception.
        /// </summary>
        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {

            try
            {
                if ( ValidateProvidedValues())
                {                    
                    messagePublisher.ReportProgress("Attempting to connect to Configuration manager server with the provided credentials details.");
                    // Progress<T> posts each report to the synchronization context captured here,
                    // so progress updates raised during the service call reach the publisher on
                    // the creating thread.
                    var progress = new Progress<ProgressData>(x => messagePublisher.ReportProgress(x));
                    // Uses the object just rebuilt by ValidateProvidedValues, so the test sees the
                    // current editor values rather than the saved settings.
                    var responseTask = distributionService
                        .TestConnection(new DistributionSystemTestConnectionContext(configManagerDistributionSystem,
                                                                                    IsNewConnection,
                                                                                    oldConnectionName),
                                                                                    toolSettings,
                                                                                    Logger.Log,
                                                                                    progress);
                    
                    var response = await responseTask;
                    if (response.Data)
                    {
                        IsControlDirty = true;
                        messagePublisher.ReportProgress("Test Connection Successful.");
                    }
                    else
                    {
                        messagePublisher.ReportProgress("Test Connection Failed. " + response.Error?.Message);
                    }

                    return response;
                }
                else
                {
                    // Validation failed, and ValidateProvidedValues has already reported which
                    // fields are missing.
                    return new Response<bool>(false);
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: " + ex.Message);
                return new Response<bool>(false) { Error = new Error { Exception = ex } };
            }
        }

        #region Private

        /// <summary>
        /// Shared Validating handler. Trimming means whitespace-only text counts as empty, and the
        /// Tag gives the field name, for example "Connection Name cannot be empty!". It sets an
        /// error icon and text but does not cancel, so focus can still leave the field.
        /// </summary>
        private void textEdit_Validating(object sender, CancelEventArgs e)
        {
            var control = sender as TextEdit;
            if (control == null)
                return;

            if (string.IsNullOrEmpty(control.Text.Trim()))
            {
                control.ErrorImageOptions.Alignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
                control.ErrorText = $"{control.Tag} cannot be empty!";
            }
        }

        /// <summary>
        /// Enables both distribution credential editors for any non-null selection.
        /// </summary>
        private void cbeDistributionAuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbeDistributionAuthType.SelectedItem == null)
            {
                return;
            }
            var selectedItem = cbeDistributionAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();
            txtEditDistributionUserName.Enabled = true;
            txtEditDistributionPassword.Enabled = true;
        }
        
        private void cbeContentLocationAuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbeContentLocationAuthType.SelectedItem == null)
            {
                return;
            }
            var selectedItem = cbeContentLocationAuthType.SelectedItem.ToString().GetEnumValueFromDescription<AuthenticationTypes>();
            // Choosing None clears and disables the content location credentials. Any other type
            // re-enables them.
            if (selectedItem == AuthenticationTypes.None)
            {
                txtEditContentLocationUserName.Enabled = false;
                txtEditContentLocationPassword.Enabled = false;
                txtEditContentLocationUserName.Text = string.Empty;
                txtEditContentLocationPassword.Text = string.Empty;
            }
            else
            {
                txtEditContentLocationUserName.Enabled = true;
                txtEditContentLocationPassword.Enabled = true;
            }
        }

        /// <summary>
        /// When checked, the content location auth type and credentials are copied from the
        /// distribution section and locked. When unchecked, the auth type is reset to Server, the
        /// credentials are blanked and unlocked. The copy happens only at the moment of checking,
        /// so later edits to the distribution fields are not mirrored.
        /// </summary>
        private void checkBoxUseSameServer_CheckChanged(object sender, EventArgs e)
        {
            if (checkBoxUseSameServer.Checked)
            {
                cbeContentLocationAuthType.SelectedItem = cbeDistributionAuthType.SelectedItem;
                txtEditContentLocationUserName.Text = txtEditDistributionUserName.Text;
                txtEditContentLocationPassword.Text = txtEditDistributionPassword.Text;

                txtEditContentLocationUserName.Enabled = false;
                txtEditContentLocationPassword.Enabled = false;
                cbeContentLocationAuthType.Enabled = false;
            }
            else
            {
                cbeContentLocationAuthType.SelectedItem = AuthenticationTypes.Server;
                txtEditContentLocationUserName.Text = "";
                txtEditContentLocationPassword.Text = "";

                txtEditContentLocationUserName.Enabled = true;
                txtEditContentLocationPassword.Enabled = true;
                cbeContentLocationAuthType.Enabled = true;

            }
        }

        private void btnEditBrowseLocation_Click(object sender, EventArgs e)
        {
            // The path editor changes only when the dialog returns OK.
            if (xtraFolderBrowseDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtEditContentLocationPath.Text = xtraFolderBrowseDialog.SelectedPath;
            }
        }
        
        /// <summary>
        /// Rebuilds the shared object from the editors first, so the checks below and the following
        /// TestConnection call use the same instance. Each check reports a message and stops at the
        /// first failure.
        /// </summary>
        private bool ValidateProvidedValues()
        {
            CreateDistributionData();
            // Connection name, server, site code and content location path are all mandatory.
            if (string.IsNullOrEmpty(configManagerDistributionSystem.ConnectionName) || string.IsNullOrEmpty(configManagerDistributionSystem.ServerId) || string.IsNullOrEmpty(configManagerDistributionSystem.SiteCode) || string.IsNullOrEmpty(configManagerDistributionSystem.ContentLocationPath))
            {
                messagePublisher.ReportProgress("Please provide values for the mandatory fields.");
                return false;
            }

            // Credentials are required only for the Server auth type. With any other type, empty
            // credentials pass.
            if (configManagerDistributionSystem.DistributionAuthType == (int)AuthenticationTypes.Server)
            {
                if (string.IsNullOrEmpty(configManagerDistributionSystem.DistributionAuthCredentialsValue.Username) || string.IsNullOrEmpty(configManagerDistributionSystem.DistributionAuthCredentialsValue.Password))
                {
                    messagePublisher.ReportProgress("Please provide Credentials for distribution system.");
                    return false;
                }
            }

            // The content location credentials get the same check as the distribution credentials,
            // but only when that section's type is Server.
            if (configManagerDistributionSystem.ContentLocationAuthType == (int)AuthenticationTypes.Server)
            {
                if (string.IsNullOrEmpty(configManagerDistributionSystem.ContentAuthCredentialsValue.Username) || string.IsNullOrEmpty(configManagerDistributionSystem.ContentAuthCredentialsValue.Password))
                {
                    messagePublisher.ReportProgress("Please provide Credentials for Content Location.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the shared empty-text check first, then requires at least 3 characters after
        /// trimming and cancels validation so focus stays. For example, "ab" is rejected. "  abc "
        /// trims to 3 and passes. Empty text gets the empty message, which the length message then
        /// overwrites.
        /// </summary>
        private void txtEditSiteCode_Validating(object sender, CancelEventArgs e)
        {
            textEdit_Validating(sender, e);
            var control = sender as TextEdit;
            if (control == null)
                return;

            if (!e.Cancel && control.Text.Trim().Length < 3)
            {
                control.ErrorImageOptions.Alignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
                control.ErrorText = $"{control.Tag} cannot be less then 3 letters!";
                e.Cancel = true;
            }
        }

       

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container, which owns the folder browser dialog, before
        /// the base disposal.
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
        /// Creates and lays out the editors and wires their events. Each auth combo gets the single
        /// Server item with typing disabled. The SSL box starts checked and read-only. Validating
        /// handlers are attached to the text editors, with the site code using its own length
        /// check.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbSCCMConnectionName = new DevExpress.XtraEditors.LabelControl();
            this.txtEditSCCMConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.lbServerId = new DevExpress.XtraEditors.LabelControl();
            this.txtEditServerId = new DevExpress.XtraEditors.TextEdit();
            this.lbSiteCode = new DevExpress.XtraEditors.LabelControl();
            this.txtEditSiteCode = new DevExpress.XtraEditors.TextEdit();
            this.checkEditUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.lbDistributionSystem = new DevExpress.XtraEditors.LabelControl();
            this.lbDistributionAuthType = new DevExpress.XtraEditors.LabelControl();
            this.cbeDistributionAuthType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbDistributionUsername = new DevExpress.XtraEditors.LabelControl();
            this.txtEditDistributionUserName = new DevExpress.XtraEditors.TextEdit();
            this.lbDistributionPassword = new DevExpress.XtraEditors.LabelControl();
            this.txtEditDistributionPassword = new DevExpress.XtraEditors.TextEdit();
            this.lbContentLocation = new DevExpress.XtraEditors.LabelControl();
            this.checkBoxUseSameServer = new DevExpress.XtraEditors.CheckEdit();
            this.lbContentLocationAuthType = new DevExpress.XtraEditors.LabelControl();
            this.cbeContentLocationAuthType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbContentLocationUsername = new DevExpress.XtraEditors.LabelControl();
            this.txtEditContentLocationUserName = new DevExpress.XtraEditors.TextEdit();
            this.lbContentLocationPassword = new DevExpress.XtraEditors.LabelControl();
            this.txtEditContentLocationPassword = new DevExpress.XtraEditors.TextEdit();
            this.lbContentLocationPath = new DevExpress.XtraEditors.LabelControl();
            this.txtEditContentLocationPath = new DevExpress.XtraEditors.TextEdit();
            this.btnEditBrowseLocation = new DevExpress.XtraEditors.ButtonEdit();
            this.xtraFolderBrowseDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditSCCMConnectionName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditServerId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditSiteCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeDistributionAuthType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditDistributionUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditDistributionPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUseSameServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeContentLocationAuthType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditBrowseLocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lbSCCMConnectionName
            // 
            this.lbSCCMConnectionName.Location = new System.Drawing.Point(36, 12);
            this.lbSCCMConnectionName.Name = "lbSCCMConnectionName";
            this.lbSCCMConnectionName.Size = new System.Drawing.Size(113, 16);
            this.lbSCCMConnectionName.TabIndex = 0;
            this.lbSCCMConnectionName.Text = "Connection Name*:";
            // 
            // txtEditSCCMConnectionName
            // 
            this.txtEditSCCMConnectionName.Location = new System.Drawing.Point(196, 9);
            this.txtEditSCCMConnectionName.Name = "txtEditSCCMConnectionName";
            this.txtEditSCCMConnectionName.Size = new System.Drawing.Size(400, 22);
            this.txtEditSCCMConnectionName.TabIndex = 1;
            this.txtEditSCCMConnectionName.Tag = "Connection Name";
            this.txtEditSCCMConnectionName.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbServerId
            // 
            this.lbServerId.Location = new System.Drawing.Point(36, 47);
            this.lbServerId.Name = "lbServerId";
            this.lbServerId.Size = new System.Drawing.Size(43, 16);
            this.lbServerId.TabIndex = 2;
            this.lbServerId.Text = "Server*:";
            // 
            // txtEditServerId
            // 
            this.txtEditServerId.Location = new System.Drawing.Point(196, 44);
            this.txtEditServerId.Name = "txtEditServerId";
            this.txtEditServerId.Size = new System.Drawing.Size(200, 22);
            this.txtEditServerId.TabIndex = 3;
            this.txtEditServerId.Tag = "Server Id";
            this.txtEditServerId.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbSiteCode
            // 
            this.lbSiteCode.Location = new System.Drawing.Point(417, 47);
            this.lbSiteCode.Name = "lbSiteCode";
            this.lbSiteCode.Size = new System.Drawing.Size(60, 16);
            this.lbSiteCode.TabIndex = 4;
            this.lbSiteCode.Text = "Site Code*:";
            // 
            // txtEditSiteCode
            // 
            this.txtEditSiteCode.Location = new System.Drawing.Point(496, 44);
            this.txtEditSiteCode.Name = "txtEditSiteCode";
            this.txtEditSiteCode.Size = new System.Drawing.Size(100, 22);
            this.txtEditSiteCode.TabIndex = 5;
            this.txtEditSiteCode.Tag = "Site Code";
            this.txtEditSiteCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtEditSiteCode_Validating);
            // 
            // checkEditUseSSL
            // 
            this.checkEditUseSSL.Location = new System.Drawing.Point(196, 72);
            this.checkEditUseSSL.Name = "checkEditUseSSL";
            this.checkEditUseSSL.Properties.Caption = "Use SSL";
            this.checkEditUseSSL.Size = new System.Drawing.Size(94, 24);
            this.checkEditUseSSL.TabIndex = 6;
            this.checkEditUseSSL.EditValue = true;
            this.checkEditUseSSL.Properties.ReadOnly = true;
            // 
            // lbDistributionSystem
            // 
            this.lbDistributionSystem.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDistributionSystem.Location = new System.Drawing.Point(196, 106);
            this.lbDistributionSystem.Name = "lbDistributionSystem";
            this.lbDistributionSystem.Size = new System.Drawing.Size(302, 21);
            this.lbDistributionSystem.TabIndex = 6;
            this.lbDistributionSystem.Text = "Distribution System Authentication";
            // 
            // lbDistributionAuthType
            // 
            this.lbDistributionAuthType.Location = new System.Drawing.Point(36, 136);
            this.lbDistributionAuthType.Name = "lbDistributionAuthType";
            this.lbDistributionAuthType.Size = new System.Drawing.Size(118, 16);
            this.lbDistributionAuthType.TabIndex = 7;
            this.lbDistributionAuthType.Text = "Authentication Type:";
            // 
            // cbeDistributionAuthType
            // 
            this.cbeDistributionAuthType.Location = new System.Drawing.Point(196, 133);
            this.cbeDistributionAuthType.Name = "cbeDistributionAuthType";
            this.cbeDistributionAuthType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeDistributionAuthType.Properties.Items.AddRange(new object[] {
            AuthenticationTypes.Server.ToString()});
            this.cbeDistributionAuthType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeDistributionAuthType.Properties.SelectedIndexChanged += new System.EventHandler(this.cbeDistributionAuthType_SelectedIndexChanged);
            this.cbeDistributionAuthType.Size = new System.Drawing.Size(400, 22);
            this.cbeDistributionAuthType.TabIndex = 8;
            // 
            // lbDistributionUsername
            // 
            this.lbDistributionUsername.Location = new System.Drawing.Point(36, 176);
            this.lbDistributionUsername.Name = "lbDistributionUsername";
            this.lbDistributionUsername.Size = new System.Drawing.Size(64, 16);
            this.lbDistributionUsername.TabIndex = 9;
            this.lbDistributionUsername.Text = "UserName*:";
            // 
            // txtEditDistributionUserName
            // 
            this.txtEditDistributionUserName.Location = new System.Drawing.Point(196, 173);
            this.txtEditDistributionUserName.Name = "txtEditDistributionUserName";
            this.txtEditDistributionUserName.Size = new System.Drawing.Size(400, 22);
            this.txtEditDistributionUserName.TabIndex = 10;
            this.txtEditDistributionUserName.Tag = "Username";
            this.txtEditDistributionUserName.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbDistributionPassword
            // 
            this.lbDistributionPassword.Location = new System.Drawing.Point(36, 216);
            this.lbDistributionPassword.Name = "lbDistributionPassword";
            this.lbDistributionPassword.Size = new System.Drawing.Size(60, 16);
            this.lbDistributionPassword.TabIndex = 11;
            this.lbDistributionPassword.Text = "Password*:";
            // 
            // txtEditDistributionPassword
            // 
            this.txtEditDistributionPassword.Location = new System.Drawing.Point(196, 213);
            this.txtEditDistributionPassword.Name = "txtEditDistributionPassword";
            this.txtEditDistributionPassword.Properties.PasswordChar = '*';
            this.txtEditDistributionPassword.Size = new System.Drawing.Size(400, 22);
            this.txtEditDistributionPassword.TabIndex = 12;
            this.txtEditDistributionPassword.Tag = "Password";
            this.txtEditDistributionPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbContentLocation
            // 
            this.lbContentLocation.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbContentLocation.Location = new System.Drawing.Point(196, 252);
            this.lbContentLocation.Name = "lbContentLocation";
            this.lbContentLocation.Size = new System.Drawing.Size(256, 21);
            this.lbContentLocation.TabIndex = 13;
            this.lbContentLocation.Text = "Content Location Information";
            // 
            // checkBoxUseSameServer
            // 
            this.checkBoxUseSameServer.Location = new System.Drawing.Point(196, 278);
            this.checkBoxUseSameServer.Name = "checkBoxUseSameServer";
            this.checkBoxUseSameServer.Properties.Caption = "Use Same Distribution server";
            this.checkBoxUseSameServer.Size = new System.Drawing.Size(338, 24);
            this.checkBoxUseSameServer.TabIndex = 54;
            this.checkBoxUseSameServer.CheckedChanged += new System.EventHandler(this.checkBoxUseSameServer_CheckChanged);
            // 
            // lbContentLocationAuthType
            // 
            this.lbContentLocationAuthType.Location = new System.Drawing.Point(36, 351);
            this.lbContentLocationAuthType.Name = "lbContentLocationAuthType";
            this.lbContentLocationAuthType.Size = new System.Drawing.Size(118, 16);
            this.lbContentLocationAuthType.TabIndex = 14;
            this.lbContentLocationAuthType.Text = "Authentication Type:";
            // 
            // cbeContentLocationAuthType
            // 
            this.cbeContentLocationAuthType.Location = new System.Drawing.Point(196, 348);
            this.cbeContentLocationAuthType.Name = "cbeContentLocationAuthType";
            this.cbeContentLocationAuthType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeContentLocationAuthType.Properties.Items.AddRange(new object[] {
            AuthenticationTypes.Server.ToString()});
            this.cbeContentLocationAuthType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeContentLocationAuthType.Properties.SelectedIndexChanged += new System.EventHandler(this.cbeContentLocationAuthType_SelectedIndexChanged);
            this.cbeContentLocationAuthType.Size = new System.Drawing.Size(400, 22);
            this.cbeContentLocationAuthType.TabIndex = 15;
            // 
            // lbContentLocationUsername
            // 
            this.lbContentLocationUsername.Location = new System.Drawing.Point(36, 391);
            this.lbContentLocationUsername.Name = "lbContentLocationUsername";
            this.lbContentLocationUsername.Size = new System.Drawing.Size(64, 16);
            this.lbContentLocationUsername.TabIndex = 16;
            this.lbContentLocationUsername.Text = "UserName*:";
            // 
            // txtEditContentLocationUserName
            // 
            this.txtEditContentLocationUserName.Location = new System.Drawing.Point(196, 388);
            this.txtEditContentLocationUserName.Name = "txtEditContentLocationUserName";
            this.txtEditContentLocationUserName.Size = new System.Drawing.Size(400, 22);
            this.txtEditContentLocationUserName.TabIndex = 17;
            this.txtEditContentLocationUserName.Tag = "Username";
            this.txtEditContentLocationUserName.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbContentLocationPassword
            // 
            this.lbContentLocationPassword.Location = new System.Drawing.Point(36, 431);
            this.lbContentLocationPassword.Name = "lbContentLocationPassword";
            this.lbContentLocationPassword.Size = new System.Drawing.Size(60, 16);
            this.lbContentLocationPassword.TabIndex = 18;
            this.lbContentLocationPassword.Text = "Password*:";
            // 
            // txtEditContentLocationPassword
            // 
            this.txtEditContentLocationPassword.Location = new System.Drawing.Point(196, 428);
            this.txtEditContentLocationPassword.Name = "txtEditContentLocationPassword";
            this.txtEditContentLocationPassword.Properties.PasswordChar = '*';
            this.txtEditContentLocationPassword.Size = new System.Drawing.Size(400, 22);
            this.txtEditContentLocationPassword.TabIndex = 19;
            this.txtEditContentLocationPassword.Tag = "Password";
            this.txtEditContentLocationPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // lbContentLocationPath
            // 
            this.lbContentLocationPath.Location = new System.Drawing.Point(36, 311);
            this.lbContentLocationPath.Name = "lbContentLocationPath";
            this.lbContentLocationPath.Size = new System.Drawing.Size(100, 16);
            this.lbContentLocationPath.TabIndex = 20;
            this.lbContentLocationPath.Text = "Content Location*:";
            // 
            // txtEditContentLocationPath
            // 
            this.txtEditContentLocationPath.Location = new System.Drawing.Point(196, 308);
            this.txtEditContentLocationPath.Name = "txtEditContentLocationPath";
            this.txtEditContentLocationPath.Size = new System.Drawing.Size(400, 22);
            this.txtEditContentLocationPath.TabIndex = 21;
            this.txtEditContentLocationPath.Tag = "Content Location";
            this.txtEditContentLocationPath.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Validating);
            // 
            // btnEditBrowseLocation
            // 
            this.btnEditBrowseLocation.Location = new System.Drawing.Point(603, 308);
            this.btnEditBrowseLocation.Name = "btnEditBrowseLocation";
            this.btnEditBrowseLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnEditBrowseLocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnEditBrowseLocation.Properties.Click += new System.EventHandler(this.btnEditBrowseLocation_Click);
            this.btnEditBrowseLocation.Size = new System.Drawing.Size(25, 22);
            this.btnEditBrowseLocation.TabIndex = 22;
            this.SuspendLayout();
            // 
            // SCCMControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbSCCMConnectionName);
            this.Controls.Add(this.txtEditSCCMConnectionName);
            this.Controls.Add(this.lbServerId);
            this.Controls.Add(this.txtEditServerId);
            this.Controls.Add(this.lbSiteCode);
            this.Controls.Add(this.txtEditSiteCode);
            this.Controls.Add(this.checkEditUseSSL);
            this.Controls.Add(this.lbDistributionSystem);
            this.Controls.Add(this.lbDistributionAuthType);
            this.Controls.Add(this.cbeDistributionAuthType);
            this.Controls.Add(this.lbDistributionUsername);
            this.Controls.Add(this.txtEditDistributionUserName);
            this.Controls.Add(this.lbDistributionPassword);
            this.Controls.Add(this.txtEditDistributionPassword);
            this.Controls.Add(this.lbContentLocation);
            this.Controls.Add(this.checkBoxUseSameServer);
            this.Controls.Add(this.lbContentLocationAuthType);
            this.Controls.Add(this.cbeContentLocationAuthType);
            this.Controls.Add(this.lbContentLocationUsername);
            this.Controls.Add(this.txtEditContentLocationUserName);
            this.Controls.Add(this.lbContentLocationPassword);
            this.Controls.Add(this.txtEditContentLocationPassword);
            this.Controls.Add(this.lbContentLocationPath);
            this.Controls.Add(this.txtEditContentLocationPath);
            this.Controls.Add(this.btnEditBrowseLocation);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SCCMControl";
            this.Size = new System.Drawing.Size(735, 480);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditSCCMConnectionName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditServerId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditSiteCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeDistributionAuthType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditDistributionUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditDistributionPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUseSameServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeContentLocationAuthType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditContentLocationPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditBrowseLocation.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl lbSCCMConnectionName;
        private DevExpress.XtraEditors.TextEdit txtEditSCCMConnectionName;
        private DevExpress.XtraEditors.LabelControl lbServerId;
        private DevExpress.XtraEditors.TextEdit txtEditServerId;
        private DevExpress.XtraEditors.LabelControl lbSiteCode;
        private DevExpress.XtraEditors.TextEdit txtEditSiteCode;
        private DevExpress.XtraEditors.CheckEdit checkEditUseSSL;
        private DevExpress.XtraEditors.LabelControl lbDistributionSystem;
        private DevExpress.XtraEditors.LabelControl lbDistributionAuthType;
        private DevExpress.XtraEditors.ComboBoxEdit cbeDistributionAuthType;
        private DevExpress.XtraEditors.LabelControl lbDistributionUsername;
        private DevExpress.XtraEditors.TextEdit txtEditDistributionUserName;
        private DevExpress.XtraEditors.LabelControl lbDistributionPassword;
        private DevExpress.XtraEditors.TextEdit txtEditDistributionPassword;
        private DevExpress.XtraEditors.LabelControl lbContentLocation;
        /// <summary>
        /// Checking this box copies and locks the content location credentials from the
        /// distribution section.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkBoxUseSameServer;
        private DevExpress.XtraEditors.LabelControl lbContentLocationAuthType;
        private DevExpress.XtraEditors.ComboBoxEdit cbeContentLocationAuthType;
        private DevExpress.XtraEditors.LabelControl lbContentLocationUsername;
        private DevExpress.XtraEditors.TextEdit txtEditContentLocationUserName;
        private DevExpress.XtraEditors.LabelControl lbContentLocationPassword;
        private DevExpress.XtraEditors.TextEdit txtEditContentLocationPassword;
        private DevExpress.XtraEditors.LabelControl lbContentLocationPath;
        private DevExpress.XtraEditors.TextEdit txtEditContentLocationPath;
        private DevExpress.XtraEditors.ButtonEdit btnEditBrowseLocation;
        /// <summary>
        /// Folder picker opened by the browse button next to the content location path.
        /// </summary>
        private DevExpress.XtraEditors.XtraFolderBrowserDialog xtraFolderBrowseDialog;

        #endregion
    }
}
