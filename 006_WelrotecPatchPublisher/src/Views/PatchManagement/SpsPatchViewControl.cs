/*
 * Shows SPS patch rows from the SVM server in a grid, one smart group at a time. The user can
 * search by product or CVE, configure the view, export to CSV, and open a package wizard from a
 * row's context menu. LoadViewData is the entry path: it checks the login, fills the smart-group
 * combo (selecting index 0 normally raises SelectedIndexChanged, which loads the grid), then
 * applies column visibility. SvmCheckLoginResult, filled by CheckLogin, is shared state read by
 * grid loading, column visibility, ProductName row colouring and the wizard. RowSelected holds the
 * focused row captured just before a wizard opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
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
using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class SpsPatchViewControl
        : BasePatchViewControl, IPatchView, ICustomButtonView, ViewModels.IView
    {
        #region Definitions

        /// <summary>
        /// Codes sent as ProductSps.SearchType: the search handler picks "1" when the Product item
        /// is selected and "2" for any other item.
        /// </summary>
        public const string ProductValue = "1";
        public const string CveValue = "2";
        /// <summary>
        /// One constant serves as the ProductName column caption, the first search-type combo item,
        /// and the value the search handler compares against, so changing it changes all three
        /// together.
        /// </summary>
        public const string Product = "Product";
        /// <summary>
        /// Compared with MouseEventArgs.Clicks so that only a single left click on a SAID cell
        /// opens the details form.
        /// </summary>
        public const int SingleMouseClick = 1;

        #endregion

        #region Properties

        /// <summary>
        /// These captions build the row context menu and are also the case labels in
        /// OnContextMenuItem_Click, so the text must match exactly or the click does nothing.
        /// </summary>
        private string[] MenuItems = new string[]
        {
            "Create Update Package",
            "Create Uninstall Package",
            "Create Custom Package"
        };

        public PatchViewType ViewType => PatchViewType.Sps;

        /// <summary>
        /// Set to the focused grid row just before a package wizard is shown; if no row is focused
        /// it keeps its previous value.
        /// </summary>
        public object RowSelected { get; set; }

        #endregion

        public SpsPatchViewControl(
            ISvmService svmService,
            ISvmApiCacheService cacheService,
            IMessagePublisher messagePublisher,
            IMessageBoxService messageBoxService,
            ILog logger,
            IPatchPublisherToolView patchPublisherToolView,
            IDistributionService distributionService = null) : base(
            messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, distributionService)
        {
            // Must run before the event subscriptions below, because it creates gridViewPatches.
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            
            gridViewPatches.PopupMenuShowing += GridViewPatches_PopupMenuShowing;
            gridViewPatches.RowCellStyle += GridViewPatches_RowCellStyle;
        }

        #region Initialize Data

        /// <summary>
        /// Load All Initial Data
        /// </summary>
        /// <param name="settings"></param>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // Search controls are reset to the first search type with empty text, so a reload
            // starts unfiltered.
            patchPublisherToolView.SetProcessingStatus();
            comboBoxEditSearchType.SelectedIndex = 0;
            textEditSps.Text = "";
            using (new CursorWait(false, true, patchPublisherToolView))
            {
                // CheckLogin fills SvmCheckLoginResult, which LoadSpsGrid and ShowHideColumns
                // read; on failure the method returns before the ready status is set.
                if (!await CheckLogin())
                {
                    messageBoxService.ShowError(
                        "Unable to connect to SVM Server. Please check logs for more information.",
                        "Error");
                    return;
                }

                // load Smart Groups
                await LoadSmartGroups();

                // Show/Hide Columns according to feature flags
                await ShowHideColumns();                
            }
            patchPublisherToolView.SetReadyStatus();
        }

        /// <summary>
        /// Load grid view data
        /// </summary>
        public async Task LoadSpsGrid(string smartGroupId, ProductSps productSps)
        {
            using (new CursorWait())
            {
                try
                {
                    // The request context combines the login data, the smart group id and the
                    // ProductSps criteria; the smart-group and configure-view paths pass an empty
                    // ProductSps, while the search path fills in Search and SearchType.
                    IEnumerable<ProductSps> patches = await patchUiHelper.LoadViewData<ProductSps>(
                        SvmCheckLoginResult.Data.BuildSpsPatchViewRequestContext(smartGroupId, productSps));

                    // A null result leaves whatever the grid already shows.
                    if (patches != null)
                    {
                        // Clearing the data source first detaches the old binding before the new
                        // sequence is attached.
                        gridControlPatches.DataSource = null;

                        gridControlPatches.DataSource = patches;
                        // Groups exist when ShowHideColumns has grouped by ProductName, and this
                        // opens them all after each load.
                        gridViewPatches.ExpandAllGroups();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the user sees no message and the grid keeps its
                    // old rows.
                    logger.LogException(ex);
                }
            }
        }

        // loads the smart groups data set into the combo box control
        public async Task LoadSmartGroups()
        {
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);

            try
            {
                // A null result and an exception both fall through to the session-expired message
                // below.
                SvmSmartGroupResult result = await patchUiHelper.LoadSmartGroupViewData<SvmSmartGroupResult>();

                if (result != null)
                {
                    comboBoxEditSmartGroups.Properties.Items.Clear();
                    comboBoxEditSmartGroups.Properties.Items.AddRange(result.Data);
                    // Selecting index 0 after Clear normally raises SelectedIndexChanged, which
                    // loads the grid for the first smart group.
                    comboBoxEditSmartGroups.SelectedIndex = 0;

                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            // Reached only when loading failed, through either a null result or a caught
            // exception.
            messageBoxService.ShowSessionExpiredError();
        }

        /// <summary>
        /// Show/Hide Columns according to feature flags
        /// </summary>
        public async Task ShowHideColumns()
        {
            try
            {
                // CheckLogin is only called when no login result exists yet; if it fails, the
                // columns are left unchanged with no message.
                if (SvmCheckLoginResult == null)
                {
                    if (!await CheckLogin())
                        return;
                }

                // The threat score column is visible only when the login reports the threat module
                // enabled.
                gridViewPatches.SetGridColumnVisibilityByColumnName("ThreatScore", SvmCheckLoginResult.IsThreatModuleEnabled);
                var gridColumns = new[]
                {"Detected",
                "Insecure",
                "EndOfLife",
                "Secure",
                "Total",
                "Hosts",};
                // A true SpsLitePage hides the six count columns; a false one shows them.
                var visibility = !Convert.ToBoolean(SvmCheckLoginResult.Data.SpsLitePage);
                foreach (var column in gridColumns)
                {
                    gridViewPatches.SetGridColumnVisibilityByColumnName(column, visibility);
                }

                // Group by column, when unchecked
                if (!Convert.ToBoolean(SvmCheckLoginResult.Data.SpsViewSolutions))
                {
                    // ShowGroupedColumns keeps ProductName visible as a column while the rows are
                    // grouped by it.
                    gridViewPatches.OptionsView.ShowGroupedColumns = true;
                    gridViewPatches.Columns["ProductName"].GroupIndex = 0;
                }
                else
                {
                    // GroupIndex -1 removes the ProductName grouping when solutions view is
                    // enabled.
                    gridViewPatches.Columns["ProductName"].GroupIndex = -1;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Empty: this control persists nothing.
        /// </summary>
        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
            // Do nothing
        }
        #endregion
        #region Action Methods
        #region GridViewPatches Events

        // Invoke event when click on the cell
        void gridView_MouseUp(object sender, MouseEventArgs e)
        {
            var view = (GridView)sender;

            // Check if click on the cell triggered mouse event 
            if (e.Button == MouseButtons.Left && e.Clicks == SingleMouseClick)
            {
                // The hit test limits the action to a data cell in the SAID column, so clicks on
                // headers, the find panel or blank areas are ignored.
                GridHitInfo hitInfo = view.CalcHitInfo(e.Location);

                if (hitInfo.InRowCell && hitInfo.Column == SAID)
                {
                    // The SAID is read from the focused cell.
                    var valueSAID = view.GetFocusedValue().ToString();
                    hyperLinkSAID_OpenLink(valueSAID);
                }
            }
        }

        /// <summary>
        /// Opens a link when SAID hyperlink clicked/double clicked
        /// </summary>
        /// <param name="valueSAID"></param>
        public void hyperLinkSAID_OpenLink(string valueSAID)
        {
            // Empty text and "-" mean the row has no SAID, so no form opens.
            if (string.IsNullOrEmpty(valueSAID) || valueSAID == "-") return;
            // Opens a modal details form for the SAID in the "SPS" context.
            var form = new SAIDDetailsViewForm(this, svmService, cacheService, messagePublisher, logger, messageBoxService, patchPublisherToolView,
                "SPS", valueSAID, toolSettings);
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Clearing the cached login result under this key makes the next CheckLogin fetch
                // it again.
                cacheService.ResetCache(BringYourOwnPatchViewControl.CheckLoginCacheKey);
            }
        }

        #endregion
        #region Button Events

        /// <summary>
        /// Invoke the "SPS Configure View Event"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SimpleButtonSpsConfigureView_Click(object sender, EventArgs e)
        {
            // Settings are loaded into the form before it is shown modally.
            var createSpsView = new SpsConfigureViewForm(this, svmService, cacheService, messagePublisher, logger, messageBoxService);
            createSpsView.LoadViewData(toolSettings);
            if (createSpsView.ShowDialog() == DialogResult.OK)
            {
                // The cache is reset before the refresh so that its CheckLogin reads the
                // just-saved settings, which drive the column visibility and the ProductName
                // colouring.
                cacheService.ResetCache(BringYourOwnPatchViewControl.CheckLoginCacheKey);
                await RefreshGridFromConfigureView();
            }
        }

        public async Task RefreshGridFromConfigureView()
        {
            using (new CursorWait())
            {
                if (!await CheckLogin())
                {
                    messageBoxService.ShowError(
                        "Unable to connect to SVM Server. Please check logs for more information.",
                        "Error");
                    return;
                }

                // An empty ProductSps reloads without search criteria, even if the search box
                // still holds text.
                ProductSps productSps = new ProductSps();
                var smartGroups = comboBoxEditSmartGroups.SelectedItem as ProductSpsSmartGroup;
                // If no smart group is selected, the cast gives null and the grid is not reloaded.
                if (smartGroups != null)
                {
                    await LoadSpsGrid(smartGroups.SmartGroupId, productSps);
                }
                // Column visibility is reapplied whether or not the grid was reloaded, because the
                // configured flags may have changed.
                await ShowHideColumns();
            }
        }

        private async void ComboBoxEditSmartGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new smart group is loaded without the current search text or type.
            ProductSps productSps = new ProductSps();
            var smartGroups = comboBoxEditSmartGroups.SelectedItem as ProductSpsSmartGroup;
            if (smartGroups != null)
            {
                await LoadSpsGrid(smartGroups.SmartGroupId, productSps);
            }
        }

        public KeyValuePair<IEnumerable<string>, bool> GetBarButtonItemNames()
        {
            // Names the toolbar button this view exposes, paired with the flag true.
            var barButtonItemNames = new List<string>
            {
                "barBtnItemCustomPackage"
            };

            return new KeyValuePair<IEnumerable<string>, bool>(barButtonItemNames, true);
        }
        #endregion

        #region Grid View
        private void GridViewPatches_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;

            // Colours are chosen per column by FieldName; columns not listed below keep their
            // default appearance.
            var row = view.GetRow(e.RowHandle) as ProductSps;

            var columnName = e.Column.FieldName;

            switch (columnName)
            {
                // Example: Updateable 1 with Deployed "1" and SpsHighlightNonExisting true gives
                // Green; Updateable 1 with Deployed "0" gives Blue; any Updateable other than 1
                // gives Gray.
                case "ProductName":
                    // when Updateable == 1 (Full and Partial updates)
                    e.Appearance.ForeColor = row.Updateable == 1
                    ? row.Deployed.Equals("0", StringComparison.CurrentCultureIgnoreCase)     // Deployed == 0 (Not Deployed)
                        ? Color.Blue
                        : row.Deployed.Equals("1", StringComparison.CurrentCultureIgnoreCase) // Deployed == 1 (Deployed) + Highlight Non-Existing option = Green
                          && Convert.ToBoolean(SvmCheckLoginResult.Data.SpsHighlightNonExisting) // Colorful Rows checkbox
                            ? Color.Green
                            : Color.Blue
                    : Color.Gray; // If Updateable != 1, the package cannot be created, so Grey

                    break;
                case "CriticalityText":
                    // An empty criticality keeps the default colour.
                    if (string.IsNullOrEmpty(row.CriticalityText))
                        return;
                    e.Appearance.ForeColor = row.CriticalityText.GetColorByCriticalityText();
                    break;
                case "Detected":
                    // An empty Detected text is the gate here, but the colour itself comes from
                    // row.Days.
                    if (string.IsNullOrEmpty(row.Detected))
                        return;
                    e.Appearance.ForeColor = row.Days.GetColorByDetectedDate();
                    break;
            }
        }

        private void GridViewPatches_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only the row menu is replaced; header, group and other menus keep the grid's
            // defaults.
            if (e.MenuType != GridMenuType.Row)
                return;

            ((DXSubMenuItem)e.Menu)?.Items.Clear();

            var view = sender as GridView;
            foreach (var item in MenuItems)
            {
                DXMenuItem menuItem = CreateMenuItem(view, item);
                // BeginGroup on each item draws a separator before every entry.
                menuItem.BeginGroup = true;
                ((DXSubMenuItem)e.Menu)?.Items.Add(menuItem);
            }
        }

        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // Each item is a check item whose checked state copies AllowCellMerge; every item
            // shares one click handler.
            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, OnContextMenuItem_Click);
        }

        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The focused row is captured here, and ShowPatchWizard reads it again before
                // opening.
                if (gridViewPatches?.FocusedRowHandle >= 0)
                {
                    RowSelected = gridViewPatches.GetRow(gridViewPatches.FocusedRowHandle);
                }

                // The clicked caption picks the package type; a caption not listed does nothing.
                var menuItemText = (sender as DXMenuCheckItem).Caption;
                switch (menuItemText)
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
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        public void ShowPatchWizard(SpsPackageType spsPackageType)
        {
            // With no focused row, no wizard is opened.
            if (gridViewPatches?.FocusedRowHandle < 0)
                return;

            RowSelected = gridViewPatches.GetRow(gridViewPatches.FocusedRowHandle);

            // The wizard gets this control and the current login result.
            var spsPatchWizardForm = new SpsPatchWizardForm(
                this, spsPackageType, messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView,
                distributionService) { SvmCheckLoginResult = SvmCheckLoginResult };

            // Defaults are loaded before the modal dialog is shown; its result is not checked.
            spsPatchWizardForm.LoadDefaultData();
            spsPatchWizardForm.ShowDialog();
        }
        #endregion

        #region Search and Export Events

        private async void simpleButtonSpsSearch_ClickAsync(object sender, EventArgs e)
        {
            // Any selected item other than "Product" maps to the CVE code.
            var searchType = comboBoxEditSearchType.SelectedItem.ToString() == Product ? ProductValue : CveValue;
            ProductSps productSps = new ProductSps
            {
                Search = textEditSps.Text.Trim(),
                SearchType = searchType
            };
            ProductSpsSmartGroup spsSmartGroups = comboBoxEditSmartGroups.SelectedItem as ProductSpsSmartGroup;
            // With no smart group selected, the search does nothing.
            if (spsSmartGroups != null)
            {
                await LoadSpsGrid(spsSmartGroups.SmartGroupId, productSps);
            }
        }

        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // The name is built from the current time using two-digit year and 12-hour "hh", so
            // morning and evening exports at the same clock time get the same-looking name.
            var defaultpath = @"\" + $"sps_{DateTime.Now.ToString("yy-MM-dd_hh-mm-ss")}.csv";
            ExportGridService.ExportGridData(gridControlPatches, defaultpath);
        }

        #endregion
        #endregion
    }
}
