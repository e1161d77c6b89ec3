/*
 * Shows a fixed dialog with a checked list of smart groups. On OK it writes the checked entries'
 * Ids and names, comma separated, into the settings object given to the constructor.
 * LoadAssignmentGroupForm must run before the form is shown: it fills the list and stores the
 * callback. Each list item's value is the group's Id, and Apply matches that value back to the
 * group objects. Cancel leaves the settings, the Selected flags and the callback untouched,
 * because only Apply changes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Ws1;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    /// <summary>
    /// Lets the user check the Workspace ONE smart groups to assign to; OK writes the checked groups'
    /// ids and names (comma separated) into the connection's settings and hands them back.
    /// </summary>
    public class Ws1SmartGroupForm : XtraForm
    {
        /// <summary>
        /// This is the caller's instance, so SmartGroupIds and SmartGroups change on it directly.
        /// </summary>
        private readonly WorkspaceOneDistributionSystem settings;
        private readonly CheckedListBoxControl checkedListGroups;
        private List<WorkspaceOneGroup> groups = new List<WorkspaceOneGroup>();
        private Action<WorkspaceOneDistributionSystem> actionDelegate;

        public Ws1SmartGroupForm(WorkspaceOneDistributionSystem settings)
        {
            this.settings = settings;
            Name = "Ws1SmartGroupForm";
            Text = "Smart groups";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 360);
            checkedListGroups = new CheckedListBoxControl { Name = "checkedListBoxGroups", Location = new Point(12, 12), Size = new Size(396, 295), CheckOnClick = true };
            var ok = new SimpleButton { Name = "buttonOk", Text = "OK", Location = new Point(232, 320), Size = new Size(85, 28) };
            var cancel = new SimpleButton { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(323, 320), Size = new Size(85, 28) };
            ok.Click += (s, e) => Apply();
            Controls.AddRange(new Control[] { checkedListGroups, ok, cancel });
            CancelButton = cancel;
        }

        /// <summary>
        /// A null sequence leaves the earlier state in place. The groups list is a new list, but it
        /// holds the caller's group objects, whose Selected flags Apply later rewrites.
        /// </summary>
        public void LoadAssignmentGroupForm(IEnumerable<WorkspaceOneGroup> smartGroups, Action<WorkspaceOneDistributionSystem> action)
        {
            if (smartGroups == null)
                return;
            groups = smartGroups.ToList();
            checkedListGroups.Items.Clear();
            foreach (var group in groups)
                checkedListGroups.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(group.Id, group.Name, group.Selected ? CheckState.Checked : CheckState.Unchecked));
            actionDelegate = action;
        }

        private void Apply()
        {
            // The checked values are turned into strings to compare with the Ids. A group whose Id
            // is null can never match, so it ends up unselected.
            var chosenIds = checkedListGroups.Items.GetCheckedValues().Select(v => v.ToString()).ToList();
            var chosen = groups.Where(g => chosenIds.Contains(g.Id)).ToList();
            foreach (var group in groups)
                group.Selected = chosenIds.Contains(group.Id);
            // The groups keep the order of the loaded list. For example, checked "g2" "Sales" and
            // "g5" "Ops" give "g2,g5" and "Sales,Ops", and an empty selection gives empty strings.
            settings.SmartGroupIds = string.Join(",", chosen.Select(g => g.Id));
            settings.SmartGroups = string.Join(",", chosen.Select(g => g.Name));
            actionDelegate?.Invoke(settings);
            // The OK button has no DialogResult of its own, so this assignment is what closes the
            // modal form after the callback has run.
            DialogResult = DialogResult.OK;
        }
    }
}
