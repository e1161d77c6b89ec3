/*
 * Shows vendor patch rows (ProductVpm) in a DevExpress grid filtered by a smart group picked in a
 * combo box, and opens the wizard, patch information, subscription, pause/resume and SAID dialogs
 * from row clicks and a row context menu. LoadViewData checks the login, fills the smart group
 * list and sets the threat score column; selecting the first group raises SelectedIndexChanged,
 * which loads the grid. Most methods read SvmCheckLoginResult from the base class for module
 * flags, filters and the customer id. Context menu clicks store the focused row in RowSelected,
 * and the dialogs and request builders read it back through ProductVpm, so that capture must
 * happen first.
 */
using DevExpress.Utils.Layout;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Microsoft.UpdateServices.Administration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using PauseData = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm.PauseData;
using ResumeData = Welrotec.PatchPublisher.Core.Contexts.Svm.Patch.Vpm.ResumeData;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// Services such as svmService, cacheService, logger and patchUiHelper come from
    /// BasePatchViewControl; ViewType marks this view as Vpm for the shared subscription and
    /// pause/resume calls.
    /// </summary>
    public class VendorPatchViewControl : BasePatchViewControl, IPatchView, IView
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        private ASGridControl gridControlVendorPatches;
        private GridView gridViewVpm;
        private GridColumn ProductName;
        private GridColumn VendorName;
        private GridColumn PatchedVersion;
        private GridColumn DeploymentReady;
        private GridColumn SAID;
        private GridColumn Criticality;
        private GridColumn ThreatScore;
        private GridColumn AdvisoryPublished;
        private GridColumn Insecure;
        private GridColumn EndOfLife;
        private GridColumn Secure;
        private GridColumn Total;
        private GridColumn Hosts;
        private GridColumn UpdatedOn;
        private GridColumn Download;
        private GridColumn VulnerabilityCreateDate;
        private GridColumn DeploymentType;
        /// <summary>
        /// MouseUp compares this with MouseEventArgs.Clicks, so only a single left click opens a
        /// SAID or download link; a double click's second MouseUp carries a higher count and is
        /// ignored.
        /// </summary>
        public const int SingleMouseClick = 1;
        private LabelControl labelControl2;
        private PanelControl panelControl2;
        private TablePanel tablePanel1;
        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private SimpleButton simpleButtonVpmConfigureView;
        private ComboBoxEdit comboBoxEditVpmSmartGroups;
        private GridColumn FileSize;
        /// <summary>
        /// Serves as the Download column's key in Columns[...], as a FieldName case in the grid
        /// handlers, and as the text shown in that column, so all of these must stay equal to the
        /// column's FieldName "Download".
        /// </summary>
        const string DownloadColumnDisplayText = "Download";
        /// <summary>
        /// Sets the order of the row context menu; the same captions are matched as strings in the
        /// Skip rules and in OnContextMenuItem_Click, so renaming one means changing it in all
        /// three places.
        /// </summary>
        private string[] MenuItems = new string[] { "Create Update Package", "Patch Information", "Subscribe to Patch", "Edit Subscription", "Pause Subscription", "Resume Subscription" };
        /// <summary>
        /// Set by the context menu click just before ShowPatchPauseResumePopupAsync runs; true
        /// sends a pause request, false a resume request.
        /// </summary>
        private bool PauseSubscription = false;
        private readonly IMessageBoxService MessageBoxService;
        private RepositoryItemHyperLinkEdit hyperLinkEdit;
        private RepositoryItemHyperLinkEdit hyperLinkSAID;
        private SimpleButton buttonExportToCSV;
        private GridColumn Subscribed;
        private GridColumn SubscriptionStarted;
        public PatchViewType ViewType => PatchViewType.Vpm;

        /// <summary>
        /// Holds the row object captured when a context menu item is clicked; if no row is focused
        /// at that time it keeps whatever it held before.
        /// </summary>
        public object RowSelected { get; set; }

        /// <summary>
        /// Casts RowSelected directly, so a null RowSelected yields null and a non-ProductVpm
        /// object throws InvalidCastException.
        /// </summary>
        public ProductVpm ProductVpm
        {
            get { return (ProductVpm)this.RowSelected; }
        }

        /// <summary>
        /// Null until Configure View closes with OK, so ApplyLocalFilterOverrides does nothing
        /// before the user has saved a configuration there.
        /// </summary>
        internal VpmPatchViewStoreRequestContext LastSavedContext { get; private set; }

        #endregion

        /// <summary>
        /// distributionService is optional and defaults to null; it is passed to the base class and
        /// later to the wizard and subscription forms.
        /// </summary>
        public VendorPatchViewControl(IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, ISvmService svmService, ISvmApiCacheService cacheService, IPatchPublisherToolView patchPublisherToolView, ILog logger, IDistributionService distributionService = null)
            : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, distributionService)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            MessageBoxService = messageBoxService;
            // These two grid handlers are wired here, while MouseUp and PopupMenuShowing are wired
            // in InitializeComponent.
            gridViewVpm.RowCellStyle += GridViewVpm_RowCellStyle;
            gridViewVpm.CustomColumnDisplayText += GridViewVpm_CustomColumnDisplayText;
        }

        /// <summary>
        /// Returns early when the login check fails, leaving the smart group list and the grid
        /// empty.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // The using block spans the awaits, so the wait cursor stays until the smart groups
            // and column settings are done.
            using (new CursorWait())
            {
                var svmUserCheckLoginResult = await CheckLogin();
                if (!svmUserCheckLoginResult)
                {
                    return;
                }
                await this.LoadSmartGroups();
                await this.ShowHideColumns();
            }
        }

        /// <summary>
        /// smartGroupId "0" is the "None" entry that LoadSmartGroups puts first in the combo box.
        /// </summary>
        public async Task LoadVpmGrid(string smartGroupId)
        {
            using (new CursorWait())
            {
                try
                {
                    // Needs SvmCheckLoginResult to be set; the request context is built from its
                    // Data plus the group id, and any exception is logged by the catch below while
                    // the grid keeps its old rows.
                    var data = await patchUiHelper.LoadViewData<ProductVpm>(SvmCheckLoginResult.Data.BuildVpmPatchViewRequestContext(smartGroupId));

                    if (data != null)
                    {
                        if (!SvmCheckLoginResult.IsVpmModuleEnabled)
                        {
                            // Hides the Download column when the VPM module is off; nothing in
                            // this method shows it again.
                            gridViewVpm.Columns[DownloadColumnDisplayText].Visible = false;
                        }

                        // Clearing first makes the grid drop its old binding, so it rebinds even
                        // if the same list instance comes back.
                        this.gridControlVendorPatches.DataSource = null;
                        this.gridControlVendorPatches.DataSource = data;
                    }
                }
                catch (Exception ex)
                {
                    logger.LogException(ex);
                }
            }
        }

        public void SaveViewData()
        {

        }

        public void SetDataSource()
        {

        }

        public async Task ShowPatchWizardForm()
        {
            var patchWizardform = new VpmPatchWizardForm(this, SpsPackageType.VendorPatch, svmService, cacheService, messagePublisher, messageBoxService, patchPublisherToolView, distributionService);
            patchWizardform.CstId = SvmCheckLoginResult.SettingsData.CstId.ToString();

            // LoadDefaultData can leave the form disposed, which is why the IsDisposed check
            // guards ShowDialog.
            await patchWizardform.LoadDefaultData();

            if (!patchWizardform.IsDisposed)
            {
                patchWizardform.ShowDialog();
            }
        }

        public void ShowPatchInformationPopup()
        {
            var vpmPatchInfoForm = new VpmPatchInformationForm(this, svmService, cacheService, messagePublisher, this.progress, SvmCheckLoginResult.SettingsData.CstId);
            vpmPatchInfoForm.LoadViewData(toolSettings);
            vpmPatchInfoForm.ShowDialog();
        }

        private void ShowPatchPublisherPopup()
        {
            var patchPublisherPopupForm = new PatchSubscriptionForm(this, this.ViewType, toolSettings, svmService, cacheService, messagePublisher, messageBoxService, this.distributionService);
            // LoadVpmViewData gets the row through ProductVpm, so RowSelected must already be set
            // by the context menu click.
            patchPublisherPopupForm.LoadVpmViewData(ProductVpm);
            patchPublisherPopupForm.ShowDialog();
        }

        /// <summary>
        /// On success either branch reloads the grid with group "0" ("None"), not with the group
        /// currently selected in the combo box.
        /// </summary>
        private async Task ShowPatchPauseResumePopupAsync()
        {
            if (PauseSubscription)
            {
                var requestData = GetPauseRequestContext();
                var pauseSubscriptionResult = await svmService.PauseSubscribedPatch<SvmSubscriptionResult>(toolSettings, ViewType, requestData, progress);
                if (pauseSubscriptionResult.IsSuccess)
                {
                    MessageBoxService.ShowInfo("Patch subscription paused successfully", "Success");
                    await LoadVpmGrid("0");
                }
                else
                {
                    MessageBoxService.ShowInfo("Patch subscription pause failed", "Failed");
                }
            }
            else
            {
                var requestData = GetResumeRequestContext();
                var resumeSubscriptionResult = await svmService.ResumeSubscribedPatch<SvmSubscriptionResult>(toolSettings, ViewType, requestData, progress);
                if (resumeSubscriptionResult.IsSuccess)
                {
                    MessageBoxService.ShowInfo("Patch subscription resumed successfully", "Success");
                    await LoadVpmGrid("0");
                }
                else
                {
                    MessageBoxService.ShowInfo("Patch subscription resume failed", "Failed");
                }
            }
        }

        /// <summary>
        /// Only the success path returns early; a null result or an exception falls through to the
        /// session-expired message at the end.
        /// </summary>
        public async Task LoadSmartGroups()
        {
            try
            {
                var smartGroupViewResult = await patchUiHelper.LoadSmartGroupViewData<SvmSmartGroupResult>();

                if (smartGroupViewResult != null)
                {
                    // The "None" entry with id "0" is inserted into the returned list at index 0,
                    // so SelectedIndex 0 below selects it and raises SelectedIndexChanged, which
                    // loads the grid.
                    smartGroupViewResult.Data.Insert(0, new ProductSpsSmartGroup { SmartGroupId = "0", SmartGroupName = "None" });
                    comboBoxEditVpmSmartGroups.Properties.Items.Clear();
                    comboBoxEditVpmSmartGroups.Properties.Items.AddRange(smartGroupViewResult.Data);
                    comboBoxEditVpmSmartGroups.SelectedIndex = 0;
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            messageBoxService.ShowSessionExpiredError();
        }

        public async Task ShowHideColumns()
        {
            try
            {
                // Runs the login check first when no login result is cached yet, because the flag
                // read below comes from SvmCheckLoginResult.
                if (SvmCheckLoginResult == null)
                {
                    var svmUserCheckLoginResult = await CheckLogin();
                }
                var threatScoreColumn = gridViewVpm.Columns["ThreatScore"];
                // The chained assignment sets both Visible and ShowInCustomizationForm from the
                // threat module flag, so with the module off the user can't add the column back
                // through the column chooser either.
                threatScoreColumn.Visible = threatScoreColumn.OptionsColumn.ShowInCustomizationForm = SvmCheckLoginResult.IsThreatModuleEnabled;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Order matters: the login check runs first, then the saved filter overrides are copied
        /// onto the login data it leaves in SvmCheckLoginResult, then the grid reloads for the
        /// group currently selected in the combo box.
        /// </summary>
        public async Task RefreshGridFromConfigureView()
        {
            using (new CursorWait())
            {
                await CheckLogin();
                ApplyLocalFilterOverrides();
                ProductSpsSmartGroup smartGroup = comboBoxEditVpmSmartGroups.SelectedItem as ProductSpsSmartGroup;
                await LoadVpmGrid(smartGroup.SmartGroupId);
                await this.ShowHideColumns();
            }
        }

        /// <summary>
        /// Applies the filter overrides saved from the Configure View onto the cached CheckLogin
        /// data so LoadVpmGrid uses the user's selected filters.
        /// </summary>
        private void ApplyLocalFilterOverrides()
        {
            // Without a saved Configure View context or login data there is nothing to merge, so
            // the login filters stay unchanged.
            if (LastSavedContext == null || SvmCheckLoginResult?.Data == null)
            {
                return;
            }

            var data = SvmCheckLoginResult.Data;
            var ctx = LastSavedContext;
            // Each ?? keeps the login value when the saved context leaves that field null; for
            // example, a null deployTypeExe keeps the existing VpmDeployTypeExe, while a non-null
            // value replaces it.
            data.VpmDeployTypeExe = ctx.deployTypeExe ?? data.VpmDeployTypeExe;
            data.VpmDeployTypeMsi = ctx.deployTypeMsi ?? data.VpmDeployTypeMsi;
            data.VpmDeployTypeMsix = ctx.deployTypeMsix ?? data.VpmDeployTypeMsix;
            data.VpmDeployTypeMsp = ctx.deployTypeMsp ?? data.VpmDeployTypeMsp;
            data.VpmDeployTypeMsu = ctx.deployTypeMsu ?? data.VpmDeployTypeMsu;
            data.VpmDeployTypePortable = ctx.deployTypePortable ?? data.VpmDeployTypePortable;
            data.VpmDeployTypeWinZipped = ctx.deployTypeWinZipped ?? data.VpmDeployTypeWinZipped;
            data.VpmDeployTypeWinOthers = ctx.deployTypeWinOthers ?? data.VpmDeployTypeWinOthers;
            data.VpmDeployTypeDmg = ctx.deployTypeDmg ?? data.VpmDeployTypeDmg;
            data.VpmDeployTypePkg = ctx.deployTypePkg ?? data.VpmDeployTypePkg;
            data.VpmDeployTypeMacZipped = ctx.deployTypeMacZipped ?? data.VpmDeployTypeMacZipped;
            data.VpmDeployTypeMacOthers = ctx.deployTypeMacOthers ?? data.VpmDeployTypeMacOthers;
            // The architecture fields keep the same rule, though the names differ between the two
            // sides, e.g. archWinArm goes to VpmArchArm and archMacIntel to VpmArchIntel.
            data.VpmArchWin64 = ctx.archWin64 ?? data.VpmArchWin64;
            data.VpmArchWin32 = ctx.archWin32 ?? data.VpmArchWin32;
            data.VpmArchArm = ctx.archWinArm ?? data.VpmArchArm;
            data.VpmArchArm64 = ctx.archWinArm64 ?? data.VpmArchArm64;
            data.VpmArchNeutral = ctx.archWinNeutral ?? data.VpmArchNeutral;
            data.VpmArchIntel = ctx.archMacIntel ?? data.VpmArchIntel;
            data.VpmArchAppleSilicon = ctx.archMacAppleSilicon ?? data.VpmArchAppleSilicon;
            data.VpmArchMacOthers = ctx.archMacOthers ?? data.VpmArchMacOthers;
        }

        private async void ButtonVpmConfigureView_Click(object sender, EventArgs e)
        {
            var view = new VpmConfigureViewForm(this, svmService, cacheService, messagePublisher, messageBoxService, toolSettings, progress);
            view.LoadViewData(toolSettings);
            if (view.ShowDialog() == DialogResult.OK)
            {
                // The saved context is kept before the cache reset so the refresh below can apply
                // it to the newly checked login data.
                LastSavedContext = view.LastSavedContext;
                // Clears the CheckLogin entry under the key owned by BringYourOwnPatchViewControl
                // so the next login check does not reuse the cached data.
                cacheService.ResetCache(BringYourOwnPatchViewControl.CheckLoginCacheKey);
                await RefreshGridFromConfigureView();
            }
        }

        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // Builds a timestamped name with a leading backslash and passes it to
            // ExportGridService as it is.
            var fileName = string.Format(@"\vpm_{0}.csv", DateTime.Now.ToString("yy-MM-dd_hh-mm-ss"));
            GridView gridViewCsv = gridControlVendorPatches.MainView as GridView;
            // The Download column's visibility is recorded and the column hidden so the link text
            // stays out of the CSV; the recorded value is restored after the export.
            var downloadColumnVisible = gridViewCsv.Columns[DownloadColumnDisplayText].Visible;
            gridViewCsv.Columns[DownloadColumnDisplayText].Visible = false;
            ExportGridService.ExportGridViewData(gridViewCsv, fileName);
            gridViewCsv.Columns[DownloadColumnDisplayText].Visible = downloadColumnVisible;
        }

        private async void ComboBoxEditVpmSmartGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is null while the item list is empty, so a cleared combo box does not
            // trigger a grid load.
            var comboBoxEdit = comboBoxEditVpmSmartGroups.SelectedItem as ProductSpsSmartGroup;
            if (comboBoxEdit != null)
            {
                await LoadVpmGrid(comboBoxEdit.SmartGroupId);
            }
        }

        void gridViewVpm_MouseUp(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;

            if (e.Button == MouseButtons.Left && e.Clicks == SingleMouseClick)
            {
                GridHitInfo info = view.CalcHitInfo(e.Location);

                if (info.InRowCell)
                {
                    // The clicked column's FieldName decides the action; cells in other columns do
                    // nothing.
                    var hyperlinkClickedColumn = info.Column.FieldName;
                    switch (hyperlinkClickedColumn)
                    {
                        case "SAID":
                            // The SAID case reads the focused cell value, which
                            // hyperLinkSAID_OpenLink then checks for empty or "-".
                            var saidName = (view.GetFocusedValue()).ToString();
                            this.hyperLinkSAID_OpenLink(saidName);
                            return;
                        case DownloadColumnDisplayText:
                            // DownloadUri is filled in by GridViewVpm_CustomColumnDisplayText when
                            // the Download cell's text is produced, so the link opened here comes
                            // from that handler.
                            if (!(view.GetRow(info.RowHandle) is ProductVpm focusedPatch))
                            { return; }
                            ProcessInvoker.OpenWebLink(focusedPatch.DownloadUri);
                            break;
                        default:
                            return;
                    }
                }
            }
        }

        public void hyperLinkSAID_OpenLink(string valueSAID)
        {
            // Empty values and the "-" placeholder have no details to show, so no form opens.
            if (string.IsNullOrEmpty(valueSAID) || valueSAID == "-")
            {
                return;
            }
            Form form = new SAIDDetailsViewForm(this, svmService, cacheService, messagePublisher, logger, messageBoxService, patchPublisherToolView, "VP", valueSAID, toolSettings);
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // When the details form closes with OK, the shared CheckLogin cache entry is reset
                // so the next login check fetches fresh data.
                cacheService.ResetCache(BringYourOwnPatchViewControl.CheckLoginCacheKey);
            }
        }

        private void GridViewVpm_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var gridview = sender as GridView;
            var product = gridview.GetRow(e.RowHandle) as ProductVpm;
            switch (e.Column.FieldName)
            {
                case "ProductName":
                    // Green when Deployed is "1" and VpmProductsPatched converts to true,
                    // otherwise gray when DeploymentReady is 0 or less, otherwise blue; for
                    // example, Deployed "0" with DeploymentReady 3 gives blue.
                    e.Appearance.ForeColor = product.Deployed.Equals("1") && Convert.ToBoolean(SvmCheckLoginResult.Data.VpmProductsPatched) ? System.Drawing.Color.Green : product.DeploymentReady <= 0 ? System.Drawing.Color.Gray : System.Drawing.Color.Blue;
                    break;
                case "CriticalityText":
                    // An empty criticality keeps the default cell color.
                    if (string.IsNullOrEmpty(product.CriticalityText))
                    { break; }
                    e.Appearance.ForeColor = PatchViewExtensions.GetColorByCriticalityText(product.CriticalityText);
                    break;
                case "DownloadAvailable":
                    // Only rows whose DownloadAvailable equals "Download" get the blue link color.
                    if (product.DownloadAvailable.Equals(DownloadColumnDisplayText))
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Blue;
                    }
                    break;
            }
        }

        private void GridViewVpm_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // A negative index has no data-source row behind it, so there is no ProductVpm to
            // read.
            if (e.ListSourceRowIndex < 0)
            {
                return;
            }

            var vpm = patchPublisherToolView.GetRowFromGrid<ProductVpm>(sender, e.ListSourceRowIndex, gridControlVendorPatches);
            if (vpm == null)
            {
                return;
            }
            switch (e.Column.FieldName)
            {
                case DownloadColumnDisplayText:
                    // Shows "Download" only when the VPM module is enabled, otherwise an empty
                    // cell.
                    e.DisplayText = SvmCheckLoginResult.IsVpmModuleEnabled ? DownloadColumnDisplayText : string.Empty;
                    // As a side effect, stores the download address on the row object, built from
                    // the row's VpmId and the customer id; the MouseUp handler later opens this
                    // value.
                    vpm.DownloadUri = string.Format("https://dl.download.example/?action=vpm_download_svm&src=vpm&token={0}&vpm_id={1}&cstid={2}&src=vpm", "YOUR_DOWNLOAD_TOKEN", vpm?.VpmId, SvmCheckLoginResult?.SettingsData?.CstId);
                    break;
                case "FileSizeInMB":
                    // Expects the value to be a boxed double; for example, 12.3456 is shown as
                    // "12.35 MB".
                    e.DisplayText = ((double)e.Value).ToString("0.00") + " MB";
                    break;
                default:
                    break;
            }
        }
        private void GridViewPatches_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only row menus are replaced; column and group menus keep their defaults.
            if (e.MenuType != GridMenuType.Row)
            {
                return;
            }

            if (!SvmCheckLoginResult.IsVpmModuleEnabled)
            {
                // With the VPM module off, the default row menu is returned untouched, since this
                // return comes before the Clear.
                return;
            }

            var rowHandle = e.HitInfo.RowHandle;

            e.Menu.Items.Clear();

            var view = sender as GridView;
            var productVpm = view.GetRow(rowHandle) as ProductVpm;
            // A row counts as ready when DeploymentReady is above 0, as subscribed when Subscribed
            // is above 0, and as paused when Subscribed is exactly 2.
            var showPatchMenu = productVpm != null && productVpm.DeploymentReady > 0;
            var patchSubscribed = productVpm != null && productVpm.Subscribed > 0;
            var pauseSubscribed = productVpm != null && productVpm.Subscribed == 2;
            foreach (string menuItem in MenuItems)
            {
                // An item is dropped if any rule matches. For ready rows: Subscribed 0 shows
                // Create, Information and Subscribe; Subscribed 1 shows Create, Information, Edit
                // and Pause; Subscribed 2 shows Create, Information, Edit and Resume.
                if (SkipNotReadyPatchMenuItem(showPatchMenu, menuItem, productVpm) ||
                    SkipSubscribeMenuItem(showPatchMenu, patchSubscribed, menuItem) ||
                    SkipEditSubscribeMenuItem(showPatchMenu, patchSubscribed, menuItem) ||
                    SkipPauseMenuItem(showPatchMenu, patchSubscribed, pauseSubscribed, menuItem) ||
                    SkipResumeMenuItem(showPatchMenu, patchSubscribed, pauseSubscribed, menuItem) ||
                    SkipPauseUnsubscribeMenuItem(showPatchMenu, patchSubscribed, menuItem) ||
                    SkipResumeUnsubscribeMenuItem(showPatchMenu, patchSubscribed, menuItem))
                {
                    continue;
                }

                DXMenuItem item = CreateMenuItem(view, menuItem);
                item.BeginGroup = true;
                e.Menu.Items.Add(item);
            }
        }

        /// <summary>
        /// Only for rows that are not ready: PKG rows whose file name contains neither ".zip" nor
        /// ".tar" keep Create Update Package, other rows lose it too, and all of them lose the four
        /// subscription items, leaving Patch Information.
        /// </summary>
        private static bool SkipNotReadyPatchMenuItem(bool showPatch, string menuItem, ProductVpm productVpm)
        {
            return productVpm.Type == "PKG" && !(productVpm.Filename.Contains(".zip") || productVpm.Filename.Contains(".tar")) ? !showPatch && menuItem.In("Subscribe to Patch", "Edit Subscription", "Pause Subscription", "Resume Subscription") : !showPatch && menuItem.In("Create Update Package", "Subscribe to Patch", "Edit Subscription", "Pause Subscription", "Resume Subscription");
        }

        private static bool SkipSubscribeMenuItem(bool showPatch, bool patchSubscribed, string menuItem)
        {
            return showPatch && patchSubscribed && menuItem.Equals("Subscribe to Patch");
        }

        private static bool SkipEditSubscribeMenuItem(bool showPatch, bool patchSubscribed, string menuItem)
        {
            return showPatch && !patchSubscribed && menuItem.Equals("Edit Subscription");
        }

        /// <summary>
        /// A paused subscription (Subscribed 2) on a ready row hides Pause, leaving Resume.
        /// </summary>
        private static bool SkipPauseMenuItem(bool showPatch, bool patchSubscribed, bool pauseSubscription, string menuItem)
        {
            return showPatch &&
                patchSubscribed &&
                pauseSubscription &&
                menuItem.Equals("Pause Subscription");
        }

        /// <summary>
        /// An active, unpaused subscription on a ready row hides Resume, leaving Pause.
        /// </summary>
        private static bool SkipResumeMenuItem(bool showPatch, bool patchSubscribed, bool pauseSubscription, string menuItem)
        {
            return showPatch &&
                patchSubscribed &&
                !pauseSubscription &&
                menuItem.Equals("Resume Subscription");
        }

        /// <summary>
        /// A ready row without a subscription has nothing to pause or resume, so this rule and the
        /// next one drop both items.
        /// </summary>
        private static bool SkipPauseUnsubscribeMenuItem(bool showPatch, bool patchSubscribed, string menuItem)
        {
            return showPatch && !patchSubscribed && menuItem.Equals("Pause Subscription");
        }

        private static bool SkipResumeUnsubscribeMenuItem(bool showPatch, bool patchSubscribed, string menuItem)
        {
            return showPatch && !patchSubscribed && menuItem.Equals("Resume Subscription");
        }

        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // Every item shares OnContextMenuItem_Click and carries the caption that handler
            // switches on; the checked state is taken from the view's AllowCellMerge option.
            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, new EventHandler(OnContextMenuItem_Click));
        }

        private async void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Captures the focused row before dispatch, because every dialog and request
                // builder below reads RowSelected through ProductVpm.
                if (gridViewVpm?.FocusedRowHandle >= 0)
                {
                    RowSelected = gridViewVpm.GetRow(gridViewVpm.FocusedRowHandle);
                }
                // The caption is the only link between the menu item and its action, so it must
                // match a case here exactly.
                switch ((sender as DXMenuCheckItem).Caption)
                {
                    case "Create Update Package":
                        await this.ShowPatchWizardForm();
                        break;
                    case "Patch Information":
                        this.ShowPatchInformationPopup();
                        break;
                    case "Subscribe to Patch":
                    case "Edit Subscription":
                        this.ShowPatchPublisherPopup();
                        break;
                    case "Pause Subscription":
                        // The flag is set before the pause/resume task starts, since that method
                        // reads it to choose the request; the task is not awaited here.
                        PauseSubscription = true;
                        _ = this.ShowPatchPauseResumePopupAsync();
                        break;
                    case "Resume Subscription":
                        PauseSubscription = false;
                        _ = this.ShowPatchPauseResumePopupAsync();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private VpmPackageSubscriptionPauseRequestContext GetPauseRequestContext()
        {
            // The request carries a single entry holding the selected row's VpmId and ProductName.
            var vpmpausedata = new List<PauseData>();
            vpmpausedata.Add(new PauseData
            {
                vpm_id = ProductVpm.VpmId,
                product_name = ProductVpm.ProductName
            });
            return new VpmPackageSubscriptionPauseRequestContext(vpmpausedata);
        }

        private VpmPackageSubscriptionResumeRequestContext GetResumeRequestContext()
        {
            // Built the same way as the pause request, with one entry for the selected row.
            var vpmresumedata = new List<ResumeData>();
            vpmresumedata.Add(new ResumeData
            {
                vpm_id = ProductVpm.VpmId,
                product_name = ProductVpm.ProductName
            });
            return new VpmPackageSubscriptionResumeRequestContext(vpmresumedata);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControlVendorPatches = new Welrotec.PatchPublisher.Controls.Core.ASGridControl();
            this.gridViewVpm = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ProductName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VendorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PatchedVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DeploymentReady = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SAID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Criticality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ThreatScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.AdvisoryPublished = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VulnerabilityCreateDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DeploymentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Insecure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Secure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Total = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Hosts = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Download = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FileSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Subscribed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SubscriptionStarted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEditVpmSmartGroups = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonVpmConfigureView = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.hyperLinkSAID = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.hyperLinkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.buttonExportToCSV = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVendorPatches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVpm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditVpmSmartGroups.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlVendorPatches
            // 
            this.gridControlVendorPatches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlVendorPatches.Location = new System.Drawing.Point(0, 0);
            this.gridControlVendorPatches.MainView = this.gridViewVpm;
            this.gridControlVendorPatches.Name = "gridControlVendorPatches";
            this.gridControlVendorPatches.Size = new System.Drawing.Size(1158, 619);
            this.gridControlVendorPatches.TabIndex = 0;
            this.gridControlVendorPatches.UseEmbeddedNavigator = true;
            this.gridControlVendorPatches.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVpm});
            // 
            // gridViewVpm
            // 
            this.gridViewVpm.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridViewVpm.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewVpm.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewVpm.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewVpm.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewVpm.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewVpm.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 7.95F);
            this.gridViewVpm.Appearance.Row.Options.UseFont = true;
            this.gridViewVpm.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewVpm.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridViewVpm.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ProductName,
            this.VendorName,
            this.PatchedVersion,
            this.DeploymentReady,
            this.SAID,
            this.Criticality,
            this.ThreatScore,
            this.AdvisoryPublished,
            this.VulnerabilityCreateDate,
            this.DeploymentType,
            this.Insecure,
            this.EndOfLife,
            this.Secure,
            this.Total,
            this.Hosts,
            this.UpdatedOn,
            this.Download,
            this.FileSize,
            this.Subscribed,
            this.SubscriptionStarted});
            this.gridViewVpm.GridControl = this.gridControlVendorPatches;
            this.gridViewVpm.Name = "gridViewVpm";
            this.gridViewVpm.OptionsBehavior.Editable = false;
            this.gridViewVpm.OptionsFind.AlwaysVisible = true;
            this.gridViewVpm.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.gridViewVpm.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewVpm.OptionsView.ShowGroupPanel = false;
            this.gridViewVpm.OptionsView.ShowIndicator = false;
            this.gridViewVpm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewVpm_MouseUp);
            this.gridViewVpm.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridViewPatches_PopupMenuShowing);
            // 
            // ProductName
            // 
            this.ProductName.Caption = "Product";
            this.ProductName.FieldName = "ProductName";
            this.ProductName.MinWidth = 25;
            this.ProductName.Name = "ProductName";
            this.ProductName.Visible = true;
            this.ProductName.VisibleIndex = 0;
            this.ProductName.Width = 162;
            // 
            // VendorName
            // 
            this.VendorName.Caption = "Vendor";
            this.VendorName.FieldName = "VendorName";
            this.VendorName.MinWidth = 25;
            this.VendorName.Name = "VendorName";
            this.VendorName.Visible = true;
            this.VendorName.VisibleIndex = 1;
            this.VendorName.Width = 54;
            // 
            // PatchedVersion
            // 
            this.PatchedVersion.Caption = "Patched Version";
            this.PatchedVersion.FieldName = "PatchedVersion";
            this.PatchedVersion.MinWidth = 25;
            this.PatchedVersion.Name = "PatchedVersion";
            this.PatchedVersion.Visible = true;
            this.PatchedVersion.VisibleIndex = 2;
            this.PatchedVersion.Width = 54;
            // 
            // DeploymentReady
            // 
            this.DeploymentReady.Caption = "Deployment Ready";
            this.DeploymentReady.FieldName = "DeploymentReadyStatus";
            this.DeploymentReady.MinWidth = 25;
            this.DeploymentReady.Name = "DeploymentReady";
            this.DeploymentReady.Visible = true;
            this.DeploymentReady.VisibleIndex = 3;
            this.DeploymentReady.Width = 54;
            // 
            // SAID
            // 
            this.SAID.Caption = "SAID";
            this.SAID.FieldName = "SAID";
            this.SAID.MinWidth = 25;
            this.SAID.Name = "SAID";
            this.SAID.Visible = true;
            this.SAID.VisibleIndex = 4;
            this.SAID.Width = 54;
            this.SAID.ColumnEdit = this.hyperLinkSAID;
            // 
            // Criticality
            // 
            this.Criticality.Caption = "Criticality";
            this.Criticality.FieldName = "CriticalityText";
            this.Criticality.MinWidth = 25;
            this.Criticality.Name = "Criticality";
            this.Criticality.Visible = true;
            this.Criticality.VisibleIndex = 5;
            this.Criticality.Width = 54;
            // 
            // ThreatScore
            // 
            this.ThreatScore.AppearanceCell.Options.UseTextOptions = true;
            this.ThreatScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ThreatScore.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ThreatScore.Caption = "Threat Score";
            this.ThreatScore.FieldName = "ThreatScore";
            this.ThreatScore.FieldNameSortGroup = "VulnerabilityThreatScore";
            this.ThreatScore.MinWidth = 25;
            this.ThreatScore.Name = "ThreatScore";
            this.ThreatScore.Visible = true;
            this.ThreatScore.VisibleIndex = 6;
            this.ThreatScore.Width = 54;
            // 
            // AdvisoryPublished
            // 
            this.AdvisoryPublished.Caption = "Advisory Published";
            this.AdvisoryPublished.FieldName = "AdvisoryPublished";
            this.AdvisoryPublished.MinWidth = 25;
            this.AdvisoryPublished.Name = "AdvisoryPublished";
            this.AdvisoryPublished.Visible = true;
            this.AdvisoryPublished.VisibleIndex = 7;
            this.AdvisoryPublished.Width = 54;
            // 
            // VulnerabilityCreateDate
            // 
            this.VulnerabilityCreateDate.Caption = "Architecture";
            this.VulnerabilityCreateDate.FieldName = "Platform";
            this.VulnerabilityCreateDate.MinWidth = 25;
            this.VulnerabilityCreateDate.Name = "VulnerabilityCreateDate";
            this.VulnerabilityCreateDate.Visible = true;
            this.VulnerabilityCreateDate.VisibleIndex = 8;
            this.VulnerabilityCreateDate.Width = 54;
            // 
            // DeploymentType
            // 
            this.DeploymentType.Caption = "Deployment Type";
            this.DeploymentType.FieldName = "DeploymentTypeDisplay";
            this.DeploymentType.MinWidth = 25;
            this.DeploymentType.Name = "DeploymentType";
            this.DeploymentType.Visible = true;
            this.DeploymentType.VisibleIndex = 9;
            this.DeploymentType.Width = 80;
            // 
            // Insecure
            // 
            this.Insecure.AppearanceCell.Options.UseTextOptions = true;
            this.Insecure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Insecure.Caption = "Insecure";
            this.Insecure.FieldName = "Insecure";
            this.Insecure.MinWidth = 25;
            this.Insecure.Name = "Insecure";
            this.Insecure.Visible = true;
            this.Insecure.VisibleIndex = 10;
            this.Insecure.Width = 54;
            // 
            // EndOfLife
            // 
            this.EndOfLife.AppearanceCell.Options.UseTextOptions = true;
            this.EndOfLife.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.EndOfLife.Caption = "End-Of-Life";
            this.EndOfLife.FieldName = "EndOfLife";
            this.EndOfLife.MinWidth = 25;
            this.EndOfLife.Name = "EndOfLife";
            this.EndOfLife.Visible = true;
            this.EndOfLife.VisibleIndex = 11;
            this.EndOfLife.Width = 54;
            // 
            // Secure
            // 
            this.Secure.AppearanceCell.Options.UseTextOptions = true;
            this.Secure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Secure.Caption = "Secure";
            this.Secure.FieldName = "Secure";
            this.Secure.MinWidth = 25;
            this.Secure.Name = "Secure";
            this.Secure.Visible = true;
            this.Secure.VisibleIndex = 12;
            this.Secure.Width = 54;
            // 
            // Total
            // 
            this.Total.AppearanceCell.Options.UseTextOptions = true;
            this.Total.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Total.Caption = "Total";
            this.Total.FieldName = "Total";
            this.Total.MinWidth = 25;
            this.Total.Name = "Total";
            this.Total.Visible = true;
            this.Total.VisibleIndex = 13;
            this.Total.Width = 54;
            // 
            // Hosts
            // 
            this.Hosts.AppearanceCell.Options.UseTextOptions = true;
            this.Hosts.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Hosts.Caption = "Hosts";
            this.Hosts.FieldName = "Hosts";
            this.Hosts.MinWidth = 25;
            this.Hosts.Name = "Hosts";
            this.Hosts.Visible = true;
            this.Hosts.VisibleIndex = 14;
            this.Hosts.Width = 54;
            // 
            // UpdatedOn
            // 
            this.UpdatedOn.Caption = "Updated On";
            this.UpdatedOn.FieldName = "UpdatedOnFormatted";
            this.UpdatedOn.FieldNameSortGroup = "UpdatedOn";
            this.UpdatedOn.MinWidth = 25;
            this.UpdatedOn.Name = "UpdatedOn";
            this.UpdatedOn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.UpdatedOn.Visible = true;
            this.UpdatedOn.VisibleIndex = 15;
            this.UpdatedOn.Width = 54;
            // 
            // Download
            // 
            this.Download.Caption = "Download";
            this.Download.FieldName = "Download";
            this.Download.MinWidth = 32;
            this.Download.Name = "Download";
            this.Download.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.Download.Visible = true;
            this.Download.VisibleIndex = 16;
            this.Download.Width = 70;
            this.Download.ColumnEdit = this.hyperLinkEdit;
            // 
            // FileSize
            // 
            this.FileSize.AppearanceCell.Options.UseTextOptions = true;
            this.FileSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.FileSize.Caption = "File Size";
            this.FileSize.FieldName = "FileSizeInMB";
            this.FileSize.MinWidth = 25;
            this.FileSize.Name = "FileSize";
            this.FileSize.Visible = true;
            this.FileSize.VisibleIndex = 17;
            this.FileSize.Width = 54;
            // 
            // Subscribed
            // 
            this.Subscribed.Caption = "Subscribed";
            this.Subscribed.FieldName = "SubscriptionStatus";
            this.Subscribed.MinWidth = 25;
            this.Subscribed.Name = "Subscribed";
            this.Subscribed.Visible = true;
            this.Subscribed.VisibleIndex = 18;
            this.Subscribed.Width = 54;
            // 
            // SubscriptionStarted
            // 
            this.SubscriptionStarted.Caption = "Subscription Started";
            this.SubscriptionStarted.FieldName = "SubscriptionStarted";
            this.SubscriptionStarted.FieldNameSortGroup = "CreatedOn";
            this.SubscriptionStarted.MinWidth = 25;
            this.SubscriptionStarted.Name = "SubscriptionStarted";
            this.SubscriptionStarted.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.SubscriptionStarted.Visible = true;
            this.SubscriptionStarted.VisibleIndex = 19;
            this.SubscriptionStarted.Width = 69;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 14);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 16);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Smart Groups:";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl2, 0);
            this.panelControl2.Controls.Add(this.gridControlVendorPatches);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(1, 45);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new System.Drawing.Size(1158, 619);
            this.panelControl2.TabIndex = 23;
            // 
            // tablePanel1
            // 
            this.tablePanel1.AutoScroll = true;
            this.tablePanel1.AutoSize = true;
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 44.02F)});
            this.tablePanel1.Controls.Add(this.panelControl2);
            this.tablePanel1.Controls.Add(this.panelControl1);
            this.tablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel1.Location = new System.Drawing.Point(0, 0);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 2.08F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(1160, 665);
            this.tablePanel1.TabIndex = 22;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.comboBoxEditVpmSmartGroups);
            this.panelControl1.Controls.Add(this.simpleButtonVpmConfigureView);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.buttonExportToCSV);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(1, 1);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.panelControl1.Name = "panelControl1";
            this.tablePanel1.SetRow(this.panelControl1, 0);
            this.panelControl1.Size = new System.Drawing.Size(1158, 42);
            this.panelControl1.TabIndex = 22;
            // 
            // comboBoxEditVpmSmartGroups
            // 
            this.comboBoxEditVpmSmartGroups.Location = new System.Drawing.Point(98, 11);
            this.comboBoxEditVpmSmartGroups.Name = "comboBoxEditVpmSmartGroups";
            this.comboBoxEditVpmSmartGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditVpmSmartGroups.Size = new System.Drawing.Size(359, 22);
            this.comboBoxEditVpmSmartGroups.TabIndex = 23;
            this.comboBoxEditVpmSmartGroups.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEditVpmSmartGroups_SelectedIndexChanged);
            // 
            // simpleButtonVpmConfigureView
            // 
            this.simpleButtonVpmConfigureView.Location = new System.Drawing.Point(463, 11);
            this.simpleButtonVpmConfigureView.Name = "simpleButtonVpmConfigureView";
            this.simpleButtonVpmConfigureView.Size = new System.Drawing.Size(103, 22);
            this.simpleButtonVpmConfigureView.TabIndex = 22;
            this.simpleButtonVpmConfigureView.Text = "Configure View";
            this.simpleButtonVpmConfigureView.Click += new System.EventHandler(this.ButtonVpmConfigureView_Click);
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Location = new System.Drawing.Point(1320, 11);
            this.buttonExportToCSV.Margin = new System.Windows.Forms.Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new System.Drawing.Size(103, 22);
            this.buttonExportToCSV.TabIndex = 24;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new System.EventHandler(this.buttonExportToCSV_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(2, 3);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 16);
            this.labelControl1.TabIndex = 21;
            // 
            // VendorPatchViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Controls.Add(this.labelControl1);
            this.Name = "VendorPatchViewControl";
            this.Size = new System.Drawing.Size(1160, 665);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVendorPatches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVpm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditVpmSmartGroups.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and when it exists; base.Dispose
            // runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
