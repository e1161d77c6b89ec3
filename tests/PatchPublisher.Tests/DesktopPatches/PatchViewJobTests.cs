/*
 * Drives each "Manage Patches" view end to end through its private fields and handlers, against
 * seeded server data that the test reads back through Server. Each test opens a view with Show,
 * waits with Until for the grid or chart to fill, then acts as a user would: picking a combo item,
 * setting the focused row, choosing a context-menu caption through Menu, or clicking a dialog
 * button registered beforehand with WhenShown. Results are checked both on screen (row counts,
 * chart points, pixels) and on the server records (subscription status, removed or soft-deleted
 * rows). A dialog handler is registered before the action that opens the dialog, because the
 * action does not return until the dialog is answered.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Xunit;

namespace PatchPublisher.Tests.DesktopPatches
{
    /// <summary>Each "Manage Patches" view's job, run through the view against the SVM stand-in.</summary>
    public class PatchViewJobTests : PatchViewTestBase
    {
        /// <summary>
        /// Raises the view's context-menu click handler with a new unchecked DXMenuCheckItem
        /// carrying only the caption, so the handler is reached exactly as a right-click menu
        /// choice with that text reaches it.
        /// </summary>
        private static void Menu(object view, string caption) =>
            Call(view, "OnContextMenuItem_Click", new DXMenuCheckItem(caption, false, null, null), EventArgs.Empty);

        /// <summary>
        /// Finds the first subscription record whose key field equals id and returns its status as
        /// text; First throws when no record matches, which fails the test.
        /// </summary>
        private string SubscriptionStatus(string key, string id) =>
            Server("subscriptions").OfType<JObject>().First(s => (string)s[key] == id)["status"].ToString();

        /// <summary>
        /// Records the unfiltered row count, then picks "Contoso Products" by its position among
        /// the combo's items. The grid must then shrink, and every row left must name Contoso as
        /// its vendor.
        /// </summary>
        [DisplayFact]
        public void SpsGridListsProductsAndFollowsTheSmartGroup()
        {
            var view = Show("SpsPatchViewControl");
            var grid = Field(view, "gridControlPatches");
            Until(() => Rows(grid) >= 2, "the SPS rows");
            var all = Rows(grid);
            var groups = (ComboBoxEdit)Field(view, "comboBoxEditSmartGroups");
            groups.SelectedIndex = groups.Properties.Items.Cast<object>().ToList().FindIndex(g => g.ToString() == "Contoso Products");
            Until(() => Rows(grid) < all, "the smart group's rows");
            // The grid comes back from Field as a plain object, so its DataSource is read by
            // reflection and cast to the product rows it holds.
            var rows = ((System.Collections.IEnumerable)grid.GetType().GetProperty("DataSource").GetValue(grid)).Cast<ProductSps>().ToList();
            Assert.NotEmpty(rows);
            Assert.All(rows, r => Assert.Contains("Contoso", r.VendorName));
        }

        [DisplayFact]
        public void SpsBarButtonsDrawTheirCaptions()
        {
            var view = Show("SpsPatchViewControl");
            Until(() => Rows(Field(view, "gridControlPatches")) >= 2, "the SPS rows");
            foreach (var name in new[] { "simpleButtonSpsSearch", "simpleButtonSpsConfigureView", "buttonExportToCSV" })
            {
                // The bar's buttons come out under 21 px high; dark pixels inside the button's edge are its caption.
                var button = (Button)Field(view, name);
                // Counts dark pixels in the button less a 3 px border on each side. A button 20 px
                // high and 80 px wide gives a 74 by 14 area; more than 20 dark pixels there counts
                // as a drawn caption.
                var dark = DarkPixels(button, new System.Drawing.Rectangle(3, 3, button.Width - 6, button.Height - 6));
                Assert.True(dark > 20, button.Text + " drawn without its caption (" + button.Height + " px high)");
            }
        }

        /// <summary>
        /// Pauses and resumes template 7001 through the menu, checking the server status after each
        /// step, then deletes template 7002 through the delete dialog.
        /// </summary>
        [DisplayFact]
        public void TemplatesPauseResumeAndDelete()
        {
            var view = (TemplatePatchViewControl)Show("TemplatePatchViewControl");
            var grid = Field(view, "gridControlPatchTemplate");
            Until(() => Rows(grid) == 2, "the two templates");
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewPatchTemplate");
            // Takes the two loaded rows by handle 0 and 1 and makes the one with template id 7001
            // the view's selected row, which the menu actions act on.
            view.RowSelected = Enumerable.Range(0, 2).Select(gridView.GetRow).OfType<ProductTemplate>().First(t => t.TemplateId == "7001");

            Menu(view, "Pause Subscription");
            Until(() => Messages.Has("Paused subscription"), "the pause");
            // After the pause the subscription's status reads "2"; after the resume it reads "1"
            // again.
            Assert.Equal("2", SubscriptionStatus("template_id", "7001"));
            Menu(view, "Resume Subscription");
            Until(() => Messages.Has("Resumed subscription"), "the resume");
            Assert.Equal("1", SubscriptionStatus("template_id", "7001"));

            // Delete the focused template through the delete dialog.
            Until(() => Rows(grid) == 2, "the reload");
            // Delete acts on the focused row, so the focus moves to whichever of the two handles
            // holds template 7002.
            gridView.FocusedRowHandle = Enumerable.Range(0, 2).First(i => ((ProductTemplate)gridView.GetRow(i)).TemplateId == "7002");
            // Registered before the menu click, because the click opens the delete dialog and
            // waits for it; this handler presses its Delete button.
            WhenShown<PatchDeploymentDeleteForm>(f => ((SimpleButton)f.Controls["simpleButtonDelete"]).PerformClick());
            Menu(view, "Delete Template");
            Until(() => Rows(grid) == 1, "the template's removal");
            // The template must also be gone from the server's list, not only from the grid.
            Assert.DoesNotContain(Server("templates"), t => (string)t["template_id"] == "7002");
        }

        [DisplayFact]
        public void AgentDeploymentDrawsTheAgentPies()
        {
            var view = Show("AgentDeploymentViewControl");
            var installs = (ChartControl)Field(view, "chartInstallationStats");
            var versions = (ChartControl)Field(view, "chartVersionStats");
            // Both charts must be complete before any point is read: one series each, with two
            // install points and three version points.
            Until(() => installs.Series.Count == 1 && installs.Series[0].Points.Count == 2 && versions.Series.Count == 1 && versions.Series[0].Points.Count == 3, "the charts");
            var points = installs.Series[0].Points.Cast<SeriesPoint>().ToList();
            // The install pie's two slices together must cover every host on the server, so the
            // sum of the point values equals the host count.
            Assert.Equal(Server("hosts").Count, (int)points.Sum(p => p.Values[0]));
            // Newest agent, at least v7 but older than the newest, older than v7, as the labels read.
            Assert.Equal(new double[] { 1, 2, 1 }, versions.Series[0].Points.Cast<SeriesPoint>().Select(p => p.Values[0]));
        }

        [DisplayFact]
        public void VendorPatchesListAndPauseAndResumeASubscription()
        {
            var view = (VendorPatchViewControl)Show("VendorPatchViewControl");
            var grid = Field(view, "gridControlVendorPatches");
            Until(() => Rows(grid) >= 1, "the VPM rows");
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewVpm");
            // Searches every loaded row, not only the first two, for the vendor patch with id 3001
            // and focuses it, since the menu acts on the focused row.
            gridView.FocusedRowHandle = Enumerable.Range(0, Rows(grid)).First(i => ((ProductVpm)gridView.GetRow(i)).VpmId == "3001");
            Menu(view, "Pause Subscription");
            Until(() => Messages.Has("paused successfully"), "the pause");
            // The same status rule as for templates: "2" after the pause, "1" after the resume,
            // read from the subscription keyed by vpm_id.
            Assert.Equal("2", SubscriptionStatus("vpm_id", "3001"));
            Menu(view, "Resume Subscription");
            Until(() => Messages.Has("resumed successfully"), "the resume");
            Assert.Equal("1", SubscriptionStatus("vpm_id", "3001"));
        }

        [DisplayFact]
        public void BringYourOwnPatchListsTheSmartGroupsProducts()
        {
            var view = Show("BringYourOwnPatchViewControl");
            var grid = Field(view, "gridControlByoPatches");
            // Only asserts that at least two rows arrive in the grid.
            Until(() => Rows(grid) >= 2, "the BYOP rows");
        }

        /// <summary>
        /// Loads the two deployment records, checks the Intune assignment form and its save, then
        /// deletes the WSUS record through the delete dialog.
        /// </summary>
        [DisplayFact]
        public void PatchDeploymentStatusListsGetsAssignmentsAndDeletes()
        {
            var view = (PatchDeploymentViewControl)Show("PatchDeploymentViewControl");
            var grid = Field(view, "gridControlPatchDeploymentStatus");
            Until(() => Rows(grid) == 2, "the two records");
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewPatchDeploymentStatus");
            var rows = Enumerable.Range(0, 2).Select(i => (ProductPatchDeployment)gridView.GetRow(i)).ToList();

            // Assignments of the Intune record: the form opens with the connection; a WSUS record has none.
            var intune = (System.Threading.Tasks.Task<Welrotec.PatchPublisher.Views.DistributionSystems.Intune.IntuneAssignmentsForm>)Call(view, "LoadIntuneAssignmentsForm", rows.First(r => r.PublishedTo == "Intune"));
            Until(() => intune.IsCompleted, "the assignments");
            Assert.NotNull(intune.Result);
            var wsus = (System.Threading.Tasks.Task<Welrotec.PatchPublisher.Views.DistributionSystems.Intune.IntuneAssignmentsForm>)Call(view, "LoadIntuneAssignmentsForm", rows.First(r => r.PublishedTo == "WSUS"));
            Until(() => wsus.IsCompleted, "the WSUS record");
            // For the WSUS record the same call finishes with no form at all.
            Assert.Null(wsus.Result);
            var save = (System.Threading.Tasks.Task)Call(view, "SaveProductPatchDeploymentAssignments", rows.First(r => r.PublishedTo == "Intune"));
            Until(() => save.IsCompleted, "the save");
            Assert.False(Messages.Has("Saving Edit Assignments failed"));
            // The save reloads the grid with new row objects, so the reload counts as done once
            // row 0 is no longer one of the objects captured before the save.
            Until(() => Rows(grid) == 2 && !rows.Contains((ProductPatchDeployment)gridView.GetRow(0)), "the reload after the save");

            gridView.FocusedRowHandle = Enumerable.Range(0, 2).First(i => ((ProductPatchDeployment)gridView.GetRow(i)).PublishedTo == "WSUS");
            WhenShown<PatchDeploymentDeleteForm>(f => ((SimpleButton)f.Controls["simpleButtonDelete"]).PerformClick());
            view.ShowDeleteWizard();
            Until(() => Rows(grid) == 1, "the record's removal");
            // The delete marks the server record as deleted rather than removing it: record "2"
            // stays in the list with is_deleted set to "1".
            Assert.Equal("1", (string)Server("deployments").OfType<JObject>().First(d => (string)d["id"] == "2")["is_deleted"]);
        }

        [DisplayFact]
        public void DevicesFollowTheSiteAndShowScanResults()
        {
            var view = (HostsPatchViewControl)Show("HostsPatchViewControl");
            var grid = Field(view, "gridControlHostPatches");
            // The grid must hold one row per server host, and TotalHosts must equal the row count,
            // so no device is listed twice.
            Until(() => Rows(grid) == Server("hosts").Count && view.TotalHosts == Rows(grid), "all devices once");
            var sites = (ComboBoxEdit)Field(view, "comboBoxEditSiteList");
            // Choosing "Branch Office" must narrow both the grid and TotalHosts to two devices.
            sites.SelectedIndex = sites.Properties.Items.Cast<object>().ToList().FindIndex(s => s.ToString() == "Branch Office");
            Until(() => Rows(grid) == 2 && view.TotalHosts == 2, "the branch office devices");

            // The scan results dialog of the focused device.
            ((DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewHost")).FocusedRowHandle = 0;
            // Starts at -1 so that the assertion below also fails when the scan-result dialog
            // never opened.
            var results = -1;
            // The dialog's handler waits for its grid to fill, records the row count and closes
            // the form, which lets ShowViewScanResult return.
            WhenShown<HostViewScanResultForm>(f =>
            {
                var resultsGrid = Field(f, "gridControlHostScanResult");
                Until(() => Rows(resultsGrid) >= 1, "the scan results");
                results = Rows(resultsGrid);
                f.Close();
            });
            view.ShowViewScanResult();
            Assert.True(results >= 1);
            Assert.False(Messages.Has("No Scan results"));

            // With no device smart group listed, choosing all sites and searching load nothing.
            ((Welrotec.PatchPublisher.Stubs.Hosts.DataStore)Field(Hosts.Svm, "store")).Object("smart_groups")["host"] = new JArray();
            var empty = (HostsPatchViewControl)Show("HostsPatchViewControl");
            Until(() => ((ComboBoxEdit)Field(empty, "comboBoxEditSiteList")).SelectedItem as string == HostsPatchViewControl.AllSites, "all sites chosen");
            ((TextEdit)Field(empty, "textEditDevice")).Text = "WS";
            ((SimpleButton)Field(empty, "simpleButtonDeviceSearch")).PerformClick();
            // Runs the continuations that the click posted, so the search has completed before the
            // row count is read.
            PumpContext.RunCurrent(); // the click's posted continuations
            Assert.Equal(0, Rows(Field(empty, "gridControlHostPatches")));
        }

        /// <summary>
        /// Adds 1001 lab devices beside the seeded five, searches for them, and pages past the
        /// first 1000 rows. One page request fails on purpose, and a later scroll must still fetch
        /// the second page with the search applied.
        /// </summary>
        [DisplayFact]
        public void ScrollingASearchedDeviceListFetchesOnlyMatchingDevices()
        {
            // 1001 lab devices beside the seed's five, in the stand-in's own list: a search for them fills more than one page.
            var store = (Welrotec.PatchPublisher.Stubs.Hosts.DataStore)Field(Hosts.Svm, "store");
            var hosts = store.Array("hosts");
            foreach (var i in Enumerable.Range(1, 1001))
            {
                // Each lab device is a deep copy of the first host with its own id, 9001 to 10001,
                // a name from LAB-0001 to LAB-1001, and no scan results.
                var host = (JObject)hosts[0].DeepClone();
                host["nsi_device_id"] = (9000 + i).ToString();
                host["host_name"] = $"LAB-{i:0000}";
                host["scan_results"] = new JArray();
                hosts.Add(host);
            }
            var view = (HostsPatchViewControl)Show("HostsPatchViewControl");
            var grid = Field(view, "gridControlHostPatches");
            // Unfiltered, the first page holds 1000 rows while the total counts all 1006 devices
            // (1001 lab devices plus the 5 seeded ones).
            Until(() => Rows(grid) == 1000 && view.TotalHosts == 1006, "the first page of all devices");

            ((TextEdit)Field(view, "textEditDevice")).Text = "LAB";
            ((SimpleButton)Field(view, "simpleButtonDeviceSearch")).PerformClick();
            // After the search for "LAB" the first page is again 1000 rows, and the total drops to
            // the 1001 matches.
            Until(() => Rows(grid) == 1000 && view.TotalHosts == 1001, "the first page of matches");
            // The first request for the next page fails; the next scroll asks for that page again.
            var svm = Hosts.Servers.Single(s => s.Name == "svm");
            ((System.Net.HttpListener)Field(svm, "listener")).Stop();
            ((DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewHost")).TopRowIndex = 500;
            // Stopping the listener makes the page request started by the scroll to row 500 fail;
            // pageLoading being false again shows that the failed load has ended.
            Until(() => !(bool)Field(view, "pageLoading"), "the failed page");
            svm.Start();
            ((DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewHost")).TopRowIndex = 600;
            // With the server back, scrolling to row 600 must ask for the next page again.
            Until(() => Rows(grid) > 1000, "the next page");
            var rows = ((System.Collections.IEnumerable)grid.GetType().GetProperty("DataSource").GetValue(grid)).Cast<ProductHost>().ToList();
            // 1001 rows that all start with "LAB-" show that the second page held only the one
            // remaining match and no unfiltered devices.
            Assert.Equal(1001, rows.Count);
            Assert.All(rows, r => Assert.StartsWith("LAB-", r.HostName));
        }

        /// <summary>
        /// Builds a CustomScanRule form on the view's own services, checks that a nameless save is
        /// refused, saves a rule for a real file, then deletes it from the grid.
        /// </summary>
        [DisplayFact]
        public void CustomScanRulesSaveCheckTheNameAndDelete()
        {
            var view = (CreateCustomRulesViewControl)Show("CreateCustomRulesViewControl");
            var grid = Field(view, "gridControlCustomRulePatches");
            Until(() => Rows(grid) == 2, "the two rules");

            // Collects "caption: text" for each message box that is closed, so the test can count
            // them and show them in a timeout message.
            var boxes = new System.Collections.Generic.List<string>();
            // Registers a handler for forms whose type is named MessageBoxForm: it reads the
            // private msgbox_text field by reflection (null when the field is absent) and closes
            // the box. It is registered again before each save.
            void CloseBoxes() => WhenShown<Form>(f => { boxes.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f)); f.Close(); }, f => f.GetType().Name == "MessageBoxForm");
            // The form is given the view's own private services, cache, publisher, tool view and
            // progress, so it talks to the same server and message sink as the view.
            var form = new CustomScanRule(view, (Welrotec.PatchPublisher.API.Svm.ISvmService)Field(view, "svmService"), (Welrotec.PatchPublisher.API.Svm.ISvmApiCacheService)Field(view, "cacheService"),
                (Welrotec.PatchPublisher.Controls.Core.IMessagePublisher)Field(view, "messagePublisher"), (Welrotec.PatchPublisher.ViewModels.IPatchPublisherToolView)Field(view, "patchPublisherToolView"), Messages,
                (IProgress<Welrotec.PatchPublisher.Core.ProgressData>)Field(view, "progress"));
            form.LoadViewData((Welrotec.PatchPublisher.Core.Settings.IPatchPublisherSettings)Field(view, "toolSettings"));
            form.Show();
            // A rule without a name is refused.
            CloseBoxes();
            // Saving with no name must raise exactly one message box and leave the server's two
            // rules unchanged.
            Call(form, "buttonSave_Click", form, EventArgs.Empty);
            Until(() => boxes.Count == 1, "the name check");
            Assert.Equal(2, Server("custom_rules").Count);

            // The Newtonsoft.Json assembly is a file that surely exists on disk and carries
            // version details to read.
            var file = typeof(JObject).Assembly.Location;
            Control Named(string name) => form.Controls.Find(name, true).First();
            Named("textCustomName").Text = "Json library";
            // What Browse does with the chosen file: read its version details.
            var args = new object[] { file, new CustomScanRule.CustomRuleFileData() };
            Call(form, "Update", args);
            form.customRuleFileData = (CustomScanRule.CustomRuleFileData)args[1];
            CloseBoxes();
            Call(form, "buttonSave_Click", form, EventArgs.Empty);
            // The save must add a third rule on the server and raise a second message box; the
            // boxes' text goes into the wait's description in case it times out.
            Until(() => Server("custom_rules").Count == 3 && boxes.Count == 2, "the saved rule; boxes: " + string.Join(" / ", boxes));
            // The stored file name is the bare name of the assembly file, without its directory.
            Assert.Contains(Server("custom_rules"), r => (string)r["name"] == "Json library" && (string)r["filename"] == Path.GetFileName(file));

            // Reloads the view so the new rule shows up as a third grid row before it is focused
            // and deleted.
            view.LoadViewData((Welrotec.PatchPublisher.Core.Settings.IPatchPublisherSettings)Field(view, "toolSettings"));
            Until(() => Rows(grid) == 3, "the new rule in the grid");
            var gridView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "gridViewCustomRules");
            gridView.FocusedRowHandle = Enumerable.Range(0, 3).First(i => ((ProductCustomRules)gridView.GetRow(i)).CustomRuleName == "Json library");
            WhenShown<PatchDeploymentDeleteForm>(f => ((SimpleButton)f.Controls["simpleButtonDelete"]).PerformClick());
            Call(view, "ShowDeleteWizard");
            Until(() => Rows(grid) == 2, "the rule's removal");
            // After the delete the server again holds only the two seeded rules.
            Assert.Equal(2, Server("custom_rules").Count);
        }
    }
}
