namespace Welrotec.PatchPublisher.Views.DistributionSystems.Intune
{
    partial class IntuneGroupsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntuneGroupsForm));
            this.gridControlIntuneGroup = new DevExpress.XtraGrid.GridControl();
            this.gridViewIntuneGroup = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnObjcetId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textEditSearchText = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonSearch = new DevExpress.XtraEditors.SimpleButton();
            this.nextButton = new DevExpress.XtraEditors.SimpleButton();
            this.prevButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIntuneGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIntuneGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSearchText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlIntuneGroup
            // 
            this.gridControlIntuneGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlIntuneGroup.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlIntuneGroup.Location = new System.Drawing.Point(3, 57);
            this.gridControlIntuneGroup.MainView = this.gridViewIntuneGroup;
            this.gridControlIntuneGroup.Margin = new System.Windows.Forms.Padding(4);
            this.gridControlIntuneGroup.Name = "gridControlIntuneGroup";
            this.gridControlIntuneGroup.Size = new System.Drawing.Size(713, 533);
            this.gridControlIntuneGroup.TabIndex = 0;
            this.gridControlIntuneGroup.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewIntuneGroup});
            // 
            // gridViewIntuneGroup
            // 
            this.gridViewIntuneGroup.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnName,
            this.columnObjcetId});
            this.gridViewIntuneGroup.DetailHeight = 437;
            this.gridViewIntuneGroup.GridControl = this.gridControlIntuneGroup;
            this.gridViewIntuneGroup.Name = "gridViewIntuneGroup";
            this.gridViewIntuneGroup.OptionsBehavior.Editable = false;
            this.gridViewIntuneGroup.OptionsSelection.CheckBoxSelectorColumnWidth = 38;
            this.gridViewIntuneGroup.OptionsSelection.CheckBoxSelectorField = "Selected";
            this.gridViewIntuneGroup.OptionsSelection.MultiSelect = true;
            this.gridViewIntuneGroup.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewIntuneGroup.OptionsView.ShowDetailButtons = false;
            this.gridViewIntuneGroup.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewIntuneGroup.OptionsView.ShowGroupPanel = false;
            this.gridViewIntuneGroup.OptionsView.ShowIndicator = false;
            this.gridViewIntuneGroup.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.gridViewIntuneGroup.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridViewIntuneGroup_SelectionChanged);
            // 
            // columnName
            // 
            this.columnName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.columnName.AppearanceHeader.Options.UseFont = true;
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Name";
            this.columnName.MinWidth = 25;
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 264;
            // 
            // columnObjcetId
            // 
            this.columnObjcetId.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.columnObjcetId.AppearanceHeader.Options.UseFont = true;
            this.columnObjcetId.Caption = "Object ID";
            this.columnObjcetId.FieldName = "Id";
            this.columnObjcetId.MinWidth = 25;
            this.columnObjcetId.Name = "columnObjcetId";
            this.columnObjcetId.Visible = true;
            this.columnObjcetId.VisibleIndex = 2;
            this.columnObjcetId.Width = 274;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(469, 660);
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
            this.buttonCancel.Location = new System.Drawing.Point(597, 660);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(612, 608);
            this.nextButton.Margin = new System.Windows.Forms.Padding(5);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(103, 31);
            this.nextButton.TabIndex = 29;
            this.nextButton.Text = "Next";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // prevButton
            // 
            this.prevButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.prevButton.Location = new System.Drawing.Point(3, 608);
            this.prevButton.Margin = new System.Windows.Forms.Padding(5);
            this.prevButton.Name = "prevButton";
            this.prevButton.Size = new System.Drawing.Size(103, 31);
            this.prevButton.TabIndex = 28;
            this.prevButton.Text = "Previous";
            this.prevButton.Click += new System.EventHandler(this.prevButton_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.AutoSize = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.textEditSearchText);
            this.panelControl1.Controls.Add(this.simpleButtonSearch);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Location = new System.Drawing.Point(3, 10);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(713, 42);
            this.panelControl1.TabIndex = 23;
            // 
            // textEditSearchText
            // 
            this.textEditSearchText.Location = new System.Drawing.Point(92, 12);
            this.textEditSearchText.Name = "textEditSearchText";
            this.textEditSearchText.Size = new System.Drawing.Size(218, 22);
            this.textEditSearchText.TabIndex = 27;
            this.textEditSearchText.ToolTip = "Search text ...";
            this.textEditSearchText.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Gray;
            this.textEditSearchText.EditValueChanged += new System.EventHandler(this.TextEditSearchText_EditValueChanged);
            this.textEditSearchText.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.TextEditSearchText_CustomDisplayText);
            // 
            // simpleButtonSearch
            // 
            this.simpleButtonSearch.Location = new System.Drawing.Point(316, 12);
            this.simpleButtonSearch.Name = "simpleButtonSearch";
            this.simpleButtonSearch.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonSearch.TabIndex = 25;
            this.simpleButtonSearch.Text = "Search";
            this.simpleButtonSearch.Click += new System.EventHandler(this.simpleButtonSearch_ClickAsync);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 15);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(74, 16);
            this.labelControl3.TabIndex = 24;
            this.labelControl3.Text = "Search Text:";
            // 
            // IntuneGroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 710);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.prevButton);
            this.Controls.Add(this.gridControlIntuneGroup);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("IntuneGroupsForm.IconOptions.Icon")));
            this.Name = "IntuneGroupsForm";
            this.Text = "Intune Assignment Groups";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIntuneGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIntuneGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSearchText.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlIntuneGroup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewIntuneGroup;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
        private DevExpress.XtraGrid.Columns.GridColumn columnObjcetId;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit textEditSearchText;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSearch;
        private DevExpress.XtraEditors.SimpleButton nextButton;
        private DevExpress.XtraEditors.SimpleButton prevButton;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
