/*
 * Embeds the per-connection assignment editor as a user control inside another view. The
 * constructor fills the combo box with connections, but nothing is selected or built until the
 * user picks one. Each pick flushes the previous children's non-empty lists to the shared
 * ManageIntuneAssignmentsList store and the host's delegate, then builds one
 * IntuneActionsUserControl per action type. The control relays All Users, All Devices and
 * include-toggle notifications from any child to all of them, and exposes the children publicly.
 * There is no save, cancel or snapshot here: lists leave only on a selection change or when the
 * host reads them.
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
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    public partial class IntuneAssignmentsUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Public so the host can reach the current children, whose lists a selection change has
        /// not yet flushed; replaced on every connection change.
        /// </summary>
        public List<IntuneActionsUserControl> ActionTypeUserControlList;
        /// <summary>
        /// Step of 160 pixels here, so three action types land at 40, 200 and 360.
        /// </summary>
        private int locateIntuneActionUCInYAxis = 160;
        private IMessagePublisher messagePublisher;
        private IMessageBoxService messageBoxService;
        private IPatchPublisherSettings patchPublisherSettings;
        private IDistributionService distributionService;
        /// <summary>
        /// Host callback, called once per child with a non-empty list each time the selection moves
        /// away from a connection.
        /// </summary>
        private Action<List<IntuneAssignments>> actionDelegateToGetAssignments = null;
        List<ActionType> ActionTypes = null;
        List<SvmConnection> IntuneConnections = null;
        string SelectedConnectionName = null;

        /// <summary>
        /// Connections are listed by ConnectionName in the given order; no index is selected, so
        /// the first build waits for the user's choice.
        /// </summary>
        public IntuneAssignmentsUserControl(
           List<SvmConnection> intuneConnections,
           List<ActionType> actionTypes,
           IMessagePublisher messagePublisher,
           IMessageBoxService messageBoxService,
           IPatchPublisherSettings settings,
           IDistributionService distributionService,
           Action<List<IntuneAssignments>> actionDelegate)
        {
            InitializeComponent();
            IntuneConnections = intuneConnections;
            ActionTypes = actionTypes;
            IntuneConnections.ForEach(c =>
            {
                intuneConnectionList.Properties.Items.Add(
                    c.ConnectionName);
            });

            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.patchPublisherSettings = settings;
            this.distributionService = distributionService;
            actionDelegateToGetAssignments = actionDelegate;
            ActionTypeUserControlList = new List<IntuneActionsUserControl>();
        }

        /// <summary>
        /// Shows an error and builds nothing when no settings entry matches the stripped connection
        /// name. Every child is created with include/exclude shown.
        /// </summary>
        private void LoadIntuneAssignmentUserControl(List<ActionType> actionTypes)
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
                IntuneActionsUserControl actionsUserControl = new IntuneActionsUserControl(intuneAction, connectionId, distributionSystem, messagePublisher,
                                                                                          messageBoxService, patchPublisherSettings, this.distributionService, true);
                actionsUserControl.Location = new Point(0, locatePointY);
                // This wiring lets any child reach its siblings through this control.
                actionsUserControl.actionDelegateToDisableAllDevices += this.EnableDisableAllDevicesLinks;
                actionsUserControl.actionDelegateToDisableAllUsers += this.EnableDisableAllUsersLinks;
                actionsUserControl.GetAllConnectionsAssignmentGroupsDelegate += this.GetAllConnectionsAssignmentGroups;
                actionsUserControl.NotifyTogglesToScanDelegate += OnToggleSwitchModified;

                this.ActionTypeUserControlList.Add(actionsUserControl);

                locatePointY += locateIntuneActionUCInYAxis;
            }
            foreach (IntuneActionsUserControl actionsUserControl in this.ActionTypeUserControlList)
            {
                this.Controls.Add(actionsUserControl);
            }

            // Existing All Users or All Devices assignments in the shared store for this
            // connection disable those links in every child.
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
        /// Old children with assignments are flushed to the store and the host before removal;
        /// empty ones are dropped without either call.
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

            // Removes parenthesised parts and the spaces before them, so "Prod (Tenant A)" becomes
            // "Prod", before the settings lookup.
            this.SelectedConnectionName = Regex.Replace(this.intuneConnectionList.SelectedItem.ToString(), @"\s*\(.*?\)", "").Trim(); ;
            this.LoadIntuneAssignmentUserControl(ActionTypes);
        }

        /// <summary>
        /// Both link helpers reach every child, sender included, and do nothing when none are
        /// loaded.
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
        /// Every child receives each toggled group's ids, so all copies of that group see the
        /// change.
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
        /// Collects the current children's lists into one new list, in child order; it is empty
        /// when nothing has been built yet.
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
