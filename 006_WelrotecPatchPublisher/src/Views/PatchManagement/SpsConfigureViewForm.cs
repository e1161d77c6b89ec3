/*
 * Shows six product-view options as checkboxes filled from the server and sends them back when the
 * user applies. LoadViewData has to run first, since it creates the PatchUIHelper that both
 * loading and saving go through; until then uiHelper is null. Loading copies each server field
 * into its checkbox. Apply turns each checkbox into a "true" or "false" string on one store
 * request, saves it, then closes the dialog with OK.
 */
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class SpsConfigureViewForm : XtraForm, IView
    {
        private readonly ILog logger;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IProgress<ProgressData> progress;
        private readonly IMessageBoxService messageBoxService;
        private PatchUIHelper uiHelper;
        private readonly SpsPatchViewControl parent;

        public SpsConfigureViewForm(SpsPatchViewControl parent, ISvmService svmService, ISvmApiCacheService cacheService, IMessagePublisher messagePublisher, ILog logger, IMessageBoxService messageBoxService)
        {
            InitializeComponent();
            this.parent = parent;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.svmService = svmService;
            this.cacheService = cacheService;
            this.logger = logger;
            // Progress<T> raises its reports on the synchronization context where it was created,
            // so creating it here in the constructor sends progress to messagePublisher on the UI
            // thread.
            this.progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
        }

        public PatchViewType ViewType => PatchViewType.SPSConfigureView;

        /// <summary>
        /// async void, so callers cannot await it: the checkboxes keep their designer defaults
        /// until the server data arrives.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            uiHelper = new PatchUIHelper(settings, svmService, cacheService, progress);
            await LoadConfigureView();
        }

        public async Task LoadConfigureView()
        {
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            try
            {
                // Only a non-null result returns early after filling the checkboxes; a null result
                // or any exception falls through to the session-expired message below.
                var loginResult = await uiHelper.GetConfigureViewData();
                if (loginResult != null)
                {
                    this.checkEditGroupProducts.Checked = Convert.ToBoolean(loginResult.Data.SpsViewSolutions);
                    this.checkEditEolInsecure.Checked = Convert.ToBoolean(loginResult.Data.SpsShowOnlyEolOrInsecure);
                    this.checkEditSilentUpdate.Checked = Convert.ToBoolean(loginResult.Data.SpsOnlyUpdatable);
                    this.checkEditMicrosoft.Checked = Convert.ToBoolean(loginResult.Data.SpsHideMicrosoftProducts);
                    this.checkEditUpdatePackages.Checked = Convert.ToBoolean(loginResult.Data.SpsHighlightNonExisting);
                    this.checkEditSpsLite.Checked = Convert.ToBoolean(loginResult.Data.SpsLitePage);
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            // Reached when the result is null, or after an exception has been logged.
            messageBoxService.ShowSessionExpiredError();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private async void ButtonApply_Click(object sender, EventArgs e)
        {
            SpsPatchViewStoreRequestContext spsPatchViewContext = new SpsPatchViewStoreRequestContext();

            // The request carries each option as the lowercase string "true" or "false", not as a
            // bool.
            spsPatchViewContext.view_solutions = checkEditGroupProducts.Checked ? "true" : "false";
            spsPatchViewContext.show_only_eol_or_insecure = checkEditEolInsecure.Checked ? "true" : "false";
            spsPatchViewContext.only_updatable = checkEditSilentUpdate.Checked ? "true" : "false";
            spsPatchViewContext.hide_microsoft_products = checkEditMicrosoft.Checked ? "true" : "false";
            spsPatchViewContext.highlight_non_existing = checkEditUpdatePackages.Checked ? "true" : "false";
            spsPatchViewContext.sps_lite_page = checkEditSpsLite.Checked ? "true" : "false";

            // DialogResult.OK and Close run only after this save has completed, so the dialog
            // stays open while the request is in flight.
            await uiHelper.SaveStoreViewData<SvmResult>(spsPatchViewContext);

            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Does nothing here, because Apply saves the settings instead.
        /// </summary>
        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }
    }
}
