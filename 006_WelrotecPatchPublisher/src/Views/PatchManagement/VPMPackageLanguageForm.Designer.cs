namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    partial class VPMPackageLanguageForm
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
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmConfigureViewForm));
            this.gridControlLanguage = new DevExpress.XtraGrid.GridControl();
            this.gridViewLanguage = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlLanguage
            // 
            this.gridControlLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlLanguage.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gridControlLanguage.Location = new System.Drawing.Point(3, 11);
            this.gridControlLanguage.MainView = this.gridViewLanguage;
            this.gridControlLanguage.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gridControlLanguage.Name = "gridControlLanguage";
            this.gridControlLanguage.Size = new System.Drawing.Size(543, 575);
            this.gridControlLanguage.TabIndex = 0;
            this.gridControlLanguage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLanguage});
            // 
            // gridViewLanguage
            // 
            this.gridViewLanguage.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnName});
            this.gridViewLanguage.DetailHeight = 437;
            this.gridViewLanguage.GridControl = this.gridControlLanguage;
            this.gridViewLanguage.Name = "gridViewLanguage";
            this.gridViewLanguage.OptionsBehavior.Editable = false;
            this.gridViewLanguage.OptionsFind.AlwaysVisible = true;
            this.gridViewLanguage.OptionsSelection.CheckBoxSelectorColumnWidth = 43;
            this.gridViewLanguage.OptionsSelection.CheckBoxSelectorField = "IsSelected";
            this.gridViewLanguage.OptionsSelection.MultiSelect = true;
            this.gridViewLanguage.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewLanguage.OptionsView.ShowDetailButtons = false;
            this.gridViewLanguage.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewLanguage.OptionsView.ShowGroupPanel = false;
            this.gridViewLanguage.OptionsView.ShowIndicator = false;
            // 
            // columnName
            // 
            this.columnName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.columnName.AppearanceHeader.Options.UseFont = true;
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Language";
            this.columnName.MinWidth = 29;
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 302;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(264, 620);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(135, 36);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(410, 620);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(135, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // VPMPackageLanguageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 670);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.gridControlLanguage);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("VpmConfigureViewForm.IconOptions.Icon")));
            this.Name = "VPMPackageLanguageForm";
            this.Text = "Select Package Language";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLanguage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlLanguage;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewLanguage;
        private DevExpress.XtraGrid.Columns.GridColumn columnLanguage;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
    }
}
