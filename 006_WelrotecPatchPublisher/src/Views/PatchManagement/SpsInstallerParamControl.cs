/*
 * Builds a form of installer parameters from an SpsInstallParamResult and turns the user's choices
 * back into a command-line string. LoadView or LoadViewWithTemplateData must run first to fill the
 * table panel; GetSelectedCommandlines then reads the radio groups and checked lists inside it.
 */
using DevExpress.Utils.Layout;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class SpsInstallerParamControl : XtraUserControl
    {
        /// <summary>
        /// Supplies the parameter rows for both load methods and is null-checked before choices are
        /// read.
        /// </summary>
        public readonly SpsInstallParamResult installerParam;

        public SpsInstallerParamControl(SpsInstallParamResult installerParam)
        {
            InitializeComponent();
            this.installerParam = installerParam;
        }

        public void LoadView()
        {
            // Clearing controls and rows first lets a load be repeated without stacking old rows;
            // one fixed 26-pixel row then precedes the parameter rows.
            tablePanel.Controls.Clear();
            tablePanel.Rows.Clear();
            int count = 0;
            tablePanel.Rows.Add(new TablePanelRow(TablePanelEntityStyle.Absolute, 26f));
            tablePanel.Columns.AddRange(new TablePanelColumn[] { new TablePanelColumn(TablePanelEntityStyle.Absolute,5f), new TablePanelColumn(TablePanelEntityStyle.Absolute, 55f) });
            // Parameters are laid out by Type descending, and count gives each one its row index
            // for FillLayoutControl.
            foreach (var param in installerParam.Data.Rows.OrderByDescending(x => x.Type))
            {
                AddTablePanelRows();
                tablePanel.FillLayoutControl(param, count);
                count++;
            }
        }

        public void LoadViewWithTemplateData(SpsTemplateInfo template)
        {
            tablePanel.Controls.Clear();
            tablePanel.Rows.Clear();
            int count = 0;
            tablePanel.Rows.Add(new TablePanelRow(TablePanelEntityStyle.Absolute, 26f));
            tablePanel.Columns.AddRange(new TablePanelColumn[] { new TablePanelColumn(TablePanelEntityStyle.Absolute, 5f), new TablePanelColumn(TablePanelEntityStyle.Absolute, 55f) });
            // Splits on ';' and drops empty parts, so "/a;;/b;" becomes "/a" and "/b"; a null
            // SpsParams leaves paramValues null.
            var paramValues = template.SpsParams?.Split(';').Where(x => x.Length > 0);
            foreach (var param in installerParam.Data.Rows.OrderByDescending(x => x.Type))
            {
                AddTablePanelRows();
                tablePanel.FillLayoutControl(param, count, paramValues);
                count++;
            }
        }

        public string GetSelectedCommandlines()
        {
            if(installerParam==null)
            {
                return string.Empty;
            }
            var builder = new StringBuilder();
            var separator = " ";
            // Controls[0] is the table panel added by the designer; only controls whose exact type
            // is RadioGroup or CheckedListBoxControl are read.
            foreach (var item in this.Controls[0].Controls)
            {
                if(item.GetType() == typeof(RadioGroup))
                {
                    var radioGroup = item as RadioGroup;
                    // The Tag holds the Param, and SelectedIndex picks its option.
                    var selectedValue = (radioGroup.Tag as Param).Options[radioGroup.SelectedIndex];
                    if(!string.IsNullOrEmpty(selectedValue.Value))
                    {
                        builder.Append(separator + selectedValue.Value);
                    }
                }
                else if(item.GetType() == typeof(CheckedListBoxControl))
                {
                    var checkedControl = item as CheckedListBoxControl;
                    foreach(var selectedItem in checkedControl.CheckedItems.Cast<DevExpress.XtraEditors.Controls.ListBoxItem>())
                    {
                        builder.Append(separator + (selectedItem.Value as Option).Value);
                    }
                }
            }
            // Each value is prefixed with a space, so choosing /q and /norestart gives " /q
            // /norestart"; TrimEnd leaves that leading space.
            return builder.ToString().TrimEnd();
        }

        private void AddTablePanelRows()
        {
            tablePanel.Rows.Add(new TablePanelRow(TablePanelEntityStyle.Absolute, 26F));
        }
    }
}
