namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class PatchDeploymentViewControl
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
            this.UpdatedFormatted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControlPatchDeploymentStatus = new Welrotec.PatchPublisher.Controls.Core.ASGridControl();
            this.gridViewPatchDeploymentStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PackageName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Vendor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TypeText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Version = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PublishedTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DeployedTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.StatusText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CreatedFormatted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Reason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ApplicationId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UnSignedPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SignedPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PublishedFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textEditPds = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxEditSearchType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonPdsSearch = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            this.ConnectionName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatchDeploymentStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatchDeploymentStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearchType.Properties)).BeginInit();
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
            this.panelControl2.Controls.Add(this.gridControlPatchDeploymentStatus);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(1, 45);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new System.Drawing.Size(1158, 619);
            this.panelControl2.TabIndex = 23;
            // 
            // gridControlPatchDeploymentStatus
            // 
            this.gridControlPatchDeploymentStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlPatchDeploymentStatus.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.gridControlPatchDeploymentStatus.Location = new System.Drawing.Point(0, 0);
            this.gridControlPatchDeploymentStatus.MainView = this.gridViewPatchDeploymentStatus;
            this.gridControlPatchDeploymentStatus.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlPatchDeploymentStatus.Name = "gridControlPatchDeploymentStatus";
            this.gridControlPatchDeploymentStatus.Size = new System.Drawing.Size(1158, 619);
            this.gridControlPatchDeploymentStatus.TabIndex = 22;
            this.gridControlPatchDeploymentStatus.UseEmbeddedNavigator = true;
            this.gridControlPatchDeploymentStatus.ShowOnlyPredefinedDetails = true;
            this.gridControlPatchDeploymentStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPatchDeploymentStatus});
            // 
            // gridViewPatchDeploymentStatus
            // 
            this.gridViewPatchDeploymentStatus.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewPatchDeploymentStatus.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewPatchDeploymentStatus.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewPatchDeploymentStatus.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewPatchDeploymentStatus.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewPatchDeploymentStatus.Appearance.Row.Options.UseFont = true;
            this.gridViewPatchDeploymentStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.PackageName,
            this.Vendor,
            this.TemplateName,
            this.TypeText,
            this.Version,
            this.PublishedTo,
            this.ConnectionName,
            this.DeployedTo,
            this.StatusText,
            this.CreatedFormatted,
            this.UpdatedFormatted,
            this.Reason,
            this.ApplicationId,
            this.UnSignedPath,
            this.SignedPath,
            this.PublishedFrom});
            this.gridViewPatchDeploymentStatus.CustomizationFormBounds = new System.Drawing.Rectangle(905, 474, 314, 325);
            this.gridViewPatchDeploymentStatus.GridControl = this.gridControlPatchDeploymentStatus;
            this.gridViewPatchDeploymentStatus.Name = "gridViewPatchDeploymentStatus";
            this.gridViewPatchDeploymentStatus.OptionsBehavior.Editable = false;
            this.gridViewPatchDeploymentStatus.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewPatchDeploymentStatus.OptionsView.ColumnAutoWidth = false;
            this.gridViewPatchDeploymentStatus.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPatchDeploymentStatus.OptionsView.ShowGroupPanel = false;
            this.gridViewPatchDeploymentStatus.OptionsView.ShowIndicator = false;
            // 
            // PackageName
            // 
            this.PackageName.Caption = "Package Name";
            this.PackageName.FieldName = "PackageName";
            this.PackageName.FieldNameSortGroup = "PackageName";
            this.PackageName.MinWidth = 25;
            this.PackageName.Name = "PackageName";
            this.PackageName.Visible = true;
            this.PackageName.VisibleIndex = 0;
            this.PackageName.Width = 94;
            // 
            // Vendor
            // 
            this.Vendor.Caption = "Vendor";
            this.Vendor.FieldName = "Vendor";
            this.Vendor.FieldNameSortGroup = "Vendor";
            this.Vendor.MinWidth = 25;
            this.Vendor.Name = "Vendor";
            this.Vendor.Visible = true;
            this.Vendor.VisibleIndex = 1;
            this.Vendor.Width = 94;
            // 
            // TemplateName
            // 
            this.TemplateName.Caption = "Template Name";
            this.TemplateName.FieldName = "TemplateName";
            this.TemplateName.FieldNameSortGroup = "TemplateName";
            this.TemplateName.MinWidth = 25;
            this.TemplateName.Name = "TemplateName";
            this.TemplateName.Visible = true;
            this.TemplateName.VisibleIndex = 2;
            this.TemplateName.Width = 94;
            // 
            // TypeText
            // 
            this.TypeText.Caption = "Type";
            this.TypeText.FieldName = "TypeText";
            this.TypeText.MinWidth = 25;
            this.TypeText.Name = "TypeText";
            this.TypeText.Visible = true;
            this.TypeText.VisibleIndex = 3;
            this.TypeText.Width = 94;
            // 
            // Version
            // 
            this.Version.Caption = "Version";
            this.Version.FieldName = "Version";
            this.Version.FieldNameSortGroup = "Version";
            this.Version.MinWidth = 25;
            this.Version.Name = "Version";
            this.Version.Visible = true;
            this.Version.VisibleIndex = 4;
            this.Version.Width = 94;
            // 
            // PublishedTo
            // 
            this.PublishedTo.Caption = "Published to";
            this.PublishedTo.FieldName = "PublishedTo";
            this.PublishedTo.FieldNameSortGroup = "PublishedTo";
            this.PublishedTo.MinWidth = 25;
            this.PublishedTo.Name = "PublishedTo";
            this.PublishedTo.Visible = true;
            this.PublishedTo.VisibleIndex = 5;
            this.PublishedTo.Width = 94;
            // 
            // ConnectionName
            // 
            this.ConnectionName.FieldName = "ConnectionName";
            this.ConnectionName.FieldNameSortGroup = "ConnectionName";
            this.ConnectionName.MinWidth = 25;
            this.ConnectionName.Name = "ConnectionName";
            this.ConnectionName.Visible = true;
            this.ConnectionName.VisibleIndex = 6;
            this.ConnectionName.Width = 94;
            // 
            // DeployedTo
            // 
            this.DeployedTo.Caption = "Deployed to";
            this.DeployedTo.FieldName = "DeployedTo";
            this.DeployedTo.FieldNameSortGroup = "DeployedTo";
            this.DeployedTo.MinWidth = 25;
            this.DeployedTo.Name = "DeployedTo";
            this.DeployedTo.Visible = true;
            this.DeployedTo.VisibleIndex = 7;
            this.DeployedTo.Width = 94;
            // 
            // StatusText
            // 
            this.StatusText.Caption = "Status";
            this.StatusText.FieldName = "StatusText";
            this.StatusText.FieldNameSortGroup = "StatusText";
            this.StatusText.MinWidth = 25;
            this.StatusText.Name = "StatusText";
            this.StatusText.Visible = true;
            this.StatusText.VisibleIndex = 8;
            this.StatusText.Width = 94;
            // 
            // CreatedFormatted
            // 
            this.CreatedFormatted.Caption = "Triggered On";
            this.CreatedFormatted.FieldName = "CreatedFormatted";
            this.CreatedFormatted.FieldNameSortGroup = "Created";
            this.CreatedFormatted.MinWidth = 25;
            this.CreatedFormatted.Name = "CreatedFormatted";
            this.CreatedFormatted.Visible = true;
            this.CreatedFormatted.VisibleIndex = 9;
            this.CreatedFormatted.Width = 94;
            // 
            // UpdatedFormatted
            // 
            this.UpdatedFormatted.Caption = "Last status update";
            this.UpdatedFormatted.FieldName = "UpdatedFormatted";
            this.UpdatedFormatted.FieldNameSortGroup = "Updated";
            this.UpdatedFormatted.MinWidth = 25;
            this.UpdatedFormatted.Name = "UpdatedFormatted";
            this.UpdatedFormatted.Visible = true;
            this.UpdatedFormatted.VisibleIndex = 10;
            this.UpdatedFormatted.Width = 94;
            // 
            // Reason
            // 
            this.Reason.Caption = "Message";
            this.Reason.FieldName = "Reason";
            this.Reason.FieldNameSortGroup = "Reason";
            this.Reason.MinWidth = 25;
            this.Reason.Name = "Reason";
            this.Reason.Visible = true;
            this.Reason.VisibleIndex = 11;
            this.Reason.Width = 94;
            // 
            // ApplicationId
            // 
            this.ApplicationId.Caption = "Application Id";
            this.ApplicationId.FieldName = "ApplicationId";
            this.ApplicationId.MinWidth = 25;
            this.ApplicationId.Name = "ApplicationId";
            this.ApplicationId.Visible = true;
            this.ApplicationId.VisibleIndex = 12;
            this.ApplicationId.Width = 94;
            // 
            // UnSignedPath
            // 
            this.UnSignedPath.Caption = "UnSigned Path";
            this.UnSignedPath.FieldName = "UnSignedFile";
            this.UnSignedPath.MinWidth = 25;
            this.UnSignedPath.Name = "UnSignedPath";
            this.UnSignedPath.Visible = true;
            this.UnSignedPath.VisibleIndex = 12;
            this.UnSignedPath.Width = 94;
            // 
            // SignedPath
            // 
            this.SignedPath.Caption = "Signed Path";
            this.SignedPath.FieldName = "SignedFile";
            this.SignedPath.MinWidth = 25;
            this.SignedPath.Name = "SignedPath";
            this.SignedPath.Visible = true;
            this.SignedPath.VisibleIndex = 13;
            this.SignedPath.Width = 94;
            // 
            // PublishedFrom
            // 
            this.PublishedFrom.Caption = "Published from";
            this.PublishedFrom.FieldName = "PublishedFrom";
            this.PublishedFrom.FieldNameSortGroup = "PublishedFrom";
            this.PublishedFrom.MinWidth = 25;
            this.PublishedFrom.Name = "PublishedFrom";
            this.PublishedFrom.Visible = true;
            this.PublishedFrom.VisibleIndex = 14;
            this.PublishedFrom.Width = 94;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.textEditPds);
            this.panelControl1.Controls.Add(this.comboBoxEditSearchType);
            this.panelControl1.Controls.Add(this.simpleButtonPdsSearch);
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
            // textEditPds
            // 
            this.textEditPds.Location = new System.Drawing.Point(232, 11);
            this.textEditPds.Name = "textEditPds";
            this.textEditPds.Size = new System.Drawing.Size(218, 22);
            this.textEditPds.TabIndex = 23;
            this.textEditPds.ToolTip = "Search text ...";
            // 
            // comboBoxEditSearchType
            // 
            this.comboBoxEditSearchType.Location = new System.Drawing.Point(91, 11);
            this.comboBoxEditSearchType.Name = "comboBoxEditSearchType";
            this.comboBoxEditSearchType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSearchType.Properties.Items.AddRange(new object[] {
            "Package",
            "Vendor"});
            this.comboBoxEditSearchType.Size = new System.Drawing.Size(135, 22);
            this.comboBoxEditSearchType.TabIndex = 22;
            // 
            // simpleButtonPdsSearch
            // 
            this.simpleButtonPdsSearch.Location = new System.Drawing.Point(456, 11);
            this.simpleButtonPdsSearch.Name = "simpleButtonPdsSearch";
            this.simpleButtonPdsSearch.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonPdsSearch.TabIndex = 21;
            this.simpleButtonPdsSearch.Text = "Search";
            this.simpleButtonPdsSearch.Click += new System.EventHandler(this.simpleButtonPdsSearch_Click);
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Location = new System.Drawing.Point(1300, 11);
            this.buttonExportToCSV.Margin = new System.Windows.Forms.Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new System.Drawing.Size(103, 22);
            this.buttonExportToCSV.TabIndex = 24;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new System.EventHandler(this.buttonExportToCSV_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 14);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(77, 16);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Search Type:";
            // 
            // PatchDeploymentViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Name = "PatchDeploymentViewControl";
            this.Size = new System.Drawing.Size(1160, 665);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatchDeploymentStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatchDeploymentStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearchType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private Welrotec.PatchPublisher.Controls.Core.ASGridControl gridControlPatchDeploymentStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPatchDeploymentStatus;
        private DevExpress.XtraGrid.Columns.GridColumn PackageName;
        private DevExpress.XtraGrid.Columns.GridColumn Version;
        private DevExpress.XtraGrid.Columns.GridColumn Vendor;
        private DevExpress.XtraGrid.Columns.GridColumn TemplateName;
        private DevExpress.XtraGrid.Columns.GridColumn TypeText;
        private DevExpress.XtraGrid.Columns.GridColumn PublishedTo;
        private DevExpress.XtraGrid.Columns.GridColumn DeployedTo;
        private DevExpress.XtraGrid.Columns.GridColumn StatusText;
        private DevExpress.XtraGrid.Columns.GridColumn CreatedFormatted;
        private DevExpress.XtraGrid.Columns.GridColumn Reason;
        private DevExpress.XtraGrid.Columns.GridColumn ApplicationId;
        private DevExpress.XtraGrid.Columns.GridColumn UnSignedPath;
        private DevExpress.XtraGrid.Columns.GridColumn SignedPath;
        private DevExpress.XtraGrid.Columns.GridColumn PublishedFrom;
        private DevExpress.XtraGrid.Columns.GridColumn UpdatedFormatted;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPdsSearch;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSearchType;
        private DevExpress.XtraEditors.TextEdit textEditPds;
        private DevExpress.XtraEditors.SimpleButton buttonExportToCSV;
        private DevExpress.XtraGrid.Columns.GridColumn ConnectionName;
    }
}
