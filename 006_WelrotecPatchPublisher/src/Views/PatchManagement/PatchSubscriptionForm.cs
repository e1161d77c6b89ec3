using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Template;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    public partial class PatchSubscriptionForm : DevExpress.XtraEditors.XtraForm, IView
    {
        /// <summary>
        /// Vertical shift in pixels used by MoveAllControlsBelow to push the lower controls down so
        /// the Intune assignments radio group has room. Example: btnSave moves from y 655 to 655 +
        /// 180 = 835.
        /// </summary>
        private const int ReplaceControlsLocationVerticalBy180 = 180;
        #region Properties

        /// <summary>
        /// Service that saves and removes subscriptions; btnSave_Click and btnUnsubscribe_Click
        /// reach the server only through it.
        /// </summary>
        private readonly ISvmService _svmService;
        /// <summary>
        /// Settings passed with every save and unsubscribe call and handed on to the assignment and
        /// deployment dialogs.
        /// </summary>
        private readonly IPatchPublisherSettings patchPublisherSettings;
        private readonly ISvmApiCacheService _cacheService;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Publisher whose ReportProgress backs _progress; it is also passed to the Intune
        /// assignments dialog.
        /// </summary>
        private readonly Controls.Core.IMessagePublisher messagePublisher;
        private readonly IDistributionService distributionService;
        /// <summary>
        /// Progress sink shared by every server call made from this form and by the helper.
        /// </summary>
        private readonly IProgress<ProgressData> _progress;
        /// <summary>
        /// Grid control that opened this form; after a successful save or unsubscribe it is cast to
        /// the concrete view type that matches _patchViewType so its grid can be reloaded.
        /// </summary>
        private readonly BasePatchViewControl _parent;
        /// <summary>
        /// Helper that performs the lookups for this form: distribution connections, subscription
        /// details and vendor patch details.
        /// </summary>
        private readonly PatchUIHelper _uiHelper;
        /// <summary>
        /// Chooses the Vpm or Template branch in loading, saving and unsubscribing; fixed for the
        /// life of the form.
        /// </summary>
        private readonly PatchViewType _patchViewType;
        /// <summary>
        /// Set by LoadVpmViewData; null in the Template view, so code reading it must check the
        /// view type or use null-conditional access.
        /// </summary>
        private ProductVpm _productVpm;
        /// <summary>
        /// Set by LoadSpsTemplateViewData; null in the Vpm view.
        /// </summary>
        private ProductTemplate _productTemplate;
        /// <summary>
        /// Handed to IntuneAssignmentsForm as its assignments argument.
        /// </summary>
        private List<IntuneAssignmentsModel> intuneConnectionsAssignmentsList = null;
        /// <summary>
        /// Connection list behind the picker, used to map ids to names and to tell Intune from
        /// ConfigMgr by the marker text in ConnectionName. For mac packages it holds only the
        /// Intune subset. Several methods refill it from the picker's DataSource when it is null.
        /// </summary>
        private List<SvmConnection> connections;
        /// <summary>
        /// True while the code itself sets the picker's edit value, so
        /// checkedComboEditConnections_EditValueChanged skips validation and no error box appears
        /// during loading.
        /// </summary>
        private bool _isLoadingData = false;


        #endregion

        #region Constructor

        /// <summary>
        /// Only builds controls and services; the form has no data until one of the Load…ViewData
        /// methods is called.
        /// </summary>
        public PatchSubscriptionForm(
            BasePatchViewControl parent,
            PatchViewType patchViewType,
            IPatchPublisherSettings settings,
            ISvmService svmService,
            ISvmApiCacheService cacheService,
             IMessagePublisher messagePublisher,
             IMessageBoxService messageBoxService,
             IDistributionService distributionService)
        {
            // Must run first, because every line below uses controls that it creates.
            InitializeComponent();

            _parent = parent;
            _patchViewType = patchViewType;
            patchPublisherSettings = settings;
            _svmService = svmService;
            _cacheService = cacheService;
            _messageBoxService = messageBoxService;
            this.messagePublisher = messagePublisher;
            this.distributionService = distributionService;
            // Progress<T> captures the synchronization context current at construction, so
            // ReportProgress callbacks are posted back to this UI thread.
            _progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            _uiHelper = new PatchUIHelper(patchPublisherSettings, _svmService, _cacheService, _progress);
            // The assignment and deployment holders outlive any one form. Clearing them here keeps
            // entries left by an earlier dialog out of this subscription's payload.
            ManageIntuneAssignmentsList.ClearAssignmentsList();
            ManageSCCMDeploymentsList.ClearDeploymentsList();

            // Handle CheckedComboBoxEdit events
            checkedComboEditConnections.Enabled = false;
            checkedComboEditConnections.EditValueChanged += checkedComboEditConnections_EditValueChanged;
        }

        /// <summary>
        /// Load SPS Distribution Connections
        /// </summary>
        /// <param name="connectionIds"></param>
        private async Task LoadDistributionConnectionsSps(List<string> connectionIds)
        {
            // Check if checkedComboEditConnections already has items
            if (checkedComboEditConnections.Properties.Items.Count == 0)
            {
                // Get Distribution Connections
                connections = await _uiHelper.GetSvmDistributionConnections<List<SvmConnection>>(_progress);

                // Only a non-null list with zero entries stops the load here; the picker then
                // stays disabled.
                if (connections?.Count <= 0)
                    return;

                // The DataSource also acts as a backup copy, so connections can be restored from
                // it later when the field is null.
                checkedComboEditConnections.Properties.DataSource = connections;
                // Each item stores the integer ConnectionId as its value and shows ConnectionName,
                // which is why ExtractConnectionId expects an int first.
                connections?.ForEach(c => { checkedComboEditConnections.Properties.Items.Add(c.ConnectionId, c.ConnectionName); });

                // Set edit value
                if (connectionIds.Any())
                {
                    // Raise the guard so that setting the edit value does not run the ConfigMgr
                    // check or pop up a message during loading.
                    _isLoadingData = true;
                    try
                    {
                        // Set the value
                        checkedComboEditConnections.SetEditValue(string.Join(",", connectionIds));
                    }
                    finally
                    {
                        // Reset in finally so a throw from SetEditValue cannot leave the change
                        // handler switched off for good.
                        _isLoadingData = false;
                    }

                    // Manually set CheckState for each item (backup approach)
                    SetCheckedItemsVisually(connectionIds);
                    // Note: CheckIfIntuneConnectionIsSelected will be called from LoadSubscriptionDetailsForSps
                }

                // Enabled only on the path that filled the list; an empty server list returns
                // above with the picker still disabled.
                checkedComboEditConnections.Enabled = true;
            }
            else
            {
                // Restore datasource if it's null (might have been disposed after save)
                if (connections == null && checkedComboEditConnections.Properties.DataSource != null)
                {
                    // On a repeat load the items already exist, so the list is taken back from the
                    // DataSource instead of fetched again.
                    connections = checkedComboEditConnections.Properties.DataSource as List<SvmConnection>;
                    Logging.Logging.Logger.Info($"LoadDistributionConnectionsSps - Restored {connections?.Count ?? 0} connections from datasource");
                }
                
                // Even when items are already loaded, we need to check the checkboxes
                if (connectionIds.Any())
                {
                    // Same guarded edit-value update as on first load; items are not added again.
                    _isLoadingData = true;
                    try
                    {
                        // Set the edit value again
                        checkedComboEditConnections.SetEditValue(string.Join(",", connectionIds));
                    }
                    finally
                    {
                        _isLoadingData = false;
                    }
                    
                    // Manually set CheckState for each item (backup approach)
                    SetCheckedItemsVisually(connectionIds);
                    // Note: CheckIfIntuneConnectionIsSelected will be called from LoadSubscriptionDetailsForSps
                }
            }
        }

        /// <summary>
        /// Load VPM Distribution Connections
        /// </summary>
        /// <param name="connectionIds"></param>
        /// <param name="productVpm"></param>
        private async Task LoadDistributionConnectionsVpm(List<string> connectionIds, ProductVpm productVpm)
        {
            // Check if checkedComboEditConnections already has items
            if (checkedComboEditConnections.Properties.Items.Any())
            {
                // Restore datasource if it's null (might have been disposed after save)
                if (connections == null && checkedComboEditConnections.Properties.DataSource != null)
                {
                    // Same restore as in the SPS path, so that the id-to-name lookups below have a
                    // list to search.
                    connections = checkedComboEditConnections.Properties.DataSource as List<SvmConnection>;
                    Logging.Logging.Logger.Info($"LoadDistributionConnectionsVpm - Restored {connections?.Count ?? 0} connections from datasource");
                }
                
                // Even when items are already loaded, we need to check the checkboxes
                if (connectionIds.Any())
                {
                    // Guard against EditValueChanged while the saved ids are re-applied to the
                    // existing items.
                    _isLoadingData = true;
                    try
                    {
                        // Set the edit value again
                        checkedComboEditConnections.SetEditValue(string.Join(",", connectionIds));
                    }
                    finally
                    {
                        _isLoadingData = false;
                    }
                    
                    // Manually set CheckState for each item (backup approach)
                    SetCheckedItemsVisually(connectionIds);
                    // Note: CheckIfIntuneConnectionIsSelected will be called from LoadSubscriptionDetailsForVpm
                }
                // Existing items mean a fetch already happened, so there is no second server call
                // and no mac-package filtering pass.
                return;
            }

            // Get Distribution Connections
            connections = await _uiHelper.GetSvmDistributionConnections<List<SvmConnection>>(_progress);

            // Unlike the SPS path, a null list also stops here, before the type check below reads
            // it.
            if (connections == null || connections.Count <= 0)
                return;

            // Mac package types restrict the choice to connections whose display name carries the
            // Intune marker.
            if (productVpm.Type.In(new[] { "PKG", "DMG" }))
            {
                // Only display Intune connections when subscribing to mac package
                List<SvmConnection> newConnections = connections.Cast<SvmConnection>().Where(conn => conn.ConnectionName.Contains("( Intune )")).ToList();
                // DataSource and the connections field both hold the filtered list, so later
                // lookups see only Intune connections.
                checkedComboEditConnections.Properties.DataSource = newConnections;
                connections = newConnections;
                newConnections?.ForEach(c => { checkedComboEditConnections.Properties.Items.Add(c.ConnectionId, c.ConnectionName); });
    
                // Shows the note that silent parameters are not needed for mac packages.
                lblNote.Visible = lblNoteText.Visible = true;
            }
            else
            {
                // For other package types every connection is offered.
                checkedComboEditConnections.Properties.DataSource = connections;
                connections?.ForEach(c => { checkedComboEditConnections.Properties.Items.Add(c.ConnectionId, c.ConnectionName); });
            }

            // Set edit value
            if (connectionIds.Any())
            {
                // Raise the guard before writing the saved selection, as in the other branches.
                _isLoadingData = true;
                try
                {
                    checkedComboEditConnections.SetEditValue(string.Join(",", connectionIds));
                }
                finally
                {
                    _isLoadingData = false;
                }
                
                // Manually set CheckState for each item (backup approach)
                SetCheckedItemsVisually(connectionIds);
            }

            // The picker is enabled only once items exist.
            checkedComboEditConnections.Enabled = true;
        }

        #endregion
        /// <summary>
        /// Set checked items visually based on connectionIds
        /// This is a backup method to ensure checkboxes are properly checked
        /// </summary>
        /// <param name="connectionIds">List of connection IDs to check</param>
        private void SetCheckedItemsVisually(List<string> connectionIds)
        {
            try
            {
                // GetItems returns the picker's item collection; nothing can be checked when it is
                // empty.
                var items = checkedComboEditConnections.Properties.GetItems();
                if (items == null || items.Count == 0)
                {
                    return;
                }

                // Iterate through items and set CheckState based on connectionIds
                foreach (var connectionIdStr in connectionIds)
                {
                    // Ids that are not integers are skipped, since item values are compared as
                    // ints.
                    if (int.TryParse(connectionIdStr.Trim(), out int connectionId))
                    {
                        // Find the connection name for this ID
                        var connection = connections?.FirstOrDefault(c => c.ConnectionId == connectionId);
                        // An id with no matching connection is left unchecked, because the name
                        // fallback below needs the connection's name.
                        if (connection != null)
                        {
                            // Find the corresponding item in checkedComboEditConnections
                            // Try to match by value first, then by name
                            for (int i = 0; i < items.Count; i++)
                            {
                                // The first item whose value equals the boxed id, or whose value
                                // text contains the connection name, is checked; the break means
                                // at most one item per id is changed.
                                var item = items[i];
                                if (item.Value != null)
                                {
                                    // Check if value matches
                                    if (item.Value.Equals(connectionId) || 
                                        item.Value.ToString().Contains(connection.ConnectionName))
                                    {
                                        item.CheckState = CheckState.Checked;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the rest of the load continues with whatever was
                // checked before the error.
                Logging.Logging.Logger.Error($"SetCheckedItemsVisually - Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Collects the distribution connection ids of the given subscription details.
        /// </summary>
        /// <param name="subscriptionDetails">Subscription details</param>
        /// <returns>List of the subscribed connection ids.</returns>
        private List<string> LoadSubscribedDistributionConnections<T>(IEnumerable<T> subscriptionDetails)
        {
            // Returns one entry per detail record, in server order; an empty list makes the
            // connection loaders skip the edit-value step.
            var connectionIds = new List<string>();

            // A null input gives an empty list instead of a throw.
            if (subscriptionDetails == null)
                return connectionIds;

            foreach (var connectionDetail in subscriptionDetails)
            {
                // Each element must have the runtime type that matches the view,
                // VpmSubscriptionDetailsData for Vpm or SpsSubscriptionDetailsData for Template,
                // because the as-cast result is read without a null check.
                if (_patchViewType == PatchViewType.Vpm)
                    connectionIds.Add((connectionDetail as VpmSubscriptionDetailsData).ConnectionId);
                else if (_patchViewType == PatchViewType.Template)
                {
                    var spsConnectionDetailsData = connectionDetail as SpsSubscriptionDetailsData;
                    connectionIds.Add(spsConnectionDetailsData.ConnectionId);
                }
            }
            // For any other view type nothing is added and the list stays empty.
            return connectionIds;
        }

        #region Public Methods
        /// <summary>
        /// Entry point for the Vpm view; async void, so the caller cannot await it and an exception
        /// here is not returned to the caller.
        /// </summary>
        public async void LoadVpmViewData(ProductVpm productVpm)
        {
            // The using block spans both awaits, so the wait cursor stays until loading has
            // finished.
            using (new CursorWait())
            {
                // Stored before anything else, because the loaders, defaults, title and save path
                // all read the field.
                _productVpm = productVpm;

                // Details are fetched by VpmId; an empty first argument is passed to the request
                // context.
                var vpmSubscriptionDetails = await _uiHelper.LoadViewData<VpmSubscriptionDetailsData>(new PatchInformationRequestContext(string.Empty, _productVpm.VpmId));

                // Passes the product as well, so the loader can filter connections by package type
                // and check the signature.
                await LoadDefaultDataForVpm(vpmSubscriptionDetails, _productVpm);
            }
        }

        /// <summary>
        /// Entry point for the Template view; like the Vpm entry it is async void and keeps the
        /// wait cursor until done.
        /// </summary>
        public async void LoadSpsTemplateViewData(ProductTemplate productTemplate)
        {
            using (new CursorWait())
            {
                _productTemplate = productTemplate;
                // Details are fetched by TemplateId.
                var spsSubscriptionDetails = await _uiHelper.LoadViewData<SpsSubscriptionDetailsData>(new SvmSpsPatchViewRequestContext(string.Empty, productTemplate.TemplateId));
                await LoadDefaultDataForSps(spsSubscriptionDetails);
            }
        }

        /// <summary>
        /// Load SPS Template Subscription Default Data
        /// </summary>
        /// <param name="spsSubscriptionDetails"></param>
        private async Task LoadDefaultDataForSps(IEnumerable<SpsSubscriptionDetailsData> spsSubscriptionDetails)
        {
            // Connection ids come from every detail record, one record per subscribed connection.
            var connectionIds = LoadSubscribedDistributionConnections(spsSubscriptionDetails);
            // Must finish before LoadSubscriptionDetailsForSps, which reads the checked items to
            // decide which Manage buttons to show.
            await LoadDistributionConnectionsSps(connectionIds);

            // Radio items must exist before SelectedIndex is assigned in the detail or default
            // loaders.
            LoadPublishRadioGroupProperties();
            LoadTriggerRadioGroupProperties();

            // Get Lookup Values
            ASLookUpEdit.SetLookUpEdit(asLookUpEditSAID, PatchSubscriberLookUpEdit.AdvisoryCVSSScoreCollection);
            // Lookup collections are bound before EditValue is assigned below, so the stored
            // values have entries to match.
            ASLookUpEdit.SetLookUpEdit(asLookUpEditCriticality, PatchSubscriberLookUpEdit.CriticalityCollection);
            ASLookUpEdit.SetLookUpEdit(asLookUpEditThreatScore, PatchSubscriberLookUpEdit.ThreatScoreCollection);

            // Only the first record supplies thresholds, version and flags; the other records only
            // add their connection, assignments and deployments.
            var spsTemplateData = spsSubscriptionDetails?.FirstOrDefault();

            if (spsTemplateData != null)
            {
                // Existing subscription: fill the inputs from the saved record.
                LoadSubscriptionDetailsForSps(spsTemplateData);

                lblSubscriptionStart.Visible = true;

                // CreatedOn goes through Convert.ToDateTime and is shown as day, abbreviated month
                // name and four-digit year.
                lblSubscriptionStart.Text = "Subscription started on " + Convert.ToDateTime(spsTemplateData.CreatedOn).ToString("dd-MMM-yyyy");
            }
            else
                await LoadDefaultSubsriptionData();

            // Update Title
            Text = "Configure Subscription - " + _productTemplate.ProductName;

            // Save is allowed only when at least one connection is checked, which covers both
            // saved and default states.
            btnSave.Enabled = checkedComboEditConnections.Properties.GetItems().GetCheckedValues().Count > 0;

            // Unsubscribe is shown only for a template already marked as subscribed.
            btnUnsubscribe.Visible = _productTemplate.Subscribed > 0;
            
            // Log the received subscription details and filter results
            if (spsSubscriptionDetails != null && spsSubscriptionDetails.Count() > 0)
            {
                // Count() runs the enumeration again each time it is called.
                Logging.Logging.Logger.Info($"LoadDefaultDataForSps - FULL RESPONSE: Received {spsSubscriptionDetails.Count()} connection detail objects from server");
                Logging.Logging.Logger.Info($"LoadDefaultDataForSps - Current context: TemplateId={_productTemplate?.TemplateId}, TemplateName={_productTemplate?.TemplateName}");
                
                int index = 0;
                foreach (var detail in spsSubscriptionDetails)
                {
                    index++;
                    Logging.Logging.Logger.Info($"LoadDefaultDataForSps - ConnectionDetail[{index}]: ConnectionId={detail.ConnectionId}, SCCMDeploymentCount={detail.SCCMDeployments?.Count ?? 0}, IntuneAssignmentCount={detail.IntuneAssignmentConnections?.Count ?? 0}");
                    
                    if (detail.SCCMDeployments != null && detail.SCCMDeployments.Count > 0)
                    {
                        foreach (var deployment in detail.SCCMDeployments)
                        {
                            Logging.Logging.Logger.Info($"LoadDefaultDataForSps - ConnectionDetail[{index}].Deployment: ConnectionId={deployment.ConnectionId}, CollectionId={deployment.CollectionId}, CollectionName={deployment.CollectionName}");
                        }
                    }
                }

                Logging.Logging.Logger.Info($"LoadDefaultDataForSps - Now processing all connection details (no TemplateId filtering available in model)");
                
                // All records are processed here; no TemplateId filter is applied in this view.
                foreach (var spsSubscriptionDetailsData in spsSubscriptionDetails)
                {
                    Logging.Logging.Logger.Info($"LoadDefaultDataForSps - PROCESSING: ConnectionId={spsSubscriptionDetailsData.ConnectionId}");
                    // Load Intune Assignment information to memory list
                    ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(spsSubscriptionDetailsData.IntuneAssignmentConnections);

                    // Load SCCM deployment information to memory list
                    if (spsSubscriptionDetailsData.SCCMDeployments != null && spsSubscriptionDetailsData.SCCMDeployments.Count > 0)
                    {
                        Logging.Logging.Logger.Info($"LoadDefaultDataForSps - Adding {spsSubscriptionDetailsData.SCCMDeployments.Count} SCCM deployments to static list");
                        ManageSCCMDeploymentsList.AddOrUpdateDeploymentList(spsSubscriptionDetailsData.SCCMDeployments);
                    }
                    else
                    {
                        Logging.Logging.Logger.Info($"LoadDefaultDataForSps - No SCCM deployments found for this connection detail");
                    }
                }
                
                Logging.Logging.Logger.Info($"LoadDefaultDataForSps - Completed processing all connection details");
            }
            else
            {
                Logging.Logging.Logger.Info($"LoadDefaultDataForSps - No subscription details available (spsSubscriptionDetails is null or empty)");
            }
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void SaveViewData()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void SetDataSource()
        {
        }

        /// <summary>
        /// Publish radio group selection change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioGroupPublish_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the criteria group here.
            groupControlNewPublish.Enabled = radioGroupPublish.SelectedIndex == 0;
        }

        /// <summary>
        /// Checkbox selection change event for Silent Parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkEditSilentParameters_CheckedChanged(object sender, EventArgs e)
        {
            // The parameter box can be edited only while the checkbox is ticked.
            textEditSilentParameters.Enabled = checkEditSilentParameters.Checked ? true : false;
        }

        /// <summary>
        /// Load properties for publish radio group
        /// </summary>
        private void LoadPublishRadioGroupProperties()
        {
            // Index 0 is always publish; index 1 is publish only when a criterion holds. The
            // loaders and the save methods depend on this order.
            ASRadioGroup.CreateRadioGroup(radioGroupPublish, new List<string>() { "Always publish a new patch when a new version is available", "Only publish a new patch when any of the following are true:" });
        }

        /// <summary>
        /// Load properties for trigger radio group
        /// </summary>
        private void LoadTriggerRadioGroupProperties()
        {
            // Index 0 triggers now for the current version; index 1 waits for the next version.
            // Saved as ForceTrigger.
            ASRadioGroup.CreateRadioGroup(radioGroupTrigger, new List<string>() { "Trigger subscription rule above now for the current version", "Trigger subscription rule above next time a new version is available" });
        }

        #endregion

        /// <summary>
        /// Check if the package is signed and show warning if unsigned
        /// </summary>
        /// <param name="vpmId">The VPM ID of the package</param>
        private async Task CheckAndShowUnsignedWarning(string vpmId)
        {
            try
            {
                // Fetched separately from the subscription details; LoadPatchSilentParams makes
                // the same call again later.
                var productVpmDetails = await _uiHelper.GetVendorPatchDetails<ProductVpmDetails>(vpmId);

                // Check if the package is unsigned
                bool isUnsigned = false;

                // Missing details count as signed, so the warning stays hidden.
                if (productVpmDetails != null)
                {
                    // Only the exact string "1" counts as signed; any other value, null included,
                    // shows the warning.
                    isUnsigned = productVpmDetails.Signed != "1";

                }

                // Show warning if package is unsigned

                panelUnsignedWarning.Visible = isUnsigned;

                // With the warning shown, the header, picker and Manage buttons drop by 35 pixels,
                // for example y 51 becomes 86 and y 82 becomes 117, to clear the panel that starts
                // at y 15 and is 65 high.
                lblHeader.Location = isUnsigned ? new Point(23 , 86) : new Point(23, 51);
                lblConnections.Location = isUnsigned ? new Point(26, 120) : new Point(26, 85);
                checkedComboEditConnections.Location = isUnsigned ? new Point(170, 117) : new Point(170, 82);
                buttonManageIntuneAssignments.Location = isUnsigned ? new Point(486, 117) : new Point(486, 82);
                buttonManageSCCMDeployments.Location = isUnsigned ? new Point(486, 117) : new Point(486, 82);
            }
            catch (Exception ex)
            {
                // On any failure the warning is hidden and the controls go back to their positions
                // without a warning.
                Logging.Logging.Logger.Error($"CheckAndShowUnsignedWarning - Error: {ex.Message}");
                panelUnsignedWarning.Visible = false;


                lblHeader.Location = new Point(23, 51);
                lblConnections.Location = new Point(26, 85);
                checkedComboEditConnections.Location = new Point(170, 82);
                buttonManageIntuneAssignments.Location = new Point(486, 82);
                buttonManageSCCMDeployments.Location = new Point(486, 82);
            }
        }

        /// <summary>
        /// Load VPM Subscription Default Data
        /// </summary>
        /// <param name="vpmSubscriptionDetailsDatas"></param>
        /// <param name="productVpm"></param>
        private async Task LoadDefaultDataForVpm(IEnumerable<VpmSubscriptionDetailsData> vpmSubscriptionDetailsDatas, ProductVpm productVpm)
        {
            // Same order as the SPS loader: connections first, then the remaining controls.
            var connectionIds = LoadSubscribedDistributionConnections(vpmSubscriptionDetailsDatas);
            await LoadDistributionConnectionsVpm(connectionIds, productVpm);

            // Check if package is unsigned and show warning
            await CheckAndShowUnsignedWarning(productVpm.VpmId);

            // Radio items must exist before the detail or default loaders set SelectedIndex.
            LoadPublishRadioGroupProperties();
            LoadTriggerRadioGroupProperties();

            // Lookups are bound before their EditValue is assigned.
            ASLookUpEdit.SetLookUpEdit(asLookUpEditSAID, PatchSubscriberLookUpEdit.AdvisoryCVSSScoreCollection);
            ASLookUpEdit.SetLookUpEdit(asLookUpEditCriticality, PatchSubscriberLookUpEdit.CriticalityCollection);
            ASLookUpEdit.SetLookUpEdit(asLookUpEditThreatScore, PatchSubscriberLookUpEdit.ThreatScoreCollection);
            // Despite its name, this holds the first Vpm detail record; only that record fills the
            // inputs.
            var spsTemplateData = vpmSubscriptionDetailsDatas?.FirstOrDefault();

            if (spsTemplateData != null)
            {
                // Existing subscription: fill the inputs from the saved record.
                LoadSubscriptionDetailsForVpm(spsTemplateData);

                lblSubscriptionStart.Visible = true;

                lblSubscriptionStart.Text = "Subscription started on " + Convert.ToDateTime(spsTemplateData.CreatedOn).ToString("dd-MMM-yyyy");
            }
            else
                await LoadDefaultSubsriptionData();

            // Update Title
            Text = "Configure Subscription - " + _productVpm.ProductName;

            // Save is enabled only when at least one connection is checked.
            btnSave.Enabled = checkedComboEditConnections.Properties.GetItems().GetCheckedValues().Count > 0;

            // Unsubscribe is shown only for a product already marked as subscribed.
            btnUnsubscribe.Visible = _productVpm.Subscribed > 0;

            // Log the received subscription details and filter results
            if (vpmSubscriptionDetailsDatas != null && vpmSubscriptionDetailsDatas.Count() > 0)
            {
                Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - FULL RESPONSE: Received {vpmSubscriptionDetailsDatas.Count()} connection detail objects from server");
                Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - Current context: VpmId={_productVpm?.VpmId}, VpmName={_productVpm?.ProductName}");
                
                int index = 0;
                foreach (var detail in vpmSubscriptionDetailsDatas)
                {
                    index++;
                    Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - ConnectionDetail[{index}]: VpmId={detail.VpmId}, ConnectionId={detail.ConnectionId}, SCCMDeploymentCount={detail.SCCMDeployments?.Count ?? 0}, IntuneAssignmentCount={detail.IntuneAssignmentConnections?.Count ?? 0}");
                    
                    if (detail.SCCMDeployments != null && detail.SCCMDeployments.Count > 0)
                    {
                        foreach (var deployment in detail.SCCMDeployments)
                        {
                            Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - ConnectionDetail[{index}].Deployment: ConnectionId={deployment.ConnectionId}, CollectionId={deployment.CollectionId}, CollectionName={deployment.CollectionName}");
                        }
                    }
                }
                
                Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - Now processing and filtering by current VpmId={_productVpm?.VpmId}");

                // Records for other VpmIds are skipped, so only this product's assignments and
                // deployments reach the shared holders.
                foreach (var vpmSubscriptionDetails in vpmSubscriptionDetailsDatas)
                {
                    // Only load Intune and SCCM connections that are related to the subscription when the prodoct is being edited
                    if (vpmSubscriptionDetails.VpmId != _productVpm.VpmId)
                    {
                        Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - SKIPPING: VpmId mismatch (Expected={_productVpm.VpmId}, Got={vpmSubscriptionDetails.VpmId})");
                        continue;
                    }
                    
                    Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - PROCESSING: VpmId match found (VpmId={vpmSubscriptionDetails.VpmId}, ConnectionId={vpmSubscriptionDetails.ConnectionId})");
                    
                    // Load Intune Assignment information to memory list
                    ManageIntuneAssignmentsList.AddOrUpdateAssignmentGroupList(vpmSubscriptionDetails.IntuneAssignmentConnections);

                    // Load SCCM deployment information to memory list
                    if (vpmSubscriptionDetails.SCCMDeployments != null && vpmSubscriptionDetails.SCCMDeployments.Count > 0)
                    {
                        Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - Adding {vpmSubscriptionDetails.SCCMDeployments.Count} SCCM deployments to static list");
                        ManageSCCMDeploymentsList.AddOrUpdateDeploymentList(vpmSubscriptionDetails.SCCMDeployments);
                    }
                    else
                    {
                        Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - No SCCM deployments found for this connection detail");
                    }
                }
                
                Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - Completed processing all connection details");
            }
            else
            {
                Logging.Logging.Logger.Info($"LoadDefaultDataForVpm - No subscription details available (vpmSubscriptionDetailsDatas is null or empty)");
            }
        }

        /// <summary>
        /// Loads default subscription values in case subscription details do not exist.
        /// </summary>
        private async Task LoadDefaultSubsriptionData()
        {
            // Defaults for a new subscription: SAID and threat score "0", criticality "5".
            asLookUpEditSAID.EditValue = "0";
            asLookUpEditCriticality.EditValue = "5";
            asLookUpEditThreatScore.EditValue = "0";
            // The patched version comes from whichever product matches the view.
            textEditPatchedVersion.Text = _patchViewType == PatchViewType.Vpm ? _productVpm.PatchedVersion : _productTemplate.PatchedVersion;

            // Silent parameters are loaded only when a Vpm product is set; in the Template view
            // _productVpm is null and this block is skipped.
            if (!string.IsNullOrEmpty(_productVpm?.VpmId))
            {
                var silentParams = await LoadPatchSilentParams(_productVpm.VpmId);
                // The stored parameters are HTML-encoded, so entities such as "&quot;" are decoded
                // before being shown; templates get an empty string.
                textEditSilentParameters.Text = _patchViewType == PatchViewType.Vpm ? WebUtility.HtmlDecode(silentParams.ToString()) : string.Empty;
                // Disabled until the user ticks the Silent Parameters checkbox, which enables it
                // through its change handler.
                textEditSilentParameters.Enabled = false;
            }

            // The silent parameter controls are shown only in the Vpm view.
            checkEditSilentParameters.Visible = textEditSilentParameters.Visible = _patchViewType == PatchViewType.Template ? false : true;

            // New subscriptions default to waiting for the next version and to publishing only
            // when a criterion holds.
            radioGroupTrigger.SelectedIndex = 1;
            // Setting index 1 fires radioGroupPublish_SelectedIndexChanged_1, which enables the
            // criteria group.
            radioGroupPublish.SelectedIndex = 1;
        }

        /// <summary>
        /// Loads the silent parameters of the vendor patch.
        /// </summary>
        /// <param name="vpmId">The VPM ID of the package</param>
        /// <returns>Silent parameters, or an empty string when no details exist.</returns>
        private async Task<object> LoadPatchSilentParams(string vpmId)
        {
            // Returns object; the caller turns it into text with ToString.
            var productVpmDetails = await _uiHelper.GetVendorPatchDetails<ProductVpmDetails>(vpmId);

            if (productVpmDetails != null)
            {
                return productVpmDetails.SilentParams;
            }

            // No details means an empty string instead of null.
            return string.Empty;
        }

        /// <summary>
        /// Loads Sps subscription details for Sps Template.
        /// </summary>
        /// <param name="spsTemplatePatchData">Sps Template details.</param>
        private void LoadSubscriptionDetailsForSps(SpsSubscriptionDetailsData spsTemplatePatchData)
        {

            // Numeric scores are turned into strings to match the string values used by the
            // lookups.
            asLookUpEditSAID.EditValue = spsTemplatePatchData.VulnerabilityCvss3Score.ToString();
            asLookUpEditThreatScore.EditValue = spsTemplatePatchData.VulnerabilityThreatScore.ToString();
            textEditPatchedVersion.Text = spsTemplatePatchData.Version;
            // Stored flags use "1" for true; anything else selects index 1.
            radioGroupPublish.SelectedIndex = spsTemplatePatchData.AlwaysTrigger.Equals("1") ? 0 : 1;
            // When always-publish is selected the criteria are not used, so criticality is reset
            // to the default "5" instead of the stored value.
            asLookUpEditCriticality.EditValue = radioGroupPublish.SelectedIndex == 0 ? "5" : spsTemplatePatchData.VulnerabilityCriticality.ToString();
            // PublishAsap "1" selects trigger now (index 0); anything else selects the next
            // version.
            radioGroupTrigger.SelectedIndex = spsTemplatePatchData.PublishAsap.Equals("1") ? 0 : 1;
            checkEditCustomNaming.Checked = spsTemplatePatchData.CustomNaming == "1" ? true : false;

            // Templates never show silent parameters.
            checkEditSilentParameters.Visible = textEditSilentParameters.Visible = false;

            // Runs after the picker was filled by LoadDistributionConnectionsSps, so the checked
            // ids are available.
            CheckIfIntuneConnectionIsSelected();
            CheckIfSCCMConnectionIsSelected();
        }

        /// <summary>
        /// Loads Sps subscription details for Vpm.
        /// </summary>
        /// <param name="vpmSubscriptionDetails">Vpm details.</param>
        private void LoadSubscriptionDetailsForVpm(VpmSubscriptionDetailsData vpmSubscriptionDetails)
        {
            // Vpm subscriptions always show the silent parameter controls.
            checkEditSilentParameters.Visible = textEditSilentParameters.Visible = true;
            asLookUpEditSAID.EditValue = vpmSubscriptionDetails.VulnerabilityCvss3Score.ToString();
            asLookUpEditThreatScore.EditValue = vpmSubscriptionDetails.VulnerabilityThreatScore.ToString();
            textEditPatchedVersion.Text = vpmSubscriptionDetails.Version;
            // Same "1" convention and criticality reset as in the SPS loader.
            radioGroupPublish.SelectedIndex = vpmSubscriptionDetails.AlwaysTrigger.Equals("1") ? 0 : 1;
            asLookUpEditCriticality.EditValue = radioGroupPublish.SelectedIndex == 0 ? "5" : vpmSubscriptionDetails.VulnerabilityCriticality.ToString();
            radioGroupTrigger.SelectedIndex = vpmSubscriptionDetails.PublishAsap.Equals("1") ? 0 : 1;
            checkEditCustomNaming.Checked = vpmSubscriptionDetails.CustomNaming == "1" ? true : false;
            // The checkbox is ticked exactly when stored switches exist.
            checkEditSilentParameters.Checked = !string.IsNullOrEmpty(vpmSubscriptionDetails.SilentSwitches);
            textEditSilentParameters.Text = WebUtility.HtmlDecode(vpmSubscriptionDetails.SilentSwitches);
            // Since Checked follows non-empty switches, the box is editable exactly when the
            // checkbox is ticked.
            textEditSilentParameters.Enabled = !checkEditSilentParameters.Checked || string.IsNullOrEmpty(vpmSubscriptionDetails.SilentSwitches) ? false : true;

            // Shows the Manage buttons for the connection types in the restored selection.
            CheckIfIntuneConnectionIsSelected();
            CheckIfSCCMConnectionIsSelected();
        }

        /// <summary>
        /// Shows Manage Assignments when a checked connection's name carries the Intune marker.
        /// </summary>
        private void CheckIfIntuneConnectionIsSelected()
        {
            buttonManageIntuneAssignments.Visible = IsConnectionTypeSelected("( Intune )");
        }

        /// <summary>
        /// Shows Manage Deployments when a checked connection's name carries the ConfigMgr marker;
        /// both buttons share one location, so both can be visible together.
        /// </summary>
        private void CheckIfSCCMConnectionIsSelected()
        {
            buttonManageSCCMDeployments.Visible = IsConnectionTypeSelected("( ConfigMgr )");
        }

        /// <summary>
        /// Validates that ConfigMgr connections cannot be selected with other distribution connections.
        /// </summary>
        /// <returns>True if selection is valid, false otherwise</returns>
        private bool ValidateConfigMgrExclusiveSelection()
        {
            try
            {
                // Refills the list from the picker when the field is null.
                if (connections == null)
                {
                    connections = checkedComboEditConnections.Properties.DataSource as List<SvmConnection>;
                }

                if (connections == null || connections.Count == 0)
                {
                    // With no connection list there is nothing to classify, so the selection is
                    // accepted.
                    return true;
                }

                var selectedConnectionIds = GetSelectedConnectionIds();
                if (selectedConnectionIds.Count <= 1)
                {
                    // Single selection is always valid
                    return true;
                }

                // Check if any ConfigMgr connection is selected
                bool hasConfigMgr = connections.Any(conn => 
                    conn.ConnectionName.Contains("( ConfigMgr )") && 
                    selectedConnectionIds.Contains(conn.ConnectionId));

                if (!hasConfigMgr)
                {
                    // No ConfigMgr selected, multiple selection is allowed
                    return true;
                }

                // ConfigMgr is selected - check if any other connection types are also selected
                bool hasOtherConnections = connections.Any(conn => 
                    !conn.ConnectionName.Contains("( ConfigMgr )") && 
                    selectedConnectionIds.Contains(conn.ConnectionId));

                if (hasOtherConnections)
                {
                    // Both ConfigMgr and other connections are selected - not allowed
                    _messageBoxService.ShowError(
                        "Cannot select ConfigMgr together with Intune connection types when Manage Assignments/Deployments set to Yes.\n" +
                        "To proceed, select only ConfigMgr connections or only Intune connections, or set Manage Assignments/Deployments to No to allow mixed selections.",
                        "Invalid Connection Selection"
                    );
                    
                    // Uncheck the invalid selection
                    // Find which connections are checked and uncheck the invalid ones
                    var items = checkedComboEditConnections.Properties.Items;
                    // Gives the list position (not the click order) of the first checked ConfigMgr
                    // and Intune items. Example: items 0 Intune and 2 ConfigMgr checked gives
                    // firstIntuneIndex 0 and firstConfigMgrIndex 2, so keepConfigMgr is false and
                    // the ConfigMgr item is unchecked.
                    int firstConfigMgrIndex = -1;
                    int firstIntuneIndex = -1;
                    
                    // Find indices of first ConfigMgr and first Intune connection
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        if (item.CheckState == CheckState.Checked)
                        {
                            var connectionId = ExtractConnectionId(item.Value);
                            if (connectionId.HasValue)
                            {
                                var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId.Value);
                                if (connection != null)
                                {
                                    if (connection.ConnectionName.Contains("( ConfigMgr )"))
                                    {
                                        if (firstConfigMgrIndex == -1)
                                        {
                                            firstConfigMgrIndex = i;
                                        }
                                    }
                                    else if (connection.ConnectionName.Contains("( Intune )"))
                                    {
                                        if (firstIntuneIndex == -1)
                                        {
                                            firstIntuneIndex = i;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                    Logging.Logging.Logger.Info($"PatchSubscriptionForm - First ConfigMgr index: {firstConfigMgrIndex}, First Intune index: {firstIntuneIndex}");
                    
                    // Keep the connection type that was selected first (lowest index)
                    bool keepConfigMgr = firstConfigMgrIndex < firstIntuneIndex;
                    Logging.Logging.Logger.Info($"PatchSubscriptionForm - Should keep ConfigMgr: {keepConfigMgr}");
                    
                    // Second pass over the checked items: clears the checks of the losing type.
                    // Items of any other type stay checked.
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        if (item.CheckState == CheckState.Checked)
                        {
                            var connectionId = ExtractConnectionId(item.Value);
                            if (connectionId.HasValue)
                            {
                                var connection = connections.FirstOrDefault(c => c.ConnectionId == connectionId.Value);
                                if (connection != null)
                                {
                                    bool isConfigMgr = connection.ConnectionName.Contains("( ConfigMgr )");
                                    bool isIntune = connection.ConnectionName.Contains("( Intune )");
                                    
                                    // Uncheck if:
                                    // - We're keeping ConfigMgr (first selected) and this is Intune
                                    // - We're keeping Intune (first selected) and this is ConfigMgr
                                    if ((keepConfigMgr && isIntune) || (!keepConfigMgr && isConfigMgr))
                                    {
                                        item.CheckState = CheckState.Unchecked;
                                        Logging.Logging.Logger.Info($"PatchSubscriptionForm - Unchecked connection: {connection.ConnectionName}");
                                    }
                                }
                            }
                        }
                    }
                    
                    // False tells the change handler to stop, so the Manage buttons and Save state
                    // are not refreshed by this event.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error in ValidateConfigMgrExclusiveSelection: {ex.Message}");
                // Any exception lets the selection stand, so a bug here cannot lock the picker.
                return true; // Allow selection on error to avoid blocking user
            }
        }

        /// <summary>
        /// True when any checked connection's name contains connectionType.
        /// </summary>
        private bool IsConnectionTypeSelected(string connectionType)
        {
            if(connections == null)
            {
                connections = checkedComboEditConnections.Properties.DataSource as List<SvmConnection>;
            }
           
            // Without a connection list no type can be found, so both Manage buttons stay hidden.
            if (connections == null || connections.Count == 0)
            {
                return false;
            }

            var selectedConnectionIds = GetSelectedConnectionIds();
            return connections.Any(conn => 
                conn.ConnectionName.Contains(connectionType) && 
                selectedConnectionIds.Contains(conn.ConnectionId));
        }

        /// <summary>
        /// Gets list of selected connection IDs from CheckedComboBoxEdit
        /// </summary>
        /// <returns>List of connection IDs</returns>
        private List<int> GetSelectedConnectionIds()
        {
            // Checked item values are read first; the comma-separated EditValue is the fallback
            // used when no item reports as checked.
            List<int> selectedIds = new List<int>();

            // First, try to get checked values from Properties
            var checkedValues = checkedComboEditConnections.Properties.GetItems().GetCheckedValues();
            if (checkedValues != null && checkedValues.Count > 0)
            {
                foreach (var item in checkedValues)
                {
                    // Values that cannot be resolved to an id are dropped without an error.
                    var connectionId = ExtractConnectionId(item);
                    if (connectionId.HasValue)
                    {
                        selectedIds.Add(connectionId.Value);
                    }
                }
            }
            else
            {
                // If no checked values in Properties, try to get from EditValue
                var editValue = checkedComboEditConnections.EditValue;
                if (editValue != null && !string.IsNullOrEmpty(editValue.ToString()))
                {
                    var editValueStr = editValue.ToString();
                    // Example: "3, 7,,x" splits to "3", " 7" and "x"; the empty entry is removed,
                    // trimming gives 3 and 7, and "x" is skipped.
                    var ids = editValueStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var idStr in ids)
                    {
                        if (int.TryParse(idStr.Trim(), out int connectionId))
                        {
                            selectedIds.Add(connectionId);
                        }
                    }
                }
            }

            return selectedIds;
        }

        /// <summary>
        /// Extracts connection ID from checked value
        /// </summary>
        /// <param name="value">Checked value</param>
        /// <returns>Connection ID or null</returns>
        private int? ExtractConnectionId(object value)
        {
            // Tried in order: int, SvmConnection, numeric text, then name matching; null if all
            // fail.
            if (value == null)
                return null;

            // Items added by the connection loaders store int values, so they resolve here.
            if (value is int intValue)
                return intValue;

            if (value is SvmConnection connection)
                return connection.ConnectionId;

            // Try to find by matching display value
            if (int.TryParse(value.ToString(), out int id))
                return id;

            // Look for connection by name pattern
            if (connections != null)
            {
                // Name fallback: the first connection whose name appears inside the text, or whose
                // name contains the first space-separated word of the text.
                var displayText = value.ToString();
                var matchedConnection = connections.FirstOrDefault(c => 
                    displayText.Contains(c.ConnectionName) || c.ConnectionName.Contains(displayText.Split(' ')[0]));
                
                if (matchedConnection != null)
                    return matchedConnection.ConnectionId;
            }

            return null;
        }

        private void treelistIntuneConnections_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            TreeList tl = sender as TreeList;

            // Get the selected Assignment group name
            if (tl != null && e.Node != null)
            {
                // Reads the first column of the focused node.
                object val = e.Node.GetValue(tl.Columns[0]);
                string assignmentGroupName = val.ToString();
            }
        }

        /// <summary>
        /// Shows the Intune assignments radio group and moves the lower controls down by
        /// ReplaceControlsLocationVerticalBy180.
        /// </summary>
        private void MoveAllControlsBelow()
        {
            radioGroupIntuneAssignments.Visible = true;
            groupControlNewPublish.Location = new Point(26, 222 + ReplaceControlsLocationVerticalBy180);
            lblPackageConfiguration.Location = new Point(29, 517 + ReplaceControlsLocationVerticalBy180);
            checkEditCustomNaming.Location = new Point(29, 557 + ReplaceControlsLocationVerticalBy180);
            btnSave.Location = new Point(543, 655 + ReplaceControlsLocationVerticalBy180);
            btnCancel.Location = new Point(661, 655 + ReplaceControlsLocationVerticalBy180);
            checkEditSilentParameters.Location = new Point(29, 599 + ReplaceControlsLocationVerticalBy180);
            textEditSilentParameters.Location = new Point(191, 598 + ReplaceControlsLocationVerticalBy180);
            btnUnsubscribe.Location = new Point(429, 654 + ReplaceControlsLocationVerticalBy180);
            radioGroupTrigger.Location = new Point(27, 418 + ReplaceControlsLocationVerticalBy180);
            radioGroupPublish.Location = new Point(26, 133 + ReplaceControlsLocationVerticalBy180);
        }

        /// <summary>
        /// Hides that radio group and puts the same controls back at the base coordinates that
        /// MoveAllControlsBelow adds 180 to.
        /// </summary>
        private void MoveAllControlsAbove()
        {
            radioGroupIntuneAssignments.Visible = false;
            groupControlNewPublish.Location = new Point(26, 222);
            lblPackageConfiguration.Location = new Point(29, 517);
            checkEditCustomNaming.Location = new Point(29, 557);
            btnSave.Location = new Point(543, 655);
            btnCancel.Location = new Point(661, 655);
            checkEditSilentParameters.Location = new Point(29, 599);
            textEditSilentParameters.Location = new Point(191, 598);
            btnUnsubscribe.Location = new Point(429, 654);
            radioGroupTrigger.Location = new Point(27, 418);
            radioGroupPublish.Location = new Point(26, 133);
        }

        /// <summary>
        /// Clears the shared holders before closing so edits made in the assignment or deployment
        /// dialogs do not carry over to the next form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ManageIntuneAssignmentsList.ClearAssignmentsList();
            ManageSCCMDeploymentsList.ClearDeploymentsList();
            Close();
        }

        /// <summary>
        /// Wired to the Publish group in the designer. Index 0 (always publish) disables the
        /// criteria group, since thresholds do not apply; index 1 enables it.
        /// </summary>
        private void radioGroupPublish_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            groupControlNewPublish.Enabled = radioGroupPublish.SelectedIndex == 0 ? false : true;
        }

        /// <summary>
        /// Same enable rule, driven by the Intune assignments radio group.
        /// </summary>
        private void radioGroupIntuneAssignments_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            groupControlNewPublish.Enabled = radioGroupIntuneAssignments.SelectedIndex == 0 ? false : true;
        }

        /// <summary>
        /// Only a successful response closes the dialog, shows the message and refreshes the parent
        /// grid; on failure the dialog stays open with its inputs as they were. The assignment and
        /// deployment lists are cleared only after a successful response.
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {

            // Vpm and Template use separate payload types but follow the same save steps.
            if (_patchViewType == PatchViewType.Vpm)
            {
                // The payload is built when the button is clicked, so it reflects the current
                // inputs and holders.
                var response = await _svmService.SaveSubscribedPatch<VpmSubscriptionPatchData>(_patchViewType, patchPublisherSettings, GetVpmSubscriptionData(),  _progress);
                if (response.IsSuccess)
                {
                    ManageIntuneAssignmentsList.ClearAssignmentsList();
                    ManageSCCMDeploymentsList.ClearDeploymentsList();
                    // The form closes before the message, and the parent grid reloads only after
                    // the message box is dismissed.
                    Close();
                    _messageBoxService.ShowInfo("Patch subscribed successfully", "Success");
                    // The parent must be a VendorPatchViewControl in the Vpm view, because the
                    // cast result is used directly.
                    await (_parent as VendorPatchViewControl).LoadVpmGrid("0");
                }
            }
            else
            {
                // Template path: SPS payload; after success the parent must be a
                // TemplatePatchViewControl.
                var response = await _svmService.SaveSubscribedPatch<SpsSubscriptionPatchData>(_patchViewType, patchPublisherSettings, GetSpsSubscriptionData(), _progress);
                if (response.IsSuccess)
                {
                    ManageIntuneAssignmentsList.ClearAssignmentsList();
                    ManageSCCMDeploymentsList.ClearDeploymentsList();
                    Close();
                    _messageBoxService.ShowInfo("Patch subscribed successfully", "Success");
                    (_parent as TemplatePatchViewControl).LoadViewData(patchPublisherSettings);
                }
            }
        }

        /// <summary>
        /// Builds the Vpm save payload from the current inputs and from both shared holders.
        /// </summary>
        private VpmSubscriptionPatchData GetVpmSubscriptionData()
        {
            // This reads the deployment and assignment lists without emptying them; btnSave_Click
            // clears them only after a successful save, so a retry still sends them.
            var vpmSubscriptionPatchData = new VpmSubscriptionPatchData();
            // Flags are sent as "true" or "false", while loaded records use "1".
            vpmSubscriptionPatchData.VpmSubscribePatchData.AlwaysTrigger = radioGroupPublish.SelectedIndex == 0 ? "true" : "false";
            // Convert.ToInt32 turns a null EditValue into 0 and throws on text that is not a
            // number.
            vpmSubscriptionPatchData.VpmSubscribePatchData.VulnerabilityCvss3Score = Convert.ToInt32(asLookUpEditSAID.EditValue);
            vpmSubscriptionPatchData.VpmSubscribePatchData.VulnerabilityThreatScore = Convert.ToInt32(asLookUpEditThreatScore.EditValue);
            vpmSubscriptionPatchData.VpmSubscribePatchData.ForceTrigger = radioGroupTrigger.SelectedIndex == 0 ? "true" : "false";
            vpmSubscriptionPatchData.VpmSubscribePatchData.VulnerabilityCriticality = Convert.ToInt32(asLookUpEditCriticality.EditValue);
            // Only checked items whose value resolves to an id are sent.
            foreach (var item in checkedComboEditConnections.Properties.GetItems().GetCheckedValues())
            {
                var connectionId = ExtractConnectionId(item);
                if (connectionId.HasValue)
                {
                    vpmSubscriptionPatchData.VpmSubscribePatchData.ConnectionIds.Add(connectionId.Value);
                }
            }
            // The product entry carries the product's own PatchedVersion; the Version set below
            // takes the typed text instead.
            vpmSubscriptionPatchData.VpmSubscribePatchData.VPMSubscriptionData.Add(new VPMSubscriptionData { VpmId = _productVpm.VpmId, ProductName = _productVpm.ProductName, Version = _productVpm.PatchedVersion });
            vpmSubscriptionPatchData.VpmSubscribePatchData.CustomNaming = checkEditCustomNaming.Checked ? "true" : "false";
            // Unchecked means an empty string is sent, whatever the box holds. The text is sent as
            // shown, after the HTML decoding done on load.
            vpmSubscriptionPatchData.VpmSubscribePatchData.SilentParam = checkEditSilentParameters.Checked ? textEditSilentParameters.Text : string.Empty;
            vpmSubscriptionPatchData.VpmSubscribePatchData.Version = textEditPatchedVersion.Text;
            vpmSubscriptionPatchData.VpmSubscribePatchData.IntuneAssignmentConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();
            vpmSubscriptionPatchData.VpmSubscribePatchData.SCCMDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
            return vpmSubscriptionPatchData;
        }

        /// <summary>
        /// Same as the Vpm payload, minus silent parameters; the template entry is built from
        /// _productTemplate.
        /// </summary>
        private SpsSubscriptionPatchData GetSpsSubscriptionData()
        {
            var spsSubscriptionPatchData = new SpsSubscriptionPatchData();
            spsSubscriptionPatchData.SpsSubscribePatchData.AlwaysTrigger = radioGroupPublish.SelectedIndex == 0 ? "true" : "false";
            spsSubscriptionPatchData.SpsSubscribePatchData.VulnerabilityCvss3Score = Convert.ToInt32(asLookUpEditSAID.EditValue);
            spsSubscriptionPatchData.SpsSubscribePatchData.VulnerabilityThreatScore = Convert.ToInt32(asLookUpEditThreatScore.EditValue);
            spsSubscriptionPatchData.SpsSubscribePatchData.ForceTrigger = radioGroupTrigger.SelectedIndex == 0 ? "true" : "false";
            spsSubscriptionPatchData.SpsSubscribePatchData.VulnerabilityCriticality = Convert.ToInt32(asLookUpEditCriticality.EditValue);
            foreach (var item in checkedComboEditConnections.Properties.GetItems().GetCheckedValues())
            {
                var connectionId = ExtractConnectionId(item);
                if (connectionId.HasValue)
                {
                    spsSubscriptionPatchData.SpsSubscribePatchData.ConnectionIds.Add(connectionId.Value);
                }
            }
            spsSubscriptionPatchData.SpsSubscribePatchData.SpsTemplateData.Add(new SpsTemplateData { TemplateId = _productTemplate.TemplateId, TemplateName = _productTemplate.ProductName, Version = _productTemplate.PatchedVersion});
            spsSubscriptionPatchData.SpsSubscribePatchData.CustomNaming = checkEditCustomNaming.Checked ? "true" : "false";
            spsSubscriptionPatchData.SpsSubscribePatchData.Version = textEditPatchedVersion.Text;
            spsSubscriptionPatchData.SpsSubscribePatchData.IntuneAssignmentConnections = ManageIntuneAssignmentsList.GetAllConnectionsAssignmentGroups();
            spsSubscriptionPatchData.SpsSubscribePatchData.SCCMDeployments = ManageSCCMDeploymentsList.GetAllDeployments();
            return spsSubscriptionPatchData;
        }

        /// <summary>
        /// Runs on every selection change that did not come from the code itself.
        /// </summary>
        private void checkedComboEditConnections_EditValueChanged(object sender, EventArgs e)
        {
            // Set while the code writes the saved selection, so loading never triggers validation.
            if (_isLoadingData)
                return;
                
            // Validate ConfigMgr vs other connections selection
            if (!ValidateConfigMgrExclusiveSelection())
            {
                return;
            }

            // Refreshes both Manage buttons and Save only after the selection passed validation.
            CheckIfIntuneConnectionIsSelected();
            CheckIfSCCMConnectionIsSelected();
            btnSave.Enabled = checkedComboEditConnections.Properties.GetItems().GetCheckedValues().Count > 0;
        }

        /// <summary>
        /// Opens a modal assignments dialog for the checked Intune connections; results come back
        /// through SaveIntuneAssignmentGroups.
        /// </summary>
        private void buttonManageIntuneAssignments_OnClick(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no item is checked.
                if (connections?.Count <= 0 || checkedComboEditConnections.Properties.GetItems().GetCheckedValues().Count <= 0)
                    return;

                var selectedConnectionIds = GetSelectedConnectionIds();
                // Only checked connections with the Intune marker are passed; with none, no dialog
                // opens.
                List<SvmConnection> intuneCollections = connections.Where(conn => 
                    conn.ConnectionName.Contains("( Intune )") && 
                    selectedConnectionIds.Contains(conn.ConnectionId)).ToList();

                if (intuneCollections.Count == 0)
                    return;

                // Only the Required action type is offered.
                List<ActionType> actionTypes = new List<ActionType>() { ActionType.Required };
                var productName = _patchViewType == PatchViewType.Vpm ? _productVpm.ProductName : _productTemplate.ProductName;

                // The callback writes into the shared holder, so assignments made here go into the
                // next save payload.
                Form subscriberIntuneAssignmentsForm = new IntuneAssignmentsForm(
                     intuneCollections, actionTypes, intuneConnectionsAssignmentsList,
                     messagePublisher, _messageBoxService, patchPublisherSettings, distributionService,
                     SaveIntuneAssignmentGroups, isIncludeExcludeVisible: false, displayFinishInsteadOfSave: false, packageName: productName);
                subscriberIntuneAssignmentsForm.StartPosition = FormStartPosition.CenterScreen;
                // Modal, so the callback finishes before this handler returns.
                subscriberIntuneAssignmentsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"buttonManageIntuneAssignments_OnClick - Error: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                // Errors are logged with the full exception and shown to the user; the
                // subscription form stays open.
                _messageBoxService.ShowError($"Failed to open Intune assignments: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Callback for IntuneAssignmentsForm: merges its result into the shared assignment holder
        /// that GetVpmSubscriptionData and GetSpsSubscriptionData read.
        /// </summary>
        public void SaveIntuneAssignmentGroups(List<Plugin.Core.DistributionSystem.Intune.IntuneAssignments> intuneAssignments)
        {
            ManageIntuneAssignmentsList.UpdateListWithIntuneAssignments(intuneAssignments);
        }

        /// <summary>
        /// Same flow as the Intune button, for checked ConfigMgr connections and
        /// SCCMDeploymentsSubscriptionForm.
        /// </summary>
        private void buttonManageSCCMDeployments_OnClick(object sender, EventArgs e)
        {
            try
            {
                if (connections?.Count <= 0 || checkedComboEditConnections.Properties.GetItems().GetCheckedValues().Count <= 0)
                    return;

                var selectedConnectionIds = GetSelectedConnectionIds();
                // Only checked connections with the ConfigMgr marker are passed; with none, no
                // dialog opens.
                List<SvmConnection> sccmCollections = connections.Where(conn => 
                    conn.ConnectionName.Contains("( ConfigMgr )") && 
                    selectedConnectionIds.Contains(conn.ConnectionId)).ToList();

                if (sccmCollections.Count == 0)
                    return;

                var productName = _patchViewType == PatchViewType.Vpm ? _productVpm.ProductName : _productTemplate.ProductName;

                Form subscriberSCCMDeploymentsForm = new SCCMDeploymentsSubscriptionForm(
                     sccmCollections, patchPublisherSettings, SaveSCCMDeploymentConfigurations, packageName: productName);
                subscriberSCCMDeploymentsForm.StartPosition = FormStartPosition.CenterScreen;
                subscriberSCCMDeploymentsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"buttonManageSCCMDeployments_OnClick - Error: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
                _messageBoxService.ShowError($"Failed to open SCCM deployments: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Callback for the deployments dialog: adds or updates entries in the shared deployment
        /// holder read by the save methods.
        /// </summary>
        public void SaveSCCMDeploymentConfigurations(List<Core.Model.SCCM.SCCMDeploymentModel> deployments)
        {
            // Save deployment configurations
            ManageSCCMDeploymentsList.AddOrUpdateDeploymentList(deployments);
        }

        /// <summary>
        /// Removes this product's subscription on the server, then closes the form and reloads the
        /// parent grid.
        /// </summary>
        private async void btnUnsubscribe_Click(object sender, EventArgs e)
        {
            PatchUnsubscriptionData patchUnsubscriptionData = null;
            switch (_patchViewType)
            {
                case PatchViewType.Vpm:
                    // Vpm unsubscribes by VpmId; Template sends TemplateId plus TemplateName.
                    patchUnsubscriptionData = new PatchUnsubscriptionData(_productVpm.VpmId, _patchViewType);
                    break;

                case PatchViewType.Template:
                    patchUnsubscriptionData = new PatchUnsubscriptionData(_productTemplate.TemplateId, _productTemplate.TemplateName, _patchViewType);
                    break;
            }

            var response = await _svmService.UnsubscribePatch(patchPublisherSettings, _progress, patchUnsubscriptionData);

            // On failure the form stays open and nothing changes.
            if (response.IsSuccess)
            {
                // The shared holders are not cleared here; the constructor of the next form clears
                // them.
                Close();

                _messageBoxService.ShowInfo("Patch unsubscribed successfully", "Success");

                // Reloads the parent view of the matching type, as after a save.
                switch (_patchViewType)
                {
                    case PatchViewType.Vpm:
                        await (_parent as VendorPatchViewControl).LoadVpmGrid("0");
                        break;

                    case PatchViewType.Template:
                        (_parent as TemplatePatchViewControl).LoadViewData(patchPublisherSettings);
                        break;
                }
            }
        }

        #region IView

        /// <summary>
        /// Empty body; loading goes through LoadVpmViewData and LoadSpsTemplateViewData instead.
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
        }

        #endregion IView
    }
}
