/*
 * Shows a fixed dialog with a checked list of computer groups. On OK it turns the checked entries
 * into two comma-separated strings on the settings object given to the constructor. The caller
 * fills the list and registers a callback through LoadComputerGroupForm, then shows the form
 * modally. Each list item carries the group's Id as its value, and Apply reads that value back to
 * find the group objects. Cancel writes nothing, because only Apply touches the settings, the
 * Selected flags or the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Tanium;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Tanium
{
    /// <summary>
    /// Lets the user check the Tanium computer groups to deploy to; OK writes the checked groups'
    /// ids and names (comma separated) into the connection's settings and hands them back.
    /// </summary>
    public class MultiSelectItemForm : XtraForm
    {
        /// <summary>
        /// This is the caller's own object, not a copy, so Apply's changes reach the caller even
        /// when no callback was registered.
        /// </summary>
        private readonly TaniumDistributionSystem settings;
        private readonly CheckedListBoxControl checkedListGroups;
        private List<TaniumComputerGroups> groups = new List<TaniumComputerGroups>();
        private Action<TaniumDistributionSystem> actionDelegate;

        public MultiSelectItemForm(TaniumDistributionSystem settings)
        {
            this.settings = settings;
            Name = "MultiSelectItemForm";
            Text = "Computer groups";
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
        /// A null sequence returns at once and keeps the previous list, groups and callback. The
        /// group objects are shared with the caller, because ToList copies the sequence but not its
        /// items.
        /// </summary>
        public void LoadComputerGroupForm(IEnumerable<TaniumComputerGroups> computerGroups, Action<TaniumDistributionSystem> action)
        {
            if (computerGroups == null)
                return;
            groups = computerGroups.ToList();
            checkedListGroups.Items.Clear();
            foreach (var group in groups)
                checkedListGroups.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(group.Id, group.Name, group.Selected ? CheckState.Checked : CheckState.Unchecked));
            actionDelegate = action;
        }

        private void Apply()
        {
            // The checked values are the Ids boxed by the list items, so they are converted back
            // to int before they are compared with the groups.
            var chosenIds = checkedListGroups.Items.GetCheckedValues().Select(v => Convert.ToInt32(v)).ToList();
            var chosen = groups.Where(g => chosenIds.Contains(g.Id)).ToList();
            foreach (var group in groups)
                group.Selected = chosenIds.Contains(group.Id);
            // Both strings follow the order of the groups list, not the order of checking. For
            // example, checked groups 7 "B" and 3 "A", loaded as 3 then 7, give "3,7" and "A,B".
            // Nothing checked gives two empty strings.
            settings.ComputerGroups = string.Join(",", chosen.Select(g => g.Id));
            settings.ComputerGroupsName = string.Join(",", chosen.Select(g => g.Name));
            actionDelegate?.Invoke(settings);
            // The OK button has no DialogResult of its own, so setting it here is what closes the
            // modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
