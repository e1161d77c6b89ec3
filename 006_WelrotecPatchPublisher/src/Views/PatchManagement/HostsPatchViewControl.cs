/*
 * Shows hosts in a grid that loads in pages as the user scrolls, filtered by smart group, site,
 * platform and search text. LoadViewData checks the login and sets the platform combo. It then
 * fills the smart group and site combos, and the selection changes this causes run the
 * SelectedIndexChanged handlers. Each handler resets the paging fields and the shared data list,
 * then calls LoadDevicesGrid for the first page. gridViewHost_TopRowChanged appends later pages to
 * that same list using the first page's filter, with loadGeneration and pageLoading keeping
 * overlapping async loads apart. A row context menu opens a scan result dialog, and the footer
 * shows TotalHosts.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class HostsPatchViewControl : BasePatchViewControl, IPatchView, IView, ICustomButtonView
    {
        /// <summary>
        /// The base class gets a null distribution service. The constructor only builds the
        /// controls and wires the context menu. No data is loaded until LoadViewData runs.
        /// </summary>
        public HostsPatchViewControl(ISvmService svmService,
                                    ISvmApiCacheService cacheService,
                                    IMessagePublisher messagePublisher,
                                    IMessageBoxService messageBoxService,
                                    ILog logger,
                                    IPatchPublisherToolView patchPublisherToolView)
            : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, (IDistributionService)null)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            gridViewHost.PopupMenuShowing += GridViewPatches_PopupMenuShowing;
            // The platform combo lists exactly the keys of platformMapping, so every platform the
            // user can pick is a key the handlers can look up. Nothing is selected yet;
            // LoadViewData selects the first entry.
            comboBoxEditPlatforms.Properties.Items.AddRange(platformMapping.Keys.ToArray());
        }

        #region Property
        /// <summary>
        /// View type identifier.
        /// </summary>
        public PatchViewType ViewType { get { return PatchViewType.Host; } }

        /// <summary>
        /// Public constant value to determine value for Product
        /// </summary>
        public const string ProductValue = "1";
        public const string CveValue = "2";
        public const string Product = "Product";
        public const string AllSites = "Showing All Sites";
        /// <summary>
        /// Site group id sent when no ProductHostSiteList is selected, which includes the AllSites
        /// entry.
        /// </summary>
        public const string GroupIdStart = "0";
        public const int SingleMouseClick = 1;
        /// <summary>
        /// startIndex is the offset of the first row of the page being requested, and 0 marks a
        /// fresh first page. row holds the focused row handle that LoadDevicesGrid restores after
        /// it rebinds the grid.
        /// </summary>
        public int start;
        public int startIndex = 0;
        public int row;
        public string selectedPlatform;
        /// <summary>
        /// Software inspector id taken from platformMapping and sent with every device request. The
        /// site handler does not refresh it, so it keeps the value set by the last handler that
        /// did.
        /// </summary>
        private int softwareInspectorId;

        #endregion

        #region Private Members

        /// <summary>
        /// Set to the focused row's object in the context menu handler and in ShowViewScanResult,
        /// just before the scan result form is created.
        /// </summary>
        public object RowSelected { get; set; }

        /// <summary>
        /// Each entry becomes one row context menu item. OnContextMenuItem_Click dispatches on the
        /// caption, so a new entry needs a matching case there.
        /// </summary>
        private string[] MenuItems =
          {
            "View Scan Result",
          };

        #region Infinity Scrolling

        /// <summary>
        /// Serves as both the page size and the scroll threshold. With 1000 rows loaded the
        /// threshold is 1000 - 1000 = 0, so the first top-row change asks for page 2. With 2000
        /// rows loaded, page 3 is asked for once the top row index reaches 1000.
        /// </summary>
        public int limit = 1000;
        public bool skipStep = true;
        /// <summary>
        /// One-based page number, and startIndex is always (currentPage - 1) * limit. For example,
        /// page 3 gives 2000.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// A value of -1 means the count has not been fetched for the current filter. The footer
        /// shows -1 until the count request returns.
        /// </summary>
        public int TotalHosts = -1;
        /// <summary>
        /// Holds every page loaded so far and is the object bound to the grid, so handlers that
        /// clear it also empty the grid on its next refresh.
        /// </summary>
        private List<ProductHost> data = new List<ProductHost>();
        // Counts first-page loads: the filter handlers each start one (selecting the first smart
        // group, then the site list), so an answer that a newer first-page load has overtaken is dropped.
        private int loadGeneration;
        // The filter of the first page, which the next pages keep; and whether a next page is
        // still being fetched.
        private ProductHost pagedHost = new ProductHost();
        private bool pageLoading;

        #endregion

        /// <summary>
        /// The last smart group and site read from the combos; every handler overwrites them before
        /// loading.
        /// </summary>
        public ProductSpsSmartGroup productHostSmartGroup = new ProductSpsSmartGroup();
        public ProductHostSiteList productSiteList = new ProductHostSiteList();

        #region Platform Data

        /// <summary>
        /// Maps the combo text to the inspector id sent to the server. Keys must match the combo
        /// items exactly, since lookups use the selected item's text.
        /// </summary>
        private Dictionary<string, int> platformMapping = new Dictionary<string, int>
        {
           { "Show All Platforms", 0 },
           { "Windows", 21 },
           { "Config Manager", 31 },
           { "Mac", 11 },
           { "Red Hat Linux", 41 }
        };

        #endregion

        #endregion

        #region IView implementations
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // On the login failure path, the early return skips SetReadyStatus at the end of this
            // method.
            this.patchPublisherToolView.SetProcessingStatus();
            textEditDevice.Text = "";
            using (new CursorWait(false, true, this.patchPublisherToolView))
            {
                if (await CheckLogin() == false)
                {
                    this.messageBoxService.ShowError("Unable to connect to SVM Server. Please check logs for more information.", "Error");
                    return;
                }
                ProductHost productHost = new ProductHost();
                // The platform is selected before the other combos are filled because every filter
                // handler calls SelectedItem.ToString() on this combo.
                comboBoxEditPlatforms.SelectedIndex = 0;
                // Smart groups load before sites. Selecting the first smart group starts a
                // first-page load, and the site selection that follows starts a newer one that
                // replaces it.
                await LoadHostSmartGroups();
                await LoadSiteList();
            }

            this.patchPublisherToolView.SetReadyStatus();
        }

        /// <summary>
        /// A first-page load records a new generation and keeps productHost as the filter for later
        /// pages. A next-page load reuses the current generation. The count is fetched only while
        /// TotalHosts is negative. Any exception is logged and not rethrown.
        /// </summary>
        public async System.Threading.Tasks.Task LoadDevicesGrid(string smartGroupId, string siteGroupId, int softwareInspectorId, ProductHost productHost)
        {
            using (new CursorWait(false, true, null))
            {
                try
                {
                    // Any first-page load that starts later raises loadGeneration, so this load's
                    // result is dropped at the check below.
                    var generation = startIndex == 0 ? ++loadGeneration : loadGeneration;
                    if (startIndex == 0)
                        pagedHost = productHost;
                    //reset total count for each new data set.
                    if (TotalHosts < 0)
                    {
                        var countRequestContext = new Core.Contexts.Svm.Patch.HostPatchViewRequestContext(smartGroupId, siteGroupId, softwareInspectorId, currentPage, startIndex, productHost);
                        TotalHosts = await this.patchUiHelper.GetHostViewDataCount<ProductHost>(countRequestContext);
                    }
                    // The focused row is saved before rebinding so the same row handle can be
                    // focused and selected again afterwards.
                    if (this.gridControlHostPatches.DataSource != null)
                    {
                        row = gridViewHost.FocusedRowHandle;
                    }
                    var pageRequestContext = new Core.Contexts.Svm.Patch.HostPatchViewRequestContext(smartGroupId, siteGroupId, softwareInspectorId, currentPage, startIndex, productHost);
                    var result = await this.patchUiHelper.LoadViewData<ProductHost>(pageRequestContext);
                    // A stale answer returns here before the data list is touched, so rows from an
                    // old filter are never mixed in.
                    if (generation != loadGeneration)
                        return;
                    // A null result leaves the grid and data unchanged; no error is shown.
                    if (result != null)
                    {
                        if (startIndex == 0)
                            data.Clear();
                        // The grid is unbound before the same list instance is rebound, so it
                        // picks up the appended rows.
                        this.gridControlHostPatches.DataSource = null;

                        data.AddRange(result);

                        this.gridControlHostPatches.DataSource = data;

                        gridControlHostPatches.RefreshDataSource();
                        gridViewHost.FocusedRowHandle = row;
                        gridViewHost.SelectRow(row);

                    }
                }
                catch (Exception exc)
                {
                    this.logger.LogException(exc);
                }
            }
        }

        public async System.Threading.Tasks.Task LoadHostSmartGroups()
        {
            IProgress<ProgressData> progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            try
            {
                // On success the combo items are replaced and the first item is selected, which
                // triggers the smart group handler. A null result or an exception falls through to
                // the session expired message.
                var result = await this.patchUiHelper.LoadHostSmartGroupViewData<SvmSmartGroupResult>();
                if (result != null)
                {
                    comboBoxEditHostSmartGroupList.Properties.Items.Clear();
                    comboBoxEditHostSmartGroupList.Properties.Items.AddRange(result.Data);
                    comboBoxEditHostSmartGroupList.SelectedIndex = 0;
                    return;
                }
            }
            catch (Exception lexc)
            {
                this.logger.LogException(lexc);
            }
            this.messageBoxService.ShowSessionExpiredError();
        }

        public async System.Threading.Tasks.Task LoadSiteList()
        {
            IProgress<ProgressData> progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            try
            {
                var result = await this.patchUiHelper.LoadSiteViewData<SvmSiteResult<ProductHost>>();
                if (result != null)
                {
                    comboBoxEditSiteList.Properties.Items.Clear();
                    // The AllSites text is added after the server's rows and then selected, so the
                    // site handler first runs with it as the selection.
                    comboBoxEditSiteList.Properties.Items.AddRange(result.Data.Rows);
                    comboBoxEditSiteList.Properties.Items.Add(HostsPatchViewControl.AllSites);
                    comboBoxEditSiteList.SelectedItem = HostsPatchViewControl.AllSites;
                    return;
                }
            }
            catch (Exception lexc)
            {
                this.logger.LogException(lexc);
            }
            this.messageBoxService.ShowSessionExpiredError();
        }

        /// <summary>
        /// Do  nothing. No view data saved.
        /// </summary>
        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }
        public async System.Threading.Tasks.Task RefreshGridFromConfigureView()
        {
            using (new CursorWait(false, true, null))
            {
                // Only the login check here has a visible effect; on failure it shows the
                // connection error.
                if (await CheckLogin() == false)
                {
                    this.messageBoxService.ShowError("Unable to connect to SVM Server. Please check logs for more information.", "Error");
                    return;
                }
                ProductHost productHost = new ProductHost();
                var result = comboBoxEditHostSmartGroupList.SelectedItem;
            }
        }

        public KeyValuePair<IEnumerable<string>, bool> GetBarButtonItemNames()
        {
            return new KeyValuePair<IEnumerable<string>, bool>(new List<string>() { "barBtnItemCustomPackage" }, true);
        }
        #endregion

        /// <summary>
        /// Occurs before a row cell is drawn. Allows you to specify a custom appearance for cells (colors, fonts, and hotspots). 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewPatches_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Only the Score column is styled, and its text color comes from the score text. An
            // empty or null score leaves the default color.
            var productRow = (sender as GridView).GetRow(e.RowHandle) as ProductHost;

            string col = e.Column.FieldName;
            switch (col)
            {
                case "Score":
                    if (string.IsNullOrEmpty(productRow.Score)) return;
                    {
                        e.Appearance.ForeColor = PatchViewExtensions.GetColorByScoreText(productRow.Score);
                    }
                    break;
            }
        }

        private void GridViewPatches_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {

            // Only row menus are replaced. Header, footer and other grid menus keep their default
            // items.
            if (e.MenuType != GridMenuType.Row)
                return;
            // To remove all default items.
            e.Menu.Items.Clear();
            GridView view = sender as GridView;
            foreach (string itemString in MenuItems)
            {
                DXMenuItem menuItem = CreateMenuItem(view, itemString);
                // BeginGroup puts a separator before each added item.
                menuItem.BeginGroup = true;
                e.Menu.Items.Add(menuItem);
            }
        }

        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // The check state copies the grid's AllowCellMerge option, and every item shares
            // OnContextMenuItem_Click.
            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge,
              null, new EventHandler(OnContextMenuItem_Click));
        }

        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Get the current selected row Object.
                if (gridViewHost?.FocusedRowHandle >= 0)
                {
                    // A negative handle means no data row is focused; RowSelected then keeps its
                    // previous value.
                    RowSelected = gridViewHost.GetRow(gridViewHost.FocusedRowHandle);
                }
                string caption = (sender as DXMenuCheckItem).Caption;

                switch (caption)
                {
                    case "View Scan Result":
                        ShowViewScanResult();
                        break;
                }
            }
            catch (Exception err)
            {
                this.logger.LogException(err);
            }
        }

        /// <summary>
        /// Open dlg for show Scan Value
        /// </summary>
        public void ShowViewScanResult()
        {
            // Returns without opening the dialog when no data row is focused.
            if (gridViewHost?.FocusedRowHandle < 0)
            {
                return;
            }
            RowSelected = gridViewHost.GetRow(gridViewHost.FocusedRowHandle);

            // The form receives this control, the base class services and the progress reporter.
            // It is filled through LoadViewData before it is shown modally.
            HostViewScanResultForm hostViewScanResultForm = new HostViewScanResultForm(this, svmService, cacheService, messagePublisher, messageBoxService, this.logger, patchPublisherToolView, progress);
            hostViewScanResultForm.LoadViewData(this.toolSettings);

            // Open detail product scan value dialog.
            hostViewScanResultForm.ShowDialog();
        }

        /// <summary>
        /// Export all the records of the grid to csv file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // The name is a backslash followed by Host_ and a two-digit-year timestamp on a
            // 12-hour clock. It is passed to ExportGridService as is.
            string filename = string.Format("\\Host_{0}.csv", DateTime.Now.ToString("yy-MM-dd_hh-mm-ss"));
            ExportGridService.ExportGridData(this.gridControlHostPatches, filename);
        }
        private async void gridViewHost_TopRowChanged(object sender, EventArgs e)
        {
            // pageLoading stops a second next-page request while one is still running. The row
            // threshold follows the arithmetic described on limit.
            if (!pageLoading && gridViewHost.TopRowIndex >= (data.Count - limit))
            {
                currentPage++;
                startIndex = ((currentPage - 1) * limit);
                // Later pages reuse the first page's filter object, so a search typed for page 1
                // also applies to the rows that follow.
                ProductHost productHost = pagedHost;
                productHostSmartGroup = (comboBoxEditHostSmartGroupList.SelectedItem as ProductSpsSmartGroup);
                productSiteList = (comboBoxEditSiteList.SelectedItem as ProductHostSiteList);
                // Unlike the search, the smart group, site and platform for later pages are read
                // again from the combos.
                selectedPlatform = comboBoxEditPlatforms.SelectedItem.ToString();
                softwareInspectorId = platformMapping[selectedPlatform];
                if (productSiteList == null)
                {
                    productSiteList = new ProductHostSiteList();
                    productSiteList.GroupId = GroupIdStart;
                }
                // Paging stops once the loaded rows reach the count. With 2500 hosts, pages end at
                // 1000, 2000 and 2500, and then the check fails.
                if (productHostSmartGroup != null && productSiteList != null && data.Count < TotalHosts)
                {
                    // LoadDevicesGrid catches its own errors, so the flag is always cleared.
                    pageLoading = true;
                    await LoadDevicesGrid(productHostSmartGroup.SmartGroupId, productSiteList.GroupId, softwareInspectorId, productHost);
                    pageLoading = false;
                    // A page that did not arrive is asked for again on the next scroll; a filter
                    // change meanwhile has set startIndex back to 0.
                    if (startIndex > 0 && data.Count <= startIndex)
                    {
                        // For example, if page 3 (startIndex 2000) brings no rows, data.Count
                        // stays at 2000, so the page drops back to 2 and startIndex to 1000.
                        currentPage--;
                        startIndex -= limit;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the search text and resets paging and the count. It loads the first page with an
        /// empty filter only when a smart group is selected.
        /// </summary>
        private async void comboBoxEditHostSmartGroupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductHost productHost = new ProductHost();
            textEditDevice.Text = string.Empty;
            productHostSmartGroup = (comboBoxEditHostSmartGroupList.SelectedItem as ProductSpsSmartGroup);
            // The AllSites entry is a string, so the cast yields null and the default site group
            // id is used instead.
            productSiteList = (comboBoxEditSiteList.SelectedItem as ProductHostSiteList);
            selectedPlatform = comboBoxEditPlatforms.SelectedItem.ToString();
            if (productHostSmartGroup != null)
            {
                data.Clear();
                startIndex = 0;
                currentPage = 1;
                TotalHosts = -1;
                softwareInspectorId = platformMapping[selectedPlatform];

                if (productSiteList == null)
                {
                    productSiteList = new ProductHostSiteList();
                    productSiteList.GroupId = GroupIdStart;
                }

                await LoadDevicesGrid(productHostSmartGroup.SmartGroupId, productSiteList.GroupId, softwareInspectorId, productHost);
            }
        }

        /// <summary>
        /// Runs for a real site or for the AllSites entry. It reuses the current
        /// softwareInspectorId rather than looking up the platform again.
        /// </summary>
        private async void comboBoxEditSiteList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductHost productHost = new ProductHost();
            textEditDevice.Text = string.Empty;
            productHostSmartGroup = (comboBoxEditHostSmartGroupList.SelectedItem as ProductSpsSmartGroup);
            selectedPlatform = comboBoxEditPlatforms.SelectedItem.ToString();
            productSiteList = (comboBoxEditSiteList.SelectedItem as ProductHostSiteList);
            // The string comparison matches the AllSites constant that LoadSiteList added to the
            // items.
            if (productSiteList != null || comboBoxEditSiteList.SelectedItem == AllSites)
            {
                data.Clear();
                startIndex = 0;
                currentPage = 1;
                TotalHosts = -1;
                if (productSiteList == null)
                {
                    productSiteList = new ProductHostSiteList();
                    productSiteList.GroupId = GroupIdStart;
                }

                // As in the platform handler, nothing loads until a smart group is selected.
                if (productHostSmartGroup != null)
                {
                    await LoadDevicesGrid(productHostSmartGroup.SmartGroupId, productSiteList.GroupId, softwareInspectorId, productHost);
                }
            }
        }

        private async void comboBoxEditPlatforms_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductHost productHost = new ProductHost();
            textEditDevice.Text = string.Empty;
            productHostSmartGroup = (comboBoxEditHostSmartGroupList.SelectedItem as ProductSpsSmartGroup);
            selectedPlatform = comboBoxEditPlatforms.SelectedItem.ToString();
            productSiteList = (comboBoxEditSiteList.SelectedItem as ProductHostSiteList);
            // The key check guards the dictionary lookup below against combo text that is not in
            // platformMapping.
            if (platformMapping.ContainsKey(selectedPlatform))
            {
                data.Clear();
                currentPage = 1;
                startIndex = 0;
                TotalHosts = -1;
                softwareInspectorId = platformMapping[selectedPlatform];

                if (productSiteList == null)
                {
                    productSiteList = new ProductHostSiteList();
                    productSiteList.GroupId = GroupIdStart;
                }
                if (productHostSmartGroup != null)
                {
                    await LoadDevicesGrid(productHostSmartGroup.SmartGroupId, productSiteList.GroupId, softwareInspectorId, productHost);
                }
            }
        }

        /// <summary>
        /// Custom draw footer cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewHost_CustomDrawFooterCell(object sender, RowObjectCustomDrawEventArgs e)
        {
            // The default footer is drawn first, and the record count is drawn over it.
            e.DefaultDraw();

            int offset = 5;
            int rectSize = 5;

            // A 5 by 5 box placed 5 pixels in from the left and 15 down. For bounds at (0, 0), the
            // text box starts at (10, 15), spans the footer width and is 5 high.
            Rectangle rect = new Rectangle(e.Bounds.X + offset, e.Bounds.Y + offset + (rectSize + offset), rectSize, rectSize);

            e.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            e.Appearance.Options.UseTextOptions = true;

            // Reads TotalHosts directly, so a new count appears the next time the footer is
            // painted.
            e.Appearance.DrawString(e.Cache, "Total Records: " + TotalHosts.ToString(), new Rectangle(
            rect.Left + offset, rect.Y, e.Bounds.Width, rect.Height));

        }

        private async void simpleButtonDeviceSearch_Click(object sender, EventArgs e)
        {
            ProductHost productHost = new ProductHost();
            // The trimmed search text rides on this host. LoadDevicesGrid keeps it as pagedHost,
            // so scrolling keeps the search. The other filter handlers clear the text box and pass
            // an empty host, which drops the search.
            productHost.Search = textEditDevice.Text.Trim();
            productHostSmartGroup = (comboBoxEditHostSmartGroupList.SelectedItem as ProductSpsSmartGroup);
            productSiteList = (comboBoxEditSiteList.SelectedItem as ProductHostSiteList);
            selectedPlatform = comboBoxEditPlatforms.SelectedItem.ToString();
            // The host is never null here, so only the platform key check can skip the search.
            if (productHost != null && platformMapping.ContainsKey(selectedPlatform))
            {
                data.Clear();
                currentPage = 1;
                startIndex = 0;
                TotalHosts = -1;
                softwareInspectorId = platformMapping[selectedPlatform];
                if (productSiteList == null)
                {
                    productSiteList = new ProductHostSiteList();
                    productSiteList.GroupId = GroupIdStart;
                }
                if (productHostSmartGroup != null)
                {
                    await LoadDevicesGrid(productHostSmartGroup.SmartGroupId, productSiteList.GroupId, softwareInspectorId, productHost);
                }
            }
        }
    }
}
