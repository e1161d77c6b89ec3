/*
 * Edits one Workspace ONE connection: LoadViewData copies a stored WorkspaceOneDistributionSystem
 * into the editors, and SaveViewData either adds a new entry built from the editors or writes the
 * editors into ws1Settings and swaps it into toolSettings.DistributionSystems. ws1Settings is the
 * shared working object; the auth-type handler keeps its subclass (Basic or certificate) in step
 * with the combo box. CreateDistributionSystemData builds a fresh object from the current editor
 * text for each server call: test connection, organization group fetch and smart group fetch. The
 * three buttons open dialogs that report choices back through the callbacks SetSelectedOrgId,
 * SetSelectedThumpPrint and LoadSmartGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using AuthenticationType = Welrotec.PatchPublisher.Core.Model.Enum.AuthenticationType;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    public partial class WorkspaceOneControl : XtraUserControl, IDistributionSystemView
    {
        private readonly IMessagePublisher messagePublisher;
        private readonly IDistributionService distributionService;
        private readonly IMessageBoxService messageBoxService;
        /// <summary>
        /// Holds the stored distribution systems; LoadViewData reads from it by name and
        /// SaveViewData adds to or replaces entries in it.
        /// </summary>
        private readonly IPatchPublisherSettings toolSettings;

        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }

        public bool IsNewConnection { get; set; }

        public bool IsControlDirty { get; set; }

        public DistributionSystemType DistributionSystem => DistributionSystemType.Ws1;

        /// <summary>
        /// Working copy of the connection. It stays null until LoadViewData finds a stored entry,
        /// SaveViewData adds a new one, or a group button builds one from the editors.
        /// </summary>
        private WorkspaceOneDistributionSystem ws1Settings;
        /// <summary>
        /// Comma-separated smart group ids, set each time the list box is filled from settings that
        /// have ids; it keeps its old value when those settings have none.
        /// </summary>
        public string AssignmentGroupIds { get; set; }

        public WorkspaceOneControl(IMessagePublisher messagePublisher,
            IMessageBoxService messageBoxService,
            IDistributionService distributionService,
            IPatchPublisherSettings toolSettings,
            IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();
            this.messagePublisher = messagePublisher;
            this.distributionService = distributionService;
            this.messageBoxService = messageBoxService;
            this.toolSettings = toolSettings;
            PatchPublisherToolView = patchPublisherToolView;
            // Starts on "Basic", so the username and password editors are the ones shown before
            // any data is loaded.
            comboBoxEditAuthType.SelectedIndex = 0;
        }

        public bool IsValidConnectionDetails()
        {
            // Only the connection name is required here; server, credentials and organization
            // group may still be empty.
            return !string.IsNullOrEmpty(textEditConnectionName.Text);
        }
        public void LoadViewData(string connectionName)
        {
            ConnectionName = connectionName;
            // When this yields null, the editors keep whatever they already hold and only the auth
            // type is reset to Basic.
            ws1Settings = toolSettings.GetDistributionSystem<WorkspaceOneDistributionSystem>(ConnectionName);
            if (ws1Settings == null)
            {
                comboBoxEditAuthType.SelectedIndex = 0;
                return;
            }
            // An empty stored name falls back to "WorkspaceOne Connection 1".
            textEditConnectionName.Text = string.IsNullOrEmpty(ws1Settings.ConnectionName)
                ? "WorkspaceOne Connection 1"
                : ws1Settings.ConnectionName;
            if (ws1Settings.ServerUrl != null)
            {
                // Only the host and a port other than 443 are shown, so the path of the stored URL
                // is not round-tripped through this field.
                textEditServer.Text = ws1Settings.ServerUrl.Authority;
            }
            // Maps the enum straight to a combo index, which relies on the AuthorizationType
            // values lining up with the item order "Basic" then "Certificate"; the change fires
            // the SelectedIndexChanged handler, which shows the matching fields.
            comboBoxEditAuthType.SelectedIndex = (int)(ws1Settings.AuthorizationType);
            textEditTenantId.Text = ws1Settings.TenantId;
            textEditOrgGroup.Text = ws1Settings.OrganizationGroup;
            checkBoxHideNotification.Checked = ws1Settings.HideNotification;

            // The casts assume the stored subclass matches its AuthorizationType; a mismatch
            // throws InvalidCastException.
            if (ws1Settings.AuthorizationType == AuthorizationType.Basic)
            {
                textEditUsername.Text = ((BasicWorkspaceOneConnectionData)ws1Settings).Username;
                textEditPassword.Text = ((BasicWorkspaceOneConnectionData)ws1Settings).Password;
            }
            else
            {
                textEditThumbprint.Text = ((CertBasedWorkspaceOneConnectionData)ws1Settings).Thumbprint;
            }

            // Fills the assignment group list from the stored comma-separated names.
            LoadAssignmentGroups(ws1Settings);
        }

        public void SaveViewData()
        {
            // Saving with an empty connection name is refused and only logged; no settings change
            // and IsControlDirty stays as it was.
            if (!IsValidConnectionDetails())
            {
                Logging.Logging.Logger.Error("Couldn't save. Connection name cannot be empty!");
                return;
            }

            // ConnectionName takes the editor text before the object is built, so the new entry
            // and this control agree on the name.
            if (IsNewConnection)
            {
                ConnectionName = textEditConnectionName.Text;
                IDistributionSystem newSettings = CreateDistributionSystemData();
                toolSettings.AddNewDistributionSystem(newSettings);
                ws1Settings = newSettings as WorkspaceOneDistributionSystem;

                IsNewConnection = IsControlDirty = false;
                return;
            }
            
            // Looks up the stored entry by the name the control was loaded with, before
            // ConnectionName is updated below, so a renamed connection still finds and replaces
            // its old entry.
            var connection = toolSettings.GetDistributionSystem<WorkspaceOneDistributionSystem>(ConnectionName);
            if (ws1Settings != null)
            {
                // Any index above 0 counts as certificate auth, matching the two-item list where 1
                // is "Certificate".
                ws1Settings.AuthorizationType = comboBoxEditAuthType.SelectedIndex > 0 ? AuthorizationType.Cert : AuthorizationType.Basic;
                ws1Settings.ConnectionName = textEditConnectionName.Text;
                ws1Settings.TenantId = textEditTenantId.Text;
                ws1Settings.OrganizationGroup = textEditOrgGroup.Text;
                // An empty server editor stores a null URL, clearing any previous one.
                ws1Settings.ServerUrl = GetWs1ServerUri();
                ws1Settings.HideNotification = checkBoxHideNotification.Checked;

                if (ws1Settings.AuthorizationType == AuthorizationType.Basic)
                {
                    ((BasicWorkspaceOneConnectionData)ws1Settings).Username = textEditUsername.Text;
                    ((BasicWorkspaceOneConnectionData)ws1Settings).Password = textEditPassword.Text;
                }
                else
                {
                    ((CertBasedWorkspaceOneConnectionData)ws1Settings).Thumbprint = textEditThumbprint.Text;
                }

                // Removes the stored entry and adds ws1Settings, because ws1Settings may be a
                // different instance after an auth-type switch; if it is the same instance, the
                // entry simply moves to the end of the list.
                toolSettings.DistributionSystems.Remove(connection);
                toolSettings.DistributionSystems.Add(ws1Settings);
            }

            IsControlDirty = false;
            // Updated after saving so the next save looks up the entry under its new name.
            ConnectionName = textEditConnectionName.Text;
        }

        /// <summary>
        /// Returns null for an empty editor; otherwise the editor text is turned into a Uri by
        /// ToHttpsAddress.
        /// </summary>
        private Uri GetWs1ServerUri()
        {
            if (string.IsNullOrEmpty(textEditServer.Text))
                return null;

            return textEditServer.ToHttpsAddress();
        }

        /// <summary>
        /// SmartGroups holds comma-separated display names and SmartGroupIds the matching ids; the
        /// list shows names only. For example, SmartGroups "Pilot,All" gives two rows. With no ids
        /// the list is cleared and left empty.
        /// </summary>
        private void LoadAssignmentGroups(WorkspaceOneDistributionSystem settings)
        {
            if (settings == null)
            {
                return;
            }

            listBoxSmartGroups.Items.Clear();

            if (!string.IsNullOrEmpty(settings.SmartGroupIds) && settings.SmartGroups != null)
            {
                var groupList = settings.SmartGroups.Split(',');
                AssignmentGroupIds = settings.SmartGroupIds;
                listBoxSmartGroups.Items.AddRange(groupList);
            }
        }

        /// <summary>
        /// Tests the connection described by the current editors, not by ws1Settings. A Data value
        /// of true sets IsControlDirty and false clears it; any exception is reported and returned
        /// as a false Response carrying the exception.
        /// </summary>
        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {
            try
            {
                // With an empty server editor the Uri is null and the message ends with no
                // address.
                messagePublisher.ReportProgress($"Attempting to connect to WorkspaceOne server: {GetWs1ServerUri()}");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                Response<bool> testConnectionDetails = await distributionService.TestConnection(
                    new DistributionSystemTestConnectionContext(CreateDistributionSystemData(), IsNewConnection, oldConnectionName),
                    toolSettings,
                    Logging.Logger.Log,
                    progress);
                if (testConnectionDetails.Data)
                {
                    IsControlDirty = true;
                    messagePublisher.ReportProgress("Test connection successful.");
                }
                else
                {
                    IsControlDirty = false;
                    messagePublisher.ReportProgress("ERROR: Unable to connect to Workspace ONE server. " +
                                                    testConnectionDetails.Error.Message);
                }

                return testConnectionDetails;
            }
            catch (Exception ex)
            {
                messagePublisher.ReportProgress("ERROR: Unable to connect to Workspace ONE. " + ex.Message);
                return new Response<bool>(false) { Error = new Error() { Exception = ex } };
            }
        }

        /// <summary>
        /// Builds a new connection object from the editors. The selected item text ("Basic" or
        /// "Certificate") is parsed by name into AuthenticationType; anything other than
        /// Certificate yields the basic-auth object. Smart groups are carried over from
        /// ws1Settings, or null when there is none.
        /// </summary>
        private IDistributionSystem CreateDistributionSystemData()
        {
            var service = GetWs1ServerUri();
            var authenticationType =
                (AuthenticationType)Enum.Parse(typeof(AuthenticationType), comboBoxEditAuthType.SelectedItem.ToString());
            if (authenticationType != AuthenticationType.Certificate)
            {
                return new BasicWorkspaceOneConnectionData(
                    textEditConnectionName.Text,
                    service,
                    textEditTenantId.Text,
                    textEditUsername.Text,
                    textEditPassword.Text,
                    textEditOrgGroup.Text,
                    ws1Settings?.SmartGroups,
                    ws1Settings?.SmartGroupIds,
                    checkBoxHideNotification.Checked
                );
            }

            return new CertBasedWorkspaceOneConnectionData(
                textEditConnectionName.Text,
                service,
                textEditTenantId.Text,
                textEditThumbprint.Text,
                textEditOrgGroup.Text,
                ws1Settings?.SmartGroups,
                ws1Settings?.SmartGroupIds,
                checkBoxHideNotification.Checked);
        }

        /// <summary>
        /// Invoke runs the update on the thread that owns the editor, so the dialog can call this
        /// back from any thread.
        /// </summary>
        private void SetSelectedOrgId(WorkspaceOneDistributionSystem settings)
        {
            Invoke(new Action(() =>
            {
                textEditOrgGroup.Text = settings.OrganizationGroup;
            }));
        }

        private void SetSelectedThumpPrint(string thumpPrint)
        {
            Invoke(new Action(() =>
            {
                textEditThumbprint.Text = thumpPrint;
            }));
        }

        /// <summary>
        /// Fetches organization groups for the current editor settings. Failures are reported and
        /// logged; an exception yields a Response with null Data, which GetProcessedOrgGroups then
        /// rejects.
        /// </summary>
        private async Task<Response<IEnumerable<ITargetGroup>>> GetOrganizationGroups()
        {
            try
            {
                messagePublisher.ReportProgress("Fetching Organization Groups from WorkspaceOne server. This might take a while...");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                Response<IEnumerable<ITargetGroup>> getOrganizationGroups = await distributionService.GetOrganizationGroups(
                    new DistributionSystemContext(CreateDistributionSystemData()),
                    toolSettings,
                    Logging.Logger.Log,
                    progress);

                if (getOrganizationGroups.IsSuccess)
                {
                    messagePublisher.ReportProgress("Fetching Organization Groups from WorkspaceOne server completed.");
                }
                else
                {
                    messagePublisher.ReportProgress("ERROR: Unable to fetching Organization Groups from WorkspaceOne server due to " +
                                                    getOrganizationGroups.Error.Message);
                    Logging.Logging.Logger.Error(getOrganizationGroups.Error.Message);
                }

                return getOrganizationGroups;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: Unable to fetching Organization Groups from WorkspaceOne server due to  " + ex.Message);
                return new Response<IEnumerable<ITargetGroup>>(null) { Error = new Error() { Exception = ex } };
            }
        }

        /// <summary>
        /// An iterator, so the null check and casts run only when the dialog first enumerates the
        /// sequence, not when this is called.
        /// </summary>
        private IEnumerable<WorkspaceOneGroup> GetProcessedOrgGroups(IEnumerable<ITargetGroup> groups)
        {
            groups.ThrowIfNull("No groups fetched.");
            foreach (var group in groups)
            {
                // Every group must be a WorkspaceOneGroup; any other ITargetGroup throws
                // InvalidCastException during enumeration.
                var grp = (WorkspaceOneGroup)group;
                // The editor may hold either "Name(Id)" or the bare id; for Name "Global" and Id
                // "570", both "Global(570)" and "570" mark that group selected.
                grp.Selected = grp.Name + "(" + grp.Id + ")" == textEditOrgGroup.Text ||
                               grp.Id == textEditOrgGroup.Text;
                yield return grp;
            }
        }

        /// <summary>
        /// Fills ws1Settings from the editors if it is still null, so the dialog always receives
        /// settings; errors, including a null group list, end in one error box, and the status
        /// returns to ready in every case.
        /// </summary>
        private async void buttonEditWSOneGroup_Click(object sender, EventArgs e)
        {
            PatchPublisherToolView.SetProcessingStatus();
            try
            {
                ws1Settings = ws1Settings ??
                              CreateDistributionSystemData() as WorkspaceOneDistributionSystem;
                var organizationGroupResponse = await GetOrganizationGroups();
                var groupsForm =
                    new WorkspaceOneGroupsForm(ws1Settings, messageBoxService);
                groupsForm.LoadAssignmentGroupForm(GetProcessedOrgGroups(organizationGroupResponse.Data),
                    SetSelectedOrgId);
                groupsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messageBoxService.ShowError("Error loading Organization Groups.", Text);
            }

            PatchPublisherToolView.SetReadyStatus();
        }

        /// <summary>
        /// Index 0 is Basic. Besides toggling which credential fields show, it swaps ws1Settings to
        /// the other subclass, keeping the shared fields and taking credentials and organization
        /// group from the editors, so the casts in SaveViewData match the chosen type. Nothing is
        /// swapped while ws1Settings is null.
        /// </summary>
        private void comboBoxEditAuthType_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Basic Auth Type selected
            var selectedAuthType = comboBoxEditAuthType.SelectedIndex == 0;

            labelUsername.Visible = textEditUsername.Visible = selectedAuthType;
            labelPassword.Visible = textEditPassword.Visible = selectedAuthType;
            labelThumbprint.Visible =
                textEditThumbprint.Visible= buttonEditCertificates.Visible = !selectedAuthType;

            if (!selectedAuthType && ws1Settings is BasicWorkspaceOneConnectionData)
            {
                // The tenant is passed as TenantIdEncrypted from the old object, not from the
                // tenant editor.
                ws1Settings = new CertBasedWorkspaceOneConnectionData(
                    ws1Settings.ConnectionName,
                    ws1Settings.ServerUrl,
                    ws1Settings.TenantIdEncrypted,
                    textEditThumbprint.Text,
                    textEditOrgGroup.Text,
                    ws1Settings.SmartGroups,
                    ws1Settings.SmartGroupIds,
                    ws1Settings.HideNotification
                );
            }
            else if (selectedAuthType && ws1Settings is CertBasedWorkspaceOneConnectionData)
            {
                ws1Settings = new BasicWorkspaceOneConnectionData(
                    ws1Settings.ConnectionName,
                    ws1Settings.ServerUrl,
                    ws1Settings.TenantIdEncrypted,
                    textEditUsername.Text,
                    textEditPassword.Text,
                    textEditOrgGroup.Text,
                    ws1Settings.SmartGroups,
                    ws1Settings.SmartGroupIds,
                    ws1Settings.HideNotification
                );
            }
        }

        /// <summary>
        /// The dialog receives ws1Settings only when it is certificate-based, otherwise null. The
        /// thumbprint can arrive both through the SetSelectedThumpPrint callback and, on a Yes
        /// result, from the dialog's Thumbprint property.
        /// </summary>
        private void buttonEditCertificates_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var groupsForm =
                    new WorkspaceOneCertificatesForm(ws1Settings as CertBasedWorkspaceOneConnectionData,
                        messageBoxService);
                groupsForm.LoadCertificatesForm(SetSelectedThumpPrint);
                groupsForm.ShowDialog();
                if (groupsForm.Result == DialogResult.Yes)
                {
                    textEditThumbprint.Text = groupsForm.Thumbprint;
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messageBoxService.ShowError("Error loading local certificates groups.", Text);
            }
        }

        /// <summary>
        /// Fetches smart groups for the current editors and opens the selection dialog, whose
        /// result comes back through LoadSmartGroups.
        /// </summary>
        private async void buttonEditWs1SmartGroups_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            PatchPublisherToolView.SetProcessingStatus();

            try
            {
                // This early return resets the cursor and status itself because it skips the reset
                // at the end of the method.
                if (string.IsNullOrEmpty(textEditConnectionName.Text))
                {
                    messagePublisher.ReportProgress("Connection name cannot be empty!");
                    Cursor.Current = Cursors.Default;
                    PatchPublisherToolView.SetReadyStatus();
                    return;
                }
                ws1Settings = ws1Settings ??
                              CreateDistributionSystemData() as WorkspaceOneDistributionSystem;
                // Null when the fetch fails; GetProcessedSmartGroups then throws on enumeration
                // and the catch shows the error box.
                var assignmentGroups = await GetAssignmentGroups();
                var smartGroupForm = new Ws1SmartGroupForm(ws1Settings);
                smartGroupForm.LoadAssignmentGroupForm(GetProcessedSmartGroups(assignmentGroups), LoadSmartGroups);
                smartGroupForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messageBoxService.ShowError("Error loading assignment groups.", Text);
            }

            Cursor.Current = Cursors.Default;
            PatchPublisherToolView.SetReadyStatus();
        }

        /// <summary>
        /// Marks fetched groups as selected when their id is in ws1Settings.SmartGroupIds. Matching
        /// is exact after splitting on commas, so stored "12,15" selects ids "12" and "15", while
        /// "12, 15" would not match "15" because of the space. With no stored ids each group keeps
        /// its own Selected value.
        /// </summary>
        private IEnumerable<WorkspaceOneGroup> GetProcessedSmartGroups(IEnumerable<ITargetGroup> groups)
        {
            groups.ThrowIfNull("No groups fetched.");
            var smartGroups = ws1Settings?.SmartGroupIds?.Split(',');
            foreach (var group in groups)
            {
                var grp = (WorkspaceOneGroup)group;
                if (smartGroups != null)
                {
                    grp.Selected = smartGroups.Contains(grp.Id);
                }
                yield return grp;
            }
        }

        /// <summary>
        /// Called back by the smart group dialog with the settings to show; fills the list box and
        /// AssignmentGroupIds in the same way as LoadAssignmentGroups.
        /// </summary>
        private void LoadSmartGroups(WorkspaceOneDistributionSystem settings)
        {
            if (settings == null)
            {
                return;
            }

            listBoxSmartGroups.Items.Clear();

            if (!string.IsNullOrEmpty(settings.SmartGroupIds) && settings.SmartGroups != null)
            {
                var groupList = settings.SmartGroups.Split(',');
                AssignmentGroupIds = settings.SmartGroupIds;
                listBoxSmartGroups.Items.AddRange(groupList);
            }
        }


        /// <summary>
        /// Returns the fetched groups directly: the Data of a failed Response, or null when an
        /// exception is caught and logged.
        /// </summary>
        private async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups()
        {
            try
            {
                messagePublisher.ReportProgress("Fetching smart groups from Ws1 server. This might take a while...");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                Response<IEnumerable<ITargetGroup>> testConnectionDetails = await distributionService.GetAssignmentGroups(
                    new DistributionSystemContext(CreateDistributionSystemData()),
                    toolSettings,
                    Logging.Logger.Log,
                    progress, null, true);
                if (testConnectionDetails.IsSuccess)
                {
                    messagePublisher.ReportProgress("Smart groups fetched successfully.");
                }
                else
                {
                    messagePublisher.ReportProgress("ERROR: Unable to connect to Workspace ONE server. " +
                                                    testConnectionDetails.Error.Message);
                    Logging.Logging.Logger.Error(testConnectionDetails.Error.Message);
                }

                return testConnectionDetails.Data;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: Unable to connect to Intune. " + ex.Message);
                return null;
            }
        }
    }
}
