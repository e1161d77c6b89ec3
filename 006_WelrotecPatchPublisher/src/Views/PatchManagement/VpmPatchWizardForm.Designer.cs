namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmPatchWizardForm));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.vpmPatchWizard = new DevExpress.XtraWizard.WizardControl();
            this.wizardPageConfiguration = new DevExpress.XtraWizard.WizardPage();
            this.tablePanel3 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel15 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel5 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit5 = new DevExpress.XtraEditors.PictureEdit();
            this.customNaming = new DevExpress.XtraEditors.CheckEdit();
            this.tablePanel12 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel1 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.packageName = new DevExpress.XtraEditors.TextEdit();
            this.tablePanel14 = new DevExpress.Utils.Layout.TablePanel();
            this.reference = new DevExpress.XtraEditors.TextEdit();
            this.stackPanel3 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit3 = new DevExpress.XtraEditors.PictureEdit();
            this.tablePanel13 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel2 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.description = new DevExpress.XtraEditors.MemoEdit();
            this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.tablePanel9 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel6 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel10 = new DevExpress.Utils.Layout.TablePanel();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.simpleButtonBuild = new DevExpress.XtraEditors.SimpleButton();
            this.tablePanel8 = new DevExpress.Utils.Layout.TablePanel();
            this.connection_id = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.stackPanel15 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit15 = new DevExpress.XtraEditors.PictureEdit();
            this.richEditProgressControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.wizardPagePackageContents = new DevExpress.XtraWizard.WizardPage();
            this.tablePanel11 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel7 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit6 = new DevExpress.XtraEditors.PictureEdit();
            this.packageFiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewFilesToInclude = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tablePanel4 = new DevExpress.Utils.Layout.TablePanel();
            this.silentParams = new DevExpress.XtraEditors.TextEdit();
            this.stackPanel4 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit4 = new DevExpress.XtraEditors.PictureEdit();
            this.wizardPageRules = new DevExpress.XtraWizard.WizardPage();
            this.tablePanel6 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel25 = new DevExpress.Utils.Layout.TablePanel();
            this.doNotIncludeBinary = new DevExpress.XtraEditors.CheckEdit();
            this.tablePanel20 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel11 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit11 = new DevExpress.XtraEditors.PictureEdit();
            this.systemApplicability = new DevExpress.XtraEditors.RadioGroup();
            this.tablePanel24 = new DevExpress.Utils.Layout.TablePanel();
            this.doNotIncludePaths = new DevExpress.XtraEditors.CheckEdit();
            this.stackPanel14 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit14 = new DevExpress.XtraEditors.PictureEdit();
            this.tablePanel21 = new DevExpress.Utils.Layout.TablePanel();
            this.languages = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.stackPanel13 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit13 = new DevExpress.XtraEditors.PictureEdit();
            this.tablePanel22 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel12 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit12 = new DevExpress.XtraEditors.PictureEdit();
            this.rebootRequired = new DevExpress.XtraEditors.CheckEdit();
            this.tablePanel23 = new DevExpress.Utils.Layout.TablePanel();
            this.onlyLanguages = new DevExpress.XtraEditors.CheckEdit();
            this.wizardPagePaths = new DevExpress.XtraWizard.WizardPage();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel8 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanel19 = new DevExpress.Utils.Layout.TablePanel();
            this.checkEditShowRelevantPath = new DevExpress.XtraEditors.CheckEdit();
            this.buttonAddPath = new DevExpress.XtraEditors.SimpleButton();
            this.buttonImportPaths = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditShowAdvancedOptions = new DevExpress.XtraEditors.CheckEdit();
            this.stackPanel16 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit16 = new DevExpress.XtraEditors.PictureEdit();
            this.applicabilityPaths = new DevExpress.XtraGrid.GridControl();
            this.gridViewFilePathDef = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnAdvancedOptions = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tablePanel18 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel17 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.secureVersion = new DevExpress.XtraEditors.TextEdit();
            this.tablePanel16 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel9 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit9 = new DevExpress.XtraEditors.PictureEdit();
            this.alwaysInstallable = new DevExpress.XtraEditors.CheckEdit();
            this.tablePanel17 = new DevExpress.Utils.Layout.TablePanel();
            this.stackPanel10 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit10 = new DevExpress.XtraEditors.PictureEdit();
            this.minVersion = new DevExpress.XtraEditors.TextEdit();
            this.wizardPageConnectionDetails = new DevExpress.XtraWizard.WizardPage();
            this.tablePanel2 = new DevExpress.Utils.Layout.TablePanel();
            this.tablePanel7 = new DevExpress.Utils.Layout.TablePanel();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.tablePanel26 = new DevExpress.Utils.Layout.TablePanel();
            this.radioGroupManageAssignment = new DevExpress.XtraEditors.RadioGroup();
            this.stackPanel21 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit17 = new DevExpress.XtraEditors.PictureEdit();
            this.checkedComboBoxConnections = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.stackPanel20 = new DevExpress.Utils.Layout.StackPanel();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit8 = new DevExpress.XtraEditors.PictureEdit();
            this.wizardPageManageAssignments = new DevExpress.XtraWizard.WizardPage();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.propertyInstall = new System.Windows.Forms.PropertyGrid();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.tablePanel5 = new DevExpress.Utils.Layout.TablePanel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.patchWizarditem = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.checkedComboBoxEdit2 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.stackPanel19 = new DevExpress.Utils.Layout.StackPanel();
            this.pictureEdit7 = new DevExpress.XtraEditors.PictureEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.checkedComboBoxEdit1 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.vpmPatchWizard)).BeginInit();
            this.vpmPatchWizard.SuspendLayout();
            this.wizardPageConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel3)).BeginInit();
            this.tablePanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel15)).BeginInit();
            this.tablePanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel5)).BeginInit();
            this.stackPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customNaming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel12)).BeginInit();
            this.tablePanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).BeginInit();
            this.stackPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel14)).BeginInit();
            this.tablePanel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reference.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel3)).BeginInit();
            this.stackPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel13)).BeginInit();
            this.tablePanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel2)).BeginInit();
            this.stackPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.description.Properties)).BeginInit();
            this.completionWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel9)).BeginInit();
            this.tablePanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel6)).BeginInit();
            this.stackPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel10)).BeginInit();
            this.tablePanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel8)).BeginInit();
            this.tablePanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connection_id.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel15)).BeginInit();
            this.stackPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit15.Properties)).BeginInit();
            this.wizardPagePackageContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel11)).BeginInit();
            this.tablePanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel7)).BeginInit();
            this.stackPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilesToInclude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel4)).BeginInit();
            this.tablePanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.silentParams.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel4)).BeginInit();
            this.stackPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit4.Properties)).BeginInit();
            this.wizardPageRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel6)).BeginInit();
            this.tablePanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).BeginInit();
            this.tablePanel25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doNotIncludeBinary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel20)).BeginInit();
            this.tablePanel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel11)).BeginInit();
            this.stackPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemApplicability.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel24)).BeginInit();
            this.tablePanel24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doNotIncludePaths.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel14)).BeginInit();
            this.stackPanel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel21)).BeginInit();
            this.tablePanel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.languages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel13)).BeginInit();
            this.stackPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel22)).BeginInit();
            this.tablePanel22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel12)).BeginInit();
            this.stackPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rebootRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel23)).BeginInit();
            this.tablePanel23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onlyLanguages.Properties)).BeginInit();
            this.wizardPagePaths.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel8)).BeginInit();
            this.stackPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel19)).BeginInit();
            this.tablePanel19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowRelevantPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowAdvancedOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel16)).BeginInit();
            this.stackPanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicabilityPaths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilePathDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel18)).BeginInit();
            this.tablePanel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel17)).BeginInit();
            this.stackPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secureVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel16)).BeginInit();
            this.tablePanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel9)).BeginInit();
            this.stackPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alwaysInstallable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel17)).BeginInit();
            this.tablePanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel10)).BeginInit();
            this.stackPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVersion.Properties)).BeginInit();
            this.wizardPageConnectionDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel2)).BeginInit();
            this.tablePanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel7)).BeginInit();
            this.tablePanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).BeginInit();
            this.tablePanel26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupManageAssignment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel21)).BeginInit();
            this.stackPanel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel20)).BeginInit();
            this.stackPanel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpsPatchWizardFormlayoutControl1ConvertedLayout)).BeginInit();
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patchWizarditem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // vpmPatchWizard
            // 
            this.vpmPatchWizard.AllowAutoScaling = DevExpress.Utils.DefaultBoolean.False;
            this.vpmPatchWizard.Controls.Add(this.wizardPageConfiguration);
            this.vpmPatchWizard.Controls.Add(this.completionWizardPage);
            this.vpmPatchWizard.Controls.Add(this.wizardPagePackageContents);
            this.vpmPatchWizard.Controls.Add(this.wizardPageRules);
            this.vpmPatchWizard.Controls.Add(this.wizardPagePaths);
            this.vpmPatchWizard.Controls.Add(this.wizardPageConnectionDetails);
            this.vpmPatchWizard.Controls.Add(this.wizardPageManageAssignments);
            this.vpmPatchWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpmPatchWizard.Name = "vpmPatchWizard";
            this.vpmPatchWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wizardPageConfiguration,
            this.wizardPagePackageContents,
            this.wizardPagePaths,
            this.wizardPageRules,
            this.wizardPageConnectionDetails,
            this.wizardPageManageAssignments,
            this.completionWizardPage});
            this.vpmPatchWizard.Size = new System.Drawing.Size(1079, 870);
            this.vpmPatchWizard.Text = "Create Patch Wizard";
            this.vpmPatchWizard.UseCancelButton = false;
            this.vpmPatchWizard.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.vpmPatchWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.PatchWizard_SelectedPageChanging);
            this.vpmPatchWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.SpsPatchWizard_CancelClick);
            // 
            // wizardPageConfiguration
            // 
            this.wizardPageConfiguration.Controls.Add(this.tablePanel3);
            this.wizardPageConfiguration.Name = "wizardPageConfiguration";
            this.wizardPageConfiguration.Size = new System.Drawing.Size(1005, 659);
            this.wizardPageConfiguration.Text = "Package Configuration";
            // 
            // tablePanel3
            // 
            this.tablePanel3.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 48.2F)});
            this.tablePanel3.Controls.Add(this.tablePanel15);
            this.tablePanel3.Controls.Add(this.tablePanel12);
            this.tablePanel3.Controls.Add(this.tablePanel14);
            this.tablePanel3.Controls.Add(this.tablePanel13);
            this.tablePanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablePanel3.Location = new System.Drawing.Point(0, 0);
            this.tablePanel3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel3.Name = "tablePanel3";
            this.tablePanel3.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 70F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8F)});
            this.tablePanel3.Size = new System.Drawing.Size(1005, 512);
            this.tablePanel3.TabIndex = 93;
            // 
            // tablePanel15
            // 
            this.tablePanel3.SetColumn(this.tablePanel15, 0);
            this.tablePanel15.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel15.Controls.Add(this.stackPanel5);
            this.tablePanel15.Controls.Add(this.customNaming);
            this.tablePanel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel15.Location = new System.Drawing.Point(2, 472);
            this.tablePanel15.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel15.Name = "tablePanel15";
            this.tablePanel3.SetRow(this.tablePanel15, 3);
            this.tablePanel15.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel15.Size = new System.Drawing.Size(1001, 37);
            this.tablePanel15.TabIndex = 96;
            // 
            // stackPanel5
            // 
            this.tablePanel15.SetColumn(this.stackPanel5, 0);
            this.stackPanel5.Controls.Add(this.labelControl4);
            this.stackPanel5.Controls.Add(this.pictureEdit5);
            this.stackPanel5.Location = new System.Drawing.Point(2, 6);
            this.stackPanel5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel5.Name = "stackPanel5";
            this.tablePanel15.SetRow(this.stackPanel5, 0);
            this.stackPanel5.Size = new System.Drawing.Size(203, 25);
            this.stackPanel5.TabIndex = 91;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl4.Appearance.Options.UseForeColor = true;
            this.labelControl4.Location = new System.Drawing.Point(2, 4);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(166, 16);
            this.labelControl4.TabIndex = 61;
            this.labelControl4.Text = "Use Welrotec Custom Naming:";
            this.labelControl4.ToolTip = resources.GetString("labelControl4.ToolTip");
            // 
            // pictureEdit5
            // 
            this.pictureEdit5.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit5.Location = new System.Drawing.Point(170, 0);
            this.pictureEdit5.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit5.Name = "pictureEdit5";
            this.pictureEdit5.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit5.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit5.Properties.InitialImageOptions.Image")));
            this.pictureEdit5.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit5.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit5.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit5.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit5.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit5.TabIndex = 90;
            this.pictureEdit5.ToolTip = resources.GetString("pictureEdit5.ToolTip");
            // 
            // customNaming
            // 
            this.tablePanel15.SetColumn(this.customNaming, 1);
            this.customNaming.Location = new System.Drawing.Point(210, 6);
            this.customNaming.Name = "customNaming";
            this.customNaming.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customNaming.Properties.Appearance.Options.UseFont = true;
            this.customNaming.Properties.Caption = "";
            this.tablePanel15.SetRow(this.customNaming, 0);
            this.customNaming.Size = new System.Drawing.Size(788, 24);
            this.customNaming.TabIndex = 59;
            // 
            // tablePanel12
            // 
            this.tablePanel3.SetColumn(this.tablePanel12, 0);
            this.tablePanel12.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel12.Controls.Add(this.stackPanel1);
            this.tablePanel12.Controls.Add(this.packageName);
            this.tablePanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel12.Location = new System.Drawing.Point(2, 3);
            this.tablePanel12.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel12.Name = "tablePanel12";
            this.tablePanel3.SetRow(this.tablePanel12, 0);
            this.tablePanel12.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26F)});
            this.tablePanel12.Size = new System.Drawing.Size(1001, 38);
            this.tablePanel12.TabIndex = 94;
            // 
            // stackPanel1
            // 
            this.tablePanel12.SetColumn(this.stackPanel1, 0);
            this.stackPanel1.Controls.Add(this.labelControl26);
            this.stackPanel1.Controls.Add(this.pictureEdit1);
            this.stackPanel1.Location = new System.Drawing.Point(2, 4);
            this.stackPanel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel1.Name = "stackPanel1";
            this.tablePanel12.SetRow(this.stackPanel1, 0);
            this.stackPanel1.Size = new System.Drawing.Size(203, 29);
            this.stackPanel1.TabIndex = 89;
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl26.Appearance.Options.UseForeColor = true;
            this.labelControl26.Location = new System.Drawing.Point(2, 6);
            this.labelControl26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(89, 16);
            this.labelControl26.TabIndex = 61;
            this.labelControl26.Text = "Package Name:";
            this.labelControl26.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit1.Location = new System.Drawing.Point(93, 2);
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
            this.pictureEdit1.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // packageName
            // 
            this.packageName.AllowDrop = true;
            this.tablePanel12.SetColumn(this.packageName, 1);
            this.packageName.EditValue = "";
            this.packageName.Location = new System.Drawing.Point(210, 7);
            this.packageName.Name = "packageName";
            this.packageName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.packageName.Properties.Appearance.Options.UseFont = true;
            this.packageName.Properties.Tag = "packageName";
            this.tablePanel12.SetRow(this.packageName, 0);
            this.packageName.Size = new System.Drawing.Size(788, 24);
            this.packageName.TabIndex = 55;
            // 
            // tablePanel14
            // 
            this.tablePanel3.SetColumn(this.tablePanel14, 0);
            this.tablePanel14.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel14.Controls.Add(this.reference);
            this.tablePanel14.Controls.Add(this.stackPanel3);
            this.tablePanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel14.Location = new System.Drawing.Point(2, 428);
            this.tablePanel14.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel14.Name = "tablePanel14";
            this.tablePanel3.SetRow(this.tablePanel14, 2);
            this.tablePanel14.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel14.Size = new System.Drawing.Size(1001, 38);
            this.tablePanel14.TabIndex = 96;
            // 
            // reference
            // 
            this.tablePanel14.SetColumn(this.reference, 1);
            this.reference.Location = new System.Drawing.Point(210, 7);
            this.reference.Name = "reference";
            this.reference.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reference.Properties.Appearance.Options.UseFont = true;
            this.tablePanel14.SetRow(this.reference, 0);
            this.reference.Size = new System.Drawing.Size(788, 24);
            this.reference.TabIndex = 69;
            this.reference.Tag = "reference";
            // 
            // stackPanel3
            // 
            this.stackPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanel14.SetColumn(this.stackPanel3, 0);
            this.stackPanel3.Controls.Add(this.labelControl16);
            this.stackPanel3.Controls.Add(this.pictureEdit3);
            this.stackPanel3.Location = new System.Drawing.Point(2, 4);
            this.stackPanel3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel3.Name = "stackPanel3";
            this.tablePanel14.SetRow(this.stackPanel3, 0);
            this.stackPanel3.Size = new System.Drawing.Size(203, 29);
            this.stackPanel3.TabIndex = 92;
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl16.Appearance.Options.UseForeColor = true;
            this.labelControl16.Location = new System.Drawing.Point(2, 6);
            this.labelControl16.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(78, 16);
            this.labelControl16.TabIndex = 91;
            this.labelControl16.Text = "Reference Id:";
            this.labelControl16.ToolTip = "Here you can assign an Id to this package if desired.";
            // 
            // pictureEdit3
            // 
            this.pictureEdit3.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit3.Location = new System.Drawing.Point(82, 2);
            this.pictureEdit3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit3.Name = "pictureEdit3";
            this.pictureEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit3.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit3.Properties.InitialImageOptions.Image")));
            this.pictureEdit3.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit3.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit3.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit3.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit3.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit3.TabIndex = 92;
            this.pictureEdit3.ToolTip = "Here you can assign an Id to this package if desired.";
            // 
            // tablePanel13
            // 
            this.tablePanel3.SetColumn(this.tablePanel13, 0);
            this.tablePanel13.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel13.Controls.Add(this.stackPanel2);
            this.tablePanel13.Controls.Add(this.description);
            this.tablePanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel13.Location = new System.Drawing.Point(2, 47);
            this.tablePanel13.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel13.Name = "tablePanel13";
            this.tablePanel3.SetRow(this.tablePanel13, 1);
            this.tablePanel13.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel13.Size = new System.Drawing.Size(1001, 375);
            this.tablePanel13.TabIndex = 95;
            // 
            // stackPanel2
            // 
            this.stackPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanel13.SetColumn(this.stackPanel2, 0);
            this.stackPanel2.Controls.Add(this.labelControl9);
            this.stackPanel2.Controls.Add(this.pictureEdit2);
            this.stackPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.stackPanel2.Location = new System.Drawing.Point(2, 3);
            this.stackPanel2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel2.Name = "stackPanel2";
            this.tablePanel13.SetRow(this.stackPanel2, 0);
            this.stackPanel2.Size = new System.Drawing.Size(203, 29);
            this.stackPanel2.TabIndex = 91;
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl9.Appearance.Options.UseForeColor = true;
            this.labelControl9.Location = new System.Drawing.Point(2, 6);
            this.labelControl9.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(68, 16);
            this.labelControl9.TabIndex = 91;
            this.labelControl9.Text = "Description:";
            this.labelControl9.ToolTip = "Here you can give a description of the package. For example, what it does, the c" +
    "ontents, usage, etc.";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit2.Location = new System.Drawing.Point(72, 2);
            this.pictureEdit2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit2.Properties.InitialImageOptions.Image")));
            this.pictureEdit2.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit2.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit2.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit2.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit2.TabIndex = 91;
            this.pictureEdit2.ToolTip = "Here you can give a description of the package. For example, what it does, the c" +
    "ontents, usage, etc.";
            // 
            // description
            // 
            this.tablePanel13.SetColumn(this.description, 1);
            this.description.EditValue = "";
            this.description.Location = new System.Drawing.Point(210, 3);
            this.description.Name = "description";
            this.description.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.description.Properties.Appearance.Options.UseFont = true;
            this.tablePanel13.SetRow(this.description, 0);
            this.description.Size = new System.Drawing.Size(788, 369);
            this.description.TabIndex = 48;
            this.description.Tag = "description";
            // 
            // completionWizardPage
            // 
            this.completionWizardPage.AllowFinish = false;
            this.completionWizardPage.Controls.Add(this.tablePanel9);
            this.completionWizardPage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.completionWizardPage.Name = "completionWizardPage";
            this.completionWizardPage.Size = new System.Drawing.Size(1005, 659);
            // 
            // tablePanel9
            // 
            this.tablePanel9.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel9.Controls.Add(this.stackPanel6);
            this.tablePanel9.Controls.Add(this.tablePanel10);
            this.tablePanel9.Controls.Add(this.tablePanel8);
            this.tablePanel9.Controls.Add(this.richEditProgressControl);
            this.tablePanel9.Location = new System.Drawing.Point(0, 0);
            this.tablePanel9.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel9.Name = "tablePanel9";
            this.tablePanel9.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50.75F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 42F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 663.92F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 140F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel9.Size = new System.Drawing.Size(1005, 659);
            this.tablePanel9.TabIndex = 96;
            // 
            // stackPanel6
            // 
            this.tablePanel9.SetColumn(this.stackPanel6, 0);
            this.stackPanel6.Controls.Add(this.labelControl8);
            this.stackPanel6.Location = new System.Drawing.Point(2, 39);
            this.stackPanel6.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel6.Name = "stackPanel6";
            this.tablePanel9.SetRow(this.stackPanel6, 1);
            this.stackPanel6.Size = new System.Drawing.Size(1001, 24);
            this.stackPanel6.TabIndex = 98;
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl8.Appearance.Options.UseForeColor = true;
            this.labelControl8.Location = new System.Drawing.Point(2, 4);
            this.labelControl8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(38, 16);
            this.labelControl8.TabIndex = 61;
            this.labelControl8.Text = "Output";
            this.labelControl8.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // tablePanel10
            // 
            this.tablePanel9.SetColumn(this.tablePanel10, 0);
            this.tablePanel10.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51.92F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8.08F)});
            this.tablePanel10.Controls.Add(this.progressBarControl);
            this.tablePanel10.Controls.Add(this.simpleButtonBuild);
            this.tablePanel10.Location = new System.Drawing.Point(2, 564);
            this.tablePanel10.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel10.Name = "tablePanel10";
            this.tablePanel9.SetRow(this.tablePanel10, 3);
            this.tablePanel10.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel10.Size = new System.Drawing.Size(1001, 41);
            this.tablePanel10.TabIndex = 97;
            // 
            // progressBarControl
            // 
            this.tablePanel10.SetColumn(this.progressBarControl, 0);
            this.progressBarControl.Location = new System.Drawing.Point(3, 9);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tablePanel10.SetRow(this.progressBarControl, 0);
            this.progressBarControl.Size = new System.Drawing.Size(860, 22);
            this.progressBarControl.TabIndex = 66;
            // 
            // simpleButtonBuild
            // 
            this.simpleButtonBuild.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonBuild.Appearance.Options.UseFont = true;
            this.tablePanel10.SetColumn(this.simpleButtonBuild, 1);
            this.simpleButtonBuild.Location = new System.Drawing.Point(869, 5);
            this.simpleButtonBuild.Name = "simpleButtonBuild";
            this.tablePanel10.SetRow(this.simpleButtonBuild, 0);
            this.simpleButtonBuild.Size = new System.Drawing.Size(129, 31);
            this.simpleButtonBuild.TabIndex = 67;
            this.simpleButtonBuild.Text = "&Add to Publish";
            this.simpleButtonBuild.Click += new System.EventHandler(this.PublishButton_Click);
            // 
            // tablePanel8
            // 
            this.tablePanel9.SetColumn(this.tablePanel8, 0);
            this.tablePanel8.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 23.45F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 46.15F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 43.4F)});
            this.tablePanel8.Controls.Add(this.connection_id);
            this.tablePanel8.Controls.Add(this.stackPanel15);
            this.tablePanel8.Location = new System.Drawing.Point(2, 3);
            this.tablePanel8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel8.Name = "tablePanel8";
            this.tablePanel9.SetRow(this.tablePanel8, 0);
            this.tablePanel8.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel8.Size = new System.Drawing.Size(1001, 30);
            this.tablePanel8.TabIndex = 95;
            this.tablePanel8.Visible = false;
            // 
            // connection_id
            // 
            this.tablePanel8.SetColumn(this.connection_id, 1);
            this.connection_id.Location = new System.Drawing.Point(211, 3);
            this.connection_id.Name = "connection_id";
            this.connection_id.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.connection_id.Properties.DisplayMember = "ConnectionName";
            this.connection_id.Properties.ValueMember = "ConnectionId";
            this.tablePanel8.SetRow(this.connection_id, 0);
            this.connection_id.Size = new System.Drawing.Size(403, 22);
            this.connection_id.TabIndex = 95;
            // 
            // stackPanel15
            // 
            this.tablePanel8.SetColumn(this.stackPanel15, 0);
            this.stackPanel15.Controls.Add(this.labelControl3);
            this.stackPanel15.Controls.Add(this.pictureEdit15);
            this.stackPanel15.Location = new System.Drawing.Point(2, 3);
            this.stackPanel15.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel15.Name = "stackPanel15";
            this.tablePanel8.SetRow(this.stackPanel15, 0);
            this.stackPanel15.Size = new System.Drawing.Size(204, 19);
            this.stackPanel15.TabIndex = 94;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl3.Appearance.Options.UseForeColor = true;
            this.labelControl3.Location = new System.Drawing.Point(2, 1);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(113, 16);
            this.labelControl3.TabIndex = 61;
            this.labelControl3.Text = "Select Connections:";
            this.labelControl3.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // pictureEdit15
            // 
            this.pictureEdit15.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit15.Location = new System.Drawing.Point(117, -2);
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
            // richEditProgressControl
            // 
            this.richEditProgressControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditProgressControl.Appearance.Text.Font = new System.Drawing.Font("Tahoma", 7.9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richEditProgressControl.Appearance.Text.Options.UseFont = true;
            this.tablePanel9.SetColumn(this.richEditProgressControl, 0);
            this.richEditProgressControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditProgressControl.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.richEditProgressControl.Location = new System.Drawing.Point(3, 69);
            this.richEditProgressControl.Name = "richEditProgressControl";
            this.tablePanel9.SetRow(this.richEditProgressControl, 2);
            this.richEditProgressControl.Size = new System.Drawing.Size(999, 463);
            this.richEditProgressControl.TabIndex = 68;
            // 
            // wizardPagePackageContents
            // 
            this.wizardPagePackageContents.Controls.Add(this.tablePanel11);
            this.wizardPagePackageContents.DescriptionText = "File paths we will use to determine if the application should be installed:";
            this.wizardPagePackageContents.Name = "wizardPagePackageContents";
            this.wizardPagePackageContents.Size = new System.Drawing.Size(1005, 659);
            this.wizardPagePackageContents.Text = "Package Contents";
            // 
            // tablePanel11
            // 
            this.tablePanel11.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel11.Controls.Add(this.stackPanel7);
            this.tablePanel11.Controls.Add(this.packageFiles);
            this.tablePanel11.Controls.Add(this.tablePanel4);
            this.tablePanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel11.Location = new System.Drawing.Point(0, 0);
            this.tablePanel11.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel11.Name = "tablePanel11";
            this.tablePanel11.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 12F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 12F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 200F)});
            this.tablePanel11.Size = new System.Drawing.Size(1005, 659);
            this.tablePanel11.TabIndex = 95;
            // 
            // stackPanel7
            // 
            this.tablePanel11.SetColumn(this.stackPanel7, 0);
            this.stackPanel7.Controls.Add(this.labelControl15);
            this.stackPanel7.Controls.Add(this.pictureEdit6);
            this.stackPanel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stackPanel7.Location = new System.Drawing.Point(2, 38);
            this.stackPanel7.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel7.Name = "stackPanel7";
            this.tablePanel11.SetRow(this.stackPanel7, 1);
            this.stackPanel7.Size = new System.Drawing.Size(1001, 29);
            this.stackPanel7.TabIndex = 95;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl15.Appearance.Options.UseForeColor = true;
            this.labelControl15.Location = new System.Drawing.Point(2, 6);
            this.labelControl15.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(89, 16);
            this.labelControl15.TabIndex = 61;
            this.labelControl15.Text = "File To Include:";
            this.labelControl15.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // pictureEdit6
            // 
            this.pictureEdit6.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit6.Location = new System.Drawing.Point(93, 2);
            this.pictureEdit6.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit6.Name = "pictureEdit6";
            this.pictureEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit6.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit6.Properties.InitialImageOptions.Image")));
            this.pictureEdit6.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit6.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit6.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit6.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit6.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit6.TabIndex = 90;
            this.pictureEdit6.ToolTip = resources.GetString("pictureEdit6.ToolTip");
            // 
            // packageFiles
            // 
            this.tablePanel11.SetColumn(this.packageFiles, 0);
            this.packageFiles.Location = new System.Drawing.Point(3, 73);
            this.packageFiles.MainView = this.gridViewFilesToInclude;
            this.packageFiles.Name = "packageFiles";
            this.tablePanel11.SetRow(this.packageFiles, 2);
            this.packageFiles.Size = new System.Drawing.Size(999, 583);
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
            this.gridViewFilesToInclude.OptionsBehavior.Editable = false;
            this.gridViewFilesToInclude.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewFilesToInclude.OptionsFind.ShowSearchNavButtons = false;
            this.gridViewFilesToInclude.OptionsSelection.CheckBoxSelectorField = " ";
            this.gridViewFilesToInclude.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewFilesToInclude.OptionsView.ShowDetailButtons = false;
            this.gridViewFilesToInclude.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewFilesToInclude.OptionsView.ShowGroupPanel = false;
            this.gridViewFilesToInclude.OptionsView.ShowIndicator = false;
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
            this.gridColumnStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 1;
            this.gridColumnStatus.Width = 247;
            // 
            // tablePanel4
            // 
            this.tablePanel11.SetColumn(this.tablePanel4, 0);
            this.tablePanel4.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel4.Controls.Add(this.silentParams);
            this.tablePanel4.Controls.Add(this.stackPanel4);
            this.tablePanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tablePanel4.Location = new System.Drawing.Point(2, 3);
            this.tablePanel4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel4.Name = "tablePanel4";
            this.tablePanel11.SetRow(this.tablePanel4, 0);
            this.tablePanel4.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel4.Size = new System.Drawing.Size(1001, 29);
            this.tablePanel4.TabIndex = 94;
            // 
            // silentParams
            // 
            this.silentParams.AllowDrop = true;
            this.tablePanel4.SetColumn(this.silentParams, 1);
            this.silentParams.Location = new System.Drawing.Point(210, 3);
            this.silentParams.Name = "silentParams";
            this.silentParams.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.silentParams.Properties.Appearance.Options.UseFont = true;
            this.silentParams.Properties.Tag = "packageName";
            this.tablePanel4.SetRow(this.silentParams, 0);
            this.silentParams.Size = new System.Drawing.Size(788, 23);
            this.silentParams.TabIndex = 92;
            // 
            // stackPanel4
            // 
            this.tablePanel4.SetColumn(this.stackPanel4, 0);
            this.stackPanel4.Controls.Add(this.labelControl6);
            this.stackPanel4.Controls.Add(this.pictureEdit4);
            this.stackPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.stackPanel4.Location = new System.Drawing.Point(2, 3);
            this.stackPanel4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel4.Name = "stackPanel4";
            this.tablePanel4.SetRow(this.stackPanel4, 0);
            this.stackPanel4.Size = new System.Drawing.Size(203, 23);
            this.stackPanel4.TabIndex = 93;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl6.Appearance.Options.UseForeColor = true;
            this.labelControl6.Location = new System.Drawing.Point(2, 3);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(107, 16);
            this.labelControl6.TabIndex = 61;
            this.labelControl6.Text = "Silent Parameters:";
            this.labelControl6.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // pictureEdit4
            // 
            this.pictureEdit4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureEdit4.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit4.Location = new System.Drawing.Point(111, 0);
            this.pictureEdit4.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit4.Name = "pictureEdit4";
            this.pictureEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit4.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit4.Properties.InitialImageOptions.Image")));
            this.pictureEdit4.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit4.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit4.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit4.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit4.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit4.TabIndex = 90;
            this.pictureEdit4.ToolTip = "The package will be created with the following name. Choose a new name if desire" +
    "d.";
            // 
            // wizardPageRules
            // 
            this.wizardPageRules.Controls.Add(this.tablePanel6);
            this.wizardPageRules.Name = "wizardPageRules";
            this.wizardPageRules.Size = new System.Drawing.Size(1005, 659);
            this.wizardPageRules.Text = "Applicability Criteria - Rules";
            // 
            // tablePanel6
            // 
            this.tablePanel6.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 49.05F)});
            this.tablePanel6.Controls.Add(this.tablePanel25);
            this.tablePanel6.Controls.Add(this.tablePanel20);
            this.tablePanel6.Controls.Add(this.tablePanel24);
            this.tablePanel6.Controls.Add(this.tablePanel21);
            this.tablePanel6.Controls.Add(this.tablePanel22);
            this.tablePanel6.Controls.Add(this.tablePanel23);
            this.tablePanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel6.Location = new System.Drawing.Point(0, 0);
            this.tablePanel6.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel6.Name = "tablePanel6";
            this.tablePanel6.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 25F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 150F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F)});
            this.tablePanel6.Size = new System.Drawing.Size(1005, 659);
            this.tablePanel6.TabIndex = 100;
            // 
            // tablePanel25
            // 
            this.tablePanel6.SetColumn(this.tablePanel25, 0);
            this.tablePanel25.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel25.Controls.Add(this.doNotIncludeBinary);
            this.tablePanel25.Location = new System.Drawing.Point(2, 628);
            this.tablePanel25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel25.Name = "tablePanel25";
            this.tablePanel6.SetRow(this.tablePanel25, 5);
            this.tablePanel25.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel25.Size = new System.Drawing.Size(1001, 28);
            this.tablePanel25.TabIndex = 103;
            // 
            // doNotIncludeBinary
            // 
            this.tablePanel25.SetColumn(this.doNotIncludeBinary, 1);
            this.doNotIncludeBinary.Location = new System.Drawing.Point(209, 3);
            this.doNotIncludeBinary.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.doNotIncludeBinary.Name = "doNotIncludeBinary";
            this.doNotIncludeBinary.Properties.Caption = "Do not include package file(s) as binary in XML File";
            this.tablePanel25.SetRow(this.doNotIncludeBinary, 0);
            this.doNotIncludeBinary.Size = new System.Drawing.Size(790, 22);
            this.doNotIncludeBinary.TabIndex = 98;
            this.doNotIncludeBinary.Tag = "doNotIncludeBinary";
            // 
            // tablePanel20
            // 
            this.tablePanel6.SetColumn(this.tablePanel20, 0);
            this.tablePanel20.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel20.Controls.Add(this.stackPanel11);
            this.tablePanel20.Controls.Add(this.systemApplicability);
            this.tablePanel20.Location = new System.Drawing.Point(2, 3);
            this.tablePanel20.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel20.Name = "tablePanel20";
            this.tablePanel6.SetRow(this.tablePanel20, 0);
            this.tablePanel20.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel20.Size = new System.Drawing.Size(1001, 69);
            this.tablePanel20.TabIndex = 101;
            // 
            // stackPanel11
            // 
            this.tablePanel20.SetColumn(this.stackPanel11, 0);
            this.stackPanel11.Controls.Add(this.labelControl5);
            this.stackPanel11.Controls.Add(this.pictureEdit11);
            this.stackPanel11.Dock = System.Windows.Forms.DockStyle.Left;
            this.stackPanel11.Location = new System.Drawing.Point(2, 3);
            this.stackPanel11.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel11.Name = "stackPanel11";
            this.tablePanel20.SetRow(this.stackPanel11, 0);
            this.stackPanel11.Size = new System.Drawing.Size(203, 63);
            this.stackPanel11.TabIndex = 93;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl5.Appearance.Options.UseForeColor = true;
            this.labelControl5.Location = new System.Drawing.Point(2, 23);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(106, 16);
            this.labelControl5.TabIndex = 61;
            this.labelControl5.Text = "Apply Package To:";
            this.labelControl5.ToolTip = "Configure the system type(s) the package will be applied to.";
            // 
            // pictureEdit11
            // 
            this.pictureEdit11.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit11.Location = new System.Drawing.Point(110, 19);
            this.pictureEdit11.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit11.Name = "pictureEdit11";
            this.pictureEdit11.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit11.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit11.Properties.InitialImageOptions.Image")));
            this.pictureEdit11.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit11.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit11.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit11.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit11.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit11.TabIndex = 90;
            this.pictureEdit11.ToolTip = "Configure the system type(s) the package will be applied to.";
            // 
            // systemApplicability
            // 
            this.tablePanel20.SetColumn(this.systemApplicability, 1);
            this.systemApplicability.Dock = System.Windows.Forms.DockStyle.Left;
            this.systemApplicability.Location = new System.Drawing.Point(207, 3);
            this.systemApplicability.Margin = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.systemApplicability.Name = "systemApplicability";
            this.systemApplicability.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.systemApplicability.Properties.Columns = 1;
            this.systemApplicability.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("only32", "32-bit systems only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("only64", "64-bit systems only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("both32and64", "Both 32-bit and 64-bit systems")});
            this.tablePanel20.SetRow(this.systemApplicability, 0);
            this.systemApplicability.Size = new System.Drawing.Size(238, 63);
            this.systemApplicability.TabIndex = 99;
            this.systemApplicability.Tag = "systemApplicability";
            // 
            // tablePanel24
            // 
            this.tablePanel6.SetColumn(this.tablePanel24, 0);
            this.tablePanel24.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel24.Controls.Add(this.doNotIncludePaths);
            this.tablePanel24.Controls.Add(this.stackPanel14);
            this.tablePanel24.Location = new System.Drawing.Point(2, 595);
            this.tablePanel24.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel24.Name = "tablePanel24";
            this.tablePanel6.SetRow(this.tablePanel24, 4);
            this.tablePanel24.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel24.Size = new System.Drawing.Size(1001, 27);
            this.tablePanel24.TabIndex = 102;
            // 
            // doNotIncludePaths
            // 
            this.tablePanel24.SetColumn(this.doNotIncludePaths, 1);
            this.doNotIncludePaths.Location = new System.Drawing.Point(209, 3);
            this.doNotIncludePaths.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.doNotIncludePaths.Name = "doNotIncludePaths";
            this.doNotIncludePaths.Properties.Caption = "Do not include Step 3 Applicability Paths in XML File.";
            this.tablePanel24.SetRow(this.doNotIncludePaths, 0);
            this.doNotIncludePaths.Size = new System.Drawing.Size(790, 21);
            this.doNotIncludePaths.TabIndex = 97;
            this.doNotIncludePaths.Tag = "doNotIncludePaths";
            // 
            // stackPanel14
            // 
            this.tablePanel24.SetColumn(this.stackPanel14, 0);
            this.stackPanel14.Controls.Add(this.labelControl27);
            this.stackPanel14.Controls.Add(this.pictureEdit14);
            this.stackPanel14.Location = new System.Drawing.Point(2, 3);
            this.stackPanel14.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel14.Name = "stackPanel14";
            this.tablePanel24.SetRow(this.stackPanel14, 0);
            this.stackPanel14.Size = new System.Drawing.Size(203, 21);
            this.stackPanel14.TabIndex = 93;
            // 
            // labelControl27
            // 
            this.labelControl27.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl27.Appearance.Options.UseForeColor = true;
            this.labelControl27.Location = new System.Drawing.Point(2, 2);
            this.labelControl27.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(113, 16);
            this.labelControl27.TabIndex = 61;
            this.labelControl27.Text = "Export Patch Script:";
            this.labelControl27.ToolTip = resources.GetString("labelControl27.ToolTip");
            // 
            // pictureEdit14
            // 
            this.pictureEdit14.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit14.Location = new System.Drawing.Point(117, -1);
            this.pictureEdit14.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit14.Name = "pictureEdit14";
            this.pictureEdit14.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit14.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit14.Properties.InitialImageOptions.Image")));
            this.pictureEdit14.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit14.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit14.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit14.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit14.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit14.TabIndex = 90;
            this.pictureEdit14.ToolTip = resources.GetString("pictureEdit14.ToolTip");
            // 
            // tablePanel21
            // 
            this.tablePanel6.SetColumn(this.tablePanel21, 0);
            this.tablePanel21.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51F)});
            this.tablePanel21.Controls.Add(this.languages);
            this.tablePanel21.Controls.Add(this.stackPanel13);
            this.tablePanel21.Location = new System.Drawing.Point(2, 144);
            this.tablePanel21.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel21.Name = "tablePanel21";
            this.tablePanel6.SetRow(this.tablePanel21, 3);
            this.tablePanel21.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel21.Size = new System.Drawing.Size(1001, 445);
            this.tablePanel21.TabIndex = 102;
            // 
            // languages
            // 
            this.languages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.languages.CheckOnClick = true;
            this.tablePanel21.SetColumn(this.languages, 1);
            this.languages.Location = new System.Drawing.Point(205, 3);
            this.languages.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.languages.Name = "languages";
            this.tablePanel21.SetRow(this.languages, 0);
            this.languages.Size = new System.Drawing.Size(794, 439);
            this.languages.TabIndex = 0;
            this.languages.Tag = "languages";
            // 
            // stackPanel13
            // 
            this.tablePanel21.SetColumn(this.stackPanel13, 0);
            this.stackPanel13.Controls.Add(this.labelControl25);
            this.stackPanel13.Controls.Add(this.pictureEdit13);
            this.stackPanel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.stackPanel13.Location = new System.Drawing.Point(2, 3);
            this.stackPanel13.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel13.Name = "stackPanel13";
            this.tablePanel21.SetRow(this.stackPanel13, 0);
            this.stackPanel13.Size = new System.Drawing.Size(199, 29);
            this.stackPanel13.TabIndex = 93;
            // 
            // labelControl25
            // 
            this.labelControl25.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl25.Appearance.Options.UseForeColor = true;
            this.labelControl25.Location = new System.Drawing.Point(2, 6);
            this.labelControl25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(105, 16);
            this.labelControl25.TabIndex = 61;
            this.labelControl25.Text = "Select Languages:";
            this.labelControl25.ToolTip = "Configure package applicability rules based on language:";
            // 
            // pictureEdit13
            // 
            this.pictureEdit13.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit13.Location = new System.Drawing.Point(109, 2);
            this.pictureEdit13.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit13.Name = "pictureEdit13";
            this.pictureEdit13.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit13.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit13.Properties.InitialImageOptions.Image")));
            this.pictureEdit13.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit13.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit13.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit13.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit13.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit13.TabIndex = 90;
            this.pictureEdit13.ToolTip = "Configure package applicability rules based on language:";
            // 
            // tablePanel22
            // 
            this.tablePanel6.SetColumn(this.tablePanel22, 0);
            this.tablePanel22.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel22.Controls.Add(this.stackPanel12);
            this.tablePanel22.Controls.Add(this.rebootRequired);
            this.tablePanel22.Location = new System.Drawing.Point(2, 78);
            this.tablePanel22.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel22.Name = "tablePanel22";
            this.tablePanel6.SetRow(this.tablePanel22, 1);
            this.tablePanel22.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel22.Size = new System.Drawing.Size(1001, 27);
            this.tablePanel22.TabIndex = 102;
            // 
            // stackPanel12
            // 
            this.tablePanel22.SetColumn(this.stackPanel12, 0);
            this.stackPanel12.Controls.Add(this.labelControl18);
            this.stackPanel12.Controls.Add(this.pictureEdit12);
            this.stackPanel12.Dock = System.Windows.Forms.DockStyle.Left;
            this.stackPanel12.Location = new System.Drawing.Point(2, 3);
            this.stackPanel12.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel12.Name = "stackPanel12";
            this.tablePanel22.SetRow(this.stackPanel12, 0);
            this.stackPanel12.Size = new System.Drawing.Size(194, 21);
            this.stackPanel12.TabIndex = 93;
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl18.Appearance.Options.UseForeColor = true;
            this.labelControl18.Location = new System.Drawing.Point(2, 2);
            this.labelControl18.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(75, 16);
            this.labelControl18.TabIndex = 61;
            this.labelControl18.Text = "Special Rule:";
            this.labelControl18.ToolTip = "The following special rule is available to configure:";
            // 
            // pictureEdit12
            // 
            this.pictureEdit12.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit12.Location = new System.Drawing.Point(79, -1);
            this.pictureEdit12.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit12.Name = "pictureEdit12";
            this.pictureEdit12.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit12.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit12.Properties.InitialImageOptions.Image")));
            this.pictureEdit12.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit12.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit12.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit12.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit12.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit12.TabIndex = 90;
            this.pictureEdit12.ToolTip = "The following special rule is available to configure:";
            // 
            // rebootRequired
            // 
            this.tablePanel22.SetColumn(this.rebootRequired, 1);
            this.rebootRequired.Location = new System.Drawing.Point(209, 3);
            this.rebootRequired.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.rebootRequired.Name = "rebootRequired";
            this.rebootRequired.Properties.Caption = "Reboot is required after package has been installed.";
            this.tablePanel22.SetRow(this.rebootRequired, 0);
            this.rebootRequired.Size = new System.Drawing.Size(790, 21);
            this.rebootRequired.TabIndex = 94;
            this.rebootRequired.Tag = "rebootRequired";
            // 
            // tablePanel23
            // 
            this.tablePanel6.SetColumn(this.tablePanel23, 0);
            this.tablePanel23.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel23.Controls.Add(this.onlyLanguages);
            this.tablePanel23.Location = new System.Drawing.Point(2, 111);
            this.tablePanel23.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel23.Name = "tablePanel23";
            this.tablePanel6.SetRow(this.tablePanel23, 2);
            this.tablePanel23.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel23.Size = new System.Drawing.Size(1001, 27);
            this.tablePanel23.TabIndex = 102;
            // 
            // onlyLanguages
            // 
            this.tablePanel23.SetColumn(this.onlyLanguages, 1);
            this.onlyLanguages.Location = new System.Drawing.Point(209, 3);
            this.onlyLanguages.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.onlyLanguages.Name = "onlyLanguages";
            this.onlyLanguages.Properties.Caption = "Only make package applicable to computers with one of the selected languages.";
            this.tablePanel23.SetRow(this.onlyLanguages, 0);
            this.onlyLanguages.Size = new System.Drawing.Size(790, 21);
            this.onlyLanguages.TabIndex = 95;
            this.onlyLanguages.Tag = "onlyLanguages";
            // 
            // wizardPagePaths
            // 
            this.wizardPagePaths.Controls.Add(this.tablePanel1);
            this.wizardPagePaths.Name = "wizardPagePaths";
            this.wizardPagePaths.Size = new System.Drawing.Size(1005, 659);
            this.wizardPagePaths.Text = "Applicability Criteria - Paths";
            // 
            // tablePanel1
            // 
            this.tablePanel1.AutoScroll = true;
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel1.Controls.Add(this.stackPanel8);
            this.tablePanel1.Controls.Add(this.tablePanel19);
            this.tablePanel1.Controls.Add(this.applicabilityPaths);
            this.tablePanel1.Controls.Add(this.tablePanel18);
            this.tablePanel1.Controls.Add(this.tablePanel16);
            this.tablePanel1.Controls.Add(this.tablePanel17);
            this.tablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel1.Location = new System.Drawing.Point(0, 0);
            this.tablePanel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 11F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 10F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 150F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(1005, 659);
            this.tablePanel1.TabIndex = 95;
            // 
            // stackPanel8
            // 
            this.tablePanel1.SetColumn(this.stackPanel8, 0);
            this.stackPanel8.Controls.Add(this.labelControl17);
            this.stackPanel8.Controls.Add(this.labelControl19);
            this.stackPanel8.Location = new System.Drawing.Point(2, 636);
            this.stackPanel8.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel8.Name = "stackPanel8";
            this.tablePanel1.SetRow(this.stackPanel8, 5);
            this.stackPanel8.Size = new System.Drawing.Size(1001, 20);
            this.stackPanel8.TabIndex = 101;
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl17.Appearance.Options.UseForeColor = true;
            this.labelControl17.Location = new System.Drawing.Point(2, 2);
            this.labelControl17.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(31, 16);
            this.labelControl17.TabIndex = 61;
            this.labelControl17.Text = "Note:";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(70)))), ((int)(((byte)(68)))));
            this.labelControl19.Appearance.Options.UseForeColor = true;
            this.labelControl19.Location = new System.Drawing.Point(37, 2);
            this.labelControl19.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(367, 16);
            this.labelControl19.TabIndex = 62;
            this.labelControl19.Text = "Select the relevant paths prior to importing or adding new paths";
            // 
            // tablePanel19
            // 
            this.tablePanel1.SetColumn(this.tablePanel19, 0);
            this.tablePanel19.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 25F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 56.66F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 17.16F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 16.62F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 27.84F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 41.72F)});
            this.tablePanel19.Controls.Add(this.checkEditShowRelevantPath);
            this.tablePanel19.Controls.Add(this.buttonAddPath);
            this.tablePanel19.Controls.Add(this.buttonImportPaths);
            this.tablePanel19.Controls.Add(this.checkEditShowAdvancedOptions);
            this.tablePanel19.Controls.Add(this.stackPanel16);
            this.tablePanel19.Location = new System.Drawing.Point(2, 111);
            this.tablePanel19.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel19.Name = "tablePanel19";
            this.tablePanel1.SetRow(this.tablePanel19, 3);
            this.tablePanel19.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel19.Size = new System.Drawing.Size(1001, 27);
            this.tablePanel19.TabIndex = 100;
            // 
            // checkEditShowRelevantPath
            // 
            this.tablePanel19.SetColumn(this.checkEditShowRelevantPath, 4);
            this.checkEditShowRelevantPath.EditValue = true;
            this.checkEditShowRelevantPath.Location = new System.Drawing.Point(628, 3);
            this.checkEditShowRelevantPath.Name = "checkEditShowRelevantPath";
            this.checkEditShowRelevantPath.Properties.Caption = "Show Relevant Paths";
            this.tablePanel19.SetRow(this.checkEditShowRelevantPath, 0);
            this.checkEditShowRelevantPath.Size = new System.Drawing.Size(145, 21);
            this.checkEditShowRelevantPath.TabIndex = 102;
            this.checkEditShowRelevantPath.CheckedChanged += new System.EventHandler(this.checkEditShowRelevantPath_CheckedChanged);
            // 
            // buttonAddPath
            // 
            this.tablePanel19.SetColumn(this.buttonAddPath, 3);
            this.buttonAddPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAddPath.Location = new System.Drawing.Point(538, 3);
            this.buttonAddPath.Name = "buttonAddPath";
            this.tablePanel19.SetRow(this.buttonAddPath, 0);
            this.buttonAddPath.Size = new System.Drawing.Size(84, 21);
            this.buttonAddPath.TabIndex = 101;
            this.buttonAddPath.Text = "Add Path";
            this.buttonAddPath.Click += new System.EventHandler(this.buttonAddPath_Click);
            // 
            // buttonImportPaths
            // 
            this.tablePanel19.SetColumn(this.buttonImportPaths, 2);
            this.buttonImportPaths.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonImportPaths.Location = new System.Drawing.Point(445, 3);
            this.buttonImportPaths.Name = "buttonImportPaths";
            this.tablePanel19.SetRow(this.buttonImportPaths, 0);
            this.buttonImportPaths.Size = new System.Drawing.Size(87, 21);
            this.buttonImportPaths.TabIndex = 94;
            this.buttonImportPaths.Text = "Import Paths";
            this.buttonImportPaths.Click += new System.EventHandler(this.buttonImportPaths_Click);
            // 
            // checkEditShowAdvancedOptions
            // 
            this.tablePanel19.SetColumn(this.checkEditShowAdvancedOptions, 5);
            this.checkEditShowAdvancedOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkEditShowAdvancedOptions.Location = new System.Drawing.Point(777, 3);
            this.checkEditShowAdvancedOptions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.checkEditShowAdvancedOptions.Name = "checkEditShowAdvancedOptions";
            this.checkEditShowAdvancedOptions.Properties.Caption = "Show CSIDL Path";
            this.tablePanel19.SetRow(this.checkEditShowAdvancedOptions, 0);
            this.checkEditShowAdvancedOptions.Size = new System.Drawing.Size(222, 21);
            this.checkEditShowAdvancedOptions.TabIndex = 70;
            this.checkEditShowAdvancedOptions.CheckedChanged += new System.EventHandler(this.CheckEditShowAdvancedOptions_CheckedChanged);
            // 
            // stackPanel16
            // 
            this.tablePanel19.SetColumn(this.stackPanel16, 0);
            this.stackPanel16.Controls.Add(this.labelControl2);
            this.stackPanel16.Controls.Add(this.pictureEdit16);
            this.stackPanel16.Location = new System.Drawing.Point(2, 3);
            this.stackPanel16.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel16.Name = "stackPanel16";
            this.tablePanel19.SetRow(this.stackPanel16, 0);
            this.stackPanel16.Size = new System.Drawing.Size(131, 21);
            this.stackPanel16.TabIndex = 93;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl2.Appearance.Options.UseForeColor = true;
            this.labelControl2.Location = new System.Drawing.Point(2, 2);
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
            this.pictureEdit16.Location = new System.Drawing.Point(60, -1);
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
            // applicabilityPaths
            // 
            this.tablePanel1.SetColumn(this.applicabilityPaths, 0);
            this.applicabilityPaths.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.applicabilityPaths.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.applicabilityPaths.Location = new System.Drawing.Point(3, 144);
            this.applicabilityPaths.MainView = this.gridViewFilePathDef;
            this.applicabilityPaths.Name = "applicabilityPaths";
            this.tablePanel1.SetRow(this.applicabilityPaths, 4);
            this.applicabilityPaths.Size = new System.Drawing.Size(999, 486);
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
            // tablePanel18
            // 
            this.tablePanel1.SetColumn(this.tablePanel18, 0);
            this.tablePanel18.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel18.Controls.Add(this.stackPanel17);
            this.tablePanel18.Controls.Add(this.secureVersion);
            this.tablePanel18.Location = new System.Drawing.Point(2, 75);
            this.tablePanel18.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel18.Name = "tablePanel18";
            this.tablePanel1.SetRow(this.tablePanel18, 2);
            this.tablePanel18.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel18.Size = new System.Drawing.Size(1001, 30);
            this.tablePanel18.TabIndex = 100;
            // 
            // stackPanel17
            // 
            this.tablePanel18.SetColumn(this.stackPanel17, 0);
            this.stackPanel17.Controls.Add(this.labelControl7);
            this.stackPanel17.Location = new System.Drawing.Point(2, 3);
            this.stackPanel17.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel17.Name = "stackPanel17";
            this.tablePanel18.SetRow(this.stackPanel17, 0);
            this.stackPanel17.Size = new System.Drawing.Size(203, 24);
            this.stackPanel17.TabIndex = 97;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl7.Appearance.Options.UseForeColor = true;
            this.labelControl7.Location = new System.Drawing.Point(2, 4);
            this.labelControl7.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(92, 16);
            this.labelControl7.TabIndex = 61;
            this.labelControl7.Text = "Secure Version:";
            this.labelControl7.ToolTip = " ";
            // 
            // secureVersion
            // 
            this.tablePanel18.SetColumn(this.secureVersion, 1);
            this.secureVersion.Location = new System.Drawing.Point(210, 3);
            this.secureVersion.Name = "secureVersion";
            this.secureVersion.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secureVersion.Properties.Appearance.Options.UseFont = true;
            this.tablePanel18.SetRow(this.secureVersion, 0);
            this.secureVersion.Size = new System.Drawing.Size(788, 24);
            this.secureVersion.TabIndex = 96;
            this.secureVersion.Tag = "minVersion";
            // 
            // tablePanel16
            // 
            this.tablePanel1.SetColumn(this.tablePanel16, 0);
            this.tablePanel16.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel16.Controls.Add(this.stackPanel9);
            this.tablePanel16.Controls.Add(this.alwaysInstallable);
            this.tablePanel16.Location = new System.Drawing.Point(2, 3);
            this.tablePanel16.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel16.Name = "tablePanel16";
            this.tablePanel1.SetRow(this.tablePanel16, 0);
            this.tablePanel16.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel16.Size = new System.Drawing.Size(1001, 30);
            this.tablePanel16.TabIndex = 99;
            // 
            // stackPanel9
            // 
            this.tablePanel16.SetColumn(this.stackPanel9, 0);
            this.stackPanel9.Controls.Add(this.labelControl1);
            this.stackPanel9.Controls.Add(this.pictureEdit9);
            this.stackPanel9.Location = new System.Drawing.Point(2, 3);
            this.stackPanel9.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel9.Name = "stackPanel9";
            this.tablePanel16.SetRow(this.stackPanel9, 0);
            this.stackPanel9.Size = new System.Drawing.Size(203, 24);
            this.stackPanel9.TabIndex = 92;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new System.Drawing.Point(2, 4);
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
            this.pictureEdit9.Location = new System.Drawing.Point(128, 0);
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
            // alwaysInstallable
            // 
            this.tablePanel16.SetColumn(this.alwaysInstallable, 1);
            this.alwaysInstallable.Location = new System.Drawing.Point(209, 3);
            this.alwaysInstallable.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.alwaysInstallable.Name = "alwaysInstallable";
            this.alwaysInstallable.Properties.Caption = "Mark Package as \"Always Installable\"";
            this.tablePanel16.SetRow(this.alwaysInstallable, 0);
            this.alwaysInstallable.Size = new System.Drawing.Size(790, 24);
            this.alwaysInstallable.TabIndex = 65;
            // 
            // tablePanel17
            // 
            this.tablePanel1.SetColumn(this.tablePanel17, 0);
            this.tablePanel17.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 13F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel17.Controls.Add(this.stackPanel10);
            this.tablePanel17.Controls.Add(this.minVersion);
            this.tablePanel17.Location = new System.Drawing.Point(2, 39);
            this.tablePanel17.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel17.Name = "tablePanel17";
            this.tablePanel1.SetRow(this.tablePanel17, 1);
            this.tablePanel17.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel17.Size = new System.Drawing.Size(1001, 30);
            this.tablePanel17.TabIndex = 100;
            // 
            // stackPanel10
            // 
            this.tablePanel17.SetColumn(this.stackPanel10, 0);
            this.stackPanel10.Controls.Add(this.labelControl24);
            this.stackPanel10.Controls.Add(this.pictureEdit10);
            this.stackPanel10.Location = new System.Drawing.Point(2, 3);
            this.stackPanel10.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel10.Name = "stackPanel10";
            this.tablePanel17.SetRow(this.stackPanel10, 0);
            this.stackPanel10.Size = new System.Drawing.Size(203, 24);
            this.stackPanel10.TabIndex = 92;
            // 
            // labelControl24
            // 
            this.labelControl24.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl24.Appearance.Options.UseForeColor = true;
            this.labelControl24.Location = new System.Drawing.Point(2, 4);
            this.labelControl24.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(145, 16);
            this.labelControl24.TabIndex = 61;
            this.labelControl24.Text = "Minimum Version Option:";
            this.labelControl24.ToolTip = resources.GetString("labelControl24.ToolTip");
            // 
            // pictureEdit10
            // 
            this.pictureEdit10.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit10.Location = new System.Drawing.Point(149, 0);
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
            // minVersion
            // 
            this.tablePanel17.SetColumn(this.minVersion, 1);
            this.minVersion.Location = new System.Drawing.Point(210, 3);
            this.minVersion.Name = "minVersion";
            this.minVersion.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minVersion.Properties.Appearance.Options.UseFont = true;
            this.tablePanel17.SetRow(this.minVersion, 0);
            this.minVersion.Size = new System.Drawing.Size(788, 24);
            this.minVersion.TabIndex = 66;
            this.minVersion.Tag = "minVersion";
            // 
            // wizardPageConnectionDetails
            // 
            this.wizardPageConnectionDetails.Controls.Add(this.tablePanel2);
            this.wizardPageConnectionDetails.Name = "wizardPageConnectionDetails";
            this.wizardPageConnectionDetails.Size = new System.Drawing.Size(1005, 659);
            this.wizardPageConnectionDetails.Text = "Connection Details";
            // 
            // tablePanel2
            // 
            this.tablePanel2.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel2.Controls.Add(this.tablePanel7);
            this.tablePanel2.Controls.Add(this.tablePanel26);
            this.tablePanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel2.Location = new System.Drawing.Point(0, 0);
            this.tablePanel2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel2.Name = "tablePanel2";
            this.tablePanel2.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 205.07F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 502.8F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 140F)});
            this.tablePanel2.Size = new System.Drawing.Size(1005, 659);
            this.tablePanel2.TabIndex = 97;
            // 
            // tablePanel7
            // 
            this.tablePanel2.SetColumn(this.tablePanel7, 0);
            this.tablePanel7.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 51.92F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 8.08F)});
            this.tablePanel7.Controls.Add(this.progressBarControl1);
            this.tablePanel7.Controls.Add(this.simpleButton1);
            this.tablePanel7.Location = new System.Drawing.Point(2, 584);
            this.tablePanel7.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel7.Name = "tablePanel7";
            this.tablePanel2.SetRow(this.tablePanel7, 2);
            this.tablePanel7.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel7.Size = new System.Drawing.Size(1001, 41);
            this.tablePanel7.TabIndex = 97;
            // 
            // progressBarControl1
            // 
            this.tablePanel7.SetColumn(this.progressBarControl1, 0);
            this.progressBarControl1.Location = new System.Drawing.Point(3, 9);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tablePanel7.SetRow(this.progressBarControl1, 0);
            this.progressBarControl1.Size = new System.Drawing.Size(860, 22);
            this.progressBarControl1.TabIndex = 66;
            this.progressBarControl1.Visible = false;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.tablePanel7.SetColumn(this.simpleButton1, 1);
            this.simpleButton1.Location = new System.Drawing.Point(869, 5);
            this.simpleButton1.Name = "simpleButton1";
            this.tablePanel7.SetRow(this.simpleButton1, 0);
            this.simpleButton1.Size = new System.Drawing.Size(129, 31);
            this.simpleButton1.TabIndex = 67;
            this.simpleButton1.Text = "&Add to Publish";
            this.simpleButton1.Visible = false;
            // 
            // tablePanel26
            // 
            this.tablePanel2.SetColumn(this.tablePanel26, 0);
            this.tablePanel26.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 23.45F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 46.15F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 43.4F)});
            this.tablePanel26.Controls.Add(this.radioGroupManageAssignment);
            this.tablePanel26.Controls.Add(this.stackPanel21);
            this.tablePanel26.Controls.Add(this.checkedComboBoxConnections);
            this.tablePanel26.Controls.Add(this.stackPanel20);
            this.tablePanel26.Location = new System.Drawing.Point(2, 4);
            this.tablePanel26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel26.Name = "tablePanel26";
            this.tablePanel2.SetRow(this.tablePanel26, 0);
            this.tablePanel26.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 28.4F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 33.19998F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel26.Size = new System.Drawing.Size(1001, 151);
            this.tablePanel26.TabIndex = 95;
            // 
            // radioGroupManageAssignment
            // 
            this.tablePanel26.SetColumn(this.radioGroupManageAssignment, 1);
            this.radioGroupManageAssignment.Location = new System.Drawing.Point(211, 57);
            this.radioGroupManageAssignment.Name = "radioGroupManageAssignment";
            this.radioGroupManageAssignment.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupManageAssignment.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Yes"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "No")});
            this.tablePanel26.SetRow(this.radioGroupManageAssignment, 2);
            this.radioGroupManageAssignment.Size = new System.Drawing.Size(403, 22);
            this.radioGroupManageAssignment.TabIndex = 99;
            this.radioGroupManageAssignment.Visible = false;
            this.radioGroupManageAssignment.SelectedIndexChanged += new System.EventHandler(this.radioGroupManageAssignment_SelectedIndexChanged);
            // 
            // stackPanel21
            // 
            this.tablePanel26.SetColumn(this.stackPanel21, 0);
            this.stackPanel21.Controls.Add(this.labelControl23);
            this.stackPanel21.Controls.Add(this.pictureEdit17);
            this.stackPanel21.Location = new System.Drawing.Point(2, 58);
            this.stackPanel21.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel21.Name = "stackPanel21";
            this.tablePanel26.SetRow(this.stackPanel21, 2);
            this.stackPanel21.Size = new System.Drawing.Size(204, 19);
            this.stackPanel21.TabIndex = 99;
            this.stackPanel21.Visible = false;
            // 
            // labelControl23
            // 
            this.labelControl23.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl23.Appearance.Options.UseForeColor = true;
            this.labelControl23.Location = new System.Drawing.Point(2, 1);
            this.labelControl23.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(126, 16);
            this.labelControl23.TabIndex = 61;
            this.labelControl23.Text = "Manage Assignments:";
            this.labelControl23.ToolTip = "Select yes to Manage Assignments of Intune for publishing Welrotec package";
            // 
            // pictureEdit17
            // 
            this.pictureEdit17.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit17.Location = new System.Drawing.Point(130, -2);
            this.pictureEdit17.Margin = new System.Windows.Forms.Padding(0);
            this.pictureEdit17.Name = "pictureEdit17";
            this.pictureEdit17.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit17.Properties.InitialImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pictureEdit17.Properties.InitialImageOptions.Image")));
            this.pictureEdit17.Properties.InitialImageOptions.SvgImage = global::Welrotec.PatchPublisher.Properties.Resources.about;
            this.pictureEdit17.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit17.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit17.Properties.SvgImageSize = new System.Drawing.Size(28, 28);
            this.pictureEdit17.Size = new System.Drawing.Size(22, 24);
            this.pictureEdit17.TabIndex = 90;
            this.pictureEdit17.ToolTip = "Select yes to Manage Assignments of Intune for publishing Welrotec package";
            // 
            // checkedComboBoxConnections
            // 
            this.tablePanel26.SetColumn(this.checkedComboBoxConnections, 1);
            this.checkedComboBoxConnections.Location = new System.Drawing.Point(211, 3);
            this.checkedComboBoxConnections.Name = "checkedComboBoxConnections";
            this.checkedComboBoxConnections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxConnections.Properties.DisplayMember = "ConnectionName";
            this.checkedComboBoxConnections.Properties.ValueMember = "ConnectionId";
            this.tablePanel26.SetRow(this.checkedComboBoxConnections, 0);
            this.checkedComboBoxConnections.Size = new System.Drawing.Size(403, 22);
            this.checkedComboBoxConnections.TabIndex = 95;
            this.checkedComboBoxConnections.EditValueChanged += new System.EventHandler(this.checkedComboBoxConnections_EditValueChanged);
            // 
            // stackPanel20
            // 
            this.tablePanel26.SetColumn(this.stackPanel20, 0);
            this.stackPanel20.Controls.Add(this.labelControl22);
            this.stackPanel20.Controls.Add(this.pictureEdit8);
            this.stackPanel20.Location = new System.Drawing.Point(2, 3);
            this.stackPanel20.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel20.Name = "stackPanel20";
            this.tablePanel26.SetRow(this.stackPanel20, 0);
            this.stackPanel20.Size = new System.Drawing.Size(204, 19);
            this.stackPanel20.TabIndex = 94;
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl22.Appearance.Options.UseForeColor = true;
            this.labelControl22.Location = new System.Drawing.Point(2, 1);
            this.labelControl22.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(113, 16);
            this.labelControl22.TabIndex = 61;
            this.labelControl22.Text = "Select Connections:";
            this.labelControl22.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // pictureEdit8
            // 
            this.pictureEdit8.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit8.Location = new System.Drawing.Point(117, -2);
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
            this.pictureEdit8.ToolTip = "Select configured connection for publishing Welrotec package.\r\nMixed selection of" +
    " Intune and ConfigMgr is not allowed when \'Manage Assignments/Deployments\' set to" +
    " Yes.";
            // 
            // wizardPageManageAssignments
            // 
            this.wizardPageManageAssignments.Name = "wizardPageManageAssignments";
            this.wizardPageManageAssignments.Size = new System.Drawing.Size(1005, 659);
            this.wizardPageManageAssignments.Text = "Manage Assignments/Deployments";
            // 
            // radioGroup1
            // 
            this.radioGroup1.Location = new System.Drawing.Point(197, 40);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioGroup1.Properties.Appearance.Options.UseFont = true;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "None", true, null, ""),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Remove all prior versions regardless of architecture")});
            this.radioGroup1.Size = new System.Drawing.Size(335, 73);
            this.radioGroup1.TabIndex = 55;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl11.Appearance.Options.UseFont = true;
            this.labelControl11.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl11.AppearanceDisabled.Options.UseFont = true;
            this.labelControl11.Location = new System.Drawing.Point(14, 40);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(170, 22);
            this.labelControl11.TabIndex = 54;
            this.labelControl11.Text = "Clean Install Options:";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl10.AppearanceDisabled.Options.UseFont = true;
            this.labelControl10.Location = new System.Drawing.Point(14, 17);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(641, 22);
            this.labelControl10.TabIndex = 53;
            this.labelControl10.Text = "Options to configure the installation settings used when installing the applicati" +
    "on.\r\n";
            // 
            // propertyInstall
            // 
            this.propertyInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // PropertyGrid.DisabledItemForeColor (.NET 4.7.1) is missing from Mono's Windows Forms; setting it stopped the form from opening.
            this.propertyInstall.Location = new System.Drawing.Point(14, 118);
            this.propertyInstall.Margin = new System.Windows.Forms.Padding(2);
            this.propertyInstall.Name = "propertyInstall";
            this.propertyInstall.Size = new System.Drawing.Size(982, 497);
            this.propertyInstall.TabIndex = 3;
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(849, 587);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(146, 31);
            this.simpleButton3.TabIndex = 57;
            this.simpleButton3.Text = "Re-generate Script";
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.Location = new System.Drawing.Point(232, 48);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEdit2.Properties.Appearance.Options.UseFont = true;
            this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            "Jscript(Javascript)"});
            this.comboBoxEdit2.Size = new System.Drawing.Size(206, 30);
            this.comboBoxEdit2.TabIndex = 56;
            // 
            // checkEdit4
            // 
            this.checkEdit4.Location = new System.Drawing.Point(16, 81);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkEdit4.Properties.Appearance.Options.UseFont = true;
            this.checkEdit4.Properties.Caption = "Language Aware Installation";
            this.checkEdit4.Size = new System.Drawing.Size(251, 28);
            this.checkEdit4.TabIndex = 45;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl13.AppearanceDisabled.Options.UseFont = true;
            this.labelControl13.Location = new System.Drawing.Point(16, 51);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(97, 22);
            this.labelControl13.TabIndex = 55;
            this.labelControl13.Text = "Script Type:";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl12.AppearanceDisabled.Options.UseFont = true;
            this.labelControl12.Location = new System.Drawing.Point(16, 18);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(209, 22);
            this.labelControl12.TabIndex = 54;
            this.labelControl12.Text = "Edit your installation script";
            // 
            // gridControl2
            // 
            this.gridControl2.Location = new System.Drawing.Point(6, 85);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(987, 479);
            this.gridControl2.TabIndex = 63;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Files";
            this.gridColumn1.MinWidth = 25;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 94;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Status";
            this.gridColumn2.MinWidth = 25;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 94;
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.AppearanceDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl14.AppearanceDisabled.Options.UseFont = true;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(6, 17);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(975, 62);
            this.labelControl14.TabIndex = 62;
            this.labelControl14.Text = resources.GetString("labelControl14.Text");
            // 
            // simpleButton7
            // 
            this.simpleButton7.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton7.Appearance.Options.UseFont = true;
            this.simpleButton7.Location = new System.Drawing.Point(847, 570);
            this.simpleButton7.Name = "simpleButton7";
            this.simpleButton7.Size = new System.Drawing.Size(146, 31);
            this.simpleButton7.TabIndex = 61;
            this.simpleButton7.Text = "Add Local File\r\n";
            // 
            // simpleButton6
            // 
            this.simpleButton6.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton6.Appearance.Options.UseFont = true;
            this.simpleButton6.Location = new System.Drawing.Point(695, 570);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(146, 31);
            this.simpleButton6.TabIndex = 60;
            this.simpleButton6.Text = "Add Download Link\r\n";
            // 
            // simpleButton5
            // 
            this.simpleButton5.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton5.Appearance.Options.UseFont = true;
            this.simpleButton5.Location = new System.Drawing.Point(543, 570);
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(146, 31);
            this.simpleButton5.TabIndex = 59;
            this.simpleButton5.Text = "Add Localization File\r\n";
            // 
            // simpleButton4
            // 
            this.simpleButton4.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton4.Appearance.Options.UseFont = true;
            this.simpleButton4.Location = new System.Drawing.Point(391, 570);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(146, 31);
            this.simpleButton4.TabIndex = 58;
            this.simpleButton4.Text = "&Remove Selected Items\r\n";
            // 
            // SpsPatchWizardFormlayoutControl1ConvertedLayout
            // 
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Controls.Add(this.vpmPatchWizard);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Controls.Add(this.tablePanel5);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Name = "SpsPatchWizardFormlayoutControl1ConvertedLayout";
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1490, 829, 975, 600);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(1103, 894);
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.TabIndex = 1;
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // tablePanel5
            // 
            this.tablePanel5.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 15.26F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 44.74F)});
            this.tablePanel5.Location = new System.Drawing.Point(9, 10);
            this.tablePanel5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tablePanel5.Name = "tablePanel5";
            this.tablePanel5.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 26F)});
            this.tablePanel5.Size = new System.Drawing.Size(1084, 500);
            this.tablePanel5.TabIndex = 11;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.patchWizarditem});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1103, 894);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // patchWizarditem
            // 
            this.patchWizarditem.Control = this.vpmPatchWizard;
            this.patchWizarditem.Location = new System.Drawing.Point(0, 0);
            this.patchWizarditem.MinSize = new System.Drawing.Size(103, 104);
            this.patchWizarditem.Name = "patchWizarditem";
            this.patchWizarditem.Size = new System.Drawing.Size(1083, 874);
            this.patchWizarditem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.patchWizarditem.TextSize = new System.Drawing.Size(0, 0);
            this.patchWizarditem.TextVisible = false;
            // 
            // gridView3
            // 
            this.gridView3.Name = "gridView3";
            // 
            // checkedComboBoxEdit2
            // 
            this.checkedComboBoxEdit2.Location = new System.Drawing.Point(211, 3);
            this.checkedComboBoxEdit2.Name = "checkedComboBoxEdit2";
            this.checkedComboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxEdit2.Properties.DisplayMember = "ConnectionName";
            this.checkedComboBoxEdit2.Properties.ValueMember = "ConnectionId";
            this.checkedComboBoxEdit2.Size = new System.Drawing.Size(403, 20);
            this.checkedComboBoxEdit2.TabIndex = 96;
            // 
            // stackPanel19
            // 
            this.stackPanel19.Location = new System.Drawing.Point(2, 3);
            this.stackPanel19.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.stackPanel19.Name = "stackPanel19";
            this.stackPanel19.Size = new System.Drawing.Size(204, 19);
            this.stackPanel19.TabIndex = 94;
            // 
            // pictureEdit7
            // 
            this.pictureEdit7.EditValue = global::Welrotec.PatchPublisher.Properties.Resources.about1;
            this.pictureEdit7.Location = new System.Drawing.Point(117, -2);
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
            this.pictureEdit7.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelControl21.Appearance.Options.UseForeColor = true;
            this.labelControl21.Location = new System.Drawing.Point(2, 1);
            this.labelControl21.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(113, 16);
            this.labelControl21.TabIndex = 61;
            this.labelControl21.ToolTip = "Select configured connection for publishing Welrotec package";
            // 
            // checkedComboBoxEdit1
            // 
            this.checkedComboBoxEdit1.Location = new System.Drawing.Point(211, 3);
            this.checkedComboBoxEdit1.Name = "checkedComboBoxEdit1";
            this.checkedComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxEdit1.Properties.DisplayMember = "ConnectionName";
            this.checkedComboBoxEdit1.Properties.ValueMember = "ConnectionId";
            this.checkedComboBoxEdit1.Size = new System.Drawing.Size(403, 22);
            this.checkedComboBoxEdit1.TabIndex = 95;
            // 
            // VpmPatchWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1103, 894);
            this.Controls.Add(this.SpsPatchWizardFormlayoutControl1ConvertedLayout);
            this.Name = "VpmPatchWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Patch Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.vpmPatchWizard)).EndInit();
            this.vpmPatchWizard.ResumeLayout(false);
            this.wizardPageConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel3)).EndInit();
            this.tablePanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel15)).EndInit();
            this.tablePanel15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel5)).EndInit();
            this.stackPanel5.ResumeLayout(false);
            this.stackPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customNaming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel12)).EndInit();
            this.tablePanel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).EndInit();
            this.stackPanel1.ResumeLayout(false);
            this.stackPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel14)).EndInit();
            this.tablePanel14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reference.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel3)).EndInit();
            this.stackPanel3.ResumeLayout(false);
            this.stackPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel13)).EndInit();
            this.tablePanel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel2)).EndInit();
            this.stackPanel2.ResumeLayout(false);
            this.stackPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.description.Properties)).EndInit();
            this.completionWizardPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel9)).EndInit();
            this.tablePanel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel6)).EndInit();
            this.stackPanel6.ResumeLayout(false);
            this.stackPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel10)).EndInit();
            this.tablePanel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel8)).EndInit();
            this.tablePanel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.connection_id.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel15)).EndInit();
            this.stackPanel15.ResumeLayout(false);
            this.stackPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit15.Properties)).EndInit();
            this.wizardPagePackageContents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel11)).EndInit();
            this.tablePanel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel7)).EndInit();
            this.stackPanel7.ResumeLayout(false);
            this.stackPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packageFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilesToInclude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel4)).EndInit();
            this.tablePanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.silentParams.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel4)).EndInit();
            this.stackPanel4.ResumeLayout(false);
            this.stackPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit4.Properties)).EndInit();
            this.wizardPageRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel6)).EndInit();
            this.tablePanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel25)).EndInit();
            this.tablePanel25.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doNotIncludeBinary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel20)).EndInit();
            this.tablePanel20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel11)).EndInit();
            this.stackPanel11.ResumeLayout(false);
            this.stackPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemApplicability.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel24)).EndInit();
            this.tablePanel24.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doNotIncludePaths.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel14)).EndInit();
            this.stackPanel14.ResumeLayout(false);
            this.stackPanel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel21)).EndInit();
            this.tablePanel21.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.languages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel13)).EndInit();
            this.stackPanel13.ResumeLayout(false);
            this.stackPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel22)).EndInit();
            this.tablePanel22.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel12)).EndInit();
            this.stackPanel12.ResumeLayout(false);
            this.stackPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rebootRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel23)).EndInit();
            this.tablePanel23.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.onlyLanguages.Properties)).EndInit();
            this.wizardPagePaths.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel8)).EndInit();
            this.stackPanel8.ResumeLayout(false);
            this.stackPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel19)).EndInit();
            this.tablePanel19.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowRelevantPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowAdvancedOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel16)).EndInit();
            this.stackPanel16.ResumeLayout(false);
            this.stackPanel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicabilityPaths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFilePathDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel18)).EndInit();
            this.tablePanel18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel17)).EndInit();
            this.stackPanel17.ResumeLayout(false);
            this.stackPanel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secureVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel16)).EndInit();
            this.tablePanel16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel9)).EndInit();
            this.stackPanel9.ResumeLayout(false);
            this.stackPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alwaysInstallable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel17)).EndInit();
            this.tablePanel17.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel10)).EndInit();
            this.stackPanel10.ResumeLayout(false);
            this.stackPanel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVersion.Properties)).EndInit();
            this.wizardPageConnectionDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel2)).EndInit();
            this.tablePanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel7)).EndInit();
            this.tablePanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel26)).EndInit();
            this.tablePanel26.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupManageAssignment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel21)).EndInit();
            this.stackPanel21.ResumeLayout(false);
            this.stackPanel21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel20)).EndInit();
            this.stackPanel20.ResumeLayout(false);
            this.stackPanel20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpsPatchWizardFormlayoutControl1ConvertedLayout)).EndInit();
            this.SpsPatchWizardFormlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patchWizarditem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
