using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The Distribution Systems view: connections added, tested, saved and deleted through each type's control.</summary>
    [Collection("SettingsFile")]
    public class DistributionSystemsViewTests : SettingsViewHarness
    {
        public DistributionSystemsViewTests() : base(hosts: new HostOptions { SvmPort = 80, AdminStudioPort = -1, BigFixPort = 0, ConfigMgrPort = 0, WorkspaceOnePort = 0, TaniumPort = -1, IntunePort = -1 }) { }

        private DistributionSystemsControl view;

        private Control Current => Field<Control>(view, "currentDistributionSystemView");

        /// <summary>Add New, then the type chosen in the combo: the type's control comes up empty.</summary>
        private Control AddNew(string type)
        {
            Call(view, "BarBtnAddNew_ItemClick", null, null);
            Field<ComboBoxEdit>(view, "comboEditDistributionType").SelectedItem = type;
            Pump(100);
            return Current;
        }

        private void Set(string field, string text) => Field<TextEdit>(Current, field).Text = text;

        private void TestAndWait(int connections)
        {
            Click(view, "ButtonTest_Click");
            WaitFor(() => Settings.DistributionSystems?.Count == connections && Output.Contains("Restarting Daemon service."), connections + " connections");
        }

        [DisplayFact]
        public void BigFixConnectionsAreTestedSavedListedAndDeleted()
        {
            view = Open<DistributionSystemsControl>();

            // A nameless connection is refused before anything is sent.
            AddNew("BigFix");
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("Connection name cannot be empty!"), "the name check");
            Assert.Empty(Settings.DistributionSystems);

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
            Assert.Equal(new[] { "BigFix one", "BigFix two" }, SavedSettings.DistributionSystems.Select(d => d.ConnectionName));

            // A wrong password fails the test and saves nothing.
            AddNew("BigFix");
            Set("textEditConnectionName", "BigFix wrong");
            Set("textEditUrl", Hosts.BigFixUri.ToString());
            Set("textEditUsername", "bfadmin");
            Set("textEditPassword", "nope");
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("ERROR: Unable to connect to BigFix server."), "the refused sign-in");
            Assert.Equal(2, Settings.DistributionSystems.Count);

            // Delete the focused (first) connection, answering Yes.
            Answer = form => { form.DialogResult = DialogResult.Yes; return true; };
            var tree = Field<DevExpress.XtraTreeList.TreeList>(view, "distributionSystemTreeList");
            tree.FocusedNode = tree.Nodes[0].Nodes[0];
            Pump(100);
            Call(view, "BarButtonDelete_ItemClick", null, null);
            WaitFor(() => Settings.DistributionSystems.Count == 1, "the deletion");
            Assert.Equal("BigFix two", Settings.DistributionSystems.Single().ConnectionName);
        }

        [DisplayFact]
        public void ConfigMgrConnectionIsTestedAgainstTheAdminServiceAndSavedToSvm()
        {
            view = Open<DistributionSystemsControl>();
            var share = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "desktop-settings-share");
            System.IO.Directory.CreateDirectory(share);

            AddNew("Config Manager");
            Set("txtEditSCCMConnectionName", "ConfigMgr one");
            Set("txtEditServerId", Hosts.ConfigMgrServer);
            Field<CheckEdit>(Current, "checkEditUseSSL").Checked = false; // the stand-in speaks http
            Click(view, "ButtonTest_Click");
            WaitFor(() => Output.Contains("Please provide values for the mandatory fields."), "the mandatory fields");

            Set("txtEditSiteCode", "PS1");
            Set("txtEditContentLocationPath", share);
            Set("txtEditDistributionUserName", @"CONTOSO\cmadmin");
            Set("txtEditDistributionPassword", "Adm1nService!");
            Set("txtEditContentLocationUserName", @"CONTOSO\cmadmin");
            Set("txtEditContentLocationPassword", "Adm1nService!");
            TestAndWait(1);
            Assert.Contains("Test Connection Successful.", Output);
            var saved = Assert.IsType<ConfigManagerDistributionSystem>(SavedSettings.DistributionSystems.Single());
            Assert.Equal(("ConfigMgr one", "PS1", share), (saved.ConnectionName, saved.SiteCode, saved.ContentLocationPath));
            Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("ConfigMgr one"));
        }
    }
}
