/*
 * A WinForms user control that edits one Tanium connection (name, server URL, token and chosen
 * computer groups) and keeps it in the shared tool settings. LoadViewData reads a stored entry
 * into the editors and the read-only group list, and SaveViewData writes the editors back, either
 * as a new entry or by replacing the old one. The browse button fetches groups from the server
 * through the distribution service, marks the ones already chosen, and opens a multi-select form.
 * CreateDistributionSystemData snapshots the current editor text and group fields for fetching,
 * testing and first-time saves. taniumSettings holds the loaded or last saved entry between these
 * calls.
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
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Tanium
{
    /// <summary>
    /// Displays Tanium settings.
    /// </summary>
    public partial class TaniumControl : XtraUserControl, IDistributionSystemView
    {
        private readonly IMessagePublisher messagePublisher;
        private readonly IDistributionService distributionService;
        private readonly IMessageBoxService messageBoxService;
        private readonly IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Null until LoadViewData finds a stored entry, a new connection is saved, or the browse
        /// button builds one. GetProcessedComputerGroups reads its ComputerGroups to preselect
        /// groups.
        /// </summary>
        private TaniumDistributionSystem taniumSettings;

        /// <summary>
        /// Provides a property for access to the <see cref="IPatchPublisherToolView"/> in use.
        /// This instance is updated with information about whether all attributes are valid. 
        /// This is used to determine whether or not the Write button should be enabled.
        /// </summary>
        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }
        public bool IsNewConnection { get; set; }
        public bool IsControlDirty { get; set; }
        public DistributionSystemType DistributionSystem => DistributionSystemType.Tanium;

        /// <summary>
        /// Comma-separated group ids and names. They are filled from settings in
        /// LoadComputerGroups, copied into new connection data and written back on save.
        /// </summary>
        public string AssignmentGroupIds { get; set; }
        public string ComputerGroupNames { get; set; }
        /// <summary>
        /// Replaced on each browse that returns groups, holding the groups with their Selected
        /// flags already set.
        /// </summary>
        public List<TaniumComputerGroups> ComputerGroupsList { get; set; }

        public TaniumControl(IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IDistributionService distributionService, IPatchPublisherSettings toolSettings, IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();
            this.messagePublisher = messagePublisher;
            this.distributionService = distributionService;
            this.messageBoxService = messageBoxService;
            this.toolSettings = toolSettings;
            this.PatchPublisherToolView = patchPublisherToolView;
        }

        /// <summary>
        /// Runs as async void, so every exception is caught inside. The finally block restores the
        /// cursor and the ready status even after the early return for empty fields, because the
        /// wait cursor is set before validation.
        /// </summary>
        private async void buttonEditTaniumComputerGroups_OnClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            PatchPublisherToolView.SetProcessingStatus();
            try
            {
               if (string.IsNullOrEmpty(textEditConnectionName.Text) || string.IsNullOrEmpty(textEditUrl.Text) || string.IsNullOrEmpty(textEditToken.Text))
                {
                    messagePublisher.ReportProgress("Connection details cannot be empty");
                    return;
                }

                // Reuses the loaded entry if there is one. Otherwise it builds one from the
                // editors, and the cast needs that object to be a TaniumDistributionSystem; an
                // InvalidCastException would land in the catch below.
                taniumSettings = (TaniumDistributionSystem)(taniumSettings ?? CreateDistributionSystemData());

                var computerGroups = await GetComputerGroups();
                if (computerGroups.Any())
                {
                    // GetProcessedComputerGroups is a lazy iterator, so each of the two calls
                    // enumerates the fetched groups again and sets Selected afresh.
                    // LoadComputerGroups is handed to the form as a delegate that refills the list
                    // box and both group fields from a settings object.
                    ComputerGroupsList = GetProcessedComputerGroups(computerGroups).ToList();
                    var multiSelectItem = new MultiSelectItemForm(taniumSettings);
                    multiSelectItem.LoadComputerGroupForm(GetProcessedComputerGroups(computerGroups),LoadComputerGroups);
                    multiSelectItem.StartPosition = FormStartPosition.CenterScreen;
                    multiSelectItem.ShowDialog();
                }
                else
                {
                    messagePublisher.ReportProgress("No Computer groups associated to this account.");
                }
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                messageBoxService.ShowError("Error loading computer groups.", Text);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                PatchPublisherToolView.SetReadyStatus();
            }
            
        }

        /// <summary>
        /// Uses the current editor values, not taniumSettings, so unsaved edits are tried. A
        /// Progress created on the UI thread posts its reports back to that thread. Returns null if
        /// an exception is thrown.
        /// </summary>
        private async Task<IEnumerable<ITargetGroup>> GetComputerGroups()
        {
            try
            {
                messagePublisher.ReportProgress("Fetching computer groups from Tanium server. This might take a while...");

                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);

                var response = await distributionService.GetAssignmentGroups(new DistributionSystemContext(CreateDistributionSystemData()) , toolSettings, Logger.Log, progress);

                if (!response.IsSuccess)
                {
                    messagePublisher.ReportProgress($"ERROR: Unable to connect to Tanium server. {response.Error.Message}");
                    Logging.Logging.Logger.Error(response.Error.Message);
                }
                else
                {
                    messagePublisher.ReportProgress("Computer group fetched successfully.");
                }

                return response.Data;

            }
            catch (Exception e)
            {
                Logging.Logging.Logger.LogException(e);
                messagePublisher.ReportProgress($"ERROR: Unable to connect to Tanium. {e.Message}");
                return null;
            }
        }

        /// <inheritdoc/>
        public bool IsValidConnectionDetails()
        {
            // Only the name is required here. URL and token may be empty and still save.
            return !string.IsNullOrEmpty(textEditConnectionName.Text);
        }

        /// <inheritdoc/>
        public void LoadViewData(string connectionName)
        {
            ConnectionName = connectionName;
            taniumSettings = toolSettings.GetDistributionSystem<TaniumDistributionSystem>(ConnectionName);

            if (taniumSettings == null) return;

            // An empty stored name is shown as a default name, which is saved on the next
            // SaveViewData.
            textEditConnectionName.Text = string.IsNullOrEmpty(taniumSettings.ConnectionName) ? "Tanium Connection 1" : taniumSettings.ConnectionName;
            textEditToken.Text = taniumSettings.Token;

            if (taniumSettings.ServerUrl != null)
            {
                // Only the host and a port other than 443 are shown; GetTaniumServerUri rebuilds the
                // address with https, so any stored path or other scheme is dropped on the next save.
                textEditUrl.Text = taniumSettings.ServerUrl.Authority;
            }

            // Fills the group list and the AssignmentGroupIds and ComputerGroupNames properties
            // from the same stored entry.
            LoadComputerGroups(taniumSettings);
        }

        /// <inheritdoc/>
        public void SaveViewData()
        {
            // An empty name stops the save with only a log entry; nothing is shown to the user.
            if (!IsValidConnectionDetails())
            {
                Logging.Logging.Logger.Error("Couldn't save. Connection name cannot be empty!");
                return;
            }

            // The new entry is taken as taniumSettings so later saves go through the edit branch.
            // Both flags are cleared.
            if (IsNewConnection)
            {
                ConnectionName = textEditConnectionName.Text;

                var distributionSystemData = CreateDistributionSystemData();
                toolSettings.AddNewDistributionSystem(distributionSystemData);

                taniumSettings = distributionSystemData as TaniumDistributionSystem;

                IsNewConnection = IsControlDirty = false;
            }
            else
            {
                // Looked up by the name from before the edit, since the name editor may hold a new
                // name. Remove followed by Add replaces the stored entry.
                var oldItem = toolSettings.GetDistributionSystem<TaniumDistributionSystem>(ConnectionName);

                if (taniumSettings != null)
                {
                    taniumSettings.ConnectionName = textEditConnectionName.Text;
                    taniumSettings.ServerUrl = GetTaniumServerUri();
                    taniumSettings.Token = textEditToken.Text;
                    taniumSettings.ComputerGroups = AssignmentGroupIds;
                    taniumSettings.ComputerGroupsName = ComputerGroupNames;

                    toolSettings.DistributionSystems.Remove(oldItem);
                    toolSettings.DistributionSystems.Add(taniumSettings);
                }

                // Cleared even when taniumSettings is null and nothing was written.
                IsControlDirty = false;
            }

            // Keeps ConnectionName equal to the saved name, so the next save's lookup finds the
            // entry after a rename.
            ConnectionName = textEditConnectionName.Text;
        }

        private Uri GetTaniumServerUri()
        {
            // An empty URL becomes a null ServerUrl instead of a malformed address.
            if (string.IsNullOrEmpty(textEditUrl.Text)) return null;

            return textEditUrl.ToHttpsAddress();
        }

        private void LoadComputerGroups(TaniumDistributionSystem settings)
        {
            if (settings == null) return;

            listBoxComputerGroups.Items.Clear();
            // For example, "Servers,Laptops" gives two rows. A null name string leaves the list
            // empty.
            var groupNames = settings.ComputerGroupsName?.Split(',');

            AssignmentGroupIds = settings.ComputerGroups;
            ComputerGroupNames = settings.ComputerGroupsName;
            if (groupNames != null)
            {
                listBoxComputerGroups.Items.AddRange(groupNames);
            }
            
        }

        /// <inheritdoc/>
        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {
            try
            {
                messagePublisher.ReportProgress($"Attempting to connect Tanium: {GetTaniumServerUri()}");

                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);

                // The context carries IsNewConnection and the old name along with the editor
                // snapshot.
                var response = await distributionService.TestConnection(new DistributionSystemTestConnectionContext(CreateDistributionSystemData(), IsNewConnection, oldConnectionName), toolSettings, Logger.Log, progress);

                // A passing test marks the control dirty and a failing one clears it; SaveViewData
                // clears it again.
                if (response.Data)
                {
                    IsControlDirty = true;
                    messagePublisher.ReportProgress("Test connection successful.");
                }
                else
                {
                    IsControlDirty = false;
                    messagePublisher.ReportProgress($"ERROR: Unable to authenticate with Tanium. {response.Error.Message}");
                }
                return response;
            }
            catch (Exception e)
            {
                messagePublisher.ReportProgress($"ERROR: Unable to connect to Tanium. {e.Message}");
                // Exceptions become a false response carrying the exception, so callers get a
                // Response rather than a throw.
                return new Response<bool>(false){ Error = new Error{ Exception = e} };
            }
        }

        /// <summary>
        /// Because this is an iterator, ThrowIfNull runs on the first MoveNext, not at the call.
        /// Each group is cast to TaniumComputerGroups, so any other ITargetGroup throws during
        /// enumeration.
        /// </summary>
        private IEnumerable<TaniumComputerGroups> GetProcessedComputerGroups(IEnumerable<ITargetGroup> computerGroups)
        {
            computerGroups.ThrowIfNull("No computer groups fetched.");
            var computerGroupsIds = taniumSettings?.ComputerGroups?.Split(',');
            foreach (var computerGroup in computerGroups)
            {
                var taniumGroup = (TaniumComputerGroups)computerGroup;
                if (computerGroupsIds != null)
                {
                    // Ids are compared as strings against the saved list. With saved "12,40",
                    // group 40 is selected and group 7 is not. With no saved ids, Selected keeps
                    // its fetched value.
                    taniumGroup.Selected = computerGroupsIds.Contains(taniumGroup.Id.ToString());
                }
                yield return taniumGroup;
            }
        }

        private IDistributionSystem CreateDistributionSystemData()
        {
            var serverUri = GetTaniumServerUri();
            // The group fields come from the control's properties, not from taniumSettings, so a
            // group choice made in the dialog is included.
            return new BasicTaniumConnectionData(textEditConnectionName.Text, serverUri, textEditToken.Text, AssignmentGroupIds, ComputerGroupNames);            
        }
    }
}
