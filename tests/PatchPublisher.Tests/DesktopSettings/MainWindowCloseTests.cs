/*
 * Closing the main window shows the closing dialog. The test answers it through the Answer
 * callback, which clicks whichever button name the captured variable holds at that moment. A
 * deleted connection reaches the settings file only when Yes is clicked, not when Cancel is.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Views;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>Closing the main window asks first (FormClosingDialog): Cancel keeps it open, Yes saves the settings and then closes it.</summary>
    [Collection("SettingsFile")]
    public class MainWindowCloseTests : SettingsViewHarness
    {
        /// <summary>
        /// The seed adds one service connection before the window opens, so the delete below has
        /// something to remove.
        /// </summary>
        public MainWindowCloseTests() : base(s => s.ServiceConnections.Add(new ServiceConnection("AdminStudio one", "127.0.0.1"))) { }

        [DisplayFact]
        public void CancelKeepsTheWindowOpenAndYesSavesADeletedConnectionBeforeItCloses()
        {
            var view = Open<ServiceConnectionsControl>();
            var button = "simpleButtonCancel";
            // Answer sees every form that shows. The closing dialog gets a click on the button
            // named by the captured variable, so changing that variable later changes the answer
            // to the second close. Every other form, such as the delete confirmation, gets Yes.
            Answer = form =>
            {
                if (form is FormClosingDialog) ((SimpleButton)form.Controls.Find(button, true)[0]).PerformClick();
                else form.DialogResult = DialogResult.Yes; // delete it, locally too
                return true;
            };
            // Calls the private delete handler by name with a null sender and null event args.
            Call(view, "BarButtonDelete_ItemClick", null, null);
            // Only the in-memory Settings drops to zero here; the file still holds the connection,
            // as the check after Cancel shows.
            WaitFor(() => Settings.ServiceConnections.Count == 0, "the deletion");

            Tool.Close();
            // Lets the message loop run so that the closing dialog can show and be answered.
            Pump(500);
            Assert.Contains("SVM Patch Publisher", Shown);
            Assert.True(Tool.Visible && !Tool.IsDisposed, "Cancel closed the window");
            // Cancel wrote nothing, so the file still has the one connection.
            Assert.Single(SavedSettings.ServiceConnections);

            // Only the button name changes; the Answer callback picks it up on the next close.
            button = "simpleButtonYes";
            Tool.Close();
            // A hidden window counts as closed as well as a disposed one.
            WaitFor(() => Tool.IsDisposed || !Tool.Visible, "the window to close");
            Assert.Empty(SavedSettings.ServiceConnections);
        }
    }
}
