namespace Welrotec.PatchPublisher.ViewModels
{
    using System.Windows.Forms;
    using Commands;
    using Controls.Core;
    using Core.Settings;

    /// <summary>
    /// IPatchPublisherToolView.cs
    /// </summary>
    public interface IPatchPublisherToolView
    {
        /// <summary>
        /// Get Configuration Settings
        /// </summary>
        /// <returns>IPatchPublisherSettings</returns>
        IPatchPublisherSettings GetToolSettings();

        /// <summary>
        /// Update the view to use new configuration settings.
        /// </summary>
        /// <param name="settings">IPatchPublisherSettings</param>
        void UpdateToolSettings(IPatchPublisherSettings settings = null);

        /// <summary>
        /// Update title Bar to show processing status.
        /// </summary>
        /// <returns>IPatchPublisherToolView</returns>
        IPatchPublisherToolView SetProcessingStatus();

        /// <summary>
        /// Update title Bar to show tool is ready to use.
        /// </summary>
        /// <returns>IPatchPublisherToolView</returns>
        IPatchPublisherToolView SetReadyStatus();

        /// <summary>
        /// Loads the default view.
        /// </summary>
        /// <returns>IPatchPublisherToolView</returns>
        IPatchPublisherToolView LoadDefaultView();

        /// <summary>
        /// Reloads the current settings.
        /// </summary>
        void ReloadSettings();

        /// <summary>
        /// Gets the current control.
        /// </summary>
        /// <returns>Control</returns>
        Control GetCurrentControl();

        /// <summary>
        /// Sets the status of tool menu item.
        /// </summary>
        /// <param name="itemTag">Menu Tag</param>
        /// <param name="status">Menu item status to set</param>
        void SetMenuItemStatus(string itemTag, bool status);

        /// <summary>
        /// Handles the button status
        /// </summary>
        /// <param name="commandStatus">Command Status</param>
        void HandleButtonStatus(ViewStatus commandStatus);

        /// <summary>
        /// Sets the windows title.
        /// </summary>
        /// <param name="title">title</param>
        void SetWindowTitle(string title);

        /// <summary>
        /// Opens the output file.
        /// </summary>
        /// <param name="filePath">file path</param>
        void OpenOutputFile(string filePath);

        /// <summary>
        /// Shows the about page.
        /// </summary>
        void ShowAboutPage();

        /// <summary>
        /// Returns a row detail from the grid
        /// </summary>
        /// <typeparam name="T">type of row</typeparam>
        /// <param name="sender">sender</param>
        /// <param name="rowIndex">row index</param>
        /// <param name="gridControl">grid control</param>
        /// <returns>data model</returns>
        T GetRowFromGrid<T>(object sender, int rowIndex, ASGridControl gridControl);
    }
}
