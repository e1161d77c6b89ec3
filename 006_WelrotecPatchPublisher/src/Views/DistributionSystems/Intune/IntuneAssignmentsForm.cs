/*
 * Hosts a dialog that edits Intune assignment groups one connection at a time. The constructor
 * fills the connection combo box, commits the shared ManageIntuneAssignmentsList store and takes a
 * snapshot of it. Showing the form selects the first connection, and each selection change flushes
 * the current child controls' lists into that store and the caller's delegate before building a
 * fresh IntuneActionsUserControl per action type. Children reach each other only through this
 * form, which relays their All Users, All Devices and include-toggle notifications to every
 * sibling. Save pushes the remaining lists out, Cancel rolls the store back, and any other close
 * compares the store with the snapshot and asks before keeping changes.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    public partial class IntuneAssignmentsForm : DevExpress.XtraEditors.XtraForm  {
        /// <summary>
        /// Children for the selected connection only, one per action type in action-type order;
        /// replaced with a new empty list on each connection change.
        /// </summary>
        private List<IntuneActionsUserControl> ActionTypeUserControlList;
        /// <summary>
        /// Vertical step in pixels between stacked children; starting at y = 40, three action types
        /// land at 40, 190 and 340.
        /// </summary>
        private int locateIntuneActionUCInYAxis = 150;
        private readonly IMessageBoxService messageBoxService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private readonly IDistributionService distributionService;
        /// <summary>
        /// Caller's callback for each child's assignment list; it can run several times per
        /// session: on each connection change, then again on save or close.
        /// </summary>
        private Action<List<IntuneAssignments>> actionDelegateToGetAssignments = null;
        List<SvmConnection> IntuneConnections = null;
        List<ActionType> ActionTypes = null;
        List<IntuneAssignmentsModel> intuneAssignmentsModelsList = null;
        string SelectedConnectionName = null;
        private bool isIncludeExcludeVisible = false;

        /// <summary>
        /// Flag to add suppress checking for unsaved changes when close triggered
        /// </summary>
        private bool isCloseTriggeredProgrammatically = false;

        /// <summary>
        /// To check whether any modification done in Assignment Form and not saved
        /// </summary>
        private List<IntuneAssignmentsModel> originalList;

        /// <summary>
        /// Connections are added to the combo box by ConnectionName in list order, which the Shown
        /// handler's index 0 relies on. A non-empty packageName is appended to the title, and
        /// displayFinishInsteadOfSave only relabels the save button.
        /// </summary>
        public IntuneAssignmentsForm(
           List<SvmConnection> intuneConnections,
           List<ActionType> actionTypes,
           List<IntuneAssignmentsModel> intuneAssignmentsModelsList,
           IMessagePublisher messagePublisher,
           IMessageBoxService messageBoxService,
           IPatchPublisherSettings settings,
           IDistributionService distributionService,
           Action<List<IntuneAssignments>> actionDelegate,
           bool isIncludeExcludeVisible = false,
           bool displayFinishInsteadOfSave = false,
           string packageName = "")
        {
            this.InitializeComponent();
            IntuneConnections = intuneConnections;
            ActionTypes = actionTypes;
            this.intuneAssignmentsModelsList = intuneAssignmentsModelsList;

            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.patchPublisherSettings = settings;
            this.distributionService = distributionService;
            actionDelegateToGetAssignments = actionDelegate;
            intuneConnections.ForEach(c =>
            {
                intuneConnectionList.Properties.Items.Add(
                    c.ConnectionName);
            });
            ActionTypeUserControlList = new List<IntuneActionsUserControl>();
            this.Shown += IntuneAssignmentForm_Shown;
            // check incude/exlude visibility
            this.isIncludeExcludeVisible = isIncludeExcludeVisible;

            if (!string.IsNullOrEmpty(packageName))
            {
                this.Text = "Manage Assignments - " + packageName;
            }

            if (displayFinishInsteadOfSave)
            {
                btnSaveAssignments.Text = "Finish";
            }

            // Re-initialization as other tab of Patch Builder also uses the Assignments Feature.
            ManageIntuneAssignmentsList.CommitIntuneAssingmentsList();
            // Snapshot taken right after the commit, so FormClosing can tell whether anything
            // changed while the form was open.
            this.originalList = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();
        }

        private void IntuneAssignmentForm_Shown(object sender, EventArgs e)
        {
            // Setting the index fires SelectedIndexChanged, which builds the children for the
            // first connection; nothing is built before the form is shown.
            this.intuneConnectionList.SelectedIndex = 0;
        }

        /// <summary>
        /// Finds the settings entry by the stripped SelectedConnectionName and shows an error,
        /// building nothing, when none matches. The connection id comes from a second lookup
        /// against the unstripped combo box text.
        /// </summary>
        private void LoadIntuneAssignmentUserControl(List<SvmConnection> intuneConnections,List<ActionType> actionTypes) 
        {
            int locatePointY = 40;
            var distributionSystem = patchPublisherSettings.DistributionSystems?.
                        Where(x => x.ConnectionName == SelectedConnectionName)?.FirstOrDefault();

            if (distributionSystem == null)
            {
                messageBoxService.ShowError("Connection details missing", "Error!");
                return;
            }

            int connectionId = this.IntuneConnections.Where(x => x.ConnectionName ==
                                                this.intuneConnectionList.SelectedItem.ToString()).FirstOrDefault().ConnectionId;

            foreach (ActionType intuneAction in actionTypes)
            {
                var assignmentForConnection = this.intuneAssignmentsModelsList?.Where(x => x.ConnectionId == connectionId &&
                                                                                       x.Intent == (int)intuneAction).ToList();
               
                IntuneActionsUserControl actionsUserControl = new IntuneActionsUserControl(intuneAction, connectionId, distributionSystem, messagePublisher,
                                                                                            messageBoxService, patchPublisherSettings, this.distributionService, this.isIncludeExcludeVisible);
                    
                actionsUserControl.Location = new Point(0, locatePointY);
                this.ActionTypeUserControlList.Add(actionsUserControl);
                // These subscriptions let any child ask the form to act on all siblings, or to
                // gather every sibling's assignments.
                actionsUserControl.actionDelegateToDisableAllDevices += this.EnableDisableAllDevicesLinks;
                actionsUserControl.actionDelegateToDisableAllUsers += this.EnableDisableAllUsersLinks;
                actionsUserControl.GetAllConnectionsAssignmentGroupsDelegate += this.GetAllConnectionsAssignmentGroups;
                actionsUserControl.NotifyTogglesToScanDelegate += OnToggleSwitchModified;
                locatePointY += locateIntuneActionUCInYAxis;
            }

            foreach (IntuneActionsUserControl actionsUserControl in this.ActionTypeUserControlList)
            {
                this.Controls.Add(actionsUserControl);
            }

            // If the shared store already holds an All Users or All Devices assignment for this
            // connection, that link is disabled in every child right after loading.
            if (ManageIntuneAssignmentsList.IsListContainsAllUser(connectionId))
            {
                this.EnableDisableAllUsersLinks(false);
            }

            if (ManageIntuneAssignmentsList.IsListContainsAllDevices(connectionId))
            {
                this.EnableDisableAllDevicesLinks(false);
            }
        }

        /// <summary>
        /// Before rebuilding, each old child with at least one assignment writes its list to the
        /// shared store and to the caller's delegate; children with empty lists are removed without
        /// either call.
        /// </summary>
        private void intuneConnectionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //reset previous selection list (ManageIntuneAssignmentsList)
            if (ActionTypeUserControlList.Count > 0)
            {
                foreach (var actionTypeControl in ActionTypeUserControlList)
                {
                    if (actionTypeControl.AssignmentGroupsBindingList.Count > 0)
                    {
                        //update the connection before changing the selection.
                        ManageIntuneAssignmentsList.UpdateListWithIntuneAssignments(actionTypeControl.AssignmentGroupsBindingList.ToList());
                        this.actionDelegateToGetAssignments(actionTypeControl.AssignmentGroupsBindingList.ToList());
                    }
                    this.Controls.Remove(actionTypeControl);
                }
                this.ActionTypeUserControlList = new List<IntuneActionsUserControl>();
            }

            // Strips every parenthesised part and the spaces before it, so "Prod (Tenant A)"
            // becomes "Prod".
            this.SelectedConnectionName = Regex.Replace(this.intuneConnectionList.SelectedItem.ToString(), @"\s*\(.*?\)", "").Trim(); ;
            this.LoadIntuneAssignmentUserControl(IntuneConnections, ActionTypes);
        }

        /// <summary>
        /// Sends every current child's list to the delegate, empty lists included, then closes with
        /// the flag set so FormClosing skips its comparison. Lists for earlier connections were
        /// already sent when the selection changed.
        /// </summary>
        private void btnSaveAssignments_Click(object sender, EventArgs e)
        {
            foreach (var actionTypeControl in ActionTypeUserControlList)
            {
                actionDelegateToGetAssignments(actionTypeControl.AssignmentGroupsBindingList.ToList());
            }

            isCloseTriggeredProgrammatically = true;
            this.Close();
        }

        private void btnCancelAssignments_Click(object sender, EventArgs e)
        {
            // The flag is set before Close so FormClosing does not prompt; the rollback returns
            // the store to its state at the constructor's commit.
            isCloseTriggeredProgrammatically = true;
            ManageIntuneAssignmentsList.RollbackIntuneAssignmentsList();
            this.Close();
        }

        /// <summary>
        /// Runs for closes not started by Save or Cancel, such as the title bar button. It first
        /// pushes the current lists as Save does, then compares the store with the snapshot as
        /// sets, so order and duplicates don't count. Answering No rolls back through the cancel
        /// path. Answering Yes, or an unchanged store, keeps everything.
        /// </summary>
        private void IntuneAssignmentsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Suppress if programmatically triggered 
            if (isCloseTriggeredProgrammatically)
            {
                return;
            }

            btnSaveAssignments_Click(null, null);
            var latestList = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();

            // Check if both are not matching prompt for a confirmation's
            if (!new HashSet<IntuneAssignmentsModel>(this.originalList).SetEquals(latestList))
            {
                if (messageBoxService.ShowWarning("Do you want to save these changes?", "Confirm Changes", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    this.btnCancelAssignments_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Relays one child's All Devices change to every child, sender included; does nothing when
        /// no children are loaded.
        /// </summary>
        private void EnableDisableAllDevicesLinks(bool isAllDevicesEnabled)
        {
            if (ActionTypeUserControlList.Count > 0)
            {
                foreach (var actionTypeControl in ActionTypeUserControlList)
                {
                    actionTypeControl.EnableDisableAllDevicesLink(isAllDevicesEnabled);
                }
            }
        }

        private void EnableDisableAllUsersLinks(bool isAllUsersEnabled)
        {
            if (ActionTypeUserControlList.Count > 0)
            {
                foreach (var actionTypeControl in ActionTypeUserControlList)
                {
                    actionTypeControl.EnableDisableAllUsersLink(isAllUsersEnabled);
                }
            }
        }

        /// <summary>
        /// Passes a toggled group's connection id and object id to every child's
        /// OnIsIncludedToggled.
        /// </summary>
        private void OnToggleSwitchModified(int connectionId, string groupObjectId)
        {
            if (ActionTypeUserControlList.Count > 0)
            {
                foreach (var actionTypeControl in ActionTypeUserControlList)
                {
                    actionTypeControl.OnIsIncludedToggled(connectionId, groupObjectId);
                }
            }
        }

        /// <summary>
        /// Flattens the lists of the current children into one new list, in child order, covering
        /// only the selected connection; it is empty when none are loaded.
        /// </summary>
        private List<IntuneAssignments> GetAllConnectionsAssignmentGroups()
        {
            List<IntuneAssignments> allConnectionsAssignmentGroups = new List<IntuneAssignments>();
            if (ActionTypeUserControlList.Count > 0)
            {
                foreach (var actionTypeControl in ActionTypeUserControlList)
                {
                    foreach (var assignment in actionTypeControl.AssignmentGroupsBindingList)
                    {
                        allConnectionsAssignmentGroups.Add(assignment);
                    }
                }
            }
            return allConnectionsAssignmentGroups;
        }
    }
}
