/*
 * A modal dialog that reads the vendor patch view filters from the remote service, shows them as a
 * combo box, checkboxes and a language list, and writes the edited values back on Apply.
 * LoadViewData must run first, because it stores the settings and builds uiHelper, which every
 * later load, language lookup and save goes through. Loading fills the combo and checkboxes first,
 * then the languages. Apply turns every control back into lowercase "true"/"false" strings,
 * records them in LastSavedContext, awaits the save and closes with OK. The selected language rows
 * and their comma-joined string are shared state that UpdateLanguageListBoxControl rebuilds
 * together.
 */
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// Implements IView for the Vpm view type. SaveViewData and SetDataSource are empty here, so
    /// persisting happens only in the Apply handler.
    /// </summary>
    public class VpmConfigureViewForm : DevExpress.XtraEditors.XtraForm, IView
    {
        #region * Properties *
        private readonly ILog logger;
        private readonly ISvmService svmService;
        private readonly ISvmApiCacheService cacheService;
        private readonly IMessageBoxService messageBoxService;
        private readonly Controls.Core.IMessagePublisher messagePublisher;
        /// <summary>
        /// Starts as the constructor's settings and is replaced by whatever LoadViewData receives
        /// before uiHelper is built from it.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        /// <summary>
        /// Wraps messagePublisher.ReportProgress. Progress&lt;T&gt; posts reports to the
        /// synchronization context captured when it is created, which is the UI thread when the
        /// form is constructed there.
        /// </summary>
        private readonly IProgress<ProgressData> progress;
        /// <summary>
        /// Null until LoadViewData runs, so loads, the language button and Apply all depend on that
        /// call having happened.
        /// </summary>
        private PatchUIHelper uiHelper;
        /// <summary>
        /// The opening control, whose LastSavedContext supplies fallback values for deployment type
        /// and architecture when the service returns null for them.
        /// </summary>
        private readonly VendorPatchViewControl parent;
        public PatchViewType ViewType => PatchViewType.Vpm;
        /// <summary>
        /// Set in the Apply handler before the save is awaited, so it holds the submitted values
        /// even if the save does not complete.
        /// </summary>
        public VpmPatchViewStoreRequestContext LastSavedContext { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="VpmConfigureViewForm"/>.
        /// </summary>
        /// <param name="parent">Provides access to the <see cref="VendorPatchViewControl"/> from which this form was opened.</param>
        /// <param name="svmService">Provides access to SVM actions performed on remote VPM API.</param>
        /// <param name="cacheService">Provides access to SVM API cache service.</param>
        /// <param name="messagePublisher">Polling controller for IPC.</param>
        /// <param name="messageBoxService">Shows the session-expired message.</param>
        public VpmConfigureViewForm(VendorPatchViewControl parent, ISvmService svmService, ISvmApiCacheService cacheService, Controls.Core.IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IPatchPublisherSettings toolSettings, IProgress<ProgressData> progress)
        {
            // Runs first so every control exists before any load assigns to it.
            InitializeComponent();
            this.parent = parent;
            this.logger = Logging.Logging.Logger;
            this.messagePublisher = messagePublisher;
            this.messageBoxService = messageBoxService;
            this.toolSettings = toolSettings;
            this.svmService = svmService;
            this.cacheService = cacheService;
            // Progress reports from the helper are forwarded to the message publisher.
            this.progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
        }

        #region " View (IView) Actions "

        /// <summary>
        /// Loads the <see cref="VpmConfigureViewForm"/> with data from VPM configure page.
        /// </summary>
        public async void LoadViewData(IPatchPublisherSettings settings)
        {
            // A new helper is built on every call, so a later call with different settings
            // replaces the earlier one.
            this.toolSettings = settings;
            this.uiHelper = new PatchUIHelper(toolSettings, svmService, cacheService, progress);

            // LoadViewData is async void, so its caller regains control at the first await and
            // cannot observe completion. Languages load only after the filter controls are filled.
            await LoadConfigureView();
            await LoadSelectedLanguages();
        }

        /// <summary>
        /// Fills the screen contents of <see cref="VpmConfigureViewForm"/> with configure settings from user preferences.
        /// </summary>
        public async Task LoadConfigureView()
        {
            try
            {
                // A null result is treated as an expired session: the message is shown and every
                // control keeps its designer default.
                var configureView = await uiHelper.GetConfigureViewData();

                if (configureView == null)
                {
                    messageBoxService.ShowSessionExpiredError();
                    return;
                }

                // Two flags choose the combo index. For example, detected=true and
                // not-detected=false gives 1, the reverse gives 2, and both true or both false
                // give 0 ("All available").
                if (Convert.ToBoolean(configureView.Data.VpmMyEnvironmentProducts) && !Convert.ToBoolean(configureView.Data.VpmNotMyEnvironmentProducts))
                {
                    comboBoxEditShowVendorPatches.SelectedIndex = 1;
                }
                else if (!Convert.ToBoolean(configureView.Data.VpmMyEnvironmentProducts) && Convert.ToBoolean(configureView.Data.VpmNotMyEnvironmentProducts))
                {
                    comboBoxEditShowVendorPatches.SelectedIndex = 2;
                }
                else
                {
                    comboBoxEditShowVendorPatches.SelectedIndex = 0;
                }

                // If Convert.ToBoolean rejects a value here, the exception jumps to the catch, and
                // every control after it keeps its previous state.
                checkEditDownloadAvailable.Checked = Convert.ToBoolean(configureView.Data.VpmDownloadOnly);
                checkEditDeplomentReady.Checked = Convert.ToBoolean(configureView.Data.VpmReadyDeploy);
                checkEditOnlyMac.Checked = Convert.ToBoolean(configureView.Data.VpmMacdownload);
                checkEditVpmHideMicrosoft.Checked = Convert.ToBoolean(configureView.Data.VpmHideMicrosoftProducts);
                checkEditDigitallySigned.Checked = Convert.ToBoolean(configureView.Data.VpmDigitallySigned);
                checkEditVpmUpdatePackages.Checked = Convert.ToBoolean(configureView.Data.VpmProductsPatched);

                // Load Deployment Type checkboxes from API, fallback to last saved context
                var ctx = parent?.LastSavedContext;
                // The saved context is used only when the service value is null. If both are null,
                // Convert.ToBoolean(null) yields false and the box is unchecked. For example,
                // service null and saved "true" gives a checked box.
                checkEditDeployTypeExe.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeExe ?? ctx?.deployTypeExe);
                checkEditDeployTypeMsi.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMsi ?? ctx?.deployTypeMsi);
                checkEditDeployTypeMsix.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMsix ?? ctx?.deployTypeMsix);
                checkEditDeployTypeMsp.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMsp ?? ctx?.deployTypeMsp);
                checkEditDeployTypeMsu.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMsu ?? ctx?.deployTypeMsu);
                checkEditDeployTypePortable.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypePortable ?? ctx?.deployTypePortable);
                checkEditDeployTypeWinZipped.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeWinZipped ?? ctx?.deployTypeWinZipped);
                checkEditDeployTypeWinOthers.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeWinOthers ?? ctx?.deployTypeWinOthers);
                checkEditDeployTypeDmg.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeDmg ?? ctx?.deployTypeDmg);
                checkEditDeployTypePkg.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypePkg ?? ctx?.deployTypePkg);
                checkEditDeployTypeMacZipped.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMacZipped ?? ctx?.deployTypeMacZipped);
                checkEditDeployTypeMacOthers.Checked = Convert.ToBoolean(configureView.Data.VpmDeployTypeMacOthers ?? ctx?.deployTypeMacOthers);

                // Load Architecture checkboxes from API, fallback to last saved context
                checkEditArchWin64.Checked = Convert.ToBoolean(configureView.Data.VpmArchWin64 ?? ctx?.archWin64);
                checkEditArchWin32.Checked = Convert.ToBoolean(configureView.Data.VpmArchWin32 ?? ctx?.archWin32);
                // The service names this VpmArchArm, while the saved context names it archWinArm.
                // Both map to the "ARM" checkbox.
                checkEditArchArm.Checked = Convert.ToBoolean(configureView.Data.VpmArchArm ?? ctx?.archWinArm);
                checkEditArchArm64.Checked = Convert.ToBoolean(configureView.Data.VpmArchArm64 ?? ctx?.archWinArm64);
                checkEditArchNeutral.Checked = Convert.ToBoolean(configureView.Data.VpmArchNeutral ?? ctx?.archWinNeutral);

                // The three macOS architecture boxes follow the same service-then-saved-context
                // fallback.
                checkEditArchIntel.Checked = Convert.ToBoolean(configureView.Data.VpmArchIntel ?? ctx?.archMacIntel);
                checkEditArchAppleSilicon.Checked = Convert.ToBoolean(configureView.Data.VpmArchAppleSilicon ?? ctx?.archMacAppleSilicon);
                checkEditArchMacOthers.Checked = Convert.ToBoolean(configureView.Data.VpmArchMacOthers ?? ctx?.archMacOthers);
            }
            catch (Exception ex)
            {
                // Any failure is only logged. The dialog stays usable with whatever controls were
                // set before the exception.
                logger.LogException(ex);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Cancel sends nothing and leaves LastSavedContext as it was.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private async void ButtonApply_Click(object sender, EventArgs e)
        {
            // bool.ToString gives "True"/"False", and ToLower turns those into the "true"/"false"
            // strings the request carries. The combo index is turned back into the two flags, so
            // index 0 sends false for both. The language string loses its trailing comma, so
            // "English,German," becomes "English,German".
            var saveSettings = new VpmPatchViewStoreRequestContext
            {
                download_product_only = checkEditDownloadAvailable.Checked.ToString().ToLower(),
                ready_deploy = checkEditDeplomentReady.Checked.ToString().ToLower(),
                mac_download = checkEditOnlyMac.Checked.ToString().ToLower(),
                vpm_msProductsHiding = checkEditVpmHideMicrosoft.Checked.ToString().ToLower(),
                digitally_signed = checkEditDigitallySigned.Checked.ToString().ToLower(),
                vpm_productspatched = checkEditVpmUpdatePackages.Checked.ToString().ToLower(),
                deployTypeExe = checkEditDeployTypeExe.Checked.ToString().ToLower(),
                deployTypeMsi = checkEditDeployTypeMsi.Checked.ToString().ToLower(),
                deployTypeMsix = checkEditDeployTypeMsix.Checked.ToString().ToLower(),
                deployTypeMsp = checkEditDeployTypeMsp.Checked.ToString().ToLower(),
                deployTypeMsu = checkEditDeployTypeMsu.Checked.ToString().ToLower(),
                deployTypePortable = checkEditDeployTypePortable.Checked.ToString().ToLower(),
                deployTypeWinZipped = checkEditDeployTypeWinZipped.Checked.ToString().ToLower(),
                deployTypeWinOthers = checkEditDeployTypeWinOthers.Checked.ToString().ToLower(),
                deployTypeDmg = checkEditDeployTypeDmg.Checked.ToString().ToLower(),
                deployTypePkg = checkEditDeployTypePkg.Checked.ToString().ToLower(),
                deployTypeMacZipped = checkEditDeployTypeMacZipped.Checked.ToString().ToLower(),
                deployTypeMacOthers = checkEditDeployTypeMacOthers.Checked.ToString().ToLower(),
                archWin64 = checkEditArchWin64.Checked.ToString().ToLower(),
                archWin32 = checkEditArchWin32.Checked.ToString().ToLower(),
                archWinArm = checkEditArchArm.Checked.ToString().ToLower(),
                archWinArm64 = checkEditArchArm64.Checked.ToString().ToLower(),
                archWinNeutral = checkEditArchNeutral.Checked.ToString().ToLower(),
                archMacIntel = checkEditArchIntel.Checked.ToString().ToLower(),
                archMacAppleSilicon = checkEditArchAppleSilicon.Checked.ToString().ToLower(),
                archMacOthers = checkEditArchMacOthers.Checked.ToString().ToLower(),

                my_environment_product = comboBoxEditShowVendorPatches.SelectedIndex == 1 ? "true" : "false",
                not_my_environment_product = comboBoxEditShowVendorPatches.SelectedIndex == 2 ? "true" : "false",

                lang_selected = selectedLanguagesString?.ToString().TrimEnd(','),
                SmartGroupId = "false"
            };

            // Assigned before the await so the record exists regardless of the save's outcome.
            LastSavedContext = saveSettings;
            // Because this handler is async void, an exception from the save is not caught here,
            // and the lines below are skipped.
            await uiHelper.SaveStoreViewData<SvmResult>(saveSettings);
            // OK is set only after the save returns, so callers reading DialogResult can rely on
            // the save having finished.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Starts empty. It is replaced by LoadSelectedLanguages and whenever the language dialog
        /// closes with OK.
        /// </summary>
        PackageLanguages selectedPackageLanguages = new PackageLanguages();
        /// <summary>
        /// Holds each language followed by a comma. Apply trims the last comma. Rebuilt from
        /// scratch by UpdateLanguageListBoxControl.
        /// </summary>
        StringBuilder selectedLanguagesString = new StringBuilder();
        /// <summary>
        /// Opens the language picker with the full language list, preticked from the current
        /// selection.
        /// </summary>
        private async void buttonEditPackageLanguage_OnClick(object sender, EventArgs e)
        {
            var form = new VPMPackageLanguageForm();

            // The full list is fetched again on every click.
            var languages = await uiHelper.GetAllPackageLanguages();

            foreach (var item in languages.Rows)
            {
                // Matches on Language. Languages not in the current selection keep the IsSelected
                // value the helper returned.
                var existingLanguage = selectedPackageLanguages.Rows.FirstOrDefault(x => x.Language == item.Language);

                if (existingLanguage != null)
                {
                    item.IsSelected = existingLanguage.IsSelected;
                }
            }

            form.LoadVPMPackageLanguageForm(languages.Rows);
            form.StartPosition = FormStartPosition.CenterScreen;
            // Only OK replaces the selection. Closing the picker any other way keeps the previous
            // rows and string.
            if (form.ShowDialog() == DialogResult.OK)
            {
                selectedPackageLanguages = form.selectedPackageLanguages;
                UpdateLanguageListBoxControl();
            }
        }

        // Selected languages
        private async Task LoadSelectedLanguages()
        {
            try
            {
                // The stored selection comes from the helper. These rows are what Apply sends
                // unless the user changes them.
                selectedPackageLanguages = await uiHelper.GetSelectedPackageLanguages();
                // we are deliberately suppressing warning by assigning boolean to variable
                _ = selectedPackageLanguages.Rows.All(x => x.IsSelected = true);
                UpdateLanguageListBoxControl();
            }
            catch
            {
                // Failing to load the selected languages has no impact on the vendor patching flow.
            }
        }

        /// <summary>
        /// Clears and refills the list box and the comma string in one pass so the two never
        /// disagree. It lists each row without looking at IsSelected.
        /// </summary>
        private void UpdateLanguageListBoxControl()
        {
            this.listBoxPackageLanguages.Items.Clear();
            selectedLanguagesString.Clear();
            selectedPackageLanguages.Rows.ForEach(x =>
            {
                this.listBoxPackageLanguages.Items.Add(x.Language);
                selectedLanguagesString.Append(x.Language).Append(",");
            });
        }

        #endregion

        #region * base IView implementations *
        /// <summary>
        /// Empty. The Apply handler builds and sends the save request itself.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Empty. Controls are filled by LoadConfigureView and LoadSelectedLanguages instead.
        /// </summary>
        public void SetDataSource()
        {
        }
        #endregion

        #region " Designer "
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton buttonApply;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.CheckEdit checkEditDownloadAvailable;
        private DevExpress.XtraEditors.CheckEdit checkEditDeplomentReady;
        private DevExpress.XtraEditors.CheckEdit checkEditOnlyMac;
        private DevExpress.XtraEditors.CheckEdit checkEditVpmHideMicrosoft;
        private DevExpress.XtraEditors.CheckEdit checkEditDigitallySigned;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControlPackageLanguage;
        /// <summary>
        /// Item order matters: All, Detected and Not detected correspond to indices 0, 1 and 2,
        /// which the load and Apply code translate to and from the two environment flags.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditShowVendorPatches;
        private DevExpress.XtraEditors.CheckEdit checkEditVpmUpdatePackages;
        /// <summary>
        /// The designer sets SelectionMode to None, so this list only displays the chosen
        /// languages. Changes go through the picker button.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listBoxPackageLanguages;
        /// <summary>
        /// Its Click event opens the language picker. The text part is disabled, so only the button
        /// is used.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit buttonEditPackageLanguage;
        private DevExpress.XtraEditors.LabelControl labelDeploymentType;
        private DevExpress.XtraEditors.LabelControl labelDeployTypeWindows;
        private DevExpress.XtraEditors.LabelControl labelDeployTypeMac;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeExe;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMsi;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMsix;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMsp;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMsu;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypePortable;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeWinZipped;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeWinOthers;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeDmg;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypePkg;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMacZipped;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployTypeMacOthers;
        private DevExpress.XtraEditors.LabelControl labelArchitecture;
        private DevExpress.XtraEditors.LabelControl labelArchWindows;
        private DevExpress.XtraEditors.LabelControl labelArchMac;
        private DevExpress.XtraEditors.CheckEdit checkEditArchWin64;
        private DevExpress.XtraEditors.CheckEdit checkEditArchWin32;
        private DevExpress.XtraEditors.CheckEdit checkEditArchArm;
        private DevExpress.XtraEditors.CheckEdit checkEditArchArm64;
        private DevExpress.XtraEditors.CheckEdit checkEditArchNeutral;
        private DevExpress.XtraEditors.CheckEdit checkEditArchIntel;
        private DevExpress.XtraEditors.CheckEdit checkEditArchAppleSilicon;
        private DevExpress.XtraEditors.CheckEdit checkEditArchMacOthers;
        private System.Windows.Forms.Panel separatorBeforeDeployment;
        private System.Windows.Forms.Panel separatorAfterArchitecture;

        /// <summary>
        /// Releases the designer's component container only on explicit disposal, then defers to
        /// the base form.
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
        /// Designer layout code. It creates the controls, positions them in the filter, deployment
        /// type, architecture and language sections, and wires Apply, Cancel and the language
        /// button to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VpmConfigureViewForm));
            this.buttonApply = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditDownloadAvailable = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeplomentReady = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditOnlyMac = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditVpmHideMicrosoft = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDigitallySigned = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPackageLanguage = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditShowVendorPatches = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEditVpmUpdatePackages = new DevExpress.XtraEditors.CheckEdit();
            this.listBoxPackageLanguages = new DevExpress.XtraEditors.ListBoxControl();
            this.buttonEditPackageLanguage = new DevExpress.XtraEditors.ButtonEdit();
            this.labelDeploymentType = new DevExpress.XtraEditors.LabelControl();
            this.labelDeployTypeWindows = new DevExpress.XtraEditors.LabelControl();
            this.labelDeployTypeMac = new DevExpress.XtraEditors.LabelControl();
            this.checkEditDeployTypeExe = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMsi = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMsix = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMsp = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMsu = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypePortable = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeWinZipped = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeWinOthers = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeDmg = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypePkg = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMacZipped = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDeployTypeMacOthers = new DevExpress.XtraEditors.CheckEdit();
            this.separatorBeforeDeployment = new System.Windows.Forms.Panel();
            this.separatorAfterArchitecture = new System.Windows.Forms.Panel();
            this.labelArchitecture = new DevExpress.XtraEditors.LabelControl();
            this.labelArchWindows = new DevExpress.XtraEditors.LabelControl();
            this.labelArchMac = new DevExpress.XtraEditors.LabelControl();
            this.checkEditArchWin64 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchWin32 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchArm = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchArm64 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchNeutral = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchIntel = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchAppleSilicon = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditArchMacOthers = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDownloadAvailable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeplomentReady.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOnlyMac.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditVpmHideMicrosoft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDigitallySigned.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShowVendorPatches.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditVpmUpdatePackages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditPackageLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPackageLanguages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeExe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypePortable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeWinZipped.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeWinOthers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeDmg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypePkg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMacZipped.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMacOthers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchWin64.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchWin32.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchArm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchArm64.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchNeutral.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchIntel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchAppleSilicon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchMacOthers.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonApply.Location = new System.Drawing.Point(469, 778);
            this.buttonApply.Margin = new System.Windows.Forms.Padding(5);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(118, 36);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(597, 778);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 36);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // checkEditDownloadAvailable
            // 
            this.checkEditDownloadAvailable.Location = new System.Drawing.Point(80, 72);
            this.checkEditDownloadAvailable.Name = "checkEditDownloadAvailable";
            this.checkEditDownloadAvailable.Properties.Caption = "Download available";
            this.checkEditDownloadAvailable.Size = new System.Drawing.Size(425, 21);
            this.checkEditDownloadAvailable.TabIndex = 5;
            // 
            // checkEditDeplomentReady
            // 
            this.checkEditDeplomentReady.Location = new System.Drawing.Point(80, 108);
            this.checkEditDeplomentReady.Name = "checkEditDeplomentReady";
            this.checkEditDeplomentReady.Properties.Caption = "Deployment ready patches";
            this.checkEditDeplomentReady.Size = new System.Drawing.Size(426, 21);
            this.checkEditDeplomentReady.TabIndex = 7;
            // 
            // checkEditOnlyMac
            // 
            this.checkEditOnlyMac.Location = new System.Drawing.Point(80, 144);
            this.checkEditOnlyMac.Name = "checkEditOnlyMac";
            this.checkEditOnlyMac.Properties.Caption = "Only Mac patches";
            this.checkEditOnlyMac.Size = new System.Drawing.Size(503, 21);
            this.checkEditOnlyMac.TabIndex = 8;
            // 
            // checkEditVpmHideMicrosoft
            // 
            this.checkEditVpmHideMicrosoft.Location = new System.Drawing.Point(80, 180);
            this.checkEditVpmHideMicrosoft.Name = "checkEditVpmHideMicrosoft";
            this.checkEditVpmHideMicrosoft.Properties.Caption = "Hide Microsoft products";
            this.checkEditVpmHideMicrosoft.Size = new System.Drawing.Size(426, 21);
            this.checkEditVpmHideMicrosoft.TabIndex = 9;
            // 
            // checkEditDigitallySigned
            // 
            this.checkEditDigitallySigned.Location = new System.Drawing.Point(80, 218);
            this.checkEditDigitallySigned.Name = "checkEditDigitallySigned";
            this.checkEditDigitallySigned.Properties.Caption = "Digitally Signed";
            this.checkEditDigitallySigned.Size = new System.Drawing.Size(426, 21);
            this.checkEditDigitallySigned.TabIndex = 10;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(32, 16);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "Show";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(12, 34);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(109, 32);
            this.labelControl2.TabIndex = 16;
            this.labelControl2.Text = "Add more filters";
            // 
            // comboBoxEditShowVendorPatches
            // 
            this.comboBoxEditShowVendorPatches.Location = new System.Drawing.Point(80, 9);
            this.comboBoxEditShowVendorPatches.Name = "comboBoxEditShowVendorPatches";
            this.comboBoxEditShowVendorPatches.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditShowVendorPatches.Properties.Items.AddRange(new object[] {
            "All available Vendor patches",
            "Only those Detected in my environment",
            "Only those Not detected in my environment"});
            this.comboBoxEditShowVendorPatches.Size = new System.Drawing.Size(359, 22);
            this.comboBoxEditShowVendorPatches.TabIndex = 23;
            // 
            // checkEditVpmUpdatePackages
            // 
            this.checkEditVpmUpdatePackages.Location = new System.Drawing.Point(80, 256);
            this.checkEditVpmUpdatePackages.Name = "checkEditVpmUpdatePackages";
            this.checkEditVpmUpdatePackages.Properties.Caption = "Highlight products for which update packages have been created";
            this.checkEditVpmUpdatePackages.Size = new System.Drawing.Size(426, 21);
            this.checkEditVpmUpdatePackages.TabIndex = 24;
            // 
            // separatorBeforeDeployment
            // 
            this.separatorBeforeDeployment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.separatorBeforeDeployment.BackColor = System.Drawing.SystemColors.ControlDark;
            this.separatorBeforeDeployment.Location = new System.Drawing.Point(12, 282);
            this.separatorBeforeDeployment.Name = "separatorBeforeDeployment";
            this.separatorBeforeDeployment.Size = new System.Drawing.Size(705, 2);
            this.separatorBeforeDeployment.TabStop = false;
            // 
            // labelDeploymentType
            // 
            this.labelDeploymentType.Location = new System.Drawing.Point(12, 290);
            this.labelDeploymentType.Name = "labelDeploymentType";
            this.labelDeploymentType.Size = new System.Drawing.Size(120, 16);
            this.labelDeploymentType.TabIndex = 28;
            this.labelDeploymentType.Text = "Deployment Type";
            // 
            // labelDeployTypeWindows
            // 
            this.labelDeployTypeWindows.Location = new System.Drawing.Point(30, 314);
            this.labelDeployTypeWindows.Name = "labelDeployTypeWindows";
            this.labelDeployTypeWindows.Size = new System.Drawing.Size(60, 16);
            this.labelDeployTypeWindows.TabIndex = 29;
            this.labelDeployTypeWindows.Text = "Windows:";
            // 
            // checkEditDeployTypeExe
            // 
            this.checkEditDeployTypeExe.Location = new System.Drawing.Point(100, 312);
            this.checkEditDeployTypeExe.Name = "checkEditDeployTypeExe";
            this.checkEditDeployTypeExe.Properties.Caption = "EXE";
            this.checkEditDeployTypeExe.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeExe.TabIndex = 31;
            // 
            // checkEditDeployTypeMsi
            // 
            this.checkEditDeployTypeMsi.Location = new System.Drawing.Point(160, 312);
            this.checkEditDeployTypeMsi.Name = "checkEditDeployTypeMsi";
            this.checkEditDeployTypeMsi.Properties.Caption = "MSI";
            this.checkEditDeployTypeMsi.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeMsi.TabIndex = 32;
            // 
            // checkEditDeployTypeMsix
            // 
            this.checkEditDeployTypeMsix.Location = new System.Drawing.Point(220, 312);
            this.checkEditDeployTypeMsix.Name = "checkEditDeployTypeMsix";
            this.checkEditDeployTypeMsix.Properties.Caption = "MSIX";
            this.checkEditDeployTypeMsix.Size = new System.Drawing.Size(60, 21);
            this.checkEditDeployTypeMsix.TabIndex = 33;
            // 
            // checkEditDeployTypeMsp
            // 
            this.checkEditDeployTypeMsp.Location = new System.Drawing.Point(285, 312);
            this.checkEditDeployTypeMsp.Name = "checkEditDeployTypeMsp";
            this.checkEditDeployTypeMsp.Properties.Caption = "MSP";
            this.checkEditDeployTypeMsp.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeMsp.TabIndex = 34;
            // 
            // checkEditDeployTypeMsu
            // 
            this.checkEditDeployTypeMsu.Location = new System.Drawing.Point(345, 312);
            this.checkEditDeployTypeMsu.Name = "checkEditDeployTypeMsu";
            this.checkEditDeployTypeMsu.Properties.Caption = "MSU";
            this.checkEditDeployTypeMsu.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeMsu.TabIndex = 35;
            // 
            // checkEditDeployTypePortable
            // 
            this.checkEditDeployTypePortable.Location = new System.Drawing.Point(405, 312);
            this.checkEditDeployTypePortable.Name = "checkEditDeployTypePortable";
            this.checkEditDeployTypePortable.Properties.Caption = "Portable";
            this.checkEditDeployTypePortable.Size = new System.Drawing.Size(75, 21);
            this.checkEditDeployTypePortable.TabIndex = 36;
            // 
            // checkEditDeployTypeWinZipped
            // 
            this.checkEditDeployTypeWinZipped.Location = new System.Drawing.Point(485, 312);
            this.checkEditDeployTypeWinZipped.Name = "checkEditDeployTypeWinZipped";
            this.checkEditDeployTypeWinZipped.Properties.Caption = "Zip";
            this.checkEditDeployTypeWinZipped.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeWinZipped.TabIndex = 52;
            // 
            // checkEditDeployTypeWinOthers
            // 
            this.checkEditDeployTypeWinOthers.Location = new System.Drawing.Point(545, 312);
            this.checkEditDeployTypeWinOthers.Name = "checkEditDeployTypeWinOthers";
            this.checkEditDeployTypeWinOthers.Properties.Caption = "Others";
            this.checkEditDeployTypeWinOthers.Size = new System.Drawing.Size(70, 21);
            this.checkEditDeployTypeWinOthers.TabIndex = 51;
            // 
            // labelDeployTypeMac
            // 
            this.labelDeployTypeMac.Location = new System.Drawing.Point(30, 342);
            this.labelDeployTypeMac.Name = "labelDeployTypeMac";
            this.labelDeployTypeMac.Size = new System.Drawing.Size(60, 16);
            this.labelDeployTypeMac.TabIndex = 30;
            this.labelDeployTypeMac.Text = "macOS:";
            // 
            // checkEditDeployTypeDmg
            // 
            this.checkEditDeployTypeDmg.Location = new System.Drawing.Point(100, 340);
            this.checkEditDeployTypeDmg.Name = "checkEditDeployTypeDmg";
            this.checkEditDeployTypeDmg.Properties.Caption = "DMG";
            this.checkEditDeployTypeDmg.Size = new System.Drawing.Size(60, 21);
            this.checkEditDeployTypeDmg.TabIndex = 37;
            // 
            // checkEditDeployTypePkg
            // 
            this.checkEditDeployTypePkg.Location = new System.Drawing.Point(165, 340);
            this.checkEditDeployTypePkg.Name = "checkEditDeployTypePkg";
            this.checkEditDeployTypePkg.Properties.Caption = "PKG";
            this.checkEditDeployTypePkg.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypePkg.TabIndex = 38;
            // 
            // checkEditDeployTypeMacZipped
            // 
            this.checkEditDeployTypeMacZipped.Location = new System.Drawing.Point(225, 340);
            this.checkEditDeployTypeMacZipped.Name = "checkEditDeployTypeMacZipped";
            this.checkEditDeployTypeMacZipped.Properties.Caption = "Zip";
            this.checkEditDeployTypeMacZipped.Size = new System.Drawing.Size(55, 21);
            this.checkEditDeployTypeMacZipped.TabIndex = 53;
            // 
            // checkEditDeployTypeMacOthers
            // 
            this.checkEditDeployTypeMacOthers.Location = new System.Drawing.Point(285, 340);
            this.checkEditDeployTypeMacOthers.Name = "checkEditDeployTypeMacOthers";
            this.checkEditDeployTypeMacOthers.Properties.Caption = "Others";
            this.checkEditDeployTypeMacOthers.Size = new System.Drawing.Size(70, 21);
            this.checkEditDeployTypeMacOthers.TabIndex = 39;
            // 
            // labelArchitecture
            // 
            this.labelArchitecture.Location = new System.Drawing.Point(12, 374);
            this.labelArchitecture.Name = "labelArchitecture";
            this.labelArchitecture.Size = new System.Drawing.Size(120, 16);
            this.labelArchitecture.TabIndex = 40;
            this.labelArchitecture.Text = "Architecture";
            // 
            // labelArchWindows
            // 
            this.labelArchWindows.Location = new System.Drawing.Point(30, 398);
            this.labelArchWindows.Name = "labelArchWindows";
            this.labelArchWindows.Size = new System.Drawing.Size(60, 16);
            this.labelArchWindows.TabIndex = 41;
            this.labelArchWindows.Text = "Windows:";
            // 
            // checkEditArchWin64
            // 
            this.checkEditArchWin64.Location = new System.Drawing.Point(100, 396);
            this.checkEditArchWin64.Name = "checkEditArchWin64";
            this.checkEditArchWin64.Properties.Caption = "64-bit";
            this.checkEditArchWin64.Size = new System.Drawing.Size(65, 21);
            this.checkEditArchWin64.TabIndex = 43;
            // 
            // checkEditArchWin32
            // 
            this.checkEditArchWin32.Location = new System.Drawing.Point(170, 396);
            this.checkEditArchWin32.Name = "checkEditArchWin32";
            this.checkEditArchWin32.Properties.Caption = "32-bit";
            this.checkEditArchWin32.Size = new System.Drawing.Size(65, 21);
            this.checkEditArchWin32.TabIndex = 44;
            // 
            // checkEditArchArm
            // 
            this.checkEditArchArm.Location = new System.Drawing.Point(240, 396);
            this.checkEditArchArm.Name = "checkEditArchArm";
            this.checkEditArchArm.Properties.Caption = "ARM";
            this.checkEditArchArm.Size = new System.Drawing.Size(60, 21);
            this.checkEditArchArm.TabIndex = 45;
            // 
            // checkEditArchArm64
            // 
            this.checkEditArchArm64.Location = new System.Drawing.Point(305, 396);
            this.checkEditArchArm64.Name = "checkEditArchArm64";
            this.checkEditArchArm64.Properties.Caption = "ARM64";
            this.checkEditArchArm64.Size = new System.Drawing.Size(70, 21);
            this.checkEditArchArm64.TabIndex = 46;
            // 
            // checkEditArchNeutral
            // 
            this.checkEditArchNeutral.Location = new System.Drawing.Point(380, 396);
            this.checkEditArchNeutral.Name = "checkEditArchNeutral";
            this.checkEditArchNeutral.Properties.Caption = "32-bit / 64-bit";
            this.checkEditArchNeutral.Size = new System.Drawing.Size(110, 21);
            this.checkEditArchNeutral.TabIndex = 47;
            // 
            // labelArchMac
            // 
            this.labelArchMac.Location = new System.Drawing.Point(30, 426);
            this.labelArchMac.Name = "labelArchMac";
            this.labelArchMac.Size = new System.Drawing.Size(60, 16);
            this.labelArchMac.TabIndex = 42;
            this.labelArchMac.Text = "macOS:";
            // 
            // checkEditArchIntel
            // 
            this.checkEditArchIntel.Location = new System.Drawing.Point(100, 424);
            this.checkEditArchIntel.Name = "checkEditArchIntel";
            this.checkEditArchIntel.Properties.Caption = "Intel";
            this.checkEditArchIntel.Size = new System.Drawing.Size(60, 21);
            this.checkEditArchIntel.TabIndex = 48;
            // 
            // checkEditArchAppleSilicon
            // 
            this.checkEditArchAppleSilicon.Location = new System.Drawing.Point(165, 424);
            this.checkEditArchAppleSilicon.Name = "checkEditArchAppleSilicon";
            this.checkEditArchAppleSilicon.Properties.Caption = "Apple Silicon";
            this.checkEditArchAppleSilicon.Size = new System.Drawing.Size(105, 21);
            this.checkEditArchAppleSilicon.TabIndex = 49;
            // 
            // checkEditArchMacOthers
            // 
            this.checkEditArchMacOthers.Location = new System.Drawing.Point(275, 424);
            this.checkEditArchMacOthers.Name = "checkEditArchMacOthers";
            this.checkEditArchMacOthers.Properties.Caption = "Others";
            this.checkEditArchMacOthers.Size = new System.Drawing.Size(70, 21);
            this.checkEditArchMacOthers.TabIndex = 50;
            // 
            // separatorAfterArchitecture
            // 
            this.separatorAfterArchitecture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.separatorAfterArchitecture.BackColor = System.Drawing.SystemColors.ControlDark;
            this.separatorAfterArchitecture.Location = new System.Drawing.Point(12, 450);
            this.separatorAfterArchitecture.Name = "separatorAfterArchitecture";
            this.separatorAfterArchitecture.Size = new System.Drawing.Size(705, 2);
            this.separatorAfterArchitecture.TabStop = false;
            // 
            // labelControlPackageLanguage
            // 
            this.labelControlPackageLanguage.Appearance.Options.UseTextOptions = true;
            this.labelControlPackageLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControlPackageLanguage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlPackageLanguage.Location = new System.Drawing.Point(12, 458);
            this.labelControlPackageLanguage.Name = "labelControlPackageLanguage";
            this.labelControlPackageLanguage.Size = new System.Drawing.Size(200, 22);
            this.labelControlPackageLanguage.TabIndex = 25;
            this.labelControlPackageLanguage.Text = "Select Package Language";
            // 
            // listBoxPackageLanguages
            // 
            this.listBoxPackageLanguages.Location = new System.Drawing.Point(80, 488);
            this.listBoxPackageLanguages.Name = "listBoxPackageLanguages";
            this.listBoxPackageLanguages.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxPackageLanguages.Size = new System.Drawing.Size(493, 273);
            this.listBoxPackageLanguages.TabIndex = 26;
            // 
            // buttonEditPackageLanguage
            // 
            this.buttonEditPackageLanguage.Location = new System.Drawing.Point(580, 488);
            this.buttonEditPackageLanguage.Name = "buttonEditPackageLanguage";
            this.buttonEditPackageLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditPackageLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.buttonEditPackageLanguage.Size = new System.Drawing.Size(20, 22);
            this.buttonEditPackageLanguage.TabIndex = 27;
            this.buttonEditPackageLanguage.Click += new System.EventHandler(this.buttonEditPackageLanguage_OnClick);
            // 
            // VpmConfigureViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 828);
            this.Controls.Add(this.separatorBeforeDeployment);
            this.Controls.Add(this.separatorAfterArchitecture);
            this.Controls.Add(this.labelDeploymentType);
            this.Controls.Add(this.labelDeployTypeWindows);
            this.Controls.Add(this.labelDeployTypeMac);
            this.Controls.Add(this.checkEditDeployTypeExe);
            this.Controls.Add(this.checkEditDeployTypeMsi);
            this.Controls.Add(this.checkEditDeployTypeMsix);
            this.Controls.Add(this.checkEditDeployTypeMsp);
            this.Controls.Add(this.checkEditDeployTypeMsu);
            this.Controls.Add(this.checkEditDeployTypePortable);
            this.Controls.Add(this.checkEditDeployTypeWinZipped);
            this.Controls.Add(this.checkEditDeployTypeWinOthers);
            this.Controls.Add(this.checkEditDeployTypeDmg);
            this.Controls.Add(this.checkEditDeployTypePkg);
            this.Controls.Add(this.checkEditDeployTypeMacZipped);
            this.Controls.Add(this.checkEditDeployTypeMacOthers);
            this.Controls.Add(this.labelArchitecture);
            this.Controls.Add(this.labelArchWindows);
            this.Controls.Add(this.labelArchMac);
            this.Controls.Add(this.checkEditArchWin64);
            this.Controls.Add(this.checkEditArchWin32);
            this.Controls.Add(this.checkEditArchArm);
            this.Controls.Add(this.checkEditArchArm64);
            this.Controls.Add(this.checkEditArchNeutral);
            this.Controls.Add(this.checkEditArchIntel);
            this.Controls.Add(this.checkEditArchAppleSilicon);
            this.Controls.Add(this.checkEditArchMacOthers);
            this.Controls.Add(this.checkEditVpmUpdatePackages);
            this.Controls.Add(this.comboBoxEditShowVendorPatches);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.labelControlPackageLanguage);
            this.Controls.Add(this.listBoxPackageLanguages);
            this.Controls.Add(this.buttonEditPackageLanguage);
            this.Controls.Add(this.checkEditDigitallySigned);
            this.Controls.Add(this.checkEditVpmHideMicrosoft);
            this.Controls.Add(this.checkEditOnlyMac);
            this.Controls.Add(this.checkEditDeplomentReady);
            this.Controls.Add(this.checkEditDownloadAvailable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("VpmConfigureViewForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VpmConfigureViewForm";
            this.Text = "Configure View";
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDownloadAvailable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeplomentReady.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOnlyMac.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditVpmHideMicrosoft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDigitallySigned.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShowVendorPatches.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditVpmUpdatePackages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeExe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMsu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypePortable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeWinZipped.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeWinOthers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeDmg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypePkg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMacZipped.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeployTypeMacOthers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchWin64.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchWin32.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchArm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchArm64.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchNeutral.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchIntel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchAppleSilicon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditArchMacOthers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditPackageLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPackageLanguages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
