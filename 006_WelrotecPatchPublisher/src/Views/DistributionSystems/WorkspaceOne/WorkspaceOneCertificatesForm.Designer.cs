namespace Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne
{
    partial class WorkspaceOneCertificatesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceOneCertificatesForm));
            this.gridControlCertificates = new DevExpress.XtraGrid.GridControl();
            this.gridViewCertificates = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnThumbPrint = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnSubject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gridColumnStore = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCertificates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertificates)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlCertificates
            // 
            this.gridControlCertificates.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlCertificates.Location = new System.Drawing.Point(3, 13);
            this.gridControlCertificates.MainView = this.gridViewCertificates;
            this.gridControlCertificates.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlCertificates.Name = "gridControlCertificates";
            this.gridControlCertificates.Size = new System.Drawing.Size(861, 334);
            this.gridControlCertificates.TabIndex = 0;
            this.gridControlCertificates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCertificates});
            // 
            // gridViewCertificates
            // 
            this.gridViewCertificates.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnThumbPrint,
            this.columnSubject,
            this.gridColumnStore});
            this.gridViewCertificates.DetailHeight = 437;
            this.gridViewCertificates.GridControl = this.gridControlCertificates;
            this.gridViewCertificates.Name = "gridViewCertificates";
            this.gridViewCertificates.OptionsBehavior.Editable = false;
            this.gridViewCertificates.OptionsSelection.CheckBoxSelectorColumnWidth = 38;
            this.gridViewCertificates.OptionsSelection.CheckBoxSelectorField = "Selected";
            this.gridViewCertificates.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCertificates.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewCertificates.OptionsView.ShowDetailButtons = false;
            this.gridViewCertificates.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewCertificates.OptionsView.ShowGroupPanel = false;
            this.gridViewCertificates.OptionsView.ShowIndicator = false;
            this.gridViewCertificates.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewWSOneGroup_FocusedRowChanged);
            // 
            // columnThumbPrint
            // 
            this.columnThumbPrint.Caption = "ThumbPrint";
            this.columnThumbPrint.FieldName = "ThumbPrint";
            this.columnThumbPrint.MinWidth = 25;
            this.columnThumbPrint.Name = "columnThumbPrint";
            this.columnThumbPrint.Visible = true;
            this.columnThumbPrint.VisibleIndex = 0;
            this.columnThumbPrint.Width = 352;
            // 
            // columnSubject
            // 
            this.columnSubject.Caption = "Subject";
            this.columnSubject.FieldName = "Subject";
            this.columnSubject.MinWidth = 25;
            this.columnSubject.Name = "columnSubject";
            this.columnSubject.Visible = true;
            this.columnSubject.VisibleIndex = 1;
            this.columnSubject.Width = 357;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(618, 356);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(118, 36);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(746, 356);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // gridColumnStore
            // 
            this.gridColumnStore.Caption = "Store";
            this.gridColumnStore.FieldName = "Store";
            this.gridColumnStore.MinWidth = 25;
            this.gridColumnStore.Name = "gridColumnStore";
            this.gridColumnStore.Visible = true;
            this.gridColumnStore.VisibleIndex = 2;
            this.gridColumnStore.Width = 150;
            // 
            // WorkspaceOneCertificatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 402);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.gridControlCertificates);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("WorkspaceOneCertificatesForm.IconOptions.Icon")));
            this.Name = "WorkspaceOneCertificatesForm";
            this.Text = "Certificates - Local Computer";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCertificates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertificates)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlCertificates;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCertificates;
        private DevExpress.XtraGrid.Columns.GridColumn columnSubject;
        private DevExpress.XtraGrid.Columns.GridColumn columnThumbPrint;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStore;
    }
}
