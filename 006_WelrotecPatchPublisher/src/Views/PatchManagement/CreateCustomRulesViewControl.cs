/*
 * Shows the custom scan rules in a read-only grid and lets the user add, edit, delete and export
 * them. LoadViewData fetches ProductCustomRules through the base class helper and binds them to
 * the grid. Each dialog opened from here is followed by a call to LoadViewData, so the grid is
 * refetched once the dialog closes. Edit and Delete come from a row context menu whose captions
 * are matched in OnContextMenuItem_Click. Both store the focused row in RowSelected before this
 * view is passed to the dialog.
 */
using System;
using System.Windows.Forms;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using DevExpress.XtraEditors.Repository;
using Welrotec.PatchPublisher.Constants;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class CreateCustomRulesViewControl : BasePatchViewControl, IPatchView, Welrotec.PatchPublisher.ViewModels.IView
    {
        #region Fields
        /// <summary>
        /// Captions for the row context menu; OnContextMenuItem_Click switches on these exact
        /// strings, so renaming one here needs the matching case renamed too.
        /// </summary>
        private string[] MenuItems = { "Edit", "Delete" };

        #endregion Fields

        #region Constructors
        /// <summary>
        /// All services go to the base view, which provides the svmService, cacheService,
        /// messagePublisher, progress and toolSettings members used by the dialog handlers below.
        /// </summary>
        public CreateCustomRulesViewControl(IMessagePublisher messagePublisher, IMessageBoxService messageBoxService,
           ISvmService svmService, ISvmApiCacheService cacheService, Welrotec.PatchPublisher.ViewModels.IPatchPublisherToolView patchPublisherToolView, ILog logger)
           : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, null)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Callers in this class do not await it, so they return before the grid is rebound.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // The using scope spans the await, so the CursorWait object stays alive until the load
            // finishes or throws.
            using (new CursorWait())
            {
                var customRulesPatchesList = await base.patchUiHelper.LoadViewData<ProductCustomRules>(new CustomRulesPatchViewRequestContext(string.Empty));
                // A null list is treated as an expired session, not as an empty result; an empty
                // list still binds and shows an empty grid.
                if (customRulesPatchesList != null)
                {
                    this.gridControlCustomRulePatches.DataSource = customRulesPatchesList; 
                }
                else
                {
                    this.messageBoxService.ShowSessionExpiredError();
                }
               
            }
        }

        public void SaveViewData()
        {
          
        }
        /// <summary>
        /// Holds the grid row chosen for Edit or Delete; it is set just before each of those
        /// dialogs opens.
        /// </summary>
        public object RowSelected { get; set; }

        /// <summary>
        /// Exposes the stored row as a ProductVpm; a null RowSelected gives null.
        /// </summary>
        public ProductVpm ProductVpm
        {
            get { return ((ProductVpm) RowSelected); }
        }
        public PatchViewType ViewType
        {
            get
            {
                return PatchViewType.CustomScanRules;
            }
        }     

        public void SetDataSource()
        {
          
        }

        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // Stamps the name with the current local time in yy-MM-dd_hh-mm-ss form, and the
            // leading backslash is part of the name passed to the export service.
            string csvFileName = string.Format("\\CustomRule_{0}.csv", System.DateTime.Now.ToString("yy-MM-dd_hh-mm-ss"));
            // The as cast yields null if MainView is not a GridView.
            ExportGridService.ExportGridViewData(gridControlCustomRulePatches.MainView as GridView ,csvFileName);
        }

        /// <summary>
        /// Replaces the default items of the row menu with Edit and Delete; menus for headers,
        /// footers and other grid areas keep their defaults.
        /// </summary>
        private void GridViewPatches_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Check the menu type.
            if (e.MenuType != GridMenuType.Row) return;

            ((DXSubMenuItem)e.Menu).Items.Clear();

            // Show the menu for rows.
            GridView view = sender as GridView;
            foreach (string menuItem in MenuItems)
            {
                DXMenuItem item = CreateMenuItem(view, menuItem);
                // BeginGroup puts a separator above each item, so Edit and Delete are drawn as
                // separate groups.
                item.BeginGroup = true;
                ((DXSubMenuItem)e.Menu).Items.Add(item);
            }
        }


        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // The checked state mirrors the view's AllowCellMerge option, but the click handler
            // ignores it and reads only the caption.
            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, new EventHandler(OnContextMenuItem_Click));
        }

        private void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            // Exceptions thrown synchronously by the dialogs are logged here instead of
            // propagating out of the menu click.
            try
            {
                DXMenuCheckItem item = sender as DXMenuCheckItem;
                // A caption outside the two cases does nothing.
                switch (item.Caption)
                {
                    case "Edit":
                        this.ShowEditWizard();
                        break;

                    case "Delete":
                        this.ShowDeleteWizard();
                        break;

                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private void ShowEditWizard()
        {
            // With the null-conditional, a null view compares as false; a negative handle, as when
            // no data row is focused, also skips the dialog.
            if (gridViewCustomRules?.FocusedRowHandle >= 0)
            {
                RowSelected = gridViewCustomRules.GetRow(gridViewCustomRules.FocusedRowHandle);
                CustomScanRule newCustomScanRule = new CustomScanRule(this, this.svmService, cacheService, this.messagePublisher,
                    this.patchPublisherToolView, this.messageBoxService, this.progress);
                // The editor is filled from the stored row before the modal ShowDialog, which
                // blocks until the form closes; the grid is then reloaded to show any change.
                newCustomScanRule.LoadPatchInformationView();
                newCustomScanRule.ShowDialog();
                LoadViewData(toolSettings);
            }
        }

        private void ShowDeleteWizard()
        {
            if (gridViewCustomRules?.FocusedRowHandle >= 0)
            {
                RowSelected = gridViewCustomRules.GetRow(gridViewCustomRules.FocusedRowHandle);

                // The delete form receives this view together with the tool settings and services.
                PatchDeploymentDeleteForm deleteWizard = new PatchDeploymentDeleteForm(this, toolSettings, svmService,
                    cacheService, messagePublisher, progress);
                deleteWizard.ShowDialog();                
                LoadViewData(toolSettings);
            }
        }


        private void simpleButtonCustomScanRule_Click(object sender, EventArgs e)
        {            
            // Uses the same CustomScanRule form as editing but initialises it with LoadViewData
            // instead of LoadPatchInformationView, and leaves RowSelected as it was.
            CustomScanRule createEditCustomScanRuleForm = new CustomScanRule(this, svmService,cacheService,messagePublisher,
                    patchPublisherToolView, messageBoxService, progress);
            createEditCustomScanRuleForm.LoadViewData(toolSettings);
            createEditCustomScanRuleForm.ShowDialog();            
            LoadViewData(toolSettings);
        }

        #endregion Methods
    }
}
