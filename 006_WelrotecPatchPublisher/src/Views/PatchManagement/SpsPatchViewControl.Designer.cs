namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class SpsPatchViewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.AdvisoryPublished = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControlPatches = new Welrotec.PatchPublisher.Controls.Core.ASGridControl();
            this.gridViewPatches = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ProductName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VendorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PatchedVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Architecture = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SAID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Criticality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ThreatScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Detected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Insecure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Secure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Total = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Hosts = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Uninstallable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textEditSps = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxEditSearchType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonSpsSearch = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditSmartGroups = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonSpsConfigureView = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.hyperLinkSAID = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearchType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSmartGroups.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // AdvisoryPublished
            // 
            this.AdvisoryPublished.Caption = "Advisory Published";
            this.AdvisoryPublished.FieldName = "AdvisoryPublished";
            this.AdvisoryPublished.FieldNameSortGroup = "VulnerabilityCreateDate";
            this.AdvisoryPublished.MinWidth = 25;
            this.AdvisoryPublished.Name = "AdvisoryPublished";
            this.AdvisoryPublished.Visible = true;
            this.AdvisoryPublished.VisibleIndex = 8;
            this.AdvisoryPublished.Width = 94;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(223, 16);
            this.labelControl1.TabIndex = 18;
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
            this.tablePanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 2.08F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(1160, 665);
            this.tablePanel1.TabIndex = 20;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl2, 0);
            this.panelControl2.Controls.Add(this.gridControlPatches);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(1, 45);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new System.Drawing.Size(1158, 619);
            this.panelControl2.TabIndex = 23;
            // 
            // gridControlPatches
            // 
            this.gridControlPatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlPatches.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.gridControlPatches.Location = new System.Drawing.Point(0, 0);
            this.gridControlPatches.MainView = this.gridViewPatches;
            this.gridControlPatches.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlPatches.Name = "gridControlPatches";
            this.gridControlPatches.Size = new System.Drawing.Size(1158, 619);
            this.gridControlPatches.TabIndex = 22;
            this.gridControlPatches.UseEmbeddedNavigator = true;
            this.gridControlPatches.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPatches});
            // 
            // gridViewPatches
            // 
            this.gridViewPatches.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewPatches.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewPatches.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewPatches.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewPatches.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewPatches.Appearance.Row.Options.UseFont = true;
            this.gridViewPatches.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ProductName,
            this.VendorName,
            this.PatchedVersion,
            this.Architecture,
            this.SAID,
            this.Criticality,
            this.ThreatScore,
            this.Detected,
            this.AdvisoryPublished,
            this.Insecure,
            this.EndOfLife,
            this.Secure,
            this.Total,
            this.Hosts,
            this.Uninstallable});
            this.gridViewPatches.CustomizationFormBounds = new System.Drawing.Rectangle(905, 474, 314, 325);
            this.gridViewPatches.GridControl = this.gridControlPatches;
            this.gridViewPatches.Name = "gridViewPatches";
            this.gridViewPatches.OptionsBehavior.Editable = false;
            this.gridViewPatches.OptionsFind.AlwaysVisible = true;
            this.gridViewPatches.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewPatches.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPatches.OptionsView.ShowGroupPanel = false;
            this.gridViewPatches.OptionsView.ShowIndicator = false;
            this.gridViewPatches.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseUp);
            // 
            // ProductName
            // 
            this.ProductName.Caption = Product;
            this.ProductName.FieldName = "ProductName";
            this.ProductName.MinWidth = 25;
            this.ProductName.Name = "ProductName";
            this.ProductName.Visible = true;
            this.ProductName.VisibleIndex = 0;
            this.ProductName.Width = 94;
            // 
            // VendorName
            // 
            this.VendorName.Caption = "Vendor";
            this.VendorName.FieldName = "VendorName";
            this.VendorName.MinWidth = 25;
            this.VendorName.Name = "VendorName";
            this.VendorName.Visible = true;
            this.VendorName.VisibleIndex = 2;
            this.VendorName.Width = 94;
            // 
            // PatchedVersion
            // 
            this.PatchedVersion.Caption = "Patched Version";
            this.PatchedVersion.FieldName = "PatchedVersion";
            this.PatchedVersion.MinWidth = 25;
            this.PatchedVersion.Name = "PatchedVersion";
            this.PatchedVersion.Visible = true;
            this.PatchedVersion.VisibleIndex = 1;
            this.PatchedVersion.Width = 94;
            // 
            // Architecture
            // 
            this.Architecture.Caption = "Architecture";
            this.Architecture.FieldName = "Architecture";
            this.Architecture.MinWidth = 25;
            this.Architecture.Name = "Architecture";
            this.Architecture.Visible = true;
            this.Architecture.VisibleIndex = 3;
            this.Architecture.Width = 94;
            // 
            // SAID
            // 
            this.SAID.Caption = "SAID";
            this.SAID.FieldName = "SAID";
            this.SAID.MinWidth = 25;
            this.SAID.Name = "SAID";
            this.SAID.Visible = true;
            this.SAID.VisibleIndex = 4;
            this.SAID.Width = 94;
            this.SAID.ColumnEdit = this.hyperLinkSAID;
            // 
            // Criticality
            // 
            this.Criticality.Caption = "Criticality";
            this.Criticality.FieldName = "CriticalityText";
            this.Criticality.MinWidth = 25;
            this.Criticality.Name = "Criticality";
            this.Criticality.Visible = true;
            this.Criticality.VisibleIndex = 5;
            this.Criticality.Width = 94;
            // 
            // ThreatScore
            // 
            this.ThreatScore.AppearanceCell.Options.UseTextOptions = true;
            this.ThreatScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ThreatScore.Caption = "Threat Score";
            this.ThreatScore.FieldName = "ThreatScore";
            this.ThreatScore.FieldNameSortGroup = "VulnerabilityThreatScore";
            this.ThreatScore.MinWidth = 25;
            this.ThreatScore.Name = "ThreatScore";
            this.ThreatScore.Visible = true;
            this.ThreatScore.VisibleIndex = 6;
            this.ThreatScore.Width = 94;
            // 
            // Detected
            // 
            this.Detected.Caption = "Detected";
            this.Detected.FieldName = "Detected";
            this.Detected.FieldNameSortGroup = "Detect";
            this.Detected.MinWidth = 25;
            this.Detected.Name = "Detected";
            this.Detected.Visible = true;
            this.Detected.VisibleIndex = 7;
            this.Detected.Width = 94;
            // 
            // Insecure
            // 
            this.Insecure.AppearanceCell.Options.UseTextOptions = true;
            this.Insecure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Insecure.Caption = "Insecure";
            this.Insecure.FieldName = "Insecure";
            this.Insecure.MinWidth = 25;
            this.Insecure.Name = "Insecure";
            this.Insecure.Visible = true;
            this.Insecure.VisibleIndex = 9;
            this.Insecure.Width = 94;
            // 
            // EndOfLife
            // 
            this.EndOfLife.AppearanceCell.Options.UseTextOptions = true;
            this.EndOfLife.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.EndOfLife.Caption = "End-Of-Life";
            this.EndOfLife.FieldName = "EndOfLife";
            this.EndOfLife.MinWidth = 25;
            this.EndOfLife.Name = "EndOfLife";
            this.EndOfLife.Visible = true;
            this.EndOfLife.VisibleIndex = 10;
            this.EndOfLife.Width = 94;
            // 
            // Secure
            // 
            this.Secure.AppearanceCell.Options.UseTextOptions = true;
            this.Secure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Secure.Caption = "Secure";
            this.Secure.FieldName = "Secure";
            this.Secure.MinWidth = 25;
            this.Secure.Name = "Secure";
            this.Secure.Visible = true;
            this.Secure.VisibleIndex = 11;
            this.Secure.Width = 94;
            // 
            // Total
            // 
            this.Total.AppearanceCell.Options.UseTextOptions = true;
            this.Total.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Total.Caption = "Total";
            this.Total.FieldName = "Total";
            this.Total.MinWidth = 25;
            this.Total.Name = "Total";
            this.Total.Visible = true;
            this.Total.VisibleIndex = 12;
            this.Total.Width = 94;
            // 
            // Hosts
            // 
            this.Hosts.AppearanceCell.Options.UseTextOptions = true;
            this.Hosts.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Hosts.Caption = "Hosts";
            this.Hosts.FieldName = "Hosts";
            this.Hosts.MinWidth = 25;
            this.Hosts.Name = "Hosts";
            this.Hosts.Visible = true;
            this.Hosts.VisibleIndex = 13;
            this.Hosts.Width = 94;
            // 
            // Uninstallable
            // 
            this.Uninstallable.AppearanceCell.Options.UseTextOptions = true;
            this.Uninstallable.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Uninstallable.Caption = "Uninstallable";
            this.Uninstallable.FieldName = "Uninstall";
            this.Uninstallable.MinWidth = 25;
            this.Uninstallable.Name = "Uninstallable";
            this.Uninstallable.Visible = true;
            this.Uninstallable.VisibleIndex = 14;
            this.Uninstallable.Width = 94;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.textEditSps);
            this.panelControl1.Controls.Add(this.comboBoxEditSearchType);
            this.panelControl1.Controls.Add(this.simpleButtonSpsSearch);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.comboBoxEditSmartGroups);
            this.panelControl1.Controls.Add(this.simpleButtonSpsConfigureView);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.buttonExportToCSV);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(1, 1);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl1.Name = "panelControl1";
            this.tablePanel1.SetRow(this.panelControl1, 0);
            this.panelControl1.Size = new System.Drawing.Size(1158, 42);
            this.panelControl1.TabIndex = 22;
            // 
            // textEditSps
            // 
            this.textEditSps.Location = new System.Drawing.Point(233, 12);
            this.textEditSps.Name = "textEditSps";
            this.textEditSps.Size = new System.Drawing.Size(218, 22);
            this.textEditSps.TabIndex = 27;
            this.textEditSps.ToolTip = "Search text ...";
            // 
            // comboBoxEditSearchType
            // 
            this.comboBoxEditSearchType.Location = new System.Drawing.Point(92, 12);
            this.comboBoxEditSearchType.Name = "comboBoxEditSearchType";
            this.comboBoxEditSearchType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSearchType.Properties.Items.AddRange(new object[] {
            Product,
            "CVE"});
            this.comboBoxEditSearchType.Size = new System.Drawing.Size(135, 22);
            this.comboBoxEditSearchType.TabIndex = 26;
            // 
            // simpleButtonSpsSearch
            // 
            this.simpleButtonSpsSearch.Location = new System.Drawing.Point(457, 12);
            this.simpleButtonSpsSearch.Name = "simpleButtonSpsSearch";
            this.simpleButtonSpsSearch.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonSpsSearch.TabIndex = 25;
            this.simpleButtonSpsSearch.Text = "Search";
            this.simpleButtonSpsSearch.Click += new System.EventHandler(this.simpleButtonSpsSearch_ClickAsync);
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Location = new System.Drawing.Point(1320, 12);
            this.buttonExportToCSV.Margin = new System.Windows.Forms.Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new System.Drawing.Size(103, 22);
            this.buttonExportToCSV.TabIndex = 28;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new System.EventHandler(this.buttonExportToCSV_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 15);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(77, 16);
            this.labelControl3.TabIndex = 24;
            this.labelControl3.Text = "Search Type:";
            // 
            // comboBoxEditSmartGroups
            // 
            this.comboBoxEditSmartGroups.Location = new System.Drawing.Point(670, 12);
            this.comboBoxEditSmartGroups.Name = "comboBoxEditSmartGroups";
            this.comboBoxEditSmartGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSmartGroups.Size = new System.Drawing.Size(359, 22);
            this.comboBoxEditSmartGroups.TabIndex = 22;
            this.comboBoxEditSmartGroups.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEditSmartGroups_SelectedIndexChanged);
            // 
            // simpleButtonSpsConfigureView
            // 
            this.simpleButtonSpsConfigureView.Location = new System.Drawing.Point(1035, 12);
            this.simpleButtonSpsConfigureView.Name = "simpleButtonSpsConfigureView";
            this.simpleButtonSpsConfigureView.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonSpsConfigureView.TabIndex = 21;
            this.simpleButtonSpsConfigureView.Text = "Configure View";
            this.simpleButtonSpsConfigureView.Click += new System.EventHandler(this.SimpleButtonSpsConfigureView_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(582, 15);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 16);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Smart Groups:";
            // 
            // SpsPatchViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Name = "SpsPatchViewControl";
            this.Size = new System.Drawing.Size(1160, 665);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearchType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSmartGroups.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private Welrotec.PatchPublisher.Controls.Core.ASGridControl gridControlPatches;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPatches;
        private DevExpress.XtraGrid.Columns.GridColumn ProductName;
        private DevExpress.XtraGrid.Columns.GridColumn PatchedVersion;
        private DevExpress.XtraGrid.Columns.GridColumn VendorName;
        private DevExpress.XtraGrid.Columns.GridColumn Architecture;
        private DevExpress.XtraGrid.Columns.GridColumn SAID;
        private DevExpress.XtraGrid.Columns.GridColumn Criticality;
        private DevExpress.XtraGrid.Columns.GridColumn ThreatScore;
        private DevExpress.XtraGrid.Columns.GridColumn Detected;
        private DevExpress.XtraGrid.Columns.GridColumn Insecure;
        private DevExpress.XtraGrid.Columns.GridColumn EndOfLife;
        private DevExpress.XtraGrid.Columns.GridColumn Secure;
        private DevExpress.XtraGrid.Columns.GridColumn Total;
        private DevExpress.XtraGrid.Columns.GridColumn Hosts;
        private DevExpress.XtraGrid.Columns.GridColumn Uninstallable;
        private DevExpress.XtraGrid.Columns.GridColumn AdvisoryPublished;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSpsConfigureView;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSmartGroups;
        private DevExpress.XtraEditors.TextEdit textEditSps;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSearchType;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSpsSearch;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hyperLinkSAID;
        private DevExpress.XtraEditors.SimpleButton buttonExportToCSV;
    }
}
