using System.IO;
using System.Windows.Forms;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.UsageTracker;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The usage-quality consent (UsageQualityControl): kept in the registry (Mono's emulated one) and read back by Tracking.</summary>
    [Collection("SettingsFile")]
    public class UsageQualityViewTests
    {
        private const string Path = @"Software\InstallShield\AdminStudio\UserSettings";

        [DisplayFact]
        public void ConsentIsKeptInTheRegistryAndReadBack()
        {
            // As the program's start does: the keys are made with "no, remind me" before the dialog.
            Tracking.Initialize(Welrotec.PatchPublisher.Logging.Logging.Logger);
            foreach (var yes in new[] { true, false })
            {
                using (var form = new UsageQualityControl())
                {
                    form.Show();
                    SettingsViewHarness.Field<RadioButton>(form, yes ? "rbYes" : "rbNo").Checked = true;
                    SettingsViewHarness.Click(form, "simpleButtonOk_Click");
                }
                Assert.Equal(yes ? "1" : "0", RegistryService.GetValue(Path, "MemberCEIP"));
                Assert.Equal("0", RegistryService.GetValue(Path, "RemindCEIP"));
                // A member is not asked again; one who said no was just asked, so is not asked now either.
                Assert.False(Tracking.IsCeipRequired());
            }
        }
    }

    /// <summary>The program's start: asks the usage question when it is due, then starts usage tracking.</summary>
    [Collection("SettingsFile")]
    public class UsageTrackingStartTests : SettingsViewHarness
    {
        private static readonly string Events = System.IO.Path.Combine(AppLocator.UsageConfigLocation, "events.log");
        private static readonly long Before;

        // Runs before the program starts in the constructor: the log's length up to this test.
        static UsageTrackingStartTests() => Before = File.Exists(Events) ? new FileInfo(Events).Length : 0;

        public UsageTrackingStartTests() : base(askUsage: true) { }

        [DisplayFact]
        public void TheStartAsksForConsentAndRecordsTheStart()
        {
            Assert.Contains("AdminStudio", Shown);
            var log = File.ReadAllText(Events).Substring((int)Before);
            Assert.Contains("\tSVM Patch Publisher Actions\tTool Started\t", log);
        }
    }
}
