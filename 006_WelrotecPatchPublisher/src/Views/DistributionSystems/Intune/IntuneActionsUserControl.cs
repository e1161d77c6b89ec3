/*
 * Shows and edits the Intune assignment groups for one action type on one connection, in a
 * DevExpress grid bound to a BindingList. The constructor loads the stored groups for that
 * connection and action. Further groups come from the Add Groups dialog or the All Devices and All
 * Users links, and all of them pass through AddGroup. AddGroup checks the combined list from every
 * control, obtained through GetAllConnectionsAssignmentGroupsDelegate, so that a group Included in
 * one action is added to the others as Excluded. Adds, toggles and deletes are reported through
 * NotifyTogglesToScanDelegate so that sibling controls can redraw through OnIsIncludedToggled. The
 * owner assigns the public delegates after construction.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    /// <summary>
    /// One instance holds one action section, such as the one named by ActionTitle. Several
    /// instances share state only through the owner's delegates and the static
    /// ManageIntuneAssignmentsList store.
    /// </summary>
    public class IntuneActionsUserControl : UserControl
    {
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageBoxService;
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private IntuneDistributionSystem distributionSystemSettings;
        private readonly IDistributionService distributionService;

        /// <summary>
        /// Data source of the grid. The code treats a focused row handle as an index into this
        /// list, so rows and list entries must stay in the same order; sorting is turned off in
        /// InitializeComponent.
        /// </summary>
        public BindingList<IntuneAssignments> AssignmentGroupsBindingList = new BindingList<IntuneAssignments>();
        /// <summary>
        /// Filled by the Add Groups click before the dialog opens. GetProcessedAssignmentGroups
        /// throws if it is still null.
        /// </summary>
        private IEnumerable<ITargetGroup> assignmentGroupsNameIdsList;

        /// <summary>
        /// Invoked with false after All Devices is added here and with true after it is deleted, so
        /// the owner can switch the matching link on the other action controls.
        /// </summary>
        public Action<bool> actionDelegateToDisableAllDevices;
        public Action<bool> actionDelegateToDisableAllUsers;
        /// <summary>
        /// Receives a connection id and a group object id whenever a group's Included state may
        /// have changed. The owner is expected to forward it to OnIsIncludedToggled on the sibling
        /// controls.
        /// </summary>
        public Action<int, string> NotifyTogglesToScanDelegate;
        /// <summary>
        /// Returns the assignments of every action control. All duplicate and Included checks in
        /// this class read this list rather than only AssignmentGroupsBindingList.
        /// </summary>
        public Func<List<IntuneAssignments>> GetAllConnectionsAssignmentGroupsDelegate;

        private IDistributionSystem ConnectionDetails;
        public ActionType ActionTitle;
        /// <summary>
        /// Compared with incoming notifications in OnIsIncludedToggled, so that events for other
        /// connections are ignored.
        /// </summary>
        public readonly int connectionId;

        private IContainer components;
        private LabelControl lblActionTitle;
        private HyperlinkLabelControl hyperLinkAddGroups;
        private HyperlinkLabelControl hyperLinkAddAllDevices;
        private HyperlinkLabelControl hyperLinkAddAllUsers;
        private XtraScrollableControl xtraScrollableControlForGrid;
        private GridControl gridControlIntuneAction;
        private GridView gridViewIntuneAction;
        private GridColumn columnGroupName;
        private GridColumn columnToggleGroupMode;
        private GridColumn columnAvailability;
        private GridColumn columnInstallationDeadline;
        private GridColumn columnDelete;
        private RepositoryItemButtonEdit deleteButtonEdit;
        /// <summary>
        /// Two check editors are swapped per cell by GridViewIntuneAction_CustomRowCellEdit. Only
        /// the enabled one raises the toggle handler.
        /// </summary>
        private RepositoryItemCheckEdit enabledIncludeExcludeCheckEdit;
        private RepositoryItemCheckEdit disabledIncludeExcludeCheckEdit;
        private ToolTipController toolTipController;

        public IntuneActionsUserControl(ActionType actionTitle, int connectionId, IDistributionSystem connectionDetails,
            IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IPatchPublisherSettings settings, IDistributionService distributionService, bool isIncludeExcludeVisible = true)
        {
            // Must run first, because it creates every control field that the following lines set.
            InitializeComponent();

            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            patchPublisherSettings = settings;
            this.distributionService = distributionService;

            lblActionTitle.Text = actionTitle.ToString();
            ConnectionDetails = connectionDetails;
            ActionTitle = actionTitle;
            this.connectionId = connectionId;

            // Fills the list before it becomes the grid's data source. At this point the delegate
            // fields are still unset, so the notify calls inside have no effect.
            PopulateIntuneAssignments();

            gridControlIntuneAction.DataSource = AssignmentGroupsBindingList;
            // Lets the owner hide the Included/Excluded column; the stored flags are kept either
            // way.
            columnToggleGroupMode.Visible = isIncludeExcludeVisible;
        }

        private void PopulateIntuneAssignments()
        {
            // The action is passed as its integer value, so stored groups are keyed by connection
            // and action.
            var assignmentGroups = ManageIntuneAssignmentsList.GetSelectedConnectionsIntentGroups(connectionId, (int)ActionTitle);
            foreach (var assignmentGroup in assignmentGroups)
            {
                // Matching on both id and name keeps the All Devices and All Users rows apart,
                // since both have an empty object id.
                var isDuplicateGroup = AssignmentGroupsBindingList.Any(g => g.GroupObjectID == assignmentGroup.GroupId && g.GroupName == assignmentGroup.GroupName);
                if (!isDuplicateGroup)
                {
                    AssignmentGroupsBindingList.Add(IntuneAssignments.ConvertBackToIntuneAssignments(assignmentGroup));
                    if (assignmentGroup.GroupIncludeExclude == (int)GroupToggle.Included)
                    {
                        NotifyTogglesToScanDelegate?.Invoke(assignmentGroup.ConnectionId, assignmentGroup.GroupId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false in case of failure i.e. either the group is already included in a different action control
        /// or the targeted action control already has the same group present as included. Returns true otherwise.
        /// </summary>
        public bool AddGroup(IntuneAssignments group)
        {
            // The name is refreshed from the store before any check, so the row shows the stored
            // name rather than the one supplied by the caller.
            UpdateGroupName(group);

            // Example: group G is already Included under Required and is now added to Available as
            // Included. AddIncludedGroup refuses, G is switched to Excluded, and AddExcludedGroup
            // adds it unless Available already holds G. The caller's object keeps IsIncluded false
            // even when that second add also fails.
            if (group.IsIncluded)
            {
                if (!AddIncludedGroup(group)) //trying to add an Included group
                {
                    group.IsIncluded = false; //make Included group Excluded to fit it
                    return AddExcludedGroup(group);
                }
                return true;
            }

            //Add excluded groups to all intents anyway
            return AddExcludedGroup(group);
        }

        private void UpdateGroupName(IntuneAssignments group)
        {
            group.GroupName = ManageIntuneAssignmentsList.GetGroupName(IntuneAssignments.ConvertToIntuneAssignmentsModel(group));
        }

        private bool AddIncludedGroup(IntuneAssignments group)
        {
            // Matches on object id, category and connection across all controls. Entries from this
            // control are part of that list too.
            var existingGroupsOfSameObjectId = GetAllConnectionsAssignmentGroupsDelegate?.Invoke().FindAll(g => g.GroupObjectID == group.GroupObjectID &&
                                                            g.GroupCategory == group.GroupCategory &&
                                                            g.ConnectionId == group.ConnectionId);
            // Any Included copy in any action blocks a new Included add, including a copy in this
            // same action.
            var isAlreadyIncludedInSomeIntent = existingGroupsOfSameObjectId.Exists(g => g.IsIncluded);
            if (isAlreadyIncludedInSomeIntent)
                return false;

            // A copy already in this action, in either mode, also blocks the add. This stops the
            // same group from appearing twice in one grid.
            var wasThisGroupAddedToThisIntentBefore = existingGroupsOfSameObjectId.FirstOrDefault(g => g.IntentType == group.IntentType);
            bool notFoundInThisIntent = wasThisGroupAddedToThisIntentBefore == null;
            if (!notFoundInThisIntent)
                return false;

            AssignmentGroupsBindingList.Add(group);
            return true;
        }

        /// <summary>
        /// Refuses only a second copy within this action. A group may be Excluded in any number of
        /// actions, and Included elsewhere at the same time.
        /// </summary>
        private bool AddExcludedGroup(IntuneAssignments group)
        {
            // Since this method doesn't change the existing Included or Excluded mode, it can simply check for any existing group
            var allConnectionsAssignmentGroupsDelegate = GetAllConnectionsAssignmentGroupsDelegate?.Invoke();
            var existingGroupsOfSameObjectId = allConnectionsAssignmentGroupsDelegate.FindAll(g => g.GroupObjectID == group.GroupObjectID &&
                                                                                                   g.GroupCategory == group.GroupCategory &&
                                                                                                   g.ConnectionId == group.ConnectionId);
            var wasThisGroupAddedToThisIntentBefore = existingGroupsOfSameObjectId.FirstOrDefault(g => g.IntentType == group.IntentType);
            bool notFoundInThisIntent = wasThisGroupAddedToThisIntentBefore == null;
            if (!notFoundInThisIntent)
                return false;

            AssignmentGroupsBindingList.Add(group);
            return true;
        }

        /// <summary>
        /// Flips IsIncluded on this control's row for the group and returns whether it did.
        /// Switching from Excluded to Included is refused when another action already includes the
        /// group, which keeps at most one Included copy per connection.
        /// </summary>
        private bool ToggleIncludeExcludeOfGroup(int connectionId, string groupObjectId, int intentType)
        {
            var groupInfo = GetAllConnectionsAssignmentGroupsDelegate?.Invoke().FirstOrDefault(g => g.ConnectionId == connectionId && g.GroupObjectID == groupObjectId && (int)g.IntentType == intentType);

            if (!groupInfo.IsIncluded &&
                IsIncludedGroupPresentInOtherIntents(connectionId, groupObjectId, (ActionType)intentType))
                return false;

            // The row is found by object id alone, so within this list the first row with that id
            // is the one flipped.
            var editedRowHandle = AssignmentGroupsBindingList
                .ToList()
                .FindIndex(g => g.GroupObjectID == groupObjectId);

            if (editedRowHandle == -1)
                return false;

            if (groupInfo != null)
            {
                // Changes the bound object, so the grid shows the new mode. The combined list is
                // not consulted again after the flip.
                AssignmentGroupsBindingList[editedRowHandle].IsIncluded = !AssignmentGroupsBindingList[editedRowHandle].IsIncluded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the add checks, this one ignores the group category and looks only at connection,
        /// object id and actions other than the given one.
        /// </summary>
        private bool IsIncludedGroupPresentInOtherIntents(int connectionId, string groupObjectId, ActionType intentType)
        {
            var existsInOtherIncludedGroup = GetAllConnectionsAssignmentGroupsDelegate?.Invoke()
                                                                                            .Exists(g => g.ConnectionId == connectionId &&
                                                                                                         g.GroupObjectID == groupObjectId &&
                                                                                                         g.IntentType != intentType &&
                                                                                                         g.IsIncluded);
            if (existsInOtherIncludedGroup.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Removes the row only when the combined list still holds a match on object id,
        /// connection, action and category. The grid row is removed first and the store entry
        /// second, using the caller's row handle as the list index.
        /// </summary>
        private bool DeleteGroup(IntuneAssignments group, int rowHandle)
        {
            var allConnectionsAssignmentGroups = GetAllConnectionsAssignmentGroupsDelegate?.Invoke();
            var foundGroup = allConnectionsAssignmentGroups?.FirstOrDefault(g => g.GroupObjectID == group.GroupObjectID &&
                                                                  g.ConnectionId == group.ConnectionId &&
                                                                  g.IntentType == group.IntentType &&
                                                                  g.GroupCategory == group.GroupCategory);
            if (foundGroup != null)
            {
                AssignmentGroupsBindingList.RemoveAt(rowHandle);
                ManageIntuneAssignmentsList.DeleteGroup(group);
                return true;
            }
            return false;
        }

        private void toggleSwitchIncludeExclude_EditValueChanged(object sender, EventArgs e)
        {
            // The focused row handle is used directly as the list index of the edited row.
            var targetRowHandle = gridViewIntuneAction.FocusedRowHandle;
            var group = AssignmentGroupsBindingList[targetRowHandle];
            // Notification happens only when the flip was done, so sibling controls re-evaluate
            // whether their copy of the group may still be toggled.
            bool wasGroupToggled = ToggleIncludeExcludeOfGroup(group.ConnectionId, group.GroupObjectID, (int)group.IntentType);
            if (wasGroupToggled)
            {
                NotifyTogglesToScanDelegate?.Invoke(group.ConnectionId, group.GroupObjectID);
            }
        }

        private async void hyperLinkAddGroups_Click(object sender, EventArgs e)
        {
            distributionSystemSettings = patchPublisherSettings.GetDistributionSystem<IntuneDistributionSystem>(ConnectionDetails.ConnectionName);
            // Fetches the selectable groups for the connection's Intune settings each time the
            // dialog opens. The result is stored so GetProcessedAssignmentGroups can read it
            // later.
            assignmentGroupsNameIdsList = await IntunePortalService.GetAssignmentGroups(messagePublisher, distributionSystemSettings, patchPublisherSettings, distributionService, null, true);
            // The dialog receives only this control's Included groups that have an object id, so
            // the All Devices and All Users rows are not part of the selection.
            var intuneGroupsForm = new IntuneGroupsForm(distributionSystemSettings, ConnectionDetails, ActionTitle, connectionId, messagePublisher, messageBoxService, patchPublisherSettings, distributionService, GetIncludedAssignmentGroups());
            // LoadAssignmentGroups is handed over as the callback that receives the groups chosen
            // in the dialog.
            intuneGroupsForm.LoadAssignmentGroupForm(new List<IntuneGroup>(), LoadAssignmentGroups);
            intuneGroupsForm.ShowDialog();
        }

        private void hyperLinkAddAllDevices_Click(object sender, EventArgs e)
        {
            // All Devices has no object id; it is identified by its category and by the fixed name
            // that the grid handlers test.
            var intuneAssignment = new IntuneAssignments
            {
                ConnectionId = connectionId,
                IntentType = ActionTitle,
                GroupCategory = (int)GroupCategory.AllDevices,
                GroupObjectID = string.Empty,
                GroupName = "All Devices",
                IsIncluded = true,
                Availability = "As soon as possible",
                InstallationDeadline = "As soon as possible"
            };
            // The result of AddGroup is not checked. The notify and link-disable calls run even if
            // the add is refused.
            AddGroup(intuneAssignment);
            NotifyTogglesToScanDelegate?.Invoke(intuneAssignment.ConnectionId, intuneAssignment.GroupObjectID);

            actionDelegateToDisableAllDevices?.Invoke(false);
        }

        private void hyperLinkAddAllUsers_Click(object sender, EventArgs e)
        {
            var intuneAssignment = new IntuneAssignments
            {
                ConnectionId = connectionId,
                IntentType = ActionTitle,
                GroupCategory = (int)GroupCategory.AllUsers,
                GroupObjectID = string.Empty,
                GroupName = "All Users",
                IsIncluded = true,
                Availability = "As soon as possible",
                InstallationDeadline = "As soon as possible"
            };
            AddGroup(intuneAssignment);
            NotifyTogglesToScanDelegate?.Invoke(intuneAssignment.ConnectionId, intuneAssignment.GroupObjectID);

            actionDelegateToDisableAllUsers?.Invoke(false);
        }

        private void DeleteButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A negative handle means no data row is focused, so nothing is deleted and no prompt
            // appears.
            var targetRowHandle = gridViewIntuneAction.FocusedRowHandle;
            if (targetRowHandle >= 0)
            {
                var dialogResult = messageBoxService.ShowWarning("Are you sure you want to delete this group?", "Delete group?", MessageBoxButtons.YesNo);
                // The row is read before the answer is checked, so the handle must still be valid
                // even when the user answers No.
                var group = AssignmentGroupsBindingList[targetRowHandle];
                if (dialogResult == DialogResult.Yes)
                {
                    bool groupDeleted = DeleteGroup(group, targetRowHandle);
                    if (!groupDeleted)
                        return;
                    // Deleting All Users or All Devices switches the matching link back on through
                    // the owner. Any other group notifies the sibling controls instead, because
                    // its removal may allow a copy elsewhere to be toggled to Included.
                    switch (group.GroupCategory)
                    {
                        case (int)GroupCategory.AllUsers:
                            {
                                actionDelegateToDisableAllUsers?.Invoke(true);
                                break;
                            }
                        case (int)GroupCategory.AllDevices:
                            {
                                actionDelegateToDisableAllDevices?.Invoke(true);
                                break;
                            }
                        default:
                            {
                                NotifyOtherGroupsOfDeletion(group.ConnectionId, group.GroupObjectID, group.GroupName);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// A lazy iterator. Each fetched group that also has a row here gets Selected set to that
        /// row's IsIncluded flag; the work runs only when the result is enumerated.
        /// </summary>
        private IEnumerable<IntuneGroup> GetProcessedAssignmentGroups()
        {
            assignmentGroupsNameIdsList.ThrowIfNull("No groups fetched.");
            var objectIds = AssignmentGroupsBindingList.Select(x => x.GroupObjectID);
            foreach (IntuneGroup group in assignmentGroupsNameIdsList)
            {
                if (objectIds != null && objectIds.Contains(group.Id))
                {
                    group.Selected = AssignmentGroupsBindingList.FirstOrDefault(g => g.GroupObjectID == group.Id).IsIncluded;
                }
                yield return group;
            }
        }

        /// <summary>
        /// Rows with an empty object id are skipped, so All Devices and All Users never reach the
        /// dialog's preselection.
        /// </summary>
        private List<IntuneGroup> GetIncludedAssignmentGroups()
        {
            var assignmentGroupsList = new List<IntuneGroup>();
            foreach (var group in AssignmentGroupsBindingList)
            {
                if (!string.IsNullOrEmpty(group.GroupObjectID) && group.IsIncluded)
                {
                    assignmentGroupsList.Add(new IntuneGroup(group.GroupObjectID, group.GroupName, group.IsIncluded));
                }
            }
            return assignmentGroupsList;
        }

        /// <summary>
        /// Replaces this action's Included groups with the dialog's selection. Example: G is
        /// already here as Excluded. AddGroup fails twice because this action already holds G, so
        /// the existing row is toggled to Included, unless another action includes G, in which case
        /// the toggle is refused and G stays Excluded.
        /// </summary>
        private void LoadAssignmentGroups(List<IntuneGroup> assignmentGroups)
        {
            // Runs before the adds, so groups that were deselected in the dialog drop out and
            // reselected ones are added again as new rows.
            ClearIncludedExceptAllDevices();
            foreach (var group in assignmentGroups)
            {
                var intuneAssignment = new IntuneAssignments
                {
                    ConnectionId = connectionId,
                    IntentType = ActionTitle,
                    GroupCategory = (int)GroupCategory.NotSelected,
                    GroupObjectID = group.Id,
                    GroupName = group.Name,
                    IsIncluded = true,
                    Availability = "As soon as possible",
                    InstallationDeadline = "As soon as possible"
                };
                // A group Included in another action is still added here, as Excluded, and
                // AddGroup then returns true.
                bool added = AddGroup(intuneAssignment);
                if (!added)
                {
                    ToggleIncludeExcludeOfGroup(intuneAssignment.ConnectionId, intuneAssignment.GroupObjectID, (int)intuneAssignment.IntentType);
                }
                NotifyTogglesToScanDelegate?.Invoke(intuneAssignment.ConnectionId, intuneAssignment.GroupObjectID);
            }
        }

        /// <summary>
        /// Removes every Included row except the two special names. Each one is deleted from the
        /// store and announced first, then the helper removes them from the bound list. This order
        /// also means the lazy query is fully enumerated before the list changes.
        /// </summary>
        private void ClearIncludedExceptAllDevices()
        {
            var includedAssignmentGroups = AssignmentGroupsBindingList.Where(g => g.GroupName != "All Devices" && g.GroupName != "All Users" && g.IsIncluded);
            foreach (var group in includedAssignmentGroups)
            {
                ManageIntuneAssignmentsList.DeleteGroup(group);
                NotifyTogglesToScanDelegate?.Invoke(group.ConnectionId, group.GroupObjectID);
            }
            IntuneAssignments.ClearIncludedExceptAllDevices(AssignmentGroupsBindingList, "All Devices", "All Users");
        }

        /// <summary>
        /// Handler for notifications from sibling controls. It redraws the Included/Excluded cell
        /// of every row with the given group, so CustomRowCellEdit runs again and can switch
        /// between the enabled and disabled editor.
        /// </summary>
        public void OnIsIncludedToggled(int connectionId, string groupObjectId)
        {
            if (this.connectionId != connectionId)
                return;
            var existingGroup = AssignmentGroupsBindingList.FirstOrDefault(g => g.GroupObjectID == groupObjectId);
            if (existingGroup is null) return;
            for (int handle = 0; handle < gridViewIntuneAction.RowCount; handle++)
            {
                var row = (IntuneAssignments)gridViewIntuneAction.GetRow(handle);
                if (row.GroupObjectID == groupObjectId)
                {
                    gridViewIntuneAction.RefreshRowCell(handle, columnToggleGroupMode);
                }
            }
            // Closes any open editor so a check box being edited does not keep a state that the
            // redraw may now forbid.
            gridViewIntuneAction.CloseEditor();
        }

        /// <summary>
        /// The special groups have an empty object id. Their deletion is handled through the
        /// link-enable delegates, so no scan notification is sent for them.
        /// </summary>
        private void NotifyOtherGroupsOfDeletion(int connectionId, string groupObjectId, string groupName)
        {
            var isGroupAllUsers = groupName == "All Users";
            var isGroupAllDevices = groupName == "All Devices";
            if (isGroupAllUsers || isGroupAllDevices)
            {
                return;
            }
            NotifyTogglesToScanDelegate?.Invoke(connectionId, groupObjectId);
        }

        /// <summary>
        /// Prevents editing the Included column for All Users, All Devices, or a group Included in
        /// another action. This condition must stay the same as the one in CustomRowCellEdit, or a
        /// cell could look enabled but refuse edits, or the reverse.
        /// </summary>
        private void GridViewIntuneAction_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView gridView = sender as GridView;
            string fieldName = gridView.FocusedColumn.FieldName;
            if (fieldName == "IsIncluded")
            {
                var row = (IntuneAssignments)gridViewIntuneAction.GetRow(gridView.FocusedRowHandle);
                if (row.GroupName == "All Users" || row.GroupName == "All Devices" || IsIncludedGroupPresentInOtherIntents(row.ConnectionId, row.GroupObjectID, row.IntentType))
                {
                    e.Cancel = true;
                    return;
                }
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Same condition as ShowingEditor. It picks the disabled check editor so that a locked
        /// cell is also shown as locked.
        /// </summary>
        private void GridViewIntuneAction_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            string fieldName = e.Column.FieldName;
            if (fieldName == "IsIncluded")
            {
                var row = (IntuneAssignments)gridViewIntuneAction.GetRow(e.RowHandle);
                if (row.GroupName == "All Users" || row.GroupName == "All Devices" || IsIncludedGroupPresentInOtherIntents(row.ConnectionId, row.GroupObjectID, row.IntentType))
                {
                    e.RepositoryItem = disabledIncludeExcludeCheckEdit;
                    return;
                }
                e.RepositoryItem = enabledIncludeExcludeCheckEdit;
            }
        }

        /// <summary>
        /// Explains locked Included cells on hover. Cells that can be edited get an empty tooltip
        /// text.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == gridControlIntuneAction)
            {
                GridView view = gridControlIntuneAction.GetViewAt(e.ControlMousePosition) as GridView;
                if (view == null)
                {
                    return;
                }

                GridHitInfo hit = view.CalcHitInfo(e.ControlMousePosition);
                string toolTip = "";

                if (hit.InRowCell && hit.Column.FieldName == "IsIncluded")
                {
                    var row = (IntuneAssignments)gridViewIntuneAction.GetRow(hit.RowHandle);
                    if (row.GroupName == "All Users" || row.GroupName == "All Devices")
                    {
                        toolTip = $"'All Users' or 'All Devices' can only be added to one section: 'Required', 'Available' or 'Uninstall'\n and will always be in an Included mode.";
                    }
                    else if (IsIncludedGroupPresentInOtherIntents(row.ConnectionId, row.GroupObjectID, row.IntentType))
                    {
                        toolTip = $"Since this group is already assigned as 'Included' in another section, it will be added here as 'Excluded'.\n To include this group in this section, you must either remove it from the other section or mark it as 'Excluded' there.";
                    }

                    // The tooltip key combines the hit area and the row handle, so the controller
                    // treats each row's cell as a separate object and updates the text when the
                    // mouse moves between rows.
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(hit.HitTest.ToString() + hit.RowHandle.ToString(), toolTip);
                }
            }
        }

        /// <summary>
        /// Called by the owner, typically in response to another control's delegate, to switch the
        /// All Devices link on or off.
        /// </summary>
        public void EnableDisableAllDevicesLink(bool isAllDevicesEnabled)
        {
            hyperLinkAddAllDevices.Enabled = isAllDevicesEnabled;
        }

        public void EnableDisableAllUsersLink(bool isAllUsersEnabled)
        {
            hyperLinkAddAllUsers.Enabled = isAllUsersEnabled;
        }

        /// <summary>
        /// Disposes the component container when it exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: the three link clicks, ShowingEditor,
        /// CustomRowCellEdit, the delete button and the tooltip lookup. The toggle handler is
        /// attached only to the enabled check editor, so locked cells never raise it. Column
        /// moving, resizing and sorting are turned off, which keeps grid rows in list order.
        /// </summary>
        private void InitializeComponent()
        {
            lblActionTitle = new LabelControl();
            hyperLinkAddGroups = new HyperlinkLabelControl();
            hyperLinkAddAllDevices = new HyperlinkLabelControl();
            hyperLinkAddAllUsers = new HyperlinkLabelControl();
            xtraScrollableControlForGrid = new XtraScrollableControl();
            gridControlIntuneAction = new GridControl();
            gridViewIntuneAction = new GridView();
            columnGroupName = new GridColumn();
            columnToggleGroupMode = new GridColumn();
            columnAvailability = new GridColumn();
            columnInstallationDeadline = new GridColumn();
            columnDelete = new GridColumn();
            enabledIncludeExcludeCheckEdit = new RepositoryItemCheckEdit();
            disabledIncludeExcludeCheckEdit = new RepositoryItemCheckEdit();
            deleteButtonEdit = new RepositoryItemButtonEdit();
            toolTipController = new ToolTipController();
            ((ISupportInitialize)gridControlIntuneAction).BeginInit();
            ((ISupportInitialize)gridViewIntuneAction).BeginInit();
            ((ISupportInitialize)enabledIncludeExcludeCheckEdit).BeginInit();
            ((ISupportInitialize)disabledIncludeExcludeCheckEdit).BeginInit();
            ((ISupportInitialize)deleteButtonEdit).BeginInit();
            xtraScrollableControlForGrid.SuspendLayout();
            SuspendLayout();
            // 
            // lblActionTitle
            // 
            lblActionTitle.Font = new Font("Tahoma", 10f, FontStyle.Bold);
            lblActionTitle.Location = new Point(10, 3);
            lblActionTitle.Name = "lblActionTitle";
            lblActionTitle.Size = new Size(100, 25);
            lblActionTitle.TabIndex = 0;
            // 
            // hyperLinkAddGroups
            // 
            hyperLinkAddGroups.Location = new Point(10, 25);
            hyperLinkAddGroups.Text = "Add Groups";
            hyperLinkAddGroups.TabIndex = 1;
            hyperLinkAddGroups.BorderStyle = BorderStyles.NoBorder;
            hyperLinkAddGroups.Size = new Size(80, 15);
            hyperLinkAddGroups.Click += hyperLinkAddGroups_Click;
            // 
            // hyperLinkAddAllDevices
            // 
            hyperLinkAddAllDevices.Location = new Point(81, 25);
            hyperLinkAddAllDevices.Text = "Add All Devices";
            hyperLinkAddAllDevices.TabIndex = 2;
            hyperLinkAddAllDevices.BorderStyle = BorderStyles.NoBorder;
            hyperLinkAddAllDevices.Size = new Size(100, 15);
            hyperLinkAddAllDevices.Click += hyperLinkAddAllDevices_Click;
            // 
            // hyperLinkAddAllUsers
            // 
            hyperLinkAddAllUsers.Location = new Point(170, 25);
            hyperLinkAddAllUsers.Text = "Add All Users";
            hyperLinkAddAllUsers.TabIndex = 3;
            hyperLinkAddAllUsers.BorderStyle = BorderStyles.NoBorder;
            hyperLinkAddAllUsers.Size = new Size(100, 15);
            hyperLinkAddAllUsers.Click += hyperLinkAddAllUsers_Click;
            // 
            // xtraScrollableControlForGrid
            // 
            xtraScrollableControlForGrid.Location = new Point(1, 25);
            xtraScrollableControlForGrid.Name = "xtraScrollableControlForGrid";
            xtraScrollableControlForGrid.Size = new Size(775, 160);
            xtraScrollableControlForGrid.TabIndex = 4;
            xtraScrollableControlForGrid.Controls.Add(gridControlIntuneAction);
            // 
            // gridControlIntuneAction
            // 
            gridControlIntuneAction.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridControlIntuneAction.LookAndFeel.UseDefaultLookAndFeel = false;
            gridControlIntuneAction.EmbeddedNavigator.Margin = new Padding(4);
            gridControlIntuneAction.Location = new Point(10, 25);
            gridControlIntuneAction.MainView = gridViewIntuneAction;
            gridControlIntuneAction.Margin = new Padding(2);
            gridControlIntuneAction.Name = "gridControlIntuneAction";
            gridControlIntuneAction.ShowOnlyPredefinedDetails = true;
            gridControlIntuneAction.Size = new Size(662, 110);
            gridControlIntuneAction.TabIndex = 5;
            gridControlIntuneAction.ViewCollection.AddRange(new BaseView[] { gridViewIntuneAction });
            gridControlIntuneAction.RepositoryItems.Add(enabledIncludeExcludeCheckEdit);
            gridControlIntuneAction.RepositoryItems.Add(disabledIncludeExcludeCheckEdit);
            gridControlIntuneAction.RepositoryItems.Add(deleteButtonEdit);
            gridControlIntuneAction.ToolTipController = toolTipController;
            // 
            // gridViewIntuneAction
            // 
            gridViewIntuneAction.GridControl = gridControlIntuneAction;
            gridViewIntuneAction.Name = "gridViewIntuneAction";
            gridViewIntuneAction.OptionsCustomization.AllowColumnMoving = false;
            gridViewIntuneAction.OptionsCustomization.AllowColumnResizing = false;
            gridViewIntuneAction.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewIntuneAction.OptionsCustomization.AllowSort = false;
            gridViewIntuneAction.OptionsFind.ShowSearchNavButtons = false;
            gridViewIntuneAction.OptionsSelection.EnableAppearanceHideSelection = false;
            gridViewIntuneAction.OptionsView.ShowGroupPanel = false;
            gridViewIntuneAction.Appearance.Row.Font = new Font("Tahoma", 9f, FontStyle.Regular);
            gridViewIntuneAction.ShowingEditor += GridViewIntuneAction_ShowingEditor;
            gridViewIntuneAction.CustomRowCellEdit += GridViewIntuneAction_CustomRowCellEdit;
            gridViewIntuneAction.Columns.Add(columnGroupName);
            gridViewIntuneAction.Columns.Add(columnToggleGroupMode);
            gridViewIntuneAction.Columns.Add(columnAvailability);
            gridViewIntuneAction.Columns.Add(columnInstallationDeadline);
            gridViewIntuneAction.Columns.Add(columnDelete);
            // 
            // columnGroupName
            // 
            columnGroupName.AppearanceHeader.Font = new Font("Tahoma", 7.8f, FontStyle.Bold);
            columnGroupName.AppearanceHeader.Options.UseFont = true;
            columnGroupName.Caption = "Group";
            columnGroupName.FieldName = "GroupName";
            columnGroupName.MinWidth = 100;
            columnGroupName.Name = "columnGroupName";
            columnGroupName.Visible = true;
            columnGroupName.OptionsColumn.AllowEdit = false;
            columnGroupName.VisibleIndex = 1;
            // 
            // columnToggleGroupMode
            // 
            columnToggleGroupMode.AppearanceHeader.Font = new Font("Tahoma", 7.8f, FontStyle.Bold);
            columnToggleGroupMode.AppearanceHeader.Options.UseFont = true;
            columnToggleGroupMode.Caption = "Included/Excluded";
            columnToggleGroupMode.FieldName = "IsIncluded";
            columnToggleGroupMode.Visible = true;
            columnToggleGroupMode.VisibleIndex = 2;
            columnToggleGroupMode.Width = 60;
            columnToggleGroupMode.ToolTip = "Included/Excluded";
            enabledIncludeExcludeCheckEdit.EditValueChanged += toggleSwitchIncludeExclude_EditValueChanged;
            columnToggleGroupMode.ColumnEdit = enabledIncludeExcludeCheckEdit;
            enabledIncludeExcludeCheckEdit.Enabled = true;
            disabledIncludeExcludeCheckEdit.Enabled = false;
            // 
            // columnAvailability
            // 
            columnAvailability.AppearanceHeader.Font = new Font("Tahoma", 7.8f, FontStyle.Bold);
            columnAvailability.AppearanceHeader.Options.UseFont = true;
            columnAvailability.Caption = "Availability";
            columnAvailability.FieldName = "Availability";
            columnAvailability.MinWidth = 25;
            columnAvailability.Width = 80;
            columnAvailability.Name = "columnAvailability";
            columnAvailability.OptionsColumn.AllowEdit = false;
            columnAvailability.Visible = true;
            columnAvailability.VisibleIndex = 3;
            // 
            // columnInstallationDeadline
            // 
            columnInstallationDeadline.AppearanceHeader.Font = new Font("Tahoma", 7.8f, FontStyle.Bold);
            columnInstallationDeadline.AppearanceHeader.Options.UseFont = true;
            columnInstallationDeadline.Caption = "Installation Deadline";
            columnInstallationDeadline.FieldName = "InstallationDeadline";
            columnInstallationDeadline.Name = "columnInstallationDeadline";
            columnInstallationDeadline.OptionsColumn.AllowEdit = false;
            columnInstallationDeadline.Visible = true;
            columnInstallationDeadline.Width = 80;
            columnInstallationDeadline.VisibleIndex = 4;
            // 
            // columnDelete
            // 
            columnDelete.AppearanceHeader.Font = new Font("Tahoma", 7.8f, FontStyle.Bold);
            columnDelete.AppearanceHeader.Options.UseFont = true;
            columnDelete.Caption = "Delete";
            columnDelete.FieldName = "Delete";
            columnDelete.Visible = true;
            columnDelete.VisibleIndex = 5;
            columnDelete.Width = 25;
            columnDelete.ColumnEdit = deleteButtonEdit;
            // 
            // deleteButtonEdit
            // 
            deleteButtonEdit.AutoHeight = true;
            deleteButtonEdit.Buttons.Clear();
            deleteButtonEdit.Buttons.Add(new EditorButton(ButtonPredefines.Close));
            deleteButtonEdit.Padding = new Padding(2);
            deleteButtonEdit.Buttons[0].Caption = "Delete";
            deleteButtonEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            deleteButtonEdit.ButtonClick += DeleteButtonEdit_ButtonClick;
            // 
            // toolTipController
            // 
            toolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
            toolTipController.AutoPopDelay = 10000;
            // 
            // IntuneActionsUserControl
            // 
            AutoScaleDimensions = new SizeF(6f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblActionTitle);
            Controls.Add(hyperLinkAddGroups);
            Controls.Add(hyperLinkAddAllDevices);
            Controls.Add(hyperLinkAddAllUsers);
            Controls.Add(xtraScrollableControlForGrid);
            Name = "IntuneActionsUserControl";
            Size = new Size(680, 165);
            ((ISupportInitialize)gridControlIntuneAction).EndInit();
            ((ISupportInitialize)gridViewIntuneAction).EndInit();
            ((ISupportInitialize)deleteButtonEdit).EndInit();
            xtraScrollableControlForGrid.ResumeLayout(false);
            xtraScrollableControlForGrid.PerformLayout();
            ResumeLayout(false);
        }
    }
}
