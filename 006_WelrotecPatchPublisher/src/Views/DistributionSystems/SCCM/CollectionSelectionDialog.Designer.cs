namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    partial class CollectionSelectionDialog
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl tabControlCollections;
        private DevExpress.XtraTab.XtraTabPage tabPageUserCollections;
        private DevExpress.XtraTab.XtraTabPage tabPageDeviceCollections;
        private DevExpress.XtraGrid.GridControl gridControlCollections;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCollections;
        private DevExpress.XtraGrid.Columns.GridColumn colCollectionID;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colMemberCount;
        private DevExpress.XtraEditors.TextEdit txtSearch;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.LabelControl lblSearch;
        private System.Windows.Forms.Panel pnlPagination;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private DevExpress.XtraEditors.LabelControl lblPageInfo;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectionSelectionDialog));
            this.tabControlCollections = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageUserCollections = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageDeviceCollections = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlCollections = new DevExpress.XtraGrid.GridControl();
            this.gridViewCollections = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCollectionID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemberCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSearch = new DevExpress.XtraEditors.TextEdit();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.lblSearch = new DevExpress.XtraEditors.LabelControl();
            this.pnlPagination = new System.Windows.Forms.Panel();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.lblPageInfo = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlCollections)).BeginInit();
            this.tabControlCollections.SuspendLayout();
            this.tabPageUserCollections.SuspendLayout();
            this.tabPageDeviceCollections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCollections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCollections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).BeginInit();
            this.pnlPagination.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlCollections
            // 
            this.tabControlCollections.Location = new System.Drawing.Point(12, 50);
            this.tabControlCollections.Name = "tabControlCollections";
            this.tabControlCollections.SelectedTabPage = this.tabPageUserCollections;
            this.tabControlCollections.Size = new System.Drawing.Size(660, 350);
            this.tabControlCollections.TabIndex = 0;
            this.tabControlCollections.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageUserCollections,
            this.tabPageDeviceCollections});
            this.tabControlCollections.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControlCollections_SelectedPageChanged);
            // 
            // tabPageUserCollections
            // 
            this.tabPageUserCollections.Controls.Add(this.gridControlCollections);
            this.tabPageUserCollections.Name = "tabPageUserCollections";
            this.tabPageUserCollections.Size = new System.Drawing.Size(658, 320);
            this.tabPageUserCollections.Text = "User Collections";
            // 
            // tabPageDeviceCollections
            // 
            this.tabPageDeviceCollections.Name = "tabPageDeviceCollections";
            this.tabPageDeviceCollections.Size = new System.Drawing.Size(658, 320);
            this.tabPageDeviceCollections.Text = "Device Collections";
            // 
            // gridControlCollections
            // 
            this.gridControlCollections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlCollections.Location = new System.Drawing.Point(0, 0);
            this.gridControlCollections.MainView = this.gridViewCollections;
            this.gridControlCollections.Name = "gridControlCollections";
            this.gridControlCollections.Size = new System.Drawing.Size(658, 320);
            this.gridControlCollections.TabIndex = 0;
            this.gridControlCollections.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCollections});
            // 
            // gridViewCollections
            // 
            this.gridViewCollections.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCollectionID,
            this.colName,
            this.colMemberCount});
            this.gridViewCollections.GridControl = this.gridControlCollections;
            this.gridViewCollections.Name = "gridViewCollections";
            this.gridViewCollections.OptionsBehavior.Editable = false;
            this.gridViewCollections.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCollections.OptionsView.ShowGroupPanel = false;
            this.gridViewCollections.DoubleClick += new System.EventHandler(this.gridViewCollections_DoubleClick);
            // 
            // colCollectionID
            // 
            this.colCollectionID.Caption = "Collection ID";
            this.colCollectionID.FieldName = "CollectionID";
            this.colCollectionID.Name = "colCollectionID";
            this.colCollectionID.Visible = true;
            this.colCollectionID.VisibleIndex = 0;
            this.colCollectionID.Width = 100;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 300;
            // 
            // colMemberCount
            // 
            this.colMemberCount.Caption = "Member Count";
            this.colMemberCount.FieldName = "MemberCount";
            this.colMemberCount.Name = "colMemberCount";
            this.colMemberCount.Visible = true;
            this.colMemberCount.VisibleIndex = 2;
            this.colMemberCount.Width = 100;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(70, 15);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(500, 22);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(580, 13);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(90, 27);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(15, 18);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(42, 16);
            this.lblSearch.TabIndex = 3;
            this.lblSearch.Text = "Search:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(480, 415);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 27);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(580, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlPagination
            // 
            this.pnlPagination.Controls.Add(this.btnNext);
            this.pnlPagination.Controls.Add(this.btnPrevious);
            this.pnlPagination.Controls.Add(this.lblPageInfo);
            this.pnlPagination.Location = new System.Drawing.Point(12, 405);
            this.pnlPagination.Name = "pnlPagination";
            this.pnlPagination.Size = new System.Drawing.Size(450, 40);
            this.pnlPagination.TabIndex = 6;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(10, 7);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 27);
            this.btnPrevious.TabIndex = 0;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(310, 7);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 27);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblPageInfo
            // 
            this.lblPageInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPageInfo.Location = new System.Drawing.Point(95, 12);
            this.lblPageInfo.Name = "lblPageInfo";
            this.lblPageInfo.Size = new System.Drawing.Size(200, 16);
            this.lblPageInfo.TabIndex = 1;
            this.lblPageInfo.Text = "Page 1 of 1 (0 total)";
            // 
            // CollectionSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.pnlPagination);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.tabControlCollections);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("CollectionSelectionDialog.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CollectionSelectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Collection";
            this.Load += new System.EventHandler(this.CollectionSelectionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlCollections)).EndInit();
            this.tabControlCollections.ResumeLayout(false);
            this.tabPageUserCollections.ResumeLayout(false);
            this.tabPageDeviceCollections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCollections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCollections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).EndInit();
            this.pnlPagination.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
