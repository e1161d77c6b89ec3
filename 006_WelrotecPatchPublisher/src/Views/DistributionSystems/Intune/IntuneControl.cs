/*
 * Edits and saves the settings of one Intune distribution connection in the designer form, and
 * tests that connection through the distribution service. LoadViewData fills the text boxes and
 * the read-only assignment group list from the stored settings. SaveViewData either creates a new
 * entry or updates the stored one in place, switching between the two with IsNewConnection.
 * TestConnection and the private group helpers build a temporary IntuneDistributionSystem straight
 * from the current field values, so they test what is typed even when it has not been saved. The
 * shared field assignmentGroupsMaster is set to an empty list by TestConnection and then passed to
 * every system object built later.
 */
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    public partial class IntuneControl : XtraUserControl, IDistributionSystemView
    {
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageBoxService;
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings toolSettings;

        /// <summary>
        /// Last settings object loaded or saved; GetProcessedAssignmentGroups reads its ObjectIds
        /// to mark groups as selected.
        /// </summary>
        private IntuneDistributionSystem distributionSystemSettings;
        /// <summary>
        /// Stays null until TestConnection replaces it with an empty list. The same reference goes
        /// into each IntuneDistributionSystem built here, including the one SaveViewData stores.
        /// </summary>
        private IEnumerable<IntuneGroup> assignmentGroupsMaster = null;
        /// <summary>
        /// Passed as the group filter to GetAssignmentGroups; nothing in this class assigns it, so
        /// the call receives null.
        /// </summary>
        private string groupName = null;

        public IntuneControl(IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IDistributionService distributionService, IPatchPublisherSettings toolSettings, IPatchPublisherToolView patchPublisherToolView)
        {
            // Runs first so the designer controls exist before anything else touches them.
            InitializeComponent();

            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.distributionService = distributionService;
            this.toolSettings = toolSettings;
            this.PatchPublisherToolView = patchPublisherToolView;
        }

        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }

        public bool IsNewConnection { get; set; }

        public bool IsControlDirty { get; set; }

        public DistributionSystemType DistributionSystem
        {
            get { return DistributionSystemType.Intune; }
        }

        public string AssignmentGroupIds { get; set; }

        /// <summary>
        /// Keeps the given name even when no settings are found. In that case it returns before
        /// touching any field, so the text boxes keep their earlier values and the group list stays
        /// hidden as the designer left it.
        /// </summary>
        public void LoadViewData(string connection)
        {
            this.ConnectionName = connection;

            distributionSystemSettings = toolSettings.GetDistributionSystem<IntuneDistributionSystem>(this.ConnectionName);

            if (distributionSystemSettings == null)
            {
                return;
            }

            // A stored empty or null name shows as "Intune Connection 1", so a later save writes
            // that default back.
            this.textEditConnectionName.Text = string.IsNullOrEmpty(distributionSystemSettings.ConnectionName) ? "Intune Connection 1" : distributionSystemSettings.ConnectionName;
            this.textEditClientId.Text = distributionSystemSettings.ClientId;
            this.textEditTenantId.Text = distributionSystemSettings.TenantId;
            this.textEditClientSecret.Text = distributionSystemSettings.ClientSecret;
            this.textEditAppCategory.Text = distributionSystemSettings.AppCategory;

            LoadAssignmentGroups(distributionSystemSettings);
        }

        /// <summary>
        /// Does nothing but log an error when the name box is empty; IsValidConnectionDetails
        /// checks the same condition and can be called first.
        /// </summary>
        public void SaveViewData()
        {
            if (string.IsNullOrEmpty(this.textEditConnectionName.Text))
            {
                Logging.Logging.Logger.Error("Couldn't save. Connection name cannot be empty!");
                return;
            }

            // The new branch builds and adds a fresh object, then clears IsNewConnection so a
            // second save takes the update branch under the new name.
            if (this.IsNewConnection)
            {
                ConnectionName = this.textEditConnectionName.Text;

                string groups = null;
                // Joins the list items with commas: items "A" and "B" give "A,B," and TrimEnd
                // turns that into "A,B". With an empty list, groups stays null and null is passed.
                foreach (var item in this.listBoxAssignmentGroups.Items)
                {
                    groups += $"{item},";
                }

                var distributionSystem = new IntuneDistributionSystem(this.textEditConnectionName.Text,
                                                                        this.textEditClientId.Text,
                                                                        this.textEditTenantId.Text,
                                                                        this.textEditClientSecret.Text,
                                                                        this.textEditAppCategory.Text,
                                                                        groups?.TrimEnd(','),
                                                                        this.AssignmentGroupIds,
                                                                        assignmentGroupsMaster);

                toolSettings.AddNewDistributionSystem(distributionSystem);

                this.IsNewConnection = this.IsControlDirty = false;
                this.distributionSystemSettings = distributionSystem;
            }
            else
            {
                distributionSystemSettings = toolSettings.GetDistributionSystem<IntuneDistributionSystem>(this.ConnectionName);
                // Only the five text fields are copied back; the assignment group text and
                // ObjectIds on the stored object stay as loaded.
                distributionSystemSettings.ClientId = this.textEditClientId.Text;
                distributionSystemSettings.TenantId = this.textEditTenantId.Text;
                distributionSystemSettings.ClientSecret = this.textEditClientSecret.Text;
                distributionSystemSettings.AppCategory = this.textEditAppCategory.Text;
                distributionSystemSettings.ConnectionName = this.textEditConnectionName.Text;

                this.ConnectionName = this.textEditConnectionName.Text;
                this.IsControlDirty = false;
            }
        }

        /// <summary>
        /// Only the connection name is required here; client ID, tenant ID and secret may still be
        /// empty, even though their labels carry a star.
        /// </summary>
        public bool IsValidConnectionDetails()
        {
            bool isValid = !string.IsNullOrEmpty(this.textEditConnectionName.Text);

            return isValid;
        }

        /// <summary>
        /// Shows the stored groups as a disabled list, so they can be seen but not edited; the
        /// button next to them is shown disabled as well.
        /// </summary>
        private void LoadAssignmentGroups(IntuneDistributionSystem settings)
        {
            if (settings == null)
            {
                return;
            }

            this.listBoxAssignmentGroups.Items.Clear();
            // Both stored values must be present: a non-empty ObjectIds and a non-null
            // AssignmentGroups. Otherwise the list is left empty and AssignmentGroupIds keeps its
            // old value.
            if (!string.IsNullOrEmpty(settings.ObjectIds) && settings.AssignmentGroups != null)
            {
                // "X,Y" becomes two list items; this split keeps empty entries, so "X,,Y" adds a
                // blank item.
                var groups = settings.AssignmentGroups.Split(',');
                this.AssignmentGroupIds = settings.ObjectIds;

                this.listBoxAssignmentGroups.Items.AddRange(groups);
            }
            // The list, label and button start hidden in the designer and only appear once
            // settings have been loaded.
            this.listBoxAssignmentGroups.Visible = true;
            this.listBoxAssignmentGroups.Enabled = false;
            this.labelControlAssignmentGroups.Visible = true;
            this.buttonEditIntuneAssignmentGroups.Visible = true;
            this.buttonEditIntuneAssignmentGroups.Enabled = false;
        }

        /// <summary>
        /// Tests the values currently typed, not the saved ones. The assignment group IDs come from
        /// the argument rather than from the AssignmentGroupIds property.
        /// </summary>
        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {
            try
            {
                messagePublisher.ReportProgress("Attempting to connect to Intune server with Client ID, Tenant ID, Client Secret details.");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);

                // From here on assignmentGroupsMaster is never null, so objects built later by
                // SaveViewData and GetAssignmentGroups get an empty list instead of null.
                if (assignmentGroupsMaster == null)
                {
                    assignmentGroupsMaster = new List<IntuneGroup>();
                }

                string groups = null;
                foreach (var item in this.listBoxAssignmentGroups.Items)
                {
                    groups += $"{item},";
                }

                // IsNewConnection and oldConnectionName go into the test context together with the
                // settings, progress reporting and logger.
                var result = await distributionService.TestConnection(new DistributionSystemTestConnectionContext(new IntuneDistributionSystem(this.textEditConnectionName.Text,
                                                                                                                                                this.textEditClientId.Text,
                                                                                                                                                this.textEditTenantId.Text,
                                                                                                                                                this.textEditClientSecret.Text,
                                                                                                                                                this.textEditAppCategory.Text,
                                                                                                                                                groups?.TrimEnd(','),
                                                                                                                                                assignmentGroupIds,
                                                                                                                                                assignmentGroupsMaster),
                                                                                                                      this.IsNewConnection, oldConnectionName),
                                                                                                                      toolSettings,
                                                                                                                      Logger.Log,
                                                                                                                      progress);
                // A successful test sets IsControlDirty to true; SaveViewData sets it back to
                // false.
                if (result.Data)
                {
                    this.IsControlDirty = true;
                    messagePublisher.ReportProgress("Test connection successful.");
                }
                else
                {
                    messagePublisher.ReportProgress("ERROR: " + result.Error.Message);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: " + ex.Message);
                return new Response<bool>(false) { Error = new Error { Exception = ex } };
            }
        }

        /// <summary>
        /// Callers must handle null: the catch returns null, and on failure the method still
        /// returns groupResult.Data. Progress messages report both outcomes.
        /// </summary>
        private async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups()
        {
            try
            {
                messagePublisher.ReportProgress("Fetching assignment groups from intune server. This might take a while...");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                // Unlike the helpers above, this joins the list items with string.Join, so an
                // empty list is sent as an empty string rather than null.
                var groupResult = await distributionService.GetAssignmentGroups(new DistributionSystemContext(new IntuneDistributionSystem(this.textEditConnectionName.Text,
                                                                                                                                            this.textEditClientId.Text,
                                                                                                                                            this.textEditTenantId.Text,
                                                                                                                                            this.textEditClientSecret.Text,
                                                                                                                                            this.textEditAppCategory.Text,
                                                                                                                                            string.Join(",", this.listBoxAssignmentGroups.Items.Cast<object>()),
                                                                                                                                            this.AssignmentGroupIds,
                                                                                                                                             assignmentGroupsMaster)),
                                                                                                                                                toolSettings,
                                                                                                                                                Logger.Log,
                                                                                                                                                progress,
                                                                                                                                                groupName,
                                                                                                                                                true);

                if (!groupResult.IsSuccess)
                {
                    messagePublisher.ReportProgress("ERROR: Unable to connect to Intune server. " + groupResult.Error.Message);
                    Logging.Logging.Logger.Error(groupResult.Error.Message);
                }
                else
                {
                    messagePublisher.ReportProgress("Assignment group fetched successfully.");
                }

                return groupResult.Data;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: Unable to connect to Intune. " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Lazy iterator: the null guard and the Selected changes run only while the result is
        /// enumerated, and each enumeration changes the same group objects again.
        /// </summary>
        private IEnumerable<IntuneGroup> GetProcessedAssignmentGroups(IEnumerable<ITargetGroup> groups)
        {
            groups.ThrowIfNull("No groups fetched.");

            // Stored ObjectIds "g1,g2" mark a group with Id "g2" as selected and one with Id "g3"
            // as not selected. When no ObjectIds are stored, Selected is left as it was.
            var objectIds = distributionSystemSettings?.ObjectIds?.Split(',');

            // The foreach casts each ITargetGroup to IntuneGroup, so any other implementation
            // throws InvalidCastException during enumeration.
            foreach (IntuneGroup group in groups)
            {
                if (objectIds != null)
                {
                    group.Selected = objectIds.Contains(group.Id);
                }

                yield return group;
            }
        }

        /// <summary>
        /// Lazy like GetProcessedAssignmentGroups, but it only ever sets Selected to true and never
        /// clears a selection already on a group.
        /// </summary>
        private IEnumerable<IntuneGroup> GetAssignmentGroupsMasterList(IEnumerable<ITargetGroup> groups, string assignmentGroupIds)
        {
            groups.ThrowIfNull("No groups fetched.");

            // Empty entries are removed, so ",g1,," becomes ["g1"]. A string made only of commas
            // yields an empty list and takes the else branch.
            var assignedGroups = assignmentGroupIds?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            if (assignedGroups != null && assignedGroups.Count > 0)
            {
                foreach (IntuneGroup group in groups)
                {
                    if (assignedGroups.Contains(group.Id))
                    {
                        group.Selected = true;
                    }

                    yield return group;
                }
            }
            else
            {
                // With no IDs to match, the groups pass through unchanged; this also enumerates
                // them with the same cast to IntuneGroup.
                foreach (IntuneGroup group in groups)
                {
                    yield return group;
                }
            }
        }
    }
}
