/*
 * Drives the wizard page that either schedules a package to distribution connections or saves it
 * as a template. The publish-type radio chooses which layout row is shown, and the package choice
 * fills the checked connection combo from the server the first time it is needed. The loaded list
 * is kept both in the connections field and as the combo's DataSource, so later loads can rebuild
 * from either one without another server call. A connection's type comes from whether its name
 * contains the Intune or ConfigMgr marker constant. When Manage Assignments is Yes, checked
 * ConfigMgr and Intune connections may not be mixed, and the type found later in the list is
 * unchecked. Publishing checks the template name or the connection selection, then passes the
 * publish type and ReportProgressMessage to the injected publish action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils.Layout;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Controller;
using System.Threading.Tasks;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    public partial class PackageConnectionControl : DevExpress.XtraEditors.XtraUserControl, IWizardPageControl
    {
        #region private fields

        /// <summary>
        /// Source of both server lookups on this page: the distribution connection list and the
        /// login data fetched on first publish.
        /// </summary>
        private readonly PatchUIHelper uiHelper;
        private readonly IMessageBoxService messageboxService;
        private readonly IMessagePublisher messagePublisher;
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private readonly IDistributionService distributionService;
        /// <summary>
        /// Handed to the connection fetch so that the server call can report its own progress.
        /// </summary>
        private readonly IProgress<ProgressData> progress;
        private IntuneAssignmentsUserControl intuneAssignmentsUserControl;
        /// <summary>
        /// Publish callback supplied by the constructor; PublishButton_Click calls it with the
        /// chosen publish type and ReportProgressMessage as the sink for each progress message.
        /// </summary>
        private Action<PublishType, Action<ProgressData>> ActionPublish;
        /// <summary>
        /// Cached connection list; null means it has not been loaded or restored yet. The same list
        /// instance is bound as the combo's DataSource, and every Intune or ConfigMgr test matches
        /// against ConnectionName.
        /// </summary>
        private List<SvmConnection> connections;
        /// <summary>
        /// Mirrors the Manage Assignments radio: true for Yes (index 0), false otherwise. The
        /// constructor's default selection makes it false, and both conflict-uncheck routines do
        /// nothing while it is false.
        /// </summary>
        public bool manageAssignmentValue = false;

        // Track whether data is currently loading to prevent validation during restoration
        private bool _isLoadingData = false;

        #endregion private fields

        #region public fields
        /// <summary>
        /// Both values are written by the publish-type radio handler: index 0 gives true and
        /// Package, index 1 gives false and Template.
        /// </summary>
        public bool isPublishAsPackage = false;
        public PublishType publishType;
        /// <summary>
        /// Recomputed as a side effect whenever GetSelectedIntuneConnections or
        /// GetSelectedConfigMgrConnections runs. It counts every checked value of any type, not
        /// just the filtered result, so with one Intune and one other connection checked it is 2
        /// while the Intune list holds 1.
        /// </summary>
        public int selectedConnectionsCount;

        #endregion public fields
        #region publiuc properties
        /// <summary>
        /// Decides whether LoadControlData pre-fills the template name and whether the
        /// publish-using row stays visible.
        /// </summary>
        public SpsPackageType PackageType { get; set; }
        public SpsTemplateInfo TemplateInfo { get; set; }
        /// <summary>
        /// Fetched from uiHelper on the first publish when still null, then reused for later
        /// publishes.
        /// </summary>
        public SvmCheckLoginResult SvmCheckLoginResult { get; set; }


        #endregion public properties
        /// <summary>
        /// Despite its name, this returns only the checked connections whose names carry the Intune
        /// marker; checked ConfigMgr or other connections are left out.
        /// </summary>
        public List<SvmConnection> GetCheckedComboBoxConnectionsValues()
        {
            return GetSelectedIntuneConnections();
        }

        /// <summary>
        /// Lets outside code flag the connection combo, placing the error icon at the middle right
        /// just as the internal empty-selection check does.
        /// </summary>
        public void SetCheckedComboBoxConnectionsError(string errorText)
        {
            this.checkedComboBoxConnections.ErrorImageOptions.Alignment = ErrorIconAlignment.MiddleRight;
            this.checkedComboBoxConnections.ErrorText = errorText;

        }

        #region Connection  
        /// <summary>
        /// ConnectionId to ConnectionName map. It is cleared and rebuilt from connections on every
        /// load or restore, and a duplicate id keeps the name of the last connection with that id
        /// because the indexer overwrites.
        /// </summary>
        public Dictionary<int, string> connectionDictionary = new Dictionary<int, string>();
        public string Intune = "Intune";
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the injected services and callback, then wires the validation and selection
        /// handlers and applies the default radio choices.
        /// </summary>
        public PackageConnectionControl(SpsPackageType packageType,
         PatchUIHelper uiHelper, SpsTemplateInfo templateInfo,
            IMessageBoxService messageboxService, IMessagePublisher messagePublisher, IPatchPublisherSettings toolSettings,
               IDistributionService distributionService, IProgress<ProgressData> progress, Action<PublishType, Action<ProgressData>> actionPublish)
        {
            InitializeComponent();
            this.uiHelper = uiHelper;
            this.messageboxService = messageboxService;
            this.messagePublisher = messagePublisher;
            this.patchPublisherSettings = toolSettings;
            this.distributionService = distributionService;
            this.progress = progress;
            TemplateInfo = templateInfo;
            PackageType = packageType;
            ActionPublish = actionPublish;
            // Runs when the template name editor validates, either on losing focus or through
            // DoValidate in PublishButton_Click.
            this.templateName.Validating += new CancelEventHandler(TemplateName_Validating);
            // Attached before SetDefaultRadioGroupPublishPackageSelection, so setting index 0 goes
            // through the same handler that sets publishType and loads connections.
            radioGroupPublishPackage.SelectedIndexChanged += RadioGroupPublishPackage_SelectedIndexChanged;
            SetDefaultRadioGroupPublishPackageSelection();
            // Choosing No raises the designer-wired SelectedIndexChanged handler, which leaves
            // manageAssignmentValue false.
            SetDefaultRadioGroupManageAssignmentSelection();
            checkedComboBoxConnections.EditValueChanged += checkedComboBoxConnections_EditValueChanged;
        }

        private void SetDefaultRadioGroupPublishPackageSelection()
        {
            this.radioGroupPublishPackage.SelectedIndex = 0;
        }

        private void SetDefaultRadioGroupManageAssignmentSelection()
        {
            // Index 1 is the "No" item of the Yes/No pair created in InitializeComponent.
            this.radioGroupManageAssignment.SelectedIndex = 1;  
        }

        #endregion Constructors

        /// <summary>
        /// Sets up the progress bar and the template name for the given product. When PackageType
        /// is ProductTemplates, product must be a ProductTemplate; otherwise the as cast yields
        /// null and reading TemplateName throws.
        /// </summary>
        public async Task<bool> LoadControlData<T>(T product)
        {
            using (new CursorWait())
            {
                // progress bar for counters
                progressBarControl.Properties.Minimum = 1;
                // The bar runs from 1 to 10, and ReportProgressMessage advances it by each
                // message's CompletedPercentage.
                progressBarControl.Properties.Maximum = 10;
                progressBarControl.Properties.PercentView = true;
                progressBarControl.Properties.StartColor = System.Drawing.Color.Green;
                progressBarControl.Properties.EndColor = System.Drawing.Color.Green;
                // Re-enables the button that PublishButton_Click disables before it publishes.
                buttonPublish.Enabled = true;
                templateName.Text = PackageType == SpsPackageType.ProductTemplates ?
                    (product as ProductTemplate).TemplateName : string.Empty;
                // Tag holds the template id for templates and an empty string for every other
                // package type.
                templateName.Tag = PackageType == SpsPackageType.ProductTemplates ?
                    (product as ProductTemplate).TemplateId : string.Empty;
                // Patch subscriptions hide the publish-using label, icon and radio; the radio
                // keeps whatever selection it already has.
                if (PackageType.Equals(SpsPackageType.PatchSubscriptions))
                {
                    pictureEditPublishPackageUsing.Visible = false;
                    radioGroupPublishPackage.Visible = false;
                    labelControlPublishPackageUsing.Visible = false;
                }

            }
            // The result is true on every path that returns normally.
            return true;
        }


        /// <summary>
        /// Called by the publish-type handler when Package is chosen. It stops early when the combo
        /// and the cache are both filled, restores the cache from the combo's DataSource when only
        /// the combo is filled, and otherwise fetches from the server. It then rebinds the combo
        /// and refreshes the Manage Assignments row.
        /// </summary>
        private async void LoadDistributionConnections()
        {
            // Stays true across the awaited fetch, because the finally block only runs once the
            // method really finishes. Meanwhile checkedComboBoxConnections_EditValueChanged
            // returns at once, so rebinding the DataSource cannot trigger the conflict dialog.
            _isLoadingData = true;
            try
            {
                // Skip loading if we already have connections - avoid hitting the server again
                if (checkedComboBoxConnections.Properties.Items.Count != 0 &&
                    connections != null && connections.Count > 0)
                {
                    return;
                }

                // Try to restore from DataSource if connections field is empty but combo box has content
                if (checkedComboBoxConnections.Properties.Items.Count != 0 && (connections == null || connections.Count == 0))
                {
                    if (checkedComboBoxConnections.Properties.DataSource != null)
                    {
                        // The as cast gives null when the DataSource is not a List<SvmConnection>,
                        // and then the else branch below returns.
                        connections = checkedComboBoxConnections.Properties.DataSource as List<SvmConnection>;
                        Logging.Logging.Logger.Info($"LoadDistributionConnections - Attempted restore from datasource, connections count: {connections?.Count ?? 0}");
                    }

                    if (connections != null)
                    {
                        // Ensure dictionary is populated
                        connectionDictionary.Clear();
                        foreach (var c in connections)
                        {
                            connectionDictionary[c.ConnectionId] = c.ConnectionName;
                        }
                    }
                    else
                    {
                        // The combo has items but no list can be recovered, so the combo is left
                        // unchanged and no fetch is made.
                        return;
                    }
                }

                // Load from server only if we don't have connections stored
                if (connections == null)
                {
                    // Only a null cache triggers the fetch; a non-null empty list skips it and
                    // goes straight to the template fallback below.
                    connections = await uiHelper.GetSvmDistributionConnections<List<SvmConnection>>(progress);
                }

                if (connections == null || connections.Count <= 0)
                {
                    // With no connections, package publishing cannot proceed, so the page switches
                    // to Save as a Template. That re-enters the radio handler with index 1, which
                    // shows the template row and hides the package row.
                    radioGroupPublishPackage.SelectedIndex = 1;
                    return;
                }
                connectionDictionary.Clear();
                foreach (var c in connections)
                {
                    connectionDictionary[c.ConnectionId] = c.ConnectionName;

                }
                // The designer sets DisplayMember to ConnectionName and ValueMember to
                // ConnectionId, so the combo's checked values are connection ids, and the
                // selection helpers match them against ConnectionId.
                checkedComboBoxConnections.Properties.DataSource = connections;
                // Runs after binding so the Manage Assignments row reflects the refreshed list and
                // any check marks still set.
                UpdateManageAssignmentVisibility();
            }
            finally
            {
                _isLoadingData = false;
            }
        }

        /// <summary>
        /// Progress sink passed to the publish action. Invoke runs the update on the UI thread and
        /// blocks the caller until the text and bar have changed.
        /// </summary>
        public void ReportProgressMessage(ProgressData messageData)
        {
            this.Invoke(new Action(() =>
            {
                richEditProgressControl.Text += messageData.Message;
                richEditProgressControl.Text += Environment.NewLine;
                // The hyperlink test reads DisplayMessage, while the text appended above comes
                // from Message.
                if (messageData.DisplayMessage.Contains(ToolConstants.HyperlinkTextvalue))
                    SetHyperlink();
                // Once a message reports an error, the bar's end color stays red for later
                // messages until LoadControlData sets it green again.
                if (messageData.IsError)
                    progressBarControl.Properties.EndColor = System.Drawing.Color.Red;
                // PerformStep adds Step to the bar's position; for example, from position 1 a
                // message with CompletedPercentage 3 moves it to 4.
                progressBarControl.Properties.Step = messageData.CompletedPercentage;
                progressBarControl.PerformStep();
                progressBarControl.Update();
            }));
        }

        /// <summary>
        /// Finds the hyperlink marker text with a case-sensitive search, turns its first match into
        /// a hyperlink and points the document's first hyperlink at the default UI log file.
        /// </summary>
        private void SetHyperlink()
        {
            Document doc = this.richEditProgressControl.Document;
            DocumentRange[] range = doc.FindAll(ToolConstants.HyperlinkTextvalue, SearchOptions.CaseSensitive);
            // No match means there is nothing to link, so the document is left untouched.
            if (range.Length == 0) { return; }
            doc.Hyperlinks.Create(range[0]);
            richEditProgressControl.HyperlinkClick += richEditProgressControl_OnHyperlinkClick;
            doc.Hyperlinks[0].NavigateUri = ToolConstants.DefaultUiLogFile;

        }
        private void richEditProgressControl_OnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens the hyperlink's target, the log file path set in SetHyperlink, with
            // Process.Start.
            Process.Start(e.Hyperlink.NavigateUri);
        }

        private void RadioGroupPublishPackage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is "Schedule Package to Patch Publisher" and index 1 is "Save as a
            // Template", as created in InitializeComponent.
            isPublishAsPackage = this.radioGroupPublishPackage.SelectedIndex == 0;
            publishType = this.radioGroupPublishPackage.SelectedIndex == 0 ? PublishType.Package : PublishType.Template;
            if (this.radioGroupPublishPackage.SelectedIndex == 0)
                LoadDistributionConnections();
            // Finds the root layout items by the name of the control they host; First throws if no
            // item hosts a control with that name, so renaming either table panel means updating
            // these strings.
            layoutControlPage5.Items.First(c => (c as LayoutControlItem).ControlName.Equals("tablePanelPublishAsPackage")).Visibility = isPublishAsPackage ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutControlPage5.Items.First(c => (c as LayoutControlItem).ControlName.Equals("tablePanelPublishAsTemplate")).Visibility = !isPublishAsPackage ? LayoutVisibility.Always : LayoutVisibility.Never;

        }

        /// <summary>
        /// Checks the input for the current publish type, then publishes through the injected
        /// callback.
        /// </summary>
        private async void PublishButton_Click(object sender, EventArgs e)
        {
            // Read straight from the radio, so the result does not depend on the publishType field
            // being up to date.
            var publishType = this.radioGroupPublishPackage.SelectedIndex == 0 ? PublishType.Package : PublishType.Template;
            if (publishType == PublishType.Template)
            {
                // IsModified is set before DoValidate runs, and a false result, such as an empty
                // name rejected by TemplateName_Validating, stops the publish.
                templateName.IsModified = true;
                if (!templateName.DoValidate())
                    return;
            }
            // For a package, an empty list of checked values sets the error text on the combo and
            // stops before anything is published.
            if (publishType == PublishType.Package && (this.checkedComboBoxConnections.Properties.Items.GetCheckedValues() as List<object>).Count == 0)
            {
                checkedComboBoxConnections.ErrorImageOptions.Alignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
                checkedComboBoxConnections.ErrorText = "Connections cannot be empty."; ;
                return;
            }
            // Disabled before the awaited login lookup; LoadControlData is what enables it again.
            buttonPublish.Enabled = false;
            if (SvmCheckLoginResult == null)
                SvmCheckLoginResult = await uiHelper.GetConfigureViewData();
            ActionPublish(publishType, ReportProgressMessage);
        }

        #region Validation

        private void TemplateName_Validating(object sender, CancelEventArgs e)
        {

            // Only the template choice (index 1) needs a name; an empty name sets the error and
            // cancels validation, which also makes DoValidate return false.
            if (radioGroupPublishPackage.SelectedIndex == 1 && string.IsNullOrEmpty(templateName.Text))
            {
                templateName.ErrorImageOptions.Alignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
                templateName.ErrorText = "Template Name cannot be empty."; ;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Always reports success with an empty message; the real checks are in
        /// TemplateName_Validating and PublishButton_Click.
        /// </summary>
        public KeyValuePair<bool, string> ValidateControl()
        {
            return new KeyValuePair<bool, string>(true, string.Empty);
        }

        #endregion Validation

        /// <summary>
        /// Keeps connections whose name contains the Intune marker and whose ConnectionId is among
        /// the combo's checked values. It returns an empty list when the cache is null.
        /// </summary>
        public List<SvmConnection> GetSelectedIntuneConnections()
        {
            List<SvmConnection> selectedIntuneConnections = new List<SvmConnection>();
            List<object> selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();
            selectedConnectionsCount = checkedComboBoxConnections.Properties.Items.GetCheckedValues().Count();
            if (this.connections != null)
            {
                // Contains on the list of checked values compares boxed ids by value, so ids that
                // are checked but absent from the cache are simply not matched.
                selectedIntuneConnections = this.connections.Cast<SvmConnection>().Where(conn => conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection) && selectedConnections.Contains(conn.ConnectionId)).ToList();
            }

            return selectedIntuneConnections;
        }

        /// <summary>
        /// Same filter as GetSelectedIntuneConnections but with the ConfigMgr marker; a name
        /// containing both markers would appear in both lists.
        /// </summary>
        public List<SvmConnection> GetSelectedConfigMgrConnections()
        {
            List<SvmConnection> selectedConfigMgrConnections = new List<SvmConnection>();
            List<object> selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();
            selectedConnectionsCount = checkedComboBoxConnections.Properties.Items.GetCheckedValues().Count();
            if (this.connections != null)
            {
                selectedConfigMgrConnections = this.connections.Cast<SvmConnection>().Where(conn => conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection) && selectedConnections.Contains(conn.ConnectionId)).ToList();
            }

            return selectedConfigMgrConnections;
        }
       
        /// <summary>
        /// Reacts to a change in the checked connections by enforcing the no-mixing rule and then
        /// showing or hiding the Manage Assignments row and setting its label.
        /// </summary>
        private void checkedComboBoxConnections_EditValueChanged(object sender, EventArgs e)
        {
            // Guard against null connections
            if (connections == null)
            {
                Logging.Logging.Logger.Info("checkedComboBoxConnections_EditValueChanged - connections is null, returning");
                return;
            }

            // Skip validation while data is loading - prevents Intune page from coming up during restoration
            if (_isLoadingData)
            {
                Logging.Logging.Logger.Info("PackageConnectionControl - _isLoadingData=true, skipping validation");
                return;
            }

            // ✅ FIRST: Validate that user cannot select ConfigMgr with any Intune connection types
            if (!ValidateConfigMgrExclusiveSelection())
            {
                Logging.Logging.Logger.Info("PackageConnectionControl - ConfigMgr validation failed, returning");
                return;
            }

            // Delay the control visibility update until after the edit value change is complete
            this.BeginInvoke(new Action(() =>
            {
                List<SvmConnection> selectedIntuneConnections = GetSelectedIntuneConnections();
                List<SvmConnection> selectedConfigMgrConnections = GetSelectedConfigMgrConnections();
                // The row appears when at least one Intune or ConfigMgr connection is checked, and
                // the label is chosen from which of the two types are present.
                bool isConnectionChecked = selectedIntuneConnections.Count > 0 || selectedConfigMgrConnections.Count > 0;
                Logging.Logging.Logger.Info($"checkedComboBoxConnections_EditValueChanged - Intune: {selectedIntuneConnections.Count}, ConfigMgr: {selectedConfigMgrConnections.Count}, isConnectionChecked: {isConnectionChecked}");
                stackPanel1.Visible = isConnectionChecked;
                radioGroupManageAssignment.Visible = isConnectionChecked;
                UpdateManageAssignmentLabel(selectedIntuneConnections.Count > 0, selectedConfigMgrConnections.Count > 0);
            }));
        }

        /// <summary>
        /// Shows the Manage Assignments row only when the cache holds Intune or ConfigMgr
        /// connections and at least one checked item is of either type; in every other case it
        /// hides the row.
        /// </summary>
        private void UpdateManageAssignmentVisibility()
        {
            Logging.Logging.Logger.Info("======= UpdateManageAssignmentVisibility - Checking connection availability =======");

            // Guard against null connections - try to restore from DataSource if needed
            if (connections == null || connections.Count == 0)
            {
                Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - No connections available (connections is null or empty)");

                // Try to restore from DataSource if available
                if (checkedComboBoxConnections.Properties.DataSource != null)
                {
                    // Recovers the cached list from the combo's DataSource; the as cast gives null
                    // when it holds another type.
                    connections = checkedComboBoxConnections.Properties.DataSource as List<SvmConnection>;
                    Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Attempted restore from datasource, connections count: {connections?.Count ?? 0}");
                }

                // If still no connections after restore attempt, hide controls and return
                if (connections == null || connections.Count == 0)
                {
                    Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Still no connections after restore attempt, hiding controls");
                    stackPanel1.Visible = false;
                    radioGroupManageAssignment.Visible = false;
                    return;
                }
            }

            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Checking {connections.Count} connection(s):");
            foreach (var conn in connections)
            {
                Logging.Logging.Logger.Info($"  - Connection: ID={conn.ConnectionId}, Name='{conn.ConnectionName}'");
                Logging.Logging.Logger.Info($"    - Contains '( Intune )': {conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection)}");
                Logging.Logging.Logger.Info($"    - Contains '( ConfigMgr )': {conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection)}");
            }

            var hasIntuneConnections = connections.Any(c => c.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection));
            var hasConfigMgrConnections = connections.Any(c => c.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection));
            // Tells only whether such connections are available in the list; whether any of them
            // is checked is decided further down.
            var shouldShowOption = hasIntuneConnections || hasConfigMgrConnections;

            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Has Intune connections: {hasIntuneConnections}");
            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Has ConfigMgr connections: {hasConfigMgrConnections}");
            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Should show manage option: {shouldShowOption}");

            // Check if any connections are currently selected
            var selectedConnections = this.checkedComboBoxConnections.Properties.GetItems().GetCheckedValues();
            // A null result counts as zero checked connections.
            var selectedCount = selectedConnections?.Count ?? 0;
            var isConnectionChecked = selectedCount > 0;
            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Currently selected connections count: {selectedCount}");

            if (isConnectionChecked && shouldShowOption)
            {
                // Check if the selected connections are Intune or ConfigMgr
                var selectedConnectionIds = new List<int>();
                // Normalizes checked values to int ids: ints are kept, other values are parsed
                // from their string form, and values that fail to parse are skipped.
                foreach (var val in selectedConnections)
                {
                    if (val is int intVal)
                    {
                        selectedConnectionIds.Add(intVal);
                    }
                    else if (int.TryParse(val?.ToString() ?? "", out int stringVal))
                    {
                        selectedConnectionIds.Add(stringVal);
                    }
                }
                
                // True when at least one checked id belongs to a connection whose name has either
                // marker.
                var hasSelectedIntuneOrConfigMgr = connections.Any(c => 
                    selectedConnectionIds.Contains(c.ConnectionId) && 
                    (c.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection) || c.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection)));

                // Show controls if Intune or ConfigMgr connections are selected
                stackPanel1.Visible = hasSelectedIntuneOrConfigMgr;
                radioGroupManageAssignment.Visible = hasSelectedIntuneOrConfigMgr;
                Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Has selected Intune/ConfigMgr: {hasSelectedIntuneOrConfigMgr}");
            }
            else
            {
                // Hide when no connections are checked or no Intune/ConfigMgr options available
                stackPanel1.Visible = false;
                radioGroupManageAssignment.Visible = false;
                Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - Hiding controls (no selected connections or no Intune/ConfigMgr available)");
            }

            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - stackPanel1.Visible: {stackPanel1.Visible}");
            Logging.Logging.Logger.Info($"UpdateManageAssignmentVisibility - radioGroupManageAssignment.Visible: {radioGroupManageAssignment.Visible}");
        }



        /// <summary>
        /// Chooses the row label from the checked types; for example, Intune only gives "Manage
        /// Assignments:", ConfigMgr only gives "Manage Deployments:", and both give the combined
        /// label. When neither is true the label keeps its previous text.
        /// </summary>
        private void UpdateManageAssignmentLabel(bool hasIntuneConnections, bool hasConfigMgrConnections)
        {
            try
            {
                if (hasConfigMgrConnections && hasIntuneConnections)
                {
                    labelControl1.Text = "Manage Assignments/Deployments:";
                    Logging.Logging.Logger.Info($"UpdateManageAssignmentLabel - Set label to 'Manage Assignments/Deployments:'");
                }
                else if (hasConfigMgrConnections)
                {
                    labelControl1.Text = "Manage Deployments:";
                    Logging.Logging.Logger.Info($"UpdateManageAssignmentLabel - Set label to 'Manage Deployments:'");
                }
                else if (hasIntuneConnections)
                {
                    labelControl1.Text = "Manage Assignments:";
                    Logging.Logging.Logger.Info($"UpdateManageAssignmentLabel - Set label to 'Manage Assignments:'");
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"UpdateManageAssignmentLabel - Exception: {ex.Message}");
            }
        }
        private bool IsRadioGroupSelectionYes()
        {
            // Index 0 is the "Yes" item; index 1 and no selection (-1) both count as No.
            if (this.radioGroupManageAssignment.SelectedIndex == 0)
                return true;
            else return false;
        }

        /// <summary>
        /// Validates that user cannot select both ConfigMgr and any Intune connection types together.
        /// ConfigMgr connections are exclusive - selecting ConfigMgr removes all Intune selections.
        /// </summary>
        /// <returns>True if validation passes, False if validation fails</returns>
        private bool ValidateConfigMgrExclusiveSelection()
        {
            try
            {
                // Skip validation if Manage Assignments/Deployments is set to NO
                // User can select from both Intune and SCCM at the same time if NO
                if (!manageAssignmentValue)
                {
                    Logging.Logging.Logger.Info($"SPS Wizard (PackageConnectionControl) - Validation: Manage Assignments/Deployments is set to NO, skipping validation");
                    return true;
                }

                if (connections == null || connections.Count == 0)
                {
                    return true;
                }

                var selectedConnections = checkedComboBoxConnections.Properties.Items.GetCheckedValues();

                // Skip if only one connection is selected
                if (selectedConnections.Count <= 1)
                {
                    return true;
                }

                // Check if any ConfigMgr connection is selected
                var hasConfigMgrConnection = connections.Any(conn => 
                    conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection) && 
                    selectedConnections.Contains(conn.ConnectionId));

                // If ConfigMgr is not selected, validation passes
                if (!hasConfigMgrConnection)
                {
                    return true;
                }

                // If ConfigMgr is selected, ensure no other connection types are selected
                var hasNonConfigMgrConnection = connections.Any(conn => 
                    !conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection) && 
                    selectedConnections.Contains(conn.ConnectionId));

                if (hasNonConfigMgrConnection)
                {
                    // The dialog is modal, so the unchecking below happens only after the user
                    // closes it.
                    XtraMessageBox.Show(
                    "Cannot select ConfigMgr together with Intune connection types when Manage Assignments/Deployments set to Yes.\n" +
                    "To proceed, select only ConfigMgr connections or only Intune connections, or set Manage Assignments/Deployments to No to allow mixed selections.",
                    "Invalid Connection Selection",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);

                    var items = checkedComboBoxConnections.Properties.Items;
                    var firstCheckedConfigMgrIndex = -1;
                    var firstCheckedIntuneIndex = -1;

                    // First pass: find the first checked ConfigMgr and Intune positions
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        if (item.CheckState == CheckState.Checked)
                        {
                            // Extract ConnectionId - handle both int and SvmConnection types
                            var itemValue = item.Value;
                            int connectionId = -1;

                            if (itemValue is int intId)
                            {
                                connectionId = intId;
                            }
                            else if (itemValue is SvmConnection svmConn)
                            {
                                connectionId = svmConn.ConnectionId;
                            }

                            if (connectionId > 0)
                            {
                                var conn = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                                if (conn != null)
                                {
                                    if (conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection))
                                    {
                                        if (firstCheckedConfigMgrIndex == -1)
                                        {
                                            firstCheckedConfigMgrIndex = i;
                                        }
                                    }
                                    else if (conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection) && firstCheckedIntuneIndex == -1)
                                    {
                                        firstCheckedIntuneIndex = i;
                                    }
                                }
                            }
                        }
                    }

                    Logging.Logging.Logger.Info($"PackageConnectionControl - First ConfigMgr index: {firstCheckedConfigMgrIndex}, First Intune index: {firstCheckedIntuneIndex}");

                    // Second pass: uncheck only the conflicting one (keep the type listed first)
                    var shouldKeepConfigMgr = firstCheckedConfigMgrIndex < firstCheckedIntuneIndex;
                    Logging.Logging.Logger.Info($"PackageConnectionControl - Should keep ConfigMgr: {shouldKeepConfigMgr}");

                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        if (item.CheckState == CheckState.Checked)
                        {
                            // Extract ConnectionId - handle both int and SvmConnection types
                            var itemValue = item.Value;
                            int connectionId = -1;
                            
                            if (itemValue is int intId)
                            {
                                connectionId = intId;
                            }
                            else if (itemValue is SvmConnection svmConn)
                            {
                                connectionId = svmConn.ConnectionId;
                            }

                            if (connectionId > 0)
                            {
                                var conn = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                                if (conn != null)
                                {
                                    var isConfigMgr = conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection);
                                    var isIntune = conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection);
                                    
                                    // Uncheck the conflicting one based on which is listed first
                                    if ((shouldKeepConfigMgr && isIntune) || (!shouldKeepConfigMgr && isConfigMgr))
                                    {
                                        item.CheckState = CheckState.Unchecked;
                                        Logging.Logging.Logger.Info($"PackageConnectionControl - Unchecked connection: {conn.ConnectionName}");
                                    }
                                }
                            }
                        }
                    }

                    // Signals the caller that the selection was changed here, so the
                    // EditValueChanged handler skips its visibility update.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in ValidateConfigMgrExclusiveSelection: {ex.Message}");
                // An exception is logged and treated as a pass, so the selection is left as it is.
                return true;
            }
        }

        /// <summary>
        /// Unchecks conflicting connections during page navigation without showing message box.
        /// </summary>
        public void UncheckConflictingConnectionsForPageNavigation()
        {
            try
            {
                Logging.Logging.Logger.Info($"PackageConnectionControl - UncheckConflictingConnectionsForPageNavigation called");

                // Skip unchecking when Manage Assignments/Deployments is set to NO
                // User can select from both Intune and SCCM at the same time if NO
                if (!manageAssignmentValue)
                {
                    Logging.Logging.Logger.Info($"PackageConnectionControl - Manage Assignments/Deployments is NO, skipping uncheck");
                    return;
                }

                if (connections == null || connections.Count == 0)
                {
                    Logging.Logging.Logger.Info($"PackageConnectionControl - No connections, skipping uncheck");
                    return;
                }

                var items = checkedComboBoxConnections.Properties.Items;
                var firstCheckedConfigMgrIndex = -1;
                var firstCheckedIntuneIndex = -1;

                // First pass: find the first checked ConfigMgr and Intune positions
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item.CheckState == CheckState.Checked)
                    {
                        // ExtractConnectionId gives -1 for values it cannot read, and the check
                        // below skips them.
                        int connectionId = ExtractConnectionId(item.Value);
                        if (connectionId > 0)
                        {
                            var conn = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                            if (conn != null)
                            {
                                if (conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection))
                                {
                                    if (firstCheckedConfigMgrIndex == -1)
                                    {
                                        firstCheckedConfigMgrIndex = i;
                                    }
                                }
                                else if (conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection) && firstCheckedIntuneIndex == -1)
                                {
                                    firstCheckedIntuneIndex = i;
                                }
                            }
                        }
                    }
                }

                Logging.Logging.Logger.Info($"PackageConnectionControl - PageNav: First ConfigMgr index: {firstCheckedConfigMgrIndex}, First Intune index: {firstCheckedIntuneIndex}");

                // Nothing conflicts unless both connection types are checked
                if (firstCheckedConfigMgrIndex == -1 || firstCheckedIntuneIndex == -1)
                {
                    return;
                }

                // Second pass: uncheck only the conflicting one (keep the type listed first)
                var shouldKeepConfigMgr = firstCheckedConfigMgrIndex < firstCheckedIntuneIndex;
                Logging.Logging.Logger.Info($"PackageConnectionControl - PageNav: Should keep ConfigMgr: {shouldKeepConfigMgr}");

                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item.CheckState == CheckState.Checked)
                    {
                        int connectionId = ExtractConnectionId(item.Value);

                        if (connectionId > 0)
                        {
                            var conn = connections.FirstOrDefault(c => c.ConnectionId == connectionId);
                            if (conn != null)
                            {
                                var isConfigMgr = conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.ConfigMgrConnection);
                                var isIntune = conn.ConnectionName.Contains(PatchPublisherSubscribeConstants.IntuneConnection);

                                // Uncheck the conflicting one based on which is listed first
                                if ((shouldKeepConfigMgr && isIntune) || (!shouldKeepConfigMgr && isConfigMgr))
                                {
                                    item.CheckState = CheckState.Unchecked;
                                    Logging.Logging.Logger.Info($"PackageConnectionControl - PageNav: Unchecked connection: {conn.ConnectionName}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in UncheckConflictingConnectionsForPageNavigation: {ex.Message}");
                // Logs the full exception in addition to the message; the checked items stay as
                // they were when the exception occurred.
                Logging.Logging.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Extracts ConnectionId from the combo box item value.
        /// Handles both int and SvmConnection types.
        /// </summary>
        private int ExtractConnectionId(object itemValue)
        {
            // A value that is neither an int nor an SvmConnection, a string for example, yields
            // -1, which callers treat as "no id".
            if (itemValue is int intId)
            {
                return intId;
            }
            else if (itemValue is SvmConnection svmConn)
            {
                return svmConn.ConnectionId;
            }
            return -1;
        }

        private void radioGroupManageAssignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps manageAssignmentValue in step with the radio, so the no-mixing checks take
            // effect as soon as Yes is chosen.
            if (IsRadioGroupSelectionYes())
            {
                manageAssignmentValue = true;
            }
            else
            {
                manageAssignmentValue = false;
            }
        }
    }
}
