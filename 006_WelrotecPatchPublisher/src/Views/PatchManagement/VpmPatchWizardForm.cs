/*
 * Drives a multi-page wizard that builds a vendor patch package for the product row selected in
 * the patch view and then sets up how it is distributed. LoadDefaultData starts the flow, and each
 * LoadPageN method fills one page. A loader turns off that page's Next button while it fetches
 * data through PatchUIHelper and turns it back on once the fields are set. PackageInfo is fetched
 * once and shared by the later pages, while Product is read again from the patch view on every
 * access. The last page hosts either an Intune assignments control or a ConfigMgr deployments
 * control. Each control reports the user's choices back through SaveIntuneAssignmentGroups or
 * SaveSCCMDeploymentConfiguration.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Welrotec.PatchPublisher.Logging.Logging;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm : XtraForm
    {
        /// <summary>
        /// LoadPage3 writes one of these two string flags into Product.IsRelevant, depending on
        /// whether the show-relevant-paths checkbox is ticked.
        /// </summary>
        public string showRelevantUnchecked = "0";
        public string showRelevantChecked = "1";
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageboxService;
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Built in the constructor from the settings, services and progress reporter. The page
        /// loaders use it for every remote lookup: package info, script template, file definition
        /// paths and customize tabs.
        /// </summary>
        private readonly PatchUIHelper uiHelper;
        private readonly IPatchView patchView;
        /// <summary>
        /// Chooses what LoadDefaultData loads. Only SpsPackageType.VendorPatch runs LoadPage1; any
        /// other value leaves the first page unfilled.
        /// </summary>
        private readonly SpsPackageType patchWizardType;
        /// <summary>
        /// Wraps messagePublisher.ReportProgress. Progress&lt;T&gt; captures the synchronization
        /// context current at construction, so reports made during awaited helper calls are posted
        /// back to the thread that built the form.
        /// </summary>
        private readonly IProgress<ProgressData> progress;

        public SvmPackagePublishData svmPackagePublishData;
        public string CstId;
        public IEnumerable<string> csvLines;
        private DeploymentConfiguration sccmDeploymentConfiguration;

        /// <summary>
        /// Reads patchView.RowSelected again on every access and casts it with "as". The result is
        /// null when the selected row is not a ProductVpm, and the page loaders dereference it
        /// without a check.
        /// </summary>
        private ProductVpm Product
        {
            get { return patchView.RowSelected as ProductVpm; }
        }

        public ProductSps extendedData;
        /// <summary>
        /// Cached package details. LoadPage1 fetches them only while this is null, so going back to
        /// the first page keeps the same instance, its GUID and any values stored on it.
        /// </summary>
        private VpmPackageInfo packageInfo;
        private SvmCheckLoginResult svmCheckLoginResult;

        /// <summary>
        /// SaveSCCMDeploymentConfiguration copies this value into every deployment configuration it
        /// receives, overriding the value the deployments control supplied.
        /// </summary>
        private bool manageAssignmentValue;
        private bool _isLoadingData;
        public string Intune = "Intune";
        public Dictionary<int, string> connectionDictionary = new Dictionary<int, string>();

        /// <summary>
        /// InitializeComponent has to run first, because the later steps touch designer-created
        /// controls such as radioGroupManageAssignment and checkedComboBoxConnections.
        /// </summary>
        public VpmPatchWizardForm(IPatchView patchView,
                                 SpsPackageType patchWizardType,
                                 ISvmService svmService,
                                 ISvmApiCacheService cacheService,
                                 IMessagePublisher messagePublisher,
                                 IMessageBoxService messageboxService,
                                 IPatchPublisherToolView patchPublisherToolView,
                                 IDistributionService distributionService)
        {
            InitializeComponent();

            this.messagePublisher = messagePublisher;
            this.messageboxService = messageboxService;
            this.distributionService = distributionService;
            this.svmService = svmService;
            this.cacheService = cacheService;
            // Settings are read once from the tool view here. They are then handed to the helper
            // and to the assignment and deployment user controls built in LoadPage7.
            this.toolSettings = patchPublisherToolView.GetToolSettings();
            this.patchView = patchView;
            this.patchWizardType = patchWizardType;
            // The helper gets this same reporter, so progress from its calls and from the page
            // loaders reaches one publisher.
            this.progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            this.uiHelper = new PatchUIHelper(toolSettings, svmService, cacheService, progress);

            Icon = Resources.AppIcon;

            // Runs before the list clearing and the event hookup, so the manage-assignment radio
            // group already has its default index when the form first shows.
            SetDefaultRadioGroupSelection();
            // The assignment and deployment lists are reached through their type names rather than
            // through this form. They are emptied here so this wizard run starts with no entries.
            ManageIntuneAssignmentsList.ClearAssignmentsList();
            ManageSCCMDeploymentsList.ClearDeploymentsList();

            // The handler is attached after InitializeComponent. Edits to the connections combo
            // box therefore reach checkedComboBoxConnections_EditValueChanged for the lifetime of
            // the form.
            this.checkedComboBoxConnections.EditValueChanged +=
                new System.EventHandler(this.checkedComboBoxConnections_EditValueChanged);
        }

        private VpmPackageInfo PackageInfo
        {
            get { return packageInfo; }
            set { packageInfo = value; }
        }

        private SvmCheckLoginResult SvmCheckLoginResult
        {
            get { return svmCheckLoginResult; }
            set { svmCheckLoginResult = value; }
        }

        /// <summary>
        /// List of distribution connections. LoadPage6 logs its count as 0 while it is still null.
        /// </summary>
        List<SvmConnection> connections;
        /// <summary>
        /// Holds the Intune control created by the latest LoadPage7 call that found Intune
        /// connections. LoadPage7 replaces it each time that branch runs.
        /// </summary>
        private IntuneAssignmentsUserControl intuneAssignmentsUserControl;
        private SCCMDeploymentsUserControl sccmDeploymentsUserControl;
        /// <summary>
        /// Per-connection Intune assignment data kept beside the user controls for the assignments
        /// page.
        /// </summary>
        private List<IntuneAssignmentsModel> intuneConnectionsAssignmentsList;
        /// <summary>
        /// When this is non-null, SaveSCCMDeploymentConfiguration attaches the received
        /// configuration to this connection. When it is null, nothing is stored on the form.
        /// </summary>
        private ConfigManagerDistributionSystem selectedConfigMgrConnection;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the wizard pages below. Each LoadPageN method toggles AllowNext or AllowFinish on
        /// its own page so the user cannot advance while data is loading.
        /// </summary>
        internal DevExpress.XtraWizard.WizardControl vpmPatchWizard;
        internal DevExpress.XtraWizard.WizardPage wizardPageConfiguration;
        internal DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;
        internal DevExpress.XtraWizard.WizardPage wizardPagePackageContents;
        internal DevExpress.XtraWizard.WizardPage wizardPageInstallParameters;
        internal DevExpress.XtraWizard.WizardPage wizardPageScript;
        internal DevExpress.XtraWizard.WizardPage wizardPageSetupFiles;
        internal DevExpress.XtraWizard.WizardPage wizardPageRules;
        private System.Windows.Forms.PropertyGrid propertyInstall;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton7;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBuild;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.TextEdit packageName;
        private DevExpress.XtraEditors.MemoEdit description;
        private DevExpress.XtraWizard.WizardPage wizardPagePaths;
        private DevExpress.XtraEditors.CheckEdit customNaming;
        private DevExpress.XtraEditors.TextEdit reference;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.CheckEdit checkEditShowAdvancedOptions;
        private DevExpress.XtraEditors.TextEdit minVersion;
        private DevExpress.XtraEditors.CheckEdit alwaysInstallable;
        private DevExpress.Utils.Layout.StackPanel stackPanel1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraLayout.LayoutControl SpsPatchWizardFormlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem patchWizarditem;
        private DevExpress.Utils.Layout.StackPanel stackPanel5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.PictureEdit pictureEdit5;
        private DevExpress.Utils.Layout.StackPanel stackPanel3;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.PictureEdit pictureEdit3;
        private DevExpress.Utils.Layout.StackPanel stackPanel2;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.Utils.Layout.StackPanel stackPanel9;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit9;
        private DevExpress.Utils.Layout.StackPanel stackPanel10;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.PictureEdit pictureEdit10;
        private DevExpress.Utils.Layout.StackPanel stackPanel15;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PictureEdit pictureEdit15;
        private DevExpress.Utils.Layout.StackPanel stackPanel11;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PictureEdit pictureEdit11;
        private DevExpress.Utils.Layout.StackPanel stackPanel14;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.PictureEdit pictureEdit14;
        private DevExpress.Utils.Layout.StackPanel stackPanel13;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.PictureEdit pictureEdit13;
        private DevExpress.Utils.Layout.StackPanel stackPanel12;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.PictureEdit pictureEdit12;
        private DevExpress.XtraGrid.GridControl packageFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFilesToInclude;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPath;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private DevExpress.XtraEditors.CheckEdit doNotIncludeBinary;
        private DevExpress.XtraEditors.CheckEdit doNotIncludePaths;
        private DevExpress.XtraEditors.CheckEdit onlyLanguages;
        private DevExpress.XtraEditors.CheckEdit rebootRequired;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraGrid.GridControl applicabilityPaths;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFilePathDef;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn columnAdvancedOptions;
        private DevExpress.Utils.Layout.StackPanel stackPanel16;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraEditors.CheckedListBoxControl languages;
        private DevExpress.XtraEditors.RadioGroup systemApplicability;
        private DevExpress.Utils.Layout.StackPanel stackPanel17;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit secureVersion;
        private DevExpress.XtraEditors.PictureEdit pictureEdit16;
        private DevExpress.Utils.Layout.StackPanel stackPanel4;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.PictureEdit pictureEdit4;
        private DevExpress.XtraEditors.TextEdit silentParams;
        private DevExpress.Utils.Layout.TablePanel tablePanel3;
        private DevExpress.Utils.Layout.TablePanel tablePanel4;
        private DevExpress.Utils.Layout.TablePanel tablePanel6;
        private DevExpress.Utils.Layout.TablePanel tablePanel9;
        private DevExpress.Utils.Layout.TablePanel tablePanel10;
        private DevExpress.Utils.Layout.TablePanel tablePanel8;
        private DevExpress.Utils.Layout.TablePanel tablePanel11;
        private DevExpress.Utils.Layout.StackPanel stackPanel7;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.PictureEdit pictureEdit6;
        private DevExpress.Utils.Layout.TablePanel tablePanel15;
        private DevExpress.Utils.Layout.TablePanel tablePanel12;
        private DevExpress.Utils.Layout.TablePanel tablePanel14;
        private DevExpress.Utils.Layout.TablePanel tablePanel13;
        private DevExpress.Utils.Layout.TablePanel tablePanel19;
        private DevExpress.Utils.Layout.TablePanel tablePanel18;
        private DevExpress.Utils.Layout.TablePanel tablePanel16;
        private DevExpress.Utils.Layout.TablePanel tablePanel17;
        private DevExpress.Utils.Layout.TablePanel tablePanel25;
        private DevExpress.Utils.Layout.TablePanel tablePanel20;
        private DevExpress.Utils.Layout.TablePanel tablePanel24;
        private DevExpress.Utils.Layout.TablePanel tablePanel21;
        private DevExpress.Utils.Layout.TablePanel tablePanel22;
        private DevExpress.Utils.Layout.TablePanel tablePanel23;
        private DevExpress.Utils.Layout.TablePanel tablePanel5;
        private DevExpress.XtraEditors.CheckedComboBoxEdit connection_id;
        private DevExpress.XtraEditors.SimpleButton buttonAddPath;
        private DevExpress.XtraEditors.SimpleButton buttonImportPaths;
        private DevExpress.XtraEditors.CheckEdit checkEditShowRelevantPath;
        private DevExpress.Utils.Layout.StackPanel stackPanel8;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraWizard.WizardPage wizardPageConnectionDetails;
        private DevExpress.XtraWizard.WizardPage wizardPageManageAssignments;
        private DevExpress.Utils.Layout.TablePanel tablePanel2;
        private DevExpress.Utils.Layout.TablePanel tablePanel7;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.Utils.Layout.TablePanel tablePanel26;
        private DevExpress.XtraEditors.RadioGroup radioGroupManageAssignment;
        private DevExpress.Utils.Layout.StackPanel stackPanel21;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.PictureEdit pictureEdit17;
        /// <summary>
        /// Connection selector whose EditValueChanged handler is wired in the constructor rather
        /// than by the designer.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxConnections;
        private DevExpress.Utils.Layout.StackPanel stackPanel20;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.PictureEdit pictureEdit8;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit2;
        private DevExpress.Utils.Layout.StackPanel stackPanel19;
        private DevExpress.XtraEditors.PictureEdit pictureEdit7;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit1;
        private DevExpress.Utils.Layout.StackPanel stackPanel6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraRichEdit.RichEditControl richEditProgressControl;

        /// <summary>
        /// Index 1 selects the second item of the manage-assignment radio group. The constructor
        /// calls this so the group has a defined choice before any page loads.
        /// </summary>
        private void SetDefaultRadioGroupSelection()
        {
            this.radioGroupManageAssignment.SelectedIndex = 1;
        }

        /// <summary>
        /// Public entry point, meant to be awaited once the form is constructed. Any exception from
        /// the page load is logged, shown in a message box titled "Error", and then closes the
        /// form, so the caller never sees it.
        /// </summary>
        public async Task LoadDefaultData()
        {
            try
            {
                switch (patchWizardType)
                {
                    // Only vendor patches have a first-page loader; every other wizard type falls
                    // through the switch without loading anything.
                    case SpsPackageType.VendorPatch:
                        await LoadPage1();
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                messageboxService.ShowError(ex.Message, "Error");
                Close();
            }
        }

        /// <summary>
        /// Fills the configuration page. It disables Next, gets package info if it is not cached
        /// yet, makes sure a package GUID exists, runs the alert check, builds the default package
        /// name, and then enables Next.
        /// </summary>
        private async Task LoadPage1()
        {
            using (new CursorWait())
            {
                wizardPageConfiguration.AllowNext = false;

                // The null-coalescing operator fetches the package info only on the first visit.
                // Later visits reuse the cached object instead of issuing a new PackageInfo
                // request.
                this.PackageInfo = this.PackageInfo ?? await uiHelper.GetPatchInfoDetails<VpmPackageInfo>(
                    Product.BuildVpmRequestContextByType(PatchInfoRequestType.PackageInfo), progress);

                // An empty GUID is replaced by a new one, while a GUID already present is kept.
                // Because the object is cached, the package keeps the same GUID each time this
                // page reloads.
                this.PackageInfo.PackageGuid = this.PackageInfo.PackageGuid.Equals(Guid.Empty) ? Guid.NewGuid() : this.PackageInfo.PackageGuid;

                // When TriggerAlerts returns false, the form is closed.
                if (!TriggerAlerts())
                {
                    Close();
                }

                // A criticality of "-" adds nothing to the name. Any other value, for example
                // "Critical", becomes the suffix ", Critical".
                var criticalitySuffix = Product.CriticalityText.Equals("-") ? string.Empty : ", " + Product.CriticalityText;

                // The name joins the wizard type's enum description, the product name, the patched
                // version and the suffix. For example, product "App" at version "2.0" with
                // criticality "Critical" gives "<description> App, version 2.0, Critical".
                packageName.Text = $"{patchWizardType.GetEnumDescription()}" +
                                           $" {Product.ProductName}" +
                                           $", version {Product.PatchedVersion}{criticalitySuffix}";
                // Next is only re-enabled after the package name is filled, so the user cannot
                // move on with an empty name.
                wizardPageConfiguration.AllowNext = true;
            }
        }

        /// <summary>
        /// Only MSI installers get customize details. The extension check ignores case, so
        /// "setup.MSI" proceeds and "setup.exe" returns at once.
        /// </summary>
        private async Task LoadCustomizeWizard1()
        {
            if (!Path.GetExtension(PackageInfo.PatchInfo.Filename).Equals(".msi", StringComparison.OrdinalIgnoreCase))
            {
                return; // No customize dialog boxes to fill out
            }

            using (new CursorWait())
            {
                // int.Parse throws a FormatException if Product.VpmId is not a whole number. The
                // helper's result is not kept by this method.
                await uiHelper.GetVPMTabDetails(
                    new VPMDetailsCutomizeViewRequestContext(int.Parse(Product.VpmId), CstId));
            }
        }

        /// <summary>
        /// Fills the package contents page with the decoded silent install parameters, the script
        /// template and the list of files to include.
        /// </summary>
        private async Task LoadPage2()
        {
            using (new CursorWait())
            {
                wizardPagePackageContents.AllowNext = false;
                // The parameters are HTML-decoded before display, so entities such as &quot;
                // appear as plain characters in the editor.
                silentParams.Text = WebUtility.HtmlDecode(PackageInfo.PatchInfo.SilentInstallParameters);
                // Silent parameters cannot be edited for PKG and DMG product types; the decoded
                // text is still shown.
                if (Product.Type.In("PKG", "DMG"))
                {
                    silentParams.Enabled = false;
                }

                var scriptDetails = await uiHelper.GetVpmScriptDetails(Product, PatchInfoRequestType.SpsScript, progress);
                // The fetched script template is stored on the shared PackageInfo, so later steps
                // read it from there instead of fetching it again.
                this.PackageInfo.DefaultJsScriptTemplate = scriptDetails;

                // The file grid's data source is rebuilt from GetFilePathsToInclude each time this
                // page loads.
                packageFiles.DataSource = GetFilePathsToInclude();
                wizardPagePackageContents.AllowNext = true;
            }
        }

        /// <summary>
        /// Fills the applicability page with the file definition paths grid, the advanced options
        /// flag and the minimum and secure version fields.
        /// </summary>
        private async Task LoadPage3()
        {
            using (new CursorWait())
            {
                wizardPagePaths.AllowNext = false;
                // The relevance flag has to be set before the request context is built, because
                // BuildVpmRequestContextByType reads it from Product.
                Product.IsRelevant = checkEditShowRelevantPath.Checked ? showRelevantChecked : showRelevantUnchecked;

                // The helper fills the applicabilityPaths grid directly and returns the path
                // settings used below. A null result means there is nothing to apply.
                var result = await uiHelper.LoadFileDefPathGridView(Product.BuildVpmRequestContextByType(PatchInfoRequestType.FileDefPath), applicabilityPaths, SpsPackageType.VendorPatch);

                // On a null result the method returns before the line that re-enables Next, so
                // this page's Next stays disabled.
                if (result == null)
                {
                    checkEditShowAdvancedOptions.Checked = false;
                    return;
                }

                checkEditShowAdvancedOptions.Checked = result.ShowAdvancedOption;

                // A special minimum version takes precedence. For example, special "" with minimum
                // "1.0" shows "1.0", while special "1.5" shows "1.5".
                minVersion.Text = !string.IsNullOrEmpty(result.SpecialMinimumVersion)
                            ? result.SpecialMinimumVersion
                            : result.MinimumVersion;

                // A special version takes precedence; otherwise the secure version from the cached
                // package info is shown.
                secureVersion.Text = !string.IsNullOrEmpty(result.SpecialVersion)
                            ? result.SpecialVersion
                            : PackageInfo.PatchInfo.SecureVersion;
                wizardPagePaths.AllowNext = true;
            }
        }

        /// <summary>
        /// Fills the rules page with system applicability and the default language list. Nothing
        /// here awaits, so Next is re-enabled in the same call.
        /// </summary>
        private void LoadPage4()
        {
            wizardPageRules.AllowNext = false;
            ConfigureSystemApplicability();
            // AddRange appends to the list, so the default languages are added to whatever entries
            // it already holds.
            this.languages.Items.AddRange(PatchModelExtensions.GetDefaultLanguages().ToArray());
            wizardPageRules.AllowNext = true;
        }

        /// <summary>
        /// Prepares the completion page. Finish stays disabled and the Build button is enabled, so
        /// the user has to start a build before the wizard can finish.
        /// </summary>
        private void LoadPage5()
        {
            using (new CursorWait())
            {
                // The bar runs from 1 to 10 and displays a percentage. Start and end colors are
                // both green, so the bar is drawn in a single color.
                progressBarControl.Properties.Minimum = 1;
                progressBarControl.Properties.Maximum = 10;
                progressBarControl.Properties.PercentView = true;
                this.progressBarControl.Properties.StartColor = Color.Green;
                this.progressBarControl.Properties.EndColor = Color.Green;
                LoadDistributionConnections();
                completionWizardPage.AllowFinish = false;
                simpleButtonBuild.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the distribution connections and then updates the manage-assignment controls. The
        /// order matters because the visibility update comes after the connections are loaded. The
        /// visibility of the panel and radio group is logged afterwards.
        /// </summary>
        private void LoadPage6()
        {
            Logger.Info("======= LoadPage6 CALLED =======");
            using (new CursorWait())
            {
                LoadDistributionConnections();
                UpdateManageAssignmentVisibility();
                Logger.Info("LoadPage6 - AFTER UpdateManageAssignmentVisibility:");
                Logger.Info($"  - stackPanel21.Visible: {stackPanel21.Visible}");
                Logger.Info($"  - radioGroupManageAssignment.Visible: {radioGroupManageAssignment.Visible}");
            }
            // The null-conditional operator lets the count log as 0 when the connection list has
            // not been assigned.
            Logger.Info($"======= LoadPage6 COMPLETED - Connections count: {connections?.Count ?? 0} =======");
        }
        /// <summary>
        /// Rebuilds the assignments page on every call. Intune connections take precedence: if both
        /// Intune and ConfigMgr connections are selected, only the Intune control is shown. With
        /// neither selected, a hint label is shown instead.
        /// </summary>
        private void LoadPage7()
        {
            try
            {
                using (new CursorWait())
                {
                    var intuneConnections = GetSelectedIntuneConnections();
                    var configMgrConnections = GetSelectedConfigMgrConnections();

                    // Removes the controls added by an earlier visit, so revisiting the page never
                    // stacks two controls.
                    wizardPageManageAssignments.Controls.Clear();

                    if (intuneConnections.Count > 0)
                    {
                        // The Intune control is offered exactly these three action types:
                        // Required, Available and Uninstall.
                        var actionTypes = new List<ActionType> { ActionType.Required, ActionType.Available, ActionType.Uninstall };

                        // SaveIntuneAssignmentGroups is passed in as the callback, so the control
                        // pushes its assignments back into the shared assignment list.
                        this.intuneAssignmentsUserControl = new IntuneAssignmentsUserControl(
                            intuneConnections, actionTypes, messagePublisher, messageboxService, toolSettings,
                            distributionService, SaveIntuneAssignmentGroups);
                        this.intuneAssignmentsUserControl.Dock = DockStyle.Fill;
                        this.intuneAssignmentsUserControl.Location = new System.Drawing.Point(0, 0);
                        wizardPageManageAssignments.Controls.Add(this.intuneAssignmentsUserControl);
                    }
                    else if (configMgrConnections.Count > 0)
                    {
                        Logger.Info($"LoadPage7 - ConfigMgr connections found: {configMgrConnections.Count}");
                        try
                        {
                            Logger.Info("LoadPage7 - Creating SCCMDeploymentsUserControl with multi-connection support...");
                            // Every selected ConfigMgr connection goes to one control, and
                            // SaveSCCMDeploymentConfiguration is its callback. The control is held
                            // only by the page's Controls collection.
                            var deploymentsUserControl = new SCCMDeploymentsUserControl(
                                configMgrConnections,
                                toolSettings,
                                SaveSCCMDeploymentConfiguration);
                            deploymentsUserControl.Dock = DockStyle.Fill;
                            deploymentsUserControl.Location = new System.Drawing.Point(0, 0);
                            wizardPageManageAssignments.Controls.Add(deploymentsUserControl);
                            Logger.Info($"LoadPage7 - SCCMDeploymentsUserControl added to page, Controls.Count={wizardPageManageAssignments.Controls.Count}");
                        }
                        catch (System.IO.FileNotFoundException fnfEx)
                        {
                            Logger.Error($"LoadPage7 - Plugin DLL not found: {fnfEx.Message}");
                            Logger.Error($"LoadPage7 - FusionLog: {fnfEx.FusionLog}");
                            var errorLabel = new System.Windows.Forms.Label
                            {
                                Text = $"ConfigManagerPlugin.dll could not be loaded.\n\n" +
                                       $"The plugin DLL may not be in the application's search path.\n" +
                                       $"Please ensure ConfigManagerPlugin.dll is in the 'plugins' folder next to the executable.\n\n" +
                                       $"Error: {fnfEx.Message}",
                                Dock = DockStyle.Fill,
                                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                                Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular),
                                ForeColor = Color.Red
                            };
                            wizardPageManageAssignments.Controls.Add(errorLabel);
                        }
                        catch (Exception exc)
                        {
                            Logger.Error($"LoadPage7 - Exception creating SCCMDeploymentsUserControl: {exc.Message}");
                            Logger.LogException(exc);
                            var errorLabel = new System.Windows.Forms.Label
                            {
                                Text = $"Error loading ConfigMgr deployment UI:\n\n{exc.Message}",
                                Dock = DockStyle.Fill,
                                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                                Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular),
                                ForeColor = Color.Red
                            };
                            wizardPageManageAssignments.Controls.Add(errorLabel);
                        }
                    }
                    else
                    {
                        Logger.Info("LoadPage7 - No connections selected, adding message label");
                        var messageLabel = new System.Windows.Forms.Label
                        {
                            Text = "Please select at least one Intune or ConfigMgr connection from the previous page.",
                            Dock = DockStyle.Fill,
                            TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                            Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular)
                        };
                        wizardPageManageAssignments.Controls.Add(messageLabel);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner handlers are logged and rethrown with "throw;", which
                // keeps the original stack trace for the caller.
                Logger.Error($"LoadPage7 - Exception: {ex.Message}");
                Logger.LogException(ex);
                throw;
            }
        }
        /// <summary>
        /// Callback handed to the ConfigMgr deployments control. It stamps the form's
        /// manage-assignment choice onto the configuration and stores it on the selected connection
        /// when one is set.
        /// </summary>
        private void SaveSCCMDeploymentConfiguration(DeploymentConfiguration config)
        {
            // Logs the value the control supplied before it is overwritten below, so both values
            // can be compared in the log.
            Logger.Info($"SaveSCCMDeploymentConfiguration - Called with ManageDeployments={config.ManageDeployments}");
            
            // Apply the parent-level manageAssignmentValue to the config
            config.ManageDeployments = this.manageAssignmentValue;
            Logger.Info($"SaveSCCMDeploymentConfiguration - Applied manageAssignmentValue={this.manageAssignmentValue} to config");
            
            // Multi-connection: save to selected connection
            if (selectedConfigMgrConnection != null)
            {
                selectedConfigMgrConnection.DeploymentConfiguration = config;
                Logger.Info($"SaveSCCMDeploymentConfiguration - Saved to selectedConfigMgrConnection");
            }
            else
            {
                // If multi-connection is handled by SCCMDeploymentsUserControl, no action needed here
                Logger.Info("SaveSCCMDeploymentConfiguration - Multi-connection mode: config will be saved by SCCMDeploymentsUserControl");
            }
        }

        /// <summary>
        /// Public callback for the Intune control. It passes the current assignments on to the
        /// shared assignment list that the constructor emptied.
        /// </summary>
        public void SaveIntuneAssignmentGroups(List<IntuneAssignments> intuneAssignments)
        {
            // Update the list with current assignments from the user control
            ManageIntuneAssignmentsList.UpdateListWithIntuneAssignments(intuneAssignments);
        }
    }
}
