/*
 * Binds the patch publisher's settings object to the settings page and back. LoadViewData copies
 * the SVM connection, check-in period and logging values into the editors and checks the stored
 * token. The Save methods copy editor values back, and settingsService persists them. The object
 * held in toolSettings is state shared by the group Leave handlers, the test and Single Sign-On
 * buttons and the browser dialog's close handler, and it is handed to the parent tool whenever the
 * control loses focus. A successful test or Single Sign-On sign-in stores a token and restarts the
 * daemon service, and may start a local Intune connection migration.
 */
namespace Welrotec.PatchPublisher.Views
{
    using System;
    using System.Linq;
    using System.Diagnostics.Tracing;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Web;
    using Core;
    using Commands;
    using Core.Contexts;
    using Core.Contexts.Svm.Patch;
    using Core.Infra;
    using Core.Model;
    using Core.Settings;
    using Extensions;
    using API.Svm;
    using API.Distribution;
    using Constants;
    using Controls.Core;
    using DevExpress.XtraEditors;
    using Logging;
    using UsageTracker;
    using ViewModels;
    using Views.PatchManagement;
    using Services;

    /// <summary>
    /// Tool Settings control.
    /// </summary>
    public sealed partial class ToolSettingsControl : XtraUserControl, IView
    {
        #region fields

        /// <summary>
        /// Used by LoadCheckInSettings when the stored poll period has a zero hours component;
        /// together with DefaultCheckinMins the editors then show 6 h 0 min.
        /// </summary>
        private const int DefaultCheckinHours = 6;
        private const int DefaultCheckinMins = 0;
        /// <summary>
        /// Shown in the password box instead of a password once a token is known to be valid;
        /// buttonTest_Click treats this exact text as a request to recheck the token, not as a
        /// password.
        /// </summary>
        private const string MaskedPassword = "******";

        // user Login related constants
        private const string ConnectionInactive = "Connection Inactive";
        /// <summary>
        /// Both status texts go to labelControlConnectionStatus, and the designer also uses them as
        /// tooltips of the two status pictures.
        /// </summary>
        private const string ConnectionActive = "Connection Active";
        /// <summary>
        /// Email whose Single Sign-On sign-in last changed the token in this session; a later
        /// sign-in with a different email asks the browser form to log out of the organization.
        /// </summary>
        private string LoggedInSSOUser = string.Empty;
        /// <summary>
        /// Written by the test and Single Sign-On handlers and passed to ValidateSvmToken. After a
        /// failure it stays false until a later success, so the status stays inactive even when the
        /// stored token checks out.
        /// </summary>
        private bool lastSignInSucceeded = true;

        // Logger, Services & Views
        private readonly ILog logger;
        private readonly ISvmService svmService;
        private readonly IDistributionService distributionService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IMessageBoxService messageboxService;

        /// <summary>
        /// Settings object given to LoadViewData; every Save method writes into it, and it is what
        /// settingsService persists and the parent tool receives.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        private readonly ISettingsService settingsService;
        /// <summary>
        /// Set by SaveLoggingSettings and read afterwards by SaveViewData and groupControls_Leave
        /// to decide on a log reset or a daemon restart.
        /// </summary>
        private bool isUILogChanged;
        private bool isServiceLogChanged;
        /// <summary>
        /// Token captured just before the browser dialog opens; LaunchWebBrowser_FormClosed
        /// compares against it to detect that the sign-in produced a new token.
        /// </summary>
        private string originalSvmToken = null;
        /// <summary>
        /// Result of the most recent migration run, written only by
        /// PerfromIntuneConnectionMigration.
        /// </summary>
        private bool intuneDBOperationResult;
        #endregion

        #region c'tor

