namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    partial class ApplicabilityCriteriaPathsControl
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicabilityCriteriaPathsControl));
            this.applicabilityPaths = new DevExpress.XtraGrid.GridControl();
            this.gridViewFilePathDef = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnAdvancedOptions = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonAddPath = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.checkEditShowAdvancedOptions = new DevExpress.XtraEditors.CheckEdit();
            this.stackPanel17 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.stackPanel16 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit16 = new DevExpress.XtraEditors.PictureEdit();
            this.stackPanel10 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit10 = new DevExpress.XtraEditors.PictureEdit();
            this.secureVersion = new DevExpress.XtraEditors.TextEdit();
            this.stackPanel9 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit9 = new DevExpress.XtraEditors.PictureEdit();
            this.minVersion = new DevExpress.XtraEditors.TextEdit();
            this.alwaysInstallable = new DevExpress.XtraEditors.CheckEdit();
            this.buttonImportPath = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditShowRelevantPath = new DevExpress.XtraEditors.CheckEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlShowRelevant = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlSelect = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlNote = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.applicabilityPaths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilePathDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowAdvancedOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel17)).BeginInit();
            this.stackPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel16)).BeginInit();
            this.stackPanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel10)).BeginInit();
            this.stackPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secureVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel9)).BeginInit();
            this.stackPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alwaysInstallable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowRelevantPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlShowRelevant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlNote)).BeginInit();
            this.SuspendLayout();
            // 
            // applicabilityPaths
            // 
            this.applicabilityPaths.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            gridLevelNode1.RelationName = "Level1";
            this.applicabilityPaths.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.applicabilityPaths.Location = new System.Drawing.Point(12, 137);
            this.applicabilityPaths.MainView = this.gridViewFilePathDef;
            this.applicabilityPaths.Name = "applicabilityPaths";
            this.applicabilityPaths.Size = new System.Drawing.Size(987, 530);
            this.applicabilityPaths.TabIndex = 94;
            this.applicabilityPaths.Tag = "applicabilityPaths";
            this.applicabilityPaths.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFilePathDef});
            // 
            // gridViewFilePathDef
            // 
            this.gridViewFilePathDef.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridViewFilePathDef.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewFilePathDef.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewFilePathDef.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewFilePathDef.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewFilePathDef.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewFilePathDef.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewFilePathDef.Appearance.Row.Options.UseFont = true;
            this.gridViewFilePathDef.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn7,
            this.gridColumn8,
            this.columnAdvancedOptions});
            this.gridViewFilePathDef.GridControl = this.applicabilityPaths;
            this.gridViewFilePathDef.Name = "gridViewFilePathDef";
            this.gridViewFilePathDef.OptionsFind.AlwaysVisible = true;
            this.gridViewFilePathDef.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewFilePathDef.OptionsSelection.CheckBoxSelectorField = "Check";
            this.gridViewFilePathDef.OptionsSelection.MultiSelect = true;
            this.gridViewFilePathDef.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewFilePathDef.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewFilePathDef.OptionsView.ShowDetailButtons = false;
            this.gridViewFilePathDef.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewFilePathDef.OptionsView.ShowGroupPanel = false;
            this.gridViewFilePathDef.OptionsView.ShowIndicator = false;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "Path";
            this.gridColumn7.FieldName = "Path";
            this.gridColumn7.MinWidth = 25;
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 1;
            this.gridColumn7.Width = 552;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "Installations";
            this.gridColumn8.FieldName = "Count";
            this.gridColumn8.MinWidth = 25;
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 2;
            this.gridColumn8.Width = 201;
            // 
            // columnAdvancedOptions
            // 
            this.columnAdvancedOptions.Caption = "CSIDL Path";
            this.columnAdvancedOptions.FieldName = "AdvancedOptions";
            this.columnAdvancedOptions.MinWidth = 25;
            this.columnAdvancedOptions.Name = "columnAdvancedOptions";
            this.columnAdvancedOptions.OptionsColumn.AllowEdit = false;
            this.columnAdvancedOptions.Visible = true;
            this.columnAdvancedOptions.VisibleIndex = 3;
            this.columnAdvancedOptions.Width = 195;
            // 
            // buttonAddPath
            // 
            this.buttonAddPath.Location = new System.Drawing.Point(630, 106);
            this.buttonAddPath.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonAddPath.Name = "buttonAddPath";
            this.buttonAddPath.Size = new System.Drawing.Size(57, 27);
            this.buttonAddPath.StyleController = this.layoutControl1;
            this.buttonAddPath.TabIndex = 94;
            this.buttonAddPath.Text = "Add Path";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.applicabilityPaths);
            this.layoutControl1.Controls.Add(this.buttonAddPath);
            this.layoutControl1.Controls.Add(this.checkEditShowAdvancedOptions);
            this.layoutControl1.Controls.Add(this.stackPanel17);
            this.layoutControl1.Controls.Add(this.stackPanel16);
            this.layoutControl1.Controls.Add(this.stackPanel10);
            this.layoutControl1.Controls.Add(this.secureVersion);
            this.layoutControl1.Controls.Add(this.stackPanel9);
            this.layoutControl1.Controls.Add(this.minVersion);
            this.layoutControl1.Controls.Add(this.alwaysInstallable);
            this.layoutControl1.Controls.Add(this.buttonImportPath);
            this.layoutControl1.Controls.Add(this.checkEditShowRelevantPath);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1071, 469, 812, 500);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1011, 699);
            this.layoutControl1.TabIndex = 101;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl4.Appearance.Options.UseForeColor = true;
            this.labelControl4.Location = new System.Drawing.Point(12, 671);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(31, 16);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 102;
            this.labelControl4.Text = "Note:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(47, 671);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(367, 16);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 101;
            this.labelControl3.Text = "Select the relevant paths prior to importing or adding new paths";
            // 
            // checkEditShowAdvancedOptions
            // 
            this.checkEditShowAdvancedOptions.Location = new System.Drawing.Point(842, 106);
            this.checkEditShowAdvancedOptions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkEditShowAdvancedOptions.Name = "checkEditShowAdvancedOptions";
            this.checkEditShowAdvancedOptions.Properties.Caption = "Show CSIDL Path";
            this.checkEditShowAdvancedOptions.Size = new System.Drawing.Size(157, 24);
            this.checkEditShowAdvancedOptions.StyleController = this.layoutControl1;
            this.checkEditShowAdvancedOptions.TabIndex = 70;
            // 
            // stackPanel17
            // 
            this.stackPanel17.Controls.Add(this.labelControl7);
            this.stackPanel17.Location = new System.Drawing.Point(12, 72);
            this.stackPanel17.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel17.Name = "stackPanel17";
            this.stackPanel17.Size = new System.Drawing.Size(165, 30);
            this.stackPanel17.TabIndex = 97;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl7.Appearance.Options.UseForeColor = true;
            this.labelControl7.Location = new System.Drawing.Point(2, 7);
            this.labelControl7.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(92, 16);
            this.labelControl7.TabIndex = 61;
            this.labelControl7.Text = "Secure Version:";
            this.labelControl7.ToolTip = " ";
            // 
            // stackPanel16
            // 
            this.stackPanel16.Controls.Add(this.labelControl2);
            this.stackPanel16.Controls.Add(this.pictureEdit16);
            this.stackPanel16.Location = new System.Drawing.Point(12, 106);
            this.stackPanel16.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel16.Name = "stackPanel16";
            this.stackPanel16.Size = new System.Drawing.Size(165, 27);
            this.stackPanel16.TabIndex = 93;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl2.Appearance.Options.UseForeColor = true;
            this.labelControl2.Location = new System.Drawing.Point(2, 5);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(56, 16);
            this.labelControl2.TabIndex = 61;
            this.labelControl2.Text = "FilePaths:";
            this.labelControl2.ToolTip = "File paths we will use to determine if the application should be installed.";
            // 
            // pictureEdit16
            // 
            this.pictureEdit16.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit16.Location = new System.Drawing.Point(60, 1);
            this.pictureEdit16.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit16.Name = "pictureEdit16";
            this.pictureEdit16.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit16.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit16.Properties.InitialImageOptions.Image")));
            this.pictureEdit16.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit16.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit16.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit16.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit16.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit16.TabIndex = 90;
            this.pictureEdit16.ToolTip = "File paths we will use to determine if the application should be installed.";
            // 
            // stackPanel10
            // 
            this.stackPanel10.Controls.Add(this.labelControl24);
            this.stackPanel10.Controls.Add(this.pictureEdit10);
            this.stackPanel10.Location = new System.Drawing.Point(12, 38);
            this.stackPanel10.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel10.Name = "stackPanel10";
            this.stackPanel10.Size = new System.Drawing.Size(165, 30);
            this.stackPanel10.TabIndex = 92;
            // 
            // labelControl24
            // 
            this.labelControl24.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl24.Appearance.Options.UseForeColor = true;
            this.labelControl24.Location = new System.Drawing.Point(2, 7);
            this.labelControl24.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(104, 16);
            this.labelControl24.TabIndex = 61;
            this.labelControl24.Text = "Minimum Version:";
            this.labelControl24.ToolTip = resources.GetString("labelControl24.ToolTip");
            // 
            // pictureEdit10
            // 
            this.pictureEdit10.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit10.Location = new System.Drawing.Point(108, 3);
            this.pictureEdit10.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit10.Name = "pictureEdit10";
            this.pictureEdit10.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit10.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit10.Properties.InitialImageOptions.Image")));
            this.pictureEdit10.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit10.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit10.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit10.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit10.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit10.TabIndex = 90;
            this.pictureEdit10.ToolTip = resources.GetString("pictureEdit10.ToolTip");
            // 
            // secureVersion
            // 
            this.secureVersion.Location = new System.Drawing.Point(181, 72);
            this.secureVersion.Name = "secureVersion";
            this.secureVersion.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secureVersion.Properties.Appearance.Options.UseFont = true;
            this.secureVersion.Size = new System.Drawing.Size(818, 28);
            this.secureVersion.StyleController = this.layoutControl1;
            this.secureVersion.TabIndex = 96;
            this.secureVersion.Tag = "minVersion";
            // 
            // stackPanel9
            // 
            this.stackPanel9.Controls.Add(this.labelControl1);
            this.stackPanel9.Controls.Add(this.pictureEdit9);
            this.stackPanel9.Location = new System.Drawing.Point(12, 12);
            this.stackPanel9.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel9.Name = "stackPanel9";
            this.stackPanel9.Size = new System.Drawing.Size(741, 22);
            this.stackPanel9.TabIndex = 92;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new System.Drawing.Point(2, 3);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(124, 16);
            this.labelControl1.TabIndex = 61;
            this.labelControl1.Text = "Always Install Option:";
            this.labelControl1.ToolTip = resources.GetString("labelControl1.ToolTip");
            // 
            // pictureEdit9
            // 
            this.pictureEdit9.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit9.Location = new System.Drawing.Point(128, -1);
            this.pictureEdit9.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit9.Name = "pictureEdit9";
            this.pictureEdit9.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit9.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit9.Properties.InitialImageOptions.Image")));
            this.pictureEdit9.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit9.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit9.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit9.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit9.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit9.TabIndex = 90;
            this.pictureEdit9.ToolTip = resources.GetString("pictureEdit9.ToolTip");
            // 
            // minVersion
            // 
            this.minVersion.Location = new System.Drawing.Point(181, 38);
            this.minVersion.Name = "minVersion";
            this.minVersion.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minVersion.Properties.Appearance.Options.UseFont = true;
            this.minVersion.Size = new System.Drawing.Size(818, 28);
            this.minVersion.StyleController = this.layoutControl1;
            this.minVersion.TabIndex = 66;
            this.minVersion.Tag = "minVersion";
            // 
            // alwaysInstallable
            // 
            this.alwaysInstallable.Location = new System.Drawing.Point(757, 12);
            this.alwaysInstallable.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.alwaysInstallable.Name = "alwaysInstallable";
            this.alwaysInstallable.Properties.Caption = "Mark Package as \"Always Installable\"";
            this.alwaysInstallable.Size = new System.Drawing.Size(242, 24);
            this.alwaysInstallable.StyleController = this.layoutControl1;
            this.alwaysInstallable.TabIndex = 65;
            // 
            // buttonImportPath
            // 
            this.buttonImportPath.Location = new System.Drawing.Point(546, 106);
            this.buttonImportPath.Name = "buttonImportPath";
            this.buttonImportPath.Size = new System.Drawing.Size(80, 27);
            this.buttonImportPath.StyleController = this.layoutControl1;
            this.buttonImportPath.TabIndex = 99;
            this.buttonImportPath.Text = "Import Paths";
            this.buttonImportPath.Click += new System.EventHandler(this.buttonImportPath_Click);
            // 
            // checkEditShowRelevantPath
            // 
            this.checkEditShowRelevantPath.EditValue = true;
            this.checkEditShowRelevantPath.Location = new System.Drawing.Point(691, 106);
            this.checkEditShowRelevantPath.Name = "checkEditShowRelevantPath";
            this.checkEditShowRelevantPath.Properties.Caption = "Show Relevant Paths";
            this.checkEditShowRelevantPath.Size = new System.Drawing.Size(147, 24);
            this.checkEditShowRelevantPath.StyleController = this.layoutControl1;
            this.checkEditShowRelevantPath.TabIndex = 100;
            this.checkEditShowRelevantPath.CheckedChanged += new System.EventHandler(this.checkEditShowRelevantPath_CheckedChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem8,
            this.layoutControlItem12,
            this.layoutControlShowRelevant,
            this.layoutControlSelect,
            this.layoutControlNote});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1011, 699);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.alwaysInstallable;
            this.layoutControlItem1.Location = new System.Drawing.Point(745, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(229, 26);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(246, 26);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.stackPanel9;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(4, 4);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(745, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.minVersion;
            this.layoutControlItem3.Location = new System.Drawing.Point(169, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(61, 34);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(822, 34);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.stackPanel10;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(4, 4);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(169, 34);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(169, 94);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(81, 20);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(365, 31);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.secureVersion;
            this.layoutControlItem5.Location = new System.Drawing.Point(169, 60);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(61, 34);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(822, 34);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.stackPanel17;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(4, 4);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(169, 34);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.stackPanel16;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 94);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(4, 4);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(169, 31);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditShowAdvancedOptions;
            this.layoutControlItem9.Location = new System.Drawing.Point(830, 94);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(161, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(161, 31);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.applicabilityPaths;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 125);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(81, 20);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(991, 534);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.buttonAddPath;
            this.layoutControlItem8.Location = new System.Drawing.Point(618, 94);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(61, 30);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(61, 31);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.buttonImportPath;
            this.layoutControlItem12.Location = new System.Drawing.Point(534, 94);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(84, 31);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlShowRelevant
            // 
            this.layoutControlShowRelevant.Control = this.checkEditShowRelevantPath;
            this.layoutControlShowRelevant.Location = new System.Drawing.Point(679, 94);
            this.layoutControlShowRelevant.Name = "layoutControlShowRelevant";
            this.layoutControlShowRelevant.Size = new System.Drawing.Size(151, 31);
            this.layoutControlShowRelevant.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlShowRelevant.TextVisible = false;
            // 
            // layoutControlSelect
            // 
            this.layoutControlSelect.Control = this.labelControl3;
            this.layoutControlSelect.Location = new System.Drawing.Point(35, 659);
            this.layoutControlSelect.Name = "layoutControlSelect";
            this.layoutControlSelect.Size = new System.Drawing.Size(956, 20);
            this.layoutControlSelect.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlSelect.TextVisible = false;
            // 
            // layoutControlNote
            // 
            this.layoutControlNote.Control = this.labelControl4;
            this.layoutControlNote.Location = new System.Drawing.Point(0, 659);
            this.layoutControlNote.Name = "layoutControlNote";
            this.layoutControlNote.Size = new System.Drawing.Size(35, 20);
            this.layoutControlNote.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlNote.TextVisible = false;
            // 
            // ApplicabilityCriteriaPathsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "ApplicabilityCriteriaPathsControl";
            this.Size = new System.Drawing.Size(1011, 699);
            ((System.ComponentModel.ISupportInitialize)(this.applicabilityPaths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilePathDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowAdvancedOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel17)).EndInit();
            this.stackPanel17.ResumeLayout(false);
            this.stackPanel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel16)).EndInit();
            this.stackPanel16.ResumeLayout(false);
            this.stackPanel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel10)).EndInit();
            this.stackPanel10.ResumeLayout(false);
            this.stackPanel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secureVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel9)).EndInit();
            this.stackPanel9.ResumeLayout(false);
            this.stackPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alwaysInstallable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowRelevantPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlShowRelevant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlNote)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraGrid.GridControl applicabilityPaths;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFilePathDef;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn columnAdvancedOptions;
        private DevExpress.XtraEditors.SimpleButton buttonAddPath;
        private DevExpress.Utils.Layout.StackPanel stackPanel16;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.PictureEdit pictureEdit16;
        private DevExpress.XtraEditors.CheckEdit checkEditShowAdvancedOptions;
        private DevExpress.Utils.Layout.StackPanel stackPanel17;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit secureVersion;
        private DevExpress.Utils.Layout.StackPanel stackPanel10;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.PictureEdit pictureEdit10;
        private DevExpress.XtraEditors.TextEdit minVersion;
        private DevExpress.Utils.Layout.StackPanel stackPanel9;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit9;
        private DevExpress.XtraEditors.CheckEdit alwaysInstallable;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton buttonImportPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.CheckEdit checkEditShowRelevantPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlShowRelevant;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSelect;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlNote;
    }
}
