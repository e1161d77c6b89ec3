/*
 * Manages distribution system connections: a tree lists the connections saved in the tool
 * settings, and the right-hand panel hosts an editor control for one connection type. Focusing a
 * saved node, or choosing a type in the combo while creating a connection, builds an editor
 * through GetControlByType and installs it with SetPanelControl, which also makes it the current
 * view that save, test and delete work on. LoadViewData must run first, because it sets
 * toolSettings, which tree building and editor creation both read. A successful test saves the
 * settings, rebuilds the tree and restarts the daemon service. A delete asks the SVM service first
 * and, if that fails, offers to delete locally.
 */
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Controls.Core.ViewModels;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Controls.Core;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>
    /// Class for distribution system connections data binding and UI changes.
    /// </summary>
    public sealed partial class DistributionSystemsControl : XtraUserControl, IView
    {
        #region Private Members
        private readonly ILog logger;
        private readonly IPatchPublisherToolView patchPublisherToolView;
        /// <summary>
        /// The editor currently shown. It is set by SetPanelControl or LoadClientViewData and
        /// cleared after a delete. SaveViewData and ButtonTest_Click read it directly, so they
        /// expect an editor to be loaded.
        /// </summary>
        private IDistributionSystemView currentDistributionSystemView = null;
        private readonly IDistributionService distributionService;
        private readonly ISvmService svmService;
        private readonly IMessageBoxService messageBoxService;
        private readonly IMessagePublisher messagePublisher;
        /// <summary>
        /// Assigned only in LoadViewData and handed back to the main tool view when this control
        /// loses focus.
        /// </summary>
        private IPatchPublisherSettings toolSettings;
        private readonly ISettingsService settingsService;
        private readonly List<IntuneGroup> IntuneGroupsMasterList;
        private readonly string clientId;
        private readonly string tenantId;
        private readonly string clientSecret;
        private readonly string appCategory;
        /// <summary>
        /// True while the user is creating a connection (Add New, or no saved connections). The
        /// combo's change handler acts only while this is true, so combo selections made in code
        /// for a saved connection do not replace its editor.
        /// </summary>
        private bool isNewConnection;
        #endregion
        #region Public Members
        #region Constructor
        /// <summary>
        /// Constructor for DistributionSystemsControl
        /// </summary>
        public DistributionSystemsControl(IMessagePublisher messagePublisher, 
            IMessageBoxService messageBoxService,
            IDistributionService distributionService,
            ISvmService svmService,
            ILog logger,
            ISettingsService settingsService,
            IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            this.logger = logger;
            this.messagePublisher = messagePublisher;
            this.messageBoxService= messageBoxService;
            this.patchPublisherToolView = patchPublisherToolView;
            this.distributionService = distributionService;
            this.svmService = svmService;
            this.settingsService = settingsService;
            distributionSystemTreeList.OptionsView.ShowAutoFilterRow = false;
            distributionSystemTreeList.OptionsView.ShowCheckBoxes = false;
            distributionSystemTreeList.FocusedNodeChanged += DistributionSystemTreeList_OnFocusedNodeChanged;           
            barBtnAddNew.ItemClick += BarBtnAddNew_ItemClick;
            // Pushes the settings edited here back to the main tool view each time focus leaves
            // this control.
            Leave += (object sender, EventArgs args) =>
            {
                patchPublisherToolView.UpdateToolSettings(toolSettings);
            };
        }
        #endregion

        /// <summary>
        /// The control passed in must implement IDistributionSystemView, or the cast below throws.
        /// The toolbar dock controls are re-added after Clear because Clear removes them along with
        /// everything else in Panel2. The combo is then synced to the editor's type, and
        /// LoadClientViewData fills the editor from the selected tree node.
        /// </summary>
        private void SetPanelControl(Control control)
        { 
            // Here we have To Set the control index else it gues control overlapped
            splitDependencyContainerControl.Panel2.Controls.Clear();
            barManager.Form = splitDependencyContainerControl.Panel2;
            splitDependencyContainerControl.Panel2.Controls.Add(barDockControlLeft);
            splitDependencyContainerControl.Panel2.Controls.Add(barDockControlRight);
            splitDependencyContainerControl.Panel2.Controls.Add(barDockControlBottom);
            splitDependencyContainerControl.Panel2.Controls.Add(barDockControlTop);
            splitDependencyContainerControl.Panel2.Controls.Add(panelControlParent);
            // Only one editor sits in the main panel at a time; the previous one is removed first.
            panelControlMain.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panelControlMain.Controls.Add(control);
            this.currentDistributionSystemView = (IDistributionSystemView)control;
            comboEditDistributionType.SelectedItem =this.currentDistributionSystemView?.DistributionSystem.GetEnumDescription();
            LoadClientViewData();
        }

        #region IView Implementation

        /// <summary>
        /// The tree is built before the combo is refilled. Building the tree moves focus to the
        /// first saved connection, and that focus change can already load its editor. With no
        /// connections the combo is left at -1, so the final step selects the first type; in
        /// new-connection mode that selection builds an editor for it.
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
            this.toolSettings = settings;
            this.SetDistributionTreeData();
            comboEditDistributionType.Properties.Items.Clear();
            LoadDistributionSystemCombo();
            LoadClientViewData();
            if (comboEditDistributionType.SelectedIndex < 0)
            {
                comboEditDistributionType.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// With no connections saved yet, the editor is flagged as new before it writes its data,
        /// and then the whole settings object is persisted.
        /// </summary>
        public void SaveViewData()
        {           
            if (!toolSettings.IsAnyDistributionSystem())
            {
                currentDistributionSystemView.IsNewConnection = true;
            }
            currentDistributionSystemView.SaveViewData();
            settingsService.SaveSettings(toolSettings);            
        }

        /// <summary>
        /// When no distribution system is selected, the combo stays enabled so a type can be
        /// chosen. Otherwise the existing editor is reused, and one is built from the node's type
        /// only when none exists. The combo is then locked and the editor loads the selected
        /// connection by name.
        /// </summary>
        private void LoadClientViewData()
        {
            var selectedNode = distributionSystemTreeList.GetSelectedDistributionSystem();
            if (selectedNode == null)
            {
                comboEditDistributionType.Enabled = true;
                return;
            }
            currentDistributionSystemView = currentDistributionSystemView ?? selectedNode.DistributionType.GetControlByType(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView) as IDistributionSystemView;
            if (currentDistributionSystemView != null)
            {
                comboEditDistributionType.SelectedItem = currentDistributionSystemView?.DistributionSystem.GetEnumDescription();
                comboEditDistributionType.Enabled = false;
                currentDistributionSystemView?.LoadViewData(selectedNode.ConnectionName);
                currentDistributionSystemView.IsNewConnection = false;
            }
        }

        /// <summary>
        /// Public way to rebuild the tree from the current toolSettings.
        /// </summary>
        public void SetDataSource()
        {
            SetDistributionTreeData();
        }

        #endregion
        #endregion

        #region Private Method
        /// <summary>
        /// Sets distribution systems tree data.
        /// </summary>
        private void SetDistributionTreeData()
        {
            // Child nodes are numbered from 1 in the sorted order, so three saved connections get
            // 1, 2 and 3 under the root.
            var distributionSystemsTreeView = new DistributionSystemsTreeView();
            var treeNodes = distributionSystemsTreeView.GetDistributionRoot();

            if (toolSettings.DistributionSystems?.Count > 0)
            {
                int child = 1;
                var distributionSystems = toolSettings.DistributionSystems.OrderBy(x => x.DistributionType);
                foreach (var distributionSystem in distributionSystems)
                {
                    treeNodes.Add(new ASTreeListView(child++, 0, distributionSystem.ConnectionName, distributionSystem, true));
                }
            }
            else
            {
                // A null connection list also lands here, because a null?.Count > 0 evaluates to
                // false.
                isNewConnection = true;
                comboEditDistributionType.SelectedIndex = -1;
            }

            // Attached List As TreeList DataSource to bind treelist Data
            distributionSystemTreeList.DataSource = treeNodes;

            // SolutionsTreeList Property
            distributionSystemTreeList.Columns["Checked"].Visible = false;
            distributionSystemTreeList.Columns["Data"].Visible = false;
            distributionSystemTreeList.ExpandAll();
            LoadDependencyTreeNodeImage();
            // Focuses the first connection, or the root if there are none. When this moves the
            // focus, FocusedNodeChanged fires and loads that connection's editor.
            distributionSystemTreeList.FocusedNode = distributionSystemTreeList.Nodes[0].Nodes.Any() ? distributionSystemTreeList.Nodes[0].Nodes[0] : distributionSystemTreeList.Nodes[0];
        }

        private void LoadDependencyTreeNodeImage()
        {
            // The root gets the "desktop" icon, and each child gets an icon chosen without an
            // explicit key.
            distributionSystemTreeList.Nodes[0].SetTreeNodeIconByKey(treeImageCollection, "desktop");

            foreach (TreeListNode node in distributionSystemTreeList.Nodes[0].Nodes)
            {
                node.SetTreeNodeIconByKey(treeImageCollection);
            }
        }

        /// <summary>
        /// This method is use to add new distribution system connection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarBtnAddNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clearing the combo first means the later SelectedItem assignment counts as a change.
            // With isNewConnection now true, re-selecting the current editor's type builds a
            // fresh, empty editor of that type; if no editor exists, the selection stays at -1.
            comboEditDistributionType.SelectedIndex = -1;
            distributionSystemTreeList.FocusedNode = distributionSystemTreeList.Nodes[0];
            comboEditDistributionType.Enabled = isNewConnection = true;
            comboEditDistributionType.SelectedItem = currentDistributionSystemView?.DistributionSystem.GetEnumDescription();
        }

        private async void ButtonTest_Click(object sender, EventArgs e)
        {
            // Read before validation and testing, so TestConnection receives the name the editor
            // held when the click started.
            string oldName = currentDistributionSystemView.ConnectionName;

            patchPublisherToolView.HandleButtonStatus(ViewStatus.InProgress);
            patchPublisherToolView.SetProcessingStatus();
            // Progress<T> captures the UI synchronization context here, so restart progress
            // reaches messagePublisher on the UI thread.
            Progress<ProgressData> progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);

            // This early exit restores the ready status and button state itself, because it skips
            // the restore at the end of the method.
            if (!currentDistributionSystemView.IsValidConnectionDetails())
            {
                messagePublisher.ReportError("Connection name cannot be empty!");
                patchPublisherToolView.SetReadyStatus();
                patchPublisherToolView.HandleButtonStatus(ViewStatus.Completed);
                return;
            }
            try
            {
                // Saving, refreshing and restarting happen only when the test returns true. A
                // false result or an exception still ends with the status restored below.
                var testResponse = await currentDistributionSystemView.TestConnection(oldName, currentDistributionSystemView.AssignmentGroupIds);
                if (testResponse.Data)
                {
                    SaveViewData();
                    RefreshTree();
                    await this.svmService.RestartDaemonService(progress);
                }
            }
            catch (Exception ex)
            {
                this.logger.LogException(ex);
                messagePublisher.ReportError(ex.Message);
            }
            patchPublisherToolView.SetReadyStatus();
            patchPublisherToolView.HandleButtonStatus(ViewStatus.Completed);
        }

        private void ComboEditDistributionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores a cleared selection (-1) and ignores changes made while showing a saved
            // connection.
            if (comboEditDistributionType.SelectedIndex < 0 || !isNewConnection)
                return;

            Control control = comboEditDistributionType.SelectedItem.ToString().GetEnumFromDescription(DistributionSystemType.Intune).GetControlByType(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
            SetPanelControl(control);
            currentDistributionSystemView.IsNewConnection = true;
        }

        private void DistributionSystemTreeList_OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Only a node whose Data is null returns here; a non-null Data of another type makes
            // the cast throw.
            var treeListView = distributionSystemTreeList.GetFocusedRow() as ASTreeListView;

            var focusedNode = (IDistributionSystem)treeListView?.Data;

            if (focusedNode == null)
                return;

            // The flag must be cleared before SetPanelControl: that method sets the combo's
            // SelectedItem, and with the flag false the combo handler returns instead of replacing
            // the editor just installed.
            comboEditDistributionType.Enabled = isNewConnection = false;

            Control control = focusedNode.DistributionType.GetControlByType(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
            SetPanelControl(control);
            currentDistributionSystemView.IsNewConnection = false;
        }

        private async void BarButtonDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            var result = messageBoxService.ShowQuestion("Do you want to delete the connection?", "Confirmation");
            if (result != DialogResult.Yes)
                return;

            try
            {
                patchPublisherToolView.SetProcessingStatus();
                // The editor writes its data before the delete, so the name used below is the one
                // the editor holds.
                currentDistributionSystemView?.SaveViewData();
                // The second question is asked only when the SVM delete returns false. If
                // DeleteConnection throws, the local delete is skipped and the error dialog is
                // shown instead.
                bool deleteAllowedInSvm = await DeleteConnection() || messageBoxService.ShowQuestion("Unable to delete from SVM Server. Do you want to still want delete the connection locally?", "Confirmation") == DialogResult.Yes;
                if (deleteAllowedInSvm)
                {
                    // Clearing the current view makes LoadClientViewData build a new editor. After
                    // the tree is rebuilt, the combo is reset to the first type.
                    toolSettings.RemoveDistributionSystemByName(currentDistributionSystemView?.ConnectionName);
                    currentDistributionSystemView = null;
                    RefreshTree();
                    comboEditDistributionType.Enabled = true;
                    comboEditDistributionType.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                this.logger.LogException(ex);
                messageBoxService.ShowError("Unable to delete connection. Try again!", "Error");
            } 

            patchPublisherToolView.SetReadyStatus();
        }

        private void RefreshTree()
        {
            this.SetDistributionTreeData();
        }

        /// <summary>
        /// Each enum value is added under its ToString name, and only the descriptions are shown.
        /// Index 0 is the default type chosen by LoadViewData and after a delete.
        /// </summary>
        private void LoadDistributionSystemCombo()
        {
            var dictionary = new Dictionary<string, string>();
            foreach (var status in Enum.GetValues(typeof(DistributionSystemType)))
            {
                dictionary.Add(status.ToString(), ((DistributionSystemType)status).GetEnumDescription());
            }

            comboEditDistributionType.Properties.Items.AddRange(dictionary.Values);
        }

        /// <summary>
        /// Sends a Delete request carrying the current editor's connection name and type, along
        /// with the settings and a progress reporter. On failure, the error message (which may be
        /// null) is logged and published. The result flag is returned so the caller can offer a
        /// local-only delete.
        /// </summary>
        private async Task<bool> DeleteConnection()
        {
            Progress<ProgressData> progress = new Progress<ProgressData>(this.messagePublisher.ReportProgress);
            var deleteConnectionResponse = await svmService.DeleteDistributionConnectionFromSvm(
                     new ConnectionRequestContext
                     {
                         Data = new ConnectionRequestData(
                         currentDistributionSystemView.ConnectionName,
                         clientId,
                         clientSecret,
                         tenantId,
                         appCategory,
                         currentDistributionSystemView.DistributionSystem,
                         IntuneGroupsMasterList,
                         string.Empty,
                         0),
                         ActionType = SvmConnectionActionType.Delete
                     },
                     this.toolSettings,
                     progress);
            if (!deleteConnectionResponse.Data)
            {
                this.logger.Info(deleteConnectionResponse.Error?.Message);
                this.messagePublisher.ReportProgress(deleteConnectionResponse.Error?.Message);
            }
            return deleteConnectionResponse.Data;
        }
    }   
    #endregion
}
