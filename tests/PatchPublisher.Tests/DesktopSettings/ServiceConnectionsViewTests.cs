/*
 * These tests drive the service connections view through its private fields and handlers against
 * the test's service host. The steps run in a fixed order, and each step relies on the state the
 * previous one left. First a connection fails the host name check, then passes the test and is
 * saved. Then a monitored directory is created once and updated on the second test, keeping its
 * id. Finally, focusing the tree root makes the next name a second connection rather than a
 * rename.
 */
using System.Linq;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The Service Connections view: an AdminStudio connection and its monitored directory, against the AdminStudio stand-in.</summary>
    [Collection("SettingsFile")]
    public class ServiceConnectionsViewTests : SettingsViewHarness
    {
        [DisplayFact]
        public void AdminStudioConnectionIsTestedSavedAndGetsAMonitoredDirectoryWithAWorkflow()
        {
            // Every field below is found inside this one view instance, so all steps share its
            // state.
            var view = Open<ServiceConnectionsControl>();
            // Only the name is filled in, so the test stops at the host name check.
            Field<TextEdit>(view, "textEditConnectionName").Text = "AdminStudio one";
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("Invalid hostname / IP address"), "the host name check");

            Field<TextEdit>(view, "textEditHostname").Text = "127.0.0.1";
            Click(view, "ButtonTest_Click");
            // A successful test also writes the connection to the settings file, as the next
            // assert reads.
            WaitFor(() => Output.Contains("Test service connection successful."), "the connection test");
            Assert.Equal("AdminStudio one", SavedSettings.ServiceConnections.Single().ConnectionName);

            // Monitoring a directory lists the AdminStudio host's workflows.
            Field<RadioGroup>(view, "radioGroupMonitorDirectory").EditValue = true;
            var workflows = Field<ComboBoxEdit>(view, "comboBoxWorkflow");
            // Waits for both a filled list and a selected item, because the directory cannot be
            // created without a workflow.
            WaitFor(() => workflows.Properties.Items.Count > 0 && workflows.SelectedItem != null, "the workflows");

            // The directory name and share are still empty, so this click ends in a "Validation
            // Error" box instead of a request.
            Click(view, "ButtonTestConnection_Click");
            WaitFor(() => Shown.Contains("Validation Error"), "the required fields check");

            Field<TextEdit>(view, "textEditDirectoryName").Text = "Incoming";
            Field<TextEdit>(view, "textEditSharedDirectory").Text = @"\\fileserver\incoming";
            Click(view, "ButtonTestConnection_Click");
            WaitFor(() => Shown.Contains("Success") && Output.Contains("Monitored directory created successfully. ID:"), "the creation");
            // The settings expose connections by an interface, so a cast is needed to reach
            // MonitoredDirectorySettings.
            var saved = ((Welrotec.PatchPublisher.Core.Model.ServiceConnection)SavedSettings.ServiceConnections.Single()).MonitoredDirectorySettings;
            // The id comes from the host's reply, so a non-empty id shows that the creation round
            // trip finished.
            Assert.False(string.IsNullOrEmpty(saved.MonitoredDirectoryId));
            Assert.Equal("Incoming", saved.MonitoredDirectoryName);

            Click(view, "ButtonTestConnection_Click");
            // With a directory id already saved, the same button updates instead of creating. Two
            // "Success" boxes in total mark the second round.
            WaitFor(() => Shown.Count(s => s == "Success") == 2 && Output.Contains("Updating monitored directory..."), "the update");
            // An update keeps the id it was created with.
            Assert.Equal(saved.MonitoredDirectoryId, ((Welrotec.PatchPublisher.Core.Model.ServiceConnection)SavedSettings.ServiceConnections.Single()).MonitoredDirectorySettings.MonitoredDirectoryId);

            // With the tree's root focused, another name is added as a second connection, which then
            // stays focused, so testing again updates it and leaves the first one as it was.
            var tree = Field<Welrotec.PatchPublisher.Controls.Core.ASTreeListControl>(view, "serviceConnectionTreeList");
            tree.FocusedNode = tree.Nodes[0];
            Field<TextEdit>(view, "textEditConnectionName").Text = "AdminStudio two";
            Click(view, "ButtonTest_Click");
            // The first click after changing the name under the root adds a connection instead of
            // renaming the first one.
            WaitFor(() => SavedSettings.ServiceConnections.Count() == 2, "the second connection");
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("Test service connection successful."), "the second test");
            // The names are sorted so that the order in which connections sit in the file does not
            // matter.
            Assert.Equal(new[] { "AdminStudio one", "AdminStudio two" }, SavedSettings.ServiceConnections.Select(c => c.ConnectionName).OrderBy(n => n));
        }
    }
}
