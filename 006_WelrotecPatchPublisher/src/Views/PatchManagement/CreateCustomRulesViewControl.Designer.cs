using System;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Services;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class CreateCustomRulesViewControl
    {
        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.gridControlCustomRulePatches = new ASGridControl();
            this.gridViewCustomRules = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.CustomRuleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CustomFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.hyperLinkSAID = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.hyperLinkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonCustomScanRule = new DevExpress.XtraEditors.SimpleButton();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCustomRulePatches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCustomRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkSAID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // this.gridControlCustomRulePatches
            this.gridControlCustomRulePatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlCustomRulePatches.Location = new System.Drawing.Point(0, 0);
            this.gridControlCustomRulePatches.MainView = this.gridViewCustomRules;
            this.gridControlCustomRulePatches.Name = "gridControlCustomRulePatches";
            this.gridControlCustomRulePatches.Size = new System.Drawing.Size(1158, 619);
            this.gridControlCustomRulePatches.TabIndex = 0;
            this.gridControlCustomRulePatches.UseEmbeddedNavigator = true;
            this.gridControlCustomRulePatches.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCustomRules});
            // this.gridViewCustomRules
            this.gridViewCustomRules.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridViewCustomRules.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewCustomRules.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewCustomRules.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewCustomRules.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewCustomRules.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewCustomRules.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewCustomRules.Appearance.Row.Options.UseFont = true;
            this.gridViewCustomRules.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewCustomRules.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridViewCustomRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.CustomRuleName,
            this.CustomFilename});
            this.gridViewCustomRules.GridControl = this.gridControlCustomRulePatches;
            this.gridViewCustomRules.Name = "gridViewCustomRules";
            this.gridViewCustomRules.OptionsBehavior.Editable = false;
            this.gridViewCustomRules.OptionsFind.AlwaysVisible = true;
            this.gridViewCustomRules.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewCustomRules.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewCustomRules.OptionsView.ShowGroupPanel = false;
            this.gridViewCustomRules.OptionsView.ShowIndicator = false;
            this.gridViewCustomRules.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridViewPatches_PopupMenuShowing);
            // 
            // CustomRuleName
            // 
            this.CustomRuleName.Caption = "Rule Name";
            this.CustomRuleName.FieldName = "CustomRuleName";
            this.CustomRuleName.MinWidth = 25;
            this.CustomRuleName.Name = "CustomRuleName";
            this.CustomRuleName.Visible = true;
            this.CustomRuleName.VisibleIndex = 0;
            this.CustomRuleName.Width = 162;
            // 
            // CustomFilename
            // 
            this.CustomFilename.Caption = "File name";
            this.CustomFilename.FieldName = "CustomFilename";
            this.CustomFilename.MinWidth = 25;
            this.CustomFilename.Name = "CustomFilename";
            this.CustomFilename.Visible = true;
            this.CustomFilename.VisibleIndex = 1;
            this.CustomFilename.Width = 94;
            // 
            // hyperLinkSAID
            // 
            this.hyperLinkSAID.Name = "hyperLinkSAID";

            // 
            // hyperLinkEdit
            // 
            this.hyperLinkEdit.Name = "hyperLinkEdit";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl2, 0);
            this.panelControl2.Controls.Add(this.gridControlCustomRulePatches);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(1, 45);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new System.Drawing.Size(1158, 619);
            this.panelControl2.TabIndex = 23;
            // 
            // tablePanel1
            // 
            this.tablePanel1.AutoScroll = true;
            this.tablePanel1.AutoSize = true;
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 44.02F)});
            this.tablePanel1.Controls.Add(this.panelControl2);
            this.tablePanel1.Controls.Add(this.panelControl1);
            this.tablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel1.Location = new System.Drawing.Point(0, 0);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 2.08F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(1160, 665);
            this.tablePanel1.TabIndex = 22;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.simpleButtonCustomScanRule);
            this.panelControl1.Controls.Add(this.buttonExportToCSV);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(1, 1);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl1.Name = "panelControl1";
            this.tablePanel1.SetRow(this.panelControl1, 0);
            this.panelControl1.Size = new System.Drawing.Size(1158, 42);
            this.panelControl1.TabIndex = 22;
            // 
            // simpleButtonCustomScanRule
            // 
            this.simpleButtonCustomScanRule.Location = new System.Drawing.Point(12, 11);
            this.simpleButtonCustomScanRule.Name = "simpleButtonCustomScanRule";
            this.simpleButtonCustomScanRule.Size = new System.Drawing.Size(141, 22);
            this.simpleButtonCustomScanRule.TabIndex = 22;
            this.simpleButtonCustomScanRule.Text = "New Custom Scan Rule";
            this.simpleButtonCustomScanRule.Click += new System.EventHandler(this.simpleButtonCustomScanRule_Click);
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Location = new System.Drawing.Point(1320, 11);
            this.buttonExportToCSV.Margin = new System.Windows.Forms.Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new System.Drawing.Size(103, 22);
            this.buttonExportToCSV.TabIndex = 24;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new System.EventHandler(this.buttonExportToCSV_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(2, 3);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 16);
            this.labelControl1.TabIndex = 21;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CreateCustomRulesViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Controls.Add(this.labelControl1);
            this.Name = "CreateCustomRulesViewControl";
            this.Size = new System.Drawing.Size(1160, 665);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCustomRulePatches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCustomRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkSAID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private ASGridControl gridControlCustomRulePatches;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCustomRules;
        private DevExpress.XtraGrid.Columns.GridColumn CustomRuleName;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCustomScanRule;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hyperLinkEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hyperLinkSAID;
        private DevExpress.XtraEditors.SimpleButton buttonExportToCSV;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraGrid.Columns.GridColumn CustomFilename;

        #endregion Fields
    }
}
