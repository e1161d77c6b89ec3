/*
 * Drives the publishing side of the patch wizard: the Publish button builds wizard data, saves it
 * to the service and streams progress text into a rich edit control and progress bar, then unlocks
 * the completion page. Progress messages from the build and save steps go through
 * ReportProgressMessage, which turns a marker text into a clickable link to the UI log file. The
 * file also handles path import for applicability scanning, the relevant-path toggle, pre-publish
 * warning prompts and the connection picker. In that picker, connection types are told apart only
 * by whether ConnectionName contains the ConfigMgr or Intune constant. When Manage
 * Assignments/Deployments is Yes, ConfigMgr and other connection types may not be checked
 * together, and the conflicting type is unchecked automatically.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Properties;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.PatchManagement.DialogViews;
using Welrotec.PatchPublisher.Views.PatchManagement.Output;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class VpmPatchWizardForm : XtraForm
    {
        /// <summary>
        /// Runs the whole publish flow on the UI thread with awaits in between, so the form stays
        /// responsive while the login check and the save run. Progress text is cleared first, so
        /// each click starts a fresh log in the progress control.
        /// </summary>
        private async void PublishButton_Click(object sender, EventArgs e)
        {
            richEditProgressControl.Text = string.Empty;

            // The login result is fetched again on every click and handed to the output helper, so
            // the wizard data is built against the current session and not a cached one.
            this.SvmCheckLoginResult = await uiHelper.GetConfigureViewData();

            var outputHelper = new PackageOutputHelper(vpmPatchWizard, ReportProgressMessage) { SvmCheckLoginResult = this.SvmCheckLoginResult };
            // Returns null when the wizard data can't be built, and that case is handled right
            // below before anything is sent.
            var patchWizardData = outputHelper.ConstructVpmWizardData(PackageInfo, Product, toolSettings, svmService, progress);

            if (patchWizardData == null)
            {
                // On a build failure, a 10 percent error step turns the progress bar end color
                // red, and the wizard is finished in failed mode, which keeps Back enabled so the
                // user can go back and correct the inputs.
                this.ReportProgressMessage(new ProgressData
                {
                    Message = "Unable to build wizard data.",
                    CompletedPercentage = 10,
                    IsError = true
                });
                this.HandleCompletionPage(isFailed: true);
                return;
            }

            // The save reports its own progress through ReportProgressMessage, so its messages
            // appear in the same control between the build messages and the final summary.
            PatchApiWrapper wrapper = new PatchApiWrapper(toolSettings, svmService, cacheService);
            var publishWizardStatus =
                await wrapper.SavePatchWizardToSvm(new SavePatchWizardRequestContext<VpmPatchWizardData>(PublishType.Package, patchWizardData), ReportProgressMessage);

            // The final message is chosen by the save result. The failure text is formatted with
            // the UI log file path, which lets ReportProgressMessage turn that text into a link
            // when it contains the hyperlink marker.
            this.ReportProgressMessage(new ProgressData
            {
                Message = publishWizardStatus
                    ? PatchWizardMessageConstants.PublishPackageMessageText
                    : string.Format(PatchWizardMessageConstants.PublishPackageFailedMessageText, ToolConstants.DefaultUiLogFile),
                CompletedPercentage = 100
            });
            // Called without isFailed after any save attempt, so Back stays disabled for both save
            // outcomes and only Finish remains.
            this.HandleCompletionPage();
        }
        /// <summary>
        /// Puts the completion page in its end state: Finish is enabled and the build button is
        /// disabled so the same data can't be published twice from this page. Back is enabled only
        /// when isFailed is true.
        /// </summary>
        private void HandleCompletionPage(bool isFailed = false)
        {
            completionWizardPage.AllowFinish = true;
            simpleButtonBuild.Enabled = false;
            completionWizardPage.AllowBack = isFailed;
        }

        /// <summary>
        /// Shows or hides the advanced options column of the file path grid to match the check box.
        /// First throws if no column has that name, so renaming the column in the designer breaks
        /// this handler.
        /// </summary>
        private void CheckEditShowAdvancedOptions_CheckedChanged(object sender, EventArgs e)
        {
            gridViewFilePathDef.Columns.First(x => x.Name.Equals("columnAdvancedOptions")).Visible = checkEditShowAdvancedOptions.Checked;
            // Refreshes the active editor so the change in column visibility is drawn right away.
            gridViewFilePathDef.RefreshEditor(true);
        }

        /// <summary>
        /// Spses the patch wizard cancel click.
        /// </summary>
        /// <param name="sender">Event Sender/Trigger</param>
        /// <param name="e">CancelEventArgs</param>
        private void SpsPatchWizard_CancelClick(object sender, CancelEventArgs e)
        {
            // Any answer but Yes cancels the click, and the wizard stays open (UseCancelButton is off).
            if (messageboxService.ShowQuestion(PatchWizardMessageConstants.AlertMessegeCancel, PatchWizardMessageConstants.AlertTitleCancel) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Triggers the alerts.
        /// </summary>
        /// <returns>Flag indicating status</returns>
        private bool TriggerAlerts()
        {
            // Each of the three checks below shows a Yes/No warning only when its condition holds.
            // The first No returns false at once and skips the remaining prompts, so true means
            // every shown warning was answered Yes (or none applied).
            PackageInfo.ThrowIfNull("Invalid package information");
            if (PackageInfo.PatchInfo.VendorId == PatchWizardConstants.VendorIdMicrosoft
                && messageboxService.ShowWarning(PatchWizardMessageConstants.AlertMessegeMicrosoft, PatchWizardMessageConstants.AlertTitleMicrosoft,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }

            // Signed is compared as a string, so only the exact text "0" counts as unsigned. Any
            // other value, including null, skips this prompt.
            if (PackageInfo.PatchInfo.Signed == "0"
                && messageboxService.ShowWarning(PatchWizardMessageConstants.AlertMessageUnsigned, PatchWizardMessageConstants.AlertTitleUnsigned,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }

            // The major warning text from the patch data is itself shown as the dialog message, so
            // an empty or null warning produces no prompt.
            if (!string.IsNullOrEmpty(PackageInfo.PatchInfo.CsiMajorWarning)
                && messageboxService.ShowWarning(PackageInfo.PatchInfo.CsiMajorWarning, PatchWizardMessageConstants.AlertTitleSvmMajorWarning,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Can be called from worker threads during the save. Invoke runs the update synchronously
        /// on the UI thread, so each message is appended in call order before the caller continues.
        /// </summary>
        public void ReportProgressMessage(ProgressData messageData)
        {
            // UI Repaint
            Invoke(new Action(() =>
            {
                // Each message is appended as its own line, so the control holds the full progress
                // history of the current publish.
                richEditProgressControl.Text += messageData.Message;
                richEditProgressControl.Text += Environment.NewLine;
                // The marker is checked in DisplayMessage while Message is the text that gets
                // appended. The link is created by searching the control's text, so it only
                // appears if the marker text is actually in what was appended.
                if (messageData.DisplayMessage.Contains(ToolConstants.HyperlinkTextvalue))
                {
                    this.SetHyperlink();
                }

                if (messageData.IsError)
                {
                    // Once an error is reported, the end color stays red for the rest of this
                    // form's life. Nothing in this file resets it.
                    progressBarControl.Properties.EndColor = Color.Red;
                }

                // PerformStep adds Step to the current position, so CompletedPercentage is added
                // as an increment, not set as an absolute value. For example, an error at 10 moves
                // the bar from 0 to 10, and a later message at 100 adds another 100 on top.
                progressBarControl.Properties.Step = messageData.CompletedPercentage;
                progressBarControl.PerformStep();
                progressBarControl.Update();
            }));
        }

        /// <summary>
        /// Turns the first case-sensitive match of the marker text into a hyperlink that opens the
        /// UI log file. Later matches are left as plain text.
        /// </summary>
        private void SetHyperlink()
        {
            Document document = richEditProgressControl.Document;
            DocumentRange[] documentRanges = document.FindAll(ToolConstants.HyperlinkTextvalue, SearchOptions.CaseSensitive);
            if (documentRanges.Length != 0)
            {
                // Creates the link over the first match. NavigateUri is then set on Hyperlinks[0],
                // the first hyperlink in the document, which is the one just created as long as no
                // earlier link exists.
                document.Hyperlinks.Create(documentRanges[0]);
                // The handler is removed before it is added, because this method runs every time a
                // marker message arrives. Without the removal, one click would start the log file
                // once per marker message.
                richEditProgressControl.HyperlinkClick -=
                    new DevExpress.XtraRichEdit.HyperlinkClickEventHandler(richEditProgressControl_OnHyperlinkClick);
                richEditProgressControl.HyperlinkClick +=
                    new DevExpress.XtraRichEdit.HyperlinkClickEventHandler(richEditProgressControl_OnHyperlinkClick);
                document.Hyperlinks[0].NavigateUri = ToolConstants.DefaultUiLogFile;
            }
        }

        /// <summary>
        /// Hands the link target, the log file path, to Process.Start, so the file opens with
        /// whatever program the system associates with it.
        /// </summary>
        private void richEditProgressControl_OnHyperlinkClick(object sender, DevExpress.XtraRichEdit.HyperlinkClickEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Hyperlink.NavigateUri);
        }

        /// <summary>
        /// Adds one user-entered path to the applicability paths only when the dialog closes with
        /// Yes. Any other result, such as Cancel, adds nothing.
        /// </summary>
        private void buttonAddPath_Click(object sender, EventArgs e)
        {
            AddNewLocalFileView addLocalPath = new AddNewLocalFileView();
            if (addLocalPath.ShowDialog() == DialogResult.Yes)
            {
                this.applicabilityPaths.AddSingleApplicabilityPath(addLocalPath.FilePathToInclude);
            }
        }

        /// <summary>
        /// Yields lines lazily and keeps the file open until enumeration ends or is disposed. File
        /// errors therefore surface while the caller enumerates, not when this method is called.
        /// </summary>
        public IEnumerable<string> ReadFileLines(string fileName)
        {
            using (var stream = new StreamReader(fileName))
            {
               while (!stream.EndOfStream)
                yield return stream.ReadLine();
            }
        }

        private void buttonImportPaths_Click(object sender, EventArgs e)
        {
            // Only .csv files are offered. Each whole line is used as a path, with no splitting on
            // commas.
            OpenFileDialog choofdlog = new OpenFileDialog();
            choofdlog.Filter = "CSV Files (*.csv)|*.csv";
            if (choofdlog.ShowDialog() == DialogResult.OK)
            {
                string sFileName = choofdlog.FileName;
                // ToList forces the file to be read inside this try, so open and read errors reach
                // the catch. Distinct keeps the first occurrence of each line in order, so the
                // header is still first and Skip(1) drops it. For example, lines "Path", "a", "b",
                // "a" give csvLines "a", "b".
                try
                {
                    //Reading csvFile into csvLines, which contains relative paths of scanning, The header is also trimmed
                    csvLines = ReadFileLines(sFileName).Select(line => line).Distinct().ToList().Skip(1);
                }
                catch (Exception)
                {
                    // On any read failure, the failure form is shown and nothing is added, so the
                    // existing applicability paths stay unchanged.
                    ImportPathOpenFileFailureForm importFailureForm = new ImportPathOpenFileFailureForm();
                    importFailureForm.ShowDialog();
                    return;
                }
                // Each imported line becomes a checked FileDef with no CSIDLs and the fixed "User
                // Added Path" label in Count, which marks it as coming from the user and not from
                // a scan.
                List<FileDef> newfileDef = new List<FileDef>();
                foreach (string fileName in csvLines)
                {
                    newfileDef.Add(new FileDef()
                    {
                        Path = fileName,
                        Csidl = new List<string>(),
                        Count = "User Added Path",
                        Check = true
                    });
                }
                // The imported set is added and the grid data source is refreshed in one call. An
                // empty file, or one holding only a header, passes an empty list.
                this.applicabilityPaths.AddApplicabilityImportPathsAndRefreshDataSource(newfileDef);
            }
        }

        /// <summary>
        /// Sets the product's relevance flag to one of two stored values that match the check box,
        /// then reloads page 3 so its content reflects the new filter.
        /// </summary>
        private async void checkEditShowRelevantPath_CheckedChanged(object sender, EventArgs e)
        {
             Product.IsRelevant = this.checkEditShowRelevantPath.Checked ? showRelevantChecked : showRelevantUnchecked;
            await this.LoadPage3();
        }
        
        /// <summary>
        /// Runs whenever the checked set of connections changes. Validation runs first, and it may
        /// uncheck items itself, which changes the value again while this handler is running.
        /// </summary>
        private void checkedComboBoxConnections_EditValueChanged(object sender, EventArgs e)
        {
            Logging.Logging.Logger.Info("======= VPM Wizard - checkedComboBoxConnections_EditValueChanged EVENT TRIGGERED =======");
            
            // Without the connection list, no type can be resolved, so nothing is validated or
            // shown.
            if (connections == null)
            {
                Logging.Logging.Logger.Info("VPM Wizard - connections is NULL, returning");
                return;
            }

            // Skips both validation and visibility updates while the control is being filled
            // programmatically, so warnings are not shown for values that are being loaded.
            if (_isLoadingData)
            {
                Logging.Logging.Logger.Info("VPM Wizard - _isLoadingData=true, skipping validation");
                return;
            }

            Logging.Logging.Logger.Info($"VPM Wizard - connections count: {connections.Count}");
            
            // Check that ConfigMgr connections are not mixed with other connection types
            this.ValidateConfigMgrExclusiveSelection();

            // Use BeginInvoke to defer visibility changes until after validation is complete
            // This prevents controls from being hidden while we're checking them in ValidateConfigMgrExclusiveSelection
            try
            {
                // BeginInvoke posts the update to the message loop, so it runs after this handler
                // and the validation's unchecking have finished, and reads the final checked
                // state.
                BeginInvoke(new Action(() =>
                {
                    try
                    {
                        Logging.Logging.Logger.Info("VPM Wizard - Inside BeginInvoke action");
                        
                        // Counts of checked connections per type decide the label text. The
                        // existence of any connection of a type, checked or not, decides
                        // visibility below.
                        bool hasIntuneSelected = this.GetSelectedIntuneConnections().Count > 0;
                        bool hasConfigMgrSelected = this.GetSelectedConfigMgrConnections().Count > 0;

                        // For visibility, also check if there are ANY connections of each type available
                        // This ensures Manage Assignments option is visible even if no connections checked yet
                        bool hasAnyIntuneConnections = connections.Any(c => 
                            c.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection));
                        // Type comes from a substring of ConnectionName. A name containing both
                        // constants counts as both types here.
                        bool hasAnyConfigMgrConnections = connections.Any(c => 
                            c.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection));

                        // Show Manage Assignments if connections of either type are available
                        bool showManageOption = hasAnyIntuneConnections || hasAnyConfigMgrConnections;

                        Logging.Logging.Logger.Info($"VPM Wizard - Connection selection changed:");
                        Logging.Logging.Logger.Info($"  - Intune connections exist: {hasAnyIntuneConnections}");
                        Logging.Logging.Logger.Info($"  - ConfigMgr connections exist: {hasAnyConfigMgrConnections}");
                        Logging.Logging.Logger.Info($"  - Intune connections checked: {hasIntuneSelected}");
                        Logging.Logging.Logger.Info($"  - ConfigMgr connections checked: {hasConfigMgrSelected}");
                        Logging.Logging.Logger.Info($"  - Show manage option: {showManageOption}");

                        // Set visibility for both Manage Assignments/Deployments control and the stack panel containing it
                        Logging.Logging.Logger.Info($"VPM Wizard - BEFORE visibility changes:");
                        Logging.Logging.Logger.Info($"  - stackPanel21.Visible: {stackPanel21.Visible}");
                        Logging.Logging.Logger.Info($"  - radioGroupManageAssignment.Visible: {radioGroupManageAssignment.Visible}");
                        
                        // The panel and the radio group are both set, so the option appears
                        // whenever at least one Intune or ConfigMgr connection exists, even with
                        // nothing checked. If neither type exists, both are hidden.
                        stackPanel21.Visible = showManageOption;
                        radioGroupManageAssignment.Visible = showManageOption;
                        
                        Logging.Logging.Logger.Info($"VPM Wizard - AFTER visibility changes:");
                        Logging.Logging.Logger.Info($"  - stackPanel21.Visible: {stackPanel21.Visible}");
                        Logging.Logging.Logger.Info($"  - radioGroupManageAssignment.Visible: {radioGroupManageAssignment.Visible}");

                        // Update the label text based on connection types
                        if (hasConfigMgrSelected && hasIntuneSelected)
                        {
                            // Checked connections pick the label: both types give the combined
                            // wording, ConfigMgr alone gives Deployments, and Intune alone gives
                            // Assignments. With nothing checked, the same choice is made from the
                            // available connections. If no connection of either type exists, the
                            // label is left as it was.
                            labelControl23.Text = "Manage Assignments/Deployments:";
                            Logging.Logging.Logger.Info("VPM Wizard - Set label to 'Manage Assignments/Deployments:'");
                        }
                        else if (hasConfigMgrSelected)
                        {
                            labelControl23.Text = "Manage Deployments:";
                            Logging.Logging.Logger.Info("VPM Wizard - Set label to 'Manage Deployments:'");
                        }
                        else if (hasIntuneSelected)
                        {
                            labelControl23.Text = "Manage Assignments:";
                            Logging.Logging.Logger.Info("VPM Wizard - Set label to 'Manage Assignments:'");
                        }
                        else
                        {
                            // No connections selected - use comprehensive label based on available connections
                            if (hasAnyConfigMgrConnections && hasAnyIntuneConnections)
                                labelControl23.Text = "Manage Assignments/Deployments:";
                            else if (hasAnyConfigMgrConnections)
                                labelControl23.Text = "Manage Deployments:";
                            else if (hasAnyIntuneConnections)
                                labelControl23.Text = "Manage Assignments:";
                        }

                        Logging.Logging.Logger.Info("======= VPM Wizard - checkedComboBoxConnections_EditValueChanged EVENT COMPLETED =======");
                    }
                    catch (Exception ex)
                    {
                        // Errors inside the posted action are only logged. Because it runs later
                        // from the message loop, the outer catch can't see them.
                        Logging.Logging.Logger.Error("Error in checkedComboBoxConnections_EditValueChanged BeginInvoke");
                        Logging.Logging.Logger.LogException(ex);
                    }
                }));
            }
            catch (Exception ex)
            {
                // Only covers failures while posting the action, not failures while the action
                // runs.
                Logging.Logging.Logger.Error("Error in checkedComboBoxConnections_EditValueChanged");
                Logging.Logging.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Checks if the radio group selection is "Yes" (SelectedIndex = 0)
        /// </summary>
        /// <returns>True if "Yes" is selected, False if "No" is selected</returns>
        private bool IsRadioGroupSelectionYes()
        {
            // Index 0 is the Yes item of the radio group. Any other index, including -1 for no
            // selection, counts as No.
            return (radioGroupManageAssignment.SelectedIndex == 0);
        }

        /// <summary>
        /// Validates that only ConfigMgr connections are selected when manageAssignmentValue is true
        /// </summary>
        private bool ValidateConfigMgrExclusiveSelection()
        {
            // Returns false only for a mixed ConfigMgr-plus-other selection while managing is Yes,
            // after warning the user and unchecking one side. Every other path returns true,
            // including when an exception is thrown.
            try
            {
                Logging.Logging.Logger.Info($"VPM Wizard - ValidateConfigMgrExclusiveSelection STARTED");
                Logging.Logging.Logger.Info($"VPM Wizard - Validation: manageAssignmentValue = {manageAssignmentValue}");

                // If manageAssignmentValue is false, no validation needed (both connection types allowed)
                if (!manageAssignmentValue)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Validation: Manage Assignments/Deployments is set to NO, skipping validation");
                    return true;
                }

                // With no connection list, types can't be resolved, so the selection is accepted
                // as is.
                if (connections == null || connections.Count == 0)
                {
                    Logging.Logging.Logger.Info($"VPM Wizard - Validation: connections null or empty, returning true");
                    return true;
                }

                // Get selected connections
                var selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();
                Logging.Logging.Logger.Info($"VPM Wizard - Validation: {selectedConnections.Count} connections selected");

                // A single checked connection can't be mixed, so the type checks are skipped.
                if (selectedConnections.Count <= 1)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Validation: Single or no selection, returning true");
                    return true;
                }

                // Log selected connection IDs for debugging
                string selectedIds = string.Join(", ", selectedConnections.Cast<int>().Select(id => id.ToString()));
                Logging.Logging.Logger.Info($"VPM Wizard - Validation: Selected connection IDs: {selectedIds}");

                // Check if any of the selected connections are ConfigMgr
                bool hasConfigMgr = connections.Any(conn => 
                    conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection) && 
                    selectedConnections.Contains(conn.ConnectionId));

                Logging.Logging.Logger.Info($"VPM Wizard - Validation: hasConfigMgr = {hasConfigMgr}");

                // Selections without ConfigMgr are allowed even with several types mixed, because
                // the rule only restricts ConfigMgr.
                if (!hasConfigMgr)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Validation: No ConfigMgr selected, returning true");
                    return true; // No ConfigMgr selected, no validation needed
                }

                // If ConfigMgr is selected, check if any other connection types are also selected
                bool hasOtherConnections = connections.Any(conn => 
                    !conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection) && 
                    selectedConnections.Contains(conn.ConnectionId));

                Logging.Logging.Logger.Info($"VPM Wizard - Validation: hasOtherConnections = {hasOtherConnections}");

                if (hasOtherConnections)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Validation: MIXED SELECTION DETECTED - showing warning and reverting");
                    // Show warning message
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        "Cannot select ConfigMgr together with Intune connection types when Manage Assignments/Deployments set to Yes.\nTo proceed, select only ConfigMgr connections or only Intune connections, or set Manage Assignments/Deployments to No to allow mixed selections.",
                        "Invalid Connection Selection for Managed Deployments",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);

                    // Uncheck conflicting connections - keep the one selected first
                    var items = checkedComboBoxConnections.Properties.Items;
                    // These hold the list positions of the first checked item of each type, or -1
                    // when none is found. Position in the list, not the order of clicks, decides
                    // which type is kept.
                    int firstConfigMgrIndex = -1;
                    int firstIntuneIndex = -1;

                    // Find first ConfigMgr and first Intune that are selected
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Item values may be raw ids or SvmConnection objects, so both forms are
                        // converted to an id. Any other value leaves the id at -1, and the item is
                        // skipped.
                        var item = items[i] as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
                        if (item.CheckState == CheckState.Checked)
                        {
                            object itemValue = item.Value;
                            int connectionId = -1;

                            if (itemValue is int intValue)
                            {
                                connectionId = intValue;
                            }
                            else if (itemValue is SvmConnection svmConn)
                            {
                                connectionId = svmConn.ConnectionId;
                            }

                            // Only positive ids are looked up, and an id with no matching
                            // connection is ignored.
                            if (connectionId > 0)
                            {
                                var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                                if (connection != null)
                                {
                                    if (connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection))
                                    {
                                        if (firstConfigMgrIndex == -1) firstConfigMgrIndex = i;
                                    }
                                    else if (connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection))
                                    {
                                        if (firstIntuneIndex == -1) firstIntuneIndex = i;
                                    }
                                }
                            }
                        }
                    }

                    Logging.Logging.Logger.Info($"VPM Wizard - First ConfigMgr index: {firstConfigMgrIndex}, First Intune index: {firstIntuneIndex}");

                    // Determine which type to keep based on first selection order
                    bool keepConfigMgr = (firstConfigMgrIndex < firstIntuneIndex);

                    Logging.Logging.Logger.Info($"VPM Wizard - Should keep ConfigMgr: {keepConfigMgr}");

                    // Now unchecked the conflicting items
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i] as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
                        if (item.CheckState == CheckState.Checked)
                        {
                            object itemValue = item.Value;
                            int connectionId = -1;

                            if (itemValue is int intValue)
                            {
                                connectionId = intValue;
                            }
                            else if (itemValue is SvmConnection svmConn)
                            {
                                connectionId = svmConn.ConnectionId;
                            }

                            if (connectionId > 0)
                            {
                                var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                                if (connection != null)
                                {
                                    bool isConfigMgr = connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection);
                                    bool isIntune = connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection);

                                    // Uncheck if it's the conflicting type
                                    if ((keepConfigMgr && isIntune) || (!keepConfigMgr && isConfigMgr))
                                    {
                                        // Setting CheckState here changes the control's value,
                                        // which can raise the EditValueChanged handler again while
                                        // this validation is still running.
                                        item.CheckState = CheckState.Unchecked;
                                        Logging.Logging.Logger.Info($"VPM Wizard - Unchecked connection: {connection.ConnectionName}");
                                    }
                                }
                            }
                        }
                    }

                    Logging.Logging.Logger.Info("VPM Wizard - Validation: Returning false (mixed selection invalid)");
                    return false; // Validation failed
                }

                Logging.Logging.Logger.Info("VPM Wizard - Validation: Valid ConfigMgr-only selection, returning true");

                return true; // ConfigMgr-only selection valid
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in ValidateConfigMgrExclusiveSelection: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // Any exception lets the selection stand instead of blocking the user.
                return true; // On error, allow continuation
            }
        }

        /// <summary>
        /// Unchecks conflicting connections - keeps the first selected type and unchecks others
        /// </summary>
        private void UncheckConflictingConnections()
        {
            try
            {
                var items = checkedComboBoxConnections.Properties.Items;
                int firstConfigMgrIndex = -1;
                int firstIntuneIndex = -1;

                // Find first ConfigMgr and first Intune that are selected
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i] as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
                    if (item.CheckState == CheckState.Checked)
                    {
                        // ExtractConnectionId returns -1 for values that are neither an int nor an
                        // SvmConnection, and the check below filters those out.
                        int connectionId = ExtractConnectionId(item.Value);
                        if (connectionId > 0)
                        {
                            var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                            if (connection != null)
                            {
                                if (connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection))
                                {
                                    if (firstConfigMgrIndex == -1) firstConfigMgrIndex = i;
                                }
                                else if (connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection))
                                {
                                    if (firstIntuneIndex == -1) firstIntuneIndex = i;
                                }
                            }
                        }
                    }
                }

                Logging.Logging.Logger.Info($"PageChanging - First ConfigMgr index: {firstConfigMgrIndex}, First Intune index: {firstIntuneIndex}");

                // Determine which type to keep based on first selection order
                bool keepConfigMgr = (firstConfigMgrIndex < firstIntuneIndex);

                Logging.Logging.Logger.Info($"PageChanging - Should keep ConfigMgr: {keepConfigMgr}");

                // Now unchecked the conflicting items
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i] as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
                    if (item.CheckState == CheckState.Checked)
                    {
                        int connectionId = ExtractConnectionId(item.Value);
                        if (connectionId > 0)
                        {
                            var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                            if (connection != null)
                            {
                                bool isConfigMgr = connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection);
                                bool isIntune = connection.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection);

                                // Uncheck if it's the conflicting type
                                if ((keepConfigMgr && isIntune) || (!keepConfigMgr && isConfigMgr))
                                {
                                    item.CheckState = CheckState.Unchecked;
                                    Logging.Logging.Logger.Info($"PageChanging - Unchecked connection: {connection.ConnectionName}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so any items already unchecked before the
                // failure stay unchecked.
                Logging.Logging.Logger.Error($"Error in UncheckConflictingConnections: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Extracts connection ID from item value (handles both int and SvmConnection types)
        /// </summary>
        private int ExtractConnectionId(object itemValue)
        {
            if (itemValue is int intValue)
                return intValue;
            if (itemValue is SvmConnection svmConn)
                return svmConn.ConnectionId;
            return -1;
        }

        /// <summary>
        /// Keeps manageAssignmentValue in step with the radio group. The validation reads this
        /// field rather than the control, so changing the option does not recheck the current
        /// connection selection by itself.
        /// </summary>
        private void radioGroupManageAssignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsRadioGroupSelectionYes())
            {
                manageAssignmentValue = true;
            }
            else
            {
                manageAssignmentValue = false;
            }
        }

        /// <summary>
        /// Validates that if Collection is selected, then Distribution Point/Groups must not be empty
        /// </summary>
        /// <param name="sccmControl">The SCCM deployments control</param>
        /// <param name="e">The wizard page changing event args</param>
        /// <returns>True if validation passes, False if validation fails</returns>
        private bool ValidateConfigMgrDeploymentSelections(SCCMDeploymentsUserControl sccmControl, WizardPageChangingEventArgs e)
        {
            try
            {
                Logging.Logging.Logger.Info("VPM Wizard - ValidateConfigMgrDeploymentSelections started");
                
                var deploymentConfig = sccmControl.DeploymentConfiguration;
                if (deploymentConfig == null)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Deployment config is null, validation passed");
                    return true; // No configuration to validate
                }

                // Check if Collection is selected
                bool hasCollection = !string.IsNullOrEmpty(deploymentConfig.SelectedCollectionName);
                
                // Check if Distribution Point/Groups are selected
                bool hasDistribution = (deploymentConfig.SelectedDistributionPoints != null && deploymentConfig.SelectedDistributionPoints.Count > 0) ||
                                       (deploymentConfig.SelectedDistributionGroups != null && deploymentConfig.SelectedDistributionGroups.Count > 0);

                Logging.Logging.Logger.Info($"VPM Wizard - Validation: HasCollection={hasCollection}, HasDistribution={hasDistribution}");

                // Validation: If Collection is selected, Distribution Point/Groups cannot be empty
                if (hasCollection && !hasDistribution)
                {
                    Logging.Logging.Logger.Info("VPM Wizard - Validation FAILED: Collection selected but no distribution points/groups");
                    XtraMessageBox.Show(
                        "Distribution Point/Groups cannot be empty. Please select at least one distribution point.",
                        "Invalid Configuration Selection",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    
                    // Setting e.Page sends the wizard to the Manage Assignments page instead of
                    // the requested one, so the user stays there to fix the selection. The caller
                    // must also act on the false result.
                    e.Page = wizardPageManageAssignments; // Stay on current page
                    return false;
                }

                Logging.Logging.Logger.Info("VPM Wizard - Validation PASSED");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in ValidateConfigMgrDeploymentSelections: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // Exceptions are logged and treated as passing, so a failure while reading the
                // deployment control doesn't trap the user on the page.
                return true; // On error, allow continuation
            }
        }
    }
}
