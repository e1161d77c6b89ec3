/*
 * A grid view of patchable products, filtered by a smart group and a package type, which lets the
 * user open download links, open SAID details, export to CSV and request a patch. LoadViewData
 * runs the login check first, then fills the two lookups. Selecting a value in either lookup
 * raises EditValueChanged, and once both lookups hold a value, LoadGrid fetches ProductByop rows
 * for that pair. The display-text handler stores each row's DownloadUri, and the click handler
 * later opens that link. The context-menu handlers and the dialog launchers set RowSelected from
 * the focused row before opening a form that is given this control.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public class BringYourOwnPatchViewControl : BasePatchViewControl, IPatchView, ICustomButtonView, ViewModels.IView
    {
        /// <summary>
        /// Click count that the mouse-up handlers require, so that double clicks are ignored.
        /// </summary>
        public const int SingleMouseClick = 1;
        /// <summary>
        /// Captions added to the row context menu; OnContextMenuItem_Click matches on these same
        /// strings.
        /// </summary>
        private string[] MenuItems = new string[] { "Request Patch" };
        /// <summary>
        /// Cache key cleared after the SAID details dialog closes with OK.
        /// </summary>
        internal const string CheckLoginCacheKey = "CheckLogin";
        /// <summary>
        /// Warning text shown by ShowPatchInformationPopup when the settings hold no service
        /// connections.
        /// </summary>
        private const string AdminStudioConnection = "A connection to AdminStudio must be configured to send a patch request to AdminStudio.";

        private IContainer components;
        private ASGridControl gridControlByoPatches;
        private GridView gridViewPatches;
        private GridColumn ProductName;
        private GridColumn VendorName;
        private GridColumn PatchedVersion;
        private GridColumn AdvisoryDescription;
        /// <summary>
        /// Compared against hit-test results in gridView_MouseUp to detect clicks on SAID cells.
        /// </summary>
        private GridColumn SAID;
        private GridColumn Criticality;
        private GridColumn ThreatScore;
        private GridColumn CVSSBaseScore;
        private GridColumn Insecure;
        private GridColumn EndOfLife;
        private GridColumn Secure;
        private GridColumn Total;
        private GridColumn Hosts;
        private GridColumn CVSS4BaseScore;
        private GridColumn CVSS3BaseScore;
        private GridColumn CVSS2BaseScore;
        /// <summary>
        /// Compared against hit-test results in GridViewPatches_MouseUp to detect clicks on
        /// download cells.
        /// </summary>
        private GridColumn Download;
        private GridColumn ProductType;
        private LabelControl labelControl2;
        /// <summary>
        /// Its ValueMember is SmartGroupId, so EditValue holds the id that is passed to LoadGrid.
        /// </summary>
        private LookUpEdit lookUpEditSmartGroups;
        /// <summary>
        /// Its ValueMember is Name, so EditValue holds values such as "All", "SPS", "VPM" or
        /// "nopackage".
        /// </summary>
        private LookUpEdit lookUpEditPackageType;
        private PanelControl panelControl2;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private RepositoryItemHyperLinkEdit hyperLinkEdit;
        private RepositoryItemHyperLinkEdit hyperLinkSAID;
        private SimpleButton buttonExportToCSV;

        /// <summary>
        /// Identifies this control as the BYOP patch view.
        /// </summary>
        public PatchViewType ViewType
        {
            get { return PatchViewType.Byop; }
        }

        /// <summary>
        /// Row object taken from the focused grid row just before a wizard or popup is opened with
        /// this control as its owner.
        /// </summary>
        public object RowSelected { get; set; }

        public BringYourOwnPatchViewControl(ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, ILog logger,
            IPatchPublisherToolView patchPublisherToolView, IDistributionService distributionService = null) : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, distributionService)
        {
            InitializeComponent();

            // Fills the host container once the designer layout has been built.
            Dock = DockStyle.Fill;
        }

        //Get the Login details
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // Keeps the wait cursor shown across the awaited login check and smart-group load.
            using (new CursorWait())
            {
                bool isLoginSuccess = await CheckLogin();
                // A failed login stops here, so the lookups stay empty and no grid load is
                // triggered.
                if (!isLoginSuccess)
                {
                    return;
                }
                else
                {
                    // Order matters: setting the smart-group index fires its change handler while
                    // the package type is still null, so nothing loads yet. LoadPackageTypes then
                    // sets the second value, and that change starts the first grid load.
                    await LoadSmartGroups();
                    LoadPackageTypes();
                    // Runs after the login check because it reads SvmCheckLoginResult.
                    ShowHideColumns();
                }
            }
        }

        public async Task LoadGrid(string smartGroupId, string packageType)
        {
            try
            {
                using (new CursorWait())
                {
                    // Builds the request from the raw lookup values, for example a smart group id
                    // and "SPS".
                    var viewData = this.patchUiHelper.LoadViewData<ProductByop>(new ByopPatchViewRequestContext(smartGroupId, packageType));
                    await viewData;

                    // A null result leaves the previous rows in the grid instead of clearing it.
                    if (viewData.Result != null)
                        gridControlByoPatches.DataSource = viewData.Result;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, because callers are async event handlers.
                logger.LogException(ex);
            }
        }

        private async Task LoadSmartGroups()
        {
            try
            {
                var smartGroups = await this.patchUiHelper.LoadSmartGroupViewData<SvmSmartGroupResult>();
                if (smartGroups != null)
                {
                    lookUpEditSmartGroups.Properties.DataSource = smartGroups.Data;

                    // Shows only the name column in the dropdown, with an empty caption.
                    var smartGroupNameColumn = new LookUpColumnInfo("SmartGroupName", "", 100);
                    lookUpEditSmartGroups.Properties.Columns.Clear();
                    lookUpEditSmartGroups.Properties.Columns.Add(smartGroupNameColumn);

                    // Selects the first group, which raises EditValueChanged.
                    lookUpEditSmartGroups.ItemIndex = 0;
                    // Returning here skips the session-expired message, which is reached only on a
                    // null result or an exception.
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            messageBoxService.ShowSessionExpiredError();
        }

        private void LoadPackageTypes()
        {
            var packageTypes = new List<ByoPatchPackageType>();
            // Fixed list whose Name values are the codes that the Download display-text logic
            // compares against ("VPM", "SPS").
            packageTypes.Insert(0, new ByoPatchPackageType { Name = "All", DisplayName = "Show All Packages" });
            packageTypes.Insert(1, new ByoPatchPackageType { Name = "SPS", DisplayName = "SPS Package" });
            packageTypes.Insert(2, new ByoPatchPackageType { Name = "VPM", DisplayName = "VPM Package" });
            packageTypes.Insert(3, new ByoPatchPackageType { Name = "nopackage", DisplayName = "No Package" });

            var packageTypeColumn = new LookUpColumnInfo("DisplayName", "", 100);
            lookUpEditPackageType.Properties.Columns.Clear();
            lookUpEditPackageType.Properties.Columns.Add(packageTypeColumn);
            lookUpEditPackageType.Properties.DataSource = packageTypes;

            // Selecting "All" raises EditValueChanged, which triggers the grid load when a smart
            // group is already chosen.
            lookUpEditPackageType.ItemIndex = 0;
        }

        private void ShowHideColumns()
        {
            try
            {
                GridColumn TheatScoreColumn = gridViewPatches.Columns["ThreatScore"];
                // The column is shown and customizable only when the login result exists and
                // reports the threat module enabled; a null result hides it.
                TheatScoreColumn.OptionsColumn.ShowInCustomizationForm = SvmCheckLoginResult?.IsThreatModuleEnabled == true;
                TheatScoreColumn.Visible = SvmCheckLoginResult?.IsThreatModuleEnabled == true;
            }
            catch(Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Gives the host one bar button name, paired with true.
        /// </summary>
        public KeyValuePair<IEnumerable<string>, bool> GetBarButtonItemNames()
        {
            var barButtonItemNames = new List<string>() { "barBtnItemCustomPackage" };
            return new KeyValuePair<IEnumerable<string>, bool>(barButtonItemNames, true);
        }

        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }

        private async void ComboEditSmartGroup_EditValueChanged(object sender, EventArgs e)
        {
            // Both lookups must hold a value; during startup only the second one to be set passes
            // this check.
            if (lookUpEditSmartGroups.EditValue != null && lookUpEditPackageType.EditValue != null)
            {
                await LoadGrid(lookUpEditSmartGroups.EditValue.ToString(), lookUpEditPackageType.EditValue.ToString());
            }
        }

        private async void ComboEditPackageType_EditValueChanged(object sender, EventArgs e)
        {
            if (lookUpEditSmartGroups.EditValue != null && lookUpEditPackageType.EditValue != null)
            {
                await LoadGrid(lookUpEditSmartGroups.EditValue.ToString(), lookUpEditPackageType.EditValue.ToString());
            }
        }

        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // Builds a file name from a timestamp in the yy-MM-dd_hh-mm-ss format.
            string filePath = string.Format(@"\byop_{0}.csv", DateTime.Now.ToString("yy-MM-dd_hh-mm-ss"));
            var gridView = gridControlByoPatches.MainView as GridView;
            // The Download column is hidden only while exporting, so its link text stays out of
            // the CSV, then shown again.
            gridView.Columns["Download"].Visible = false;
            ExportGridService.ExportGridViewData(gridView, filePath);
            gridView.Columns["Download"].Visible = true;
        }

        private void GridViewPatches_MouseUp(object sender, MouseEventArgs e)
        {
            // Only single left clicks open a link; right clicks are left for the context menu.
            if (e.Button != MouseButtons.Left || e.Clicks != SingleMouseClick)
                return;

            GridView view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(e.Location);

            if ((info.InRowCell && info.Column == Download))
            {
                ProductByop rowProp = view.GetRow(info.RowHandle) as ProductByop;
                if (rowProp == null)
                    return;
                // DownloadUri was stored on the row earlier by
                // GridViewPatches_CustomColumnDisplayText, so the column must have been drawn
                // before a click can open it.
                ProcessInvoker.OpenWebLink(rowProp.DownloadUri);
            }
        }

        private void GridViewPatches_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Negative indices are not data rows, so there is no product to read.
            if (e.ListSourceRowIndex < 0) return;
            switch (e.Column.FieldName)
            {
                case "Download":
                    if (lookUpEditPackageType.EditValue == null) return;
                    ProductByop product = patchPublisherToolView.GetRowFromGrid<ProductByop>(sender, e.ListSourceRowIndex, gridControlByoPatches);
                    if (product == null)
                        return;
                    // A direct link takes priority unless the filter is "VPM". With "All" and a
                    // row holding both Download and VpmId, this branch wins; with "VPM", the VPM
                    // branch is used instead.
                    if (lookUpEditPackageType.EditValue.ToString() != "VPM" && !string.IsNullOrEmpty(product.Download))
                    {
                        product.DownloadUri = product.Download;
                        e.DisplayText = "Download";
                    }
                    else if (lookUpEditPackageType.EditValue.ToString() != "SPS" && !string.IsNullOrEmpty(product.VpmId))
                    {
                        // The link is built from the row's VpmId and the customer id in the login
                        // settings, and it is stored even when the module is disabled.
                        product.DownloadUri = $"https://downloads.example/?action=vpm_download_svm&src=vpm&token=<VPM_DOWNLOAD_TOKEN>&vpm_id={product.VpmId}&cstid={SvmCheckLoginResult?.SettingsData?.CstId}";
                        // The link text is blank when the VPM module is off, so the cell looks
                        // empty even though DownloadUri is set.
                        e.DisplayText = SvmCheckLoginResult.IsVpmModuleEnabled ? "Download (VPM)" : string.Empty;
                    }
                    else
                    {
                        // Rows with no usable link show an empty cell, and their DownloadUri is
                        // left as it was.
                        e.DisplayText = string.Empty;
                    }
                    break;
                case "CVSS2BaseScore":
                case "CVSS3BaseScore":
                case "CVSS4BaseScore":
                    if (!String.IsNullOrEmpty(e.DisplayText))
                        e.DisplayText = double.Parse(e.DisplayText, CultureInfo.InvariantCulture.NumberFormat).ToString();
                    break;
                default:
                    return;
            }
        }

        private void GridViewPatches_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            string columnName = e.Column.FieldName;
            if (columnName != null)
            {
                switch (columnName)
                {
                    case "CVSSBaseScore":
                        ProductByop rowProp = ((sender as GridView).GetRow(e.RowHandle)) as ProductByop;
                        if (rowProp == null)
                            return;
                        if (!string.IsNullOrEmpty(rowProp.CVSSBaseScore))
                        {
                            // Expects a label and a number separated by a colon, so "X:7.5" colors
                            // by 7.5. Values without a colon keep the default color.
                            string[] scoreParts = rowProp.CVSSBaseScore.Split(':');
                            if (scoreParts != null && scoreParts.Length > 1)
                            {
                                double score = Convert.ToDouble(scoreParts[1]);
                                e.Appearance.ForeColor = score.GetCvssForeColorByValue();
                            }
                        }
                        break;
                    case "CVSS2BaseScore":
                    case "CVSS3BaseScore":
                        // Empty CVSS2 and CVSS3 cells keep the default color.
                        if (e.CellValue == null)
                            return;
                        String cvss3 = e.CellValue.ToString();
                        if (String.IsNullOrEmpty(cvss3)) return;
                        // Uses the same invariant parsing as the display text, so the color
                        // follows the stored value.
                        double score3 = double.Parse(cvss3, CultureInfo.InvariantCulture.NumberFormat);
                        e.Appearance.ForeColor = score3.GetCvssForeColorByValue();
                        break;
                    case "CVSS4BaseScore":
                        if (e.CellValue == null)
                            return;
                        String cvss4 = e.CellValue.ToString();
                        if (String.IsNullOrEmpty(cvss4)) return;
                        double score4 = double.Parse(cvss4, CultureInfo.InvariantCulture.NumberFormat);
                        e.Appearance.ForeColor = score4.GetCvssForeColorByValue();
                        break;
                    case "CriticalityText":
                        ProductByop bypRowProp = ((sender as GridView).GetRow(e.RowHandle)) as ProductByop;
                        if (bypRowProp == null)
                            return;
                        if (!string.IsNullOrEmpty(bypRowProp.CriticalityText))
                        {
                            // Criticality is colored from its text, and the column's FieldName is
                            // CriticalityText to match this case.
                            e.Appearance.ForeColor = bypRowProp.CriticalityText.GetColorByCriticalityText();
                        }
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// A second MouseUp handler on the same view that handles SAID cells only, while
        /// GridViewPatches_MouseUp handles Download.
        /// </summary>
        private void gridView_MouseUp(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;
            if (e.Button == MouseButtons.Left && e.Clicks == SingleMouseClick)
            {
                GridHitInfo info = view.CalcHitInfo(e.Location);
                if (info.InRowCell && info.Column == SAID)
                {
                    // Reads the focused cell's value and converts it to text; null stays null and
                    // is rejected by hyperLinkSAID_OpenLink.
                    string ValueSAID = view.GetFocusedValue()?.ToString();
                    hyperLinkSAID_OpenLink(ValueSAID);
                }
            }
        }

        public void hyperLinkSAID_OpenLink(string valueSAID)
        {
            // Empty values and the "-" placeholder cell have no details to show.
            if (string.IsNullOrEmpty(valueSAID) || valueSAID == "-")
                return;

            Form frm = new SAIDDetailsViewForm(this, svmService, cacheService, messagePublisher, logger, messageBoxService, patchPublisherToolView, "BYOP", valueSAID, toolSettings);
            frm.StartPosition = FormStartPosition.CenterParent;
            // The cache entry under CheckLoginCacheKey is cleared only when the dialog returns OK.
            if (frm.ShowDialog() == DialogResult.OK)
                cacheService.ResetCache(BringYourOwnPatchViewControl.CheckLoginCacheKey);
        }

        private void GridViewPatches_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only row menus are replaced; column and footer menus keep their defaults.
            if (e.MenuType != GridMenuType.Row)
                return;

            // Without the VPM module the default row menu is left unchanged.
            if (!SvmCheckLoginResult.IsVpmModuleEnabled)
                return;

            // Removes the built-in row items so that only the MenuItems entries appear.
            e.Menu.Items.Clear();
            GridView view = sender as GridView;
            foreach (string menuitem in MenuItems)
            {
                var menuItem = CreateMenuItem(view, menuitem);
                menuItem.BeginGroup = true;
                e.Menu.Items.Add(menuItem);
            }
        }

        private DevExpress.Utils.Menu.DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // Creates a check item whose checked state follows AllowCellMerge, and routes clicks
            // to OnContextMenuItem_Click.
            return new DevExpress.Utils.Menu.DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, OnContextMenuItem_Click);
        }

        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A negative handle means no data row is focused, so RowSelected keeps its earlier
                // value.
                if (gridViewPatches?.FocusedRowHandle >= 0)
                {
                    RowSelected = gridViewPatches.GetRow(gridViewPatches.FocusedRowHandle);
                }
                // Dispatches on the item caption, so captions must match the strings in MenuItems
                // exactly.
                switch ((sender as DevExpress.Utils.Menu.DXMenuCheckItem).Caption)
                {
                    case "Create Update Package":
                        ShowPatchWizard(SpsPackageType.Install);
                        break;
                    case "Create Uninstall Package":
                        ShowPatchWizard(SpsPackageType.Uninstall);
                        break;
                    case "Create Custom Package":
                        ShowPatchWizard(SpsPackageType.Custom);
                        break;
                    case "Request Patch":
                        ShowPatchInformationPopup();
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

        public void ShowPatchWizard(SpsPackageType spsPackageType)
        {
            // No focused data row means no product to package.
            if (gridViewPatches?.FocusedRowHandle < 0)
            {
                return;
            }

            this.RowSelected = gridViewPatches.GetRow(gridViewPatches.FocusedRowHandle);
            var spsPatchWizardForm = new SpsPatchWizardForm(this, spsPackageType, this.messagePublisher, messageBoxService, this.svmService, this.cacheService, patchPublisherToolView, distributionService);
            // Defaults are loaded before the modal wizard is shown.
            spsPatchWizardForm.LoadDefaultData();
            spsPatchWizardForm.ShowDialog();
        }

        public void ShowPatchInformationPopup()
        {
            if (gridViewPatches?.FocusedRowHandle >= 0)
            {
                RowSelected = gridViewPatches.GetRow(gridViewPatches.FocusedRowHandle);
                // The form is built before the connection check and is passed the customer id from
                // the login result.
                BYOPAdminStudioInformationForm _byopAdminStudioInformationForm = new BYOPAdminStudioInformationForm(this, svmService, cacheService, messagePublisher, progress, SvmCheckLoginResult.SettingsData.CstId, patchPublisherToolView, messageBoxService);
                // Without any service connection the user is warned and no request form is shown.
                if (toolSettings.ServiceConnections == null || toolSettings.ServiceConnections.Count == 0)
                {
                    MessageBox.Show(AdminStudioConnection, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                _byopAdminStudioInformationForm.LoadViewData(toolSettings);
                _byopAdminStudioInformationForm.ShowDialog();
                // Resets the host status after the modal form closes.
                patchPublisherToolView.SetReadyStatus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, and never during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel holding the two lookups, the label and the Export button,
        /// above the grid in a two-row table panel. The grid view is read-only with an
        /// always-visible find panel, and MouseUp is wired twice, once for Download and once for
        /// SAID cells. It also wires RowCellStyle, CustomColumnDisplayText and PopupMenuShowing.
        /// ThreatScore sorts by VulnerabilityThreatScore. The count columns sort by value, and both
        /// lookups raise EditValueChanged to reload the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControlByoPatches = new ASGridControl();
            this.gridViewPatches = new GridView();
            this.ProductName = new GridColumn();
            this.VendorName = new GridColumn();
            this.PatchedVersion = new GridColumn();
            this.AdvisoryDescription = new GridColumn();
            this.SAID = new GridColumn();
            this.Criticality = new GridColumn();
            this.ThreatScore = new GridColumn();
            this.CVSSBaseScore = new GridColumn();
            this.CVSS2BaseScore = new GridColumn();
            this.Insecure = new GridColumn();
            this.EndOfLife = new GridColumn();
            this.Secure = new GridColumn();
            this.Total = new GridColumn();
            this.Hosts = new GridColumn();
            this.CVSS3BaseScore = new GridColumn();
            this.CVSS4BaseScore = new GridColumn();
            this.Download = new GridColumn();
            this.ProductType = new GridColumn();
            this.labelControl2 = new LabelControl();
            this.lookUpEditSmartGroups = new LookUpEdit();
            this.lookUpEditPackageType = new LookUpEdit();
            this.panelControl2 = new PanelControl();
            this.tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            this.panelControl1 = new PanelControl();
            this.labelControl1 = new LabelControl();
            this.hyperLinkEdit = new RepositoryItemHyperLinkEdit();
            this.hyperLinkSAID = new RepositoryItemHyperLinkEdit();
            this.buttonExportToCSV = new SimpleButton();
            ((ISupportInitialize)(this.gridControlByoPatches)).BeginInit();
            ((ISupportInitialize)(this.gridViewPatches)).BeginInit();
            ((ISupportInitialize)(this.lookUpEditSmartGroups.Properties)).BeginInit();
            ((ISupportInitialize)(this.lookUpEditPackageType.Properties)).BeginInit();
            ((ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControlByoPatches
            // 
            this.gridControlByoPatches.Dock = DockStyle.Fill;
            this.gridControlByoPatches.EmbeddedNavigator.Margin = new Padding(4);
            this.gridControlByoPatches.Location = new Point(0, 0);
            this.gridControlByoPatches.MainView = this.gridViewPatches;
            this.gridControlByoPatches.Margin = new Padding(4);
            this.gridControlByoPatches.Name = "gridControlByoPatches";
            this.gridControlByoPatches.Size = new Size(1489, 736);
            this.gridControlByoPatches.TabIndex = 0;
            this.gridControlByoPatches.UseEmbeddedNavigator = true;
            this.gridControlByoPatches.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPatches});
            // 
            // gridViewPatches
            // 
            this.gridViewPatches.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
            this.gridViewPatches.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewPatches.Appearance.HeaderPanel.Font = new Font("Tahoma", 7.95F);
            this.gridViewPatches.Appearance.HeaderPanel.ForeColor = Color.Black;
            this.gridViewPatches.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewPatches.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewPatches.Appearance.Row.Font = new Font("Tahoma", 7.95F);
            this.gridViewPatches.Appearance.Row.Options.UseFont = true;
            this.gridViewPatches.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewPatches.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridViewPatches.MouseUp += new MouseEventHandler(this.GridViewPatches_MouseUp);
            this.gridViewPatches.RowCellStyle += new RowCellStyleEventHandler(this.GridViewPatches_RowCellStyle);
            this.gridViewPatches.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.GridViewPatches_CustomColumnDisplayText);
            this.gridViewPatches.Columns.AddRange(new GridColumn[] {
            this.ProductName,
            this.VendorName,
            this.PatchedVersion,
            this.AdvisoryDescription,
            this.SAID,
            this.Criticality,
            this.ThreatScore,
            this.CVSSBaseScore,
            this.CVSS2BaseScore,
            this.Insecure,
            this.EndOfLife,
            this.Secure,
            this.Total,
            this.Hosts,
            this.CVSS3BaseScore,
            this.CVSS4BaseScore,
            this.Download,
            this.ProductType});
            this.gridViewPatches.DetailHeight = 416;
            this.gridViewPatches.GridControl = this.gridControlByoPatches;
            this.gridViewPatches.Name = "gridViewPatches";
            this.gridViewPatches.OptionsBehavior.Editable = false;
            this.gridViewPatches.OptionsFind.AlwaysVisible = true;
            this.gridViewPatches.OptionsFind.FindMode = FindMode.Always;
            this.gridViewPatches.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPatches.OptionsView.ShowGroupPanel = false;
            this.gridViewPatches.OptionsView.ShowIndicator = false;
            this.gridViewPatches.MouseUp += new MouseEventHandler(this.gridView_MouseUp);
            this.gridViewPatches.PopupMenuShowing += new PopupMenuShowingEventHandler(this.GridViewPatches_PopupMenuShowing);
            // 
            // ProductName
            // 
            this.ProductName.Caption = "Product";
            this.ProductName.FieldName = "ProductName";
            this.ProductName.MinWidth = 32;
            this.ProductName.Name = "ProductName";
            this.ProductName.Visible = true;
            this.ProductName.VisibleIndex = 0;
            this.ProductName.Width = 208;
            // 
            // VendorName
            // 
            this.VendorName.Caption = "Vendor";
            this.VendorName.FieldName = "VendorName";
            this.VendorName.MinWidth = 32;
            this.VendorName.Name = "VendorName";
            this.VendorName.Visible = true;
            this.VendorName.VisibleIndex = 1;
            this.VendorName.Width = 70;
            // 
            // PatchedVersion
            // 
            this.PatchedVersion.Caption = "Patched Version";
            this.PatchedVersion.FieldName = "PatchedVersion";
            this.PatchedVersion.MinWidth = 32;
            this.PatchedVersion.Name = "PatchedVersion";
            this.PatchedVersion.Visible = true;
            this.PatchedVersion.VisibleIndex = 2;
            this.PatchedVersion.Width = 70;
            // 
            // AdvisoryDescription
            // 
            this.AdvisoryDescription.Caption = "Advisory Description";
            this.AdvisoryDescription.FieldName = "AdvisoryDescription";
            this.AdvisoryDescription.MinWidth = 32;
            this.AdvisoryDescription.Name = "AdvisoryDescription";
            this.AdvisoryDescription.Visible = true;
            this.AdvisoryDescription.VisibleIndex = 3;
            this.AdvisoryDescription.Width = 70;
            // 
            // SAID
            // 
            this.SAID.Caption = "SAID";
            this.SAID.FieldName = "SAID";
            this.SAID.MinWidth = 32;
            this.SAID.Name = "SAID";
            this.SAID.Visible = true;
            this.SAID.VisibleIndex = 4;
            this.SAID.Width = 70;
            this.SAID.ColumnEdit = this.hyperLinkSAID;
            // 
            // Criticality
            // 
            this.Criticality.Caption = "Criticality";
            this.Criticality.FieldName = "CriticalityText";
            this.Criticality.MinWidth = 32;
            this.Criticality.Name = "Criticality";
            this.Criticality.Visible = true;
            this.Criticality.VisibleIndex = 5;
            this.Criticality.Width = 70;
            // 
            // ThreatScore
            // 
            this.ThreatScore.AppearanceCell.Options.UseTextOptions = true;
            this.ThreatScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ThreatScore.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ThreatScore.Caption = "Threat Score";
            this.ThreatScore.FieldName = "ThreatScore";
            this.ThreatScore.FieldNameSortGroup = "VulnerabilityThreatScore";
            this.ThreatScore.MinWidth = 32;
            this.ThreatScore.Name = "ThreatScore";
            this.ThreatScore.Visible = true;
            this.ThreatScore.VisibleIndex = 6;
            this.ThreatScore.Width = 70;
            // 
            // CVSSBaseScore
            // 
            this.CVSSBaseScore.AppearanceCell.Options.UseTextOptions = true;
            this.CVSSBaseScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.CVSSBaseScore.Caption = "CVSS Base Score";
            this.CVSSBaseScore.FieldName = "CVSSBaseScore";
            this.CVSSBaseScore.MinWidth = 32;
            this.CVSSBaseScore.Name = "CVSSBaseScore";
            this.CVSSBaseScore.Visible = true;
            this.CVSSBaseScore.VisibleIndex = 7;
            this.CVSSBaseScore.Width = 70;
            // 
            // CVSS2BaseScore
            // 
            this.CVSS2BaseScore.AppearanceCell.Options.UseTextOptions = true;
            this.CVSS2BaseScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.CVSS2BaseScore.Caption = "CVSS2 Base Score";
            this.CVSS2BaseScore.FieldName = "CVSS2BaseScore";
            this.CVSS2BaseScore.MinWidth = 32;
            this.CVSS2BaseScore.Name = "CVSS2BaseScore";
            this.CVSS2BaseScore.Visible = true;
            this.CVSS2BaseScore.VisibleIndex = 8;
            this.CVSS2BaseScore.Width = 70;
            // 
            // CVSS3BaseScore
            // 
            this.CVSS3BaseScore.AppearanceCell.Options.UseTextOptions = true;
            this.CVSS3BaseScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.CVSS3BaseScore.Caption = "CVSS3 Base Score";
            this.CVSS3BaseScore.FieldName = "CVSS3BaseScore";
            this.CVSS3BaseScore.MinWidth = 32;
            this.CVSS3BaseScore.Name = "CVSS3BaseScore";
            this.CVSS3BaseScore.Visible = true;
            this.CVSS3BaseScore.VisibleIndex = 9;
            this.CVSS3BaseScore.Width = 70;
            // 
            // CVSS4BaseScore
            // 
            this.CVSS4BaseScore.AppearanceCell.Options.UseTextOptions = true;
            this.CVSS4BaseScore.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.CVSS4BaseScore.Caption = "CVSS4 Base Score";
            this.CVSS4BaseScore.FieldName = "CVSS4BaseScore";
            this.CVSS4BaseScore.MinWidth = 32;
            this.CVSS4BaseScore.Name = "CVSS4BaseScore";
            this.CVSS4BaseScore.Visible = true;
            this.CVSS4BaseScore.VisibleIndex = 10;
            this.CVSS4BaseScore.Width = 70;
            // 
            // Insecure
            // 
            this.Insecure.AppearanceCell.Options.UseTextOptions = true;
            this.Insecure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Insecure.Caption = "Insecure";
            this.Insecure.FieldName = "Insecure";
            this.Insecure.MinWidth = 32;
            this.Insecure.Name = "Insecure";
            this.Insecure.Visible = true;
            this.Insecure.VisibleIndex = 11;
            this.Insecure.Width = 70;
            this.Insecure.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // EndOfLife
            // 
            this.EndOfLife.AppearanceCell.Options.UseTextOptions = true;
            this.EndOfLife.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.EndOfLife.Caption = "End-Of-Life";
            this.EndOfLife.FieldName = "EndOfLife";
            this.EndOfLife.MinWidth = 32;
            this.EndOfLife.Name = "EndOfLife";
            this.EndOfLife.Visible = true;
            this.EndOfLife.VisibleIndex = 12;
            this.EndOfLife.Width = 70;
            this.EndOfLife.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // Secure
            // 
            this.Secure.AppearanceCell.Options.UseTextOptions = true;
            this.Secure.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Secure.Caption = "Secure";
            this.Secure.FieldName = "Secure";
            this.Secure.MinWidth = 32;
            this.Secure.Name = "Secure";
            this.Secure.Visible = true;
            this.Secure.VisibleIndex = 13;
            this.Secure.Width = 70;
            this.Secure.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // Total
            // 
            this.Total.AppearanceCell.Options.UseTextOptions = true;
            this.Total.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Total.Caption = "Total";
            this.Total.FieldName = "Total";
            this.Total.MinWidth = 32;
            this.Total.Name = "Total";
            this.Total.Visible = true;
            this.Total.VisibleIndex = 14;
            this.Total.Width = 70;
            this.Total.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // Hosts
            // 
            this.Hosts.AppearanceCell.Options.UseTextOptions = true;
            this.Hosts.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Hosts.Caption = "Affected Hosts";
            this.Hosts.FieldName = "Hosts";
            this.Hosts.MinWidth = 32;
            this.Hosts.Name = "Hosts";
            this.Hosts.Visible = true;
            this.Hosts.VisibleIndex = 15;
            this.Hosts.Width = 70;
            this.Hosts.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // Download
            // 
            this.Download.Caption = "Download";
            this.Download.FieldName = "Download";
            this.Download.MinWidth = 32;
            this.Download.Name = "Download";
            this.Download.Visible = true;
            this.Download.VisibleIndex = 16;
            this.Download.Width = 70;
            this.Download.ColumnEdit = this.hyperLinkEdit;
            // 
            // ProductType
            // 
            this.ProductType.Caption = "Product Type";
            this.ProductType.FieldName = "ProductTypeText";
            this.ProductType.MinWidth = 32;
            this.ProductType.Name = "ProductType";
            this.ProductType.Visible = true;
            this.ProductType.VisibleIndex = 17;
            this.ProductType.Width = 70;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(13, 17);
            this.labelControl2.Margin = new Padding(1);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(277, 19);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "View from the context of Smart Group:";
            // 
            // lookUpEditSmartGroups
            // 
            this.lookUpEditSmartGroups.Location = new Point(302, 13);
            this.lookUpEditSmartGroups.Margin = new Padding(1);
            this.lookUpEditSmartGroups.Name = "lookUpEditSmartGroups";
            this.lookUpEditSmartGroups.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.lookUpEditSmartGroups.Properties.DisplayMember = "SmartGroupName";
            this.lookUpEditSmartGroups.Properties.DropDownRows = 5;
            this.lookUpEditSmartGroups.Properties.NullText = "";
            this.lookUpEditSmartGroups.Properties.ShowFooter = false;
            this.lookUpEditSmartGroups.Properties.ShowHeader = false;
            this.lookUpEditSmartGroups.Properties.ValueMember = "SmartGroupId";
            this.lookUpEditSmartGroups.Properties.EditValueChanged += new EventHandler(this.ComboEditSmartGroup_EditValueChanged);
            this.lookUpEditSmartGroups.Size = new Size(462, 28);
            this.lookUpEditSmartGroups.TabIndex = 20;
            // 
            // lookUpEditPackageType
            // 
            this.lookUpEditPackageType.Location = new Point(790, 13);
            this.lookUpEditPackageType.Margin = new Padding(1);
            this.lookUpEditPackageType.Name = "lookUpEditPackageType";
            this.lookUpEditPackageType.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.lookUpEditPackageType.Properties.DisplayMember = "DisplayName";
            this.lookUpEditPackageType.Properties.DropDownRows = 4;
            this.lookUpEditPackageType.Properties.NullText = "";
            this.lookUpEditPackageType.Properties.ShowFooter = false;
            this.lookUpEditPackageType.Properties.ShowHeader = false;
            this.lookUpEditPackageType.Properties.ValueMember = "Name";
            this.lookUpEditPackageType.Properties.EditValueChanged += new EventHandler(this.ComboEditPackageType_EditValueChanged);
            this.lookUpEditPackageType.Size = new Size(251, 22);
            this.lookUpEditPackageType.TabIndex = 21;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl2, 0);
            this.panelControl2.Controls.Add(this.gridControlByoPatches);
            this.panelControl2.Dock = DockStyle.Fill;
            this.panelControl2.Location = new Point(1, 53);
            this.panelControl2.Margin = new Padding(1);
            this.panelControl2.Name = "panelControl2";
            this.tablePanel1.SetRow(this.panelControl2, 1);
            this.panelControl2.Size = new Size(1489, 736);
            this.panelControl2.TabIndex = 22;
            // 
            // tablePanel1
            // 
            this.tablePanel1.AutoScroll = true;
            this.tablePanel1.AutoSize = true;
            this.tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 44.02F)});
            this.tablePanel1.Controls.Add(this.panelControl2);
            this.tablePanel1.Controls.Add(this.panelControl1);
            this.tablePanel1.Dock = DockStyle.Fill;
            this.tablePanel1.Location = new Point(0, 0);
            this.tablePanel1.Margin = new Padding(4);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 2.08F),
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel1.Size = new Size(1491, 790);
            this.tablePanel1.TabIndex = 23;
            // 
            // buttonExportToCSV
            // 
            this.buttonExportToCSV.Location = new Point(1760, 13);
            this.buttonExportToCSV.Margin = new Padding(5);
            this.buttonExportToCSV.Name = "buttonExportToCSV";
            this.buttonExportToCSV.Size = new Size(103, 26);
            this.buttonExportToCSV.TabIndex = 24;
            this.buttonExportToCSV.Text = "Export";
            this.buttonExportToCSV.Click += new EventHandler(this.buttonExportToCSV_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.panelControl1, 0);
            this.panelControl1.Controls.Add(this.lookUpEditSmartGroups);
            this.panelControl1.Controls.Add(this.lookUpEditPackageType);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.buttonExportToCSV);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(1, 1);
            this.panelControl1.Margin = new Padding(1);
            this.panelControl1.Name = "panelControl1";
            this.tablePanel1.SetRow(this.panelControl1, 0);
            this.panelControl1.Size = new Size(1489, 50);
            this.panelControl1.TabIndex = 24;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0, 19);
            this.labelControl1.TabIndex = 25;
            // 
            // BringYourOwnPatchViewControl
            // 
            this.AutoScaleDimensions = new SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Controls.Add(this.labelControl1);
            this.Margin = new Padding(4);
            this.Name = "ByoPatchViewControl";
            this.Size = new Size(1491, 790);
            ((ISupportInitialize)(this.gridControlByoPatches)).EndInit();
            ((ISupportInitialize)(this.gridViewPatches)).EndInit();
            ((ISupportInitialize)(this.lookUpEditSmartGroups.Properties)).EndInit();
            ((ISupportInitialize)(this.lookUpEditPackageType.Properties)).EndInit();
            ((ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
