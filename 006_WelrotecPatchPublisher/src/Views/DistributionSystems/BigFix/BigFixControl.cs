/*
 * Edits one distribution-system connection: its name, server address, user name, password and a
 * switch that logs what package installer scripts do. LoadViewData copies the stored entry for a
 * connection name from the shared tool settings into the fields. SaveViewData builds a fresh entry
 * from the fields and adds it to those settings, first removing the old entry when the connection
 * already exists. TestConnection sends a fresh entry built the same way to the distribution
 * service and reports its progress through the message publisher. ConnectionName and
 * IsNewConnection carry the state between these calls and are updated after each save.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Views.DistributionSystems.BigFix
{
    /// <summary>A BigFix connection's settings: its name, the BigFix server's address and the operator's credentials.</summary>
    public class BigFixControl : XtraUserControl, IDistributionSystemView
    {
        private readonly IMessagePublisher messagePublisher;
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings toolSettings;
        private readonly TextEdit textEditConnectionName;
        private readonly TextEdit textEditUrl;
        private readonly TextEdit textEditUsername;
        private readonly TextEdit textEditPassword;
        private readonly CheckEdit checkEditSpsPkgLogging;
        /// <summary>
        /// Holds the entry last loaded or saved; it stays null when no stored entry matches the
        /// name.
        /// </summary>
        private BigFixDistributionSystem bigFixSettings;

        public BigFixControl(IMessagePublisher messagePublisher, IDistributionService distributionService, IPatchPublisherSettings toolSettings, IPatchPublisherToolView patchPublisherToolView)
        {
            this.messagePublisher = messagePublisher;
            this.distributionService = distributionService;
            this.toolSettings = toolSettings;
            PatchPublisherToolView = patchPublisherToolView;
            Name = "BigFixControl";

            // The fields sit 32 pixels apart (30, 62, 94, 126), and the check box follows at 158.
            var group = new GroupControl { Name = "groupControlBigFix", Text = "BigFix", Dock = DockStyle.Top, Height = 200 };
            textEditConnectionName = AddField(group, "Connection name:", "textEditConnectionName", 30);
            textEditUrl = AddField(group, "Server (https://host:52311):", "textEditUrl", 62);
            textEditUsername = AddField(group, "User name:", "textEditUsername", 94);
            textEditPassword = AddField(group, "Password:", "textEditPassword", 126);
            textEditPassword.Properties.UseSystemPasswordChar = true;
            checkEditSpsPkgLogging = new CheckEdit { Name = "checkEditSpsPkgLogging", Location = new Point(200, 158), Size = new Size(400, 22) };
            checkEditSpsPkgLogging.Properties.Caption = "Log what the packages' installer scripts do";
            group.Controls.Add(checkEditSpsPkgLogging);
            Controls.Add(group);
        }

        public IPatchPublisherToolView PatchPublisherToolView { get; }

        public string ConnectionName { get; set; }

        public bool IsNewConnection { get; set; }

        public string AssignmentGroupIds { get; set; }

        public DistributionSystemType DistributionSystem => DistributionSystemType.BigFix;

        /// <summary>
        /// Only the connection name is required; the address and credentials may be left empty.
        /// </summary>
        public bool IsValidConnectionDetails() => !string.IsNullOrEmpty(textEditConnectionName.Text);

        public void LoadViewData(string connectionName)
        {
            ConnectionName = connectionName;
            // When no entry is stored under this name, as for a new connection, the method returns
            // and the fields keep their current text.
            bigFixSettings = toolSettings.GetDistributionSystem<BigFixDistributionSystem>(ConnectionName);
            if (bigFixSettings == null)
                return;
            textEditConnectionName.Text = bigFixSettings.ConnectionName;
            textEditUrl.Text = bigFixSettings.ServerUrl?.ToString();
            textEditUsername.Text = bigFixSettings.Credential?.Username;
            textEditPassword.Text = bigFixSettings.Credential?.Password;
            checkEditSpsPkgLogging.Checked = bigFixSettings.SpsPkgLogging;
        }

        public void SaveViewData()
        {
            if (!IsValidConnectionDetails())
            {
                Logging.Logging.Logger.Error("Couldn't save. Connection name cannot be empty!");
                return;
            }

            // The entry is built from the current field text rather than from bigFixSettings, so
            // edits not yet saved are included.
            var edited = CreateDistributionSystemData();
            if (!IsNewConnection)
            {
                // Replaces the stored entry, so a renamed connection does not stand twice.
                var oldItem = toolSettings.GetDistributionSystem<BigFixDistributionSystem>(ConnectionName);
                if (oldItem != null)
                    toolSettings.DistributionSystems.Remove(oldItem);
            }
            toolSettings.AddNewDistributionSystem(edited);
            bigFixSettings = edited;
            // After the first save, the connection counts as existing, so the next save replaces
            // the entry instead of adding another.
            IsNewConnection = false;
            ConnectionName = edited.ConnectionName;
        }

        public async Task<Response<bool>> TestConnection(string oldConnectionName, string assignmentGroupIds)
        {
            try
            {
                messagePublisher.ReportProgress($"Attempting to connect to BigFix server {textEditUrl.Text}.");
                // Progress<T> posts its reports to the synchronization context it was created on,
                // here the UI thread.
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                // The test uses the field values, so settings that have not been saved can be
                // tried. The new-connection flag and the old name go along with them to the
                // service.
                var response = await distributionService.TestConnection(new DistributionSystemTestConnectionContext(CreateDistributionSystemData(), IsNewConnection, oldConnectionName), toolSettings, Logger.Log, progress);
                messagePublisher.ReportProgress(response.Data ? "Test connection successful." : $"ERROR: Unable to connect to BigFix server. {response.Error?.Message}");
                return response;
            }
            catch (Exception e)
            {
                // Any exception is turned into a failed Response carrying that exception, so
                // callers get a result instead of a throw.
                messagePublisher.ReportProgress($"ERROR: Unable to connect to BigFix. {e.Message}");
                return new Response<bool>(false) { Error = new Error { Exception = e, Message = e.Message } };
            }
        }

        private BigFixDistributionSystem CreateDistributionSystemData()
        {
            // The result of TryCreate is ignored: an empty field, or text that does not parse as
            // an absolute address, leaves the server null in the entry.
            Uri.TryCreate(textEditUrl.Text?.Trim(), UriKind.Absolute, out var server);
            return new BigFixDistributionSystem(textEditConnectionName.Text, server, textEditUsername.Text, textEditPassword.Text)
            {
                SpsPkgLogging = checkEditSpsPkgLogging.Checked
            };
        }

        private static TextEdit AddField(GroupControl group, string caption, string name, int y)
        {
            // The label is placed 3 pixels below the edit's top so its text lines up with the
            // edit's text.
            group.Controls.Add(new LabelControl { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            var edit = new TextEdit { Name = name, Location = new Point(200, y), Size = new Size(400, 24) };
            group.Controls.Add(edit);
            return edit;
        }
    }
}
