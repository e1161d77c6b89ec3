/*
 * Lets the user pick SCCM distribution points and distribution point groups from a searchable grid
 * that loads ten records per page from the server, then saves the picks to a wizard JSON file
 * under the roaming application data folder. A single grid control moves between two tab pages and
 * is rebound to whichever list the active tab shows, with its ID and name columns pointed at that
 * type's fields. Picks are kept in two dictionaries keyed by ID, and these survive page, search
 * and tab changes. Before any reload, SaveCurrentTabSelections merges the visible page's
 * checkboxes into the dictionaries, and after each load the matching rows are checked again. At
 * start-up the dictionaries are filled first from the saved JSON and then from the deployment
 * configuration, and OK writes them back to the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Logging;
using ConfigManagerPlugin.AdminService;
using ConfigManagerPlugin.AdminService.Models;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    /// <summary>
    /// Modal picker whose results are read through SelectedDistributionPoints and
    /// SelectedDistributionGroups once it closes with DialogResult.OK. It holds no data of its own
    /// beyond what AdminServiceClient returns per page and what the wizard JSON supplies.
    /// </summary>
    public class DistributionSelectionDialog : XtraForm
    {
        /// <summary>
        /// Page size sent to the server as the limit. It also sets the offset step (page 2, which
        /// is index 1, starts at offset 10) and the page-count rounding in the pagination helpers.
        /// </summary>
        private const int RECORDS_PER_PAGE = 10;
        /// <summary>
        /// Used for every page fetch, and its LastErrorMessage is shown when a fetch returns no
        /// list.
        /// </summary>
        private readonly AdminServiceClient _adminServiceClient;
        /// <summary>
        /// Supplies the point and group IDs that InitializeFromDeploymentConfig pre-selects. The
        /// load loops also consult it when re-checking rows.
        /// </summary>
        private readonly DeploymentConfiguration _deploymentConfig;
        private List<CMDistributionPoint> _selectedDistributionPoints = new List<CMDistributionPoint>();
        private List<CMDistributionPointGroup> _selectedDistributionGroups = new List<CMDistributionPointGroup>();
        /// <summary>
        /// Zero-based page index for the points tab. It is reset to 0 on a tab switch or a new
        /// search and moved by one by Previous and Next.
        /// </summary>
        private int _currentPageDistributionPoints;
        /// <summary>
        /// Total match count reported by the server for the current points search. It is used only
        /// to work out the page count and to enable the Next button.
        /// </summary>
        private int _totalRecordsDistributionPoints;
        private int _currentPageDistributionGroups;
        private int _totalRecordsDistributionGroups;
        
        // Store ALL selected items across tabs - Dictionary for easy lookup and duplicate prevention
        private Dictionary<string, CMDistributionPoint> _allSelectedDistributionPoints = new Dictionary<string, CMDistributionPoint>();
        /// <summary>
        /// Group picks keyed by GroupID, following the same rules as the point dictionary keyed by
        /// NALPath. These two dictionaries are the only source the public properties and the JSON
        /// save read from.
        /// </summary>
        private Dictionary<string, CMDistributionPointGroup> _allSelectedDistributionGroups = new Dictionary<string, CMDistributionPointGroup>();
        
        // Manual selection tracking to bypass grid issues
        private HashSet<string> _manualDistributionPointSelections = new HashSet<string>();
        /// <summary>
        /// Sets of IDs rebuilt from GetSelectedRows on every grid selection or focus change.
        /// SaveCurrentTabSelections reads them only when both grid queries report no checked rows,
        /// and only for IDs that are still on the shown page.
        /// </summary>
        private HashSet<string> _manualDistributionGroupSelections = new HashSet<string>();

        /// <summary>
        /// Builds a new list from the dictionary values on each read, so callers get a snapshot and
        /// changing it does not alter the dialog's state.
        /// </summary>
        public List<CMDistributionPoint> SelectedDistributionPoints
        {
            get { return _allSelectedDistributionPoints.Values.ToList(); }
        }

        public List<CMDistributionPointGroup> SelectedDistributionGroups
        {
            get { return _allSelectedDistributionGroups.Values.ToList(); }
        }

        /// <summary>
        /// Both arguments are stored before InitializeComponent runs. InitializeForm needs the
        /// designer-created controls and the deployment configuration, so it must run last.
        /// </summary>
        public DistributionSelectionDialog(AdminServiceClient adminServiceClient, DeploymentConfiguration deploymentConfig)
        {
            _adminServiceClient = adminServiceClient;
            _deploymentConfig = deploymentConfig;
            
            InitializeComponent();
            InitializeForm();
        }

        /// <summary>
        /// Steps run in a fixed order: grid handlers, then the saved JSON, then the deployment
        /// config. Because InitializeFromDeploymentConfig skips IDs that are already present, JSON
        /// entries loaded first are not replaced by its ID-only placeholders.
        /// </summary>
        private void InitializeForm()
        {
            // Set form properties
            this.Width = 700;
            this.Height = 550;
            this.StartPosition = FormStartPosition.CenterParent;
            
            // Initialize grid selection settings
            InitializeGridSelection();
            
            // Load any previously saved selections
            LoadSavedSelections();
            
            // Initialize from deployment config
            InitializeFromDeploymentConfig();
        }
        
        /// <summary>
        /// Turns on checkbox row selection and subscribes the two handlers that keep the manual ID
        /// sets in step with the grid. An exception here is only logged, so the dialog still opens
        /// without the tracking.
        /// </summary>
        private void InitializeGridSelection()
        {
            try
            {
                // Configure grid to support multi-select with checkboxes
                this.gridViewDistribution.OptionsSelection.MultiSelect = true;
                // Selection mode in which checked rows are exactly the rows that GetSelectedRows
                // and IsRowSelected report. Every selection read in this class depends on that.
                this.gridViewDistribution.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
                
                this.gridViewDistribution.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
                this.gridViewDistribution.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
                this.gridViewDistribution.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
                
                // Track selection changes
                this.gridViewDistribution.SelectionChanged += GridViewDistribution_SelectionChanged;
                
                // Add focused row changed handler for better reliability
                this.gridViewDistribution.FocusedRowChanged += GridViewDistribution_FocusedRowChanged;
                
                Logging.Logging.Logger.Info("DistributionSelectionDialog - Grid selection settings initialized for multi-select with checkboxes (DevExpress v19.2)");
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Failed to initialize grid selection settings: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Rebuilds the active tab's manual ID set from the grid's current selection whenever focus
        /// moves. It does the same work as the SelectionChanged handler, so the set is refreshed by
        /// either event.
        /// </summary>
        private void GridViewDistribution_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Handle focused row changes for better reliability
                if (tabControlDistribution.SelectedTabPageIndex == 0)
                {
                    // Cleared before refilling, so the set always mirrors the current page's
                    // checked rows and never accumulates IDs from earlier pages.
                    _manualDistributionPointSelections.Clear();
                    var selectedRows = gridViewDistribution.GetSelectedRows();
                    foreach (int rowHandle in selectedRows)
                    {
                        // The cast yields null when the grid is bound to the other tab's type, and
                        // such rows are skipped.
                        var point = gridViewDistribution.GetRow(rowHandle) as CMDistributionPoint;
                        if (point != null)
                        {
                            _manualDistributionPointSelections.Add(point.NALPath);
                        }
                    }
                }
                else
                {
                    _manualDistributionGroupSelections.Clear();
                    var selectedRows = gridViewDistribution.GetSelectedRows();
                    foreach (int rowHandle in selectedRows)
                    {
                        var group = gridViewDistribution.GetRow(rowHandle) as CMDistributionPointGroup;
                        if (group != null)
                        {
                            _manualDistributionGroupSelections.Add(group.GroupID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Error in focused row changed handler: {ex.Message}");
            }
        }
        

        /// <summary>
        /// Fires on each checkbox toggle, including the header's select-all. It keeps the manual
        /// set equal to the page's checked IDs, for example {A, C} after A and C are checked on a
        /// page of ten.
        /// </summary>
        private void GridViewDistribution_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Handle selection changes for checkbox tracking
                if (tabControlDistribution.SelectedTabPageIndex == 0)
                {
                    _manualDistributionPointSelections.Clear();
                    var selectedRows = gridViewDistribution.GetSelectedRows();
                    foreach (int rowHandle in selectedRows)
                    {
                        var point = gridViewDistribution.GetRow(rowHandle) as CMDistributionPoint;
                        if (point != null)
                        {
                            _manualDistributionPointSelections.Add(point.NALPath);
                        }
                    }
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - Manual DP tracking updated: {_manualDistributionPointSelections.Count} selections");
                }
                else
                {
                    _manualDistributionGroupSelections.Clear();
                    var selectedRows = gridViewDistribution.GetSelectedRows();
                    foreach (int rowHandle in selectedRows)
                    {
                        var group = gridViewDistribution.GetRow(rowHandle) as CMDistributionPointGroup;
                        if (group != null)
                        {
                            _manualDistributionGroupSelections.Add(group.GroupID);
                        }
                    }
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - Manual DPG tracking updated: {_manualDistributionGroupSelections.Count} selections");
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Error in selection changed handler: {ex.Message}");
            }
        }

        /// <summary>
        /// Adds an ID-only placeholder for each non-empty ID from the deployment configuration that
        /// is not already a key. A placeholder carries just the ID until a loaded page containing
        /// that ID replaces it with the full server object.
        /// </summary>
        private void InitializeFromDeploymentConfig()
        {
            try
            {
                // Pre-select any distribution points from deployment config
                if (_deploymentConfig?.SelectedDistributionPoints != null)
                {
                    foreach (var dpId in _deploymentConfig.SelectedDistributionPoints)
                    {
                        // Empty or null IDs are skipped. A duplicate ID in the configuration list
                        // is also skipped, because the first occurrence already created the key.
                        if (!string.IsNullOrEmpty(dpId) && !_allSelectedDistributionPoints.ContainsKey(dpId))
                        {
                            var dp = new CMDistributionPoint { NALPath = dpId };
                            _allSelectedDistributionPoints[dpId] = dp;
                        }
                    }
                }
                
                // Pre-select any distribution groups from deployment config
                if (_deploymentConfig?.SelectedDistributionGroups != null)
                {
                    foreach (var dpgId in _deploymentConfig.SelectedDistributionGroups)
                    {
                        if (!string.IsNullOrEmpty(dpgId) && !_allSelectedDistributionGroups.ContainsKey(dpgId))
                        {
                            var dpg = new CMDistributionPointGroup { GroupID = dpgId };
                            _allSelectedDistributionGroups[dpgId] = dpg;
                        }
                    }
                }
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Initialized from deployment config: {_allSelectedDistributionPoints.Count} distribution points, {_allSelectedDistributionGroups.Count} distribution groups");
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Failed to initialize from deployment config: {ex.Message}");
            }
        }

        /// <summary>
        /// Async void because it is an event handler. The grid is moved onto the selected tab
        /// before the first fetch, so the rows appear on that tab page.
        /// </summary>
        private async void DistributionSelectionDialog_Load(object sender, EventArgs e)
        {
            // Ensure grid control is properly parented to current tab
            ReparentGridToCurrentTab();
            
            // Then load data
            await LoadDistributionDataAsync();
        }

        /// <summary>
        /// Detaches the shared grid from whatever holds it and docks it into the selected tab page.
        /// This is needed because the designer places it only on the points page, so the groups
        /// page would otherwise be empty.
        /// </summary>
        private void ReparentGridToCurrentTab()
        {
            // Remove grid from all containers first
            if (gridControlDistribution.Parent != null)
            {
                gridControlDistribution.Parent.Controls.Remove(gridControlDistribution);
            }

            // Add to current tab page
            var currentTabPage = tabControlDistribution.SelectedTabPage;
            if (currentTabPage != null && !currentTabPage.Controls.Contains(gridControlDistribution))
            {
                gridControlDistribution.Dock = DockStyle.Fill;
                currentTabPage.Controls.Add(gridControlDistribution);
            }
        }

        /// <summary>
        /// Chooses the loader by active tab and first points the two bound columns at that type's
        /// properties. Without the rebinding the grid would look for NALPath and DisplayName on
        /// group objects. Search and OK stay disabled for the whole fetch and are re-enabled even
        /// if the loader throws.
        /// </summary>
        private async Task LoadDistributionDataAsync()
        {
            try
            {
                btnOK.Enabled = false;
                txtSearch.Enabled = false;
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loading data for tab index: {tabControlDistribution.SelectedTabPageIndex}");
                
                if (tabControlDistribution.SelectedTabPageIndex == 0)
                {
                    // Distribution Points tab
                    colId.FieldName = "NALPath";
                    colName.FieldName = "DisplayName";
                    await LoadDistributionPointsAsync();
                }
                else
                {
                    // Distribution Point Groups tab
                    colId.FieldName = "GroupID";
                    colName.FieldName = "Name";
                    await LoadDistributionGroupsAsync();
                }
            }
            finally
            {
                btnOK.Enabled = true;
                txtSearch.Enabled = true;
            }
        }
        
        /// <summary>
        /// Fetches one page of points for the current search term and page, binds it, and checks
        /// the rows already held in the point dictionary. Any failure is reported in a message box,
        /// and the finally block always re-enables the controls and refreshes the page label.
        /// </summary>
        private async Task LoadDistributionPointsAsync()
        {
            try
            {
                btnOK.Enabled = false;
                txtSearch.Enabled = false;
                
                // A blank or whitespace-only search box sends null rather than spaces to the
                // server.
                string searchTerm = string.IsNullOrWhiteSpace(txtSearch.Text) ? null : txtSearch.Text;
                // For example, page index 2 gives offset 2 × 10 = 20, so the server returns
                // records 21 to 30.
                int offset = _currentPageDistributionPoints * RECORDS_PER_PAGE;
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loading distribution points: Search='{searchTerm}', Page={_currentPageDistributionPoints}, Offset={offset}");
                
                // Get paginated results
                var result = await _adminServiceClient.GetDistributionPointsTypedAsync(searchTerm, offset, RECORDS_PER_PAGE);
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loaded {result?.DistributionPoints?.Count ?? 0} distribution points, Total: {result?.TotalCount ?? 0}");
                
                // A null result or a null list means the call failed. In that case the old rows
                // and total stay on screen and the client's last error text is shown.
                if (result?.DistributionPoints != null)
                {
                    // Update total count
                    _totalRecordsDistributionPoints = result.TotalCount;
                    
                    // Bind filtered data to grid
                    gridControlDistribution.DataSource = result.DistributionPoints;
                    
                    // Auto-size columns
                    gridViewDistribution.BestFitColumns();
                    
                    // Pre-select distribution points that are already selected
                    for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                    {
                        // Reads the item through row handle i, so it matches the row shown even
                        // when the view sorts the bound list.
                        var dp = gridViewDistribution.GetRow(i) as CMDistributionPoint;
                        if (dp != null)
                        {
                            bool shouldSelect = false;
                            
                            // First check if it's in deployment config (saved from JSON)
                            if (_deploymentConfig.SelectedDistributionPoints != null && 
                                _deploymentConfig.SelectedDistributionPoints.Contains(dp.NALPath) &&
                                _allSelectedDistributionPoints.ContainsKey(dp.NALPath))
                            {
                                shouldSelect = true;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - DP {dp.NALPath} found in deployment config");
                            }
                            
                            // Then check if it's in our current session selections
                            if (_allSelectedDistributionPoints.ContainsKey(dp.NALPath))
                            {
                                shouldSelect = true;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - DP {dp.NALPath} found in current session");
                                // Update with latest data from grid
                                _allSelectedDistributionPoints[dp.NALPath] = dp;
                            }
                            
                            if (shouldSelect)
                            {
                                // Selecting programmatically raises SelectionChanged, which
                                // rebuilds the manual set. The explicit Add below keeps the set
                                // correct even if that event does not fire during binding.
                                gridViewDistribution.SelectRow(i);
                                // Also track in manual selection for reliability
                                _manualDistributionPointSelections.Add(dp.NALPath);
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Selected DP row {i}: {dp.NALPath}");
                            }
                        }
                    }
                    
                    // Update pagination controls
                    UpdateDistributionPointsPaginationControls();
                    
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - After pre-selection: {gridViewDistribution.SelectedRowsCount} rows selected");
                }
                else
                {
                    XtraMessageBox.Show("Failed to load distribution points: " + _adminServiceClient.LastErrorMessage, "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show($"Error loading distribution points: {ex.Message}", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnOK.Enabled = true;
                txtSearch.Enabled = true;
                UpdateDistributionPointsPaginationControls();
            }
        }
        
        /// <summary>
        /// Group counterpart of LoadDistributionPointsAsync: same paging, binding and re-checking
        /// rules, keyed by GroupID, with totals kept in the group fields.
        /// </summary>
        private async Task LoadDistributionGroupsAsync()
        {
            try
            {
                btnOK.Enabled = false;
                txtSearch.Enabled = false;
                
                string searchTerm = string.IsNullOrWhiteSpace(txtSearch.Text) ? null : txtSearch.Text;
                // The groups tab keeps its own page index, so each tab resumes from its own offset
                // unless a tab switch or search reset it.
                int offset = _currentPageDistributionGroups * RECORDS_PER_PAGE;
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loading distribution groups: Search='{searchTerm}', Page={_currentPageDistributionGroups}, Offset={offset}");
                
                // Get paginated results
                var result = await _adminServiceClient.GetDistributionPointGroupsTypedAsync(searchTerm, offset, RECORDS_PER_PAGE);
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loaded {result?.DistributionPointGroups?.Count ?? 0} distribution point groups, Total: {result?.TotalCount ?? 0}");
                
                if (result?.DistributionPointGroups != null)
                {
                    // Update total count
                    _totalRecordsDistributionGroups = result.TotalCount;
                    
                    // Bind filtered data to grid
                    gridControlDistribution.DataSource = result.DistributionPointGroups;
                    
                    // Auto-size columns
                    gridViewDistribution.BestFitColumns();
                    
                    // Pre-select distribution groups that are already selected
                    for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                    {
                        // Same row-handle lookup as the points loop.
                        var dpg = gridViewDistribution.GetRow(i) as CMDistributionPointGroup;
                        if (dpg != null)
                        {
                            bool shouldSelect = false;
                            
                            // First check if it's in deployment config (saved from JSON)
                            if (_deploymentConfig.SelectedDistributionGroups != null && 
                                _deploymentConfig.SelectedDistributionGroups.Contains(dpg.GroupID) &&
                                _allSelectedDistributionGroups.ContainsKey(dpg.GroupID))
                            {
                                shouldSelect = true;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - DPG {dpg.GroupID} found in deployment config");
                            }
                            
                            // Then check if it's in our current session selections
                            if (_allSelectedDistributionGroups.ContainsKey(dpg.GroupID))
                            {
                                shouldSelect = true;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - DPG {dpg.GroupID} found in current session");
                                // Update with latest data from grid
                                _allSelectedDistributionGroups[dpg.GroupID] = dpg;
                            }
                            
                            if (shouldSelect)
                            {
                                gridViewDistribution.SelectRow(i);
                                // Also track in manual selection for reliability
                                _manualDistributionGroupSelections.Add(dpg.GroupID);
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Selected DPG row {i}: {dpg.GroupID}");
                            }
                        }
                    }
                    
                    // Update pagination controls
                    UpdateDistributionGroupsPaginationControls();
                    
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - After pre-selection: {gridViewDistribution.SelectedRowsCount} rows selected");
                }
                else
                {
                    XtraMessageBox.Show("Failed to load distribution point groups: " + _adminServiceClient.LastErrorMessage, "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show($"Error loading distribution point groups: {ex.Message}", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnOK.Enabled = true;
                txtSearch.Enabled = true;
                UpdateDistributionGroupsPaginationControls();
            }
        }

        /// <summary>
        /// Fires after the tab control has already switched pages but while the grid still holds
        /// the previous tab's rows. That is why selections are saved with the previous tab's index
        /// before the grid is moved and rebound.
        /// </summary>
        private async void tabControlDistribution_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // PrevPage is null when there was no earlier page. The index then becomes -1, which
            // SaveCurrentTabSelections routes to its non-zero branch.
            int previousTabIndex = e.PrevPage != null ? tabControlDistribution.TabPages.IndexOf(e.PrevPage) : -1;
            int currentTabIndex = tabControlDistribution.SelectedTabPageIndex;
            
            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Tab changed from {previousTabIndex} to {currentTabIndex}");
            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Before tab switch: {_allSelectedDistributionPoints.Count} DPs, {_allSelectedDistributionGroups.Count} DPGs");
            
            // Add delay to ensure grid operations complete
            await Task.Delay(100);
            
            // Force grid refresh before saving selections
            gridViewDistribution.LayoutChanged();
            
            // Save current selections before switching tabs
            SaveCurrentTabSelections(previousTabIndex);
            
            Logging.Logging.Logger.Info($"DistributionSelectionDialog - After saving selections: {_allSelectedDistributionPoints.Count} DPs, {_allSelectedDistributionGroups.Count} DPGs");
            
            // Reparent grid control to new tab
            ReparentGridToCurrentTab();
            
            // Clear manual tracking for the new tab
            if (currentTabIndex == 0)
            {
                _manualDistributionPointSelections.Clear();
            }
            else
            {
                _manualDistributionGroupSelections.Clear();
            }
            
            // Reset to first page when switching tabs
            if (currentTabIndex == 0)
                _currentPageDistributionPoints = 0;
            else
                _currentPageDistributionGroups = 0;
            
            // Load data for the new tab
            await LoadDistributionDataAsync();
        }

        /// <summary>
        /// Only the Enter key triggers a search. Setting Handled stops the text box from processing
        /// that Enter character any further.
        /// </summary>
        private async void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                
                // Reset to first page when searching
                if (tabControlDistribution.SelectedTabPageIndex == 0)
                    _currentPageDistributionPoints = 0;
                else
                    _currentPageDistributionGroups = 0;
                    
                // The current page's checkboxes are saved before this reload, as Prev/Next,
                // tab changes and OK do.
                SaveCurrentTabSelections();
                // The new page uses the new search text, while picks from the old results stay in
                // the dictionaries.
                await LoadDistributionDataAsync();
            }
        }

        /// <summary>
        /// Saves first and then resets the page, the reverse of the Enter path. Both orders save
        /// the rows still on screen, because the page index only matters for the fetch.
        /// </summary>
        private async void btnSearch_Click(object sender, EventArgs e)
        {
            SaveCurrentTabSelections();
            
            // Reset to first page when searching
            if (tabControlDistribution.SelectedTabPageIndex == 0)
                _currentPageDistributionPoints = 0;
            else
                _currentPageDistributionGroups = 0;
                
            await LoadDistributionDataAsync();
        }

        /// <summary>
        /// Saves the visible page before writing the file; otherwise checkboxes changed on the
        /// current page would be missing from both the file and the public properties. A failed
        /// file write shows a warning, but the dialog still closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Save current tab selections
            SaveCurrentTabSelections();
            
            // Save selections to wizard JSON
            SaveSelectionsToWizardJson();
            
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Merges the checkboxes of the rows currently bound to the grid into the dictionary of the
        /// given tab, or the active tab when no index is passed. Rows on the page are first removed
        /// and then re-added if checked, so unchecking works, while picks from other pages and from
        /// the other tab stay untouched.
        /// </summary>
        private void SaveCurrentTabSelections(int? tabIndex = null)
        {
            try
            {
                // Callers pass an explicit index only during a tab switch, where the selected tab
                // has already changed but the grid still shows the old tab's rows.
                int actualTabIndex = tabIndex ?? tabControlDistribution.SelectedTabPageIndex;
                
                // Ensure grid has focus before getting selection state
                if (!gridViewDistribution.IsFocusedView)
                {
                    gridViewDistribution.Focus();
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - Grid view was not focused, focusing now");
                }

                // Get selected rows from grid
                var selectedRows = gridViewDistribution.GetSelectedRows();
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - GetSelectedRows returned {selectedRows?.Length ?? 0} rows");
                
                // Also check if any rows have selection state true
                var selectedRowsCount = gridViewDistribution.SelectedRowsCount;
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - SelectedRowsCount: {selectedRowsCount}");
                
                // Try alternative method to get selected rows
                var alternativeSelectedRows = new List<int>();
                for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                {
                    if (gridViewDistribution.IsRowSelected(i))
                    {
                        alternativeSelectedRows.Add(i);
                    }
                }
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - IsRowSelected found {alternativeSelectedRows.Count} selected rows");
                
                // Use whichever method found selected rows
                var rowsToProcess = (selectedRows != null && selectedRows.Length > 0) ? selectedRows : alternativeSelectedRows.ToArray();
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Processing tab index {actualTabIndex} with {rowsToProcess.Length} rows to process");
                
                if (actualTabIndex == 0) // Distribution Points
                {
                    // Create a dictionary for current selections to avoid duplicates
                    var currentSelections = new Dictionary<string, CMDistributionPoint>();
                    
                    foreach (int rowHandle in rowsToProcess)
                    {
                        var point = gridViewDistribution.GetRow(rowHandle) as CMDistributionPoint;
                        // Duplicate handles or IDs are collapsed, so each NALPath appears once in
                        // the page's picks.
                        if (point != null && !currentSelections.ContainsKey(point.NALPath))
                        {
                            currentSelections[point.NALPath] = point;
                            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Adding DP selection from grid: {point.NALPath}");
                        }
                    }
                    
                    // If grid selection failed, use manual tracking
                    if (currentSelections.Count == 0 && _manualDistributionPointSelections.Count > 0)
                    {
                        Logging.Logging.Logger.Info($"DistributionSelectionDialog - Grid selection empty, using manual tracking with {_manualDistributionPointSelections.Count} items");
                        for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                        {
                            var point = gridViewDistribution.GetRow(i) as CMDistributionPoint;
                            if (point != null && _manualDistributionPointSelections.Contains(point.NALPath))
                            {
                                currentSelections[point.NALPath] = point;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Adding DP selection from manual tracking: {point.NALPath}");
                            }
                        }
                    }
                    
                    // Only update selections shown on the current page - preserve selections from other pages and tabs
                    // This removes items that are no longer selected on the current page
                    for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                    {
                        var shownPoint = gridViewDistribution.GetRow(i) as CMDistributionPoint;
                        // A row with a null NALPath is not removed, since a null key cannot be
                        // used with the dictionary.
                        if (shownPoint?.NALPath != null)
                        {
                            _allSelectedDistributionPoints.Remove(shownPoint.NALPath);
                        }
                    }
                    foreach (var kvp in currentSelections)
                    {
                        _allSelectedDistributionPoints[kvp.Key] = kvp.Value;
                    }
                    
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - Saved {_allSelectedDistributionPoints.Count} distribution point selections, {_allSelectedDistributionGroups.Count} distribution group selections preserved");
                }
                else // Distribution Point Groups
                {
                    // Create a dictionary for current selections to avoid duplicates
                    var currentSelections = new Dictionary<string, CMDistributionPointGroup>();
                    
                    foreach (int rowHandle in rowsToProcess)
                    {
                        var group = gridViewDistribution.GetRow(rowHandle) as CMDistributionPointGroup;
                        if (group != null && !currentSelections.ContainsKey(group.GroupID))
                        {
                            currentSelections[group.GroupID] = group;
                            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Adding DPG selection from grid: {group.GroupID}");
                        }
                    }
                    
                    // If grid selection failed, use manual tracking
                    if (currentSelections.Count == 0 && _manualDistributionGroupSelections.Count > 0)
                    {
                        Logging.Logging.Logger.Info($"DistributionSelectionDialog - Grid selection empty, using manual tracking with {_manualDistributionGroupSelections.Count} items");
                        for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                        {
                            var group = gridViewDistribution.GetRow(i) as CMDistributionPointGroup;
                            if (group != null && _manualDistributionGroupSelections.Contains(group.GroupID))
                            {
                                currentSelections[group.GroupID] = group;
                                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Adding DPG selection from manual tracking: {group.GroupID}");
                            }
                        }
                    }
                    
                    // Only update selections shown on the current page - preserve selections from other pages and tabs
                    // This removes items that are no longer selected on the current page
                    for (int i = 0; i < gridViewDistribution.DataRowCount; i++)
                    {
                        var shownGroup = gridViewDistribution.GetRow(i) as CMDistributionPointGroup;
                        if (shownGroup?.GroupID != null)
                        {
                            _allSelectedDistributionGroups.Remove(shownGroup.GroupID);
                        }
                    }
                    foreach (var kvp in currentSelections)
                    {
                        _allSelectedDistributionGroups[kvp.Key] = kvp.Value;
                    }
                    
                    Logging.Logging.Logger.Info($"DistributionSelectionDialog - Saved {_allSelectedDistributionGroups.Count} distribution group selections, {_allSelectedDistributionPoints.Count} distribution point selections preserved");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. The dictionaries may then hold a partly
                // applied merge, for example with removals done but additions not yet made.
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Error in SaveCurrentTabSelections: {ex.Message}");
            }
        }

        /// <summary>
        /// Reads save_wizard.json from the roaming application data folder, if it exists, into the
        /// two dictionaries. A missing file leaves them empty, and read or parse errors are only
        /// logged.
        /// </summary>
        private void LoadSavedSelections()
        {
            try
            {
                string wizardPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "PatchPublisher",
                    "save_wizard.json");

                if (System.IO.File.Exists(wizardPath))
                {
                    var jsonContent = System.IO.File.ReadAllText(wizardPath);
                    var wizardData = Newtonsoft.Json.JsonConvert.DeserializeObject<WizardData>(jsonContent);
                    
                    // First try to load from new SCCM deployments format
                    if (wizardData?.SccmDeployments != null && wizardData.SccmDeployments.Count > 0)
                    {
                        foreach (var deployment in wizardData.SccmDeployments)
                        {
                            // Load distribution points
                            if (deployment.DistributionPoints != null)
                            {
                                foreach (var dpId in deployment.DistributionPoints)
                                {
                                    // The JSON stores only IDs in this format, so each entry
                                    // starts as a placeholder until a loaded page supplies the
                                    // full object.
                                    var dp = new CMDistributionPoint { NALPath = dpId };
                                    _allSelectedDistributionPoints[dpId] = dp;
                                }
                            }
                            
                            // Load distribution groups
                            if (deployment.DistributionGroups != null)
                            {
                                foreach (var dpgId in deployment.DistributionGroups)
                                {
                                    var dpg = new CMDistributionPointGroup { GroupID = dpgId };
                                    _allSelectedDistributionGroups[dpgId] = dpg;
                                }
                            }
                        }
                        Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loaded {_allSelectedDistributionPoints.Count} distribution points and {_allSelectedDistributionGroups.Count} distribution groups from SCCM deployments in wizard JSON");
                    }
                    // Fallback to legacy DistributionSelections format for backward compatibility
                    else if (wizardData?.DistributionSelections != null)
                    {
                        if (wizardData.DistributionSelections.SelectedDistributionPoints != null)
                        {
                            foreach (var dp in wizardData.DistributionSelections.SelectedDistributionPoints)
                            {
                                _allSelectedDistributionPoints[dp.NALPath] = dp;
                            }
                        }
                        
                        if (wizardData.DistributionSelections.SelectedDistributionGroups != null)
                        {
                            foreach (var dpg in wizardData.DistributionSelections.SelectedDistributionGroups)
                            {
                                _allSelectedDistributionGroups[dpg.GroupID] = dpg;
                            }
                        }
                        Logging.Logging.Logger.Info($"DistributionSelectionDialog - Loaded {_allSelectedDistributionPoints.Count} distribution points and {_allSelectedDistributionGroups.Count} distribution groups from legacy format in wizard JSON");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Failed to load saved selections: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Writes the current picks into the first SCCM deployment of save_wizard.json and keeps
        /// the rest of the file's data. The file is read again here rather than cached, so data
        /// written elsewhere since the dialog opened is preserved. The folder is created first if
        /// it does not exist.
        /// </summary>
        private void SaveSelectionsToWizardJson()
        {
            try
            {
                string appDataPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "PatchPublisher");
                
                System.IO.Directory.CreateDirectory(appDataPath);
                
                string wizardPath = System.IO.Path.Combine(appDataPath, "save_wizard.json");
                
                // Load existing wizard data or create new
                WizardData wizardData;
                
                if (System.IO.File.Exists(wizardPath))
                {
                    var jsonContent = System.IO.File.ReadAllText(wizardPath);
                    // A file that deserializes to null, for example one containing just "null", is
                    // treated like a missing file.
                    wizardData = Newtonsoft.Json.JsonConvert.DeserializeObject<WizardData>(jsonContent) ?? new WizardData();
                }
                else
                {
                    wizardData = new WizardData();
                }
                
                // Initialize SCCM deployments if null
                if (wizardData.SccmDeployments == null)
                {
                    wizardData.SccmDeployments = new List<SccmDeployment>();
                }
                
                // Use the first SCCM deployment to store distribution selections, or create one
                var deployment = wizardData.SccmDeployments.FirstOrDefault();
                // When the file has no deployment yet, one is created with fixed default
                // collection, action and purpose values and empty lists, so there is somewhere to
                // store the picks.
                if (deployment == null)
                {
                    deployment = new SccmDeployment
                    {
                        ConnectionId = 1,
                        ManageDeployments = false,
                        CollectionId = "SMS00001",
                        CollectionName = "All Systems",
                        CollectionType = 2,
                        Action = "Install",
                        Purpose = "Required",
                        DistributionPoints = new List<string>(),
                        DistributionGroups = new List<string>()
                    };
                    wizardData.SccmDeployments.Add(deployment);
                }
                
                // Clear existing selections in the deployment
                deployment.DistributionPoints.Clear();
                deployment.DistributionGroups.Clear();
                
                // Save selected distribution points to deployment
                foreach (var dp in SelectedDistributionPoints)
                {
                    // Placeholders or server objects with an empty ID are left out, so only usable
                    // IDs reach the file.
                    if (!string.IsNullOrEmpty(dp.NALPath))
                    {
                        deployment.DistributionPoints.Add(dp.NALPath);
                    }
                }
                
                // Save selected distribution groups to deployment
                foreach (var dpg in SelectedDistributionGroups)
                {
                    if (!string.IsNullOrEmpty(dpg.GroupID))
                    {
                        deployment.DistributionGroups.Add(dpg.GroupID);
                    }
                }
                
                // Save updated wizard data
                var updatedJson = Newtonsoft.Json.JsonConvert.SerializeObject(wizardData, Newtonsoft.Json.Formatting.Indented);
                // Overwrites the whole file with indented JSON. Other wizard data in the file
                // survives only because it was read into wizardData above.
                System.IO.File.WriteAllText(wizardPath, updatedJson);
                
                Logging.Logging.Logger.Info($"DistributionSelectionDialog - Saved {SelectedDistributionPoints.Count} distribution points and {SelectedDistributionGroups.Count} distribution groups to SCCM deployment in wizard JSON");
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"DistributionSelectionDialog - Failed to save selections to wizard JSON: {ex.Message}");
                XtraMessageBox.Show($"Failed to save selections: {ex.Message}", "Save Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        /// <summary>
        /// Page count is the ceiling of total / 10, with a floor of one page. For example, 25
        /// records give (25 + 9) / 10 = 3 pages, and 0 records give 0, shown as 1. Previous is
        /// enabled above index 0, and Next while index + 1 &lt; pages.
        /// </summary>
        private void UpdateDistributionPointsPaginationControls()
        {
            int totalPages = (_totalRecordsDistributionPoints + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;
            if (totalPages == 0) totalPages = 1;
            
            // Update page info label
            lblPageInfo.Text = $"Page {_currentPageDistributionPoints + 1} of {totalPages} (Total: {_totalRecordsDistributionPoints})";
            
            // Update previous button
            btnPrevious.Enabled = _currentPageDistributionPoints > 0;
            
            // Update next button
            btnNext.Enabled = _currentPageDistributionPoints + 1 < totalPages;
            
            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Distribution Points Pagination: Page {_currentPageDistributionPoints + 1} of {totalPages} ({_totalRecordsDistributionPoints} total)");
        }
        
        private void UpdateDistributionGroupsPaginationControls()
        {
            int totalPages = (_totalRecordsDistributionGroups + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;
            if (totalPages == 0) totalPages = 1;
            
            // Update page info label
            lblPageInfo.Text = $"Page {_currentPageDistributionGroups + 1} of {totalPages} (Total: {_totalRecordsDistributionGroups})";
            
            // Update previous button
            btnPrevious.Enabled = _currentPageDistributionGroups > 0;
            
            // Update next button
            btnNext.Enabled = _currentPageDistributionGroups + 1 < totalPages;
            
            Logging.Logging.Logger.Info($"DistributionSelectionDialog - Distribution Groups Pagination: Page {_currentPageDistributionGroups + 1} of {totalPages} ({_totalRecordsDistributionGroups} total)");
        }
        
        /// <summary>
        /// The single pair of Previous/Next buttons serves both tabs, so the active tab decides
        /// which page counter moves.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (tabControlDistribution.SelectedTabPageIndex == 0)
                PreviousDistributionPoints();
            else
                PreviousDistributionGroups();
        }
        
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (tabControlDistribution.SelectedTabPageIndex == 0)
                NextDistributionPoints();
            else
                NextDistributionGroups();
        }
        
        /// <summary>
        /// Async void, so the caller does not wait for the load to finish. The current page is
        /// saved before the index moves, so the save still refers to the rows on screen.
        /// </summary>
        public async void PreviousDistributionPoints()
        {
            if (_currentPageDistributionPoints > 0)
            {
                // Save current selections before navigating
                SaveCurrentTabSelections();
                
                _currentPageDistributionPoints--;
                await LoadDistributionPointsAsync();
            }
        }
        
        /// <summary>
        /// Uses the same ceiling formula as the label but without the one-page floor. With 0
        /// records, 0 + 1 &lt; 0 is false and nothing happens. With 25 records, index 1 may advance
        /// to 2 but index 2 may not.
        /// </summary>
        public async void NextDistributionPoints()
        {
            int totalPages = (_totalRecordsDistributionPoints + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;
            if (_currentPageDistributionPoints + 1 < totalPages)
            {
                // Save current selections before navigating
                SaveCurrentTabSelections();
                
                _currentPageDistributionPoints++;
                await LoadDistributionPointsAsync();
            }
        }
        
        /// <summary>
        /// Group-tab Previous. Like the point version, it does nothing on page 0 and saves the page
        /// before stepping back.
        /// </summary>
        public async void PreviousDistributionGroups()
        {
            if (_currentPageDistributionGroups > 0)
            {
                // Save current selections before navigating
                SaveCurrentTabSelections();
                
                _currentPageDistributionGroups--;
                await LoadDistributionGroupsAsync();
            }
        }
        
        /// <summary>
        /// Group-tab Next, using the group total. For example, 10 records give 1 page, so Next
        /// never advances from index 0.
        /// </summary>
        public async void NextDistributionGroups()
        {
            int totalPages = (_totalRecordsDistributionGroups + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;
            if (_currentPageDistributionGroups + 1 < totalPages)
            {
                // Save current selections before navigating
                SaveCurrentTabSelections();
                
                _currentPageDistributionGroups++;
                await LoadDistributionGroupsAsync();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components; Dispose releases it when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControlDistribution;
        private DevExpress.XtraTab.XtraTabPage tabPageDistributionPoints;
        private DevExpress.XtraTab.XtraTabPage tabPageDistributionGroups;
        /// <summary>
        /// The one grid control shared by both tab pages; ReparentGridToCurrentTab moves it between
        /// them.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlDistribution;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDistribution;
        /// <summary>
        /// Hidden ID column whose FieldName is switched between NALPath and GroupID by
        /// LoadDistributionDataAsync.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colId;
        /// <summary>
        /// Visible name column, switched between DisplayName and Name together with colId.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraEditors.TextEdit txtSearch;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.LabelControl lblSearch;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.LabelControl lblPageInfo;

        /// <summary>
        /// Releases the designer components when the form is disposed, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid is added only to the points tab page and is bound to point
        /// fields by default, so the groups page relies on reparenting and column rebinding at
        /// runtime. btnOK and btnCancel also carry DialogResult values, matching what their click
        /// handlers set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionSelectionDialog));
            this.tabControlDistribution = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageDistributionPoints = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageDistributionGroups = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlDistribution = new DevExpress.XtraGrid.GridControl();
            this.gridViewDistribution = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSearch = new DevExpress.XtraEditors.TextEdit();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.lblSearch = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.lblPageInfo = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDistribution)).BeginInit();
            this.tabControlDistribution.SuspendLayout();
            this.tabPageDistributionPoints.SuspendLayout();
            this.tabPageDistributionGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlDistribution
            // 
            this.tabControlDistribution.Location = new System.Drawing.Point(12, 50);
            this.tabControlDistribution.Name = "tabControlDistribution";
            this.tabControlDistribution.SelectedTabPage = this.tabPageDistributionPoints;
            this.tabControlDistribution.Size = new System.Drawing.Size(660, 350);
            this.tabControlDistribution.TabIndex = 0;
            this.tabControlDistribution.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageDistributionPoints,
            this.tabPageDistributionGroups});
            this.tabControlDistribution.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControlDistribution_SelectedPageChanged);
            // 
            // tabPageDistributionPoints
            // 
            this.tabPageDistributionPoints.Controls.Add(this.gridControlDistribution);
            this.tabPageDistributionPoints.Name = "tabPageDistributionPoints";
            this.tabPageDistributionPoints.Size = new System.Drawing.Size(658, 320);
            this.tabPageDistributionPoints.Text = "Distribution Points";
            // 
            // tabPageDistributionGroups
            // 
            this.tabPageDistributionGroups.Name = "tabPageDistributionGroups";
            this.tabPageDistributionGroups.Size = new System.Drawing.Size(658, 320);
            this.tabPageDistributionGroups.Text = "Distribution Point Groups";
            // 
            // gridControlDistribution
            // 
            this.gridControlDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlDistribution.Location = new System.Drawing.Point(0, 0);
            this.gridControlDistribution.MainView = this.gridViewDistribution;
            this.gridControlDistribution.Name = "gridControlDistribution";
            this.gridControlDistribution.Size = new System.Drawing.Size(658, 320);
            this.gridControlDistribution.TabIndex = 0;
            this.gridControlDistribution.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDistribution});
            // 
            // gridViewDistribution
            // 
            this.gridViewDistribution.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colId,
            this.colName});
            this.gridViewDistribution.GridControl = this.gridControlDistribution;
            this.gridViewDistribution.Name = "gridViewDistribution";
            this.gridViewDistribution.OptionsBehavior.Editable = false;
            this.gridViewDistribution.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDistribution.OptionsSelection.MultiSelect = true;
            this.gridViewDistribution.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDistribution.OptionsView.ShowGroupPanel = false;
            // 
            // colId
            // 
            this.colId.Caption = "ID";
            this.colId.FieldName = "NALPath";
            this.colId.Name = "colId";
            this.colId.Visible = false;
            this.colId.VisibleIndex = 1;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "DisplayName";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 400;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(70, 15);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(500, 22);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(580, 13);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(90, 27);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(15, 18);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(42, 16);
            this.lblSearch.TabIndex = 3;
            this.lblSearch.Text = "Search:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(480, 415);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 27);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(580, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(12, 410);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(80, 27);
            this.btnPrevious.TabIndex = 6;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(100, 410);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 27);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblPageInfo
            // 
            this.lblPageInfo.Location = new System.Drawing.Point(200, 415);
            this.lblPageInfo.Name = "lblPageInfo";
            this.lblPageInfo.Size = new System.Drawing.Size(200, 16);
            this.lblPageInfo.TabIndex = 8;
            this.lblPageInfo.Text = "Page 1 of 1";
            // 
            // DistributionSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.lblPageInfo);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.tabControlDistribution);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("DistributionSelectionDialog.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistributionSelectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Content Destination";
            this.Load += new System.EventHandler(this.DistributionSelectionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDistribution)).EndInit();
            this.tabControlDistribution.ResumeLayout(false);
            this.tabPageDistributionPoints.ResumeLayout(false);
            this.tabPageDistributionGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
