/*
 * Shows a paged grid of collections fetched through the admin service client and returns the row
 * the user picks. The selected tab sets the collection type, the search box sets an optional
 * filter, and _currentPage sets the offset of each request. Tab changes, searches and
 * Previous/Next all update _currentPage and then call LoadCollectionsAsync. That method stores the
 * reported total in _totalRecords, which UpdatePaginationControls turns into the page label and
 * the button states. OK and double-click copy the first selected grid row into SelectedCollection.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core.Model.SCCM;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.SCCM
{
    public partial class CollectionSelectionDialog : XtraForm
    {
        /// <summary>
        /// Serves as the request limit, the offset step and the page-count divisor.
        /// </summary>
        private const int RECORDS_PER_PAGE = 10;
        private readonly ConfigManagerPlugin.AdminService.AdminServiceClient _adminServiceClient;
        private readonly DeploymentConfiguration _deploymentConfig;
        private ConfigManagerPlugin.AdminService.Models.CMCollection _selectedCollection;
        /// <summary>
        /// Zero-based; the label shows it plus one.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// Total reported by the last successful load; a failed load leaves the previous value in
        /// place.
        /// </summary>
        private int _totalRecords = 0;

        /// <summary>
        /// Stays null unless OK or double-click closes the dialog with a selected row.
        /// </summary>
        public ConfigManagerPlugin.AdminService.Models.CMCollection SelectedCollection
        {
            get { return _selectedCollection; }
        }

        public CollectionSelectionDialog(ConfigManagerPlugin.AdminService.AdminServiceClient adminServiceClient, DeploymentConfiguration deploymentConfig)
        {
            _adminServiceClient = adminServiceClient;
            _deploymentConfig = deploymentConfig;
            InitializeComponent();
            // Must follow InitializeComponent because it sets properties on controls created
            // there.
            InitializeForm();
        }

        private void InitializeForm()
        {
            this.Text = "Select Collection";
            this.Width = 700;
            this.Height = 500;
            this.StartPosition = FormStartPosition.CenterParent;

            // Set initial tab based on collection type
            if (_deploymentConfig.SelectedCollectionType == 1) // User
            {
                tabControlCollections.SelectedTabPageIndex = 0;
            }
            else // Device (type 2)
            {
                tabControlCollections.SelectedTabPageIndex = 1;
            }
        }

        private async void CollectionSelectionDialog_Load(object sender, EventArgs e)
        {
            // Reparent grid to current tab
            ReparentGridToCurrentTab();
            await LoadCollectionsAsync();
        }

        /// <summary>
        /// The designer puts the single grid on the user tab only, so it is moved to whichever tab
        /// is selected; both tabs share one grid and one data source.
        /// </summary>
        private void ReparentGridToCurrentTab()
        {
            // Remove from current parent
            if (gridControlCollections.Parent != null)
            {
                gridControlCollections.Parent.Controls.Remove(gridControlCollections);
            }

            // Add to current tab page
            var currentTab = tabControlCollections.SelectedTabPage;
            if (currentTab != null && !currentTab.Controls.Contains(gridControlCollections))
            {
                gridControlCollections.Dock = DockStyle.Fill;
                currentTab.Controls.Add(gridControlCollections);
            }
        }

        private async System.Threading.Tasks.Task LoadCollectionsAsync()
        {
            try
            {
                // Disable controls while loading
                btnOK.Enabled = false;
                txtSearch.Enabled = false;
                btnPrevious.Enabled = false;
                btnNext.Enabled = false;

                // Determine collection type based on tab
                int collectionType = tabControlCollections.SelectedTabPageIndex == 0 ? 1 : 2; // 1=User, 2=Device

                // Get search term
                string searchTerm = string.IsNullOrWhiteSpace(txtSearch.Text) ? null : txtSearch.Text;

                // Calculate offset
                int offset = _currentPage * RECORDS_PER_PAGE;

                Logging.Logging.Logger.Info($"CollectionSelectionDialog - Loading collections: Type={collectionType}, Search='{searchTerm}', Page={_currentPage}, Offset={offset}");

                // Call AdminService to get collections
                var result = await _adminServiceClient.GetCollectionsTypedAsync(
                    collectionType,
                    searchTerm,
                    offset,
                    RECORDS_PER_PAGE);

                Logging.Logging.Logger.Info($"CollectionSelectionDialog - Loaded {result?.Collections?.Count ?? 0} collections, Total: {result?.TotalCount ?? 0}");

                // A null result or a null list counts as a failure, so the grid and _totalRecords
                // keep their previous contents.
                if (result != null && result.Collections != null)
                {
                    _totalRecords = result.TotalCount;

                    // Bind to grid
                    gridControlCollections.DataSource = result.Collections;
                    gridViewCollections.BestFitColumns();

                    // Update pagination controls
                    UpdatePaginationControls();
                }
                else
                {
                    XtraMessageBox.Show("Failed to load collections: " + _adminServiceClient.LastErrorMessage,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error loading collections: " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Re-enable controls
                btnOK.Enabled = true;
                txtSearch.Enabled = true;
                UpdatePaginationControls();
            }
        }

        private void UpdatePaginationControls()
        {
            // Ceiling division: 23 records give (23+9)/10 = 3 pages, while 0 records give 0 pages
            // and the label reads "Page 1 of 0".
            int totalPages = (_totalRecords + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;

            lblPageInfo.Text = $"Page {_currentPage + 1} of {totalPages} ({_totalRecords} total)";

            btnPrevious.Enabled = _currentPage > 0;
            // Example: on index 1 of 3 pages, 2 < 3 enables Next; on index 2, Next is disabled.
            btnNext.Enabled = _currentPage + 1 < totalPages;
        }

        private async void btnPrevious_Click(object sender, EventArgs e)
        {
            if (_currentPage > 0)
            {
                _currentPage--;
                await LoadCollectionsAsync();
            }
        }

        private async void btnNext_Click(object sender, EventArgs e)
        {
            // Recomputes the page count so the click is ignored when no further page exists.
            int totalPages = (_totalRecords + RECORDS_PER_PAGE - 1) / RECORDS_PER_PAGE;
            if (_currentPage + 1 < totalPages)
            {
                _currentPage++;
                await LoadCollectionsAsync();
            }
        }

        private async void tabControlCollections_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The type has changed, so paging restarts at the first page, and the grid must be
            // moved to the new tab before data is bound.
            _currentPage = 0;
            ReparentGridToCurrentTab();
            await LoadCollectionsAsync();
        }

        private async void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allow Enter key to trigger search
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Marks the Enter key as handled so the text box does not also process it.
                e.Handled = true;
                // A new search term changes the result set, so paging restarts.
                _currentPage = 0;
                await LoadCollectionsAsync();
            }
        }

        private async void btnSearch_Click(object sender, EventArgs e)
        {
            _currentPage = 0;
            await LoadCollectionsAsync();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Get selected collection
            var selectedRows = gridViewCollections.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                XtraMessageBox.Show("Please select a collection", "Selection Required",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The designer gives btnOK DialogResult.OK, and resetting it to None keeps the
                // dialog open.
                this.DialogResult = DialogResult.None;
                return;
            }

            // The as cast yields null for a row that is not a CMCollection, and in that case the
            // dialog stays open.
            _selectedCollection = gridViewCollections.GetRow(selectedRows[0]) as ConfigManagerPlugin.AdminService.Models.CMCollection;

            if (_selectedCollection != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void gridViewCollections_DoubleClick(object sender, EventArgs e)
        {
            // Double-click to select and close
            btnOK_Click(sender, e);
        }
    }
}
