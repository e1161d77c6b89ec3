/*
 * Edits one WSUS distribution-system connection in a DevExpress/WinForms user control.
 * LoadViewData copies saved settings into the fields. TestConnection and the Load Groups button
 * pass the current field values to the distribution service. SaveViewData writes the fields back
 * into the settings object. The wsusTargetGroups set of group id strings links the pieces: it is
 * filled from saved settings, kept in step with the tree's check boxes, and copied to TargetGroups
 * on save. Both server calls first confirm that the WSUS administration API assembly exists
 * locally.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Commands;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.ViewModels;
using Microsoft.UpdateServices.Administration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.Wsus
{
    /// <summary>
    /// Hosts the connection form and implements IDistributionSystemView, so the surrounding tool
    /// can load, test and save the connection through that interface.
    /// </summary>
    public class WsusControl : DevExpress.XtraEditors.XtraUserControl, IDistributionSystemView
    {
        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }
        public bool IsNewConnection { get; set; }
        /// <summary>
        /// Set by a successful TestConnection and cleared when a new connection is saved.
        /// </summary>
        public bool IsControlDirty { get; set; }
        public DistributionSystemType DistributionSystem => DistributionSystemType.Wsus;
        public string AssignmentGroupIds { get; set; }


        /// <summary>
        /// Managed copy of the Win32 TVITEM layout, passed by reference to SendMessage so a single
        /// tree node's state image can be changed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
        /// <summary>
        /// Id strings of the checked target groups. The set outlives tree rebuilds, which lets Load
        /// Groups re-check the saved groups on the freshly fetched tree.
        /// </summary>
        private HashSet<string> wsusTargetGroups;

        private readonly IMessagePublisher messagePublisher;
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings toolSettings;
        private const int TVIF_STATE = 0x8;
        /// <summary>
        /// The state image index sits in bits 12 to 15 of the item state, so this mask selects only
        /// that index.
        /// </summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TV_FIRST = 0x1100;
        /// <summary>
        /// 0x1100 + 63 = 0x113F, the Unicode set-item message, which matches CharSet.Auto on
        /// TVITEM.
        /// </summary>
        private const int TVM_SETITEM = TV_FIRST + 63;

        /// <summary>
        /// Refilled on every CheckRSATinstallation call with the full paths of the DLLs in
        /// WsusPath.
        /// </summary>
        private static HashSet<string> _wsusAssemblies;
        private static readonly string WsusPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Update Services", "Api");
        private const string RSATNotInstalledMessage = "The setup requires the Windows Server Update Services (WSUS) Administration Console to be installed to work.";
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);
        private const string DllFormat = ".dll";
        private WsusDistributionSystem wsusDistributionSystem;

        public WsusControl(IMessagePublisher messagePublisher, IDistributionService distributionService, IPatchPublisherSettings toolSettings, IPatchPublisherToolView patchPublisherToolView)
        {
            InitializeComponent();
            this.messagePublisher = messagePublisher;
            this.distributionService = distributionService;
            this.toolSettings = toolSettings;
            this.PatchPublisherToolView = patchPublisherToolView;
            // Dock is set to None so the tree keeps the designer's location and size.
            treeAutoDeployGroups.Dock = DockStyle.None;
        }

        public bool IsValidConnectionDetails()
        {
            // Only the connection name is required here. The port text is parsed later, by
            // TestConnection and SaveViewData.
            return !string.IsNullOrEmpty(textEditConnectionName.Text);
        }

        public void LoadViewData(string connectionName)
        {
            ConnectionName = connectionName;
            // If nothing is stored under this name, the method returns and the fields keep their
            // current contents.
            wsusDistributionSystem = toolSettings.GetDistributionSystem<WsusDistributionSystem>(ConnectionName);
            if (wsusDistributionSystem == null)
            {
                return;
            }
            textEditConnectionName.Text = string.IsNullOrEmpty(wsusDistributionSystem.ConnectionName) ? "WSUS Connection 1" : wsusDistributionSystem.ConnectionName;
            // Server, SSL and port are loaded as a group, and only when a server was saved.
            if (wsusDistributionSystem.Server != null)
            {
                textEditServer.Text = wsusDistributionSystem.Server;
                checkEditUseSSL.Checked = wsusDistributionSystem.UseSecureConnection;
                textEditPort.Text = wsusDistributionSystem.Port.ToString();
            }
            if (wsusDistributionSystem.TargetGroups != null)
            {
                wsusTargetGroups = new HashSet<string>(wsusDistributionSystem.TargetGroups);
            }
            // Until groups are fetched, the tree shows only the "Computers" root without check
            // boxes.
            treeAutoDeployGroups.CheckBoxes = false;
            PopulateTree();
            checkEditCleanupPackageFiles.Checked = wsusDistributionSystem.PackageFileCleanup;
            checkEditSignPackages.Checked = wsusDistributionSystem.ExternalSigning;
        }

        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {
            try
            {
                // Without the administration API nothing is sent to the server. The user sees the
                // missing-console message, and false is returned with no Error.
                if (!CheckRSATinstallation())
                {
                    return new Response<bool>(false);
                }
                messagePublisher.ReportProgress("Attempting to connect to Wsus server.");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                // The test uses the unsaved field values. Non-numeric port text makes
                // Convert.ToInt32 throw, which the catch below turns into a false response.
                var result = await distributionService.TestConnection(
                    new DistributionSystemTestConnectionContext(
                        new WsusDistributionSystem(textEditConnectionName.Text, textEditServer.Text, checkEditUseSSL.Checked, Convert.ToInt32(textEditPort.Text))
                        {
                            ExternalSigning = checkEditSignPackages.Checked
                        }, IsNewConnection, oldConnectionName), toolSettings, Logger.Log, progress);
                if (result.Data)
                {
                    IsControlDirty = true;
                    messagePublisher.ReportProgress("Test connection successful.");

                }
                else
                {
                    messagePublisher.ReportProgress("ERROR: Unable to connect to WSUS server. " + result.Error?.Message);
                }
                return result;
            }
            catch (Exception ex)
            {
                messagePublisher.ReportProgress("ERROR: Unable to connect to WSUS. " + ex.Message);
                return new Response<bool>(false) { Error = new Error() { Exception = ex } };
            }
        }

        public void SaveViewData()
        {
            if (string.IsNullOrEmpty(textEditConnectionName.Text))
            {
                Logging.Logging.Logger.Error("Couldn't save. Connection name cannot be empty!");
                return;
            }
            // A new connection gets a fresh object. Otherwise the stored object for the current
            // ConnectionName is fetched and its properties are overwritten below.
            wsusDistributionSystem = IsNewConnection ? new WsusDistributionSystem() : toolSettings.GetDistributionSystem<WsusDistributionSystem>(ConnectionName);
            if (!string.IsNullOrEmpty(textEditPort.Text))
            {
                UriBuilder uriBuilder = new UriBuilder(checkEditUseSSL.Checked ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, textEditServer.Text, int.Parse(textEditPort.Text));
                wsusDistributionSystem.Server = uriBuilder.Uri.Host;
                wsusDistributionSystem.Port = int.Parse(textEditPort.Text);
            }
            // TargetGroups is cleared first, so an empty or missing set is saved as null rather
            // than as an empty array.
            wsusDistributionSystem.TargetGroups = null;
            if (wsusTargetGroups != null && wsusTargetGroups.Any())
            {
                wsusDistributionSystem.TargetGroups = new string[wsusTargetGroups.Count()];
                wsusTargetGroups.CopyTo(wsusDistributionSystem.TargetGroups);
            }
            wsusDistributionSystem.ConnectionName = textEditConnectionName.Text;
            wsusDistributionSystem.PackageFileCleanup = checkEditCleanupPackageFiles.Checked;
            wsusDistributionSystem.ExternalSigning = checkEditSignPackages.Checked;
            wsusDistributionSystem.UseSecureConnection = checkEditUseSSL.Checked;
            if (IsNewConnection)
            {
                // Only new connections are registered with the settings. Clearing both flags makes
                // later saves follow the existing-connection branch.
                toolSettings.AddNewDistributionSystem(wsusDistributionSystem);
                IsNewConnection = IsControlDirty = false;
            }
            // The name is updated last, so later lookups use the name that was just saved.
            ConnectionName = textEditConnectionName.Text;
        }
        private async void buttonLoadGroups_Click(object sender, EventArgs e)
        {
            if (!CheckRSATinstallation()) return;
            // The processing and ready status calls bracket the fetch. SetReadyStatus runs after
            // the try/catch, so it is reached even when the fetch throws.
            PatchPublisherToolView.SetProcessingStatus();
            try
            {
                var childTargetGroup = await GetTargetGroups();
                if (childTargetGroup.IsSuccess)
                {
                    var treeNode = PopulateTree(childTargetGroup.Data);
                    // Re-checks the remembered group ids. Each programmatic check raises
                    // AfterCheck, which adds the same id to the set again, and the HashSet ignores
                    // the duplicate.
                    CheckTreeItem(wsusTargetGroups, treeNode);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
            }
            PatchPublisherToolView.SetReadyStatus();
        }

        /// <summary>
        /// Returns the group object that becomes the top tree entry, built from the current field
        /// values. Errors are reported to the progress log rather than thrown.
        /// </summary>
        private async Task<Response<IComputerTargetGroup>> GetTargetGroups()
        {
            try
            {
                messagePublisher.ReportProgress("Fetching assignment groups from Wsus server. This might take a while...");
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                var childTargetGroup = await distributionService.GetWsusTargetGroups(new DistributionSystemContext(new WsusDistributionSystem(textEditConnectionName.Text, textEditServer.Text, checkEditUseSSL.Checked, Convert.ToInt32(textEditPort.Text))), Logger.Log, progress);
                if (childTargetGroup.IsSuccess)
                {
                    messagePublisher.ReportProgress("Test connection successful.");
                }
                else
                {
                    messagePublisher.ReportProgress("ERROR: Unable to connect to WSUS server. " + childTargetGroup.Error.Message);
                    Logging.Logging.Logger.Error(childTargetGroup.Error.Message);
                }
                // This message is reported on failure as well as on success.
                messagePublisher.ReportProgress("Fetched assignment groups from WSUS server.");
                return childTargetGroup;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress("ERROR: Unable to connect to WSUS. " + ex.Message);
                return new Response<IComputerTargetGroup>(null) { Error = new Error() { Exception = ex } };
            }
        }

        /// <summary>
        /// Looks for Microsoft.UpdateServices.Administration.dll under Program Files\Update
        /// Services\Api. The set holds the full paths from EnumerateFiles, so the check is a string
        /// match against the combined path using the set's default comparer. On failure, the button
        /// and status calls show the message and then restore the ready state.
        /// </summary>
        private bool CheckRSATinstallation()
        {
            if (Directory.Exists(WsusPath))
            {
                _wsusAssemblies = new HashSet<string>(Directory.EnumerateFiles(WsusPath, $"*{DllFormat}"));
                var filePath = Path.Combine(WsusPath, $"Microsoft.UpdateServices.Administration{DllFormat}");
                if (_wsusAssemblies.Contains(filePath))
                {
                    return true;
                }
            }
            PatchPublisherToolView.HandleButtonStatus(ViewStatus.InProgress);
            PatchPublisherToolView.SetProcessingStatus();
            messagePublisher.ReportProgress(RSATNotInstalledMessage);
            PatchPublisherToolView.SetReadyStatus();
            PatchPublisherToolView.HandleButtonStatus(ViewStatus.Completed);
            return false;
        }

        private void treeAutoDeployGroups_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // When the Load Groups button is disabled, checks change only the tree and leave the
            // saved selection alone.
            if (!buttonLoadGroups.Enabled) return;
            var treeItem = (IComputerTargetGroup)e.Node.Tag;
            // The "Computers" root has no Tag, so it is never recorded.
            if (treeItem == null) return;
            if (e.Node.Checked)
            {
                wsusTargetGroups = wsusTargetGroups ?? new HashSet<string>();
                wsusTargetGroups.Add(treeItem.Id.ToString());
                if (treeItem.Id == ComputerTargetGroupId.AllComputers)
                {
                    // Checking the all-computers group checks every node below it. Each of those
                    // checks re-enters this handler, so every descendant id is added too.
                    // Unchecking it clears the descendants the same way.
                    CheckTreeItem(null, e.Node, true);
                }
            }
            else
            {
                wsusTargetGroups.Remove(treeItem.Id.ToString());
                if (treeItem.Id == ComputerTargetGroupId.AllComputers)
                {
                    CheckTreeItem(null, e.Node, true, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Check boxes are switched on only when a group is
        /// supplied. The "Computers" root has its check box hidden, the group hierarchy is attached
        /// beneath it, and the root is returned for CheckTreeItem.
        /// </summary>
        private TreeNode PopulateTree(IComputerTargetGroup computerGroup = null)
        {
            treeAutoDeployGroups.Nodes.Clear();
            if(computerGroup != null)
            {
                treeAutoDeployGroups.CheckBoxes = true;
            }
            TreeNode ParentNode = treeAutoDeployGroups.Nodes.Add("Computers");
            HideCheckBox(treeAutoDeployGroups, ParentNode);
            PopulateTree(computerGroup, ParentNode);
            ParentNode.ExpandAll();
            return ParentNode;
        }

        /// <summary>
        /// Depth-first: one node per group, tagged with its group object, followed by one recursive
        /// call for each child group. A null group adds nothing.
        /// </summary>
        private void PopulateTree(IComputerTargetGroup computerGroup, TreeNode tParentNode)
        {
            if (computerGroup != null)
            {
                TreeNode tTreeNode = tParentNode.Nodes.Add(computerGroup.Name);
                tTreeNode.Tag = computerGroup;
                foreach (IComputerTargetGroup computerGroupItem in computerGroup.GetChildTargetGroups())
                {
                    PopulateTree(computerGroupItem, tTreeNode);
                }
            }
        }

        private const string DataPrivacyUrl = "https://www.vendor.example/legal/privacy-policy.html";
        private IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit textEditServer;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit textEditPort;
        private DevExpress.XtraEditors.CheckEdit checkEditUseSSL;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit checkEditCleanupPackageFiles;
        private DevExpress.XtraEditors.CheckEdit checkEditSignPackages;
        private DevExpress.XtraEditors.SimpleButton buttonLoadGroups;
        private DevExpress.XtraEditors.TextEdit textEditConnectionName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private TreeView treeAutoDeployGroups;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides placing the controls, it wires the Load Groups click and the
        /// tree's AfterCheck handler. BeginInit/EndInit bracket the editor property setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEditServer = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditPort = new DevExpress.XtraEditors.TextEdit();
            this.checkEditUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.checkEditCleanupPackageFiles = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSignPackages = new DevExpress.XtraEditors.CheckEdit();
            this.buttonLoadGroups = new DevExpress.XtraEditors.SimpleButton();
            this.textEditConnectionName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.treeAutoDeployGroups = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.textEditServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCleanupPackageFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSignPackages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(36, 346);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(604, 16);
            this.labelControl4.TabIndex = 32;
            this.labelControl4.Text = "Welrotec SVM Patch Automation will connect to the WSUS server under the running Win" +
    "dows user context.";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(36, 114);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 16);
            this.labelControl2.TabIndex = 31;
            this.labelControl2.Text = "Port*:";
            // 
            // textEditServer
            // 
            this.textEditServer.Location = new System.Drawing.Point(196, 61);
            this.textEditServer.Name = "textEditServer";
            this.textEditServer.Size = new System.Drawing.Size(493, 22);
            this.textEditServer.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(36, 64);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(51, 16);
            this.labelControl1.TabIndex = 29;
            this.labelControl1.Text = "Server*:";
            // 
            // textEditPort
            // 
            this.textEditPort.Location = new System.Drawing.Point(196, 111);
            this.textEditPort.Name = "textEditPort";
            this.textEditPort.Size = new System.Drawing.Size(101, 22);
            this.textEditPort.TabIndex = 3;
            // 
            // checkEditUseSSL
            // 
            this.checkEditUseSSL.Location = new System.Drawing.Point(323, 111);
            this.checkEditUseSSL.Name = "checkEditUseSSL";
            this.checkEditUseSSL.Properties.Caption = "Use SSL";
            this.checkEditUseSSL.Size = new System.Drawing.Size(94, 24);
            this.checkEditUseSSL.TabIndex = 4;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(36, 165);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(130, 16);
            this.labelControl5.TabIndex = 43;
            this.labelControl5.Text = "Groups to auto deploy:";
            // 
            // checkEditCleanupPackageFiles
            // 
            this.checkEditCleanupPackageFiles.Location = new System.Drawing.Point(196, 286);
            this.checkEditCleanupPackageFiles.Name = "checkEditCleanupPackageFiles";
            this.checkEditCleanupPackageFiles.Properties.Caption = "Cleanup package files on WSUS when removing old patch";
            this.checkEditCleanupPackageFiles.Size = new System.Drawing.Size(363, 24);
            this.checkEditCleanupPackageFiles.TabIndex = 6;
            // 
            // checkEditSignPackages
            // 
            this.checkEditSignPackages.Location = new System.Drawing.Point(196, 316);
            this.checkEditSignPackages.Name = "checkEditSignPackages";
            this.checkEditSignPackages.Properties.Caption = "Sign packages manually";
            this.checkEditSignPackages.Size = new System.Drawing.Size(482, 24);
            this.checkEditSignPackages.TabIndex = 7;
            // 
            // buttonLoadGroups
            // 
            this.buttonLoadGroups.Location = new System.Drawing.Point(595, 165);
            this.buttonLoadGroups.Name = "buttonLoadGroups";
            this.buttonLoadGroups.Size = new System.Drawing.Size(94, 29);
            this.buttonLoadGroups.TabIndex = 8;
            this.buttonLoadGroups.Text = "Load Groups";
            this.buttonLoadGroups.Click += new System.EventHandler(this.buttonLoadGroups_Click);
            // 
            // textEditConnectionName
            // 
            this.textEditConnectionName.Location = new System.Drawing.Point(196, 11);
            this.textEditConnectionName.Name = "textEditConnectionName";
            this.textEditConnectionName.Size = new System.Drawing.Size(493, 22);
            this.textEditConnectionName.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(36, 14);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(113, 16);
            this.labelControl3.TabIndex = 48;
            this.labelControl3.Text = "Connection Name*:";
            // 
            // treeAutoDeployGroups
            // 
            this.treeAutoDeployGroups.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeAutoDeployGroups.CheckBoxes = true;
            this.treeAutoDeployGroups.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeAutoDeployGroups.Location = new System.Drawing.Point(196, 165);
            this.treeAutoDeployGroups.Name = "treeAutoDeployGroups";
            this.treeAutoDeployGroups.Size = new System.Drawing.Size(363, 115);
            this.treeAutoDeployGroups.TabIndex = 49;
            this.treeAutoDeployGroups.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeAutoDeployGroups_AfterCheck);
            // 
            // WsusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.treeAutoDeployGroups);
            this.Controls.Add(this.textEditConnectionName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.buttonLoadGroups);
            this.Controls.Add(this.checkEditSignPackages);
            this.Controls.Add(this.checkEditCleanupPackageFiles);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.checkEditUseSSL);
            this.Controls.Add(this.textEditPort);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEditServer);
            this.Controls.Add(this.labelControl1);
            this.Name = "WsusControl";
            this.Size = new System.Drawing.Size(717, 386);
            ((System.ComponentModel.ISupportInitialize)(this.textEditServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCleanupPackageFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSignPackages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditConnectionName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Sets the node's state image index to 0 through TVM_SETITEM, which removes that node's
        /// check box image while the others keep theirs.
        /// </summary>
        private void HideCheckBox(TreeView tvw, TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }

        /// <summary>
        /// Walks every node below ParentNode, but not ParentNode itself. With selectAll, each node
        /// is set to bChecked. Otherwise only nodes whose group id is in selectItems are checked,
        /// and no node is unchecked. The cast assumes each node below the root carries a group Tag,
        /// which PopulateTree guarantees.
        /// </summary>
        private void CheckTreeItem(HashSet<string> selectItems, TreeNode ParentNode, bool selectAll = false, bool bChecked = true)
        {
            foreach (TreeNode treeItem in ParentNode.Nodes)
            {
                IComputerTargetGroup treeLocation = (IComputerTargetGroup)treeItem.Tag;
                if (selectAll || (selectItems != null && selectItems.Contains(treeLocation.Id.ToString())))
                {
                    treeItem.Checked = bChecked;
                }
                CheckTreeItem(selectItems, treeItem, selectAll, bChecked);
            }
        }
    }
}
