/*
 * DistributionDialogHarness gives the distribution system tests shared steps: add a connection of
 * a chosen type, fill its text boxes, run Test until the settings hold the expected number of
 * connections, and answer dialogs from the inside. AnswerWith installs an Answer handler. The
 * handler replies Yes at once to message boxes and posts the test's step onto each program
 * dialog's own message loop, retrying that step until it reports done. The test classes pass
 * HostOptions to choose which hosts serve which ports, then open the pickers, deployment and
 * assignment forms, and the connection test, save and delete through the view's private handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The Distribution Systems view's dialogs, each opened and answered through its own code.</summary>
    public abstract class DistributionDialogHarness : SettingsViewHarness
    {
        /// <summary>
        /// Each form is added here when first handed to a step. A false return from Add stops a
        /// form being answered twice while its posted step is pending or finished, and a step that
        /// returns false removes the form so the next Answer call posts it again.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        /// <summary>
        /// The host options are passed straight on to SettingsViewHarness.
        /// </summary>
        protected DistributionDialogHarness(HostOptions hosts) : base(hosts: hosts) { }

        /// <summary>
        /// Built by the first AddNew and reused by every later one in the same test.
        /// </summary>
        protected DistributionSystemsControl View;

        /// <summary>
        /// Read through the private field on every access, so it follows the control swapped in
        /// when the type combo changes.
        /// </summary>
        protected Control Current => Field<Control>(View, "currentDistributionSystemView");

        protected Control AddNew(string type)
        {
            View = View ?? Open<DistributionSystemsControl>();
            // The Add New handler is invoked directly, with null sender and arguments.
            Call(View, "BarBtnAddNew_ItemClick", null, null);
            Field<ComboBoxEdit>(View, "comboEditDistributionType").SelectedItem = type;
            // Pumping lets the combo's change handler build the type's control before Current
            // reads it.
            Pump(100);
            return Current;
        }

        protected void Set(string field, string text) => Field<TextEdit>(Current, field).Text = text;

        protected void TestAndWait(int connections)
        {
            Click(View, "ButtonTest_Click");
            // Both conditions must hold, the connection count and the daemon restart line; ?.
            // covers a list that is still null.
            WaitFor(() => Settings.DistributionSystems?.Count == connections && Output.Contains("Restarting Daemon service."), connections + " connections");
        }

        /// <summary>Answers each dialog through the given step, run on the UI thread until it returns true (done); message boxes get Yes.</summary>
        protected void AnswerWith(Func<Form, bool> step)
        {
            Answer = form =>
            {
                // A false return tells the harness this form was already taken care of.
                if (!answered.Add(form)) return false;
                // Forms whose type lies outside the program's namespace prefix, such as message
                // boxes, get Yes at once and never reach the step.
                if (form.GetType().Namespace?.StartsWith("Welrotec") != true) { form.DialogResult = DialogResult.Yes; return true; }
                // The step is posted rather than run here, so it executes once the dialog's own
                // message loop is running, and true is returned immediately.
                form.BeginInvoke(new Action(() =>
                {
                    PumpContext.RunCurrent(); // a dialog opened from a posted callback: its awaits come back only through here
                    // A step that throws has its exception text recorded in Shown, under a lock,
                    // and its dialog closed, so the test fails on its assertions instead of
                    // hanging on an open form.
                    try { if (!step(form)) answered.Remove(form); }
                    catch (Exception e) { lock (Shown) Shown.Add(e.ToString()); form.Close(); }
                }));
                // True tells the harness the dialog is being answered, even though the step has
                // not run yet.
                return true;
            };
        }

        /// <summary>
        /// Wraps an action that always finishes on its first pass.
        /// </summary>
        protected void AnswerWith(Action<Form> act) => AnswerWith(form => { act(form); return true; });

        /// <summary>
        /// Only checks items and never unchecks them; an index past the list's end makes
        /// SetItemChecked throw.
        /// </summary>
        protected static void Check(CheckedListBox list, params int[] indexes)
        {
            foreach (var i in indexes) list.SetItemChecked(i, true);
        }
    }

    [Collection("SettingsFile")]
    public class DistributionDialogTests : DistributionDialogHarness
    {
        /// <summary>
        /// These ports choose which test hosts this class starts and how they are addressed.
        /// </summary>
        public DistributionDialogTests() : base(new HostOptions { SvmPort = 80, AdminStudioPort = -1, BigFixPort = -1, ConfigMgrPort = 0, WorkspaceOnePort = 443, TaniumPort = -1, IntunePort = 0, Https = true }) { }

        [DisplayFact]
        public void WorkspaceOneOrganizationAndSmartGroupsArePickedAndSaved()
        {
            // The server is entered as a bare host, and the assertions in the test file below show
            // it saved with the https scheme.
            AddNew("VMware Workspace ONE");
            Set("textEditConnectionName", "WS1 groups");
            Set("textEditServer", "127.0.0.1");
            Set("textEditTenantId", "t3nantC0de-1");
            Set("textEditUsername", "ws1admin");
            Set("textEditPassword", "Ws1-Passw0rd");

            // The organization group: the Sales row focused and OK.
            AnswerWith(form =>
            {
                var grid = Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gridViewWSOneGroup");
                // First throws if no row is named Sales, which makes a missing group fail inside
                // the step.
                grid.FocusedRowHandle = Enumerable.Range(0, grid.DataRowCount).First(i => ((WorkspaceOneGroup)grid.GetRow(i)).Name == "Sales");
                Click(form, "buttonOk_Click");
            });
            // Pressing the button edit opens the group dialog that the step above answers.
            ClickEditor(Field<ButtonEdit>(Current, "buttonEditWSOneGroup"));
            // The text shows the picked group's name with a number in parentheses, taken from the
            // host's data.
            WaitFor(() => Field<TextEdit>(Current, "textEditOrgGroup").Text == "Sales(571)", "the organization group");

            // The smart groups under Sales and its parent: both checked.
            AnswerWith(form =>
            {
                // The first two listed groups are checked before Apply is invoked directly.
                Check(Field<CheckedListBoxControl>(form, "checkedListGroups"), 0, 1);
                Call(form, "Apply");
            });
            ClickEditor(Field<ButtonEdit>(Current, "buttonEditWs1SmartGroups"));
            WaitFor(() => Field<ListBoxControl>(Current, "listBoxSmartGroups").Items.Count == 2, "the smart groups");
            // The dialog's title in Shown confirms the pick went through the harness.
            Assert.Contains(Shown, s => s == "Smart groups");

            TestAndWait(1);
            var saved = Assert.IsType<BasicWorkspaceOneConnectionData>(SavedSettings.DistributionSystems.Single());
            // Smart group names are saved joined by a comma with no space.
            Assert.Equal(("Sales(571)", "All Windows Desktops,Sales Laptops"), (saved.OrganizationGroup, saved.SmartGroups));
            // Their ids are saved as a parallel comma-separated list with the same count.
            Assert.Equal(2, saved.SmartGroupIds.Split(',').Length);
        }
        [DisplayFact]
        public void WorkspaceOneCertificateIsPickedFromTheMachineStore()
        {
            // Two certificates in the local machine's Personal store, made with openssl.
            var dir = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ws1-certs-" + Guid.NewGuid().ToString("N"))).FullName;
            // Each certificate is written in DER form, with its unencrypted key beside it under
            // the same name plus .key.
            var certs = new[] { "WS1 Client A", "WS1 Client B" }.Select(cn =>
            {
                var file = System.IO.Path.Combine(dir, cn.Replace(' ', '-') + ".cer");
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 2 -subj \"/CN={cn}\" -keyout \"{file}.key\" -outform DER -out \"{file}\"") { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
                // Only the public certificate is loaded here; the key file is not imported.
                return new System.Security.Cryptography.X509Certificates.X509Certificate2(file);
            }).ToList();
            var store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
            store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
            // The certificates go into the local machine's Personal store, and finally removes
            // them again.
            certs.ForEach(store.Add);
            try
            {
                AddNew("VMware Workspace ONE");
                Set("textEditConnectionName", "WS1 cert");
                Field<ComboBoxEdit>(Current, "comboBoxEditAuthType").SelectedIndex = 1; // Certificate
                AnswerWith(form =>
                {
                    var rows = Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gridViewCertificates");
                    // The row whose ThumbPrint column matches the second certificate is chosen, so
                    // a pick that is not the first row is proven.
                    rows.FocusedRowHandle = Enumerable.Range(0, rows.DataRowCount).First(i => rows.GetRowCellValue(i, "ThumbPrint").Equals(certs[1].Thumbprint));
                    Click(form, "buttonOk_Click"); // asks whether to take it: Yes
                });
                ClickEditor(Field<ButtonEdit>(Current, "buttonEditCertificates"));
                // Waits until the chosen certificate's thumbprint reaches the connection control.
                WaitFor(() => Field<TextEdit>(Current, "textEditThumbprint").Text == certs[1].Thumbprint, "the thumbprint");
            }
            finally
            {
                certs.ForEach(store.Remove);
                store.Close();
                System.IO.Directory.Delete(dir, true);
            }
        }

        [DisplayFact]
        public void ConfigMgrDeploymentPicksCollectionAndDistributionPointsFromTheAdminService()
        {
            // The connection is put straight into Settings, so the deployment form finds it
            // without a Test.
            Settings.DistributionSystems.Add(new ConfigManagerDistributionSystem("ConfigMgr one", Hosts.ConfigMgrServer, "PS1", 0, @"CONTOSO\cmadmin", "Adm1nService!", "", 0, "", "", false));
            var saved = new List<SCCMDeploymentModel>();
            // The form hands its deployments to saved.AddRange on save, so saved stays empty until
            // a save is accepted.
            var form = new SCCMDeploymentsSubscriptionForm(new List<SvmConnection> { new SvmConnection { ConnectionId = 7, ConnectionName = "ConfigMgr one ( ConfigMgr )" } }, Settings, saved.AddRange, "Pkg");
            // Rows waits until the grid has data, because the dialogs fill their rows after they
            // open.
            DevExpress.XtraGrid.Views.Grid.GridView Rows(Form dialog, string grid)
            {
                var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, grid);
                WaitFor(() => view.DataRowCount > 0, grid);
                return view;
            }
            // One step handles all three dialogs, told apart by type; anything else is the
            // deployment form itself.
            AnswerWith(dialog =>
            {
                if (dialog is CollectionSelectionDialog)
                {
                    var rows = Rows(dialog, "gridViewCollections");
                    rows.FocusedRowHandle = Enumerable.Range(0, rows.DataRowCount).First(i => rows.GetRowCellValue(i, "Name").Equals("Pilot Workstations"));
                    Click(dialog, "btnOK_Click");
                }
                else if (dialog is DistributionSelectionDialog)
                {
                    var rows = Rows(dialog, "gridViewDistribution");
                    // The first two distribution points are selected.
                    rows.SelectRow(0);
                    rows.SelectRow(1);
                    Click(dialog, "btnOK_Click");
                }
                else
                {
                    var control = Field<SCCMDeploymentsUserControl>(dialog, "_currentDeploymentControl");
                    Click(control, "btnSelectCollection_Click");
                    Click(dialog, "BtnSave_Click"); // refused: a collection without distribution points
                    Assert.Empty(saved);
                    // After the refused save, distribution points are picked and the save is
                    // repeated.
                    Click(control, "btnSelectDistribution_Click");
                    Click(dialog, "BtnSave_Click");
                }
            });
            // ShowDialog runs the form's loop, and the answers above run inside it; OK means the
            // second save closed the form.
            Assert.Equal(DialogResult.OK, form.ShowDialog(Tool));
            // This is the message from the first, refused save.
            Assert.Contains("Invalid Configuration Selection", Shown);
            var deployment = saved.Single();
            // The connection id is the 7 given to the form; the collection id comes from the admin
            // service's data.
            Assert.Equal((7, "PS100012", "Pilot Workstations"), (deployment.ConnectionId, deployment.CollectionId, deployment.CollectionName));
            Assert.Equal(2, deployment.DistributionPoints.Count);
            Assert.Contains(deployment.DistributionPoints, p => p.Contains("DP02.contoso.com"));
        }

        [DisplayFact]
        public void IntuneAssignmentGroupsArePickedThroughTheGroupsDialog()
        {
            // The Graph and login settings point at the test's Intune host.
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.GraphUriSetting, Hosts.IntuneUri + "beta");
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.LoginUriSetting, Hosts.IntuneUri + "{0}");
            // Put into Settings directly, so the assignment form can find the connection.
            Settings.DistributionSystems.Add(new IntuneDistributionSystem("Intune one", "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b", "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70", "Intune~Publ1sher.Secret", "", "", "", new List<IntuneGroup>()));
            var saved = new List<IntuneAssignments>();
            // Available is listed first, so it is the first action panel.
            var form = new IntuneAssignmentsForm(new List<SvmConnection> { new SvmConnection { ConnectionId = 9, ConnectionName = "Intune one ( Intune )" } },
                new List<ActionType> { ActionType.Available, ActionType.Required }, new List<IntuneAssignmentsModel>(), Container.Resolve<IMessagePublisher>(),
                Container.Resolve<IMessageBoxService>(), Settings, Container.Resolve<IDistributionService>(), saved.AddRange, true);
            // Makes sure the add-groups link is clicked only once, even though the step runs many
            // times.
            var opened = false;
            // One search text is used per pass of the groups dialog, in order.
            var searches = new Queue<string>(new[] { "Zeta", "Ma" });
            AnswerWith(dialog =>
            {
                if (dialog is IntuneAssignmentsForm)
                {
                    var panels = Field<List<IntuneActionsUserControl>>(dialog, "ActionTypeUserControlList");
                    // Returning false retries later, until both action panels exist.
                    if (panels.Count < 2) return false;
                    if (!opened) { opened = true; Click(panels[0], "hyperLinkAddGroups_Click"); } // fetches the groups, then opens the groups dialog
                    // Waits until the groups dialog has been answered and two groups have reached
                    // the first panel.
                    if (panels[0].AssignmentGroupsBindingList.Count < 2) return false;
                    Click(dialog, "btnSaveAssignments_Click");
                    return true;
                }
                if (!Field<SimpleButton>(dialog, "simpleButtonSearch").Enabled) return false; // a search still runs
                if (searches.Count > 0)
                {
                    // First a name no group has (the dialog says so and keeps its rows), then "Ma".
                    Field<TextEdit>(dialog, "textEditSearchText").Text = searches.Dequeue();
                    // Returning false lets the step run again after the search, then either search
                    // again or pick rows.
                    Click(dialog, "simpleButtonSearch_ClickAsync");
                    return false;
                }
                var rows = Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "gridViewIntuneGroup");
                // The first two rows are selected after the second search.
                rows.SelectRow(0);
                rows.SelectRow(1);
                Click(dialog, "buttonOk_Click");
                return true;
            });
            form.ShowDialog(Tool);
            Assert.Contains("Warning!", Shown); // "No results found"
            // Only the first panel received groups, so the Available assignments carry exactly
            // these two names in order.
            Assert.Equal(new[] { "Mac Pilot", "Marketing Macs" }, saved.Where(a => a.IntentType == ActionType.Available).Select(a => a.GroupName));
            // 36 is the length of a hyphenated GUID string.
            Assert.All(saved, a => Assert.True(a.IsIncluded && a.ConnectionId == 9 && a.GroupObjectID.Length == 36));
        }
    }

    [Collection("SettingsFile")]
    public class TaniumConnectionTests : DistributionDialogHarness
    {
        /// <summary>
        /// Only the SVM host and the host on 443 are configured here.
        /// </summary>
        public TaniumConnectionTests() : base(new HostOptions { SvmPort = 80, AdminStudioPort = -1, BigFixPort = -1, ConfigMgrPort = -1, WorkspaceOnePort = -1, TaniumPort = 443, IntunePort = -1, Https = true }) { }

        [DisplayFact]
        public void TaniumConnectionsAreTestedOverHttpsSavedAndDeleted()
        {
            // Each call adds a new connection through the type combo and fills it in.
            void Fill(string name, string server)
            {
                AddNew("Tanium");
                Set("textEditConnectionName", name);
                Set("textEditUrl", server); // the control addresses https://server (the stand-in: 127.0.0.1:443)
                Set("textEditToken", "token-7d41c0e2a95b4f38b6e1c2d3a4f5061728394a5b6c7d8e9f");
            }

            // An empty server makes the test fail, so nothing is saved.
            Fill("Tanium none", "");
            Click(View, "ButtonTest_Click");
            WaitFor(() => Output.Contains("ERROR: Unable to"), "the failed test");
            // A failed test adds nothing to Settings.
            Assert.Empty(Settings.DistributionSystems);

            foreach (var name in new[] { "Tanium one", "Tanium two" })
            {
                Fill(name, "127.0.0.1");
                // The expected count grows with each connection saved.
                TestAndWait(name == "Tanium one" ? 1 : 2);
            }
            var saved = SavedSettings.DistributionSystems.Cast<TaniumDistributionSystem>().ToList();
            Assert.Equal(new[] { "Tanium one", "Tanium two" }, saved.Select(d => d.ConnectionName));
            // The bare host is saved as an https URL with a trailing slash.
            Assert.Equal("https://127.0.0.1/", saved[1].ServerUrl.ToString());
            // The SVM host's records confirm that the second connection was sent there too.
            Assert.Contains(Hosts.Svm.Snapshot("connections"), c => c.ToString().Contains("Tanium two"));

            // Yes confirms the delete prompt.
            Answer = form => { form.DialogResult = DialogResult.Yes; return true; };
            var tree = Field<DevExpress.XtraTreeList.TreeList>(View, "distributionSystemTreeList");
            // The first top node groups the connections beneath it, and index 1 is the second
            // connection saved.
            tree.FocusedNode = tree.Nodes[0].Nodes[1];
            // Pumping lets the focus change be handled before Delete reads it.
            Pump(100);
            Call(View, "BarButtonDelete_ItemClick", null, null);
            WaitFor(() => Settings.DistributionSystems.Count == 1, "the deletion");
            // Only the first connection remains after the second is deleted.
            Assert.Equal("Tanium one", Settings.DistributionSystems.Single().ConnectionName);
        }
    }
}
