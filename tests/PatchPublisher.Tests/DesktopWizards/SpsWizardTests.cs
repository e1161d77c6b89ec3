/*
 * These wizard tests open the SPS package wizard as the program does: from a loaded SPS grid or
 * the agent view, with services taken from the kit's Autofac container. Modal forms and dialogs
 * are handled by OnShown, a UI timer that finds the form once it is visible. OnShown runs the
 * work, stores any exception in a failures list and then closes the form. The helpers NextUntil,
 * CheckConnections and PublishFromSummary walk the pages, tick connections and publish. Each test
 * then reads the records kept by the SVM host (wizards, tasks) and checks the package XML inside
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.Views.PatchManagement;
using PatchPublisher.Tests.Desktop;
using Xunit;
using Xunit.Abstractions;

namespace PatchPublisher.Tests.DesktopWizards
{
    /// <summary>A message box that answers instead of showing itself, and keeps what it was asked.</summary>
    internal sealed class AnsweringMessageBox : IMessageBoxService
    {
        /// <summary>
        /// Every message passed to any method is added, in call order. Tests count and inspect
        /// these.
        /// </summary>
        public List<string> Said { get; } = new List<string>();
        /// <summary>
        /// Defaults to Yes; a test can change it between questions.
        /// </summary>
        public DialogResult Answer { get; set; } = DialogResult.Yes;
        public DialogResult ShowWarning(string message, string caption) { Said.Add(message); return Answer; }
        public DialogResult ShowQuestion(string message, string caption) { Said.Add(message); return Answer; }
        public DialogResult ShowWarning(string message, string caption, MessageBoxButtons buttons) { Said.Add(message); return Answer; }
        public void ShowError(string message, string caption) => Said.Add(message);
        /// <summary>
        /// No message is passed here, so a fixed text is recorded instead.
        /// </summary>
        public void ShowSessionExpiredError() => Said.Add("session expired");
        public DialogResult ShowError(string message, string caption, MessageBoxButtons buttons) { Said.Add(message); return Answer; }
        public void ShowInfo(string message, string caption) => Said.Add(message);
    }

    [Collection("SettingsFile")]
    public class SpsWizardTests
    {
        private readonly ITestOutputHelper output;
        public SpsWizardTests(ITestOutputHelper output) => this.output = output;

        /// <summary>The SPS view as the program shows it, its grid filled from the SVM stand-in, the first row focused.</summary>
        internal static async Task<SpsPatchViewControl> SpsView(WizardKit kit)
        {
            // Resolved by name from the container, as the program gets its views.
            var view = (SpsPatchViewControl)kit.Container.ResolveNamed<IView>("SpsPatchViewControl");
            view.LoadViewData(kit.Tool.GetToolSettings());
            // Finds the grid by its name and falls back to the first GridControl anywhere in the
            // view.
            var grid = view.Controls.Find("gridControlPatches", true).OfType<GridControl>().FirstOrDefault()
                       ?? AllControls(view).OfType<GridControl>().First();
            var gridView = (GridView)grid.DefaultView;
            // The rows come from the host after loading, so the test waits for them.
            Assert.True(WizardKit.Pump(() => gridView.RowCount > 0), "the SPS grid stays empty");
            gridView.FocusedRowHandle = 0;
            // The wizard reads the chosen row from RowSelected, so it is set directly as well as
            // focused.
            view.RowSelected = gridView.GetRow(0);
            // Yields so that the caller continues after the UI messages queued so far.
            await Task.Yield();
            return view;
        }

        internal static IEnumerable<Control> AllControls(Control root)
            => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        internal static SpsPatchWizardForm NewWizard(WizardKit kit, IPatchView view, SpsPackageType type, IMessageBoxService box)
        {
            var c = kit.Container;
            // Built directly, not resolved, so the given message box replaces the real one.
            var form = new SpsPatchWizardForm(view, type, c.Resolve<IMessagePublisher>(), box, c.Resolve<ISvmService>(), c.Resolve<ISvmApiCacheService>(),
                c.Resolve<IPatchPublisherToolView>(), c.Resolve<IDistributionService>());
            if (view != null)
                form.SvmCheckLoginResult = (SvmCheckLoginResult)typeof(BasePatchViewControl).GetField("SvmCheckLoginResult", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(view);
            return form;
        }

        /// <summary>Goes forward until the named page shows, waiting for each page's control to load.</summary>
        internal static void NextUntil(WizardControl wizard, string pageName)
        {
            // Eight steps at most, so a page that never moves cannot loop forever.
            for (var i = 0; i < 8 && wizard.SelectedPage.Name != pageName; i++)
            {
                var page = wizard.SelectedPage;
                // Next is pressed only once the page allows it and has its content.
                Assert.True(WizardKit.Pump(() => page.AllowNext && page.Controls.Count > 0), "page " + page.Name + " never loads");
                WizardKit.Shot(wizard.FindForm(), "sps-" + page.Name);
                wizard.GoNext();
                // Does not fail on its own; the final assert catches a page that never left.
                WizardKit.Pump(() => wizard.SelectedPage != page, 10);
            }
            Assert.Equal(pageName, wizard.SelectedPage.Name);
            WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0, 10);
        }

        /// <summary>
        /// An install package of the first SPS product, through every page as loaded from the SVM
        /// stand-in, published to one connection: the builder's XML carries what the pages hold,
        /// the SVM stand-in keeps it and queues a publish task for the connection's daemon.
        /// </summary>
        [DisplayFact]
        public void InstallPackagePublishesThePagesAsXmlAndQueuesAPublishTask()
        {
            using (var kit = KitWithConnections())
            {
                kit.Run(async k =>
                {
                    var view = await SpsView(k);
                    var box = new AnsweringMessageBox();
                    var form = NewWizard(k, view, SpsPackageType.Install, box);
                    // The default data is loaded before Show, so the first page opens already
                    // filled.
                    await form.LoadDefaultData();
                    form.Show();
                    var wizard = WizardKit.Find<WizardControl>(form, "spsPatchWizard");
                    Assert.Equal("Create Update Package Wizard", form.Text);
                    WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0);
                    WizardKit.Find<Control>(form, "description").Text = "Two files, one rule";
                    // The installer's options, picked with the mouse: the restart group's second choice, the shortcut's tick.
                    var options = WizardKit.Find<Control>(form, "optionalParameters");
                    var force = AllControls(options).OfType<RadioButton>().Single(b => b.Text == "Force restart");
                    // Clicks near the left edge at mid-height, where the radio button sits.
                    DesktopPatches.PatchViewTestBase.MouseClick(force, new System.Drawing.Point(6, force.Height / 2));
                    var shortcut = AllControls(options).OfType<DevExpress.XtraEditors.CheckedListBoxControl>().Single();
                    // Clicks the middle of the first item: its top plus half the item height.
                    DesktopPatches.PatchViewTestBase.MouseClick(shortcut, new System.Drawing.Point(8, shortcut.GetItemRectangle(0).Top + shortcut.ItemHeight / 2));
                    NextUntil(wizard, "wizardPagePackageContents");
                    // The German installer as a second file, chosen in the localised files dialog.
                    var failures = new List<Exception>();
                    // Registered before the click because the dialog blocks the click until it
                    // closes. The timer still ticks inside the dialog's loop.
                    OnShown<Welrotec.PatchPublisher.Views.PatchManagement.DialogViews.AddNewLocalisedFilesView>(d =>
                    {
                        var languages = WizardKit.Find<DevExpress.XtraEditors.CheckedListBoxControl>(d, "checkedListBoxLanguages").Items;
                        Assert.Equal(new[] { "English", "German" }, languages.Select(i => i.Value.ToString()));
                        Assert.Empty(languages.GetCheckedValues());
                        // Ticks the second language, German.
                        languages[1].CheckState = CheckState.Checked;
                        WizardKit.Shot(d, "sps-" + d.Name);
                        WizardKit.Find<Button>(d, "simpleButtonOk").PerformClick();
                    }, failures);
                    WizardKit.Find<Button>(form, "buttonLocalisationFile").PerformClick();
                    // Asserts inside the dialog work land in failures, so an empty list means they
                    // passed.
                    Assert.Empty(failures);
                    NextUntil(wizard, "wizardPageConnectionDetails");
                    Assert.Empty(box.Said);
                    // Ticks the first of the two connections.
                    CheckConnections(form, 1);
                    Assert.Contains("The package was published.", PublishFromSummary(wizard));

                    // Exactly one wizard record must exist, and its data holds the XML the builder
                    // produced.
                    var data = (Newtonsoft.Json.Linq.JObject)((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("wizards")).Single()["data"];
                    var xml = System.Xml.Linq.XElement.Parse((string)data["xmlText"]);
                    Assert.Equal("1001", (string)xml.Element("productID"));
                    Assert.Equal("Update", (string)xml.Element("packageType"));
                    Assert.Equal("Two files, one rule", (string)xml.Element("description"));
                    Assert.Equal("js", (string)xml.Element("source"));
                    Assert.Contains("var optionalParams = \" /forcerestart SHORTCUT=1\";", (string)xml.Element("execute"));
                    // The part after "/sps/" (five characters) drops the host address. The second
                    // file sits under its language folder.
                    Assert.Equal(new[] { "1001/ContosoReader_11.4.2_x64.msi", "1001/German/ContosoReader_11.4.2_x64.msi" }, xml.Element("packageFiles").Elements("packageFile").Select(e => ((string)e).Substring(((string)e).IndexOf("/sps/") + 5)));
                    Assert.Equal(@"%PROGRAMFILES%\Contoso\Reader\reader.exe", (string)xml.Element("applicabilityPaths").Element("applicabilityPath"));
                    Assert.Equal(("11.0.0.0", "11.4.2.0", "2"), ((string)xml.Element("minVersion"), (string)xml.Element("secureVersion"), (string)xml.Element("systemApplicability")));
                    Assert.Equal(new[] { 1 }, data["connection_id"].ToObject<int[]>());
                    var task = ((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("tasks")).Single();
                    // The task's package_id is the guid of the stored wizard record, which ties
                    // the task to this package.
                    Assert.Equal(("publish_package", "WSUS 1", (string)data["guid"]), ((string)task["task_type"], (string)task["data"]["connection_name"], (string)task["data"]["package_id"]));
                });
            }
        }

        /// <summary>
        /// What the pages refuse: an empty package name, missing versions, "only these languages"
        /// with none chosen, and going on from the connections page with none checked.
        /// </summary>
        [DisplayFact]
        public void PagesRefuseAnEmptyNameMissingVersionsNoLanguageAndNoConnection()
        {
            using (var kit = KitWithConnections())
            {
                kit.Run(async k =>
                {
                    var form = NewWizard(k, await SpsView(k), SpsPackageType.Install, new AnsweringMessageBox());
                    await form.LoadDefaultData();
                    form.Show();
                    var wizard = WizardKit.Find<WizardControl>(form, "spsPatchWizard");
                    WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0);
                    var name = WizardKit.Find<Control>(form, "packageName");
                    // A lone space counts as an empty name.
                    name.Text = " ";
                    // The refusing box's caption equals the wizard's text.
                    Assert.Equal(("wizardPageConfiguration", wizard.Text), Refused(wizard));
                    name.Text = "Reader";
                    NextUntil(wizard, "wizardPageRules");
                    ((DevExpress.XtraEditors.CheckEdit)WizardKit.Find<Control>(form, "onlyLanguages")).Checked = true;
                    Assert.Equal(("wizardPageRules", wizard.Text), Refused(wizard));
                    ((DevExpress.XtraEditors.CheckedListBoxControl)WizardKit.Find<Control>(form, "languages")).Items[0].CheckState = CheckState.Checked;
                    NextUntil(wizard, "wizardPageConnectionDetails");

                    var paths = AllControls(form).OfType<Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls.ApplicabilityCriteriaPathsControl>().Single();
                    // Key is the pass flag of ValidateControl's result; clearing minVersion turns
                    // it to false.
                    Assert.True(paths.ValidateControl().Key);
                    WizardKit.Find<Control>(paths, "minVersion").Text = "";
                    Assert.False(paths.ValidateControl().Key);

                    var combo = WizardKit.Find<DevExpress.XtraEditors.CheckedComboBoxEdit>(form, "checkedComboBoxConnections");
                    Assert.True(WizardKit.Pump(() => combo.Properties.Items.Count == 2));
                    wizard.GoNext();
                    // Just runs the message loop briefly; the condition is never met on purpose.
                    WizardKit.Pump(() => false, 1);
                    Assert.Equal(("wizardPageConnectionDetails", "Connections cannot be empty."), (wizard.SelectedPage.Name, combo.ErrorText));
                    // Nothing was refused late: no wizard record reached the host.
                    Assert.Empty((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("wizards"));
                });
            }
        }

        /// <summary>Next on the current page: the page it stays on and the caption of the message box that refused it.</summary>
        private static (string Page, string Caption) Refused(WizardControl wizard)
        {
            string caption = null;
            var failures = new List<Exception>();
            // The message box is matched by its form's type name. OnShown closes it once the
            // caption is read.
            OnShown<Form>(box => caption = box.Text, failures, f => f.GetType().Name == "MessageBoxForm");
            wizard.GoNext();
            // Waits until the box has shown and been read.
            WizardKit.Pump(() => caption != null, 10);
            return (wizard.SelectedPage.Name, caption);
        }

        /// <summary>
        /// The wizard shown as the program shows it (modal): its Cancel asks first; No keeps it open with what
        /// was entered, Yes closes it.
        /// </summary>
        [DisplayFact]
        public void CancelClosesTheWizardOnlyWhenTheAnswerIsYes()
        {
            using (var kit = KitWithConnections())
            {
                kit.Run(async k =>
                {
                    // The first question is answered No.
                    var box = new AnsweringMessageBox { Answer = DialogResult.No };
                    var form = NewWizard(k, await SpsView(k), SpsPackageType.Install, box);
                    await form.LoadDefaultData();
                    var failures = new List<Exception>();
                    // Registered before ShowDialog, which blocks; the work runs inside the
                    // dialog's own loop.
                    OnShown<SpsPatchWizardForm>(f =>
                    {
                        var wizard = WizardKit.Find<WizardControl>(f, "spsPatchWizard");
                        WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0);
                        WizardKit.Find<Control>(f, "packageName").Text = "Reader kept";
                        // The Cancel button is found by its text, which equals the wizard's
                        // CancelText.
                        var cancel = wizard.Controls.OfType<Button>().Single(b => b.Text == wizard.CancelText);
                        cancel.PerformClick();
                        // After No, the form is still visible with no result, and the name typed
                        // in is kept.
                        Assert.Equal((true, DialogResult.None, "Reader kept"), (f.Visible, f.DialogResult, WizardKit.Find<Control>(f, "packageName").Text));
                        box.Answer = DialogResult.Yes;
                        cancel.PerformClick();
                        // After Yes, the result is Cancel, so OnShown does not close the form
                        // itself.
                        Assert.Equal(DialogResult.Cancel, f.DialogResult);
                    }, failures);
                    Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                    Assert.Empty(failures);
                    // Both clicks asked, so two questions were recorded.
                    Assert.Equal(2, box.Said.Count);
                });
            }
        }

        /// <summary>The program against an SVM stand-in that holds two WSUS connections (ids 1 and 2) of one daemon.</summary>
        internal static WizardKit KitWithConnections()
        {
            var save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sps-wizard-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(save, "svm"));
            // One daemon guid shared by both connections.
            var daemon = Guid.NewGuid().ToString("D");
            // Writes a JSON array of two connections with ids 1 and 2, named by their id.
            System.IO.File.WriteAllText(System.IO.Path.Combine(save, "svm", "connections.json"), new Newtonsoft.Json.Linq.JArray(new[] { 1, 2 }.Select(i =>
                new Newtonsoft.Json.Linq.JObject { ["id"] = i, ["name"] = "WSUS " + i, ["daemon_guid"] = daemon, ["connection_type"] = 1, ["server_id"] = "localhost:8530" })).ToString());
            // The kit runs against this folder, so the host starts with these connections.
            return new WizardKit(saveDir: save);
        }

        /// <summary>Runs the work on the first form of type T that shows (a modal one runs its own loop, where a timer still ticks), then closes it.</summary>
        internal static void OnShown<T>(Action<T> work, List<Exception> failures, Func<T, bool> which = null) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, including inside a modal form's loop.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Takes the first visible form of type T that passes the optional filter.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                // Nothing shown yet, so the timer keeps ticking.
                if (form == null) return;
                // Disposed first, so the work runs once even if it pumps messages itself.
                timer.Dispose();
                // The exception is stored instead of thrown inside the tick; the test asserts on
                // failures later.
                try { work(form); } catch (Exception ex) { failures.Add(ex); }
                System.IO.File.AppendAllText("/tmp/spswiz-log.txt", "closing\n");
                // A page's editor that fails its own validation (an empty template name) would keep the form open.
                form.FormClosing += (a, b) => b.Cancel = false;
                // Closed only if the work left it open; a set DialogResult already closes a modal
                // form.
                if (!form.IsDisposed && form.Visible && form.DialogResult == DialogResult.None) form.Close();
                System.IO.File.AppendAllText("/tmp/spswiz-log.txt", "closed " + form.Visible + "\n");
            };
            timer.Start();
        }

        /// <summary>Goes on to the completion page and publishes with its button, as the user does; the messages it showed.</summary>
        internal static List<string> PublishFromSummary(WizardControl wizard)
        {
            // Publishing happens from the completion page's own button.
            NextUntil(wizard, "completionWizardPage");
            var messages = new List<string>();
            var summary = AllControls(wizard).OfType<Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls.PackageSummaryControl>().Single();
            // The first rich edit in the summary holds the progress text that is returned.
            var progress = AllControls(summary).OfType<DevExpress.XtraRichEdit.RichEditControl>().First();
            WizardKit.Find<DevExpress.XtraEditors.SimpleButton>(summary, "buttonPublish").PerformClick();
            // Waits up to 60 for Finish to be allowed; a failure shows the progress text.
            Assert.True(WizardKit.Pump(() => wizard.SelectedPage.AllowFinish, 60), progress.Text);
            WizardKit.Shot(wizard.FindForm(), "sps-completionWizardPage");
            // Returns one entry per line of the progress text, with blank lines dropped.
            return progress.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>Waits for the connection page's list (loaded when the page is made) and checks its first count items.</summary>
        internal static void CheckConnections(Form form, int count)
        {
            var items = WizardKit.Find<DevExpress.XtraEditors.CheckedComboBoxEdit>(form, "checkedComboBoxConnections").Properties.Items;
            // Always waits for the two connections that KitWithConnections seeds.
            Assert.True(WizardKit.Pump(() => items.Count == 2), "the connection list stays empty");
            // Ticks the first count items, so 1 picks id 1 and 2 picks both.
            foreach (var item in items.Take(count))
                item.CheckState = CheckState.Checked;
        }

        /// <summary>Picks the file in the open-file dialog (Mono's own form): its name typed in, then Open.</summary>
        internal static void PickFile(string path, List<Exception> failures) => OnShown<Form>(d =>
        {
            // The only empty combo box in the dialog is taken as its file-name box.
            AllControls(d).OfType<ComboBox>().First(c => c.Text == "").Text = path;
            AllControls(d).OfType<Button>().First(b => b.Text == "Open").PerformClick();
        }, failures, f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");

        /// <summary>Fills a path dialog (AddNewLocalFileView, AddNewWebFileView): first a value it refuses, then one it takes.</summary>
        internal static void AnswerPathDialog<T>(string wrong, string error, string right, List<Exception> failures) where T : Welrotec.PatchPublisher.Views.PatchManagement.DialogViews.PathDialogBase
            => OnShown<T>(d =>
            {
                var text = WizardKit.Find<DevExpress.XtraEditors.TextEdit>(d, "textEditPath");
                var add = WizardKit.Find<DevExpress.XtraEditors.SimpleButton>(d, "simpleButtonAdd");
                text.Text = wrong;
                // The refused value must leave the dialog open, showing the error under the box.
                add.PerformClick();
                Assert.Equal((error, DialogResult.None), (text.ErrorText, d.DialogResult));
                WizardKit.Shot(d, "sps-" + d.Name);
                text.Text = right;
                add.PerformClick();
                // The accepted value closes the dialog with Yes.
                Assert.Equal(DialogResult.Yes, d.DialogResult);
            }, failures);

        /// <summary>
        /// A custom package of the first SPS product, opened from the SPS grid's menu: an edited
        /// script, a second file to download and a path added through their dialogs, published to
        /// both connections from the summary page. The custom builder's XML holds it all, the
        /// files after the first travel as the package list, and each connection gets a task.
        /// </summary>
        [DisplayFact]
        public void CustomPackagePublishesWithTheFilesAndPathsAddedThroughTheDialogs()
        {
            using (var kit = KitWithConnections())
            {
                var failures = new List<Exception>();
                kit.Run(async k =>
                {
                    var view = await SpsView(k);
                    // The second file's address lies on the SVM host.
                    var second = k.Hosts.SvmUri + "files/sps/1001/second.msi";
                    // All the work runs in the wizard's own loop, opened by ShowPatchWizard at the
                    // end.
                    OnShown<SpsPatchWizardForm>(form =>
                    {
                        var wizard = WizardKit.Find<WizardControl>(form, "spsPatchWizard");
                        WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0);
                        // A custom package shows its own caption.
                        Assert.Equal("Create Custom Package Wizard", form.Text);
                        WizardKit.Find<Control>(form, "packageName").Text = "Reader custom";
                        NextUntil(wizard, "wizardPagePackageContents");
                        var script = WizardKit.Find<DevExpress.XtraEditors.MemoEdit>(form, "memoEditScript");
                        script.Text += "\r\n// checked by hand";
                        // Registered before the click that opens the dialog; an ftp address is
                        // refused.
                        AnswerPathDialog<Welrotec.PatchPublisher.Views.PatchManagement.DialogViews.AddNewWebFileView>("ftp://127.0.0.1/x.msi", "Enter an http or https address.", second, failures);
                        WizardKit.Find<Button>(form, "buttonDownloadFile").PerformClick();
                        NextUntil(wizard, "wizardPagePaths");
                        // A wildcard in the path is refused as holding characters a path can't
                        // hold.
                        AnswerPathDialog<Welrotec.PatchPublisher.Views.PatchManagement.DialogViews.AddNewLocalFileView>("%ProgramFiles%\\Contoso\\*.exe", "The path holds characters a path can't hold.", "%ProgramFiles%\\Contoso\\Reader\\helper.exe", failures);
                        WizardKit.Find<Button>(form, "buttonAddPath").PerformClick();
                        // Two paths from a CSV file; then a file that can't be read, which the failure form tells.
                        var csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                        // A header line and two paths.
                        System.IO.File.WriteAllLines(csv, new[] { "path", @"%ProgramFiles%\Contoso\Reader\a.dll", @"%ProgramFiles%\Contoso\Reader\b.dll" });
                        PickFile(csv, failures);
                        WizardKit.Find<Button>(form, "buttonImportPath").PerformClick();
                        var told = false;
                        // Registered before the second pick, so it catches the form the failed
                        // read shows.
                        OnShown<Welrotec.PatchPublisher.Views.PatchManagement.DialogViews.ImportPathOpenFileFailureForm>(d => { told = true; WizardKit.Shot(d, "sps-" + d.Name); }, failures);
                        PickFile("/proc/self/mem", failures);
                        WizardKit.Find<Button>(form, "buttonImportPath").PerformClick();
                        Assert.True(told, "no failure form");
                        System.IO.File.Delete(csv);
                        NextUntil(wizard, "wizardPageConnectionDetails");
                        // Ticks both connections, so two tasks are expected.
                        CheckConnections(form, 2);
                        Assert.Contains("The package was published.", PublishFromSummary(wizard));

                        var data = (Newtonsoft.Json.Linq.JObject)((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("wizards")).Single()["data"];
                        var xml = System.Xml.Linq.XElement.Parse((string)data["xmlText"]);
                        Assert.Equal(("Custom", "1001", "Reader custom"), ((string)xml.Element("packageType"), (string)xml.Element("productID"), (string)xml.Element("packageName")));
                        Assert.Contains("var title = \"Reader custom\";", (string)xml.Element("execute"));
                        Assert.EndsWith("// checked by hand", (string)xml.Element("execute"));
                        // Here the full URLs are compared: the product's own file, then the
                        // downloaded one.
                        Assert.Equal(new[] { k.Hosts.SvmUri + "files/sps/1001/ContosoReader_11.4.2_x64.msi", second }, xml.Element("packageFiles").Elements("packageFile").Select(e => (string)e));
                        // The product's own path comes first and is skipped; then the added path
                        // and the two from the CSV follow, in order.
                        Assert.Equal(new[] { "helper.exe", "a.dll", "b.dll" }, xml.Element("applicabilityPaths").Elements("applicabilityPath").Select(e => ((string)e).Split('\\').Last()).Skip(1));
                        // The package field is a JSON string listing only the files after the
                        // first.
                        Assert.Equal(second, (string)Newtonsoft.Json.Linq.JArray.Parse((string)data["package"]).Single()["url"]);
                        Assert.Equal(4, (int)data["packageType"]);
                        Assert.Equal(new[] { 1, 2 }, data["connection_id"].ToObject<int[]>());
                        // One task per ticked connection.
                        Assert.Equal(2, ((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("tasks")).Count);
                    }, failures);
                    view.ShowPatchWizard(SpsPackageType.Custom);
                });
                Assert.Empty(failures);
            }
        }

        /// <summary>
        /// An agent deployment package from the agent view's button: the agent's fixed file, rule
        /// and versions (the SVM's agent version) in the agent builder's XML, queued for one connection.
        /// </summary>
        [DisplayFact]
        public void AgentPackageFromTheAgentViewPublishesTheAgentFileAndRule()
        {
            using (var kit = KitWithConnections())
            {
                var failures = new List<Exception>();
                kit.Run(async k =>
                {
                    var view = (AgentDeploymentViewControl)k.Container.ResolveNamed<IView>("AgentDeploymentViewControl");
                    view.LoadViewData(k.Tool.GetToolSettings());
                    // The login result is a private property on this view.
                    var login = typeof(AgentDeploymentViewControl).GetProperty("SvmCheckLoginResult", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The wizard needs the login result, so the test waits until the view has set
                    // it.
                    Assert.True(WizardKit.Pump(() => login.GetValue(view) != null));
                    // Set by the work, so the final wait can tell "never shown" apart from
                    // "closed".
                    var shown = false;
                    OnShown<SpsPatchWizardForm>(form =>
                    {
                        shown = true;
                        var wizard = WizardKit.Find<WizardControl>(form, "spsPatchWizard");
                        WizardKit.Pump(() => wizard.SelectedPage.Controls.Count > 0);
                        NextUntil(wizard, "wizardPageConnectionDetails");
                        CheckConnections(form, 1);
                        var messages = PublishFromSummary(wizard);
                        Assert.Contains("The package was published.", messages);
                        var data = (Newtonsoft.Json.Linq.JObject)((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("wizards")).Single()["data"];
                        var xml = System.Xml.Linq.XElement.Parse((string)data["xmlText"]);
                        Assert.Equal(("Agent", "0", "SVM Agent", "Welrotec"), ((string)xml.Element("packageType"), (string)xml.Element("productID"), (string)xml.Element("productName"), (string)xml.Element("vendor")));
                        // The patched and secure versions are both the agent version from the SVM
                        // host.
                        Assert.Equal(("1.0.0.0", "7.6.0.15", "7.6.0.15"), ((string)xml.Element("minVersion"), (string)xml.Element("secureVersion"), (string)xml.Element("patchedVersion")));
                        Assert.Equal(k.Hosts.SvmUri + "csi/agent/csia.exe", (string)xml.Element("packageFiles").Element("packageFile"));
                        Assert.Contains("var silentParams = \"-i\";", (string)xml.Element("execute"));
                        Assert.Equal(@"%ProgramFiles%\Welrotec\SVM Agent\csia.exe", (string)xml.Element("applicabilityPaths").Element("applicabilityPath"));
                        Assert.Equal("true", (string)xml.Element("applicabilityPaths").Element("alwaysInstallable"));
                        Assert.Equal(new[] { 1 }, data["connection_id"].ToObject<int[]>());
                        Assert.Equal("WSUS 1", (string)((Newtonsoft.Json.Linq.JArray)k.Hosts.Svm.Snapshot("tasks")).Single()["data"]["connection_name"]);
                    }, failures);
                    WizardKit.Find<Button>(view, "CreateAgentPackage").PerformClick();
                    // Waits up to 120 for the wizard to have shown and then closed.
                    Assert.True(WizardKit.Pump(() => shown && !Application.OpenForms.OfType<SpsPatchWizardForm>().Any(f => f.Visible), 120), "no wizard");
                });
                // Checked after Run, once the work inside the wizard's loop has ended.
                Assert.Empty(failures);
            }
        }
    }
}
