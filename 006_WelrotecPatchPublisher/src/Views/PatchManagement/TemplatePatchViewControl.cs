/*
 * Shows SPS patch templates in a read-only grid and runs template and subscription actions from a
 * right-click row menu. LoadViewData fetches ProductTemplate rows through patchUiHelper and binds
 * them. Opening the menu on a row stores that row in RowSelected, focuses it, and lists only the
 * actions that suit its ActiveFlag and Subscribed values. A click then goes to the publish wizard,
 * the subscription form, the delete form, or a pause or resume call to svmService; pause and
 * resume read the current row through ProductTemplate. Deleting always reloads the grid through
 * LoadViewData, while pause and resume reload it only when the service call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.API.Svm;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Distribution;
using DevExpress.Utils.Menu;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Patch;
using System.Drawing;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Newtonsoft.Json;
using DevExpress.XtraEditors.Controls;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// This class is used to show all the patches to net patch
    /// types associated with
    /// specified component
    /// </summary>
    public partial class TemplatePatchViewControl : BasePatchViewControl, IPatchView, ViewModels.IView
    {
        #region Variables

        /// <summary>
        /// Set by OnContextMenuItem_Click just before it calls ShowPatchPauseResumePopupAsync,
        /// which reads it to choose between pausing (true) and resuming (false).
        /// </summary>
        bool PauseSubscription;

        private readonly IMessageBoxService MessageBoxService;

        /// <summary>
        /// Menu captions in display order. The popup filter and OnContextMenuItem_Click both match
        /// these exact strings, so a caption change must be made in all three places.
        /// </summary>
        private string[] MenuItems = new string[] { "Publish/Edit Template", "Delete Template", "Subscribe to Patch", "Edit Subscription", "Pause Subscription", "Resume Subscription" };

        #endregion

        #region Properties

        /// <summary>
        /// Passed to the subscription form and to the pause and resume service calls to mark
        /// requests as coming from the template view.
        /// </summary>
        public Core.Model.Patch.PatchViewType ViewType => Core.Model.Patch.PatchViewType.Template;

        /// <summary>
        /// Patch View row selected in GridView
        /// </summary>
        public object RowSelected { get; set; }

        /// <summary>
        /// Current Patch selected converted to ProductTemplate
        /// </summary>
        public ProductTemplate ProductTemplate => (ProductTemplate)RowSelected;
        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is used to initialize each control 
        /// and its data members
        /// </summary>
        public TemplatePatchViewControl(ISvmService svmService,
                                        ISvmApiCacheService cacheService,
                                        IMessagePublisher messagePublisher,
                                        IMessageBoxService messageBoxService,
                                        ILog logger,
                                        IPatchPublisherToolView patchPublisherToolView,
                                        IDistributionService distributionService)
            : base(messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, logger, distributionService)
        {
            // Must run first, because the handlers below attach to gridViewPatchTemplate, which
            // this call creates.
            InitializeComponent();
            Dock = DockStyle.Fill;
            // Pause and resume results are shown through this field, while the other paths use the
            // lowercase messageBoxService.
            MessageBoxService = messageBoxService;
            gridViewPatchTemplate.PopupMenuShowing += GridViewPatchTemplate_PopupMenuShowing;
            gridViewPatchTemplate.RowCellStyle += GridViewPatchTemplate_RowCellStyle;
        }

        #endregion

        #region IView implementation

        /// <summary>
        /// Initializes and sets up the grid with data
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // The status bar shows processing for the whole load and returns to ready after the
            // cursor scope closes.
            patchPublisherToolView.SetProcessingStatus();

            // Disposal happens only after the awaited load completes, so the wait cursor covers
            // the whole request.
            using (CursorWait cursorWait = new CursorWait(block: false, changeNow: true, toolView: patchPublisherToolView))
            {
               
                // A null result is treated as an expired session rather than as an empty list.
                var list = await patchUiHelper.LoadViewData<ProductTemplate>(new TemplatePatchViewRequestContext(string.Empty));

                if (list != null)
                {
                    // Columns bind by FieldName: Architecture shows ArchitectureText, and Updated
                    // On shows UpdatedOnFormatted but sorts and filters by UpdatedOn.
                    gridControlPatchTemplate.DataSource = list;
                }
                else
                {
                    // The grid keeps whatever data it had before this call.
                    messageBoxService.ShowSessionExpiredError();
                }
            }
            patchPublisherToolView.SetReadyStatus();
        }

        #endregion

        #region UI event handlers
       
        /// <summary>
        /// Exports the grid data to an excel CSV file
        /// </summary>
        private void buttonExportToCSV_Click(object sender, EventArgs e)
        {
            // The hh format gives a 12-hour clock with no AM/PM marker, so exports at 15:05:09 and
            // 03:05:09 on the same day both end in "03-05-09.csv".
            string datetime = $"\\patch_template_{System.DateTime.Now.ToString("yy-MM-dd_hh-mm-ss")}.csv";
            ExportGridService.ExportGridData(gridControlPatchTemplate, datetime);
        }

        private void GridViewPatchTemplate_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // GetRow returns the object bound to the row handle; the as cast gives null for
            // anything that is not a ProductTemplate.
            ProductTemplate prodTemplate = (sender as GridView).GetRow(e.RowHandle) as ProductTemplate;
            string fieldName = e.Column.FieldName;
            // Only Template Name cells are recoloured: blue when ActiveFlag is above 0, gray when
            // it is 0 or negative.
            if (fieldName == "TemplateName")
            {   
                e.Appearance.ForeColor = prodTemplate.ActiveFlag > 0 ? Color.Blue : Color.Gray;
            }
        }

        /// <summary>
        /// Only row menus are rebuilt; other menu types, such as column header menus, are left as
        /// the grid built them.
        /// </summary>
        private void GridViewPatchTemplate_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // For GridView popup menu
            if (e.MenuType != GridMenuType.Row)
            {
                return;
            }
            int rowHandle = e.HitInfo.RowHandle;
            GridView view = sender as GridView;
            // Removes the grid's default items so the menu offers only the captions from
            // MenuItems.
            e.Menu.Items.Clear();
            // RowSelected is overwritten even when the hit row holds no ProductTemplate; the
            // method then returns, leaving the cleared menu empty.
            RowSelected = view.GetRow(rowHandle);
            ProductTemplate prodPatch = RowSelected as ProductTemplate;
            if (prodPatch == null) return;
            // ShowPatchWizard and ShowDeleteWizard read the row again from FocusedRowHandle, so
            // the clicked row must have focus.
            view.FocusedRowHandle = rowHandle;

            foreach (string contextMenuText in MenuItems)
            {
                // Publish/Edit and Delete always appear. For example, ActiveFlag 1 with Subscribed
                // 0 adds only Subscribe; Subscribed 1 adds Edit and Pause; Subscribed 2 adds Edit
                // and Resume.
                if ((prodPatch.ActiveFlag == 0 || prodPatch.Subscribed > 0) && contextMenuText.Equals("Subscribe to Patch")) continue;
                if (prodPatch.Subscribed == 0 && contextMenuText.Equals("Edit Subscription")) continue;
                if (prodPatch.Subscribed == 0 && contextMenuText.Equals("Pause Subscription")) continue;
                if (prodPatch.Subscribed == 0 && contextMenuText.Equals("Resume Subscription")) continue;
                if (prodPatch.Subscribed == 1 && contextMenuText.Equals("Resume Subscription")) continue;
                if (prodPatch.Subscribed == 2 && contextMenuText.Equals("Pause Subscription")) continue;

                DXMenuItem itemGroup = CreateMenuItem(view, contextMenuText);
                // Because every item begins a group, a separator is drawn above each one.
                itemGroup.BeginGroup = true;
                e.Menu.Items.Add(itemGroup);
            }
        }

        private DXMenuItem CreateMenuItem(GridView view, string menuItem)
        {
            // The check state copies AllowCellMerge; the click handler reads only the caption.
            return new DXMenuCheckItem(menuItem, view.OptionsView.AllowCellMerge, null, OnContextMenuItem_Click);
        }

        private async void OnContextMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DXMenuCheckItem colorOptions = sender as DXMenuCheckItem;
                // The caption is the only key used to choose the action below.
                string menuItem = colorOptions.Caption;
                
                if (menuItem == "Publish/Edit Template" ||
                    menuItem == "Subscribe to Patch" ||
                    menuItem == "Edit Subscription")

                {
                    if (menuItem == "Publish/Edit Template")
                    {
                        await ShowPatchWizard();
                    }
                    else
                    {
                        // Subscribe and Edit Subscription open the same form, which is loaded with
                        // RowSelected.
                        ShowPatchPublisherPopup();
                    }
                    
                }
                else if (menuItem == "Delete Template")
                {
                    ShowDeleteWizard();
                }
                else if (menuItem == "Pause Subscription")
                {
                    // Must be set before the call, because that method reads the flag to choose
                    // the request.
                    PauseSubscription = true;
                    // This call is not awaited, so the handler returns once the request starts;
                    // the result message and reload come later.
                    ShowPatchPauseResumePopupAsync();
                }
                else if (menuItem == "Resume Subscription")
                {
                    PauseSubscription = false;
                    ShowPatchPauseResumePopupAsync();
                }
            }
            catch (Exception ex)
            {
                // Exceptions reaching this catch are logged and not shown to the user.
                logger.LogException(ex);
            }
        }

        #endregion


        #region Helper methods

        public async Task ShowPatchWizard()
        {
            // If the view is null the comparison is false; a negative handle, such as no focused
            // row, skips the wizard.
            if (gridViewPatchTemplate?.FocusedRowHandle >= 0)
            {
                // RowSelected is taken from the focused row here; the context menu focuses the
                // row it was opened on.
                RowSelected = gridViewPatchTemplate.GetRow(gridViewPatchTemplate.FocusedRowHandle);

                SpsPatchWizardForm patchWizardForm = new SpsPatchWizardForm(this, SpsPackageType.Template, messagePublisher, messageBoxService, svmService, cacheService, patchPublisherToolView, distributionService);
                // Awaited before ShowDialog, so the wizard opens with its default data already
                // loaded.
                await patchWizardForm.LoadDefaultData();
                patchWizardForm.ShowDialog();
            }
        }


        private void ShowPatchPublisherPopup()
        {
            PatchSubscriptionForm patchpublisherform = new PatchSubscriptionForm(this, ViewType, toolSettings, svmService, cacheService, messagePublisher, messageBoxService, distributionService);
            // Passes null when RowSelected is not a ProductTemplate.
            patchpublisherform.LoadSpsTemplateViewData(RowSelected as Core.Model.Patch.ProductTemplate);
            patchpublisherform.ShowDialog();
        }

        private void ShowDeleteWizard()
        {
            if (gridViewPatchTemplate?.FocusedRowHandle >= 0)
            {
                RowSelected = gridViewPatchTemplate.GetRow(gridViewPatchTemplate.FocusedRowHandle);
                // The form receives this view and the inherited progress object.
                PatchDeploymentDeleteForm DeletePatchPublisherForm = new PatchDeploymentDeleteForm(this, toolSettings, svmService, cacheService, messagePublisher, progress);
                DeletePatchPublisherForm.ShowDialog();

                // Reloads after the dialog closes, whether or not anything was deleted;
                // LoadViewData is async void, so this returns before the reload finishes.
                LoadViewData(toolSettings);
            }
        }

        private async Task ShowPatchPauseResumePopupAsync()
        {
            if (PauseSubscription) // Pause 
            {
                TemplatePackageSubscriptionPauseRequestContext pauseRequest = GetPauseRequestContext();
                var result = await svmService.TemplatePauseSubscribedPatch<SvmSubscriptionResult>(toolSettings, ViewType, pauseRequest, progress);

                if (result.IsSuccess)
                {
                    MessageBoxService.ShowInfo("Paused subscription for SPS Patch Template successfully", "Success");
                    // Reloads only on success; after a failure the grid keeps the old subscription
                    // status.
                    LoadViewData(toolSettings);
                }
                else
                {
                    MessageBoxService.ShowInfo("Pause subscription failed for SPS Patch Template", "Failed");
                }
            }
            else // Resume
            {
                TemplatePackageSubscriptionResumeRequestContext resumeRequestCtx = GetResumeRequestContext();
                var result = await svmService.TemplateResumeSubscribedPatch<SvmSubscriptionResult>(toolSettings, ViewType, resumeRequestCtx, progress);

                if (result.IsSuccess)
                {
                    MessageBoxService.ShowInfo("Resumed subscription for SPS Patch Template successfully", "Success");
                    LoadViewData(toolSettings);
                }
                else
                {
                    MessageBoxService.ShowInfo("Resume subscription failed for SPS Patch Template", "Failed");
                }
            }
        }

        private TemplatePackageSubscriptionPauseRequestContext GetPauseRequestContext()
        {
            // The request holds a one-element list built from ProductTemplate, which casts
            // RowSelected; a null RowSelected fails on the property reads below.
            var pauseObj = new List<PauseData>();
            pauseObj.Add(new PauseData
            {
                template_id = ProductTemplate.TemplateId,
                product_name = ProductTemplate.ProductName
            });

            // The status is the Pause member of SubscriptionStatus, converted to int.
            return new TemplatePackageSubscriptionPauseRequestContext(pauseObj, (int)PatchPublisherSubscribeConstants.SubscriptionStatus.Pause);
        }

        private TemplatePackageSubscriptionResumeRequestContext GetResumeRequestContext()
        {
            var resumeObj = new List<ResumeData>();
            resumeObj.Add(new ResumeData
            {
                template_id = ProductTemplate.TemplateId,
                product_name = ProductTemplate.ProductName
            });

            // The status is the Resume member of SubscriptionStatus, converted to int.
            return new TemplatePackageSubscriptionResumeRequestContext(resumeObj, (int)PatchPublisherSubscribeConstants.SubscriptionStatus.Resume);
        }
       
        #endregion

        #region IHierarchyView implementation

        /// <summary>
        /// Left empty, so calling it has no effect in this view.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Left empty; the grid's data source is set in LoadViewData instead.
        /// </summary>
        public void SetDataSource()
        {
        }

        #endregion

     }

}
