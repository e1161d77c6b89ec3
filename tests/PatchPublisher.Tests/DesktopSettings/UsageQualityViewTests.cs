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
}
