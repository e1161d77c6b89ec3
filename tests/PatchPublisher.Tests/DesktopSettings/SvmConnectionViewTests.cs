using System;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Views;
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
        }
    }
}
