namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    partial class PackageConnectionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageConnectionControl));
            this.layoutControl5 = new DevExpress.XtraLayout.LayoutControl();
            this.tablePanel27 = new DevExpress.Utils.Layout.TablePanel();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.buttonPublish = new DevExpress.XtraEditors.SimpleButton();
            this.tablePanelPublishAsPackage = new DevExpress.Utils.Layout.TablePanel();
            this.checkedComboBoxConnections = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.stackPanel19 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel26 = new DevExpress.Utils.Layout.TablePanel();
            this.richEditProgressControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.tablePanel25 = new DevExpress.Utils.Layout.TablePanel();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel29 = new DevExpress.Utils.Layout.TablePanel();
            this.radioGroupPublishPackage = new DevExpress.XtraEditors.RadioGroup();
            this.stackPanel18 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControlPublishPackageUsing = new DevExpress.XtraEditors.LabelControl();
            this.tablePanelPublishAsTemplate = new DevExpress.Utils.Layout.TablePanel();
            this.templateName = new DevExpress.XtraEditors.TextEdit();
            this.stackPanel15 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlPage5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.stackPanel1 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroupManageAssignment = new DevExpress.XtraEditors.RadioGroup();
            this.pictureEdit18 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditPublishPackageUsing = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit15 = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).BeginInit();
            this.layoutControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).BeginInit();
            this.tablePanel27.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelPublishAsPackage)).BeginInit();
            this.tablePanelPublishAsPackage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel19)).BeginInit();
            this.stackPanel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).BeginInit();
            this.tablePanel26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).BeginInit();
            this.tablePanel25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).BeginInit();
            this.tablePanel29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPublishPackage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel18)).BeginInit();
            this.stackPanel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelPublishAsTemplate)).BeginInit();
            this.tablePanelPublishAsTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.templateName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel15)).BeginInit();
            this.stackPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).BeginInit();
            this.stackPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupManageAssignment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPublishPackageUsing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit15.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl5
            // 
            this.layoutControl5.Controls.Add(this.tablePanel27);
            this.layoutControl5.Controls.Add(this.tablePanelPublishAsPackage);
            this.layoutControl5.Controls.Add(this.tablePanel26);
            this.layoutControl5.Controls.Add(this.tablePanel25);
            this.layoutControl5.Controls.Add(this.tablePanel29);
            this.layoutControl5.Controls.Add(this.tablePanelPublishAsTemplate);
            this.layoutControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl5.Location = new System.Drawing.Point(0, 0);
            this.layoutControl5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl5.Name = "layoutControl5";
            this.layoutControl5.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1071, 369, 812, 500);
            this.layoutControl5.Root = this.layoutControlPage5;
            this.layoutControl5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControl5.TabIndex = 13;
            this.layoutControl5.Text = "layoutControl5";
            // 
            // tablePanel27
            // 
            this.tablePanel27.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51.51F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8.49F)});
            this.tablePanel27.Controls.Add(this.progressBarControl);
            this.tablePanel27.Controls.Add(this.buttonPublish);
            this.tablePanel27.Location = new System.Drawing.Point(2, 544);
            this.tablePanel27.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel27.Name = "tablePanel27";
            this.tablePanel27.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel27.Size = new System.Drawing.Size(1007, 154);
            this.tablePanel27.TabIndex = 97;
            // 
            // progressBarControl
            // 
            this.tablePanel27.SetColumn(this.progressBarControl, 0);
            this.progressBarControl.Location = new System.Drawing.Point(3, 66);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tablePanel27.SetRow(this.progressBarControl, 0);
            this.progressBarControl.Size = new System.Drawing.Size(859, 22);
            this.progressBarControl.TabIndex = 66;
            this.progressBarControl.Visible = false;
            // 
            // buttonPublish
            // 
            this.buttonPublish.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPublish.Appearance.Options.UseFont = true;
            this.tablePanel27.SetColumn(this.buttonPublish, 1);
            this.buttonPublish.Location = new System.Drawing.Point(868, 61);
            this.buttonPublish.Name = "buttonPublish";
            this.tablePanel27.SetRow(this.buttonPublish, 0);
            this.buttonPublish.Size = new System.Drawing.Size(136, 31);
            this.buttonPublish.TabIndex = 67;
            this.buttonPublish.Text = "&Add to Publish";
            this.buttonPublish.Visible = false;
            // 
            // tablePanelPublishAsPackage
            // 
            this.tablePanelPublishAsPackage.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 23.23F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 45.82F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 43.95F)});
            this.tablePanelPublishAsPackage.Controls.Add(this.radioGroupManageAssignment);
            this.tablePanelPublishAsPackage.Controls.Add(this.checkedComboBoxConnections);
            this.tablePanelPublishAsPackage.Controls.Add(this.stackPanel19);
            this.tablePanelPublishAsPackage.Controls.Add(this.stackPanel1);
            this.tablePanelPublishAsPackage.Location = new System.Drawing.Point(2, 107);
            this.tablePanelPublishAsPackage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanelPublishAsPackage.Name = "tablePanelPublishAsPackage";
            this.tablePanelPublishAsPackage.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 37.19999F)});
            this.tablePanelPublishAsPackage.Size = new System.Drawing.Size(1007, 86);
            this.tablePanelPublishAsPackage.TabIndex = 99;
            // 
            // checkedComboBoxConnections
            // 
            this.tablePanelPublishAsPackage.SetColumn(this.checkedComboBoxConnections, 1);
            this.checkedComboBoxConnections.EditValue = "";
            this.checkedComboBoxConnections.Location = new System.Drawing.Point(210, 13);
            this.checkedComboBoxConnections.Name = "checkedComboBoxConnections";
            this.checkedComboBoxConnections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxConnections.Properties.DisplayMember = "ConnectionName";
            this.checkedComboBoxConnections.Properties.ValueMember = "ConnectionId";
            this.tablePanelPublishAsPackage.SetRow(this.checkedComboBoxConnections, 0);
            this.checkedComboBoxConnections.Size = new System.Drawing.Size(402, 22);
            this.checkedComboBoxConnections.TabIndex = 95;
            this.checkedComboBoxConnections.EditValueChanged += new System.EventHandler(this.checkedComboBoxConnections_EditValueChanged);
            // 
            // stackPanel19
            // 
            this.tablePanelPublishAsPackage.SetColumn(this.stackPanel19, 0);
            this.stackPanel19.Controls.Add(this.labelControl17);
            this.stackPanel19.Controls.Add(this.pictureEdit18);
            this.stackPanel19.Location = new System.Drawing.Point(2, 12);
            this.stackPanel19.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel19.Name = "stackPanel19";
            this.tablePanelPublishAsPackage.SetRow(this.stackPanel19, 0);
            this.stackPanel19.Size = new System.Drawing.Size(203, 25);
            this.stackPanel19.TabIndex = 94;
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl17.Appearance.Options.UseForeColor = true;
            this.labelControl17.Location = new System.Drawing.Point(2, 4);
            this.labelControl17.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(113, 16);
            this.labelControl17.TabIndex = 61;
            this.labelControl17.Text = "Select Connections:";
            this.labelControl17.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // tablePanel26
            // 
            this.tablePanel26.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel26.Controls.Add(this.richEditProgressControl);
            this.tablePanel26.Location = new System.Drawing.Point(2, 238);
            this.tablePanel26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel26.Name = "tablePanel26";
            this.tablePanel26.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel26.Size = new System.Drawing.Size(1007, 302);
            this.tablePanel26.TabIndex = 97;
            // 
            // richEditProgressControl
            // 
            this.richEditProgressControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditProgressControl.Appearance.Text.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richEditProgressControl.Appearance.Text.Options.UseFont = true;
            this.tablePanel26.SetColumn(this.richEditProgressControl, 0);
            this.richEditProgressControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditProgressControl.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.richEditProgressControl.Location = new System.Drawing.Point(3, 3);
            this.richEditProgressControl.Name = "richEditProgressControl";
            this.tablePanel26.SetRow(this.richEditProgressControl, 0);
            this.richEditProgressControl.Size = new System.Drawing.Size(1001, 296);
            this.richEditProgressControl.TabIndex = 68;
            this.richEditProgressControl.Visible = false;
            // 
            // tablePanel25
            // 
            this.tablePanel25.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 22.64F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 37.36F)});
            this.tablePanel25.Controls.Add(this.labelControl8);
            this.tablePanel25.Location = new System.Drawing.Point(2, 197);
            this.tablePanel25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.Name = "tablePanel25";
            this.tablePanel25.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel25.Size = new System.Drawing.Size(1007, 37);
            this.tablePanel25.TabIndex = 96;
            this.tablePanel25.Visible = false;
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl8.Appearance.Options.UseForeColor = true;
            this.tablePanel25.SetColumn(this.labelControl8, 0);
            this.labelControl8.Location = new System.Drawing.Point(2, 7);
            this.labelControl8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.SetRow(this.labelControl8, 0);
            this.labelControl8.Size = new System.Drawing.Size(42, 22);
            this.labelControl8.TabIndex = 61;
            this.labelControl8.Text = "Output";
            this.labelControl8.ToolTip = "The package will be created with the following name. Choose a new name if desired.";
            this.labelControl8.Visible = false;
            // 
            // tablePanel29
            // 
            this.tablePanel29.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 12.4F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 47.6F)});
            this.tablePanel29.Controls.Add(this.radioGroupPublishPackage);
            this.tablePanel29.Controls.Add(this.stackPanel18);
            this.tablePanel29.Location = new System.Drawing.Point(2, 2);
            this.tablePanel29.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel29.Name = "tablePanel29";
            this.tablePanel29.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel29.Size = new System.Drawing.Size(1007, 64);
            this.tablePanel29.TabIndex = 98;
            // 
            // radioGroupPublishPackage
            // 
            this.tablePanel29.SetColumn(this.radioGroupPublishPackage, 1);
            this.radioGroupPublishPackage.Location = new System.Drawing.Point(210, 3);
            this.radioGroupPublishPackage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radioGroupPublishPackage.Name = "radioGroupPublishPackage";
            this.radioGroupPublishPackage.Properties.Columns = 1;
            this.radioGroupPublishPackage.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Schedule Package to Patch Publisher"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Save as a Template")});
            this.tablePanel29.SetRow(this.radioGroupPublishPackage, 1);
            this.radioGroupPublishPackage.Size = new System.Drawing.Size(795, 58);
            this.radioGroupPublishPackage.TabIndex = 1;
            // 
            // stackPanel18
            // 
            this.tablePanel29.SetColumn(this.stackPanel18, 0);
            this.stackPanel18.Controls.Add(this.labelControlPublishPackageUsing);
            this.stackPanel18.Controls.Add(this.pictureEditPublishPackageUsing);
            this.stackPanel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.stackPanel18.Location = new System.Drawing.Point(2, 3);
            this.stackPanel18.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel18.Name = "stackPanel18";
            this.tablePanel29.SetRow(this.stackPanel18, 0);
            this.stackPanel18.Size = new System.Drawing.Size(204, 26);
            this.stackPanel18.TabIndex = 95;
            // 
            // labelControlPublishPackageUsing
            // 
            this.labelControlPublishPackageUsing.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControlPublishPackageUsing.Appearance.Options.UseForeColor = true;
            this.labelControlPublishPackageUsing.Location = new System.Drawing.Point(2, 5);
            this.labelControlPublishPackageUsing.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControlPublishPackageUsing.Name = "labelControlPublishPackageUsing";
            this.labelControlPublishPackageUsing.Size = new System.Drawing.Size(130, 16);
            this.labelControlPublishPackageUsing.TabIndex = 61;
            this.labelControlPublishPackageUsing.Text = "Publish package using:";
            this.labelControlPublishPackageUsing.ToolTip = "Select option for publishing Welrotec package ";
            // 
            // tablePanelPublishAsTemplate
            // 
            this.tablePanelPublishAsTemplate.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanelPublishAsTemplate.Controls.Add(this.templateName);
            this.tablePanelPublishAsTemplate.Controls.Add(this.stackPanel15);
            this.tablePanelPublishAsTemplate.Location = new System.Drawing.Point(2, 70);
            this.tablePanelPublishAsTemplate.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanelPublishAsTemplate.Name = "tablePanelPublishAsTemplate";
            this.tablePanelPublishAsTemplate.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26F)});
            this.tablePanelPublishAsTemplate.Size = new System.Drawing.Size(1007, 33);
            this.tablePanelPublishAsTemplate.TabIndex = 95;
            // 
            // templateName
            // 
            this.tablePanelPublishAsTemplate.SetColumn(this.templateName, 1);
            this.templateName.Location = new System.Drawing.Point(210, 5);
            this.templateName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.templateName.Name = "templateName";
            this.tablePanelPublishAsTemplate.SetRow(this.templateName, 0);
            this.templateName.Size = new System.Drawing.Size(795, 22);
            this.templateName.TabIndex = 95;
            // 
            // stackPanel15
            // 
            this.tablePanelPublishAsTemplate.SetColumn(this.stackPanel15, 0);
            this.stackPanel15.Controls.Add(this.labelControl3);
            this.stackPanel15.Controls.Add(this.pictureEdit15);
            this.stackPanel15.Location = new System.Drawing.Point(2, 3);
            this.stackPanel15.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel15.Name = "stackPanel15";
            this.tablePanelPublishAsTemplate.SetRow(this.stackPanel15, 0);
            this.stackPanel15.Size = new System.Drawing.Size(204, 26);
            this.stackPanel15.TabIndex = 94;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl3.Appearance.Options.UseForeColor = true;
            this.labelControl3.Location = new System.Drawing.Point(2, 5);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(96, 16);
            this.labelControl3.TabIndex = 61;
            this.labelControl3.Text = "Template Name:";
            this.labelControl3.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // layoutControlPage5
            // 
            this.layoutControlPage5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlPage5.GroupBordersVisible = false;
            this.layoutControlPage5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
            this.layoutControlPage5.Name = "Root";
            this.layoutControlPage5.Size = new System.Drawing.Size(1011, 700);
            this.layoutControlPage5.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.tablePanel29;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(1011, 68);
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.tablePanelPublishAsTemplate;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 68);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Size = new System.Drawing.Size(1011, 37);
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.tablePanelPublishAsPackage;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 105);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(1011, 90);
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.tablePanel25;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 195);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(1011, 41);
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.tablePanel26;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 236);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(1011, 306);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.tablePanel27;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 542);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(1011, 158);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // stackPanel1
            // 
            this.tablePanelPublishAsPackage.SetColumn(this.stackPanel1, 0);
            this.stackPanel1.Controls.Add(this.labelControl1);
            this.stackPanel1.Controls.Add(this.pictureEdit1);
            this.stackPanel1.Location = new System.Drawing.Point(2, 55);
            this.stackPanel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel1.Name = "stackPanel1";
            this.tablePanelPublishAsPackage.SetRow(this.stackPanel1, 1);
            this.stackPanel1.Size = new System.Drawing.Size(203, 25);
            this.stackPanel1.TabIndex = 95;
            this.stackPanel1.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new System.Drawing.Point(2, 4);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(126, 16);
            this.labelControl1.TabIndex = 61;
            this.labelControl1.Text = "Manage Assignments:";
            this.labelControl1.ToolTip = "Select yes to Manage Assignments of Intune for publishing Welrotec package";
            // 
            // radioGroupManageAssignment
            // 
            this.tablePanelPublishAsPackage.SetColumn(this.radioGroupManageAssignment, 1);
            this.radioGroupManageAssignment.Location = new System.Drawing.Point(210, 52);
            this.radioGroupManageAssignment.Name = "radioGroupManageAssignment";
            this.radioGroupManageAssignment.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupManageAssignment.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Yes"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "No")});
            this.tablePanelPublishAsPackage.SetRow(this.radioGroupManageAssignment, 1);
            this.radioGroupManageAssignment.Size = new System.Drawing.Size(402, 31);
            this.radioGroupManageAssignment.TabIndex = 100;
            this.radioGroupManageAssignment.Visible = false;
            this.radioGroupManageAssignment.SelectedIndexChanged += new System.EventHandler(this.radioGroupManageAssignment_SelectedIndexChanged);
            // 
            // pictureEdit18
            // 
            this.pictureEdit18.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit18.Location = new System.Drawing.Point(117, 0);
            this.pictureEdit18.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit18.Name = "pictureEdit18";
            this.pictureEdit18.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit18.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit18.Properties.InitialImageOptions.Image")));
            this.pictureEdit18.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit18.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit18.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit18.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit18.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit18.TabIndex = 90;
            this.pictureEdit18.ToolTip = "Select configured connection for publishing Welrotec package.\r\nMixed selection of Intune and ConfigMgr is not allowed when 'Manage Assignments/Deployments' set to Yes.";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit1.Location = new System.Drawing.Point(130, 0);
            this.pictureEdit1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit1.Properties.InitialImageOptions.Image")));
            this.pictureEdit1.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit1.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit1.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit1.TabIndex = 90;
            this.pictureEdit1.ToolTip = "Select yes to Manage Assignments of Intune for publishing Welrotec package";
            // 
            // pictureEditPublishPackageUsing
            // 
            this.pictureEditPublishPackageUsing.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEditPublishPackageUsing.Location = new System.Drawing.Point(134, 1);
            this.pictureEditPublishPackageUsing.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEditPublishPackageUsing.Name = "pictureEditPublishPackageUsing";
            this.pictureEditPublishPackageUsing.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditPublishPackageUsing.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEditPublishPackageUsing.Properties.InitialImageOptions.Image")));
            this.pictureEditPublishPackageUsing.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEditPublishPackageUsing.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditPublishPackageUsing.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEditPublishPackageUsing.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEditPublishPackageUsing.Size = new System.Drawing.Size(22, 24);
            this.pictureEditPublishPackageUsing.TabIndex = 90;
            this.pictureEditPublishPackageUsing.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // pictureEdit15
            // 
            this.pictureEdit15.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit15.Location = new System.Drawing.Point(100, 1);
            this.pictureEdit15.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit15.Name = "pictureEdit15";
            this.pictureEdit15.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit15.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit15.Properties.InitialImageOptions.Image")));
            this.pictureEdit15.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit15.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit15.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit15.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit15.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit15.TabIndex = 90;
            this.pictureEdit15.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // PackageConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl5);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "PackageConnectionControl";
            this.Size = new System.Drawing.Size(1011, 700);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).EndInit();
            this.layoutControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel27)).EndInit();
            this.tablePanel27.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelPublishAsPackage)).EndInit();
            this.tablePanelPublishAsPackage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel19)).EndInit();
            this.stackPanel19.ResumeLayout(false);
            this.stackPanel19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).EndInit();
            this.tablePanel26.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).EndInit();
            this.tablePanel25.ResumeLayout(false);
            this.tablePanel25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel29)).EndInit();
            this.tablePanel29.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPublishPackage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel18)).EndInit();
            this.stackPanel18.ResumeLayout(false);
            this.stackPanel18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelPublishAsTemplate)).EndInit();
            this.tablePanelPublishAsTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.templateName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel15)).EndInit();
            this.stackPanel15.ResumeLayout(false);
            this.stackPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).EndInit();
            this.stackPanel1.ResumeLayout(false);
            this.stackPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupManageAssignment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPublishPackageUsing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit15.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.Utils.Layout.TablePanel tablePanel27;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.SimpleButton buttonPublish;
        private DevExpress.Utils.Layout.TablePanel tablePanelPublishAsPackage;
        private DevExpress.Utils.Layout.StackPanel stackPanel19;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.PictureEdit pictureEdit18;
        private DevExpress.Utils.Layout.TablePanel tablePanel26;
        private DevExpress.XtraRichEdit.RichEditControl richEditProgressControl;
        private DevExpress.Utils.Layout.TablePanel tablePanel25;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.Utils.Layout.TablePanel tablePanel29;
        private DevExpress.XtraEditors.RadioGroup radioGroupPublishPackage;
        private DevExpress.Utils.Layout.StackPanel stackPanel18;
        private DevExpress.XtraEditors.LabelControl labelControlPublishPackageUsing;
        private DevExpress.XtraEditors.PictureEdit pictureEditPublishPackageUsing;
        private DevExpress.Utils.Layout.TablePanel tablePanelPublishAsTemplate;
        private DevExpress.XtraEditors.TextEdit templateName;
        private DevExpress.Utils.Layout.StackPanel stackPanel15;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PictureEdit pictureEdit15;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlPage5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxConnections;
        private DevExpress.Utils.Layout.StackPanel stackPanel1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.RadioGroup radioGroupManageAssignment;
    }
}
