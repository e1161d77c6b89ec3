/*
 * Shows organization groups supplied by the caller and focuses the one already flagged Selected.
 * On OK, it writes the focused group into the distribution system and passes that system to the
 * stored callback. LoadAssignmentGroupForm must be called first, because it supplies both the rows
 * and the callback.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    public partial class WorkspaceOneGroupsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly WorkspaceOneDistributionSystem workspaceOneSystem;
        private readonly IMessageBoxService messageBoxService;

        private bool isChanged;
        private Action<WorkspaceOneDistributionSystem> actionDelegate;

        public WorkspaceOneGroupsForm(WorkspaceOneDistributionSystem workspaceOneSystem, IMessageBoxService messageBoxService)
        {
            InitializeComponent();
            this.workspaceOneSystem = workspaceOneSystem;
            this.messageBoxService = messageBoxService;
        }

        public void LoadAssignmentGroupForm(IEnumerable<WorkspaceOneGroup> orgGroups, Action<WorkspaceOneDistributionSystem> action)
        {

            // A null list leaves the grid empty and the callback unset.
            if (orgGroups == null)
            {
                return;
            }

            gridControlWSOneGroup.DataSource = orgGroups;
            int selectedRowIndex = orgGroups.IndexOf(orgGroups.FirstOrDefault(x => x.Selected == true));
            gridViewWSOneGroup.FocusedRowHandle = selectedRowIndex;
            actionDelegate = action;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // OK only acts after the focused row has changed; until then, the click does nothing
            // and the form stays open.
            if (!isChanged)
            {
                return;
            }

            int selectedRow = gridViewWSOneGroup.GetSelectedRows()[0];
            WorkspaceOneGroup groups = gridViewWSOneGroup.GetRow(selectedRow) as WorkspaceOneGroup;

            if (groups == null)
            {
                return;
            }

            groups.Selected = true;
            // The group is stored as name followed by its id in parentheses; for example, Name
            // "Sales" and Id 42 become "Sales(42)".
            workspaceOneSystem.OrganizationGroup = $"{groups.Name}({groups.Id})";
            actionDelegate(workspaceOneSystem);
            Close();
        }

        private void gridViewWSOneGroup_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            isChanged = true;
        }
    }
}
