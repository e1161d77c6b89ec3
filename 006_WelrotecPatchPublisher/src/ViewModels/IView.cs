namespace Welrotec.PatchPublisher.ViewModels
{
    using Core.Settings;

    /// <summary>
    /// IView
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Loads the view.
        /// </summary>
        /// <param name="settings">IPatchPublisherSettings</param>
        void LoadViewData(IPatchPublisherSettings settings);

        /// <summary>
        /// Save the view.
        /// </summary>
        void SaveViewData();

        /// <summary>
        /// Sets the data source for the grid.
        /// </summary>
        void SetDataSource();
    }
}
