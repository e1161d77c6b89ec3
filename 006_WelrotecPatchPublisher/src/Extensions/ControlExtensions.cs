/*
 * Helpers for the WinForms and DevExpress interface: they read a typed server address as an https
 * Uri, look up controls by name, fill combo boxes from enum names and read the focused tree-list
 * row. They also build parameter editors. FillLayoutControl puts a label for a Param in column 0
 * of a TablePanel row and its editor in column 1. The label and editor share the Param's
 * ParameterGroupId as Name, and the editor keeps the Param in Tag. Checked lists show an option's
 * Warning as a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Option = Welrotec.PatchPublisher.Core.Model.Patch.Option;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// The typed server address over https: its host and any port are kept, whatever scheme
        /// was typed.
        /// </summary>
        public static Uri ToHttpsAddress(this TextEdit serverText)
        {
            var text = serverText.Text;
            // Input without a scheme gets https prepended so UriBuilder can parse the host:
            // "server.local:8080" becomes host server.local with port 8080.
            var entered = new UriBuilder(text.Contains("://") ? text : $"{Uri.UriSchemeHttps}://{text}").Uri;
            return new UriBuilder(Uri.UriSchemeHttps, entered.Host, entered.IsDefaultPort ? -1 : entered.Port).Uri;
        }

        /// <summary>
        /// Searches only direct children, ignoring case, and returns null when none matches.
        /// </summary>
        public static Control GetChildControlByName(this Control control, string controlName)
        {
            foreach (Control c in control.Controls)
            {
                if (c.Name.Equals(controlName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends the enum's member names as string items after any existing ones, so the selected
        /// item is a name, not an enum value.
        /// </summary>
        public static void AddEnumToCombo(this ComboBoxEdit comboBox, Type enumType)
        {
            ComboBoxItemCollection itemCollection = comboBox.Properties.Items;
            object[] items = Enum.GetNames(enumType);
            itemCollection.AddRange(items);
        }

        /// <summary>
        /// Returns null unless the focused row is an ASTreeListView whose Data implements
        /// IDistributionSystem.
        /// </summary>
        public static IDistributionSystem GetSelectedDistributionSystem(this ASTreeListControl distributionSystemTreeList)
        {
            return distributionSystemTreeList.GetFocusedRow() is ASTreeListView view ? view.Data as IDistributionSystem : default;
        }

        /// <summary>
        /// Returns null unless the focused row is an ASTreeListView whose Data implements
        /// IServiceConnection.
        /// </summary>
        public static IServiceConnection GetSelectedServiceConnection(this ASTreeListControl serviceConnectionTreeList)
        {
            return serviceConnectionTreeList.GetFocusedRow() is ASTreeListView view ? view.Data as IServiceConnection : default;
        }

        /// <summary>
        /// Looks the icon up by key, defaulting to the distribution type name of the
        /// IDistributionSystem in cell 2. An unknown key gives index -1 to all three image slots.
        /// </summary>
        public static void SetTreeNodeIconByKey(this DevExpress.XtraTreeList.Nodes.TreeListNode node, SvgImageCollection treeImageCollection, string key = null)
        {
            var data = node.GetValue(2) as IDistributionSystem;
            var index = treeImageCollection.Keys.ToList().IndexOf(key ?? data?.DistributionType.ToString());
            node.SelectImageIndex = node.ImageIndex = node.StateImageIndex = index;
        }

        /// <summary>
        /// Type 0 gets a checked list and Type 1 a radio group. Any other Type leaves the row with
        /// only its label.
        /// </summary>
        public static TablePanel FillLayoutControl(this TablePanel layout, Param param, int rowNumber)
        {
            var label = param.BuildLabelAndReturn();
            AddControlToLayout(layout, label, rowNumber, 0);

            switch (param.Type)
            {
                case 0:
                    {
                        AddControlToLayout(layout, param.AddCheckedListBoxControl(), rowNumber, 1);
                        break;
                    }
                case 1:
                    {
                        AddControlToLayout(layout, param.BuildRadioGroupEditAndReturn(), rowNumber, 1);
                        break;
                    }
            }
            return layout;
        }


        public static TablePanel FillLayoutControl(this TablePanel layout, Param param, int rowNumber, IEnumerable<string> selected)
        {
            var label = param.BuildLabelAndReturn();
            AddControlToLayout(layout, label, rowNumber, 0);
            // Marks each option checked exactly when its Value is in selected. This overwrites
            // earlier states on the Param before the editors below read Checked.
            param.Options.ForEach(x => x.Checked = selected.Contains(x.Value));
            switch (param.Type)
            {
                case 0:
                    {
                        AddControlToLayout(layout, param.AddCheckedListBoxControl(), rowNumber, 1);
                        break;
                    }
                case 1:
                    {
                        AddControlToLayout(layout, param.BuildRadioGroupEditAndReturn(), rowNumber, 1);
                        break;
                    }
            }
            return layout;
        }

        private static void AddControlToLayout(this TablePanel layout, Control control, int rowNumber, int columnNumber)
        {
            layout.SetRow(control, rowNumber);
            layout.SetColumn(control, columnNumber);
            layout.Controls.Add(control);
        }

        public static LabelControl BuildLabelAndReturn(this Param param)
        {
            // The label takes the same Name as the editor built for this Param, so Controls.Find
            // on that key returns both.
            var label = new LabelControl { Name = param.ParameterGroupId };
            label.Text = param.Name ?? "";
            label.Margin = new Padding(10);
            label.Dock = DockStyle.Top;
            label.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            return label;
        }

        public static CheckedListBoxControl AddCheckedListBoxControl(this Param param)
        {
            var checkedListBox = new CheckedListBoxControl();
            checkedListBox.Name = param.ParameterGroupId;
            // Tag holds the Param this editor was built from.
            checkedListBox.Tag = param;
            checkedListBox.DisplayMember = nameof(Option.Description);
            checkedListBox.ValueMember = nameof(Option.Value);
            checkedListBox.CheckOnClick = true;
            checkedListBox.BorderStyle = BorderStyles.Default;
            checkedListBox.TabIndex = 0;
            checkedListBox.AllowHtmlDraw = DefaultBoolean.True;
            checkedListBox.HorizontalScrollbar = false;
            checkedListBox.ToolTipController = new ToolTipController { ToolTipType = ToolTipType.Standard };
            checkedListBox.ToolTipController.GetActiveObjectInfo += ToolTipControllerCheckedListBox_GetActiveObjectInfo;
            for (int i = 0; i < param.Options.Count; i++)
            {
                // The items are the Option objects themselves: Description is shown, Value is the
                // item value, and the tooltip handler reads Warning from them.
                checkedListBox.Items.Add(param.Options[i]);
                checkedListBox.Items[i].CheckState = param.Options[i].Checked ? CheckState.Checked : CheckState.Unchecked;
            }
            // Reserves 25 pixels of height per item at the current width, e.g. 4 options give 100.
            checkedListBox.MinimumSize = new System.Drawing.Size(checkedListBox.Width, checkedListBox.ItemCount * 25);
            return checkedListBox;
        }

        public static RadioGroup BuildRadioGroupEditAndReturn(this Param param)
        {
            var control = new RadioGroup()
            {
                Name = param.ParameterGroupId
            };
            // Options stack in a single column.
            control.Properties.Columns = 1;
            control.AutoSizeInLayoutControl = true;
            control.Dock = DockStyle.Top;
            control.BorderStyle = BorderStyles.Default;
            control.Tag = param;
            control.Margin = new Padding(4);
            foreach (var option in param.Options)
            {
                control.Properties.Items.Add(new RadioGroupItem()
                {
                    Description = option.Description,
                    Value = option.Value,
                    Tag = option
                });
            }

            // The first checked option is selected. If none is checked, index 0 is selected.
            var selectedIndex = param.Options.FindIndex(x => x.Checked);
            control.SelectedIndex = selectedIndex > -1 ? selectedIndex : 0;
            return control;
        }

        public static object FindComboboxValueByKey(this Control.ControlCollection controls, string key)
        {
            // Find also searches nested children. First expects at least one control with this
            // key, and the result is null when that first match isn't a ComboBoxEdit.
            var control = controls.Find(key, true).First() as ComboBoxEdit;
            if (control == null)
            {
                return null;
            }
            return control.SelectedItem;
        }

        public static bool FindControlCheckedByKey<T>(this Control.ControlCollection controls, string key) where T : CheckEdit
        {
            // Returns false when the first control with this key isn't a T.
            var control = controls.Find(key, true).First() as T;
            if (control == null)
            {
                return false;
            }
            return control.Checked;
        }

        public static T FindControlByKey<T>(this Control.ControlCollection controls, string key)
        {
            var control = controls.Find(key, true);
            // Returns default when nothing has the key. Otherwise it returns the first match of
            // type T, which skips the label sharing the same name.
            return control.Count() > 0 ? control.OfType<T>().First() : default(T);
        }

        /// <summary>
        /// Shows the Warning of the option under the mouse as a standard tooltip keyed by the list
        /// item. Options without a warning show nothing.
        /// </summary>
        private static void ToolTipControllerCheckedListBox_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            var targetControl = e.SelectedControl as CheckedListBoxControl;
            if (e.SelectedControl != targetControl)
            {
                return;
            }

            // Identify the list item under the cursor.
            var hitIndex = targetControl.IndexFromPoint(e.ControlMousePosition);
            if (hitIndex < -1)
            {
                return;
            }

            var item = targetControl.GetItem(hitIndex) as CheckedListBoxItem;
            var patchOption = item?.Value as Option;

            if (patchOption == null || string.IsNullOrEmpty(patchOption.Warning))
            {
                return;
            }

            var info = new ToolTipControlInfo(item, patchOption.Warning);
            if (info != null)
            {
                e.Info = info;
            }
        }

        public static void ShowPictureEditBox(this PictureEdit pictureEditbox, LabelControl lblValue)
        {
            pictureEditbox.Visible = true;
            // Moves the label to the picture box's right edge and keeps its vertical position.
            lblValue.Location = new System.Drawing.Point(pictureEditbox.Location.X + pictureEditbox.Width, lblValue.Location.Y);
        }
    }
}
