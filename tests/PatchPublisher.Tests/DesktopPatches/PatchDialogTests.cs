/*
 * Drives the dialogs that the patch views open, mostly by calling their private handlers through
 * reflection and partly by real mouse clicks, and checks what the dialogs show and what reaches
 * the stub SVM, AdminStudio, Intune and ConfigMgr hosts. Each test registers a handler with On<T>
 * for the form it expects, then makes the view call that opens that form, so the handler is
 * already in place when the form shows. Pick, Focus, Choose and DeployTo set the checked
 * connections, focused rows, radio choices and deployment targets that a user would set.
 * DistributionStandIns adds an Intune and a ConfigMgr connection to the shared tool settings.
 * Several tests then run the daemon on the queued task and check the assignments recorded by the
 * ConfigMgr host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Newtonsoft.Json.Linq;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls;
using Xunit;

namespace PatchPublisher.Tests.DesktopPatches
{
    /// <summary>The dialogs the patch views open, each opened by its view and run against the stand-ins.</summary>
    public class PatchDialogTests : PatchViewTestBase
    {
        /// <summary>
        /// Every test here runs on the base created with adminStudio set; the Bring Your Own Patch
        /// request test reads the package requests held by the AdminStudio host.
        /// </summary>
        public PatchDialogTests() : base(adminStudio: true) { }

        /// <summary>
        /// Raises the view's context-menu handler with a new unchecked DXMenuCheckItem instead of
        /// opening a menu. The item carries only its caption, such as "Subscribe to Patch", so the
        /// caption must match the entry exactly as the view shows it.
        /// </summary>
        private static void Menu(object view, string caption) =>
            Call(view, "OnContextMenuItem_Click", new DXMenuCheckItem(caption, false, null, null), EventArgs.Empty);

        /// <summary>WhenShown that closes the dialog when the act fails, so that the test fails instead of waiting.</summary>
        private static void On<T>(Action<T> act) where T : Form =>
            WhenShown<T>(f => { try { act(f); } catch (Exception e) { Console.WriteLine(e); f.Close(); } });

        /// <summary>Checks the connection of that name in a connection list, and only it, as a click in its drop-down does.</summary>
        private static void Pick(CheckedComboBoxEdit connections, string name)
        {
            // Every item is set, not only the match, so any connection checked before is cleared.
            // A name that is a prefix of several items checks all of them, and a name that matches
            // none leaves nothing checked.
            foreach (var item in connections.Properties.GetItems())
                item.CheckState = item.ToString().StartsWith(name) ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Reaches the form's private connection box by its field name, so renaming
        /// checkedComboEditConnections breaks these tests at this cast.
        /// </summary>
        private static void Pick(PatchSubscriptionForm form, string name) => Pick((CheckedComboBoxEdit)Field(form, "checkedComboEditConnections"), name);

        /// <summary>
        /// Reads Text from any control field of a form, such as a label or a text box; the cast
        /// throws if the field is not a Control.
        /// </summary>
        private static string Text(object form, string field) => ((Control)Field(form, field)).Text;

        /// <summary>
        /// Focuses a grid row so that the context-menu entries called next act on it.
        /// </summary>
        private static void Focus<T>(object view, string gridView, Func<T, bool> which)
        {
            var gv = (GridView)Field(view, gridView);
            // First throws when no row matches, for example when the rows have not loaded yet,
            // which is why callers wait for the rows before they focus one. The is-pattern skips
            // rows whose object is not a T.
            gv.FocusedRowHandle = Enumerable.Range(0, gv.RowCount).First(i => gv.GetRow(i) is T row && which(row));
        }

        /// <summary>
        /// Opens the advisory details through the view's public hyperlink handler. The id and
        /// affected-software labels are read once the title shows, and the form is closed in the
        /// handler. The captured values are asserted afterwards, because On would only log an
        /// assertion failure made inside the handler.
        /// </summary>
        [DisplayFact]
        public void AdvisoryDetailsShowTheSaidAndNoneOpensForARowWithout()
        {
            // The cast is needed because hyperLinkSAID_OpenLink is called on the view's own type,
            // not through Call.
            var view = (VendorPatchViewControl)Show("VendorPatchViewControl");
            Until(() => Rows(Field(view, "gridControlVendorPatches")) >= 3, "the VPM rows");
            string id = null, software = null;
            // Registered before the link is used, so it is in place when the details form shows.
            On<SAIDDetailsViewForm>(f =>
            {
                Until(() => f.Text == "Contoso Reader Multiple Vulnerabilities", "the advisory");
                id = Text(f, "lblGalmevikAdvisoryIdValue");
                software = Text(f, "lblAffectedSoftwareKeyValue");
                f.Close();
            });
            view.hyperLinkSAID_OpenLink("SA90001");
            Assert.Equal("SA90001", id);
            Assert.Contains("Contoso Reader 11.x", software);
            // "-" is a row without an advisory: nothing opens.
            view.hyperLinkSAID_OpenLink("-");
            // Also fails if the form from the first link had been left open, which is why the
            // handler closes it.
            Assert.Empty(Application.OpenForms.OfType<SAIDDetailsViewForm>());
        }

        /// <summary>Whether the check box in a row's first cell shows a tick: dark pixels in the middle of its box as the grid draws it.</summary>
        private static bool Ticked(DataGridView grid, int row)
        {
            // The row must be on screen, because a cell that is not displayed gives an empty
            // rectangle.
            var cell = grid.GetCellDisplayRectangle(0, row, false);
            // Samples a 7 by 7 square around the cell's centre: a 20 by 18 cell at (0, 40) gives
            // the square from (7, 46) to (13, 52). The box counts as ticked when more than 3
            // pixels in that square are dark.
            return DarkPixels(grid, new Rectangle(cell.X + cell.Width / 2 - 3, cell.Y + cell.Height / 2 - 3, 7, 7)) > 3;
        }

        /// <summary>
        /// Adds French to the two chosen package languages through the language dialog, ticks
        /// Digitally Signed and applies. The stored configuration must then hold both changes, and
        /// the grid reloads to the signed patches only. With an expired token the same button leads
        /// to a session message.
        /// </summary>
        [DisplayFact]
        public void VpmConfigureViewPicksLanguagesStoresTheViewAndReloads()
        {
            var view = Show("VendorPatchViewControl");
            var grid = Field(view, "gridControlVendorPatches");
            Until(() => Rows(grid) >= 3, "the VPM rows");
            On<VpmConfigureViewForm>(f =>
            {
                var list = (ListBoxControl)Field(f, "listBoxPackageLanguages");
                Until(() => list.Items.Count == 2, "the selected languages");
                On<VPMPackageLanguageForm>(l =>
                {
                    // Rows are read through the GridView, while ticks are sampled and clicked on
                    // the DataGridView that draws them.
                    var gv = (GridView)Field(l, "gridViewLanguage");
                    var languages = (DataGridView)Field(l, "gridControlLanguage");
                    // All 24 languages must be loaded, because Row searches exactly those indices.
                    Until(() => gv.RowCount == 24, "all languages");
                    // Maps a language name to its row index; First throws if that language is not
                    // among the 24 rows.
                    int Row(string language) => Enumerable.Range(0, 24).First(i => ((AvailableLanguages)gv.GetRow(i)).Language == language);
                    // The chosen languages show ticked; a click on French's check box ticks it.
                    Assert.True(Ticked(languages, Row("English")) && Ticked(languages, Row("German")) && !Ticked(languages, Row("French")), "the chosen languages' ticks");
                    var cell = languages.GetCellDisplayRectangle(0, Row("French"), false);
                    // A real mouse click at the cell's centre, the point that Ticked samples, so
                    // the tick comes from the grid's own click handling.
                    MouseClick(languages, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                    Until(() => Ticked(languages, Row("French")), "French's tick");
                    ClickAt((Button)Field(l, "buttonOk"));
                });
                // The editor button opens the language dialog whose handler is registered just
                // above. The list reaches three items only after that dialog's OK is taken.
                DesktopSettings.SettingsViewHarness.ClickEditor((Control)Field(f, "buttonEditPackageLanguage"));
                Until(() => list.Items.Count == 3, "the picked language");
                ((CheckEdit)Field(f, "checkEditDigitallySigned")).Checked = true;
                // Applies the form; the stored view and the reload are checked after the button
                // call below.
                Call(f, "ButtonApply_Click", f, EventArgs.Empty);
            });
            Call(view, "ButtonVpmConfigureView_Click", view, EventArgs.Empty);
            // stored is reassigned inside the wait, so the language assertion reads the same
            // snapshot in which the signed flag was seen as "true".
            var stored = Hosts.Svm.Snapshot("config")["configuration"];
            Until(() => (string)(stored = Hosts.Svm.Snapshot("config")["configuration"])["vpm.digitallySigned"] == "true", "the stored view");
            // The languages are stored as one comma-separated string in pick order: the two that
            // were loaded, then French.
            Assert.Equal("English,German,French", (string)stored["vpm.langSelected_0"]);
            // The cached login check is dropped, so the reload asks for signed patches only.
            Until(() => Rows(grid) == Server("vpm").Count(v => (string)v["signed"] == "1"), "the signed patches");

            // Without a valid session (and the cached login check dropped) the form says so.
            ((Welrotec.PatchPublisher.Core.Settings.IPatchPublisherSettings)Field(view, "toolSettings")).SvmToken = "expired";
            // Without dropping the cached "CheckLogin" result, the next open would reuse the
            // earlier successful check and the expired token set above would go unnoticed.
            Container.Resolve<Welrotec.PatchPublisher.API.Svm.ISvmApiCacheService>().ResetCache("CheckLogin");
            // The handler waits for the message and closes the form itself, because nothing is
            // applied this time.
            On<VpmConfigureViewForm>(f => { Until(() => Messages.Has("Session expired"), "the session message"); f.Close(); });
            Call(view, "ButtonVpmConfigureView_Click", view, EventArgs.Empty);
            Assert.True(Messages.Has("Session expired"));
        }

        /// <summary>
        /// Opens the SPS configure-view dialog and waits for the stored grouping. It records that
        /// the Microsoft option was off, turns it on and applies. Then it checks the stored flags
        /// and that the reload drops the Microsoft row, going from four rows to three.
        /// </summary>
        [DisplayFact]
        public void SpsConfigureViewLoadsTheStoredViewStoresAChangeAndReloads()
        {
            var view = Show("SpsPatchViewControl");
            var grid = Field(view, "gridControlPatches");
            Until(() => Rows(grid) == 4, "the SPS rows");
            // Set in the handler and asserted afterwards, because On would only log a failed
            // assertion made inside the handler.
            var loaded = false;
            On<SpsConfigureViewForm>(f =>
            {
                // The stored view groups products (sps.viewSolutions "true"); the other options are off.
                var group = (CheckEdit)Field(f, "checkEditGroupProducts");
                Until(() => group.Checked, "the stored view");
                loaded = !((CheckEdit)Field(f, "checkEditMicrosoft")).Checked;
                ((CheckEdit)Field(f, "checkEditMicrosoft")).Checked = true;
                Call(f, "ButtonApply_Click", f, EventArgs.Empty);
            });
            // A real button click opens the dialog, unlike the Call used in the VPM test.
            ClickAt((Button)Field(view, "simpleButtonSpsConfigureView"));
            Until(() => (string)Hosts.Svm.Snapshot("config")["configuration"]["sps.hideMicrosoftProducts"] == "true", "the stored view");
            Assert.True(loaded);
            // Applying one option must leave the others as they were loaded, so the grouping stays
            // "true".
            Assert.Equal("true", (string)Hosts.Svm.Snapshot("config")["configuration"]["sps.viewSolutions"]);
            // The reload leaves out the Microsoft product.
            Until(() => Rows(grid) == 3, "the reload without Microsoft products");
            // The grid's DataSource is read by reflection. Cast throws unless every bound row is a
            // ProductSps.
            var rows = ((System.Collections.IEnumerable)grid.GetType().GetProperty("DataSource").GetValue(grid)).Cast<ProductSps>();
            Assert.DoesNotContain(rows, r => r.VendorName.Contains("Microsoft"));
        }

        /// <summary>The Intune and ConfigMgr stand-ins, with their connections as the Distribution Systems view keeps them in the settings.</summary>
        private StubHosts DistributionStandIns()
        {
            // Only the ConfigMgr and Intune ports are 0; every other host gets -1. The addresses
            // of the two hosts are then read from the returned hosts.
            var hosts = HostServer.Start(new HostOptions { SvmPort = -1, AdminStudioPort = -1, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = 0, TaniumPort = -1, IntunePort = 0 });
            // Points the Intune plugin's Graph endpoint at the Intune host under "beta", and its
            // login endpoint at the host followed by a {0} format placeholder.
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.GraphUriSetting, hosts.IntuneUri + "beta");
            AppSettings.Set(global::IntuneMacPlugin.GraphEndpoints.LoginUriSetting, hosts.IntuneUri + "{0}");
            // The connections go into the same settings object that the views read; the list is
            // created when it is still null.
            var settings = Container.Resolve<IPatchPublisherToolView>().GetToolSettings();
            settings.DistributionSystems = settings.DistributionSystems ?? new List<IDistributionSystem>();
            // An Intune connection with empty strings and an empty group list for its other
            // settings.
            settings.DistributionSystems.Add(new IntuneDistributionSystem("Intune tenant", "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b", "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70", "Intune~Publ1sher.Secret", "", "", "", new List<IntuneGroup>()));
            // A ConfigMgr connection to the ConfigMgr host's server with Server authentication;
            // the daemon test later sets its content location.
            settings.DistributionSystems.Add(new ConfigManagerDistributionSystem("ConfigMgr site", hosts.ConfigMgrServer, "PS1", ServerPlatformAuthenticationType.Server, @"CONTOSO\cmadmin", "Adm1nService!", "", 0, "", "", false));
            // The caller owns the hosts; each test disposes them with a using block around all the
            // work that talks to them.
            return hosts;
        }

        /// <summary>In the open assignments dialog: the two "Ma" groups picked into the first panel through the groups dialog, then saved.</summary>
        private static void AssignTwoGroups(IntuneAssignmentsForm f, int panels)
        {
            // Read afresh on each call, so the waits see panels that the form adds after it is
            // shown.
            List<IntuneActionsUserControl> Panels() => (List<IntuneActionsUserControl>)Field(f, "ActionTypeUserControlList");
            // panels is the number of action panels the form must show: 3 for a deployment's
            // assignments, 1 for a new subscription.
            Until(() => Panels().Count == panels, "the action panels");
            On<IntuneGroupsForm>(g =>
            {
                ((TextEdit)Field(g, "textEditSearchText")).Text = "Ma";
                // The search handler is invoked directly; its results are waited for below.
                Call(g, "simpleButtonSearch_ClickAsync", g, EventArgs.Empty);
                var rows = (GridView)Field(g, "gridViewIntuneGroup");
                int[] Picked() => Enumerable.Range(0, rows.RowCount).Where(i => ((IntuneGroup)rows.GetRow(i)).Name.StartsWith("Ma")).ToArray();
                // Also waits for the search button to be enabled again, so the search has finished
                // before any rows are selected.
                Until(() => Picked().Length == 2 && ((SimpleButton)Field(g, "simpleButtonSearch")).Enabled, "the groups");
                // Selects every "Ma" row, two by the wait above, so both groups go back when OK is
                // taken.
                foreach (var i in Picked()) rows.SelectRow(i);
                Call(g, "buttonOk_Click", g, EventArgs.Empty);
            });
            // The first panel's add-groups link opens the groups dialog whose handler is
            // registered above. The panel must hold both groups before Save is clicked.
            Call(Panels()[0], "hyperLinkAddGroups_Click", Panels()[0], EventArgs.Empty);
            Until(() => Panels()[0].AssignmentGroupsBindingList.Count == 2, "the picked groups");
            ((SimpleButton)Field(f, "btnSaveAssignments")).PerformClick();
        }

        /// <summary>The Vendor Patch Module view with its rows, the row of that VPM id focused.</summary>
        private IView VpmViewAt(string vpmId)
        {
            var view = Show("VendorPatchViewControl");
            Until(() => Rows(Field(view, "gridControlVendorPatches")) >= 3, "the VPM rows");
            // Throws if the VPM id is not among the loaded rows.
            Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == vpmId);
            return view;
        }

        /// <summary>In the open Manage Deployments dialog: the collection "Pilot Workstations" and the first two distribution points, then Save.</summary>
        private static void DeployToPilotWorkstations(SCCMDeploymentsSubscriptionForm d)
        {
            // Works on the control the dialog currently shows, then saves the dialog.
            DeployTo((SCCMDeploymentsUserControl)Field(d, "_currentDeploymentControl"), "Pilot Workstations");
            ClickAt((Button)Field(d, "_btnSave"));
        }

        /// <summary>In a ConfigMgr deployment control: the named collection and the first two distribution points, each through its picker.</summary>
        private static void DeployTo(SCCMDeploymentsUserControl control, string collection)
        {
            // Each picker's handler is registered just before its button is clicked: the
            // collection first, then the distribution points.
            On<CollectionSelectionDialog>(c =>
            {
                var rows = (GridView)Field(c, "gridViewCollections");
                Until(() => rows.DataRowCount > 0, "the collections");
                // Focuses the collection whose Name cell equals the argument; First throws if no
                // collection has that name.
                rows.FocusedRowHandle = Enumerable.Range(0, rows.DataRowCount).First(i => rows.GetRowCellValue(i, "Name").Equals(collection));
                ClickAt((Button)Field(c, "btnOK"));
            });
            ClickAt((Button)Field(control, "btnSelectCollection"));
            On<DistributionSelectionDialog>(p =>
            {
                var rows = (GridView)Field(p, "gridViewDistribution");
                // More than one row is needed because rows 0 and 1 are selected, so the order of
                // the rows decides which points are used.
                Until(() => rows.DataRowCount > 1, "the distribution points");
                rows.SelectRow(0);
                rows.SelectRow(1);
                ClickAt((Button)Field(p, "btnOK"));
            });
            ClickAt((Button)Field(control, "btnSelectDistribution"));
        }

        /// <summary>The daemon, with the desktop's ConfigMgr connection in its settings, runs the one task queued at the SVM stand-in; it must complete.</summary>
        private void DaemonRunsTheQueuedTask()
        {
            // The daemon runs in its own environment, which is disposed when the block ends.
            using (var env = new Daemon.DaemonEnvironment())
            {
                // Single throws unless the settings hold exactly one
                // ConfigManagerDistributionSystem.
                var connection = Container.Resolve<IPatchPublisherToolView>().GetToolSettings().DistributionSystems.OfType<ConfigManagerDistributionSystem>().Single();
                connection.ContentLocationPath = env.Root; // the content share
                // The connection is serialized after its content location is set, so the daemon
                // gets that location in distribution_systems.
                env.Settings["distribution_systems"] = new JArray(JObject.FromObject(connection));
                env.SaveSettings();
                // Every task the SVM host holds is handed to the run; the assertion below expects
                // exactly one update back.
                var tasks = Server("tasks").OfType<JObject>().ToArray();
                // Off this thread, which keeps pumping the program's messages meanwhile.
                var run = System.Threading.Tasks.Task.Run(() => Daemon.DaemonTaskTests.Run(env, tasks));
                // Gives the run a limit of 120, far more than the 30 used by the slowest other
                // wait here.
                Until(() => run.IsCompleted, "the daemon's run", 120);
                var svm = run.Result;
                // Single fails unless exactly one update came back. The update's Reason is the
                // message shown when it did not complete.
                Assert.True(svm.Updates.Single().Status == DaemonTaskStatus.Complete, svm.Updates.Single().Reason);
            }
        }

        /// <summary>
        /// Edits the assignments of the deployment row published to Intune. Two groups are added to
        /// the first of its three panels and saved. The server must then hold both groups under
        /// connection 1, and the grid must have reloaded.
        /// </summary>
        [DisplayFact]
        public void DeploymentAssignmentsArePickedThroughTheIntuneDialogsAndSaved()
        {
            using (DistributionStandIns())
            {
                var view = (PatchDeploymentViewControl)Show("PatchDeploymentViewControl");
                var grid = (GridView)Field(view, "gridViewPatchDeploymentStatus");
                Until(() => grid.RowCount == 2, "the deployment rows");
                // The first row object is kept so that the reload can be recognised by a different
                // object at index 0.
                var before = grid.GetRow(0);
                Focus<ProductPatchDeployment>(view, "gridViewPatchDeploymentStatus", d => d.PublishedTo == "Intune");
                On<IntuneAssignmentsForm>(f => AssignTwoGroups(f, 3)); // available, uninstall, required
                view.ShowEditAssignmentsForm(view, EventArgs.Empty);
                // Re-reads the server on each call, so the waits see the saved state.
                JArray Saved() => (JArray)Server("deployments").First(d => (string)d["published_to"] == "Intune")["assignment_connections"];
                Until(() => Saved().Count == 2, "the saved assignments");
                Until(() => grid.RowCount == 2 && grid.GetRow(0) != before, "the reload after the save"); // before the container goes
                // Sorted by name, so the order in which the server stores the groups does not
                // matter.
                Assert.Equal(new[] { "Mac Pilot", "Marketing Macs" }, Saved().Select(a => (string)a["group_name"]).OrderBy(n => n));
                Assert.All(Saved(), a => Assert.Equal(1, (int)a["connection_id"]));
            }
        }

        /// <summary>
        /// Subscribes row 3002 to the Intune connection with two assigned groups. It then edits the
        /// subscription to use the ConfigMgr connection with a collection and two distribution
        /// points, checking what the server stores after each save.
        /// </summary>
        [DisplayFact]
        public void SubscriptionTakesIntuneAssignmentsThenConfigMgrDeploymentsFromItsButtons()
        {
            using (DistributionStandIns())
            {
                var view = VpmViewAt("3002");
                // Re-reads the server on each call and returns null until a subscription for 3002
                // exists.
                JObject Subscription() => Server("subscriptions").OfType<JObject>().FirstOrDefault(s => (string)s["vpm_id"] == "3002");
                // A new subscription to the Intune connection, with groups required through the assignments dialog.
                On<PatchSubscriptionForm>(f =>
                {
                    var combo = (CheckedComboBoxEdit)Field(f, "checkedComboEditConnections");
                    Until(() => combo.Properties.GetItems().Count == 3 && f.Text.EndsWith("Fabrikam Zip"), "the connections"); // each once
                    Pick(f, "Intune tenant");
                    // With only the Intune connection checked, the ConfigMgr deployments button
                    // stays hidden.
                    Assert.False(((Control)Field(f, "buttonManageSCCMDeployments")).Visible);
                    On<IntuneAssignmentsForm>(a => AssignTwoGroups(a, 1));
                    Call(f, "buttonManageIntuneAssignments_OnClick", f, EventArgs.Empty);
                    Call(f, "btnSave_Click", f, EventArgs.Empty);
                });
                // Opens the form whose handler is registered above; the server is checked
                // afterwards.
                Menu(view, "Subscribe to Patch");
                Until(() => Subscription() != null, "the subscription");
                var groups = ((JArray)Subscription()["assignment_connections"]).OfType<JObject>().ToList();
                Assert.Equal(new[] { "Mac Pilot", "Marketing Macs" }, groups.Select(a => (string)a["group_name"]).OrderBy(n => n));
                Assert.All(groups, a => Assert.Equal(1, (int)a["connection_id"]));

                // Edited: the ConfigMgr connection instead, with a collection and two distribution points.
                var gv = (GridView)Field(view, "gridViewVpm");
                // Edit Subscription acts on the focused row, so the reloaded row must first show
                // Subscribed == 1 and then be focused again.
                Until(() => Enumerable.Range(0, gv.RowCount).Any(i => gv.GetRow(i) is ProductVpm p && p.VpmId == "3002" && p.Subscribed == 1), "the reload");
                Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == "3002");
                On<PatchSubscriptionForm>(f =>
                {
                    // Both buttons being visible shows that the saved subscription, with its
                    // Intune connection, has loaded into the form.
                    Until(() => ((Control)Field(f, "btnUnsubscribe")).Visible && ((Control)Field(f, "buttonManageIntuneAssignments")).Visible, "the subscription's details");
                    // Pick unchecks Intune, so the form must hide the assignments button.
                    Pick(f, "ConfigMgr site");
                    Assert.False(((Control)Field(f, "buttonManageIntuneAssignments")).Visible);
                    On<SCCMDeploymentsSubscriptionForm>(DeployToPilotWorkstations);
                    Call(f, "buttonManageSCCMDeployments_OnClick", f, EventArgs.Empty);
                    Call(f, "btnSave_Click", f, EventArgs.Empty);
                });
                Menu(view, "Edit Subscription");
                // ?. keeps the wait going while sccm_deployments is still absent.
                Until(() => ((JArray)Subscription()["sccm_deployments"])?.Count == 1, "the deployment");
                var deployment = (JObject)Subscription()["sccm_deployments"][0];
                // Compares the connection, the collection id and the collection name in one tuple.
                Assert.Equal(("2", "PS100012", "Pilot Workstations"), ((string)deployment["connection_id"], (string)deployment["collection_id"], (string)deployment["collection_name"]));
                Assert.Equal(2, ((JArray)deployment["distribution_points"]).Count);
                // Only connection 2 is left, so the edit dropped the Intune connection.
                Assert.Equal(new[] { 2 }, Subscription()["connection_details"].Select(c => (int)c));
                // Both saves, the new subscription and the edit, must have shown the success
                // message.
                Until(() => Messages.Shown.Count(m => m.Contains("Patch subscribed successfully")) == 2, "the second save");
            }
        }

        [DisplayFact]
        public void ASubscriptionsConfigMgrDeploymentIsDeployedByTheDaemon()
        {
            using (var hosts = DistributionStandIns())
            {
                var view = VpmViewAt("3002");
                On<PatchSubscriptionForm>(f =>
                {
                    // The title comes last in the form's load, after the radio groups' defaults.
                    Until(() => ((CheckedComboBoxEdit)Field(f, "checkedComboEditConnections")).Properties.GetItems().Count == 3 && f.Text.EndsWith("Fabrikam Zip"), "the connections");
                    // Pick leaves only the ConfigMgr connection checked, so the form offers the
                    // deployments button.
                    Pick(f, "ConfigMgr site");
                    Choose(f, "radioGroupTrigger", 0); // now, for the current version
                    On<SCCMDeploymentsSubscriptionForm>(DeployToPilotWorkstations);
                    // Real button clicks, so the buttons' own enabled and visible states apply.
                    ClickAt((Button)Field(f, "buttonManageSCCMDeployments"));
                    ClickAt((Button)Field(f, "btnSave"));
                });
                Menu(view, "Subscribe to Patch");
                Until(() => Messages.Has("Patch subscribed successfully"), "the subscription");

                DaemonRunsTheQueuedTask();
                // The daemon must have made one assignment, targeting the picked collection's id,
                // and one distribution for each of the two picked points.
                Assert.Equal("PS100012", (string)Assert.Single(hosts.ConfigMgr.Assignments)["TargetCollectionID"]);
                Assert.Equal(2, hosts.ConfigMgr.Distributions.Count);
            }
        }

        /// <summary>A mouse click on a choice of a radio group.</summary>
        private static void Choose(object owner, string group, int index)
        {
            RadioButton choice = null;
            // choice is assigned inside the wait: the RadioButton at that index among all
            // RadioButtons under the group, once it exists and is visible.
            Until(() => (choice = DesktopWizards.SpsWizardTests.AllControls((Control)Field(owner, group)).OfType<RadioButton>().ElementAtOrDefault(index)) != null && choice.Visible, group);
            // The choice's right edge must lie within its parent's client width, so its text is
            // not clipped.
            Assert.True(choice.Right <= choice.Parent.ClientSize.Width, choice.Text + ": cut off");
            // Clicks near the left edge, 6 pixels in and at half its height, instead of setting
            // the selection.
            MouseClick(choice, new Point(6, choice.Height / 2));
        }

        /// <summary>
        /// Tries to check the ConfigMgr connection together with Intune and WSUS. The form must
        /// refuse ConfigMgr and keep the other two. With the second trigger choice the save queues
        /// no task. On reopening, the form shows the two connections and its drop-down still opens.
        /// </summary>
        [DisplayFact]
        public void ASubscriptionKeepsTheConnectionsTheFormAcceptsAndWaitsForTheNextVersion()
        {
            var view = VpmViewAt("3002");
            var shown = "";
            On<PatchSubscriptionForm>(f =>
            {
                var combo = (CheckedComboBoxEdit)Field(f, "checkedComboEditConnections");
                Until(() => combo.Properties.GetItems().Count == 3 && f.Text.EndsWith("Fabrikam Zip"), "the connections");
                // Ticked in the drop-down after Intune: ConfigMgr is refused and unticked, WSUS stands.
                Pick(f, "Intune tenant");
                // These items are checked directly after Pick, so Intune stays checked and the
                // form's own rules decide which items remain.
                foreach (var name in new[] { "ConfigMgr site", "WSUS server" })
                    combo.Properties.GetItems().First(i => i.ToString().StartsWith(name)).CheckState = CheckState.Checked;
                // Captured before saving, as the box shows the connections that remained.
                shown = combo.Text;
                // The second trigger choice, which waits for the next version.
                Choose(f, "radioGroupTrigger", 1);
                ClickAt((Button)Field(f, "btnSave"));
            });
            Menu(view, "Subscribe to Patch");
            Until(() => Messages.Has("Patch subscribed successfully"), "the subscription");
            Assert.True(Messages.Has("Cannot select ConfigMgr together"));
            Assert.Equal("Intune tenant ( Intune ), WSUS server ( WSUS )", shown);
            // Two connection ids are stored as strings, matching the two names left in the box.
            Assert.Equal(new[] { "1", "3" }, Server("subscriptions").Single(s => (string)s["vpm_id"] == "3002")["connection_ids"].Select(c => (string)c));
            Assert.Empty(Server("tasks")); // none until a new version comes

            var gv = (GridView)Field(view, "gridViewVpm");
            Until(() => Enumerable.Range(0, gv.RowCount).Any(i => gv.GetRow(i) is ProductVpm p && p.VpmId == "3002" && p.Subscribed == 1), "the reload");
            Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == "3002");
            var reopened = new List<string>();
            var opened = false;
            On<PatchSubscriptionForm>(f =>
            {
                Until(() => ((Control)Field(f, "btnUnsubscribe")).Visible, "the subscription's details");
                var combo = (CheckedComboBoxEdit)Field(f, "checkedComboEditConnections");
                // Read before any click, as the form loaded them.
                reopened = combo.Properties.GetItems().GetCheckedValues().Select(v => v.ToString()).ToList();
                // The box was disabled while the form loaded; its drop-down button opens the list.
                ClickAt(DesktopWizards.SpsWizardTests.AllControls(combo).OfType<Button>().Single());
                // dropDown is a private field of the combo. When it is null, opened stays false
                // and the assertion after the menu call fails instead of this line throwing.
                var list = (ToolStripDropDown)Field(combo, "dropDown");
                opened = list?.Visible == true;
                // Closed so that the cancel click reaches the form.
                list?.Close();
                ClickAt((Button)Field(f, "btnCancel"));
            });
            Menu(view, "Edit Subscription");
            Assert.True(opened, "the list from the drop-down button");
            Assert.Equal(new[] { "Intune tenant ( Intune )", "WSUS server ( WSUS )" }, reopened);
        }

        /// <summary>
        /// Runs the SPS package wizard on the first SPS row with the ConfigMgr connection. It
        /// manages the assignment through a deployment to "Production Workstations" and publishes,
        /// and the daemon must then assign that collection.
        /// </summary>
        [DisplayFact]
        public void AnSpsWizardsConfigMgrDeploymentIsDeployedByTheDaemon()
        {
            using (var hosts = DistributionStandIns())
            {
                var view = Show("SpsPatchViewControl");
                Until(() => Rows(Field(view, "gridControlPatches")) >= 1, "the SPS rows");
                // p => true focuses the first ProductSps row.
                Focus<ProductSps>(view, "gridViewPatches", p => true);
                var messages = new List<string>();
                On<SpsPatchWizardForm>(form =>
                {
                    var wizard = (WizardControl)Field(form, "spsPatchWizard");
                    // The first page has no controls until the wizard has built it.
                    Until(() => wizard.SelectedPage.Controls.Count > 0, "the first page");
                    DesktopWizards.SpsWizardTests.NextUntil(wizard, "wizardPageConnectionDetails");
                    var connections = DesktopWizards.SpsWizardTests.AllControls(form).OfType<PackageConnectionControl>().Single();
                    var combo = (CheckedComboBoxEdit)Field(connections, "checkedComboBoxConnections");
                    Until(() => combo.Properties.Items.Count == 3, "the connections");
                    Pick(combo, "ConfigMgr site");
                    // The first choice of radioGroupManageAssignment; NextUntil then moves on to
                    // wizardPageManageAssignments.
                    Choose(connections, "radioGroupManageAssignment", 0);
                    DesktopWizards.SpsWizardTests.NextUntil(wizard, "wizardPageManageAssignments");
                    DeployTo(DesktopWizards.SpsWizardTests.AllControls(form).OfType<SCCMDeploymentsUserControl>().Single(), "Production Workstations");
                    // Assigned in the handler and asserted after the menu call, since On would
                    // only log a failure made inside the handler.
                    messages = DesktopWizards.SpsWizardTests.PublishFromSummary(wizard);
                    form.Close();
                });
                Menu(view, "Create Update Package");
                Assert.Contains("The package was published.", messages);
                DaemonRunsTheQueuedTask();
                // The collection id differs from the PS100012 of the subscription tests, so the
                // assignment follows this wizard's pick.
                Assert.Equal("PS100013", (string)Assert.Single(hosts.ConfigMgr.Assignments)["TargetCollectionID"]);
            }
        }

        /// <summary>
        /// Row 3001 arrives already subscribed with a ConfigMgr deployment. The deployments dialog
        /// is opened, its selected collection is read, and then both dialogs are cancelled without
        /// saving.
        /// </summary>
        [DisplayFact]
        public void AReopenedSubscriptionShowsItsConfigMgrDeployment()
        {
            using (DistributionStandIns())
            {
                var view = VpmViewAt("3001");
                string collection = null;
                On<PatchSubscriptionForm>(f =>
                {
                    Until(() => ((Control)Field(f, "btnUnsubscribe")).Visible && ((Control)Field(f, "buttonManageSCCMDeployments")).Visible, "the subscription's details");
                    On<SCCMDeploymentsSubscriptionForm>(d =>
                    {
                        // Field is applied twice: first to reach the current deployment control,
                        // then that control's collection text box.
                        collection = ((Control)Field(Field(d, "_currentDeploymentControl"), "txtSelectedCollection")).Text;
                        ClickAt((Button)Field(d, "_btnCancel"));
                    });
                    ClickAt((Button)Field(f, "buttonManageSCCMDeployments"));
                    ClickAt((Button)Field(f, "btnCancel"));
                });
                Menu(view, "Edit Subscription");
                Assert.Equal("Pilot Workstations", collection);
            }
        }

        [DisplayFact]
        public void VpmPatchInformationShowsTheFocusedPatch()
        {
            var view = Show("VendorPatchViewControl");
            Until(() => Rows(Field(view, "gridControlVendorPatches")) >= 3, "the VPM rows");
            Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == "3002");
            string name = null, vendor = null;
            On<VpmPatchInformationForm>(f =>
            {
                // Waiting for the product name ensures the focused patch's details have filled the
                // form before the other fields are read.
                Until(() => Text(f, "textProductName") == "Fabrikam Zip", "the patch details");
                vendor = Text(f, "textVendor");
                // Despite the variable's name, this holds the patched version.
                name = Text(f, "textPatchedVersion");
                f.Close();
            });
            Menu(view, "Patch Information");
            Assert.Equal("Fabrikam, Inc.", vendor);
            Assert.Equal("24.05.0.0", name);
        }

        /// <summary>
        /// For a row that has a VPM id, requests the package from AdminStudio and waits for its
        /// status. For a row without one, a missing path is refused and then a real temporary file
        /// is uploaded and must appear in the monitored directory.
        /// </summary>
        [DisplayFact]
        public void BringYourOwnPatchRequestsAPackageAndUploadsOneWithoutVpm()
        {
            var view = Show("BringYourOwnPatchViewControl");
            Until(() => Rows(Field(view, "gridControlByoPatches")) >= 2, "the BYOP rows");
            // A patch that VPM has: the request goes to AdminStudio and its status comes back.
            Focus<ProductByop>(view, "gridViewPatches", p => !string.IsNullOrEmpty(p.VpmId));
            On<BYOPAdminStudioInformationForm>(f =>
            {
                Until(() => ((ComboBoxEdit)Field(f, "comboBoxEditWorkflow")).Properties.Items.Count >= 2, "the workflows");
                Call(f, "buttonSendAdminStudio_Click", f, EventArgs.Empty);
            });
            Menu(view, "Request Patch");
            // A longer limit of 30 for the request's status.
            Until(() => Messages.Has("PackageRequest status"), "the request's status", 30);
            // The AdminStudio host must have recorded at least one package request.
            Assert.NotEmpty(Hosts.AdminStudio.Snapshot("package_requests"));

            // A patch without VPM: a missing file is refused, a real one lands in the monitored directory.
            Focus<ProductByop>(view, "gridViewPatches", p => string.IsNullOrEmpty(p.VpmId));
            // A unique file name, so reruns do not collide with earlier files in the temporary or
            // monitored directory.
            var file = Path.Combine(Path.GetTempPath(), "byop-" + Guid.NewGuid().ToString("N") + ".msi");
            File.WriteAllText(file, "package");
            // Makes sure the monitored directory exists; creating it again when it is already
            // there does nothing.
            Directory.CreateDirectory(MonitoredDir);
            On<BYOPAdminStudioInformationForm>(f =>
            {
                ((TextEdit)Field(f, "textEditPackagePath")).Text = file + ".missing";
                // A path with ".missing" appended that was never written, so the form must refuse
                // it.
                Call(f, "buttonUploadPackage_Click", f, EventArgs.Empty);
                Until(() => Messages.Has("does not exist"), "the missing file's check");
                ((TextEdit)Field(f, "textEditPackagePath")).Text = file;
                Call(f, "buttonUploadPackage_Click", f, EventArgs.Empty);
            });
            Menu(view, "Request Patch");
            Until(() => Messages.Has("Package uploaded successfully"), "the upload");
            // The upload keeps the file's name in the monitored directory.
            Assert.True(File.Exists(Path.Combine(MonitoredDir, Path.GetFileName(file))));
            // Only the temporary file is deleted here.
            File.Delete(file);
        }

        /// <summary>
        /// Subscribes row 3002 to the Intune connection using the first choice of each radio group
        /// plus custom naming, and checks that Save is enabled only after a connection is picked.
        /// It then reopens the subscription, reads back its choices and unsubscribes.
        /// </summary>
        [DisplayFact]
        public void VpmSubscriptionSubscribesToAConnectionAndUnsubscribes()
        {
            var view = Show("VendorPatchViewControl");
            Until(() => Rows(Field(view, "gridControlVendorPatches")) >= 3, "the VPM rows");
            Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == "3002");
            // Index 0 holds Save's state before a connection is picked, index 1 its state after.
            var savable = new bool[2];
            On<PatchSubscriptionForm>(f =>
            {
                var combo = (CheckedComboBoxEdit)Field(f, "checkedComboEditConnections");
                Until(() => combo.Properties.Items.Count >= 1 && f.Text.EndsWith("Fabrikam Zip"), "the connections");
                // Save waits for a connection.
                savable[0] = ((SimpleButton)Field(f, "btnSave")).Enabled;
                Pick(f, "Intune tenant");
                savable[1] = ((SimpleButton)Field(f, "btnSave")).Enabled;
                // The first choice of each group (publish always, trigger now for the current version) and custom naming.
                Choose(f, "radioGroupPublish", 0);
                Choose(f, "radioGroupTrigger", 0);
                // The inner CheckBox of the CheckEdit is clicked with the mouse, rather than
                // setting Checked, so the form's own click handling runs.
                var naming = DesktopWizards.SpsWizardTests.AllControls((Control)Field(f, "checkEditCustomNaming")).OfType<CheckBox>().Single();
                MouseClick(naming, new Point(6, naming.Height / 2));
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Menu(view, "Subscribe to Patch");
            Until(() => Messages.Has("Patch subscribed successfully"), "the subscription");
            Assert.Equal(new[] { false, true }, savable);
            Assert.Contains(Server("subscriptions"), s => (string)s["vpm_id"] == "3002");

            var gv = (GridView)Field(view, "gridViewVpm");
            Until(() => Enumerable.Range(0, gv.RowCount).Any(i => gv.GetRow(i) is ProductVpm p && p.VpmId == "3002" && p.Subscribed == 1), "the reload");
            // The subscription just saved opens with its details and choices, and unsubscribes.
            Focus<ProductVpm>(view, "gridViewVpm", p => p.VpmId == "3002");
            // -1 means "not read", so an unchanged tuple fails the assertion below.
            var choices = (-1, -1, false);
            On<PatchSubscriptionForm>(f =>
            {
                Until(() => ((Control)Field(f, "btnUnsubscribe")).Visible, "the subscription's details");
                // Read as loaded, before unsubscribing.
                choices = (((RadioGroup)Field(f, "radioGroupPublish")).SelectedIndex, ((RadioGroup)Field(f, "radioGroupTrigger")).SelectedIndex, ((CheckEdit)Field(f, "checkEditCustomNaming")).Checked);
                Call(f, "btnUnsubscribe_Click", f, EventArgs.Empty);
            });
            Menu(view, "Edit Subscription");
            Until(() => Messages.Has("Patch unsubscribed successfully"), "the unsubscription");
            // The saved choices must come back as they were set: index 0 for both groups and
            // custom naming on.
            Assert.Equal((0, 0, true), choices);
            Assert.DoesNotContain(Server("subscriptions"), s => (string)s["vpm_id"] == "3002");
        }
    }
}