        /// <summary>
        /// Constructs a Patch Publisher Tool Settings control.
        /// </summary>
        /// <param name="messagePublisher">Message publisher.</param>
        /// <param name="svmService">SVM service.</param>
        /// <param name="distributionService">Distribution Service.</param>
        /// <param name="settingsService">Patch Publisher settings service.</param>
        /// <param name="logger">any logger.</param>
        /// <param name="messageboxService">any message service.</param>
        public ToolSettingsControl(IMessagePublisher messagePublisher, 
                                    ISvmService svmService,
                                    IDistributionService distributionService,
                                    ISettingsService settingsService, 
                                    ILog logger,
                                    IMessageBoxService messageboxService)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            this.logger = logger;
            this.svmService = svmService;
            this.distributionService = distributionService;
            this.settingsService = settingsService;
            this.messagePublisher = messagePublisher;
            this.messageboxService = messageboxService;

            // Each group saves only its own section when focus leaves it; see groupControls_Leave.
            groupControlSvmSettings.Leave += groupControls_Leave;
            groupControlCheckinSettings.Leave += groupControls_Leave;
            groupControlLoggingSettings.Leave += groupControls_Leave;
            rbStandardConnection.CheckedChanged += rbStandardConnection_CheckedChanged;
            rbSSOConnection.CheckedChanged += rbSSOConnection_CheckedChanged;
            // Whenever focus leaves the whole control, the current settings object is passed to
            // the parent, but only if the parent form is a PatchPublisherTool.
            Leave += (sender, args) =>
            {
                (ParentForm as PatchPublisherTool)?.UpdateToolSettings(toolSettings);
            };
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Shows the username, password and test button and hides the email field and Login button.
        /// The designer places both sets at the same spots, so only one set should be visible at a
        /// time.
        /// </summary>
        private void rbStandardConnection_CheckedChanged(object sender, EventArgs e)
        {
            if (rbStandardConnection.Checked)
            {
                // Clearing the other button raises its CheckedChanged, but that handler acts only
                // when its own button is checked, so the two handlers do not loop.
                rbSSOConnection.Checked = false;
                labelControlEmailInput.Visible = false;
                textEditEmail.Visible = false;
                buttonSSOLogin.Visible = false;
                labelControl3.Visible = true;
                textEditUsername.Visible = true;
                labelControl4.Visible = true;
                textEditPassword.Visible = true;
                buttonTest.Visible = true;
            }
        }

