namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class HostsPatchViewControl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControlHostPatches = new Welrotec.PatchPublisher.Controls.Core.ASGridControl();
            this.gridViewHost = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.HostName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Score = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LastScan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Insecure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Secure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Total = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SiteName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ScanEngineText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SoftwarePlatformText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditHostSmartGroupList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEditDevice = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxEditPlatforms = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonDeviceSearch = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEditSiteList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            this.hyperLinkSAID = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHostPatches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditHostSmartGroupList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDevice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPlatforms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSiteList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkSAID)).BeginInit();
            this.SuspendLayout();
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
            this.panelControl2.Controls.Add(this.gridControlHostPatches);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(1, 45);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new System.Drawing.Size(1158, 619);
            this.panelControl2.TabIndex = 23;
            // 
            // gridControlHostPatches
            // 
            this.gridControlHostPatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlHostPatches.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.gridControlHostPatches.Location = new System.Drawing.Point(0, 0);
            this.gridControlHostPatches.MainView = this.gridViewHost;
            this.gridControlHostPatches.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlHostPatches.Name = "gridControlHostPatches";
            this.gridControlHostPatches.Size = new System.Drawing.Size(1158, 619);
            this.gridControlHostPatches.TabIndex = 22;
            this.gridControlHostPatches.UseEmbeddedNavigator = true;
            this.gridControlHostPatches.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHost});
            // 
            // gridViewHost
            // 
            this.gridViewHost.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewHost.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewHost.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewHost.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewHost.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewHost.Appearance.Row.Options.UseFont = true;
            this.gridViewHost.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.HostName,
            this.Score,
            this.LastScan,
            this.Insecure,
            this.EndOfLife,
            this.Secure,
            this.Total,
            this.SiteName,
            this.ScanEngineText,
            this.SoftwarePlatformText});
            this.gridViewHost.CustomizationFormBounds = new System.Drawing.Rectangle(905, 474, 314, 325);
            this.gridViewHost.GridControl = this.gridControlHostPatches;
            this.gridViewHost.Name = "gridViewHost";
            this.gridViewHost.OptionsBehavior.Editable = false;
            this.gridViewHost.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewHost.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewHost.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.gridViewHost.OptionsView.ShowFooter = true;
            this.gridViewHost.OptionsView.ShowGroupPanel = false;
            this.gridViewHost.OptionsView.ShowIndicator = false;
            this.gridViewHost.CustomDrawFooter += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridViewHost_CustomDrawFooterCell);
            this.gridViewHost.TopRowChanged += new System.EventHandler(this.gridViewHost_TopRowChanged);
            // 
            // HostName
            // 
            this.HostName.Caption = "Device";
            this.HostName.FieldName = "HostName";
            this.HostName.MinWidth = 25;
            this.HostName.Name = "HostName";
            this.HostName.Visible = true;
            this.HostName.VisibleIndex = 0;
            this.HostName.Width = 94;
            // 
            // Score
            // 
            this.Score.Caption = "System Score";
            this.Score.FieldName = "Score";
            this.Score.MinWidth = 25;
            this.Score.Name = "Score";
            this.Score.Visible = true;
            this.Score.VisibleIndex = 1;
            this.Score.Width = 94;
            // 
            // LastScan
            // 
            this.LastScan.Caption = "Last Scan";
            this.LastScan.FieldName = "LastScan";
            this.LastScan.FieldNameSortGroup = "Updated";
            this.LastScan.MinWidth = 25;
            this.LastScan.Name = "LastScan";
            this.LastScan.Visible = true;
            this.LastScan.VisibleIndex = 2;
            this.LastScan.Width = 94;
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
            this.Insecure.VisibleIndex = 3;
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
            this.EndOfLife.VisibleIndex = 4;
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
            this.Secure.VisibleIndex = 5;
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
            this.Total.VisibleIndex = 6;
            this.Total.Width = 94;
            // 
            // SiteName
            // 
            this.SiteName.Caption = "Site Name";
            this.SiteName.FieldName = "SiteName";
            this.SiteName.MinWidth = 25;
            this.SiteName.Name = "SiteName";
            this.SiteName.Visible = true;
            this.SiteName.VisibleIndex = 7;
            this.SiteName.Width = 94;
            // 
            // ScanEngineText
            // 
            this.ScanEngineText.Caption = "Scan Engine";
            this.ScanEngineText.FieldName = "ScanEngineText";
            this.ScanEngineText.MinWidth = 25;
            this.ScanEngineText.Name = "ScanEngineText";
            this.ScanEngineText.Visible = true;
            this.ScanEngineText.VisibleIndex = 8;
            this.ScanEngineText.Width = 94;
            // 
            // SoftwarePlatformText
            // 
            this.SoftwarePlatformText.Caption = "Software Platform";
            this.SoftwarePlatformText.FieldName = "SoftwarePlatformText";
            this.SoftwarePlatformText.MinWidth = 25;
            this.SoftwarePlatformText.Name = "SoftwarePlatformText";
            this.SoftwarePlatformText.Visible = true;
            this.SoftwarePlatformText.VisibleIndex = 9;
            this.SoftwarePlatformText.Width = 94;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.comboBoxEditHostSmartGroupList);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.textEditDevice);
            this.panelControl1.Controls.Add(this.comboBoxEditPlatforms);
            this.panelControl1.Controls.Add(this.simpleButtonDeviceSearch);
            this.panelControl1.Controls.Add(this.comboBoxEditSiteList);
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
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(493, 15);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(33, 16);
            this.labelControl4.TabIndex = 31;
            this.labelControl4.Text = "Sites:";
            // 
            // comboBoxEditHostSmartGroupList
            // 
            this.comboBoxEditHostSmartGroupList.Location = new System.Drawing.Point(99, 12);
            this.comboBoxEditHostSmartGroupList.Name = "comboBoxEditHostSmartGroupList";
            this.comboBoxEditHostSmartGroupList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditHostSmartGroupList.Size = new System.Drawing.Size(170, 22);
            this.comboBoxEditHostSmartGroupList.TabIndex = 30;
            this.comboBoxEditHostSmartGroupList.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditHostSmartGroupList_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(282, 15);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(59, 16);
            this.labelControl3.TabIndex = 24;
            this.labelControl3.Text = "Platforms:";
            // 
            // textEditDevice
            // 
            this.textEditDevice.Location = new System.Drawing.Point(723, 12);
            this.textEditDevice.Name = "textEditDevice";
            this.textEditDevice.Size = new System.Drawing.Size(218, 22);
            this.textEditDevice.TabIndex = 27;
            this.textEditDevice.ToolTip = "Search text ...";
            // 
            // comboBoxEditPlatforms
            // 
            this.comboBoxEditPlatforms.Location = new System.Drawing.Point(345, 12);
            this.comboBoxEditPlatforms.Name = "comboBoxEditPlatforms";
            this.comboBoxEditPlatforms.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditPlatforms.Size = new System.Drawing.Size(135, 22);
            this.comboBoxEditPlatforms.TabIndex = 26;
            this.comboBoxEditPlatforms.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditPlatforms_SelectedIndexChanged);
            // 
            // simpleButtonDeviceSearch
            // 
            this.simpleButtonDeviceSearch.Location = new System.Drawing.Point(947, 12);
            this.simpleButtonDeviceSearch.Name = "simpleButtonDeviceSearch";
            this.simpleButtonDeviceSearch.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonDeviceSearch.TabIndex = 25;
            this.simpleButtonDeviceSearch.Text = "Search";
            this.simpleButtonDeviceSearch.Click += new System.EventHandler(this.simpleButtonDeviceSearch_Click);
            // 
            // comboBoxEditSiteList
            // 
            this.comboBoxEditSiteList.Location = new System.Drawing.Point(530, 12);
            this.comboBoxEditSiteList.Name = "comboBoxEditSiteList";
            this.comboBoxEditSiteList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSiteList.Size = new System.Drawing.Size(164, 22);
            this.comboBoxEditSiteList.TabIndex = 22;
            this.comboBoxEditSiteList.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditSiteList_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 15);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 16);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Smart Groups:";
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
            // hyperLinkSAID
            // 
            this.hyperLinkSAID.Name = "hyperLinkSAID";
            // 
            // HostsPatchViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Name = "HostsPatchViewControl";
            this.Size = new System.Drawing.Size(1160, 665);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHostPatches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditHostSmartGroupList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDevice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPlatforms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSiteList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkSAID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private Controls.Core.ASGridControl gridControlHostPatches;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHost;
        private DevExpress.XtraGrid.Columns.GridColumn HostName;
        private DevExpress.XtraGrid.Columns.GridColumn LastScan;
        private DevExpress.XtraGrid.Columns.GridColumn Score;
        private DevExpress.XtraGrid.Columns.GridColumn SiteName;
        private DevExpress.XtraGrid.Columns.GridColumn ScanEngineText;
        private DevExpress.XtraGrid.Columns.GridColumn SoftwarePlatformText;
        private DevExpress.XtraGrid.Columns.GridColumn Insecure;
        private DevExpress.XtraGrid.Columns.GridColumn EndOfLife;
        private DevExpress.XtraGrid.Columns.GridColumn Secure;
        private DevExpress.XtraGrid.Columns.GridColumn Total;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSiteList;
        private DevExpress.XtraEditors.TextEdit textEditDevice;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPlatforms;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeviceSearch;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hyperLinkSAID;
        private DevExpress.XtraEditors.SimpleButton buttonExportToCSV;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditHostSmartGroupList;
        private DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
