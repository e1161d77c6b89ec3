/*
 * Drives the SVM Connection view and the Intune migration on view load through
 * SettingsViewHarness. Each test opens ToolSettingsControl from the left menu, waits for the
 * stored token to report "Connection Active", then sets private controls by Field and calls
 * handlers by name. It checks the output text, the status label, the in-memory settings and the
 * settings file as read back by SavedSettings. Both classes share the "SettingsFile" xunit
 * collection, so they never run in parallel over the one settings file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Stubs.Hosts;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.Views.PatchManagement;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The SVM Connection view (ToolSettingsControl) against the SVM stand-in.</summary>
    [Collection("SettingsFile")]
    public class SvmConnectionViewTests : SettingsViewHarness
    {
        [DisplayFact]
        public void TestConnectionSignsInSavesTheTokenAndRefusesAnEmptyServer()
        {
            var view = Open<ToolSettingsControl>();
            // The stored token is checked when the view loads.
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the token check");

            // Server type 1 with an empty site URL must fail the test connection and mark the
            // connection inactive.
            Field<ComboBoxEdit>(view, "comboBoxEditServerType").SelectedIndex = 1;
            Field<TextEdit>(view, "textEditSiteUrl").Text = "";
            Field<TextEdit>(view, "textEditPassword").Text = "Passw0rd!";
            Click(view, "buttonTest_Click");
            WaitFor(() => Output.Contains("Test SVM connection failed!"), "the empty server's failure");
            Assert.Equal("Connection Inactive", Field<LabelControl>(view, "labelControlConnectionStatus").Text);

            Field<TextEdit>(view, "textEditSiteUrl").Text = "127.0.0.1";
            Field<TextEdit>(view, "textEditPassword").Text = "Passw0rd!";
            Click(view, "buttonTest_Click");
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the sign-in");
            Assert.Equal(new Uri("http://127.0.0.1/"), Settings.SvmServer);
            Assert.False(string.IsNullOrEmpty(Settings.SvmToken));
            Assert.Equal(Settings.SvmToken, SavedSettings.SvmToken);
            Assert.Equal("admin@example.test", SavedSettings.SvmUser);

            // Testing again while the mask stands for the token checks the token instead of signing in with the mask.
            int Times(string text) => Output.Split(new[] { text }, StringSplitOptions.None).Length - 1;
            // Counts taken before the second click, so the wait below can tell when either a new
            // token check or a new failure has been logged.
            var (checks, failures) = (Times("SVM token status is active"), Times("Test SVM connection failed!"));
            Assert.Equal("******", Field<TextEdit>(view, "textEditPassword").Text);
            Click(view, "buttonTest_Click");
            WaitFor(() => Times("SVM token status is active") > checks || Times("Test SVM connection failed!") > failures, "the second test");
            Assert.Equal("Connection Active", Field<LabelControl>(view, "labelControlConnectionStatus").Text);
        }

        /// <summary>
        /// With the level saved as Error, a failed sign-in must write its error line to the chosen
        /// UI log file and nothing at INFO or DEBUG level.
        /// </summary>
        [DisplayFact]
        public void AFailedSignInIsWrittenToTheUiLogFileAtTheLevelSaved()
        {
            var view = Open<ToolSettingsControl>();
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the token check");
            // A fresh file name in the temp directory for each run, so lines from earlier runs
            // cannot match.
            var logFile = Path.Combine(Path.GetTempPath(), "svm-ui-" + Guid.NewGuid().ToString("N") + ".log");
            Field<ComboBoxEdit>(view, "comboBoxEditLogLevel").SelectedItem = "Error";
            Field<TextEdit>(view, "textEditUILogFile").Text = logFile;
            view.SaveViewData();

            Field<TextEdit>(view, "textEditSiteUrl").Text = "127.0.0.1";
            Field<TextEdit>(view, "textEditPassword").Text = "wrong";
            Click(view, "buttonTest_Click");
            WaitFor(() => Output.Contains("Test SVM connection failed!"), "the refusal");
            var lines = File.ReadAllLines(logFile);
            Assert.Contains(lines, l => l.Contains("|E] ERROR: Invalid username or password."));
            Assert.DoesNotContain(lines, l => l.Contains("INFO: ") || l.Contains("DEBUG: "));
        }

        [DisplayFact]
        public void SsoSignInOpensTheBrowserAtTheIdentityProviderAndRefusesAMissingOrNonSsoEmail()
        {
            var view = Open<ToolSettingsControl>();
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the token check");
            Field<RadioButton>(view, "rbSSOConnection").Checked = true;
            Click(view, "buttonSSOLogin_Click");
            WaitFor(() => Output.Contains("Please provide Email."), "the missing email");

            Field<TextEdit>(view, "textEditEmail").Text = "admin@example.test";
            Click(view, "buttonSSOLogin_Click");
            WaitFor(() => Output.Contains("Single Sign-On authentication failed No single sign-on account found for 'admin@example.test'."), "the refusal");
            Assert.Equal("Connection Inactive", Field<LabelControl>(view, "labelControlConnectionStatus").Text);

            // Mono's WebBrowser has no engine: the identity provider's page never loads, so closing the form keeps the token.
            string opened = null;
            // Replaces the default answer: it notes the redirect URL of a LaunchWebBrowser form
            // and closes every form that comes up.
            Answer = form => { if (form is LaunchWebBrowser) opened = Field<string>(form, "redirectUrl"); form.Close(); return true; };
            Field<TextEdit>(view, "textEditEmail").Text = "sso.user@example.test";
            Click(view, "buttonSSOLogin_Click");
            // Then the service restart, which stops at Mono's ServiceController (not implemented).
            WaitFor(() => Output.Contains("Service restart is in-progress."), "the service restart");
            // The URL carries the port explicitly and the email's "@" escaped as %40.
            Assert.Equal("http://127.0.0.1:80/csi/sso/idp?user=sso.user%40example.test", opened);
            // The browser form was closed without completing the sign-in, so the settings must not
            // be switched to SSO.
            Assert.False(Settings.IsSsoLogin);
        }

        [DisplayFact]
        public void ProxyCheckInAndLogSettingsAreSavedAndReadBack()
        {
            var view = Open<ToolSettingsControl>();
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the token check");
            var port = Field<TextEdit>(view, "textEditProxyPort");
            // The port box takes digits and control keys only.
            var dropped = "8a:\b".Select(k => { var e = new KeyPressEventArgs(k); Call(view, "textEditProxyPort_KeyPress", port, e); return e.Handled; });
            Assert.Equal(new[] { false, true, true, false }, dropped.ToArray());
            var logFile = Path.Combine(Path.GetTempPath(), "svm-ui-" + Guid.NewGuid().ToString("N") + ".log");
            Field<TextEdit>(view, "textEditProxyHost").Text = "proxy.example.test";
            port.Text = "8080";
            // 1 day, 2 hours and 30 minutes must be saved as the poll period TimeSpan(1, 2, 30,
            // 0).
            Field<NumericUpDown>(view, "numericUpDownDays").Value = 1;
            Field<NumericUpDown>(view, "numericUpDownHours").Value = 2;
            Field<NumericUpDown>(view, "numericUpDownMinutes").Value = 30;
            Field<ComboBoxEdit>(view, "comboBoxEditLogLevel").SelectedItem = "Verbose";
            Field<TextEdit>(view, "textEditUILogFile").Text = logFile;
            view.SaveViewData();

            var saved = SavedSettings;
            Assert.Equal(("proxy.example.test", 8080, new TimeSpan(1, 2, 30, 0), EventLevel.Verbose, logFile),
                (saved.ProxyHost, saved.ProxyPort, saved.SvmPollPeriod, saved.LogLevel, saved.UiLogFile));
            // The proxy host is cleared first, so seeing it again proves LoadViewData filled the
            // boxes from the saved settings.
            Field<TextEdit>(view, "textEditProxyHost").Text = "";
            view.LoadViewData(saved);
            WaitFor(() => Field<TextEdit>(view, "textEditProxyHost").Text == "proxy.example.test", "the proxy read back");
            Assert.Equal(("8080", 1m, 2m, 30m, "Verbose"), (port.Text, Field<NumericUpDown>(view, "numericUpDownDays").Value,
                Field<NumericUpDown>(view, "numericUpDownHours").Value, Field<NumericUpDown>(view, "numericUpDownMinutes").Value, (string)Field<ComboBoxEdit>(view, "comboBoxEditLogLevel").SelectedItem));
        }

        [DisplayFact]
        public void TheRibbonsSaveKeepsWhatIsOnScreenWithTheCursorStillInTheCheckInGroup()
        {
            var view = Open<ToolSettingsControl>();
            WaitFor(() => Field<LabelControl>(view, "labelControlConnectionStatus").Text == "Connection Active", "the token check");
            Field<NumericUpDown>(view, "numericUpDownMinutes").Value = 30;
            Field<CheckEdit>(view, "checkEditGetAllPackages").Checked = true;
            var hours = Field<NumericUpDown>(view, "numericUpDownHours");
            hours.Focus();
            hours.Text = "9"; // typed, not yet taken by the box: no group's Leave has run

            // The ribbon's Save button, as the ribbon shows it.
            DesktopWizards.SpsWizardTests.AllControls(Tool).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>()).First(b => b.Text == "Save").PerformClick();
            WaitFor(() => Output.Contains("Finished saving settings."), "the save");
            // The view then swapped in writes the file again (its group's Leave), so it is read until it stands.
            WaitFor(() => { var saved = SavedSettings; return (saved.SvmPollPeriod, saved.LatestPatches) == (new TimeSpan(9, 30, 0), true); }, "09:30 and the tick in the file");

            // Typed again after that save, then Close -> Yes.
            hours.Focus();
            // Clearing first ensures the box's text changes to exactly "10" instead of being
            // appended to the earlier "9".
            hours.Text = "";
            hours.Text = "10"; // cleared, then typed
            // Clicks Yes on the closing dialog so that closing saves; any other form is left as it
            // is but still counted as answered.
            Answer = form => { if (form is FormClosingDialog) ((SimpleButton)form.Controls.Find("simpleButtonYes", true)[0]).PerformClick(); return true; };
            Tool.Close();
            WaitFor(() => Tool.IsDisposed || !Tool.Visible, "the window to close");
            // The 10 typed before closing, with the 30 minutes kept, must reach the file as 10:30.
            WaitFor(() => SavedSettings.SvmPollPeriod == new TimeSpan(10, 30, 0), "10:30 in the file");
        }
    }

    /// <summary>An Intune connection kept in the settings file is moved to the SVM server when the view loads.</summary>
    [Collection("SettingsFile")]
    public class IntuneMigrationTests : SettingsViewHarness
    {
        /// <summary>
        /// The same machine id goes into the settings file and into the server's connection and
        /// daemon records, which ties the local Intune connection to a daemon the server knows.
        /// </summary>
        private const string Machine = "0f5c3a2e-7d41-4b9a-8e60-3c2d1b0a9f87";
        /// <summary>
        /// Static, so every instance of the class in the process shares one seed directory, named
        /// uniquely per run.
        /// </summary>
        private static readonly string Saved = Path.Combine(Path.GetTempPath(), "svm-migration-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Seed() runs as an argument to the base constructor, so the server's files exist before
        /// the hosts start. The connection lists three group names but only two group ids.
        /// </summary>
        public IntuneMigrationTests() : base(s =>
        {
            s.MachineGuid = Machine;
            s.DistributionSystems = new List<IDistributionSystem> { new IntuneDistributionSystem("Intune One", "8c4e1f2a-3b5d-4e6f-8a9b-0c1d2e3f4a5b", "3f1c2a9e-5b7d-4c8e-9a10-2b3c4d5e6f70", "Intune~Publ1sher.Secret", "Tools", "Pilot,All Staff,Extra", "g-1,g-2", null) };
        }, Seed()) { }

        /// <summary>
        /// Writes one connection and one daemon, both tied to Machine, under svm in the seed
        /// directory, and returns the harness's usual ports with SaveDir pointing there.
        /// </summary>
        private static HostOptions Seed()
        {
            Directory.CreateDirectory(Path.Combine(Saved, "svm"));
            File.WriteAllText(Path.Combine(Saved, "svm", "connections.json"), $"[{{\"id\":1,\"daemon_guid\":\"{Machine}\",\"name\":\"Intune One\"}}]");
            File.WriteAllText(Path.Combine(Saved, "svm", "daemons.json"), $"[{{\"guid\":\"{Machine}\",\"daemon_id\":1}}]"); // the machine SVM knows
            return new HostOptions { SvmPort = 80, AdminStudioPort = 8086, WorkspaceOnePort = -1, BigFixPort = -1, ConfigMgrPort = -1, TaniumPort = -1, IntunePort = -1, SaveDir = Saved };
        }

        [DisplayFact]
        public void IntuneConnectionsAreMigratedToTheServerWithTheirGroups()
        {
            Open<ToolSettingsControl>();
            WaitFor(() => Output.Contains("All Local Intune connections migrated to server"), "the migration");
            // Names and ids are paired by position; a name without an id is left out.
            var connection = Hosts.Svm.Snapshot("connections").Single();
            // Names and ids pair by position, Pilot with g-1 and All Staff with g-2; the third
            // name, Extra, has no id and is dropped.
            Assert.Equal(new[] { "g-1:Pilot", "g-2:All Staff" }, connection["intune_groups"].Select(g => $"{g["id"]}:{g["name"]}"));
            // The secret on the server must differ from the plain text held in the settings file.
            Assert.NotEqual("Intune~Publ1sher.Secret", (string)connection["client_secret"]);
            Assert.True(SavedSettings.IsDBOperationForIntuneDone);
            Assert.Equal(1, SavedSettings.DBOperationForIntuneEncryptionDone);
        }

        public override void Dispose()
        {
            // The base Dispose stops the hosts first, then the seed directory is deleted with
            // everything in it.
            base.Dispose();
            Directory.Delete(Saved, true);
        }
    }
}
