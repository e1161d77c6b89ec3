namespace Welrotec.PatchPublisher.ViewModels
{
    using Core;
    using Core.Model;
    using System.Threading.Tasks;

    /// <summary>
    /// IDistributionSystemView
    /// </summary>
    public interface IDistributionSystemView
    {
        /// <summary>
        /// Gets the edit view.
        /// </summary>
        IPatchPublisherToolView PatchPublisherToolView { get; }

        /// <summary>
        /// Gets or sets the Connection Name view.
        /// </summary>
        string ConnectionName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the connection is new.
        /// </summary>
        bool IsNewConnection { get; set; }

        /// <summary>
        /// Gets or sets the assignment group ids of the connection.
        /// </summary>
        string AssignmentGroupIds { get; set; }

        /// <summary>
        /// Gets the type of the <see cref="DistributionSystemType"/>.
        /// </summary>
        DistributionSystemType DistributionSystem { get; }

        /// <summary>
        /// Load View Data
        /// </summary>
        /// <param name="connection">string</param>
        void LoadViewData(string connection);

        /// <summary>
        /// Save.
        /// </summary>
        void SaveViewData();

        /// <summary>
        /// Validate Credentials.
        /// </summary>
        bool IsValidConnectionDetails();

        /// <summary>
        /// TestConnection.
        /// </summary>
        /// <param name="oldConnecionName">string</param>
        /// <param name="assignmentGroupIds">string</param>
        /// <returns>connection test response</returns>
        Task<Response<bool>> TestConnection(string oldConnecionName, string assignmentGroupIds);
    }
}
