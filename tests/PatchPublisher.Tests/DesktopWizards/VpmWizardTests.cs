/*
 * Drives the VPM patch wizard inside a test host. Each test writes the connection list (and, in
 * one case, a product list) into a fresh save directory and builds a WizardKit on it. It then runs
 * its body through kit.Run. Menu loads the VPM view with a scripted message box and invokes the
 * context-menu handler for one row. FromMenu polls for the opened wizard so the checks run while
 * it is shown, and NextUntil walks pages forward. The tests end by comparing the "wizards" and
 * "tasks" snapshots the host recorded with what the pages held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Xml.Linq;
using Autofac;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.PatchManagement;
using PatchPublisher.Tests.Desktop;
using Xunit;

namespace PatchPublisher.Tests.DesktopWizards
{
    /// <summary>
    /// xUnit runs tests of the same collection one at a time, so these never overlap with other
    /// classes in "SettingsFile".
    /// </summary>
    [Collection("SettingsFile")]
    public class VpmWizardTests
    {
        /// <summary>
        /// Opens the wizard from the VPM view's "Create Update Package" menu item for the row of the given VPM id
        /// and, once its dialog shows, acts on it from inside the dialog's loop; the task ends when the act has.
        /// </summary>
        private static Task FromMenu(WizardKit kit, string vpmId, AnsweringMessageBox box, Action<VpmPatchWizardForm> act)
        {
            // Carries either completion or the exception thrown by act, so assertion failures
            // inside the dialog reach whoever awaits the task.
            var done = new TaskCompletionSource<bool>();
            // A Windows Forms timer ticks on the UI thread from whatever message loop is running,
            // including a dialog's own loop. It is started before Menu so that it keeps polling
            // while the wizard is up.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a visible wizard counts, so a form that exists but is not yet shown is
                // skipped until a later tick.
                var form = Application.OpenForms.OfType<VpmPatchWizardForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Disposing the timer before act stops further ticks, so act runs only once even
                // if ticks would fire while it waits.
                timer.Dispose();
                try { act(form); done.SetResult(true); }
                catch (Exception x) { done.SetException(x); }
                finally { form.Close(); }
            };
            timer.Start();
            Menu(kit, vpmId, box);
            // The task completes only after a tick finds the form; if no wizard ever shows, it
            // stays pending.
            return done.Task;
        }

        /// <summary>Clicks "Create Update Package" on the VPM view's row of the given VPM id.</summary>
        private static void Menu(WizardKit kit, string vpmId, AnsweringMessageBox box)
        {
            var view = (VendorPatchViewControl)kit.Container.ResolveNamed<IView>("VendorPatchViewControl");
            // Reflection sets the private messageBoxService field declared on
            // BasePatchViewControl, so the view's prompts go to the scripted box. This must happen
            // before the menu handler runs.
            typeof(BasePatchViewControl).GetField("messageBoxService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, box);
            view.LoadViewData(kit.Tool.GetToolSettings());
            var gridView = (GridView)WizardKit.Find<GridControl>(view, "gridControlVendorPatches").DefaultView;
            // Waits until the grid has at least one row before searching it.
            Assert.True(WizardKit.Pump(() => gridView.RowCount > 0), "the VPM grid stays empty");
            // First throws when no row's VpmId matches, failing the test at this point.
            gridView.FocusedRowHandle = Enumerable.Range(0, gridView.RowCount).First(i => ((ProductVpm)gridView.GetRow(i)).VpmId == vpmId);
            // Calls the private click handler directly with an item captioned "Create Update
            // Package", the caption that selects wizard creation.
            typeof(VendorPatchViewControl).GetMethod("OnContextMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new DevExpress.Utils.Menu.DXMenuCheckItem("Create Update Package", false, null, null), EventArgs.Empty });
        }

        /// <summary>Goes forward until the named page shows, waiting for each page to allow Next.</summary>
        private static void NextUntil(WizardControl wizard, string pageName)
        {
            // Capped at eight steps, so a page that never moves on ends in the assertion below
            // instead of looping forever.
            for (var i = 0; i < 8 && wizard.SelectedPage.Name != pageName; i++)
            {
                var page = wizard.SelectedPage;
                // Next is awaited because a page may hold it off until its data has loaded.
                Assert.True(WizardKit.Pump(() => page.AllowNext), "page " + page.Name + " never loads");
                WizardKit.Shot(wizard.FindForm(), "vpm-" + page.Name);
                wizard.GoNext();
                // The page change is awaited only briefly and not asserted. If the page refused,
                // the loop tries again and the final assertion reports it.
                WizardKit.Pump(() => wizard.SelectedPage != page, 10);
            }
            Assert.Equal(pageName, wizard.SelectedPage.Name);
            // A short pump after arriving lets the new page finish its show handling before the
            // caller touches its controls.
            WizardKit.Pump(() => false, 1);
        }

        /// <summary>Connections on the SVM stand-in (id, name, type) and an Intune one in the tool's settings.</summary>
        private static WizardKit Kit(string save, params (int Id, string Name, int Type)[] connections)
        {
            // Each tuple becomes one JSON object with a fixed daemon_guid. For example, (3,
            // "Tenant", 2) gives {"id":3,"name":"Tenant","daemon_guid":"d-1","connection_type":2}.
            Directory.CreateDirectory(Path.Combine(save, "svm"));
            File.WriteAllText(Path.Combine(save, "svm", "connections.json"), new JArray(connections.Select(c =>
                new JObject { ["id"] = c.Id, ["name"] = c.Name, ["daemon_guid"] = "d-1", ["connection_type"] = c.Type })).ToString());
            // The kit is built after the file is written, so the connections are in place from the
            // start.
            return new WizardKit(saveDir: save);
        }

        /// <summary>
        /// Replaces the tool's distribution systems with a single Intune system named "Tenant", the
        /// same name these tests give connection 3.
        /// </summary>
        private static void AddIntuneSettings(WizardKit k) => k.Tool.GetToolSettings().DistributionSystems =
            new List<Welrotec.PatchPublisher.Core.Model.IDistributionSystem> { new Welrotec.PatchPublisher.Core.Model.Intune.IntuneDistributionSystem { ConnectionName = "Tenant" } };

        /// <summary>
        /// An MSI vendor patch through every page as loaded from the SVM stand-in, two languages, a WSUS and an
        /// Intune connection with an All Devices assignment: the builder's XML carries what the pages hold and
        /// the SVM stand-in keeps it with both connections and the assignment.
        /// </summary>
        [DisplayFact]
        public void VendorPatchPublishesThePagesAsXml()
        {
            // A unique directory per run keeps runs apart. Delete failures from IOException are
            // swallowed so cleanup cannot hide the test's own result.
            var save = Path.Combine(Path.GetTempPath(), "vpm-wizard-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Connection 1 has type 1 and connection 3 has type 2; both are checked later.
                using (var kit = Kit(save, (1, "WSUS 1", 1), (3, "Tenant", 2)))
                {
                    // The Intune settings are set before the menu opens the wizard, so the wizard
                    // sees them when it loads.
                    kit.Run(k => { AddIntuneSettings(k); return FromMenu(k, "3001", new AnsweringMessageBox(), form =>
                    {
                        var wizard = WizardKit.Find<WizardControl>(form, "vpmPatchWizard");
                        WizardKit.Find<Control>(form, "description").Text = "Two connections, two languages";
                        NextUntil(wizard, "wizardPageRules");
                        // "Apply Package To": the third choice is read in full inside the group's own height and picked with the mouse.
                        var applicability = WizardKit.Find<RadioGroup>(form, "systemApplicability");
                        var both = SpsWizardTests.AllControls(applicability).OfType<RadioButton>().Single(b => b.Text == "Both 32-bit and 64-bit systems");
                        // Maps the button's rectangle through screen coordinates into the group's
                        // client space and requires it to lie wholly inside.
                        Assert.True(applicability.ClientRectangle.Contains(applicability.RectangleToClient(both.RectangleToScreen(both.ClientRectangle))), "the third choice is cut off");
                        // Clicks six pixels in at mid-height, the spot a user would hit on the
                        // radio mark.
                        DesktopPatches.PatchViewTestBase.MouseClick(both, new System.Drawing.Point(6, both.Height / 2));
                        foreach (var item in WizardKit.Find<CheckedListBoxControl>(form, "languages").Items.Where(i => i.Value.Equals("French") || i.Value.Equals("German")))
                            item.CheckState = CheckState.Checked;
                        WizardKit.Find<CheckEdit>(form, "onlyLanguages").Checked = true;
                        NextUntil(wizard, "wizardPageConnectionDetails");
                        var connections = WizardKit.Find<CheckedComboBoxEdit>(form, "checkedComboBoxConnections");
                        // Items load after the page shows, so the count of two is awaited before
                        // checking any.
                        Assert.True(WizardKit.Pump(() => connections.Properties.Items.Count == 2), "the connections never load");
                        // A comma-separated EditValue checks the items whose values are 1 and 3.
                        connections.EditValue = "1, 3";
                        // Index 0 turns Manage Assignments on, which brings the assignments page
                        // into the path.
                        WizardKit.Find<RadioGroup>(form, "radioGroupManageAssignment").SelectedIndex = 0;
                        NextUntil(wizard, "wizardPageManageAssignments");
                        var assignments = SpsWizardTests.AllControls(form).OfType<Welrotec.PatchPublisher.Views.DistributionSystems.Intune.IntuneAssignmentsUserControl>().Single();
                        WizardKit.Find<ComboBoxEdit>(assignments, "intuneConnectionList").SelectedIndex = 0;
                        // Choosing the first Intune connection fills three action panels. The
                        // first one is taken as the required assignment.
                        Assert.True(WizardKit.Pump(() => assignments.ActionTypeUserControlList.Count == 3), "no assignment panels");
                        var required = assignments.ActionTypeUserControlList[0];
                        // The private add-all-devices handler is invoked with a null sender, the
                        // same as a click on its link.
                        required.GetType().GetMethod("hyperLinkAddAllDevices_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(required, new object[] { null, EventArgs.Empty });
                        WizardKit.Shot(form, "vpm-wizardPageManageAssignments");
                        NextUntil(wizard, "completionWizardPage");
                        WizardKit.Find<SimpleButton>(form, "simpleButtonBuild").PerformClick();
                        var progress = WizardKit.Find<Control>(form, "richEditProgressControl");
                        // The build may take up to 60 pump units. On timeout, the progress text is
                        // shown as the failure message.
                        Assert.True(WizardKit.Pump(() => wizard.SelectedPage is CompletionWizardPage p && p.AllowFinish, 60), progress.Text);
                        WizardKit.Shot(form, "vpm-published");
                        Assert.Contains("The package was published.", progress.Text);

                        // Exactly one wizard record must exist; its data holds both the builder's
                        // XML text and the connection fields.
                        var data = (JObject)((JArray)k.Hosts.Svm.Snapshot("wizards")).Single()["data"];
                        var xml = XElement.Parse((string)data["xmlText"]);
                        Assert.Equal(("1001", "Contoso Reader", "Contoso Ltd.", "win64"), ((string)xml.Element("productID"), (string)xml.Element("productName"), (string)xml.Element("vendor"), (string)xml.Element("updatePackageArchitecture")));
                        Assert.Equal((string)data["guid"], (string)xml.Element("GUID"));
                        Assert.Equal("Two connections, two languages", (string)xml.Element("description"));
                        // This is the value expected for the third applicability choice clicked
                        // above.
                        Assert.Equal("2", (string)xml.Element("systemApplicability"));
                        Assert.Equal("/qn /norestart", (string)xml.Element("silentParams"));
                        Assert.Contains("var silentParams = \"/qn /norestart\";", (string)xml.Element("execute"));
                        // The generated script embeds the same GUID that the stored record
                        // carries.
                        Assert.Contains("var guid = \"" + (string)data["guid"] + "\";", (string)xml.Element("execute"));
                        Assert.Equal("ContosoReader_11.4.2_x64.msi", (string)xml.Element("packageFiles").Element("packageFile"));
                        Assert.Equal(@"%PROGRAMFILES%\Contoso\Reader\reader.exe", (string)xml.Element("applicabilityPaths").Element("applicabilityPath"));
                        Assert.Equal(("11.0.0.0", "11.4.2.0"), ((string)xml.Element("minVersion"), (string)xml.Element("secureVersion")));
                        Assert.Equal("true", (string)xml.Element("onlyLanguages"));
                        Assert.Equal(new[] { "French", "German" }, xml.Element("languages").Elements("language").Select(l => l.Value));
                        Assert.Equal(("3001", "/qn /norestart"), ((string)data["vpmId"], (string)data["spsParams"]));
                        // Sorting makes the check independent of the order the connections were
                        // stored.
                        Assert.Equal(new[] { 1, 3 }, data["connection_id"].ToObject<int[]>().OrderBy(i => i));
                        var assignment = (JObject)((JArray)data["assignment_connections"]).Single();
                        Assert.Equal((3, "All Devices"), ((int)assignment["connection_id"], (string)assignment["group_name"]));
                        // Two tasks, one for each of the two checked connections.
                        Assert.Equal(2, ((JArray)k.Hosts.Svm.Snapshot("tasks")).Count);
                        Assert.All((JArray)k.Hosts.Svm.Snapshot("tasks"), t => Assert.Equal(("[1036,1031]", 1036, "both32and64"), (t["data"]["package_only_langs"].ToString(Newtonsoft.Json.Formatting.None), (int)t["data"]["primary_language"], (string)t["data"]["package_system"])));
                    }); });
                }
            }
            finally { try { Directory.Delete(save, true); } catch (IOException) { } }
        }
    
        /// <summary>
        /// What the pages refuse: a No to the Microsoft-product warning closes the wizard before it shows; Next
        /// with no connection checked stays on Connection Details; with Manage Assignments Yes, checking ConfigMgr
        /// beside Intune warns and unchecks the type checked later in the list.
        /// </summary>
        [DisplayFact]
        public void PagesRefuseWhatTheyCheck()
        {
            var save = Path.Combine(Path.GetTempPath(), "vpm-wizard-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Connection 3 is type 2 and connection 4 is type 5; together they trigger the
                // managed-deployment conflict.
                using (var kit = Kit(save, (3, "Tenant", 2), (4, "Site", 5)))
                {
                    // Copies the products shipped with the tests into the save directory with the
                    // first product's vendor changed, so row 3001 draws the vendor warning.
                    var products = JArray.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "svm", "products.json")));
                    products[0]["vendor_id"] = 4; // Microsoft's
                    File.WriteAllText(Path.Combine(save, "svm", "products.json"), products.ToString());
                    // Declared outside kit.Run so the dismiss timer can record captions for the
                    // assertions below.
                    var warned = new List<string>();
                    kit.Run(k =>
                    {
                        // Answering No must stop the wizard from ever opening.
                        var no = new AnsweringMessageBox { Answer = DialogResult.No };
                        Menu(k, "3001", no);
                        Assert.True(WizardKit.Pump(() => no.Said.Count > 0), "no warning");
                        // An extra pump gives a wizard time to appear if it were going to, so the
                        // empty check below means something.
                        WizardKit.Pump(() => false, 1);
                        Assert.Equal(new[] { "This is a Microsoft product. Microsoft publishes its own updates through WSUS. Do you want to continue?" }, no.Said);
                        Assert.Empty(Application.OpenForms.OfType<VpmPatchWizardForm>());

                        return FromMenu(k, "3001", new AnsweringMessageBox(), form =>
                        {
                            var wizard = WizardKit.Find<WizardControl>(form, "vpmPatchWizard");
                            NextUntil(wizard, "wizardPageConnectionDetails");
                            var connections = WizardKit.Find<CheckedComboBoxEdit>(form, "checkedComboBoxConnections");
                            Assert.True(WizardKit.Pump(() => connections.Properties.Items.Count == 2), "the connections never load");
                            // With nothing checked, Next must leave the page unchanged and set the
                            // combo's error text.
                            wizard.GoNext();
                            WizardKit.Pump(() => false, 1);
                            Assert.Equal(("wizardPageConnectionDetails", "Connections cannot be empty."), (wizard.SelectedPage.Name, connections.ErrorText));

                            WizardKit.Find<RadioGroup>(form, "radioGroupManageAssignment").SelectedIndex = 0;
                            // Warnings raised while EditValue is set are closed by this timer. The
                            // list is copied with ToList first because closing a form changes
                            // Application.OpenForms.
                            var dismiss = new Timer { Interval = 50 };
                            dismiss.Tick += (s, e) =>
                            {
                                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Invalid Connection Selection for Managed Deployments").ToList())
                                { warned.Add(box.Text); box.Close(); }
                            };
                            dismiss.Start();
                            connections.EditValue = "3, 4";
                            // The timer is disposed once setting EditValue returns, so later
                            // dialogs in this test are left alone.
                            dismiss.Dispose();
                            Assert.Single(warned);
                            // Only 3 stays checked: connection 4, the type later in the list, was
                            // unchecked after the warning.
                            Assert.Equal(new object[] { 3 }, connections.Properties.Items.GetCheckedValues());
                        });
                    });
                }
            }
            finally { try { Directory.Delete(save, true); } catch (IOException) { } }
        }
    }
}
