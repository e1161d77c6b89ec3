/*
 * Shows patch deployment records in a read-only grid. Users can search them by package or vendor,
 * export them to CSV, and use a row context menu to delete a record or edit its Intune
 * assignments. Initial loads and searches both go through LoadPatchDeploymentGrid, which fetches
 * rows via patchUiHelper. Deleting a record or saving assignments reloads the whole view
 * afterwards. Assignment editing keeps its state in the static ManageIntuneAssignmentsList. That
 * list is cleared and seeded before the form opens, updated through the SaveIntuneAssignmentGroups
 * callback while the form is open, read into the save request, and then cleared again.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class PatchDeploymentViewControl : BasePatchViewControl, IPatchView, ViewModels.IView
    {
        /// <summary>
        /// These labels are compared as literal strings in _view_PopupMenuShowing and
        /// CreateMenuItem, so a rename here must be matched there; their order here is the order
        /// they appear in the menu.
        /// </summary>
        private string[] MenuItems = new string[]
               {
                "Manage Assignments",
               "Delete",
               };

        /// <summary>
        /// Status codes are kept as strings and compared directly against
        /// ProductPatchDeployment.Status to decide which context menu items are enabled.
        /// </summary>
        public const string FailedValue = "0";
        public const string SuccessValue = "1";
        public const string AddedToQueueValue = "2";
        public const string PendingDeploymentValue = "8";
        public const string InProgressValue = "9";

        /// <summary>
        /// package
        /// </summary>
        public const string PackageValue = "1";

        /// <summary>
        /// vendor
        /// </summary>
        public const string VendorValue = "2";
        public PatchViewType ViewType { get { return PatchViewType.PatchDeploymentStatus; } }
        /// <summary>
        /// Holds the focused row at the moment the delete or assignments dialog is opened; it is
        /// public and this control is passed to the delete form.
        /// </summary>
        public object RowSelected { get; set; }

        public PatchDeploymentViewControl(ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, ILog logger,
           IPatchPublisherToolView patchPublisherToolView, IDistributionService distributionService = null)
            : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, distributionService)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            // Hooking the popup event lets the control replace the grid's default row menu with
            // its own items.
            gridViewPatchDeploymentStatus.PopupMenuShowing += _view_PopupMenuShowing;
        }

        /// <summary>
        /// The search combo is reset to its first item (Package) and the text is cleared, then the
        /// grid is loaded with an empty ProductPatchDeployment, meaning no search criteria. Because
        /// this is async void, callers such as ShowDeleteWizard cannot await it, and the reload
        /// finishes after they return.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            this.patchPublisherToolView.SetProcessingStatus();
            comboBoxEditSearchType.SelectedIndex = 0;
            textEditPds.Text = "";
            await LoadPatchDeploymentGrid(new ProductPatchDeployment());
            this.patchPublisherToolView.SetReadyStatus();
        }
        public async Task LoadPatchDeploymentGrid(ProductPatchDeployment productPatchDeployment)
        {
            using (new CursorWait())
            {
                try
                {
                    var patchDeploymentStatus = await this.patchUiHelper.LoadViewData<ProductPatchDeployment>(new PatchDeploymentRequestContext(productPatchDeployment));

                    // A null result is treated as an expired session; in that case, and when an
                    // exception is only logged, the grid keeps whatever data it had before.
                    if (patchDeploymentStatus != null)
                    {
                        // Clearing the source first makes the grid drop its previous binding
                        // before the new list is attached.
                        gridControlPatchDeploymentStatus.DataSource = null;
                        gridControlPatchDeploymentStatus.DataSource = patchDeploymentStatus;
                    }
                    else
                    {
                        this.messageBoxService.ShowSessionExpiredError();
                    }
                }
                catch (Exception exc)
                {
                    this.logger.LogException(exc);
                }
            }
        }
        public void SaveViewData()
        {

        }


        public KeyValuePair<IEnumerable<string>, bool> GetBarButtonItemNames()
        {
            return new KeyValuePair<IEnumerable<string>, bool>(
            new List<string> { "barBtnItemCustomPackage" }, true);
        }

        public void SetDataSource()
        {

        }

        private void _view_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only row menus are rebuilt; column, group and other menus are left as the grid
            // builds them.
            if (e.MenuType != GridMenuType.Row)
                return;

            var clickedRow = e.HitInfo.RowHandle;

            // Default row items are removed so only the custom items below appear.
            e.Menu.Items.Clear();

            GridView view = sender as GridView;
            ProductPatchDeployment productPatchDeployment = view.GetRow(clickedRow) as ProductPatchDeployment;
            // Because && binds tighter than ||, the bracketed part reads: status is neither in
            // progress nor failed, or status is failed but an ApplicationId exists. For example,
            // an Intune row with status "9" gets a disabled item, while a row with status "0" and
            // a non-empty ApplicationId gets an enabled one. Rows with IsDeleted "1" are always
            // excluded.
            var showAssignmentMenu = productPatchDeployment != null && productPatchDeployment.PublishedTo == "Intune" && productPatchDeployment.IsDeleted != "1" && (productPatchDeployment.Status != PatchDeploymentViewControl.InProgressValue && productPatchDeployment.Status != PatchDeploymentViewControl.FailedValue ||
                (productPatchDeployment.Status == PatchDeploymentViewControl.FailedValue && !string.IsNullOrEmpty(productPatchDeployment.ApplicationId)));

            // Delete is enabled only for rows without an ApplicationId whose status is "2"
            // (queued) or "0" (failed).
            var enableDeleteMenu = productPatchDeployment != null && string.IsNullOrEmpty(productPatchDeployment.ApplicationId) && (productPatchDeployment.Status == PatchDeploymentViewControl.AddedToQueueValue || productPatchDeployment.Status == PatchDeploymentViewControl.FailedValue);

            foreach (var menu in this.MenuItems)
            {
                // Delete is always added, even when no row is under the pointer, but then it is
                // disabled; Manage Assignments is added only for rows published to Intune.
                if (menu == "Delete" || (menu == "Manage Assignments" && productPatchDeployment?.PublishedTo == "Intune"))
                {
                    //create new context menu to view
                    DevExpress.Utils.Menu.DXMenuItem menuItem = CreateMenuItem(view, menu);
                    if ((enableDeleteMenu && menu == "Delete") || (showAssignmentMenu && menu == "Manage Assignments"))
                    {
                        menuItem.Enabled = true;
                    }
                    else
                    {
                        menuItem.Enabled = false;
                    }

                    menuItem.BeginGroup = true;
                    e.Menu.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Both items are check items whose checked state follows the view's AllowCellMerge option;
        /// the click handler is picked by the label text.
        /// </summary>
        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            if (menuItem == "Manage Assignments")
            {
                return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, new EventHandler(ShowEditAssignmentsForm));
            }

            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, new EventHandler(OnContextMenuItem_Click));
        }

        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            ShowDeleteWizard();
        }

        /// <summary>
        /// Acts on the focused row, not on the row handle captured in the popup handler. A null
        /// grid or a negative handle makes the check false, so nothing opens.
        /// </summary>
        public void ShowDeleteWizard()
        {
            if (this.gridViewPatchDeploymentStatus?.FocusedRowHandle >= 0)
            {
                RowSelected = this.gridViewPatchDeploymentStatus.GetRow(this.gridViewPatchDeploymentStatus.FocusedRowHandle);
                PatchDeploymentDeleteForm frmDelete = new PatchDeploymentDeleteForm(this, this.toolSettings, this.svmService, this.cacheService, this.messagePublisher, this.progress);
                frmDelete.ShowDialog();
                // The view reloads once the dialog closes, whatever its result.
                LoadViewData(this.toolSettings);
            }
        }

        public async void ShowEditAssignmentsForm(object sender, EventArgs e)
        {
            if (this.gridViewPatchDeploymentStatus?.FocusedRowHandle >= 0)
            {
                RowSelected = this.gridViewPatchDeploymentStatus.GetRow(this.gridViewPatchDeploymentStatus.FocusedRowHandle);
                ProductPatchDeployment productPatchDeployment = RowSelected as ProductPatchDeployment;
                IntuneAssignmentsForm intuneAssignmentsForm = await LoadIntuneAssignmentsForm(productPatchDeployment);
                if (intuneAssignmentsForm != null)
                {
                    intuneAssignmentsForm.StartPosition = FormStartPosition.CenterScreen;
                    // Only an OK result saves; by then the form's callback has already written the
                    // edits into the shared list.
                    if (intuneAssignmentsForm.ShowDialog() == DialogResult.OK)
                    {
                        await SaveProductPatchDeploymentAssignments(productPatchDeployment);
                    }
                }
            }
        }

        private async Task SaveProductPatchDeploymentAssignments(ProductPatchDeployment productPatchDeployment)
        {
            PatchDeploymentRequestContext context = new PatchDeploymentRequestContext(productPatchDeployment);
            // Assignments are taken from the static list and the list is cleared right away, so
            // the next form starts empty even if the save fails.
            context.ProductPatchDeployment.AssignmentConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();

            // Clear Assignment List
            ManageIntuneAssignmentsList.ClearAssignmentsList();
            SvmResult result = await this.patchUiHelper.SaveProductPatchDeploymentAssignments<SvmResult>(context);

            // A null or unsuccessful result shows an error, but the view is still reloaded
            // afterwards.
            if(result == null || !result.Success)
            {
                this.messageBoxService.ShowError("Error", "Saving Edit Assignments failed.");
            }

            LoadViewData(this.toolSettings);
        }

        /// <summary>
        /// Returns null when the row is not an Intune deployment, has no ConnectionId, its
        /// assignments cannot be fetched, no matching connection exists, or an exception occurs;
        /// the caller then shows nothing.
        /// </summary>
        private async Task<IntuneAssignmentsForm> LoadIntuneAssignmentsForm(ProductPatchDeployment productPatchDeployment)
        {
            try
            {
                using (new CursorWait())
                {
                    // This compares against the enum's name, while the popup handler compares
                    // against the literal "Intune".
                    if (productPatchDeployment.PublishedTo != DistributionTargetType.Intune.ToString())
                    {
                        return null;
                    }

                    if (string.IsNullOrEmpty(productPatchDeployment.ConnectionId))
                    {
                        this.messageBoxService.ShowError("Connection details missing", "Error!");
                        return null;
                    }

                    PatchDeploymentRequestContext context = new PatchDeploymentRequestContext(productPatchDeployment);
                    var assignments = await this.patchUiHelper.GetProductPatchDeploymentAssignments<IntuneAssignmentsModel>(context, this.progress);

                    if (assignments == null)
                    {
                        this.messageBoxService.ShowError("Fetching patch deployment group details from  SVM failed.", "Error");
                        return null;
                    }

                    List<IntuneAssignmentsModel> assignmentGroups = assignments.ToList();

                    // Get connection
                    var connections = await this.patchUiHelper.GetSvmDistributionConnections<List<SvmConnection>>(this.progress);
                    // ConnectionId is matched as a string against each connection's
                    // ConnectionId.ToString(); every match is kept, and the whole list is passed
                    // to the form.
                    var connection = connections?.FindAll(conn => conn.ConnectionId.ToString() == productPatchDeployment.ConnectionId) ?? new List<SvmConnection>();
                    if (connection.Count == 0)
                    {
                        this.messageBoxService.ShowError("Connection details missing", "Error!");
                        return null;
                    }

                    List<ActionType> actionTypes = new List<ActionType>();
                    actionTypes.Add(ActionType.Available);
                    actionTypes.Add(ActionType.Uninstall);
                    actionTypes.Add(ActionType.Required);
                    // The shared list is reset and seeded with the existing groups so the form's
                    // edits start from the current server state.
                    ManageIntuneAssignmentsList.ClearAssignmentsList();
                    ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(assignmentGroups);
                    return new IntuneAssignmentsForm(connection, actionTypes, assignmentGroups, this.messagePublisher, this.messageBoxService, this.toolSettings, this.distributionService, SaveIntuneAssignmentGroups, true, true, productPatchDeployment.PackageName);
                }
            }
            catch (Exception exc)
            {
                this.logger.LogException(exc);
                return null;
            }
        }

        /// <summary>
        /// Called by IntuneAssignmentsForm with the edited assignments; it only merges them into
        /// the static list, and saving happens later in SaveProductPatchDeploymentAssignments.
        /// </summary>
        public void SaveIntuneAssignmentGroups(List<Plugin.Core.DistributionSystem.Intune.IntuneAssignments> intuneAssignments)
        {
            ManageIntuneAssignmentsList.UpdateListWithIntuneAssignments(intuneAssignments);
        }
        private async void simpleButtonPdsSearch_Click(object sender, EventArgs e)
        {
            // The item "Package" maps to PackageValue ("1") and any other selection maps to
            // VendorValue ("2"); the search text is trimmed before it is sent.
            string searchType = comboBoxEditSearchType.SelectedItem.ToString() == "Package" ? PackageValue : VendorValue;
            ProductPatchDeployment productPatchDeployment = new ProductPatchDeployment()
            {
                Search = textEditPds.Text.Trim(),
                SearchType = searchType
            };

            if (productPatchDeployment != null)
            {
                await LoadPatchDeploymentGrid(productPatchDeployment);
            }
        }

        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // The name uses a 12-hour clock (hh), so 15:04:09 and 03:04:09 both produce "03-04-09"
            // as the time part; the result starts with a backslash as it is passed to
            // ExportGridData.
            string searchType = string.Format("\\patch_deployment_status_{0}.csv", DateTime.Now.ToString("yy-MM-dd_hh-mm-ss"));
            ExportGridService.ExportGridData(gridControlPatchDeploymentStatus, searchType);
        }
    }
}