        /// <summary>
        /// Mirror of rbStandardConnection_CheckedChanged for the Single Sign-On layout.
        /// </summary>
        private void rbSSOConnection_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSSOConnection.Checked)
            {
                rbStandardConnection.Checked = false;
                labelControl3.Visible = false;
                textEditUsername.Visible = false;
                labelControl4.Visible = false;
                textEditPassword.Visible = false;
                buttonTest.Visible = false;
                labelControlEmailInput.Visible = true;
                textEditEmail.Visible = true;
                buttonSSOLogin.Visible = true;
            }
        }

        /// <summary>
        /// Asks the SVM service for the identity provider sign-in for the entered email, opens it
        /// in a modal browser form, and restarts the daemon service once the form closes. The
        /// success bookkeeping happens in LaunchWebBrowser_FormClosed, not here.
        /// </summary>
        private async void buttonSSOLogin_Click(object sender, EventArgs e)
        {
            // Get the View
            var view = ParentForm as IPatchPublisherToolView;

            // Without the parent view there is no status bar or button state to update, so the
            // click does nothing.
            if (view == null)
            {
                return;
            }
            view.SetProcessingStatus();

            view.HandleButtonStatus(ViewStatus.InProgress);


            // An empty email ends the attempt before any service call and puts the status and
            // buttons back to ready.
            if (string.IsNullOrEmpty(textEditEmail.Text)) 
            {
                messagePublisher.ReportProgress("Please provide Email.");
                messagePublisher.ReportProgress("Login to Single Sign-On Failed.");

                view.SetReadyStatus();
                view.HandleButtonStatus(ViewStatus.Completed);
                return;
            }

            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            logger.Info("SSO user authentication started");
            // The connection context is built from the current editors with an empty password, and
            // the email is URL-encoded before sending.
            var loginResult = await svmService.PostSSOLogin(CreateConnectionContext(string.Empty), new SSOLoginRequestContext(HttpUtility.UrlEncode(textEditEmail.Text)), progress);
            if (loginResult.IsSuccess)
            {
                // Remembered so the close handler can tell whether the browser sign-in changed the
                // token.
                originalSvmToken = toolSettings.SvmToken;
                // Example: after signing in as a@x earlier this session, entering b@x gives true;
                // a first sign-in, or the same email again, gives false.
                var logoutOrganization = !string.IsNullOrEmpty(LoggedInSSOUser) && LoggedInSSOUser != textEditEmail.Text;
                var LaunchWebBrowserForm = new LaunchWebBrowser(messagePublisher, toolSettings, logger, loginResult.Data, logoutOrganization);

                //Adding event handler for LaunchWebBrowser form close event
                LaunchWebBrowserForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(LaunchWebBrowser_FormClosed);

                LaunchWebBrowserForm.StartPosition = FormStartPosition.CenterParent;

                logger.Info("Got Idp URL for Single Sign-On user");
                LaunchWebBrowserForm.LaunchWebBrowserForm();
                LaunchWebBrowserForm.ShowDialog();
                // The restart runs after every closed dialog, whether or not the token changed.
                await svmService.RestartDaemonService(progress);

                if (toolSettings.DistributionSystems != null)
                {
                    // Migration starts only when an Intune distribution system exists and either
                    // flag shows the migration is not yet recorded. It is started without waiting
                    // for it to finish.
                    if (toolSettings.DistributionSystems.Any(x => x.DistributionType == DistributionSystemType.Intune))
                    {
                        if (!toolSettings.IsDBOperationForIntuneDone || toolSettings.DBOperationForIntuneEncryptionDone == 0)
                        {
                            PerfromIntuneConnectionMigration(toolSettings.IsDBOperationForIntuneDone, toolSettings.DBOperationForIntuneEncryptionDone);
                        }
                    }
                }
            }
            else
            {
                // A failed sign-in stores the result data as the token only when no token exists,
                // and stores the entered email.
                if (string.IsNullOrEmpty(toolSettings.SvmToken))
                {
                    toolSettings.SvmToken = loginResult.Data;
                }
                toolSettings.SsoEmail = textEditEmail.Text;

                // A failure also marks the connection inactive and sets lastSignInSucceeded false,
                // which keeps later token checks showing inactive until a success.
                ViewModelExtensions.LogError(loginResult.Error);
                lastSignInSucceeded = false;
                pictureEditConnectionActive.Visible = false;
                pictureEditConnectionInactive.Visible = true;
                labelControlConnectionStatus.Text = ConnectionInactive;
                messagePublisher.ReportProgress("Single Sign-On authentication failed " + loginResult.Error.Message);
            }

            view.SetReadyStatus();
            view.HandleButtonStatus(ViewStatus.Completed);
        }

        /// <summary>
        /// A changed token is taken as a completed sign-in: it records the email as the signed-in
        /// user, sets the login type to Single Sign-On, shows the connection active, and saves and
        /// persists the SVM editors. An unchanged token leaves everything as it was.
        /// </summary>
        private void LaunchWebBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (originalSvmToken != toolSettings.SvmToken)
            {
                LoggedInSSOUser = textEditEmail.Text;
                toolSettings.SsoEmail = textEditEmail.Text;
                toolSettings.IsSsoLogin = true;
                lastSignInSucceeded = true;
                pictureEditConnectionActive.Visible = true;
                pictureEditConnectionInactive.Visible = false;
                labelControlConnectionStatus.Text = ConnectionActive;
                SaveSvmSettings();
                settingsService.SaveSettings(toolSettings);
            }
        }

        #endregion

        /// <summary>
        /// Stores the settings object that the rest of the control edits, fills the three editor
        /// groups, and may start the Intune migration. Unlike the button handlers, it requires a
        /// non-null token before migrating.
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
            toolSettings = settings;
            // LoadSvmSettings is not awaited and returns at its token check. The check-in and
            // logging groups can therefore load, and the migration can start, before the proxy,
            // email and connection-type editors are filled.
            LoadSvmSettings();
            LoadCheckInSettings();
            LoadLoggingSettings();

            if (toolSettings != null)
            {
                if (toolSettings?.DistributionSystems != null)
                {
                    if (toolSettings.DistributionSystems.Any(x => x.DistributionType == DistributionSystemType.Intune) && toolSettings.SvmToken != null)
                    {

                        if (!toolSettings.IsDBOperationForIntuneDone || toolSettings.DBOperationForIntuneEncryptionDone == 0)
                        {
                            PerfromIntuneConnectionMigration(toolSettings.IsDBOperationForIntuneDone, toolSettings.DBOperationForIntuneEncryptionDone);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies all three editor groups into the settings, hands them to the parent tool,
        /// persists them, and resets the UI log file if its path changed. Any exception, including
        /// a non-numeric proxy port, is logged and shown in a message box instead of propagating.
        /// </summary>
        public void SaveViewData()
        {
            try
            {
                SaveSvmSettings();
                SaveCheckInSettings();
                SaveLoggingSettings();
                // As Leave does: the tool saves this object next, not the copy it reloaded after a save.
                (ParentForm as PatchPublisherTool)?.UpdateToolSettings(toolSettings);

                // Persist user settings
                settingsService.SaveSettings(toolSettings);

                // If UI Logging properties change, we need to reset the log file manually
                if (isUILogChanged)
                {
                    logger.ResetLogFile();
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.AbortRetryIgnore);
            }
        }

        /// <summary>
        /// The server type is set first. Setting SelectedIndex can raise
        /// comboBoxEditServerType_SelectedIndexChanged, which overwrites the site URL, so the host
        /// is written again afterwards.
        /// </summary>
        private async Task LoadSvmSettings()
        {
            comboBoxEditServerType.SelectedIndex = toolSettings.SvmServerType;
            // A null server, which SaveSvmSettings stores for On-Prem with an empty URL, shows the
            // cloud host and leaves every other SVM, proxy and email editor unchanged.
            if (toolSettings.SvmServer == null)
            {
                textEditSiteUrl.Text = ToolConstants.CloudSvmApiUri.Host;
                return;
            }

      
            textEditSiteUrl.Text = toolSettings.SvmServer.Host;
            // The SSL box follows the stored scheme: https checks it, and any other scheme clears
            // it.
            checkEditUseSSL.Checked = toolSettings.SvmServer.Scheme == Uri.UriSchemeHttps;
            textEditUsername.Text = toolSettings.SvmUser;
            // Uri's inequality operator compares by value, so the password is copied only for a
            // non-cloud server. ValidateSvmToken then sets the box to the mask or to empty text in
            // each of its branches.
            if (toolSettings.SvmServer != ToolConstants.CloudSvmApiUri)
            {
                textEditPassword.Text = toolSettings.SvmPassword;
            }
            // The shared lastSignInSucceeded field is passed in, so a failed test or login earlier in this
            // session keeps the status inactive even when the token check succeeds.
            await ValidateSvmToken(lastSignInSucceeded);
       
            textEditProxyHost.Text = toolSettings.ProxyHost;
            // Zero or negative ports show as an empty box, which matches SaveSvmSettings storing
            // an empty box as 0.
            textEditProxyPort.Text = toolSettings.ProxyPort <= 0 ? "" : toolSettings.ProxyPort.ToString();
            textEditProxyUsername.Text = toolSettings.ProxyUsername;
            textEditProxyPassword.Text = toolSettings.ProxyPassword;

            textEditEmail.Text = toolSettings.SsoEmail;
            // Both buttons are set explicitly so the CheckedChanged handlers switch the visible
            // credential editors to match the stored login type.
            rbSSOConnection.Checked = toolSettings.IsSsoLogin;
            rbStandardConnection.Checked = !toolSettings.IsSsoLogin;
        }

        /// <summary>
        /// Updates the status picture, the label and the password box from the stored token. The
        /// connection shows active only when the SVM service reports the token valid and the passed
        /// sign-in flag is true.
        /// </summary>
        private async Task ValidateSvmToken(bool lastSignInSucceeded)
        {
            // If the SVM token is empty, or null, stop the authentication checks and wait for the user to enter information.
            if (string.IsNullOrEmpty(toolSettings.SvmToken))
            {
                pictureEditConnectionActive.Visible = false;
                pictureEditConnectionInactive.Visible = true;
                labelControlConnectionStatus.Text = ConnectionInactive;
                textEditPassword.Text = string.Empty;
                return;
            }

            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            var tokenStatus = await svmService.CheckSvmTokenStatus(toolSettings, progress);
            // Example: a valid token with lastSignInSucceeded false, after a failed test this
            // session, still shows Connection Inactive and empties the password box.
            if (tokenStatus.Data && lastSignInSucceeded)
            {
                pictureEditConnectionActive.Visible = true;
                pictureEditConnectionInactive.Visible = false;
                labelControlConnectionStatus.Text = ConnectionActive;
                // A mask is shown instead of the stored password once the token is confirmed
                // valid; a test run then checks the token again instead of signing in.
                textEditPassword.Text = MaskedPassword;
            }
            else
            {
                pictureEditConnectionActive.Visible = false;
                pictureEditConnectionInactive.Visible = true;
                textEditPassword.Text = string.Empty;
                labelControlConnectionStatus.Text = ConnectionInactive;
            }
        }

        private void LoadCheckInSettings()
        {
            // CheckInFrequency is a TimeSpan. Break it down into days, hours, minutes.
            numericUpDownDays.Value = toolSettings.SvmPollPeriod.Days;

            // If SvmPollPeriod is zero hours, default to 6 hours
            if (toolSettings.SvmPollPeriod.Hours == 0)
            {
                // The default also discards the stored minutes: 1 day 0 h 30 min displays as 1 day
                // 6 h 0 min, and a later save stores 1 day 6 h.
                numericUpDownHours.Value = DefaultCheckinHours;
                numericUpDownMinutes.Value = DefaultCheckinMins;
            }
            else
            {
                numericUpDownHours.Value = toolSettings.SvmPollPeriod.Hours;
                numericUpDownMinutes.Value = toolSettings.SvmPollPeriod.Minutes;
            }

            // The latest-packages box is loaded here with the check-in group but saved by
            // SaveSvmSettings.
            checkEditGetAllPackages.Checked = toolSettings.LatestPatches;
        }

        private void LoadLoggingSettings()
        {
         

            // Populate the log level drop-down with the levels of the EventLevel Enum.
            comboBoxEditLogLevel.AddEnumToCombo(typeof(EventLevel));
            // Selection here and the Enum.Parse in SaveLoggingSettings both use the level's name
            // text.
            comboBoxEditLogLevel.SelectedItem = toolSettings.LogLevel.ToString();

            // Both paths pass through ResolveSpecialFolder with the matching default file, as in
            // SaveLoggingSettings, so later change checks compare values resolved the same way.
            textEditUILogFile.Text = toolSettings.UiLogFile.ResolveSpecialFolder(ToolConstants.DefaultUiLogFile);
            textEditServiceLogFile.Text = toolSettings.LogFile.ResolveSpecialFolder(ToolConstants.DefaultLogFile);
        }

        /// <summary>
        /// Writes the SVM connection and proxy editors into the settings. The server starts as the
        /// fixed cloud address and is replaced only for server type index 1, which is On-Prem in
        /// the designer's list.
        /// </summary>
        private void SaveSvmSettings()
        {
            toolSettings.SvmServer = new UriBuilder("https://svm.patchvendor.example").Uri;
            if (comboBoxEditServerType.SelectedIndex == 1)
            {
                if (!string.IsNullOrEmpty(textEditSiteUrl.Text))
                {
                    var scheme = checkEditUseSSL.Checked ? Uri.UriSchemeHttps : Uri.UriSchemeHttp;
                    var uriString = new UriBuilder(scheme, textEditSiteUrl.Text);
                    toolSettings.SvmServer = uriString.Uri;
                }
                else
                {
                    // An empty On-Prem URL stores null, which LoadSvmSettings later shows as the
                    // cloud host.
                    toolSettings.SvmServer = null;
                }
            }

            toolSettings.SvmServerType = comboBoxEditServerType.SelectedIndex;
            toolSettings.SvmUser = textEditUsername.Text;
            toolSettings.ProxyHost = textEditProxyHost.Text;
            // Empty text stores 0. Convert.ToInt32 throws FormatException for other non-numeric
            // text and OverflowException beyond Int32.MaxValue.
            toolSettings.ProxyPort = string.IsNullOrEmpty(textEditProxyPort.Text) ? 0 : Convert.ToInt32(textEditProxyPort.Text);
            toolSettings.ProxyUsername = textEditProxyUsername.Text;
            toolSettings.ProxyPassword = textEditProxyPassword.Text;
            toolSettings.LatestPatches = checkEditGetAllPackages.Checked;
        }

        private void SaveCheckInSettings()
        {
            // The three editors are added into one TimeSpan; for example, 1, 6 and 30 give
            // 1.06:30:00, which LoadCheckInSettings splits back into the same values.
            toolSettings.SvmPollPeriod = TimeSpan.FromDays((double)numericUpDownDays.Value)
                + TimeSpan.FromHours((double)numericUpDownHours.Value)
                + TimeSpan.FromMinutes((double)numericUpDownMinutes.Value);
 
        }

        private void SaveLoggingSettings()
        {
   
            // Enum.Parse reads back the level name shown in the combo; a null selection throws at
            // ToString.
            toolSettings.LogLevel = (EventLevel)Enum.Parse(typeof(EventLevel), comboBoxEditLogLevel.SelectedItem.ToString());
            var uiLogFile = textEditUILogFile.Text.ResolveSpecialFolder(ToolConstants.DefaultUiLogFile);
            var logFile = textEditServiceLogFile.Text.ResolveSpecialFolder(ToolConstants.DefaultLogFile);

            // When storing user provided settings, check if Log Files have changed. If so, we need to reset
            // the File log listener later.

            isUILogChanged = toolSettings.UiLogFile == null || !toolSettings.UiLogFile.Equals(uiLogFile);
            // A null stored path always counts as changed; for example, a stored UiLogFile of null
            // makes isUILogChanged true whatever the box holds.
            isServiceLogChanged = toolSettings.LogFile == null || !toolSettings.LogFile.Equals(logFile);

            toolSettings.UiLogFile = uiLogFile;
            toolSettings.LogFile = textEditServiceLogFile.Text.ResolveSpecialFolder(ToolConstants.DefaultLogFile);
        }


        public void SetDataSource()
        {
       
        }

        /// <summary>
        /// Perform the test connection.
        /// </summary>
        /// <param name="sender">Sent via the test button</param>
        /// <param name="e">event details</param>
        private async void buttonTest_Click(object sender, EventArgs e)
        {
            // Get the View
            var view = ParentForm as IPatchPublisherToolView;
            if (view == null)
            {
                return;
            }

            view.SetProcessingStatus();

            view.HandleButtonStatus(ViewStatus.InProgress);
            
            // An empty box ends the test before any service call. ValidateSvmToken and a failed
            // test can both leave the box empty, so a retry needs the password typed again.
            if (string.IsNullOrEmpty(textEditPassword.Text))
            {
                messagePublisher.ReportProgress("Invalid password!");
                messagePublisher.ReportProgress("Test svm connection failed!");
                view.SetReadyStatus();
                view.HandleButtonStatus(ViewStatus.Completed);
                return;
            }

            // The mask stands for the stored token, so the token is checked instead of sending
            // the mask as the password.
            if (textEditPassword.Text == MaskedPassword)
            {
                await ValidateSvmToken(lastSignInSucceeded);
                view.SetReadyStatus();
                view.HandleButtonStatus(ViewStatus.Completed);
                return;
            }

            // Only typed text other than the mask gets here; it is sent along with the current
            // editor values.
            logger.Info("Test SVM Connection");
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            var validateResult = await svmService.TestSvmConnection(CreateConnectionContext(textEditPassword.Text), progress);
           
            if (validateResult.IsSuccess)
            {
                // Update the settings object
                toolSettings.SvmToken = validateResult.Data;
                // Success switches the stored login type to standard, shows the mask and marks the
                // connection active. It then persists the SVM editors together with the new token
                // before the daemon restart.
                toolSettings.IsSsoLogin = false;
                textEditPassword.Text = MaskedPassword;
                lastSignInSucceeded = true;
                pictureEditConnectionActive.Visible = true;
                pictureEditConnectionInactive.Visible = false;
                labelControlConnectionStatus.Text = ConnectionActive;
                SaveSvmSettings();
                settingsService.SaveSettings(toolSettings);
                Tracking.TrackEvent("SVM Patch Publisher Actions", "Test SVM Connection", true);
                await svmService.RestartDaemonService(progress);
               
                if (toolSettings.DistributionSystems != null)
                {
                    // Same migration rule as after a Single Sign-On sign-in; the migration is
                    // started without waiting.
                    if (toolSettings.DistributionSystems.Any(x => x.DistributionType == DistributionSystemType.Intune))
                    {
                        if (!toolSettings.IsDBOperationForIntuneDone || toolSettings.DBOperationForIntuneEncryptionDone == 0)
                        {
                            PerfromIntuneConnectionMigration(toolSettings.IsDBOperationForIntuneDone, toolSettings.DBOperationForIntuneEncryptionDone);
                        }
                    }
                }
            }
            else
            {
                // The failed result's data is stored as the token only when no token exists.
                if (string.IsNullOrEmpty(toolSettings.SvmToken))
                {
                    toolSettings.SvmToken = validateResult.Data;
                }

                ViewModelExtensions.LogError(validateResult.Error);
                // Clearing the box means the next click reports an invalid password until one is
                // typed.
                textEditPassword.Text = string.Empty;
                lastSignInSucceeded = false;
                pictureEditConnectionActive.Visible = false;
                pictureEditConnectionInactive.Visible = true;
                labelControlConnectionStatus.Text = ConnectionInactive;
                messagePublisher.ReportProgress("Test SVM connection failed! " + validateResult.Error.Message);
            }

            view.SetReadyStatus();
            view.HandleButtonStatus(ViewStatus.Completed);
        }

        /// <summary>
        /// Moves locally stored Intune connections to the server through IntunePortalService. Flags
        /// (true, 0) pick SaveIntuneConnectionEncryptionFromFile, and any other pair, for example
        /// (false, 1), picks SaveIntuneConnectionFromFile. Being async void, it cannot be awaited
        /// by its callers.
        /// </summary>
        private async void PerfromIntuneConnectionMigration(bool IsDBOperationForIntuneDone, int DBOperationForIntuneEncryptionDone)
        {
            messagePublisher.ReportProgress("All Local Intune connections migration started");
            logger.Info("All Local Intune connections migration started");

            if (IsDBOperationForIntuneDone && DBOperationForIntuneEncryptionDone == 0)
            {
                intuneDBOperationResult = await IntunePortalService.SaveIntuneConnectionEncryptionFromFile(messagePublisher, toolSettings, svmService, distributionService);
            }
            else
            {
                intuneDBOperationResult = await IntunePortalService.SaveIntuneConnectionFromFile(messagePublisher, toolSettings, svmService, distributionService);
            }

            // On success both flags get their done values and are persisted, so the callers'
            // checks skip later runs. On failure the flags stay as they were, and the next load,
            // test or sign-in tries the migration again.
            if (intuneDBOperationResult)
            {
                messagePublisher.ReportProgress("All Local Intune connections migrated to server");
                logger.Info("All Local Intune connections migrated to server");

                toolSettings.IsDBOperationForIntuneDone = true;
                toolSettings.DBOperationForIntuneEncryptionDone = 1;
                settingsService.SaveSettings(toolSettings);
            }
            else
            {
                logger.Info("Local Intune connections migration failed");
            }
        }
        /// <summary>
        /// Built from the current editor values, not the stored settings, so a test uses unsaved
        /// edits. The On-Prem flag is index 1, and the proxy port is parsed with Int32.Parse, with
        /// an empty box giving 0.
        /// </summary>
        private ISvmTestConnectionContext CreateConnectionContext(string password)
        {
            var connectionData = new ConnectionData(textEditSiteUrl.Text, textEditUsername.Text, password, checkEditUseSSL.Checked, comboBoxEditServerType.SelectedIndex==1);
            var proxyData = new ConnectionProxy(textEditProxyHost.Text, !string.IsNullOrEmpty(textEditProxyPort.Text)? Int32.Parse(textEditProxyPort.Text):0, textEditProxyUsername.Text, textEditProxyPassword.Text);
            var connectionContext = new SvmTestConnectionContext(connectionData, proxyData);

            return connectionContext;
        }

        /// <summary>
        /// Only an OK result replaces the path; it is saved when the logging group loses focus or
        /// when SaveViewData runs.
        /// </summary>
        private void buttonEditBrowseLogFile_Click(object sender, EventArgs e)
        {
            if (xtraOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                textEditServiceLogFile.Text = xtraOpenFileDialog.FileName;
            }
        }

        /// <summary>
        /// Cloud (index 0) forces the cloud host, checks and locks SSL and disables the URL box.
        /// On-Prem re-enables both and shows the stored host only when the stored type is above 0;
        /// for example, a stored type of 0 followed by switching to On-Prem shows an empty URL.
        /// </summary>
        private void comboBoxEditServerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isCloud = comboBoxEditServerType.SelectedIndex == 0;

            // All Cloud is https with subscription management, On-Prem allows all settings.
            textEditSiteUrl.Text = isCloud ? ToolConstants.CloudSvmApiUri.Host : (toolSettings.SvmServerType > 0) ? toolSettings.SvmServer?.Host : string.Empty;
            if (isCloud)
            {
                checkEditUseSSL.Checked = true;
                checkEditUseSSL.Enabled = false;
            }
            else
            {
                checkEditUseSSL.Enabled = true;
            }

            textEditSiteUrl.Enabled = !isCloud;
        }

        /// <summary>
        /// Matches the sender against the designer's control names, saves only that group's
        /// section, and then persists the whole settings object. The designer nests the logging
        /// group inside the check-in group, and both inside the SVM group, so focus leaving an
        /// inner group can raise Leave for the enclosing groups too.
        /// </summary>
        private async void groupControls_Leave(object sender, EventArgs e)
        {
            var groupControl = sender as Control;

            if (groupControl != null)
            {
                switch (groupControl.Name)
                {
                    case "groupControlSvmSettings":
                        SaveSvmSettings();
                        break;
                    case "groupControlCheckinSettings":
                        SaveCheckInSettings();
                        break;
                    case "groupControlLoggingSettings":
                        SaveLoggingSettings();
                        break;
                }
            }

            settingsService.SaveSettings(toolSettings);

            // For the logging group, a changed UI log path resets the logger and warns that a
            // relaunch is required. A changed service log path restarts the daemon service.
            if (groupControl.Name == "groupControlLoggingSettings")
            {
                if (isUILogChanged)
                {
                    logger.ResetLogFile();
                    messageboxService.ShowWarning(ToolConstants.RelaunchRequiredWarning, ToolConstants.RelaunchRequiredTitle, MessageBoxButtons.OK);
                }

                if (isServiceLogChanged)
                {
                    var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                    await svmService.RestartDaemonService(progress);
                }
            }
        }

        private void buttonEditUILogFile_Click(object sender, EventArgs e)
        {
            if (xtraOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                textEditUILogFile.Text = xtraOpenFileDialog.FileName;
            }
        }

        /// <summary>
        /// Blocks any typed character that is neither a control key, such as Backspace, nor a
        /// digit, because SaveSvmSettings and CreateConnectionContext parse this box as an integer.
        /// </summary>
        private void textEditProxyPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "\\d+"))
            {
                e.Handled = true;
            }
        }
    }
}
