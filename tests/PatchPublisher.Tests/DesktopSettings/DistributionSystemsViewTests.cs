/*
 * Adds, tests, saves and deletes distribution system connections of several types through the
 * settings view, as a user would. Each test fills the type's control and clicks Test, which saves
 * on success. It then checks Output messages, the saved settings and the SVM host's records. The
 * private AddNew, Set and TestAndWait repeat the harness helpers, but here the view must already
 * be assigned by the test. One test strips the machine guid from the settings file first, to
 * follow the registration done by the first save.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The Distribution Systems view: connections added, tested, saved and deleted through each type's control.</summary>
    [Collection("SettingsFile")]
    public class DistributionSystemsViewTests : SettingsViewHarness
    {
        /// <summary>
        /// These options pick the hosts and ports this class uses, with https enabled.
        /// </summary>
        public DistributionSystemsViewTests() : base(hosts: new HostOptions { SvmPort = 80, AdminStudioPort = -1, BigFixPort = 0, ConfigMgrPort = 0, WorkspaceOnePort = 443, TaniumPort = -1, IntunePort = 0, Https = true }) { }

        /// <summary>
        /// Assigned by each test before AddNew is called, since AddNew does not open the view.
        /// </summary>
        private DistributionSystemsControl view;

        /// <summary>
        /// Read through the view's private field, so it is always the control for the type last
        /// chosen.
        /// </summary>
        private Control Current => Field<Control>(view, "currentDistributionSystemView");

        /// <summary>Add New, then the type chosen in the combo: the type's control comes up empty.</summary>
        private Control AddNew(string type)
        {
            Call(view, "BarBtnAddNew_ItemClick", null, null);
            Field<ComboBoxEdit>(view, "comboEditDistributionType").SelectedItem = type;
            // Pumping lets the combo's change handler build the control before Current returns it.
            Pump(100);
            return Current;
        }

        private void Set(string field, string text) => Field<TextEdit>(Current, field).Text = text;

        private void TestAndWait(int connections)
        {
            Click(view, "ButtonTest_Click");
            // Waits for both the saved count and the daemon restart message, and tolerates a list
            // that is still null.
            WaitFor(() => Settings.DistributionSystems?.Count == connections && Output.Contains("Restarting Daemon service."), connections + " connections");
        }

        [DisplayFact]
        public void BigFixConnectionsAreTestedSavedListedAndDeleted()
        {
            view = Open<DistributionSystemsControl>();

            // A nameless connection is refused before anything is sent.
            AddNew("BigFix");
            Click(view, "ButtonTest_Click");
            // A nameless connection is caught by a check that writes to Output.
            WaitFor(() => Output.Contains("Connection name cannot be empty!"), "the name check");
            Assert.Empty(Settings.DistributionSystems);

            // Each name gets its own Add New; the expected count is 1 and then 2.
            foreach (var name in new[] { "BigFix one", "BigFix two" })
            {
                AddNew("BigFix");
                Set("textEditConnectionName", name);
                Set("textEditUrl", Hosts.BigFixUri.ToString());
                Set("textEditUsername", "bfadmin");
                Set("textEditPassword", "BigFix!2024");
                TestAndWait(name == "BigFix one" ? 1 : 2);
                Assert.Contains("Test connection successful.", Output);
            }
            // Both names must be in the saved settings, in the order they were added.
            Assert.Equal(new[] { "BigFix one", "BigFix two" }, SavedSettings.DistributionSystems.Select(d => d.ConnectionName));

            // A wrong password fails the test and saves nothing.
            AddNew("BigFix");
            Set("textEditConnectionName", "BigFix wrong");
            Set("textEditUrl", Hosts.BigFixUri.ToString());
            Set("textEditUsername", "bfadmin");
            Set("textEditPassword", "nope");
            Click(view, "ButtonTest_Click");
            // A refused sign-in writes an error, and the count stays at the two saved earlier.
            WaitFor(() => Output.Contains("ERROR: Unable to connect to BigFix server."), "the refused sign-in");
            Assert.Equal(2, Settings.DistributionSystems.Count);

            // Delete the focused (first) connection, answering Yes.
            Answer = form => { form.DialogResult = DialogResult.Yes; return true; };
            var tree = Field<DevExpress.XtraTreeList.TreeList>(view, "distributionSystemTreeList");
            // The first child of the top node is the first connection saved.
            tree.FocusedNode = tree.Nodes[0].Nodes[0];
            Pump(100);
            Call(view, "BarButtonDelete_ItemClick", null, null);
            WaitFor(() => Settings.DistributionSystems.Count == 1, "the deletion");
            // Deleting the first connection leaves only the second.
            Assert.Equal("BigFix two", Settings.DistributionSystems.Single().ConnectionName);
        }

        /// <summary>
        /// The first save on a settings file that holds no machine guid yet (the daemon never ran): the program makes
        /// one, SVM does not know the machine, the program registers it and saves again; the file keeps that guid.
        /// </summary>
        [DisplayFact]
        public void FirstConnectionSaveOnAFreshSettingsFileRegistersThisMachine()
        {
            // Reads the settings JSON as stored and drops machine_guid; JObject.Remove does
            // nothing if the key is absent.
            var fresh = Newtonsoft.Json.Linq.JObject.Parse(new Welrotec.PatchPublisher.Infra.FileService().ReadSettingsJsonFromDisk());
            fresh.Remove("machine_guid");
            System.IO.File.WriteAllText(Welrotec.PatchPublisher.Infra.AppLocator.SettingsLocation, fresh.ToString());
            var before = Settings;
            // Settings is compared by reference, so the wait ends only once reloading has replaced
            // the object.
            Tool.ReloadSettings();
            WaitFor(() => Settings != before, "the settings read again");
            // The view is opened after the reload, so it starts from the settings without a guid.
            view = Open<DistributionSystemsControl>();

            AddNew("BigFix");
            Set("textEditConnectionName", "BigFix one");
            Set("textEditUrl", Hosts.BigFixUri.ToString());
            Set("textEditUsername", "bfadmin");
            Set("textEditPassword", "BigFix!2024");
            TestAndWait(1);
            // Registration of this machine is logged during the first save.
            Assert.Contains("Registered Patch Publisher tool with SVM.", Output);
            // The guid made during the save is written back to the file.
            var guid = SavedSettings.MachineGuid;
            // The single connection on the SVM host names this machine's guid.
            Assert.Equal(guid, (string)Assert.Single(Hosts.Svm.Snapshot("connections"))["daemon_guid"]);
            // The SVM host also lists a daemon with that guid.
            Assert.Contains(Hosts.Svm.Snapshot("daemons"), d => (string)d["guid"] == guid);
        }

        [DisplayFact]
        public void ConfigMgrConnectionIsTestedAgainstTheAdminServiceAndSavedToSvm()
        {
            view = Open<DistributionSystemsControl>();
            // The share directory has a fixed name, is created if missing, and stays after the
            // test.
            var share = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "desktop-settings-share");
            System.IO.Directory.CreateDirectory(share);

            AddNew("Config Manager");
            Set("txtEditSCCMConnectionName", "ConfigMgr one");
            Set("txtEditServerId", Hosts.ConfigMgrServer);
            Field<CheckEdit>(Current, "checkEditUseSSL").Checked = false; // the stand-in speaks http
            Click(view, "ButtonTest_Click");
            // Without site code, share and credentials, Test stops at the mandatory-field check.
            WaitFor(() => Output.Contains("Please provide values for the mandatory fields."), "the mandatory fields");

            Set("txtEditSiteCode", "PS1");
            Set("txtEditContentLocationPath", share);
            Set("txtEditDistributionUserName", @"CONTOSO\cmadmin");
            Set("txtEditDistributionPassword", "Adm1nService!");
            Set("txtEditContentLocationUserName", @"CONTOSO\cmadmin");
            Set("txtEditContentLocationPassword", "Adm1nService!");
            // With every mandatory field filled in, Test passes and saves one connection.
            TestAndWait(1);
            Assert.Contains("Test Connection Successful.", Output);
            var saved = Assert.IsType<ConfigManagerDistributionSystem>(SavedSettings.DistributionSystems.Single());
            // The site code and share path are saved as entered.
            Assert.Equal(("ConfigMgr one", "PS1", share), (saved.ConnectionName, saved.SiteCode, saved.ContentLocationPath));
            Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("ConfigMgr one"));
        }

        [DisplayFact]
        public void WsusConnectionIsTestedGroupsLoadedAndSavedToSvm()
        {
            // As installed: the WSUS API beside the program under "Update Services/Api" (Mono has no Program Files).
            var api = System.IO.Path.Combine("Update Services", "Api");
            System.IO.Directory.CreateDirectory(api);
            // The DLL is copied from the working directory; overwrite true lets reruns replace an
            // earlier copy.
            System.IO.File.Copy("Microsoft.UpdateServices.Administration.dll", System.IO.Path.Combine(api, "Microsoft.UpdateServices.Administration.dll"), true);
            var root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "desktop-settings-wsus-" + System.Guid.NewGuid().ToString("N"));
            // A fresh root directory is placed in this environment variable for the run, then
            // cleared and deleted in finally.
            System.Environment.SetEnvironmentVariable("WSUS_STUB_ROOT", root);
            try
            {
                view = Open<DistributionSystemsControl>();
                AddNew("Windows Server Update Services (WSUS)");
                Set("textEditConnectionName", "WSUS one");
                Set("textEditServer", "127.0.0.1");
                Set("textEditPort", "8530");
                // Saving on a successful test gives one connection, before any groups are chosen.
                TestAndWait(1);
                Assert.Contains("Test connection successful.", Output);

                Click(Current, "buttonLoadGroups_Click");
                // Loading the groups is logged once the fetch from the server completes.
                WaitFor(() => Output.Contains("Fetched assignment groups from WSUS server."), "the target groups");
                var tree = Field<TreeView>(Current, "treeAutoDeployGroups");
                // Waits for one top node holding a single child.
                WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 1, "the group tree");
                var all = tree.Nodes[0].Nodes[0];
                Assert.Equal("All Computers", all.Text);
                Assert.Contains("Unassigned Computers", all.Nodes.Cast<TreeNode>().Select(n => n.Text));
                all.Checked = true; // checks every group beneath it
                Pump(100);
                Click(view, "ButtonTest_Click"); // the view saves on a successful test
                WaitFor(() => (SavedSettings.DistributionSystems?.SingleOrDefault() as WsusDistributionSystem)?.TargetGroups?.Length == 2, "the saved groups"); // the file may be read as it is written
                var saved = (WsusDistributionSystem)SavedSettings.DistributionSystems.Single();
                // Server and port are saved as entered, with the port as a number.
                Assert.Equal(("WSUS one", "127.0.0.1", 8530), (saved.ConnectionName, saved.Server, saved.Port));
                Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("WSUS one"));
            }
            finally
            {
                // Clears the variable so later tests in the process do not see it.
                System.Environment.SetEnvironmentVariable("WSUS_STUB_ROOT", null);
                if (System.IO.Directory.Exists(root)) System.IO.Directory.Delete(root, true);
            }
        }

        [DisplayFact]
        public void IntuneConnectionIsTestedSavedAndListsAssignmentGroups()
        {
            // The Graph and login addresses of the program's appSettings, pointed at the Intune stand-in.
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.GraphUriSetting, Hosts.IntuneUri + "beta");
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.LoginUriSetting, Hosts.IntuneUri + "{0}");
            // Opened only after the endpoints are set.
            view = Open<DistributionSystemsControl>();

            AddNew("Microsoft Intune");
            Set("textEditConnectionName", "Intune one");
            Set("textEditClientId", "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b");
            Set("textEditTenantId", "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70");
            Set("textEditClientSecret", "Intune~Publ1sher.Secret");
            TestAndWait(1);
            Assert.Contains("Test connection successful.", Output);
            var saved = Assert.IsType<IntuneDistributionSystem>(SavedSettings.DistributionSystems.Single());
            // The client secret is saved exactly as typed.
            Assert.Equal(("Intune one", "Intune~Publ1sher.Secret"), (saved.ConnectionName, saved.ClientSecret));
            Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("Intune one"));

            // Call returns an object, so the task is cast to read its completion and result.
            var fetch = (System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<ITargetGroup>>)Call(Current, "GetAssignmentGroups");
            // The task is polled rather than awaited, so the UI keeps pumping while the fetch
            // runs.
            WaitFor(() => fetch.IsCompleted, "the assignment groups");
            Assert.Contains("Assignment group fetched successfully.", Output);
            // The fetched groups must include a group named Finance Laptops.
            Assert.Contains("Finance Laptops", fetch.Result.Cast<IntuneGroup>().Select(g => g.Name));
        }

        [DisplayFact]
        public void WorkspaceOneConnectionsAreTestedOverHttpsSavedAndDeleted()
        {
            view = Open<DistributionSystemsControl>();
            void Fill(string name, string server)
            {
                AddNew("VMware Workspace ONE");
                Set("textEditConnectionName", name);
                Set("textEditServer", server); // the control addresses https://server (the stand-in: 127.0.0.1:443)
                Set("textEditTenantId", "t3nantC0de-1");
                Set("textEditUsername", "ws1admin");
                Set("textEditPassword", "Ws1-Passw0rd");
                // The organization group is typed in directly rather than picked through its
                // dialog.
                Set("textEditOrgGroup", "Sales(571)");
            }

            // No server: the test fails and nothing is saved.
            Fill("WS1 none", "");
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("ERROR: Unable to connect to Workspace ONE"), "the failed test");
            // With no server, the failed test leaves Settings empty.
            Assert.Empty(Settings.DistributionSystems);

            foreach (var name in new[] { "WS1 one", "WS1 two" })
            {
                Fill(name, "127.0.0.1");
                TestAndWait(name == "WS1 one" ? 1 : 2);
            }
            var saved = SavedSettings.DistributionSystems.Cast<BasicWorkspaceOneConnectionData>().ToList();
            Assert.Equal(new[] { "WS1 one", "WS1 two" }, saved.Select(d => d.ConnectionName));
            // The bare host is saved as an https URL, and the user name is kept as entered.
            Assert.Equal(("https://127.0.0.1/", "ws1admin"), (saved[0].ServerUrl.ToString(), saved[0].Username));
            Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("WS1 two"));

            Answer = form => { form.DialogResult = DialogResult.Yes; return true; };
            var tree = Field<DevExpress.XtraTreeList.TreeList>(view, "distributionSystemTreeList");
            // The first child is the first connection, so the second is the one left.
            tree.FocusedNode = tree.Nodes[0].Nodes[0];
            Pump(100);
            Call(view, "BarButtonDelete_ItemClick", null, null);
            WaitFor(() => Settings.DistributionSystems.Count == 1, "the deletion");
            Assert.Equal("WS1 two", Settings.DistributionSystems.Single().ConnectionName);
        }
    }
}
