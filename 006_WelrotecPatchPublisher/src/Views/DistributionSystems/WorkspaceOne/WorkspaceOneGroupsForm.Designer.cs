namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    partial class WorkspaceOneGroupsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceOneGroupsForm));
            this.gridControlWSOneGroup = new DevExpress.XtraGrid.GridControl();
            this.gridViewWSOneGroup = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnObjcetId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWSOneGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWSOneGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlWSOneGroup
            // 
            this.gridControlWSOneGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlWSOneGroup.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlWSOneGroup.Location = new System.Drawing.Point(3, 11);
            this.gridControlWSOneGroup.MainView = this.gridViewWSOneGroup;
            this.gridControlWSOneGroup.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlWSOneGroup.Name = "gridControlWSOneGroup";
            this.gridControlWSOneGroup.Size = new System.Drawing.Size(713, 334);
            this.gridControlWSOneGroup.TabIndex = 0;
            this.gridControlWSOneGroup.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWSOneGroup});
            // 
            // gridViewWSOneGroup
            // 
            this.gridViewWSOneGroup.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnObjcetId,
            this.columnName});
            this.gridViewWSOneGroup.DetailHeight = 437;
            this.gridViewWSOneGroup.GridControl = this.gridControlWSOneGroup;
            this.gridViewWSOneGroup.Name = "gridViewWSOneGroup";
            this.gridViewWSOneGroup.OptionsBehavior.Editable = false;
            this.gridViewWSOneGroup.OptionsSelection.CheckBoxSelectorColumnWidth = 38;
            this.gridViewWSOneGroup.OptionsSelection.CheckBoxSelectorField = "Selected";
            this.gridViewWSOneGroup.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewWSOneGroup.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewWSOneGroup.OptionsView.ShowDetailButtons = false;
            this.gridViewWSOneGroup.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewWSOneGroup.OptionsView.ShowGroupPanel = false;
            this.gridViewWSOneGroup.OptionsView.ShowIndicator = false;
            this.gridViewWSOneGroup.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewWSOneGroup_FocusedRowChanged);
            // 
            // columnObjcetId
            // 
            this.columnObjcetId.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.columnObjcetId.AppearanceHeader.Options.UseFont = true;
            this.columnObjcetId.Caption = "ID";
            this.columnObjcetId.FieldName = "Id";
            this.columnObjcetId.MinWidth = 25;
            this.columnObjcetId.Name = "columnObjcetId";
            this.columnObjcetId.Visible = true;
            this.columnObjcetId.VisibleIndex = 0;
            this.columnObjcetId.Width = 137;
            // 
            // columnName
            // 
            this.columnName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.columnName.AppearanceHeader.Options.UseFont = true;
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Name";
            this.columnName.MinWidth = 25;
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 574;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(470, 364);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(118, 36);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(598, 364);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // WorkspaceOneGroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 417);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.gridControlWSOneGroup);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("WorkspaceOneGroupsForm.IconOptions.Icon")));
            this.Name = "WorkspaceOneGroupsForm";
            this.Text = "VMware Workspace ONE Organization Groups";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWSOneGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWSOneGroup)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlWSOneGroup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWSOneGroup;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
        private DevExpress.XtraGrid.Columns.GridColumn columnObjcetId;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
    }
}
