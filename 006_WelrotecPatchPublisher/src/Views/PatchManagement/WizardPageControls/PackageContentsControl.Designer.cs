namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    partial class PackageContentsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageContentsControl));
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.buttonLocalisationFile = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelSpsLocation = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.buttonSpsFile = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.packageFiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewFilesToInclude = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonDownloadFile = new DevExpress.XtraEditors.SimpleButton();
            this.buttonLocalFile = new DevExpress.XtraEditors.SimpleButton();
            this.panelScriptEditor = new DevExpress.Utils.Layout.StackPanel();
            this.checkEditLangAwarInstallation = new DevExpress.XtraEditors.CheckEdit();
            this.stackPanel8 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit8 = new DevExpress.XtraEditors.PictureEdit();
            this.stackPanel7 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit7 = new DevExpress.XtraEditors.PictureEdit();
            this.source = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEditLocalPath = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.packageFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilesToInclude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelScriptEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLangAwarInstallation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel8)).BeginInit();
            this.stackPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel7)).BeginInit();
            this.stackPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.source.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditLocalPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl2
            // 
            this.layoutControl2.Location = new System.Drawing.Point(0, 254);
            this.layoutControl2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(1011, 698);
            this.layoutControl2.TabIndex = 95;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(1011, 698);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // buttonLocalisationFile
            // 
            this.buttonLocalisationFile.Location = new System.Drawing.Point(345, 610);
            this.buttonLocalisationFile.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonLocalisationFile.Name = "buttonLocalisationFile";
            this.buttonLocalisationFile.Size = new System.Drawing.Size(212, 27);
            this.buttonLocalisationFile.StyleController = this.layoutControl1;
            this.buttonLocalisationFile.TabIndex = 2;
            this.buttonLocalisationFile.Text = "Add Localisation (Language) File";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelSpsLocation);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.buttonSpsFile);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.packageFiles);
            this.layoutControl1.Controls.Add(this.buttonLocalisationFile);
            this.layoutControl1.Controls.Add(this.buttonDownloadFile);
            this.layoutControl1.Controls.Add(this.buttonLocalFile);
            this.layoutControl1.Controls.Add(this.panelScriptEditor);
            this.layoutControl1.Controls.Add(this.checkEditLangAwarInstallation);
            this.layoutControl1.Controls.Add(this.stackPanel8);
            this.layoutControl1.Controls.Add(this.stackPanel7);
            this.layoutControl1.Controls.Add(this.source);
            this.layoutControl1.Controls.Add(this.textEditLocalPath);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1011, 700);
            this.layoutControl1.TabIndex = 96;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // labelSpsLocation
            // 
            this.labelSpsLocation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelSpsLocation.Location = new System.Drawing.Point(130, 661);
            this.labelSpsLocation.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelSpsLocation.Name = "labelSpsLocation";
            this.labelSpsLocation.Size = new System.Drawing.Size(107, 16);
            this.labelSpsLocation.StyleController = this.layoutControl1;
            this.labelSpsLocation.TabIndex = 102;
            this.labelSpsLocation.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 641);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(506, 16);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 101;
            this.labelControl2.Text = "You also have the option of downloading SPS File from this package, should you wish to.";
            // 
            // buttonSpsFile
            // 
            this.buttonSpsFile.Location = new System.Drawing.Point(12, 661);
            this.buttonSpsFile.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSpsFile.Name = "buttonSpsFile";
            this.buttonSpsFile.Size = new System.Drawing.Size(114, 27);
            this.buttonSpsFile.StyleController = this.layoutControl1;
            this.buttonSpsFile.TabIndex = 100;
            this.buttonSpsFile.Text = "Download SPS File";
            this.buttonSpsFile.Click += new System.EventHandler(this.buttonSpsFile_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(561, 610);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(438, 27);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 97;
            // 
            // packageFiles
            // 
            this.packageFiles.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.packageFiles.Location = new System.Drawing.Point(12, 402);
            this.packageFiles.MainView = this.gridViewFilesToInclude;
            this.packageFiles.Name = "packageFiles";
            this.packageFiles.Size = new System.Drawing.Size(987, 204);
            this.packageFiles.TabIndex = 62;
            this.packageFiles.Tag = "packageFiles";
            this.packageFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFilesToInclude});
            // 
            // gridViewFilesToInclude
            // 
            this.gridViewFilesToInclude.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridViewFilesToInclude.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewFilesToInclude.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewFilesToInclude.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewFilesToInclude.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.9F);
            this.gridViewFilesToInclude.Appearance.Row.Options.UseFont = true;
            this.gridViewFilesToInclude.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnPath,
            this.gridColumnStatus});
            this.gridViewFilesToInclude.GridControl = this.packageFiles;
            this.gridViewFilesToInclude.Name = "gridViewFilesToInclude";
            this.gridViewFilesToInclude.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewFilesToInclude.OptionsBehavior.Editable = false;
            this.gridViewFilesToInclude.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewFilesToInclude.OptionsFind.ShowSearchNavButtons = false;
            this.gridViewFilesToInclude.OptionsSelection.CheckBoxSelectorField = " Check";
            this.gridViewFilesToInclude.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewFilesToInclude.OptionsView.ShowDetailButtons = false;
            this.gridViewFilesToInclude.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewFilesToInclude.OptionsView.ShowGroupPanel = false;
            this.gridViewFilesToInclude.OptionsView.ShowIndicator = false;
            this.gridViewFilesToInclude.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridViewPackageFiles_PopupMenuShowing);
            // 
            // gridColumnPath
            // 
            this.gridColumnPath.Caption = "File(s) to include in package";
            this.gridColumnPath.FieldName = "Path";
            this.gridColumnPath.MinWidth = 25;
            this.gridColumnPath.Name = "gridColumnPath";
            this.gridColumnPath.Visible = true;
            this.gridColumnPath.VisibleIndex = 0;
            this.gridColumnPath.Width = 704;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "Status";
            this.gridColumnStatus.FieldName = "Status";
            this.gridColumnStatus.MinWidth = 25;
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 1;
            this.gridColumnStatus.Width = 247;
            // 
            // buttonDownloadFile
            // 
            this.buttonDownloadFile.Location = new System.Drawing.Point(174, 610);
            this.buttonDownloadFile.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonDownloadFile.Name = "buttonDownloadFile";
            this.buttonDownloadFile.Size = new System.Drawing.Size(167, 27);
            this.buttonDownloadFile.StyleController = this.layoutControl1;
            this.buttonDownloadFile.TabIndex = 1;
            this.buttonDownloadFile.Text = "Add Download File";
            // 
            // buttonLocalFile
            // 
            this.buttonLocalFile.Location = new System.Drawing.Point(12, 610);
            this.buttonLocalFile.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLocalFile.Name = "buttonLocalFile";
            this.buttonLocalFile.Size = new System.Drawing.Size(158, 27);
            this.buttonLocalFile.StyleController = this.layoutControl1;
            this.buttonLocalFile.TabIndex = 0;
            this.buttonLocalFile.Text = "Add Local File";
            // 
            // panelScriptEditor
            // 
            this.panelScriptEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelScriptEditor.LayoutDirection = DevExpress.Utils.Layout.StackPanelLayoutDirection.TopDown;
            this.panelScriptEditor.Location = new System.Drawing.Point(12, 39);
            this.panelScriptEditor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelScriptEditor.Name = "panelScriptEditor";
            this.panelScriptEditor.Size = new System.Drawing.Size(987, 333);
            this.panelScriptEditor.TabIndex = 96;
            // 
            // checkEditLangAwarInstallation
            // 
            this.checkEditLangAwarInstallation.Enabled = false;
            this.checkEditLangAwarInstallation.Location = new System.Drawing.Point(806, 14);
            this.checkEditLangAwarInstallation.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkEditLangAwarInstallation.Name = "checkEditLangAwarInstallation";
            this.checkEditLangAwarInstallation.Properties.Caption = "Language Aware Installation";
            this.checkEditLangAwarInstallation.Size = new System.Drawing.Size(195, 21);
            this.checkEditLangAwarInstallation.StyleController = this.layoutControl1;
            this.checkEditLangAwarInstallation.TabIndex = 64;
            // 
            // stackPanel8
            // 
            this.stackPanel8.Controls.Add(this.labelControl20);
            this.stackPanel8.Controls.Add(this.pictureEdit8);
            this.stackPanel8.Location = new System.Drawing.Point(12, 376);
            this.stackPanel8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel8.Name = "stackPanel8";
            this.stackPanel8.Size = new System.Drawing.Size(662, 22);
            this.stackPanel8.TabIndex = 91;
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl20.Appearance.Options.UseForeColor = true;
            this.labelControl20.Location = new System.Drawing.Point(2, 3);
            this.labelControl20.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(95, 16);
            this.labelControl20.TabIndex = 61;
            this.labelControl20.Text = "Files To Include:";
            this.labelControl20.ToolTip = resources.GetString("labelControl20.ToolTip");
            // 
            // pictureEdit8
            // 
            this.pictureEdit8.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit8.Location = new System.Drawing.Point(99, -1);
            this.pictureEdit8.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit8.Name = "pictureEdit8";
            this.pictureEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit8.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit8.Properties.InitialImageOptions.Image")));
            this.pictureEdit8.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit8.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit8.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit8.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit8.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit8.TabIndex = 90;
            this.pictureEdit8.ToolTip = resources.GetString("pictureEdit8.ToolTip");
            // 
            // stackPanel7
            // 
            this.stackPanel7.Controls.Add(this.labelControl19);
            this.stackPanel7.Controls.Add(this.pictureEdit7);
            this.stackPanel7.Location = new System.Drawing.Point(12, 12);
            this.stackPanel7.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel7.Name = "stackPanel7";
            this.stackPanel7.Size = new System.Drawing.Size(133, 23);
            this.stackPanel7.TabIndex = 90;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl19.Appearance.Options.UseForeColor = true;
            this.labelControl19.Location = new System.Drawing.Point(2, 3);
            this.labelControl19.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(70, 16);
            this.labelControl19.TabIndex = 61;
            this.labelControl19.Text = "Script Type:";
            this.labelControl19.ToolTip = "View/Edit the execution flow and script type for this SPS package.";
            // 
            // pictureEdit7
            // 
            this.pictureEdit7.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit7.Location = new System.Drawing.Point(74, 0);
            this.pictureEdit7.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit7.Name = "pictureEdit7";
            this.pictureEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit7.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit7.Properties.InitialImageOptions.Image")));
            this.pictureEdit7.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit7.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit7.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit7.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit7.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit7.TabIndex = 90;
            this.pictureEdit7.ToolTip = "View/Edit the execution flow and script type for this SPS package.";
            // 
            // source
            // 
            this.source.Location = new System.Drawing.Point(149, 12);
            this.source.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.source.Name = "source";
            this.source.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.source.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.source.Size = new System.Drawing.Size(422, 22);
            this.source.StyleController = this.layoutControl1;
            this.source.TabIndex = 63;
            this.source.Tag = "source";
            // 
            // textEditLocalPath
            // 
            this.textEditLocalPath.Location = new System.Drawing.Point(241, 661);
            this.textEditLocalPath.Name = "textEditLocalPath";
            this.textEditLocalPath.Properties.ReadOnly = true;
            this.textEditLocalPath.Size = new System.Drawing.Size(758, 22);
            this.textEditLocalPath.StyleController = this.layoutControl1;
            this.textEditLocalPath.TabIndex = 103;
            this.textEditLocalPath.Visible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem3,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem14,
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1011, 700);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.source;
            this.layoutControlItem1.Location = new System.Drawing.Point(137, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(61, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(426, 27);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(666, 364);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(325, 26);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.stackPanel7;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(137, 27);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.checkEditLangAwarInstallation;
            this.layoutControlItem3.Location = new System.Drawing.Point(563, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(183, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(233, 0, 4, 0);
            this.layoutControlItem3.Size = new System.Drawing.Size(428, 27);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.panelScriptEditor;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 27);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(991, 337);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.stackPanel8;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 364);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(666, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.buttonLocalFile;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 598);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(162, 31);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.buttonDownloadFile;
            this.layoutControlItem9.Location = new System.Drawing.Point(162, 598);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(171, 31);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.packageFiles;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 390);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(991, 208);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl1;
            this.layoutControlItem7.Location = new System.Drawing.Point(549, 598);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(76, 19);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(442, 31);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.buttonLocalisationFile;
            this.layoutControlItem10.Location = new System.Drawing.Point(333, 598);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(216, 31);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.buttonSpsFile;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 649);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(118, 31);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.textEditLocalPath;
            this.layoutControlItem14.Location = new System.Drawing.Point(229, 649);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(762, 31);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            this.layoutControlItem14.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl2;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 629);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(991, 20);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.labelSpsLocation;
            this.layoutControlItem13.Location = new System.Drawing.Point(118, 649);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(111, 31);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // PackageContentsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.layoutControl2);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "PackageContentsControl";
            this.Size = new System.Drawing.Size(1011, 700);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.packageFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilesToInclude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelScriptEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLangAwarInstallation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel8)).EndInit();
            this.stackPanel8.ResumeLayout(false);
            this.stackPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel7)).EndInit();
            this.stackPanel7.ResumeLayout(false);
            this.stackPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.source.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditLocalPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.SimpleButton buttonLocalisationFile;
        private DevExpress.XtraEditors.SimpleButton buttonDownloadFile;
        private DevExpress.XtraEditors.SimpleButton buttonLocalFile;
        private DevExpress.XtraGrid.GridControl packageFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFilesToInclude;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPath;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private DevExpress.Utils.Layout.StackPanel stackPanel8;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.PictureEdit pictureEdit8;
        private DevExpress.Utils.Layout.StackPanel stackPanel7;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.PictureEdit pictureEdit7;
        private DevExpress.XtraEditors.ComboBoxEdit source;
        private DevExpress.XtraEditors.CheckEdit checkEditLangAwarInstallation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.Utils.Layout.StackPanel panelScriptEditor;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.SimpleButton buttonSpsFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.LabelControl labelSpsLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.TextEdit textEditLocalPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
    }
}
