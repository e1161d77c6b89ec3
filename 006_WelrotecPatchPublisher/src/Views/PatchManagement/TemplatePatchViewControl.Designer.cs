namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class TemplatePatchViewControl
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
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.gridControlPatchTemplate = new Welrotec.PatchPublisher.Controls.Core.ASGridControl();
            this.gridViewPatchTemplate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ProductName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VendorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PatchedVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.MinVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Architecture = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SubscribedStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatchTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatchTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExportToCSV.Location = new System.Drawing.Point(1720, 22);
            this.buttonExportToCSV.Margin = new System.Windows.Forms.Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new System.Drawing.Size(118, 26);
            this.buttonExportToCSV.TabIndex = 2;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new System.EventHandler(this.buttonExportToCSV_Click);
            // 
            // tablePanel1
            // 
            this.tablePanel1.AutoScroll = true;
            this.tablePanel1.AutoSize = true;
            this.tablePanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel1.Controls.Add(this.gridControlPatchTemplate);
            this.tablePanel1.Controls.Add(this.buttonExportToCSV);
            this.buttonExportToCSV.BringToFront();
            this.tablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel1.Location = new System.Drawing.Point(0, 0);
            this.tablePanel1.Name = "tablePanel1";
            // The grid's row takes the panel's height (the grid fills the panel as designed).
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 100F)});
            this.tablePanel1.Size = new System.Drawing.Size(1353, 603);
            this.tablePanel1.TabIndex = 0;
            // 
            // gridControlPatchTemplate
            // 
            this.tablePanel1.SetColumn(this.gridControlPatchTemplate, 0);
            this.gridControlPatchTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlPatchTemplate.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlPatchTemplate.Location = new System.Drawing.Point(4, 4);
            this.gridControlPatchTemplate.MainView = this.gridViewPatchTemplate;
            this.gridControlPatchTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlPatchTemplate.Name = "gridControlPatchTemplatePatches";
            this.tablePanel1.SetRow(this.gridControlPatchTemplate, 0);
            this.gridControlPatchTemplate.Size = new System.Drawing.Size(1345, 595);
            this.gridControlPatchTemplate.TabIndex = 1;
            this.gridControlPatchTemplate.UseEmbeddedNavigator = true;
            this.gridControlPatchTemplate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPatchTemplate});
            // 
            // gridViewPatchTemplate
            // 
            this.gridViewPatchTemplate.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridViewPatchTemplate.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewPatchTemplate.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewPatchTemplate.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewPatchTemplate.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewPatchTemplate.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewPatchTemplate.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewPatchTemplate.Appearance.Row.Options.UseFont = true;
            this.gridViewPatchTemplate.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewPatchTemplate.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridViewPatchTemplate.AppearancePrint.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewPatchTemplate.AppearancePrint.HeaderPanel.Options.UseForeColor = true;
            this.gridViewPatchTemplate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.TemplateName,
            this.ProductName,
            this.VendorName,
            this.PatchedVersion,
            this.MinVersion,
            this.Architecture,
            this.UpdatedOn,
            this.SubscribedStatus,
            this.CreatedOn});
            this.gridViewPatchTemplate.CustomizationFormBounds = new System.Drawing.Rectangle(1175, 567, 377, 383);
            this.gridViewPatchTemplate.DetailHeight = 416;
            this.gridViewPatchTemplate.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewPatchTemplate.GridControl = this.gridControlPatchTemplate;
            this.gridViewPatchTemplate.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewPatchTemplate.Name = "gridViewPatches";
            this.gridViewPatchTemplate.OptionsBehavior.Editable = false;
            this.gridViewPatchTemplate.OptionsFind.AlwaysVisible = true;
            this.gridViewPatchTemplate.OptionsView.BestFitMaxRowCount = 25;
            this.gridViewPatchTemplate.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPatchTemplate.OptionsView.ShowGroupPanel = false;
            this.gridViewPatchTemplate.OptionsView.ShowGroupPanelColumnsAsSingleRow = true;
            this.gridViewPatchTemplate.OptionsView.ShowIndicator = false;
            this.gridViewPatchTemplate.RowHeight = 15;
            this.gridViewPatchTemplate.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            // 
            // TemplateName
            // 
            this.TemplateName.Caption = "Template Name";
            this.TemplateName.FieldName = "TemplateName";
            this.TemplateName.MinWidth = 32;
            this.TemplateName.Name = "TemplateName";
            this.TemplateName.Visible = true;
            this.TemplateName.VisibleIndex = 0;
            this.TemplateName.Width = 121;
            // 
            // ProductName
            // 
            this.ProductName.Caption = "Product Name";
            this.ProductName.FieldName = "ProductName";
            this.ProductName.MinWidth = 32;
            this.ProductName.Name = "ProductName";
            this.ProductName.Visible = true;
            this.ProductName.VisibleIndex = 1;
            this.ProductName.Width = 121;
            // 
            // VendorName
            // 
            this.VendorName.Caption = "Vendor";
            this.VendorName.FieldName = "VendorName";
            this.VendorName.MinWidth = 32;
            this.VendorName.Name = "VendorName";
            this.VendorName.Visible = true;
            this.VendorName.VisibleIndex = 2;
            this.VendorName.Width = 121;
            // 
            // PatchedVersion
            // 
            this.PatchedVersion.Caption = "Patched Version";
            this.PatchedVersion.FieldName = "PatchedVersion";
            this.PatchedVersion.MinWidth = 32;
            this.PatchedVersion.Name = "PatchedVersion";
            this.PatchedVersion.Visible = true;
            this.PatchedVersion.VisibleIndex = 3;
            this.PatchedVersion.Width = 121;
            // 
            // MinVersion
            // 
            this.MinVersion.Caption = "Minimum Version";
            this.MinVersion.FieldName = "MinVersion";
            this.MinVersion.MinWidth = 32;
            this.MinVersion.Name = "MinVersion";
            this.MinVersion.Visible = true;
            this.MinVersion.VisibleIndex = 4;
            this.MinVersion.Width = 121;
            // 
            // Architecture
            // 
            this.Architecture.Caption = "Architecture";
            this.Architecture.FieldName = "ArchitectureText";
            this.Architecture.MinWidth = 32;
            this.Architecture.Name = "Architecture";
            this.Architecture.Visible = true;
            this.Architecture.VisibleIndex = 5;
            this.Architecture.Width = 121;
            // 
            // UpdatedOn
            // 
            this.UpdatedOn.Caption = "Updated On";
            this.UpdatedOn.FieldName = "UpdatedOnFormatted";
            this.UpdatedOn.FieldNameSortGroup = "UpdatedOn";
            this.UpdatedOn.MinWidth = 32;
            this.UpdatedOn.Name = "UpdatedOn";
            this.UpdatedOn.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.True;
            this.UpdatedOn.Visible = true;
            this.UpdatedOn.VisibleIndex = 6;
            this.UpdatedOn.Width = 121;
            // 
            // SubscribedStatus
            // 
            this.SubscribedStatus.Caption = "Subscribed";
            this.SubscribedStatus.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.SubscribedStatus.FieldName = "SubscriptionStatus";
            this.SubscribedStatus.MinWidth = 32;
            this.SubscribedStatus.Name = "SubscribedStatus";
            this.SubscribedStatus.Visible = true;
            this.SubscribedStatus.VisibleIndex = 7;
            this.SubscribedStatus.Width = 121;
            // 
            // CreatedOn
            // 
            this.CreatedOn.Caption = "Subscription Started";
            this.CreatedOn.FieldName = "SubscriptionStarted";
            this.CreatedOn.FieldNameSortGroup = "CreatedOn";
            this.CreatedOn.MinWidth = 32;
            this.CreatedOn.Name = "CreatedOn";
            this.CreatedOn.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.True;
            this.CreatedOn.Visible = true;
            this.CreatedOn.VisibleIndex = 8;
            this.CreatedOn.Width = 121;
            // 
            // TemplatePatchViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "TemplatePatchViewControl";
            this.Size = new System.Drawing.Size(1353, 603);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPatchTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPatchTemplate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private Welrotec.PatchPublisher.Controls.Core.ASGridControl gridControlPatchTemplate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPatchTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn TemplateName;
        private DevExpress.XtraGrid.Columns.GridColumn ProductName;
        private DevExpress.XtraGrid.Columns.GridColumn VendorName;
        private DevExpress.XtraGrid.Columns.GridColumn PatchedVersion;
        private DevExpress.XtraGrid.Columns.GridColumn MinVersion;
        private DevExpress.XtraGrid.Columns.GridColumn Architecture;
        private DevExpress.XtraGrid.Columns.GridColumn UpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn SubscribedStatus;
        private DevExpress.XtraGrid.Columns.GridColumn CreatedOn;
        private DevExpress.XtraEditors.SimpleButton buttonExportToCSV;
    }
}
